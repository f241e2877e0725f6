using System.Windows.Forms;

namespace FenteLio.License
{
    /// <summary>
    /// Hands out licence tokens for the licensed parts of the product.
    /// </summary>
    public interface ILicenseChecker
    {
        /// <summary>
        /// Never throws: a refused licence gives a token that is not allowed and says why.
        /// </summary>
        ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType);
        bool HandlesModuleType(LicenseModuleType moduleType);
        void ShowLicenseViewer(IWin32Window parentWindow);
        string GetLicenseVersion();
        void TerminateAllLicenseSession();
    }
}
