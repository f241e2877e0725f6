using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Beldaza.Core.Framework;
using Beldaza.Core.License.Core;
using Beldaza.Core.Properties;
using Beldaza.LicenseProtector;
using FenteLio.License;

namespace Beldaza.Core.License
{
    /// <summary>
    /// The extension's licence checker: one licence file in the application data folder, opened
    /// with the licence protector in the language of the user interface.
    /// </summary>
    public class MainLicenseChecker : MultilocationLicenseChecker, IMainLicenseChecker
    {
        /// <summary>
        /// The licence assistant (the licence wizard) lies beside this assembly.
        /// </summary>
        private const string LICENSE_ASSISTANT_FILE_NAME = "FenbeFen.exe";

        public MainLicenseChecker()
        {
            LicenseFileLocator = new MainLicenseFileLocator();
            SetLicenseChecker(new MainIndividualLicenseChecker());
            ActiveLicenseLocation = LicenseLocation.LocalFile;
            Caption = BeldazaApplicationDescription.ApplicationName;
        }

        public void Initialize()
        {
            Initialize(GetLicenseLanguage());
        }

        public void UpdateLicenseFile()
        {
            UpdateLicenseFile(GetLicenseLanguage());
        }

        /// <summary>
        /// Starts the licence assistant with the read key, waits until it is closed and opens the
        /// licence file again.
        /// </summary>
        public override void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        {
            string assistantPath = Path.Combine(BeldazaApplicationLocator.ApplicationPath, LICENSE_ASSISTANT_FILE_NAME);
            if (!File.Exists(assistantPath))
            {
                throw new LicenseException(Resources.LICENSE_ASSISTANT_FILE_IS_NOT_FOUND);
            }

            var readKey = new AssistantArguments();
            new MainKeyholder().ApplyKey(readKey);
            using (Process assistant = Process.Start(assistantPath, readKey.Arguments))
            {
                assistant.WaitForExit();
            }

            // The assistant may have put another licence file in place.
            UpdateToNewLicenseLocation();
        }

        private static LicenseLanguage GetLicenseLanguage()
        {
            switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "de":
                    return LicenseLanguage.German;
                case "nb":
                case "nn":
                case "no":
                    return LicenseLanguage.Norwegian;
                default:
                    return LicenseLanguage.English;
            }
        }

        private class AssistantArguments : IKeyConcerned
        {
            public string Arguments { get; private set; }

            public void ApplyKey(string key)
            {
                Arguments = "\"" + key + "\"";
            }
        }
    }
}
