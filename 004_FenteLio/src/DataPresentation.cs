namespace FenteLio
{
    /// <summary>
    /// No means neither an animated view nor a cumulative raster is shown.
    /// </summary>
    public enum DataPresentation { No, AnimatedView, CumulativeRaster };
}
