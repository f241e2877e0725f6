namespace FenteLio.License
{
    /// <summary>
    /// The extension's licence checker, in the language of the user interface.
    /// </summary>
    public interface IMainLicenseChecker : IMultilocationLicenseChecker, IManagingLicenseChecker
    {
        /// <summary>
        /// Opens the licence file; must run before a licence is requested.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Opens the licence file again where its location has changed.
        /// </summary>
        void UpdateLicenseFile();
    }
}
