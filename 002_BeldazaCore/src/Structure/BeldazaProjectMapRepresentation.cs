/*
 * Builds and maintains the project's layers in the application's default map. A group layer holds
 * the time-enabled rain raster catalog, the point sensor and catchment feature layers, a current
 * raster layer and cumulative raster layers, while a second group holds external rasters. Project
 * must be assigned before any other member is used, because structure, settings and map context
 * are all reached through it on every access. AddToMap creates only the standing layers that are
 * missing but re-applies the rain renderer each time. Renderers come from one factory, keyed on
 * the stored animation mode, a cumulative or uncumulative presentation, and the cumulative
 * symbology file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Properties;
using Beldaza.Core.Raster.Rendering;
using Beldaza.Core.Structure.Description;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Structure
{
    public class BeldazaProjectMapRepresentation : IBeldazaProjectMapRepresentation
    {
        /// <summary>
        /// Every method that creates, finds or deletes the project group passes this name, so it is
        /// the shared key for that group.
        /// </summary>
        private const string GROUP_LAYER_NAME = "BELDAZA";
        /// <summary>
        /// Percentage applied through ILayerEffects to the rain catalog, cumulative, external and
        /// current raster layers, and exposed through RasterTransparency.
        /// </summary>
        private const int RASTER_TRANSPARANCY = 60;
        /// <summary>
        /// LoadOrUpdateMostRecentRasterInMap finds the current layer inside the project group by
        /// this name together with a raster-layer type check, and deletes it by this name when
        /// passed null.
        /// </summary>
        private const string CURRENT_RASTER_LAYER_NAME = "Aktuell";

        /// <summary>
        /// Rasters from AddExternalRasterLayerToMap go into this separate group, which
        /// RemoveAllDataFromMap does not target because it deletes only the project group by name.
        /// </summary>
        private const string EXTERNAL_DATA_GROUP_LAYER_NAME = "BELDAZA_EXTERNE_DATEN";

        /// <summary>
        /// One factory instance serves every renderer request made by this object.
        /// </summary>
        private readonly BeldazaRasterRendererConstructorFactory m_rasterRendererConstructorFactory =
            new BeldazaRasterRendererConstructorFactory();

        private IBeldazaStructure Structure
        {
            get
            {
                return Project.Structure;
            }
        }

        private IBeldazaSettingsVersion Settings
        {
            get
            {
                return Project.Application.Settings.StoredSettings;
            }
        }

        /// <summary>
        /// Structure, Settings and ApplicationContext dereference this property on every access, so
        /// it must be set before any map method is called.
        /// </summary>
        public IBeldazaProject Project { get; set; }

        private IBeldazaApplicationContext ApplicationContext
        {
            get
            {
                // The map context and the table-of-contents refresh used throughout this class
                // come from this cast.
                return (IBeldazaApplicationContext)Structure.ApplicationContext;
            }
        }

        public int RasterTransparency
        {
            get { return RASTER_TRANSPARANCY; }
        }

        public void AddToMap()
        {
            // Only an empty map, where a predicate that always returns true finds no layer, takes
            // the spatial reference from settings; a map that already has layers keeps its own.
            if (!ApplicationContext.DefaultMapContext.LayerLocator.FindLayers(layer => true).Any())
            {
                ApplicationContext.DefaultMapContext.SetMapSpatialReference(Settings.General.SpatialReference);
            }

            // The group is created on first use and reused afterwards, so repeated AddToMap calls
            // do not produce a second group.
            IGroupLayer beldazaGroupLayer = ApplicationContext.DefaultMapContext.CreateAndAddGroupLayerIfNotPresent(GROUP_LAYER_NAME);

            // Each helper first checks for its own layer, so calling AddToMap again adds only what
            // is missing; the raster helper still re-applies its legend to an existing layer.
            AddDynamicRasterLayer(beldazaGroupLayer);
            AddPointMeasurementsLayer(beldazaGroupLayer);
            AddCatchmentsLayer(beldazaGroupLayer);

            // The map and the table of contents are refreshed once, after all three additions,
            // rather than once per layer.
            ApplicationContext.DefaultMapContext.Refresh();
            ApplicationContext.RefreshToc();
        }

        private void AddPointMeasurementsLayer(IGroupLayer beldazaGroupLayer)
        {
            IDatabaseElement dbElement = Structure[StructureConstants.PointSensors.ELEMENT_NAME];
            // If a layer inside the group already shows this feature class, the method stops here,
            // so the resource name is applied only to a newly created layer.
            if (ApplicationContext.DefaultMapContext.LayerLocator.FindFeatureLayerByFeatureClass(beldazaGroupLayer, dbElement.EsriFeatureClass) != null)
            {
                return;
            }

            var layer = new FeatureLayerClass
                            {
                                FeatureClass = dbElement.EsriFeatureClass,
                                Name = Resources.POINT_MEASUREMENTS_LAYER_NAME
                            };
            ApplicationContext.DefaultMapContext.AddLayerIfNotPresent(beldazaGroupLayer, layer);
        }

        private void AddCatchmentsLayer(IGroupLayer beldazaGroupLayer)
        {
            IDatabaseElement dbElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            if (ApplicationContext.DefaultMapContext.LayerLocator.FindFeatureLayerByFeatureClass(beldazaGroupLayer, dbElement.EsriFeatureClass) != null)
            {
                return;
            }

            // Unlike the point layer, this layer is named from the database element's own
            // LayerName.
            var layer = new FeatureLayerClass
            {
                FeatureClass = dbElement.EsriFeatureClass,
                Name = dbElement.LayerName
            };
            ApplicationContext.DefaultMapContext.AddLayerIfNotPresent(beldazaGroupLayer, layer);
        }

        private void AddDynamicRasterLayer(IGroupLayer beldazaGroupLayer)
        {
            IRasterCatalogElement rasterElement = (IRasterCatalogElement)Structure[StructureConstants.DynamicRasterCatalog.ELEMENT_NAME];
            // The raster catalog is matched through its feature class; a hit is later cast to
            // IGdbRasterCatalogLayer.
            ILayer rasterCatalogLayer = ApplicationContext.DefaultMapContext.LayerLocator.FindFeatureLayerByFeatureClass(beldazaGroupLayer, rasterElement.EsriFeatureClass);

            if (rasterCatalogLayer != null)
            {
                // An existing layer is renamed and re-rendered from the current settings instead
                // of being recreated, so a changed animation mode takes effect on the next
                // AddToMap.
                UpdateDynamicRainLegend((IGdbRasterCatalogLayer)rasterCatalogLayer);
                return;
            }

            // The legend is applied before the layer is added, so the layer enters the map already
            // symbolized.
            IGdbRasterCatalogLayer layer = CreateDynamicRainLayer();
            UpdateDynamicRainLegend(layer);
            ApplicationContext.DefaultMapContext.AddLayerIfNotPresent(beldazaGroupLayer, (ILayer)layer);
        }

        private IGdbRasterCatalogLayer CreateDynamicRainLayer()
        {
            IRasterCatalogElement rasterElement = (IRasterCatalogElement)Structure[StructureConstants.DynamicRasterCatalog.ELEMENT_NAME];
            IRasterCatalog esriRasterCatalog = rasterElement.RasterCatalog;
            // A structure element without a catalog cannot back a layer, so this throws rather
            // than returning a layer with no data.
            if (esriRasterCatalog == null)
            {
                throw new Exception("Element contains no raster catalog");
            }
            IGdbRasterCatalogLayer layer = new GdbRasterCatalogLayerClass();

            // Setup binds the layer to the catalog table; the time interfaces below are queried on
            // this same layer object.
            layer.Setup((ITable) esriRasterCatalog);

            var timeZoneFactory = new TimeZoneFactoryClass();

            var timeData = (ITimeData) layer;
            // Catalog times are interpreted in the machine's local time zone, which is looked up
            // by its Windows ID.
            string windowsId = timeZoneFactory.QueryLocalTimeZoneWindowsID();
            ITimeReference timeReference = timeZoneFactory.CreateTimeReferenceFromWindowsID(windowsId);

            // A layer without time support is still returned, named and made transparent, but it
            // gets no time fields or animation settings.
            if (timeData.SupportsTime)
            {
                timeData.UseTime = true;
                ITimeTableDefinition ttd = (ITimeTableDefinition)layer;
                // The logical FromTime and ToTime names are mapped through the element's field
                // list, so the actual column names can differ. Each row's start and end values
                // form that row's display interval.
                ttd.StartTimeFieldName = rasterElement.Fields.FindEsriName(StructureConstants.DynamicRasterCatalog.FROM_TIME);
                ttd.EndTimeFieldName = rasterElement.Fields.FindEsriName(StructureConstants.DynamicRasterCatalog.TO_TIME);
                ttd.TimeReference = timeReference;

                ITimeDataDisplay tdd = (ITimeDataDisplay)layer;
                // The time steps are one minute long and not cumulative, so each step shows only
                // the rows whose interval covers that step, not every earlier row.
                tdd.TimeIntervalUnits = esriTimeUnits.esriTimeUnitsMinutes;
                tdd.TimeInterval = 1.0;
                tdd.TimeDataCumulative = false;
            }

            if (layer == null)
            {
                throw new Exception(Resources.FAILED_TO_CREATE_RASTER_CATALOG_LAYER);
            }
            ((ILayer)layer).Name = Resources.DYNAMIC_RASTER_LAYER_NAME;
            ((ILayerEffects)layer).Transparency = RASTER_TRANSPARANCY;
            ((IRasterCatalogDisplayProps)layer).RedrawDisplay = true;

            return layer;
        }

        public void UpdateDynamicRainLayerInMap()
        {
            // The group is created if it is missing, but only an existing raster catalog layer is
            // re-rendered; unlike AddToMap, this method never adds a new layer.
            IGroupLayer beldazaGroupLayer = ApplicationContext.DefaultMapContext.CreateAndAddGroupLayerIfNotPresent(GROUP_LAYER_NAME);
            IRasterCatalogElement rasterElement = (IRasterCatalogElement)Structure[StructureConstants.DynamicRasterCatalog.ELEMENT_NAME];

            if (beldazaGroupLayer == null)
            {
                return;
            }

            var rasterCatalogLayer = ApplicationContext.DefaultMapContext.LayerLocator.FindFeatureLayerByFeatureClass(beldazaGroupLayer, rasterElement.EsriFeatureClass);
            if (rasterCatalogLayer == null)
            {
                return; 
            }

            UpdateDynamicRainLegend((IGdbRasterCatalogLayer) rasterCatalogLayer);
        }

        /// <summary>
        /// The layer is found by its display name, which UpdateDynamicRainLegend resets on each
        /// call; a layer whose name was changed afterwards is not matched.
        /// </summary>
        public void ZoomToDynamicRainLayerInMap()
        {
            var rasterCatalogLayer = ApplicationContext.DefaultMapContext.LayerLocator.FindFeatureLayer(Resources.DYNAMIC_RASTER_LAYER_NAME);
            ApplicationContext.DefaultMapContext.ZoomToLayer(rasterCatalogLayer);
        }

        private void UpdateDynamicRainLegend(IGdbRasterCatalogLayer rasterCatalogLayer)
        {
            ((ILayer)rasterCatalogLayer).Name = Resources.DYNAMIC_RASTER_LAYER_NAME;
            // The rain layer always uses the uncumulative presentation, like the current raster
            // layer. The cumulative presentation is used for rasters added by name and for
            // external rasters.
            var rendererConstructor = CreateRasterRendererConstructor(DataPresentation.Uncummulative);
            
            rendererConstructor.AssignRasterRenderer((ILayer)rasterCatalogLayer);
        }

        private IBeldazaRasterRendererConstructor CreateRasterRendererConstructor(DataPresentation dataPresentation)
        {
            // Settings are read again on each call, so every renderer reflects the animation mode
            // and symbology path stored at that moment.
            return
                m_rasterRendererConstructorFactory.CreateConstructor(Settings.General.AnimationMode, dataPresentation,
                                                                     Settings.Historic.
                                                                         CummulativeSymbologySettingsFilePath);
        }

        public void RemoveDynamicDataFromMap()
        {
        }

        public void RemoveAllDataFromMap()
        {
            // Deletes the project group by name; the external data group is left in the map.
            ApplicationContext.DefaultMapContext.DeleteGroupLayer(GROUP_LAYER_NAME);
        }

        public void RemoveRasterDataFromMap(string rasterName)
        {
            // Returns without touching the map when the dynamic workspace has no raster dataset
            // with this name.
            if (!((IWorkspace2)Structure.DynamicWorkspace).get_NameExists(esriDatasetType.esriDTRasterDataset, rasterName))
            {
                return;
            }

            var rasterDataset = ((IRasterWorkspaceEx) Structure.DynamicWorkspace).OpenRasterDataset(rasterName);
            // Layers are matched by dataset, not by name, so every layer the predicate accepts is
            // deleted, whatever it is called.
            ApplicationContext.DefaultMapContext.DeleteLayers(layer => IsLayerForRasterDataset(rasterDataset, layer));
            ApplicationContext.RefreshToc();
            ApplicationContext.DefaultMapContext.Refresh();

            // The dataset opened above is released once the layer deletion no longer needs it.
            CommonUtils.ReleaseComObject(rasterDataset);
        }

        private static bool IsLayerForRasterDataset(IRasterDataset rasterDataset, ILayer layer)
        {
            var rasterLayer = layer as IRasterLayer;
            // Non-raster layers and raster layers with no raster never match, which also keeps the
            // IRaster2 cast below from running on null.
            if (rasterLayer == null || rasterLayer.Raster == null)
            {
                return false;
            }
            IRasterDataset layerRasterDataset = ((IRaster2)rasterLayer.Raster).RasterDataset;

            return GdbUtils.Equals(rasterDataset, layerRasterDataset);
        }

        public void AddRasterToMap(string rasterName, IDynamicResultHistogram histogram)
        {
            if (!((IWorkspace2)Structure.DynamicWorkspace).get_NameExists(esriDatasetType.esriDTRasterDataset, rasterName))
            {
                return;
            }
            var rasterDataset = ((IRasterWorkspaceEx)Structure.DynamicWorkspace).OpenRasterDataset(rasterName);
            
            // Cumulative rasters go into the project group and are then moved to position 1 within
            // that group.
            AddRasterLayerToMap(rasterDataset, histogram, GROUP_LAYER_NAME, Resources.CUMULATIVE_RASTER_LAYER_NAME, 1);
        }

        public void AddExternalRasterLayerToMap(IRasterDataset rasterDataset, IDynamicResultHistogram histogram, string layerName)
        {
            // External rasters use the caller's layer name and their own group, and with no
            // position given they are not moved after insertion.
            AddRasterLayerToMap(rasterDataset, histogram, EXTERNAL_DATA_GROUP_LAYER_NAME, layerName);
        }

        private void AddRasterLayerToMap(IRasterDataset rasterDataset, IDynamicResultHistogram histogram,
            string groupLayerName, string layerName, int? position = null)
        {
            IRasterLayer layer = new RasterLayerClass();
            layer.CreateFromDataset(rasterDataset);

            // A null or empty name leaves the layer with whatever name CreateFromDataset gave it.
            if (!string.IsNullOrEmpty(layerName))
            {
                layer.Name = layerName;
            }

            ((ILayerEffects)layer).Transparency = RASTER_TRANSPARANCY;
            layer.ShowTips = true;

            // This always uses the cumulative presentation, for external rasters as well as
            // project rasters.
            IBeldazaRasterRendererConstructor constructor = CreateRasterRendererConstructor(DataPresentation.Cummulative);
            // Only constructors implementing IBeldazaDynamicHistrogramAssignable receive the
            // histogram; others render without it.
            if (constructor is IBeldazaDynamicHistrogramAssignable)
            {
                ((IBeldazaDynamicHistrogramAssignable) constructor).Histogram = histogram;
            }
            constructor.AssignRasterRenderer(layer);

            IGroupLayer groupLayer = ApplicationContext.DefaultMapContext.CreateAndAddGroupLayerIfNotPresent(groupLayerName);
            ApplicationContext.DefaultMapContext.AddLayerIfNotPresent(groupLayer, layer);
            // MoveLastLayerToPosition moves whatever layer sits at the last index, so this relies
            // on the new layer being appended. For example, a group of three layers gains the new
            // layer at index 3, which then moves to index 1.
            if (position != null)
            {
                MoveLastLayerToPosition(groupLayer, position.Value);
            }

            // Only the table of contents is refreshed here; UpdateRasterInMap refreshes the map
            // view itself after calling AddRasterToMap.
            ApplicationContext.RefreshToc();
        }

        public void UpdateRasterInMap(string rasterName, IDynamicResultHistogram histogram)
        {
            if (!((IWorkspace2)Structure.DynamicWorkspace).get_NameExists(esriDatasetType.esriDTRasterDataset, rasterName))
            {
                return;
            }
            var rasterDataset = ((IRasterWorkspaceEx)Structure.DynamicWorkspace).OpenRasterDataset(rasterName);

            // This is a deferred query, so the layer search runs again each time it is enumerated:
            // once for Any and again for the loop.
            IEnumerable<IRasterLayer> correspondingLayers = 
                from IRasterLayer rasterLayer in ApplicationContext.DefaultMapContext.LayerLocator.FindLayers(layer => IsLayerForRasterDataset(rasterDataset, layer))
                select rasterLayer;

            if (correspondingLayers.Any()    )
            {
                // Each matching layer is disconnected and rebuilt from the newly opened dataset,
                // then re-rendered with the new histogram, so a recomputed raster is shown without
                // adding another layer.
                foreach (IRasterLayer rasterLayer in correspondingLayers)
                {
                    ((IDataLayer2)rasterLayer).Disconnect();
                    rasterLayer.CreateFromDataset(rasterDataset);

                    IBeldazaRasterRendererConstructor constructor = CreateRasterRendererConstructor(DataPresentation.Cummulative);
                    if (constructor is IBeldazaDynamicHistrogramAssignable)
                    {
                        ((IBeldazaDynamicHistrogramAssignable) constructor).Histogram = histogram;
                    }
                    constructor.AssignRasterRenderer(rasterLayer);

                    ApplicationContext.DefaultMapContext.Refresh(rasterLayer);
                    ApplicationContext.RefreshToc();
                }
            }
            else
            {
                // No layer shows this dataset yet, so it is added as a new cumulative layer at
                // position 1 of the project group.
                AddRasterToMap(rasterName, histogram);
                ApplicationContext.DefaultMapContext.Refresh();
                ApplicationContext.RefreshToc();
            }
        }

        public void LoadOrUpdateMostRecentRasterInMap(IRasterDataset rasterDataset)
        {
            // Null means there is no current raster: the current layer is removed from the project
            // group and nothing else changes.
            if (rasterDataset == null)
            {
                ApplicationContext.DefaultMapContext.DeleteLayer(GROUP_LAYER_NAME, CURRENT_RASTER_LAYER_NAME);
                ApplicationContext.RefreshToc();
                return;
            }

            IGroupLayer beldazaGroupLayer = ApplicationContext.DefaultMapContext.CreateAndAddGroupLayerIfNotPresent(GROUP_LAYER_NAME);
            var compositeLayer = (ICompositeLayer) beldazaGroupLayer;

            IRasterLayer currentRasterLayer = null;
            // Only the first direct child that matches both the name and the raster type is
            // reused, and it is disconnected from its old data before being pointed at the new
            // dataset.
            for (int i = 0; i < compositeLayer.Count; i++)
            {
                ILayer layer = compositeLayer.Layer[i];
                if (layer.Name == CURRENT_RASTER_LAYER_NAME && layer is IRasterLayer)
                {
                    currentRasterLayer = (IRasterLayer) layer;
                    ((IDataLayer2)currentRasterLayer).Disconnect();
                    break;
                }
            }

            // This flag is recorded before the null branch replaces the variable, so the code
            // below still knows whether to add the layer or only redraw it.
            bool currentDataLayerIsNew = (currentRasterLayer == null);
            if (currentRasterLayer == null)
            {
                currentRasterLayer = new RasterLayerClass();
            }

            currentRasterLayer.CreateFromDataset(rasterDataset);
            currentRasterLayer.Name = CURRENT_RASTER_LAYER_NAME;
            ((ILayerEffects)currentRasterLayer).Transparency = RASTER_TRANSPARANCY;
            currentRasterLayer.ShowTips = true;
            
            var rendererConstructor = CreateRasterRendererConstructor(DataPresentation.Uncummulative);
            rendererConstructor.AssignRasterRenderer(currentRasterLayer);
            
            // A new layer is added, moved to position 1, and followed by a full map and
            // table-of-contents refresh. A reused layer is already in place, so redrawing that
            // layer alone is enough.
            if (currentDataLayerIsNew)
            {
                ApplicationContext.DefaultMapContext.AddLayerIfNotPresent(beldazaGroupLayer, currentRasterLayer);
                MoveLastLayerToPosition(beldazaGroupLayer, 1);
                ApplicationContext.DefaultMapContext.Refresh();
                ApplicationContext.RefreshToc();
            }
            else
            {
                ApplicationContext.DefaultMapContext.Refresh(currentRasterLayer);
            }
        }

        private void MoveLastLayerToPosition(IGroupLayer groupLayer, int position)
        {
            // The layer at the last index is moved. For example, with four children, index 3 goes
            // to the requested position; callers invoke this right after adding, so that layer is
            // the new one.
            int lastLayerIndex = ((ICompositeLayer) groupLayer).Count - 1;
            ApplicationContext.DefaultMapContext.MoveLayer(groupLayer, lastLayerIndex, position);
        }
    }
}
