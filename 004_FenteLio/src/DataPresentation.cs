namespace FenteLio
{
    /// <summary>
    /// No means neither an animated view nor a cumulative raster is shown. Stored by name in the
    /// settings file, so the names that other parts use stand as aliases of equal value. The
    /// animated view shows the rain intensity of each raster; the cumulative raster sums the rain
    /// up, in forecast mode over the forecast rasters alone (Forecast).
    /// </summary>
    public enum DataPresentation { No, AnimatedView, CumulativeRaster,
        None = No, Unspecified = No, Vectors = No,
        Animated = AnimatedView, Storm = AnimatedView, RainIntensity = AnimatedView, Classified = AnimatedView, Uncummulative = AnimatedView,
        Cumulated = CumulativeRaster, Cumulative = CumulativeRaster, Cummulative = CumulativeRaster, CumulativeRainfall = CumulativeRaster, Forecast = CumulativeRaster };
}
