using System.ComponentModel;

namespace FenteLio
{
    /// <summary>
    /// The raster extent kept in the settings.
    /// </summary>
    public interface IBeldazaRasterSettings : IBeldazaSettingsSet, IBeldazaRasterExtent, INotifyPropertyChanged, INotifyPropertyChanging
    {
    }
}
