/*
 * Declares general settings with change notification: an ArcGIS spatial reference and
 * geotransformation, the raster data source, the AnimationMode and DataPresentation in use, and
 * the last export path for rain files.
 */
using System.ComponentModel;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaGeneralSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        ISpatialReference SpatialReference { get; set; }
        IGeoTransformation TransformationToWgsDwd { get; set; }
        RasterDataSource RasterDataSource { get; set; }
        AnimationMode AnimationMode { get; set; }
        DataPresentation Presentation { get; set; }
        string ExportRainFilesLastPath { get; set; }
    }
}
