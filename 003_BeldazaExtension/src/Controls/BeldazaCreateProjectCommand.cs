/*
 * Starts creation of a new project through BeldazaProjectManager when clicked. Any exception is
 * shown in full in an error message. The demo-mode check is overridden so that it does nothing
 * when the mode is NoDemoModeUsage. For every other mode, the base class does the validation.
 */
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using Beldaza.Core.Project;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;
using FenteLio.License;
using System;
using System.Runtime.InteropServices;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// Creates a new monitoring project. It does not derive from BeldazaProjectDependentBeldazaCommand,
    /// so no open project is needed.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("96E5959B-1CAC-4cc2-9577-C21BD08E578A")]
    [ProgId("Beldaza.Extension.Controls.BeldazaCreateProjectCommand")]
    public class BeldazaCreateProjectCommand : BeldazaProtectedMxCommand
    {
        public const string GUID = "96E5959B-1CAC-4cc2-9577-C21BD08E578A";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaCreateProjectCommand";

        public BeldazaCreateProjectCommand()
        {
            base.BitmapName = "Beldaza.Extension.Controls.res.BeldazaCreateProjectCommand.bmp";
            
            base.ResetCategory();
            this.ResetCaptionMessageTooltip();
            base.Name = "Beldaza.CreateProject";
        }

        public override void ResetCaptionMessageTooltip()
        {
            base.Caption = Resources.CREATE_PROJECT_COMMAND_CAPTION;
            base.Message = base.Caption;
            base.Tooltip = base.Caption;
        }

        protected override void OnClicked()
        {
            try
            {
                // A manager is built for each click around the current application; no manager is
                // kept between clicks.
                new BeldazaProjectManager(Application).CreateNewProject();

            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // NoDemoModeUsage returns without calling the base check; every other value still goes
            // through base validation.
            if (demoMode == DemoModeUsage.NoDemoModeUsage) return;
            base.ValidateDemoMode(demoMode);
        }

    }
}
