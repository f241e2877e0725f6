/*
 * Opens an existing project through BeldazaProjectManager. Any exception is shown in full as an
 * error. Demo-mode validation is skipped for NoDemoModeUsage and handed to the base class
 * otherwise. No open project is needed for this command to be enabled.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using Beldaza.Core.Project;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;
using FenteLio.License;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("94017D47-FCF7-43C5-89F0-18997DB14A2E")]
    [ProgId("Beldaza.Extension.Controls.BeldazaOpenProjectCommand")]
    public class BeldazaOpenProjectCommand : BeldazaProtectedMxCommand
    {
        public const string GUID = "94017D47-FCF7-43C5-89F0-18997DB14A2E";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaOpenProjectCommand";

        public BeldazaOpenProjectCommand()
        {
            base.BitmapName = "Beldaza.Extension.Controls.res.BeldazaOpenProjectCommand.bmp";

            base.ResetCategory();
            this.ResetCaptionMessageTooltip();
            base.Name = "Beldaza.OpenProject";
        }

        public override void ResetCaptionMessageTooltip()
        {
            base.Caption = Resources.OPEN_PROJECT_COMMAND_CAPTION;
            base.Message = base.Caption;
            base.Tooltip = base.Caption;
        }

        protected override void OnClicked()
        {
            try
            {
                // A manager is built for each click around the current application.
                new BeldazaProjectManager(Application).OpenProject();

            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // Only NoDemoModeUsage bypasses the base check.
            if (demoMode == DemoModeUsage.NoDemoModeUsage) return;
            base.ValidateDemoMode(demoMode);
        }
    }
}
