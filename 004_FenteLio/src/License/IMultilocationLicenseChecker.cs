namespace FenteLio.License
{
    /// <summary>
    /// A licence checker that finds the licence file in one of several locations.
    /// </summary>
    public interface IMultilocationLicenseChecker : ILicenseChecker
    {
    }
}
