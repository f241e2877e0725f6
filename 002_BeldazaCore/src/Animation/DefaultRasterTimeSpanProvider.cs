/*
 * Picks the default raster interval from the settings' raster data source: one hour for the two
 * Radolan sources and five minutes for any other source.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation
{
    internal static class DefaultRasterTimeSpanProvider
    {
        public static TimeSpan GetDefaultRasterSpan(IBeldazaSettingsVersion settings)
        {
            RasterDataSource source = settings.General.RasterDataSource;
            if (source == RasterDataSource.RadolanHystem || source == RasterDataSource.RadolanStored)
            {
                return new TimeSpan(1, 0, 0);
            }
            return new TimeSpan(0, 5, 0);
        }
    }
}
