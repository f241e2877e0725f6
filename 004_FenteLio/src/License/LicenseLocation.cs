namespace FenteLio.License
{
    /// <summary>
    /// Where a licence comes from.
    /// </summary>
    public enum LicenseLocation
    {
        Default,
        LocalFile,
        /// <summary>
        /// A local licence file whose seats are counted.
        /// </summary>
        LocalFileConcurrent
    }
}
