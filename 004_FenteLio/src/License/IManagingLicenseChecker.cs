using System.Windows.Forms;

namespace FenteLio.License
{
    /// <summary>
    /// A licence checker that lets the user bring in a licence file.
    /// </summary>
    public interface IManagingLicenseChecker
    {
        void ShowLicenseFileActivationDialog(IWin32Window parentWindow);
    }
}
