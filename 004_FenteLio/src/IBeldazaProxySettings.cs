/*
 * Declares proxy settings with change notification: an optional E_ProxySettings mode plus a host,
 * a port kept as a string, a user name and a password.
 */
using System.ComponentModel;

namespace FenteLio
{
    public interface IBeldazaProxySettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        E_ProxySettings? ProxySetting { get; set; }
        string ProxyHost { get; set; }
        string ProxyPort { get; set; }
        string ProxyUsername { get; set; }
        string ProxyPassword { get; set; }
    }
}
