using System;

namespace FenteLio
{
    /// <summary>
    /// An accumulated raster that keeps its rasters apart, so the old ones can be dropped from the
    /// sum.
    /// </summary>
    public interface IBeldazaTimeCutAccumulatedRaster : IBeldazaAccumulatedRaster
    {
        /// <summary>
        /// Drops the rasters older than the threshold from the sum.
        /// </summary>
        void InvalidateOldData(DateTime threshold);
    }
}
