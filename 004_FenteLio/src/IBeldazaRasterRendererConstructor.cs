using ESRI.ArcGIS.Carto;

namespace FenteLio
{
    /// <summary>
    /// Gives a raster layer its renderer.
    /// </summary>
    public interface IBeldazaRasterRendererConstructor
    {
        void AssignRasterRenderer(ILayer layer);
    }
}
