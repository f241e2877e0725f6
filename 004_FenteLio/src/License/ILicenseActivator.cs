namespace FenteLio.License
{
    /// <summary>
    /// A licence checker that takes activation keys.
    /// </summary>
    public interface ILicenseActivator
    {
    }
}
