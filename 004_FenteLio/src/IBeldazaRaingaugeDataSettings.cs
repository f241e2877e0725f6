/*
 * Declares rain gauge data settings with change notification: the data time zone and source type,
 * plus a SQL Server URL, user name, password and initial catalog.
 */
using System;
using System.ComponentModel;

namespace FenteLio
{
    public interface IBeldazaRaingaugeDataSettings : IBeldazaSettingsSet, INotifyPropertyChanged, INotifyPropertyChanging
    {
        RaingaugeDataTimeZone TimeZone { get; set; }
        RaingaugeDataSourceType SourceType { get; set; }
        string UrlSqlServer { get; set; }
        string SqlUserName { get; set; }
        string SqlPassword { get; set; }
        string SqlInitialCatalog { get; set; }
    }
}
