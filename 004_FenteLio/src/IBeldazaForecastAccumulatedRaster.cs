/*
 * Adds LastRealtimeDate to the accumulated raster; the other listed bases are already inherited
 * through IBeldazaAccumulatedRaster.
 */
using System;

namespace FenteLio
{
    public interface IBeldazaForecastAccumulatedRaster : IBeldazaAccumulatedRaster, IBeldazaAccumulatedRasterDuration, IBeldazaRasterRead
    {
        DateTime LastRealtimeDate { get; }
    }
}
