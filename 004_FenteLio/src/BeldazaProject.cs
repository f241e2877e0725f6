/*
 * Declares a project that carries license data through IBeldazaProjectLicense. It belongs to an
 * application, has a settable location, a structure and a map representation, and can be deployed.
 * The location holds a database path and reports whether it is undefined. The map representation
 * adds, updates, zooms to and removes rain and raster layers, mostly by raster name, and passes a
 * histogram along wherever a raster is added or updated.
 */
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using FenteLio.License;

namespace FenteLio
{
    public interface IBeldazaProject : IBeldazaProjectLicense
    {
        IBeldazaApplication Application { get; }
        IBeldazaProjectLocation Location { get; set; }
        IBeldazaStructure Structure { get; }
        IBeldazaProjectMapRepresentation MapRepresentation { get; }
        void DeployProject();
    }

    public interface IBeldazaProjectLocation
    {
        string DatabasePath { get; set; }
        /// <summary>
        /// Read-only flag kept separate from the settable DatabasePath.
        /// </summary>
        bool IsUndefined { get; }
    }

    public interface IBeldazaProjectMapRepresentation
    {
        void AddToMap();
        void UpdateDynamicRainLayerInMap();
        void ZoomToDynamicRainLayerInMap();
        void RemoveDynamicDataFromMap();
        void RemoveAllDataFromMap();
        void RemoveRasterDataFromMap(string rasterName);
        void AddRasterToMap(string rasterName, IDynamicResultHistogram histogram);
        void UpdateRasterInMap(string rasterName, IDynamicResultHistogram histogram);
        /// <summary>
        /// Unlike the name-based members, this takes the raster dataset itself.
        /// </summary>
        void LoadOrUpdateMostRecentRasterInMap(IRasterDataset dataset);
        void AddExternalRasterLayerToMap(IRasterDataset rasterDataset, IDynamicResultHistogram histogram, string layerName);
    }
}
