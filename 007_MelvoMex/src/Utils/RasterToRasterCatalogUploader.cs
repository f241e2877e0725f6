/*
 * Loads a raster file into the raster catalog of a target catalog element by running the
 * RasterToGeodatabase geoprocessing tool. Upload uses SourceRasterPath and TargetCatalogElement,
 * so both must be set first. It runs the tool and turns any reported error messages into an
 * exception.
 */
#region Using

using ESRI.ArcGIS.ConversionTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using FenteLio.MelvoMex;

#endregion



namespace MelvoMex.Utils
{
    public class RasterToRasterCatalogUploader
    {
        #region Private fields

        private ESRI.ArcGIS.Geoprocessor.Geoprocessor m_geoprocessor;

        #endregion

        #region Public properties

        public IRasterCatalogElement TargetCatalogElement { get; set; }
        public string SourceRasterPath { get; set; }

        #endregion

        #region Public methods

        public void Upload()
        {
            // A new geoprocessor is made on each call; outputs are not added to the map, and
            // existing outputs may be overwritten.
            m_geoprocessor = new ESRI.ArcGIS.Geoprocessor.Geoprocessor { AddOutputsToMap = false, OverwriteOutput = true };

            var conversionTool = new RasterToGeodatabase
            {
                Input_Rasters = SourceRasterPath,
                Output_Geodatabase = GetPathToRasterCatalog(TargetCatalogElement.RasterCatalog)
            };

            IGeoProcessorResult geoprocessorResult =
                (IGeoProcessorResult)m_geoprocessor.Execute(conversionTool, null);

            ValidateToolExecution(geoprocessorResult);
        }

        #endregion

        #region Auxiliary methods

        private string GetPathToRasterCatalog(IRasterCatalog catalog)
        {
            return ((IDataset)catalog).FullName.NameString;
        }

        private void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
        {
            if (geoprocessorResult == null)
            {
                return;
            }

            // Geoprocessing severities are 0 for messages, 1 for warnings and 2 for errors, so
            // only errors throw. Warnings are ignored, as is an error result with no error text.
            if (geoprocessorResult.MaxSeverity > 1)
            {
                var messages = geoprocessorResult.GetMessages(2);

                if (!string.IsNullOrEmpty(messages))
                {
                    throw new System.Exception(messages);
                }
            }
        }

        #endregion
    }
}
