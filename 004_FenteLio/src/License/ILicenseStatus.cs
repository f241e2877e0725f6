namespace FenteLio.License
{
    /// <summary>
    /// What the loaded licence is, with its description.
    /// </summary>
    public interface ILicenseStatus
    {
        BeldazaLicenseType LicenseType { get; }
        string LicenseDescription { get; }
    }
}
