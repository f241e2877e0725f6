/*
 * Builds the Radolan mapping for the current application. A click first passes the license and
 * demo checks of BeldazaProtectedMxCommand. It then requires the Radolan raster data source to be
 * licensed, runs RadolanMappingExporter and reports success. An OperationAbortedException is shown
 * as information and any other exception as an error.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Conversion.FromRadolan;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;
using MelvoMex.ProgressBar;

namespace Beldaza.Extension.Controls
{
    /// <summary>
    /// GUID and PROG_ID must match the attributes. This command derives from BeldazaProtectedMxCommand
    /// directly.
    /// </summary>
    [ComVisible(true)]
    [Guid("B12C9E18-D923-410C-92AA-BB846BA28DFD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaCreateRadolanMappingCommand")]
    public class BeldazaCreateRadolanMappingCommand : BeldazaProtectedMxCommand
    {
        public const string GUID = "B12C9E18-D923-410C-92AA-BB846BA28DFD";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaCreateRadolanMappingCommand";

        public BeldazaCreateRadolanMappingCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaCreateRadolanMappingCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.CreateRadolanMapping";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.CREATE_RADOLAN_MAPPING_CAPTION;
            Message = Resources.CREATE_RADOLAN_MAPPING_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                // Without a Radolan license the user gets an info message naming the source, and
                // nothing is exported.
                if (!Extension.IsRasterDataSourceLincensed(RasterDataSource.Radolan))
                {
                    Application.ApplicationContext.ShowInfoMessage(string.Format(
                        Resources.RASTER_DATA_SOURCE_NOT_LICENSED, Core.Properties.Resources.RASTER_DATA_SOURCE_RADOLAN));
                    return;
                }

                var exporter = new RadolanMappingExporter { Application = Application };

                exporter.Export();
                // This line is reached only when Export returns normally.
                Context.ShowInfoMessage(Resources.SUCCESSFULLY_CREATED_RADOLAN_MAPPING);
            }
            catch (OperationAbortedException abortedEx)
            {
                Context.ShowInfoMessage(abortedEx.Message);
            }
            catch (Exception exception)
            {
                // This handler catches everything else, including RadolanConversionException. As a
                // result, the base OnClick's message-only handler for that type never runs for
                // this command, and the user sees the full exception text.
                Context.ShowErrorMessage(exception.ToString());
            }
        }
    }
}
