/*
 * Toolbar command that imports point sensors from a file. A click creates a PointSensorEditor
 * bound to the current application and calls ImportFromCvsFile. Validation failures appear as
 * warnings with just their message, while every other exception is shown as an error with its full
 * text.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Extension.Prototypes;
using FenteLio;
using Beldaza.Extension.Properties;
using MelvoMex.Gui;


namespace Beldaza.Extension.Controls
{
    #region BeldazaAddPointMeasurementImportCommand

    /// <summary>
    /// A Point Measurements importing class implemented as a ESRI Command
    /// </summary>
    [ComVisible(true)]
    [Guid("8F4E0235-4361-47C8-A0B1-6BDF29ACBBF2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaAddPointMeasurementImportCommand")]
    public class BeldazaAddPointMeasurementImportCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "8F4E0235-4361-47C8-A0B1-6BDF29ACBBF2";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaAddPointMeasurementImportCommand";

         public BeldazaAddPointMeasurementImportCommand()
        {
            // No BitmapName is set, so the base never loads an icon resource for this command.
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.AddPointMeasurementImport";
        }
         public override void ResetCaptionMessageTooltip()
         {
             Tooltip = Caption = Resources.IMPORT_POINT_SENSORS;
             Message = Resources.IMPORT_POINT_SENSORS;
         }

        protected override void OnClicked()
        {
            try
            {
                var editor = new PointSensorEditor(){ Application = Application };
                editor.ImportFromCvsFile();
            }
            catch (ValidationException validation)
            {
                // ValidationException is caught before the general handler, so input problems read
                // as a warning rather than a crash report.
                Context.ShowWarningMessage(validation.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
    #endregion
}
