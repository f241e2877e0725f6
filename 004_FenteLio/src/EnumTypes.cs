namespace FenteLio
{
    /// <summary>
    /// No is the value for no animation running; the other three match the historic, live and
    /// forecast data sources.
    /// </summary>
    public enum AnimationMode { No, History, Realtime, Forecast }

    /// <summary>
    /// UseSystemSettings takes the proxy from the system, and Manual uses the host, port and
    /// credentials held in the proxy settings.
    /// </summary>
    public enum E_ProxySettings
    { NoProxy, UseSystemSettings, Manual };

    public enum CosmoRegion { South, North  }
}
