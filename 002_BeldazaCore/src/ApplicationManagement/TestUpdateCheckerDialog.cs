/*
 * Test dialog for the update checker. On load it fills in a URL built from a fixed test template
 * and the running assembly's file major and minor version. Start forces an update check against
 * whatever URL is in the text box and shows any error in full as a warning.
 */
using System;
using System.Windows.Forms;
using MelvoMex.Utils;
using Beldaza.Core.Utils;

namespace Beldaza.Core.ApplicationManagement
{
    /// <summary>
    /// currently this test dialog is used for testing the He7 update checker function
    /// </summary>
    public partial class TestUpdateCheckerDialog : Form
    {
        public TestUpdateCheckerDialog()
        {
            InitializeComponent();
        }

        private void TestUpdateChecker_Load(object sender, EventArgs e)
        {
            const string urlTemplate = "http://updates-test.example:81/internes/beldaza{0}{1}.xml";
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            int versionMajor = myFileVersionInfo.FileMajorPart;
            int versionMinor = myFileVersionInfo.FileMinorPart;

            // For example, file version 2.3 gives a URL that ends in beldaza23.xml. The suffix
            // slot of the settings template is not used here.
            txtTargetUrl.Text = String.Format(urlTemplate, versionMajor, versionMinor);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                // The URL constructor bypasses the settings template. Trimming keeps stray spaces
                // from the text box out of the URL.
                He7UpdateChecker updateChecker = new He7UpdateChecker(txtTargetUrl.Text.Trim());
                updateChecker.ForceCheckForUpdates();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.ToString());
            }
        }
    }
}
