using System;
using System.ComponentModel;

namespace FenteLio
{
    public interface IBeldazaRealtimeSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string RasterPath { get; set; }
        string PointMeasurementsPath { get; set; }
        /// <summary>
        /// How far back from now the live rasters, diagrams and point measurements reach.
        /// </summary>
        TimeSpan? RasterPeriodDuration { get; set; }
        TimeSpan? DiagramPeriodDuration { get; set; }
        TimeSpan? PointMeasurementsPeriodDuration { get; set; }
    }
}
