/*
 * Database element for a raster catalog. It opens the catalog through the raster workspace,
 * creates it with RasterCatalogConstructor when the description marks it as a raster catalog, and
 * finds the matching raster catalog layer in the default map.
 */
using System.Linq;
using FenteLio.MelvoMex;
using MelvoMex.Structure.Description;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace MelvoMex.Structure
{
    internal class RasterCatalogElement :DatabaseElement, IRasterCatalogElement
    {
        public RasterCatalogElement(ElementDescription elementDescription, IDatabaseStructure structure) : base(elementDescription, structure)
        {
        }

        public IRasterCatalog RasterCatalog
        {
            get
            {
                // Null when the opened feature class is not a raster catalog.
                return EsriFeatureClass as IRasterCatalog;
            }
        }

        public ESRI.ArcGIS.Carto.IGdbRasterCatalogLayer RasterCatalogLayer
        {
            get
            {
                return FindRasterCatalogLayer();
            }
        }

        private ESRI.ArcGIS.Carto.IGdbRasterCatalogLayer FindRasterCatalogLayer()
        {
            // Deferred query over valid layers that show this element's feature class; it is
            // re-run by each of Any, FirstOrDefault and First below.
            var layers = from layer
                    in Application.DefaultMapContext.GetLayers(ArcMapLayerType.GdbRasterCatalogLayer)
                         .OfType<ESRI.ArcGIS.Carto.IGdbRasterCatalogLayer>()
                         where ((ESRI.ArcGIS.Carto.ILayer)layer).Valid
                         where GdbUtils.Equals(EsriFeatureClass, ((ESRI.ArcGIS.Carto.IFeatureLayer)layer).FeatureClass)
                         select layer;
           if (layers.Any())
           {
               // Prefers a layer whose name exactly equals LayerName, and otherwise takes the
               // first match.
               return layers.FirstOrDefault(layer => string.Equals(((ESRI.ArcGIS.Carto.ILayer)layer).Name, LayerName)) ?? layers.First();
           }

           return null;
        }

        public override void Create()
        {
            if (ElementDescription.IsRasterCatalog)
            {
                var constructor = new RasterCatalogConstructor {SpatialReference = Structure.SpatialReference};
                constructor.Create(Structure.DynamicWorkspace,this);
                // Attach after creation binds the element to the new catalog.
                Attach();
            }
            else
            {
                base.Create();
            }
        }

        protected override ITable OpenDataset()
        {
            // The cast throws InvalidCastException if the workspace is not a raster workspace.
            var workspace = (IRasterWorkspaceEx)Structure.DynamicWorkspace;
            return workspace.OpenRasterCatalog(DatabaseName) as ITable;
        }
    }
}
