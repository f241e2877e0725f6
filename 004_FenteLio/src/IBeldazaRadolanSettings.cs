/*
 * Declares settings with change notification holding a raw data path, a raster path, and separate
 * recent and historic URLs.
 */
using System.ComponentModel;
using FenteLio;

namespace FenteLio
{
    public interface IBeldazaRadolanSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string RawDataPath { get; set; }
        string RasterPath { get; set; }
        string UrlRecent { get; set; }
        string UrlHistoric { get; set; }
    }
}
