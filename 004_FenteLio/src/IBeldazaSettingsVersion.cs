namespace FenteLio
{
    /// <summary>
    /// One complete set of settings, group by group.
    /// </summary>
    public interface IBeldazaSettingsVersion
    {
        IBeldazaGeneralSettings General { get; }
        IBeldazaProxySettings Proxy { get; }
        IBeldazaRasterSettings Raster { get; }
        IBeldazaRadolanSettings Radolan { get; }
        IBeldazaCosmoSettings Cosmo { get; }
        IBeldazaRaingaugeDataSettings RaingaugeData { get; }
        IBeldazaHistoricSettings Historic { get; }
        IBeldazaRealtimeSettings Realtime { get; }
        IBeldazaForecastSettings Forecast { get; }

        /// <summary>
        /// A copy that shares no group with this version.
        /// </summary>
        IBeldazaSettingsVersion Clone();
        void AssignFrom(IBeldazaSettingsVersion other);
    }
}
