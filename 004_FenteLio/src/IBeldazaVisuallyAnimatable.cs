using FenteLio.MelvoMex;

namespace FenteLio
{
    /// <summary>
    /// An animatable whose raster catalog the host's time animation plays.
    /// </summary>
    public interface IBeldazaVisuallyAnimatable
    {
        IRasterCatalogElement ElementToAnimate { get; }
    }
}
