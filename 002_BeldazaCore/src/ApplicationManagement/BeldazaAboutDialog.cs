using System;
using System.Diagnostics;
using System.Windows.Forms;
using MelvoMex.Utils;
using Beldaza.Core.Framework;
using Beldaza.Core.Help;
using Beldaza.Core.Utils;
using FenteLio;

namespace Beldaza.Core.ApplicationManagement
{
    public partial class BeldazaAboutDialog : StandardApplicationDialog
    {
        private readonly IBeldazaExtension m_extension;

        public BeldazaAboutDialog(IBeldazaExtension extension)
        {
            // The extension is stored before InitializeComponent. The handlers use its License,
            // and if it is null they fail inside their try blocks and show a warning.
            m_extension = extension;

            InitializeComponent();
        }

        private void pictureBoxLogo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                m_extension.License.ShowLicenseInfoDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        private void btnShowLicense_Click(object sender, EventArgs e)
        {
            try
            {
                m_extension.License.ShowLicenseDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        #region
        private static string GetVersionText()
        {
            return typeof(BeldazaAboutDialog).Assembly.GetName().Version.ToString();
        }
        
        #endregion

        private void HystemExtranAboutDialog_Load(object sender, EventArgs e)
        {
            // Hidden first, so the button stays hidden if anything below throws before the check.
            btnTestUpdateChecker.Visible = false;

            try
            {
                string versionText = GetVersionText();
                // The %build% and %application_version% markers in the resource text are replaced.
                // Text without the markers is left unchanged.
                labelVersion.Text = labelVersion.Text.Replace("%build%", versionText)
                                                .Replace("%application_version%",
                                                         Beldaza.Core.Framework.BeldazaApplicationDescription.ApplicationVersion);
                string copyright = GetCopyrightText();
                labelAllRightsReserved.Text = labelAllRightsReserved.Text.Replace("%copyright%", copyright);
                lblLicenseVersion.Text = m_extension.License.LicenseVersion;

                if (EvdaniaHelper.BeldazaIntern())
                {
                    btnTestUpdateChecker.Visible = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
        }

        private void btnTestUpdateChecker_Click(object sender, EventArgs e)
        {
            TestUpdateCheckerDialog dialog = new TestUpdateCheckerDialog();
            dialog.ShowDialog(this);
        }

        private void btnLookForUpdates_Click(object sender, EventArgs e)
        {
            try
            {
                He7UpdateChecker updateChecker = new He7UpdateChecker();
                updateChecker.ForceCheckForUpdates();
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown here, while the other
                // handlers show only the message.
                CommonUtils.ShowWarningMessage(this, ex.ToString());
            }
        }

        private string GetCopyrightText()
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            if (myAssembly.Location == null)
                return string.Empty;

            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(myAssembly.Location);
            return fvi.LegalCopyright;
        }

    }
}
