namespace FenteLio.License
{
    /// <summary>
    /// The licensed parts of the product. FullClient asks for the licence as a whole.
    /// </summary>
    public enum LicenseModuleType
    {
        Core,
        Cosmo,
        FullClient
    }
}
