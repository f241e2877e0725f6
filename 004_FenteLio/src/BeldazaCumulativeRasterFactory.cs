/*
 * Declares a factory for accumulated rasters, independent rasters and a writer. The writer stores
 * an accumulated raster under a target name, by overwrite or by update, and deletes a dataset by
 * name.
 */
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaCumulatedRasterFactory
    {
        /// <summary>
        /// This creator takes versioned settings; the invariant variant below takes none.
        /// </summary>
        IBeldazaAccumulatedRaster CreateAccumulatedRaster(IBeldazaSettingsVersion settings);
        IBeldazaAccumulatedRaster CreateAnimationModeInvariantAccumulatedRaster();
        IBeldazaIndependentRaster CreateIndependentRaster();
        IBeldazaCumulativeDatasetWriter CreateCummulativeDatasetWriter(IBeldazaApplication application);
    }

    public interface IBeldazaCumulativeDatasetWriter
    {
        void OverwriteAccumulatedRaster(string targetRasterName, IBeldazaAccumulatedRaster accumulatedRaster);
        void UpdateAccumulatedRaster(string targetRasterName, IBeldazaAccumulatedRaster accumulatedRaster);
        void DeleteRasterDataset(string datasetName);
    }
}
