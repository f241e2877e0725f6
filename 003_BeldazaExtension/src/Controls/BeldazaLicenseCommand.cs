/*
 * Opens the licence dialog of the Beldaza extension. This command overrides the public OnClick
 * directly and seals it, rather than overriding OnClicked. A DemoLicenseException is shown as an
 * information message with only its text. Any other exception is shown in full as an error.
 * IsEnabled always returns true, so the button is available whatever the licence or project state.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using Beldaza.Core.License.Core;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;
using FenteLio.License;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// Derives from BeldazaMxCommand rather than the project-dependent command, so the licence dialog
    /// does not wait for an open project.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BA970F7B-C1E3-4EF5-BCF9-5873691A963C")]
    [ProgId("Beldaza.Extension.Controls.BeldazaLicenseCommand")]
    public class BeldazaLicenseCommand : BeldazaMxCommand
    {
        public const string GUID = "BA970F7B-C1E3-4EF5-BCF9-5873691A963C";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaLicenseCommand";

        public BeldazaLicenseCommand()
        {
            base.BitmapName = "Beldaza.Extension.Controls.res.BeldazaLicenseCommand.bmp";

            base.ResetCategory();
            this.ResetCaptionMessageTooltip();
            base.Name = "Beldaza.License"; //unique id, non-localizable (e.g. "MyCategory_MyCommand")
        }

        public override void ResetCaptionMessageTooltip()
        {
            Caption = Resources.LICENSE_COMMAND;
            Message = Caption;
            Tooltip = Caption;
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // NoDemoModeUsage skips base validation; any other mode is checked by the base class.
            if(demoMode == DemoModeUsage.NoDemoModeUsage) return;
            base.ValidateDemoMode(demoMode);
        }

        /// <summary>
        /// Sealed, so subclasses cannot replace the click handling.
        /// </summary>
        public sealed override void OnClick()
        {
            try
            {
                var extension = Extension;
                // The dialog is reached through the extension's License object.
                extension.License.ShowLicenseDialog();
            }
            catch (DemoLicenseException ex)
            {
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Returns true without calling base.IsEnabled, so none of the base enablement checks
            // apply.
            return true;
        }

    }
}
