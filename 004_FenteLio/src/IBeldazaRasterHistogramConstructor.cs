/*
 * Declares a builder that derives a dynamic result histogram from an accumulated raster.
 */
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaRasterHistogramConstructor
    {
        IDynamicResultHistogram FromAccumulatedRaster(IBeldazaAccumulatedRaster raster);
    }
}
