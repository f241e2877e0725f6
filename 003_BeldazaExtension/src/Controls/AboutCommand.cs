/*
 * Adds an always-enabled About command that opens the extension's about view through
 * Extension.ShowAbout. It derives from BeldazaProtectedMxCommand, so the sealed OnClick still
 * checks the license before OnClicked runs.
 */
using System.Runtime.InteropServices;
using Beldaza.Core.Framework;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio.License;
using MelvoMex.ProgressBar;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [Guid("D797235D-67B8-4144-BAEA-E2AFE2E26AFF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.AboutCommand")]
    public class AboutCommand : BeldazaProtectedMxCommand
    {
        /// <summary>
        /// GUID and PROG_ID repeat the values of the Guid and ProgId attributes above.
        /// </summary>
        public const string GUID = "D797235D-67B8-4144-BAEA-E2AFE2E26AFF";
        public const string PROG_ID = "Beldaza.Extension.Controls.AboutCommand";

        public AboutCommand()
        {
            ResetCategory();
            ResetCaptionMessageTooltip();
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.BELDAZA_ABOUT_COMMAND;
            Message = Resources.BELDAZA_ABOUT_COMMAND;
        }

        protected override void OnClicked()
        {
            Extension.ShowAbout();
        }

        protected override bool IsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns early for DemoModeFull, so About stays usable once the demo limit is exceeded.
        /// DemoModeProhibited still reaches the base, which throws DemoLicenseException.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.DemoModeFull)
            {
                return;
            }

            base.ValidateDemoMode(demoMode);
        }
    }
}
