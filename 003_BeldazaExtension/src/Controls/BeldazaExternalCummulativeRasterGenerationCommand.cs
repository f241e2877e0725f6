/*
 * A project-dependent command that starts the generation of a cumulative raster from external
 * data. It creates a generator bound to the command's Application and calls it once per click. A
 * ValidationException is reduced to a warning with its message, while any other exception is shown
 * as an error with the full exception text, including its stack trace.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Raster.Cumulative.ExternalCumulativeRasterGeneration;
using Beldaza.Extension.Properties;
using MelvoMex.Gui;
using ISmartApplicationContext = FenteLio.MelvoMex.ISmartApplicationContext;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), Guid("33B32F98-7D22-4AD9-AFA3-95F9AF371223"),
       ProgId("Beldaza.Extension.Controls.BeldazaExternalCummulativeRasterGenerationCommand")]
    public class BeldazaExternalCummulativeRasterGenerationCommand : BeldazaProjectDependentBeldazaCommand
    {
        /// <summary>
        /// These constants mirror the Guid and ProgId attributes above, so a change to one needs
        /// the same change to the other.
        /// </summary>
        public const string GUID = "33B32F98-7D22-4AD9-AFA3-95F9AF371223";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaExternalCummulativeRasterGenerationCommand";

        public BeldazaExternalCummulativeRasterGenerationCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaExternalCummulativeRasterGenerationCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.ExternalCummulativeRasterGeneration";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Message =
                      Resources.BELDAZA_EXTERNAL_CUMMULATIVE_RASTER_GENERATION_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                // A new generator is created on every click, so no state carries over between
                // runs.
                var generator = new BeldazaExternalCummulativeRasterGenerator {Application = Application};
                generator.GenerateCummulativeRaster();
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
