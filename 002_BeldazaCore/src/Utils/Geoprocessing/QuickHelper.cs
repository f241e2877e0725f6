using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using Beldaza.Core.Utils.Geoprocessing.Geoprocessor;

namespace Beldaza.Core.Utils.Geoprocessing
{
    /// <summary>
    /// Utility class for stuff needed in multiple quick geoprocessing classes 
    /// </summary>
    internal static class QuickHelper
    {
        /// <summary>
        /// Converts a featurelayer to an internal featurelayer for quick geoprocessing. Optionally apply a query filter
        /// </summary>
        /// <param name="geoprocessor">Quick geoprocessor instance</param>
        /// <param name="featureClass">Featureclass to convert to internal featurelayer</param>
        /// <param name="newName">New name of te featurelayer</param>
        /// <param name="queryFilter">Optional queryfilter to subset featureclass</param>
        /// <exception cref="BeldazaGeoprocessingException">Throws when MakeFeatureLayer tool fails</exception>
        public static void ConvertToInternalFeatureLayer(QuickGeoprocessor geoprocessor, IFeatureClass featureClass,
                                                          string newName, IQueryFilter queryFilter)
        {
            // The layer name is process-wide inside the geoprocessor, so two calls with the same
            // name overwrite each other's layer. Callers must remove it with RemoveInternalLayer.
            var layerTool = new MakeFeatureLayer {in_features = featureClass, out_layer = newName};
            geoprocessor.Execute(layerTool, null);

            //get the featurelayer and apply the filter
            var inputLayer = (IFeatureLayer) new GPUtilitiesClass().OpenFromString(newName);
            // Without a filter, the whole feature class is used; with one, the tool processes only
            // the selected features.
            if (queryFilter != null)
            {
                ((IFeatureSelection) inputLayer).SelectFeatures(queryFilter, esriSelectionResultEnum.esriSelectionResultNew, false);
            }
        }
    }
}
