/*
 * Opens the help file whose path HelpFileProvider supplies, using the program the system
 * associates with that file. The command is always enabled and, like About, stays usable when the
 * demo limit is reached. A missing file raises InvalidOperationException, which the base OnClick
 * reports as an error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Beldaza.Core.Help;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio.License;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [Guid("FEF86972-8D44-4F43-AEBD-C79D9D53580B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.HelpCommand")]
    public class HelpCommand : BeldazaProtectedMxCommand
    {
        public const string GUID = "FEF86972-8D44-4F43-AEBD-C79D9D53580B";
        public const string PROG_ID = "Beldaza.Extension.Controls.HelpCommand";

        public HelpCommand()
        {
            ResetCategory();
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaHelpCommand.bmp";

            ResetCaptionMessageTooltip();
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.BELDAZA_HELP_COMMAND;
            Message = Resources.BELDAZA_HELP_COMMAND;
        }

        protected override void OnClicked()
        {
            string helpFilePath = HelpFileProvider.Instance.HelpFilePath;

            // Null paths, empty paths and paths to files that don't exist all end here. For
            // example, an empty path yields "Can't find help file ".
            if (string.IsNullOrEmpty(helpFilePath) || !File.Exists(helpFilePath))
            {
                throw new InvalidOperationException(string.Format(
                    "Can't find help file {0}", helpFilePath));
            }

            Process.Start(helpFilePath);
        }

        protected override bool IsEnabled()
        {
            return true;
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // Only DemoModeFull is let through. DemoModeProhibited still throws in the base.
            if (demoMode == DemoModeUsage.DemoModeFull)
            {
                return;
            }

            base.ValidateDemoMode(demoMode);
        }
    }
}
