/*
 * Supplies one read-only default time span for rasters.
 */
using System;


namespace FenteLio
{
    public interface IDefaultRasterTimeSpanProvider
    {
        TimeSpan DefaultRasterTimeSpan { get; }
    }
}
