/*
 * A command that launches the external RadolanDownloadService.exe with an empty argument string
 * through ProcessStarter and the application context. It inherits license protection from its base
 * class. It overrides the demo-mode check so that DemoModeProhibited does not block it.
 */
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using Beldaza.Extension.Utils;
using DemoModeUsage = FenteLio.License.DemoModeUsage;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("4D9A3DED-D786-4994-8B51-2F3EC7B52803"),
       ProgId("Beldaza.Extension.Controls.BeldazaRadolanConverterCommand")]
    public class BeldazaRadolanConverterCommand : BeldazaProtectedMxCommand
    {
        /// <summary>
        /// GUID and PROG_ID duplicate the attribute values above for use by other code, so they
        /// must stay identical to them.
        /// </summary>
        public const string GUID = "4D9A3DED-D786-4994-8B51-2F3EC7B52803";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaRadolanConverterCommand";


        public BeldazaRadolanConverterCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaRadolanConverterCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.RadolanConverter";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Message = Resources.RADOLAN_CONVERTER_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            // The empty argument string starts the service without the arguments that the
            // rain-series generation command builds from its dialog.
            var starter = new ProcessStarter(Context, "RadolanDownloadService.exe", "");
            starter.Start();
        }

        /// <summary>
        /// When demo mode is DemoModeProhibited the base check is skipped, so this command stays usable;
        /// every other mode is validated by the base class.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.DemoModeProhibited)
            {
                return;
            }

            base.ValidateDemoMode(demoMode);
        }
    }
}
