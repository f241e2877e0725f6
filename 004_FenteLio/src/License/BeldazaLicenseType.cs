namespace FenteLio.License
{
    /// <summary>
    /// Kind of the loaded licence, as the extension tells it to the user.
    /// </summary>
    public enum BeldazaLicenseType
    {
        Unlicensed,
        Demo,
        Production
    }
}
