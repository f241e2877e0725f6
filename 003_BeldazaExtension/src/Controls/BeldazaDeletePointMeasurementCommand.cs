/*
 * Deletes the selected point-sensor measurements. The button is enabled only when the base checks
 * pass and the current project's "PointSensors" structure entry has a selection. A click builds a
 * PointSensorEditor bound to the application and calls DeleteSelected. Any exception is shown in
 * full as an error.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("51BF7C4C-E0B4-4f29-84A1-333C009BE29A")]
    [ProgId("Beldaza.Extension.Controls.BeldazaDeletePointMeasurementCommand")]
    public class BeldazaDeletePointMeasurementCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "51BF7C4C-E0B4-4f29-84A1-333C009BE29A";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaDeletePointMeasurementCommand";

        public BeldazaDeletePointMeasurementCommand()
        {
            base.BitmapName = "Beldaza.Extension.Controls.res.BeldazaDeletePointMeasurementCommand.bmp";

            base.ResetCategory();
            this.ResetCaptionMessageTooltip();
            base.Name = "Beldaza.DeletePointMeasurement";
        }

        public override void ResetCaptionMessageTooltip()
        {
            base.Caption = Resources.BELDAZA_DELETE_POINT_MEASUREMENT_COMMAND_CAPTION;
            base.Message = base.Caption;
            base.Tooltip = base.Caption;
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
                return false;
            // The project is read again here so the selection can be checked on it.
            IBeldazaProject project = Application.ProjectRepository.CurrentProject;
            // Returns false rather than dereferencing a null project.
            if (project == null) return false;
            // Uses the "PointSensors" key; with no selection there the button stays disabled.
            return project.Structure["PointSensors"].IsExistSelection;
        }

        protected override void OnClicked()
        {
            try
            {
                // A fresh editor is created for each click and bound to the current application.
                var editor = new PointSensorEditor { Application = Application };
                editor.DeleteSelected();

            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
}
