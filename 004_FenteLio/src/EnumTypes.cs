namespace FenteLio
{
    /// <summary>
    /// No is the value for no animation running; the other three match the historic, live and
    /// forecast data sources. The mode is stored by name in the settings file, so the names that
    /// other parts use for these four stand as aliases of equal value.
    /// </summary>
    public enum AnimationMode { No, History, Realtime, Forecast, TwoWayCummulative, TwoWayThenCummulative, BeldazaTime,
        None = No, Unspecified = No, StillFrame = No,
        Historic = History, Historical = History,
        Real = Realtime, Relative = Realtime, RealtimeWithoutPrediction = Realtime,
        Prediction = Forecast, Hybrid = Forecast, RealtimeWithPrediction = Forecast }

    /// <summary>
    /// UseSystemSettings takes the proxy from the system, and Manual uses the host, port and
    /// credentials held in the proxy settings. Stored by name in the settings file; Disabled,
    /// SystemSettings and ManualConfiguration are the same values.
    /// </summary>
    public enum E_ProxySettings
    { NoProxy, UseSystemSettings, Manual, Disabled = NoProxy, SystemSettings = UseSystemSettings, ManualConfiguration = Manual };

    public enum CosmoRegion { South, North  }
}
