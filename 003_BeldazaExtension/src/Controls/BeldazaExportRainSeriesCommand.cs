/*
 * A project-dependent command that, when clicked, exports the current project's rain series. The
 * exporter is given the project structure and the application settings before the export runs. A
 * ValidationException appears as a warning with just its message; any other exception appears as
 * an error with its full text.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Export;
using Beldaza.Extension.Properties;
using MelvoMex.Gui;
using ISmartApplicationContext = FenteLio.MelvoMex.ISmartApplicationContext;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("0C8DB272-5F66-4817-9045-E6861EC8ED9D"),
       ProgId("Beldaza.Extension.Controls.BeldazaExportRainSeriesCommand")]
    public class BeldazaExportRainSeriesCommand : BeldazaProjectDependentBeldazaCommand
    {
        /// <summary>
        /// GUID and PROG_ID repeat the Guid and ProgId attribute values as constants, so the two
        /// must be changed together.
        /// </summary>
        public const string GUID = "0C8DB272-5F66-4817-9045-E6861EC8ED9D";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaExportRainSeriesCommand";

        public BeldazaExportRainSeriesCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaExportRainSeriesCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.Export";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Message = Resources.BELDAZA_EXPORT_RAIN_SERIES_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                var exporter = new BeldazaRainSeriesExporter
                                   {Structure = CurrentProject.Structure, Settings = Extension.Application.Settings};
                // Both Structure and Settings are assigned in the initializer above, before this
                // call.
                exporter.EportRainSeries();
            }
            catch (ValidationException ex)
            {
                Context.ShowWarningMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
