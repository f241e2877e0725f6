namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Flashes features and geometries on the map.
    /// </summary>
    public interface IFeatureHighlightContext
    {
    }
}
