/*
 * Toggles the visualization mode. Each click builds a BeldazaVisualizationModeSwitch bound to the
 * current application and calls SwitchVisualizationMode. A ValidationException is reported as a
 * warning showing only its message. Any other exception is reported in full as an error.
 */
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using Beldaza.Core.Raster.Cumulative;
using FenteLio;
using MelvoMex.Gui;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// Needs an open project, because it derives from BeldazaProjectDependentBeldazaCommand.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("12A45981-592C-41e5-B3AD-D86806078ECC")]
    [ProgId("Beldaza.Extension.Controls.BeldazaChangeVisualizationModeCommand")]
    public class BeldazaChangeVisualizationModeCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "12A45981-592C-41e5-B3AD-D86806078ECC";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaChangeVisualizationModeCommand";

        public BeldazaChangeVisualizationModeCommand()
        {
            // Name of the embedded bitmap resource used for the button image.
            base.BitmapName = "Beldaza.Extension.Controls.res.BeldazaChangeVisualizationModeCommand.bmp";

            base.ResetCategory();
            // Caption, message and tooltip are set together, so this override also works when the
            // base class resets them later.
            this.ResetCaptionMessageTooltip();
            base.Name = "Beldaza.ChangeVisualizationMode";
        }

        public override void ResetCaptionMessageTooltip()
        {
            base.Caption = Properties.Resources.BELDAZA_CHANGE_VISUALIZATION_MODE_COMMAND_CAPTION;
            base.Message = base.Caption;
            base.Tooltip = base.Caption;
        }

        protected override void OnClicked()
        {
            try
            {
                // A new switch is created on each click, so no mode state is held in the command.
                BeldazaVisualizationModeSwitch visualizationModeSwitch = new BeldazaVisualizationModeSwitch { Application = this.Application };
                visualizationModeSwitch.SwitchVisualizationMode();
            }
            catch (ValidationException ex)
            {
                // Validation problems show just their message; the general handler below shows
                // ex.ToString(), which includes the stack trace.
                Application.ApplicationContext.ShowWarningMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
}
