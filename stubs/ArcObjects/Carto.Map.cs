// The ArcObjects stand-in (ESRI.ArcGIS.Carto and Display: ArcMap's map, its active view and screen display).
// ArcMap is a host program that is not rebuilt here and nothing is drawn: the map holds its layers (Layers[uid,
// recursive] finds them by the interface that the uid names), its graphics and its settings; the display
// transformation maps window pixels to map coordinates over the visible extent.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public class MapClass : IMap, IActiveView, IActiveViewEvents_Event, IGraphicsContainer, IMapCache,
        IStandaloneTableCollection, ISelectionEvents, IMapTimeDisplay
    {
        private readonly List<ILayer> m_layers = new List<ILayer>();
        private readonly List<IElement> m_elements = new List<IElement>();
        private readonly List<IStandaloneTable> m_tables = new List<IStandaloneTable>();
        private readonly ScreenDisplayClass m_screenDisplay;
        private IEnvelope m_extent;
        private int m_elementPosition;

        public MapClass()
        {
            Name = "Layers";
            SpatialReference = new UnknownCoordinateSystemClass();
            Layer = new IndexedProperty<int, ILayer>(get_Layer);
            Layers = new IndexedProperty<UID, bool, IEnumLayer>(get_Layers);
            m_screenDisplay = new ScreenDisplayClass(this);
        }

        public event IActiveViewEvents_AfterDrawEventHandler AfterDraw;

        public string Name { get; set; }

        // ---- IMap ----

        public int LayerCount { get { return m_layers.Count; } }

        public IndexedProperty<int, ILayer> Layer { get; private set; }

        public ILayer get_Layer(int index)
        {
            return m_layers[index];
        }

        public IndexedProperty<UID, bool, IEnumLayer> Layers { get; private set; }

        /// <summary>The layers that implement the interface whose GUID the uid holds (all layers for no uid),
        /// those inside group layers too when recursive.</summary>
        public IEnumLayer get_Layers(UID uid, bool recursive)
        {
            Type type = null;
            if (uid != null)
            {
                var guid = new Guid(Convert.ToString(uid.Value));
                type = typeof(ILayer).Assembly.GetTypes().FirstOrDefault(t => t.IsInterface && t.GUID == guid);
            }
            var found = new List<ILayer>();
            Collect(m_layers, type, recursive, found, uid == null);
            return new EnumLayerClass(found);
        }

        private static void Collect(IEnumerable<ILayer> layers, Type type, bool recursive, List<ILayer> found, bool all)
        {
            foreach (var layer in layers)
            {
                if (all || (type != null && type.IsInstanceOfType(layer))) found.Add(layer);
                var composite = layer as ICompositeLayer;
                if (recursive && composite != null)
                {
                    Collect(Enumerable.Range(0, composite.Count).Select(composite.get_Layer), type, true, found, all);
                }
            }
        }

        /// <summary>Puts the layer on top.</summary>
        public void AddLayer(ILayer layer)
        {
            m_layers.Insert(0, layer);
        }

        /// <summary>Removes the layer from the map or from the group layer that holds it.</summary>
        public void DeleteLayer(ILayer layer)
        {
            if (m_layers.Remove(layer)) return;
            var enumLayer = get_Layers(null, true);
            for (var candidate = enumLayer.Next(); candidate != null; candidate = enumLayer.Next())
            {
                var group = candidate as IGroupLayer;
                var composite = candidate as ICompositeLayer;
                if (group != null && composite != null
                    && Enumerable.Range(0, composite.Count).Any(i => composite.get_Layer(i) == layer))
                {
                    group.Delete(layer);
                    return;
                }
            }
        }

        public ISpatialReference SpatialReference { get; set; }
        public esriUnits MapUnits { get; set; }
        public esriUnits DistanceUnits { get; set; }
        /// <summary>
        /// MapScale and ReferenceScale are plain stored values in this stub, whereas in ArcMap
        /// setting MapScale zooms the view; here neither Extent nor the display transformation
        /// reads them.
        /// </summary>
        public double MapScale { get; set; }
        public double ReferenceScale { get; set; }

        // ---- IActiveView ----

        /// <summary>The visible extent (a copy): the one set, else that of the layers, else the window in
        /// pixels.</summary>
        public IEnvelope Extent
        {
            get
            {
                var extent = m_extent ?? FullExtent();
                return extent == null ? null : (IEnvelope)((IClone)extent).Clone();
            }
            set { m_extent = value == null ? null : (IEnvelope)((IClone)value).Clone(); }
        }

        private IEnvelope FullExtent()
        {
            IEnvelope full = null;
            var enumLayer = get_Layers(null, true);
            for (var layer = enumLayer.Next(); layer != null; layer = enumLayer.Next())
            {
                var area = layer is ICompositeLayer ? null : layer.AreaOfInterest;
                if (area == null || area.IsEmpty) continue;
                if (full == null) full = (IEnvelope)((IClone)area).Clone();
                else full.Union(area);
            }
            if (full == null)
            {
                var transformation = (DisplayTransformationClass)m_screenDisplay.DisplayTransformation;
                full = new EnvelopeClass();
                full.PutCoords(0, 0, transformation.DeviceWidth, transformation.DeviceHeight);
            }
            return full;
        }

        public IGraphicsContainer GraphicsContainer { get { return this; } }

        public IScreenDisplay ScreenDisplay { get { return m_screenDisplay; } }

        /// <summary>Nothing is drawn; the view tells that it has drawn its foreground.</summary>
        public void Refresh()
        {
            // Refresh draws nothing and raises AfterDraw once, synchronously, for the foreground
            // phase only; ArcMap redraws the view and raises AfterDraw for each phase it draws.
            if (AfterDraw != null) AfterDraw(m_screenDisplay, esriViewDrawPhase.esriViewForeground);
        }

        /// <summary>
        /// An empty body: ArcMap redraws the given phase within the envelope, while this stub
        /// neither redraws nor raises AfterDraw.
        /// </summary>
        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
        }

        // ---- IGraphicsContainer ----

        public void AddElement(IElement element, int zOrder)
        {
            m_elements.Add(element);
        }

        public void AddElements(IElementCollection elements, int zOrder)
        {
            var collection = elements as ElementCollectionClass;
            // Only elements of an ElementCollectionClass are copied and any other
            // IElementCollection is ignored here, while ArcMap adds the elements of any
            // collection.
            if (collection != null) m_elements.AddRange(collection.Elements.Select(e => e.Key));
        }

        public void DeleteElement(IElement element)
        {
            m_elements.Remove(element);
        }

        public void DeleteAllElements()
        {
            m_elements.Clear();
        }

        public void UpdateElement(IElement element)
        {
        }

        public IElement Next()
        {
            return m_elementPosition < m_elements.Count ? m_elements[m_elementPosition++] : null;
        }

        public void Reset()
        {
            m_elementPosition = 0;
        }

        // ---- the rest ----

        public bool AutoCacheActive { get; set; }

        public void RefreshAutoCache()
        {
        }

        public int StandaloneTableCount { get { return m_tables.Count; } }

        public IStandaloneTable get_StandaloneTable(int index)
        {
            return m_tables[index];
        }

        /// <summary>
        /// An empty body: ArcMap raises its selection-changed event to listeners, while this stub
        /// notifies no one.
        /// </summary>
        public void SelectionChanged()
        {
        }

        public ITimeInstant TimeValue { get; set; }
    }

    /// <summary>A cursor over layers.</summary>
    public class EnumLayerClass : IEnumLayer
    {
        private readonly List<ILayer> m_layers;
        private int m_position;

        public EnumLayerClass(IEnumerable<ILayer> layers)
        {
            m_layers = new List<ILayer>(layers);
        }

        public ILayer Next()
        {
            return m_position < m_layers.Count ? m_layers[m_position++] : null;
        }

        public void Reset()
        {
            m_position = 0;
        }
    }

    /// <summary>The page layout view: nothing is laid out.</summary>
    public class PageLayoutClass : IPageLayout
    {
    }
}

namespace ESRI.ArcGIS.Display
{
    using ESRI.ArcGIS.Carto;

    /// <summary>The map window's display: nothing is drawn; it keeps its time reference.</summary>
    public class ScreenDisplayClass : IScreenDisplay2, ITimeDisplay
    {
        private readonly DisplayTransformationClass m_transformation;

        public ScreenDisplayClass(IActiveView view)
        {
            m_transformation = new DisplayTransformationClass(view);
        }

        public IDisplayTransformation DisplayTransformation { get { return m_transformation; } }
        /// <summary>
        /// WindowDC gives 0 instead of the handle of the window's device context, and the drawing
        /// methods below draw nothing, unlike ArcMap's screen display.
        /// </summary>
        public int WindowDC { get { return 0; } }
        public short ActiveCache { get { return 0; } }
        public ITimeReference TimeReference { get; set; }

        public void StartDrawing(int hDC, short cacheID) { }
        public void FinishDrawing() { }
        public void SetSymbol(ISymbol sym) { }
        public void DrawPoint(IGeometry geometry) { }
        public void DrawMultipoint(IGeometry geometry) { }
        public void DrawPolyline(IGeometry geometry) { }
        public void DrawPolygon(IGeometry geometry) { }
        public void DrawRectangle(IEnvelope rectangle) { }
        public void Invalidate(IEnvelope rect, bool erase, short cacheID) { }
        public void UpdateWindow() { }
        public void Validate(short cacheID) { }
    }

    /// <summary>Window pixels (x right, y down) to map coordinates and back: the view's extent, centred and
    /// fitted to the window (the host sets its size), at 96 dots per inch.</summary>
    public class DisplayTransformationClass : IDisplayTransformation
    {
        /// <summary>
        /// The resolution is fixed at 96 dots per inch in this stub, while ArcMap's display
        /// transformation takes it from the device.
        /// </summary>
        private const double DOTS_PER_INCH = 96;
        private readonly IActiveView m_view;

        public DisplayTransformationClass(IActiveView view)
        {
            m_view = view;
            // The window starts at 400 by 300 pixels and changes only when the host sets
            // DeviceWidth and DeviceHeight; ArcMap takes the device frame from the map window.
            DeviceWidth = 400;
            DeviceHeight = 300;
        }

        public int DeviceWidth { get; set; }
        public int DeviceHeight { get; set; }

        /// <summary>Map units per pixel.</summary>
        private double Scale(IEnvelope extent)
        {
            var scale = Math.Max(extent.Width / Math.Max(1, DeviceWidth), extent.Height / Math.Max(1, DeviceHeight));
            return scale > 0 ? scale : 1;
        }

        public IPoint ToMapPoint(int x, int y)
        {
            var extent = m_view.Extent;
            var scale = Scale(extent);
            return new PointClass
            {
                X = (extent.XMin + extent.XMax) / 2 + (x - DeviceWidth / 2.0) * scale,
                Y = (extent.YMin + extent.YMax) / 2 - (y - DeviceHeight / 2.0) * scale
            };
        }

        public void FromMapPoint(IPoint mapPoint, out int x, out int y)
        {
            var extent = m_view.Extent;
            var scale = Scale(extent);
            x = (int)Math.Round(DeviceWidth / 2.0 + (mapPoint.X - (extent.XMin + extent.XMax) / 2) / scale);
            y = (int)Math.Round(DeviceHeight / 2.0 - (mapPoint.Y - (extent.YMin + extent.YMax) / 2) / scale);
        }

        public double FromPoints(double points)
        {
            return points / 72 * DOTS_PER_INCH * Scale(m_view.Extent);
        }
    }
}
