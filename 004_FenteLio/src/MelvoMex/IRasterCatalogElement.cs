/*
 * Adds raster catalog and geodatabase raster catalog layer access to a database element.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;

namespace FenteLio.MelvoMex
{
    public interface IRasterCatalogElement : IDatabaseElement
    {
        IRasterCatalog RasterCatalog { get; }
        IGdbRasterCatalogLayer RasterCatalogLayer { get; }
    }
}
