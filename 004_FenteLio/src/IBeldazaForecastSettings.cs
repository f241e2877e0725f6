/*
 * Declares forecast settings with change notification: separate realtime and forecast raster
 * paths, and optional period durations for both raster kinds and for diagrams, where null means
 * unset.
 */
using System.ComponentModel;
using ESRI.ArcGIS.Geometry;
using System;

namespace FenteLio
{
    public interface IBeldazaForecastSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string RealtimeRasterPath { get; set; }
        string ForecastRasterPath { get; set; }
        TimeSpan? RealTimeRasterPeriodDuration { get; set; }
        TimeSpan? ForecastRasterPeriodDuration { get; set; }
        TimeSpan? DiagramPeriodDuration { get; set; }
    }
}
