// The ArcObjects stand-in (ESRI.ArcGIS.Carto: layers, renderers, elements, data graphs). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here; nothing is drawn. These are plain objects that
// keep what is set on them; what they read from their data goes through the Geodatabase interfaces.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public class FeatureLayerClass : IGeoFeatureLayer, IFeatureLayer2, IFeatureSelection, IDataLayer2, ILayerEffects,
        IFeatureLayerDefinition2, ITimeData, ITimeDataDisplay, ITimeTableDefinition
    {
        private ISelectionSet m_selectionSet;

        public FeatureLayerClass()
        {
            Visible = true;
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureClass DisplayFeatureClass { get { return FeatureClass; } }
        public IFeatureRenderer Renderer { get; set; }
        public string DisplayField { get; set; }
        public short Transparency { get; set; }
        public IRelationshipClass RelationshipClass { get { return null; } }
        public bool Valid { get { return FeatureClass != null; } }

        public IEnvelope AreaOfInterest
        {
            get { return FeatureClass == null ? null : ((IGeoDataset)FeatureClass).Extent; }
        }

        public void Disconnect()
        {
            FeatureClass = null;
        }

        public ISelectionSet SelectionSet
        {
            get
            {
                if (m_selectionSet == null && FeatureClass != null)
                {
                    m_selectionSet = FeatureClass.Select(null, esriSelectionType.esriSelectionTypeIDSet,
                        esriSelectionOption.esriSelectionOptionEmpty, null);
                }
                return m_selectionSet;
            }
            set { m_selectionSet = value; }
        }

        public void Clear()
        {
            m_selectionSet = null;
        }

        public void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            var found = FeatureClass.Select(filter, esriSelectionType.esriSelectionTypeIDSet,
                justOne ? esriSelectionOption.esriSelectionOptionOnlyOne : esriSelectionOption.esriSelectionOptionNormal, null);
            ISelectionSet result;
            switch (method)
            {
                case esriSelectionResultEnum.esriSelectionResultNew:
                    result = found;
                    break;
                case esriSelectionResultEnum.esriSelectionResultAdd:
                    SelectionSet.Combine(found, esriSetOperation.esriSetUnion, out result);
                    break;
                case esriSelectionResultEnum.esriSelectionResultSubtract:
                    SelectionSet.Combine(found, esriSetOperation.esriSetDifference, out result);
                    break;
                case esriSelectionResultEnum.esriSelectionResultAnd:
                    SelectionSet.Combine(found, esriSetOperation.esriSetIntersection, out result);
                    break;
                default:
                    SelectionSet.Combine(found, esriSetOperation.esriSetSymDifference, out result);
                    break;
            }
            m_selectionSet = result;
        }

        /// <summary>
        /// This is empty in this stub, so nothing learns of a selection change. In ArcObjects this
        /// call fires the layer's selection-changed event.
        /// </summary>
        public void SelectionChanged()
        {
        }

        /// <summary>As in ArcObjects, a layer supports time when its table has a date field to take.</summary>
        public bool SupportsTime
        {
            get
            {
                if (FeatureClass == null) return false;
                for (int i = 0; i < FeatureClass.Fields.FieldCount; i++)
                {
                    if (FeatureClass.Fields.get_Field(i).Type == esriFieldType.esriFieldTypeDate) return true;
                }
                return false;
            }
        }

        public bool UseTime { get; set; }
        public bool TimeDataCumulative { get; set; }
        public double TimeInterval { get; set; }
        public esriTimeUnits TimeIntervalUnits { get; set; }
        public string StartTimeFieldName { get; set; }
        public string EndTimeFieldName { get; set; }
        public ITimeReference TimeReference { get; set; }

        /// <summary>From the earliest start time to the latest end time (the start time where no end field is set) of the features.</summary>
        public ITimeExtent GetFullTimeExtent()
        {
            var extent = new TimeExtentClass { Empty = true };
            if (FeatureClass == null || string.IsNullOrEmpty(StartTimeFieldName)) return extent;
            int start = FeatureClass.FindField(StartTimeFieldName);
            int end = string.IsNullOrEmpty(EndTimeFieldName) ? start : FeatureClass.FindField(EndTimeFieldName);
            DateTime? first = null, last = null;
            var cursor = FeatureClass.Search(null, false);
            for (var feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
            {
                var from = feature.get_Value(start) as DateTime?;
                var to = feature.get_Value(end) as DateTime? ?? from;
                if (from.HasValue && (!first.HasValue || from < first)) first = from;
                if (to.HasValue && (!last.HasValue || to > last)) last = to;
            }
            if (first.HasValue)
            {
                extent.Empty = false;
                extent.StartTime = TimeClass.Of(first.Value);
                extent.EndTime = TimeClass.Of(last.Value);
            }
            return extent;
        }
    }

    public class GroupLayerClass : IGroupLayer, ICompositeLayer, ILayerEffects
    {
        private readonly List<ILayer> m_layers = new List<ILayer>();

        public GroupLayerClass()
        {
            Visible = true;
            Layer = new IndexedProperty<int, ILayer>(get_Layer);
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Expanded { get; set; }
        public short Transparency { get; set; }
        public bool Valid { get { return true; } }

        public IEnvelope AreaOfInterest
        {
            get
            {
                var envelope = new EnvelopeClass();
                foreach (var layer in m_layers)
                {
                    var area = layer.AreaOfInterest;
                    if (area != null) envelope.Union(area);
                }
                return envelope;
            }
        }

        public int Count { get { return m_layers.Count; } }

        public IndexedProperty<int, ILayer> Layer { get; private set; }

        public ILayer get_Layer(int index)
        {
            return m_layers[index];
        }

        public void Add(ILayer layer)
        {
            m_layers.Add(layer);
        }

        public void Delete(ILayer layer)
        {
            m_layers.Remove(layer);
        }

        public void Clear()
        {
            m_layers.Clear();
        }
    }

    public class RasterLayerClass : IRasterLayer, ILayerEffects, IDataLayer2
    {
        private IRasterDataset m_rasterDataset;

        public RasterLayerClass()
        {
            Visible = true;
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public short Transparency { get; set; }
        public bool ShowTips { get; set; }
        public IRasterRenderer Renderer { get; set; }
        public bool Valid { get { return m_rasterDataset != null; } }

        public IEnvelope AreaOfInterest
        {
            get { return m_rasterDataset == null ? null : ((IGeoDataset)m_rasterDataset).Extent; }
        }

        public IRaster Raster
        {
            get { return m_rasterDataset == null ? null : ((IRasterDataset2)m_rasterDataset).CreateFullRaster(); }
        }

        public void CreateFromDataset(IRasterDataset rasterDataset)
        {
            m_rasterDataset = rasterDataset;
            Name = ((IDataset)rasterDataset).Name;
        }

        public void Disconnect()
        {
            m_rasterDataset = null;
        }
    }

    /// <summary>A layer of a raster catalog: a feature layer over the catalog (as in ArcObjects), with raster renderers.</summary>
    public class GdbRasterCatalogLayerClass : FeatureLayerClass, IGdbRasterCatalogLayer, IRasterCatalogLayer, IRasterCatalogDisplayProps
    {
        public IArray Renderers { get; set; }
        public new IRasterRenderer Renderer { get; set; }
        public bool RedrawDisplay { get; set; }

        public void Setup(ITable pCatalog)
        {
            FeatureClass = (IFeatureClass)pCatalog;
            Name = ((IDataset)pCatalog).Name;
        }
    }

    /// <summary>The SimpleRenderer coclass implementation: one symbol for every feature.</summary>
    [Guid("EC21063D-24C0-547F-AC2C-602362520F1F")]
    public class SimpleRendererClass : SimpleRenderer, IFeatureRenderer
    {
        public ISymbol Symbol { get; set; }
    }

    /// <summary>A raster renderer by class breaks, each class with its break value, label and symbol.</summary>
    public class RasterClassifyColorRampRendererClass : IRasterRenderer, IRasterClassifyColorRampRenderer
    {
        private readonly Dictionary<int, double> m_breaks = new Dictionary<int, double>();
        private readonly Dictionary<int, string> m_labels = new Dictionary<int, string>();
        private readonly Dictionary<int, ISymbol> m_symbols = new Dictionary<int, ISymbol>();

        public int ClassCount { get; set; }

        public double get_Break(int index)
        {
            double value;
            return m_breaks.TryGetValue(index, out value) ? value : 0.0;
        }

        public void set_Break(int index, double value)
        {
            m_breaks[index] = value;
        }

        public void set_Label(int index, string label)
        {
            m_labels[index] = label;
        }

        public void set_Symbol(int index, ISymbol symbol)
        {
            m_symbols[index] = symbol;
        }

        /// <summary>
        /// This is empty in this stub, so breaks, labels and symbols stay exactly as set. In
        /// ArcObjects Update brings the renderer up to date with its settings and raster.
        /// </summary>
        public void Update()
        {
        }
    }

    public class MarkerElementClass : IElement, IElementProperties
    {
        public IGeometry Geometry { get; set; }
        public string Type { get; set; }
        public IMarkerSymbol Symbol { get; set; }
    }

    public class TextElementClass : IElement, IElementProperties
    {
        public IGeometry Geometry { get; set; }
        public string Type { get; set; }
        public ITextSymbol Symbol { get; set; }
        public string Text { get; set; }
    }

    public class LineElementClass : IElement, IElementProperties
    {
        public IGeometry Geometry { get; set; }
        public string Type { get; set; }
        public ILineSymbol Symbol { get; set; }
    }

    public class PolygonElementClass : IElement, IElementProperties
    {
        public IGeometry Geometry { get; set; }
        public string Type { get; set; }
        public IFillSymbol Symbol { get; set; }
    }

    public class ElementCollectionClass : IElementCollection
    {
        private readonly List<KeyValuePair<IElement, int>> m_elements = new List<KeyValuePair<IElement, int>>();

        public int Count { get { return m_elements.Count; } }

        public void Add(IElement element, int zOrder)
        {
            m_elements.Add(new KeyValuePair<IElement, int>(element, zOrder));
        }

        internal IEnumerable<KeyValuePair<IElement, int>> Elements { get { return m_elements; } }
    }

    /// <summary>A chart of series read from tables; it keeps its settings (nothing is drawn).</summary>
    public class DataGraphTClass : IDataGraphT
    {
        private readonly List<SeriesProperties> m_series = new List<SeriesProperties>();
        private readonly Dictionary<int, AxisProperties> m_axes = new Dictionary<int, AxisProperties>();
        private readonly GeneralPropertiesClass m_general = new GeneralPropertiesClass();
        private readonly LegendPropertiesClass m_legend = new LegendPropertiesClass();

        public string Name { get; set; }
        public int SeriesCount { get { return m_series.Count; } }
        public IDataGraphTGeneralProperties GeneralProperties { get { return m_general; } }
        public IDataGraphTLegendProperties LegendProperties { get { return m_legend; } }

        public ISeriesProperties AddSeries(string seriesType)
        {
            var series = new SeriesProperties { SeriesType = seriesType };
            m_series.Add(series);
            return series;
        }

        public ISeriesProperties get_SeriesProperties(int index)
        {
            return m_series[index];
        }

        public IDataGraphTAxisProperties get_AxisProperties(int index)
        {
            AxisProperties axis;
            if (!m_axes.TryGetValue(index, out axis))
            {
                axis = new AxisProperties();
                m_axes[index] = axis;
            }
            return axis;
        }

        /// <summary>
        /// Update and Reload are empty in this stub, so no series is read from its table. In
        /// ArcObjects they refresh the graph from its source data.
        /// </summary>
        public void Update(ITrackCancel trackCancel)
        {
        }

        public void Reload()
        {
        }

        private sealed class AxisProperties : IDataGraphTAxisProperties
        {
            public string Title { get; set; }
            public bool Visible { get; set; }
            public string DateTimeFormat { get; set; }
        }

        private sealed class GeneralPropertiesClass : IDataGraphTGeneralProperties
        {
            public string Title { get; set; }
        }

        private sealed class LegendPropertiesClass : IDataGraphTLegendProperties
        {
            public bool Visible { get; set; }
        }

        private sealed class PenProperties : IDataGraphTPenProperties
        {
            public int Color { get; set; }
            public esriDataGraphTPenType Style { get; set; }
            public bool Visible { get; set; }
            public int Width { get; set; }
        }

        private sealed class SymbolProperties : IDataGraphTSymbolProperties
        {
            private readonly PenProperties m_border = new PenProperties();

            public IDataGraphTPenProperties BorderProperties { get { return m_border; } }
            public int Color { get; set; }
            public esriDataGraphTSymbolType Style { get; set; }
        }

        private sealed class SeriesProperties : ISeriesProperties, ILineSeriesProperties, IPointSeriesProperties, IDataSortSeriesProperties
        {
            private readonly PenProperties m_pen = new PenProperties();
            private readonly SymbolProperties m_symbol = new SymbolProperties();
            private readonly Dictionary<int, string> m_fields = new Dictionary<int, string>();
            private readonly List<KeyValuePair<string, bool>> m_sortingFields = new List<KeyValuePair<string, bool>>();

            public string SeriesType { get; set; }
            public string Name { get; set; }
            public esriGraphColorType ColorType { get; set; }
            public int CustomColor { get; set; }
            public bool InLegend { get; set; }
            public int VerticalAxis { get; set; }
            public ITable SourceData { get; set; }
            public string WhereClause { get; set; }
            public IDataGraphTPenProperties PenProperties { get { return m_pen; } }
            public IDataGraphTSymbolProperties SymbolProperties { get { return m_symbol; } }

            public void SetField(int index, string fieldName)
            {
                m_fields[index] = fieldName;
            }

            public void AddSortingField(string fieldName, bool ascending, ref int index)
            {
                m_sortingFields.Add(new KeyValuePair<string, bool>(fieldName, ascending));
                index = m_sortingFields.Count - 1;
            }
        }
    }
}
