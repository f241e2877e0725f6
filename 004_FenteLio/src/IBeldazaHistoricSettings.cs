/*
 * Declares historic settings with change notification: paths for rasters and point measurements,
 * optional start and end times for the raster, diagram and point measurement periods, and a
 * cumulative symbology settings file path. Null marks an unset bound.
 */
using System;
using System.ComponentModel;

namespace FenteLio
{
    public interface IBeldazaHistoricSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string RasterPath { get; set; }
        string PointMeasurementsPath { get; set; }
        DateTime? RasterPeriodStart { get; set; }
        DateTime? RasterPeriodEnd { get; set; }
        DateTime? DiagramPeriodStart { get; set; }
        DateTime? DiagramPeriodEnd { get; set; }
        DateTime? PointMeasurementsPeriodStart { get; set; }
        DateTime? PointMeasurementsPeriodEnd { get; set; }
        string CummulativeSymbologySettingsFilePath { get; set; }
    }
}
