/*
 * Toolbar command for adding a single point measurement. Each click creates a PointSensorEditor
 * bound to the current application and runs its interactive add. Any exception is shown as an
 * error message rather than reaching the host.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Extension.Prototypes;
using FenteLio;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// A Point Measurements adding class implemented as a ESRI Command
    /// </summary>
    [ComVisible(true)]
    [Guid("474D12EE-EECF-42b6-8D53-50E66AE6AE2F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaAddPointMeasurementCommand")]
    public class BeldazaAddPointMeasurementCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "474D12EE-EECF-42b6-8D53-50E66AE6AE2F";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaAddPointMeasurementCommand";

        public BeldazaAddPointMeasurementCommand()
        {
            // Setting BitmapName loads the embedded icon immediately. A wrong resource name is
            // logged, not thrown.
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaAddPointMeasurementCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.AddPointMeasurement";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.BELDAZA_ADD_POINT_MEASUREMENT_COMMAND_CAPTION;
            Message = Resources.BELDAZA_ADD_POINT_MEASUREMENT_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                // The editor is created per click, so no editor state is shared between clicks.
                var pointSensorEditor = new PointSensorEditor() {Application = Application};
                pointSensorEditor.AddWithGui();
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
}
