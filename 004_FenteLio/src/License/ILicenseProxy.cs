namespace FenteLio.License
{
    /// <summary>
    /// The extension's view of its licence: which parts it allows, and the licence dialogs.
    /// </summary>
    public interface ILicenseProxy
    {
        /// <summary>
        /// True when the licence allows the core part.
        /// </summary>
        bool IsLicensed();

        /// <summary>
        /// True when the licence allows the COSMO part.
        /// </summary>
        bool IsCosmoLicensed();
        bool IsDemoLicense();
        string LicenseVersion { get; }

        /// <summary>
        /// Asks for a new licence file.
        /// </summary>
        void ShowLicenseDialog();
        void ShowLicenseInfoDialog();
    }
}
