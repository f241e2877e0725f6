/*
 * Declares a settings set with change notification that holds one raster path.
 */
using System.ComponentModel;

namespace FenteLio
{
    public interface IBeldazaCosmoSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string RasterPath { get; set; }
    }
}
