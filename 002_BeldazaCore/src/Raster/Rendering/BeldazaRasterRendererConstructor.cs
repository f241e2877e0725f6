/*
 * Base for renderer constructors. Subclasses implement AssignRasterRenderer and call
 * AssignRendererToLayer, which sets the renderer according to the layer's type.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using FenteLio;

namespace Beldaza.Core.Raster.Rendering
{
    abstract class BeldazaRasterRendererConstructor : IBeldazaRasterRendererConstructor
    {
        public abstract void AssignRasterRenderer(ILayer layer);

        protected void AssignRendererToLayer(ILayer layer, IRasterRenderer renderer)
        {
            // The layer types are tried in order: a plain raster layer, then a raster catalog
            // layer, then a geodatabase raster catalog layer. The first match wins.
            IRasterLayer rasterLayer = layer as IRasterLayer;
            if (rasterLayer != null)
            {
                rasterLayer.Renderer = renderer;
                return;
            }
            IRasterCatalogLayer rCatalogLayer = layer as IRasterCatalogLayer;
            if (rCatalogLayer != null)
            {
                rCatalogLayer.Renderer = renderer;
                return;
            }
            IGdbRasterCatalogLayer gRCatalogLayer = layer as IGdbRasterCatalogLayer;
            if (gRCatalogLayer != null)
            {
                // This layer type takes an array of renderers, so the single renderer is wrapped
                // in a one-element array.
                IArray rendererArray = new ArrayClass();
                rendererArray.Add(renderer);
                gRCatalogLayer.Renderers = rendererArray;
                return;
            }
            // Any other layer type is rejected here, and no renderer is assigned.
            throw new InvalidOperationException("Unexpected layer type");
        }
    }
}
