// The ArcObjects stand-in (ESRI.ArcGIS.Carto: interfaces, enums, delegates). ArcMap and its ArcObjects API are a
// host program that is not rebuilt here: only the types and members that the project's code uses, under ESRI's
// names. Layers, renderers, elements and data graphs are plain objects (Carto.Classes.cs).
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public enum esriDataGraphTPenType
    {
        esriDGTPenSolid = 0,
        esriDGTPenDash = 1,
        esriDGTPenDot = 2,
        esriDGTPenDashDot = 3,
        esriDGTPenDashDotDot = 4,
        esriDGTPenClear = 5
    }

    public enum esriDataGraphTSymbolType
    {
        esriDGTSymRectangle = 0,
        esriDGTSymCircle = 1,
        esriDGTSymTriangle = 2,
        esriDGTSymDownTriangle = 3,
        esriDGTSymCross = 4,
        esriDGTSymDiagCross = 5,
        esriDGTSymStar = 6,
        esriDGTSymDiamond = 7,
        esriDGTSymSmallDot = 8,
        esriDGTSymNothing = 9,
        esriDGTSymLeftTriangle = 10,
        esriDGTSymRightTriangle = 11,
        esriDGTSymSquare = 12
    }

    public enum esriGraphColorType
    {
        esriGCTAuto = 0,
        esriGCTCustom = 1,
        esriGCTRamp = 2
    }

    public enum esriSelectionResultEnum
    {
        esriSelectionResultNew = 0,
        esriSelectionResultAdd = 1,
        esriSelectionResultSubtract = 2,
        esriSelectionResultAnd = 3,
        esriSelectionResultXOR = 4
    }

    public enum esriViewDrawPhase
    {
        esriViewNone = 0,
        esriViewBackground = 1,
        esriViewGeography = 2,
        esriViewGeoSelection = 4,
        esriViewGraphics = 8,
        esriViewGraphicSelection = 16,
        esriViewForeground = 32,
        esriViewAll = 255
    }

    public delegate void IActiveViewEvents_AfterDrawEventHandler(IDisplay display, esriViewDrawPhase phase);

    // ---- map and view ----

    public interface IActiveView
    {
        /// <summary>
        /// Only these five members of IActiveView are declared; ArcObjects' IActiveView also has
        /// members such as FullExtent, FocusMap and Activate.
        /// </summary>
        IEnvelope Extent { get; set; }
        IGraphicsContainer GraphicsContainer { get; }
        IScreenDisplay ScreenDisplay { get; }
        void Refresh();
        void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope);
    }

    public interface IActiveViewEvents_Event
    {
        event IActiveViewEvents_AfterDrawEventHandler AfterDraw;
    }

    /// <summary>
    /// Only these members of IMap are declared; ArcObjects' IMap has many more, such as
    /// ClearLayers, MoveLayer and FeatureSelection, so code that uses them does not compile against
    /// this stub.
    /// </summary>
    public interface IMap
    {
        int LayerCount { get; }
        IndexedProperty<int, ILayer> Layer { get; }
        ILayer get_Layer(int index);
        IndexedProperty<UID, bool, IEnumLayer> Layers { get; }
        void AddLayer(ILayer layer);
        void DeleteLayer(ILayer layer);
        ISpatialReference SpatialReference { get; set; }
        esriUnits MapUnits { get; set; }
        esriUnits DistanceUnits { get; set; }
        double MapScale { get; set; }
        double ReferenceScale { get; set; }
    }

    public interface IMaps
    {
        int Count { get; }
        IMap this[int index] { get; }
    }

    public interface IMapCache
    {
        bool AutoCacheActive { get; set; }
        void RefreshAutoCache();
    }

    /// <summary>
    /// IPageLayout declares no members here, while ArcObjects' page layout interface has members
    /// for the page and for zooming, such as Page and ZoomToWhole.
    /// </summary>
    public interface IPageLayout
    {
    }

    public interface IStandaloneTable
    {
        ITable Table { get; set; }
    }

    public interface IStandaloneTableCollection
    {
        int StandaloneTableCount { get; }
        IStandaloneTable get_StandaloneTable(int index);
    }

    public interface ISelectionEvents
    {
        void SelectionChanged();
    }

    // ---- layers ----

    [Guid("DC2A9B39-4D55-55DB-98F7-CFA799173247")]
    public interface ILayer
    {
        /// <summary>
        /// ILayer here has only these four members; ArcObjects' ILayer also has members such as
        /// MinimumScale, MaximumScale, Draw and TipText.
        /// </summary>
        string Name { get; set; }
        bool Valid { get; }
        bool Visible { get; set; }
        IEnvelope AreaOfInterest { get; }
    }

    public interface IEnumLayer
    {
        ILayer Next();
        void Reset();
    }

    public interface ILayerEffects
    {
        short Transparency { get; set; }
    }

    public interface ICompositeLayer
    {
        int Count { get; }
        IndexedProperty<int, ILayer> Layer { get; }
        ILayer get_Layer(int index);
    }

    [Guid("7C195A6A-6DBA-5F1F-92D6-2B6472F95955")]
    public interface IGroupLayer : ILayer
    {
        void Add(ILayer layer);
        void Delete(ILayer layer);
        void Clear();
    }

    /// <summary>
    /// IDataLayer declares no members here; in ArcObjects it has members such as Connect and
    /// DataSourceName.
    /// </summary>
    [Guid("F293AB6D-5015-5FA9-A342-ABC4AF277D23")]
    public interface IDataLayer
    {
    }

    public interface IDataLayer2 : IDataLayer
    {
        void Disconnect();
    }

    [Guid("6060EEF3-6659-50AF-8B9E-5CB586983DB5")]
    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface IFeatureLayer2 : IFeatureLayer
    {
        string DisplayField { get; set; }
    }

    public interface IFeatureLayerDefinition2
    {
        IRelationshipClass RelationshipClass { get; }
    }

    [Guid("D5E7C1BC-E82F-5AFD-B5AC-E437D2B0FEDD")]
    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureClass DisplayFeatureClass { get; }
        IFeatureRenderer Renderer { get; set; }
    }

    public interface IFeatureSelection
    {
        ISelectionSet SelectionSet { get; set; }
        void Clear();
        void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne);
        void SelectionChanged();
    }

    /// <summary>
    /// IGraphicsLayer is empty here, while ArcObjects' graphics layer interface has members such as
    /// Activate and AssociatedLayer.
    /// </summary>
    [Guid("0BCBF397-9772-5FED-A8B0-AD0E89AFB72B")]
    public interface IGraphicsLayer
    {
    }

    public interface IRasterLayer : ILayer
    {
        void CreateFromDataset(IRasterDataset rasterDataset);
        IRaster Raster { get; }
        IRasterRenderer Renderer { get; set; }
        bool ShowTips { get; set; }
    }

    [Guid("D2E9F553-1566-59B7-AF2F-47A7545D88BF")]
    public interface IGdbRasterCatalogLayer
    {
        void Setup(ITable pCatalog);
        IArray Renderers { get; set; }
    }

    public interface IRasterCatalogLayer
    {
        IRasterRenderer Renderer { get; set; }
    }

    public interface IRasterCatalogDisplayProps
    {
        bool RedrawDisplay { get; set; }
    }

    public interface IIdentify
    {
        IArray Identify(IGeometry geometry);
    }

    public interface IIdentifyObj
    {
        string Name { get; }
        void Flash(IScreenDisplay display);
    }

    public interface ITimeData
    {
        bool SupportsTime { get; }
        bool UseTime { get; set; }
        ITimeExtent GetFullTimeExtent();
    }

    public interface ITimeDataDisplay
    {
        bool TimeDataCumulative { get; set; }
        double TimeInterval { get; set; }
        esriTimeUnits TimeIntervalUnits { get; set; }
    }

    public interface ITimeTableDefinition
    {
        string StartTimeFieldName { get; set; }
        string EndTimeFieldName { get; set; }
        ITimeReference TimeReference { get; set; }
    }

    public interface IMapTimeDisplay
    {
        ITimeInstant TimeValue { get; set; }
    }

    // ---- renderers ----

    public interface IFeatureRenderer
    {
    }

    public interface ISimpleRenderer
    {
        ISymbol Symbol { get; set; }
    }

    /// <summary>The SimpleRenderer coclass: <c>new SimpleRenderer()</c> creates a <see cref="SimpleRendererClass"/>.</summary>
    [ComImport, Guid("BD3AF649-5C92-5A55-A08D-CA0411E62626"), CoClass(typeof(SimpleRendererClass))]
    public interface SimpleRenderer : ISimpleRenderer
    {
    }

    public interface IClassBreaksRenderer
    {
        IndexedProperty<int, ISymbol> Symbol { get; }
    }

    public interface IUniqueValueRenderer
    {
        ISymbol DefaultSymbol { get; set; }
        int ValueCount { get; }
        string get_Value(int index);
        IndexedProperty<string, ISymbol> Symbol { get; }
    }

    public interface IBivariateRenderer
    {
        IFeatureRenderer MainRenderer { get; set; }
    }

    public interface IRasterRenderer
    {
        void Update();
    }

    public interface IRasterClassifyColorRampRenderer
    {
        int ClassCount { get; set; }
        double get_Break(int index);
        void set_Break(int index, double value);
        void set_Label(int index, string label);
        void set_Symbol(int index, ISymbol symbol);
    }

    // ---- graphics ----

    public interface IElement
    {
        IGeometry Geometry { get; set; }
    }

    public interface IElementProperties
    {
        string Type { get; set; }
    }

    public interface IElementCollection
    {
        int Count { get; }
        void Add(IElement element, int zOrder);
    }

    public interface IGraphicsContainer
    {
        void AddElement(IElement element, int zOrder);
        void AddElements(IElementCollection elements, int zOrder);
        void DeleteElement(IElement element);
        void DeleteAllElements();
        void UpdateElement(IElement element);
        IElement Next();
        void Reset();
    }

    // ---- data graphs ----

    public interface IDataGraphT
    {
        string Name { get; set; }
        int SeriesCount { get; }
        ISeriesProperties AddSeries(string seriesType);
        ISeriesProperties get_SeriesProperties(int index);
        IDataGraphTAxisProperties get_AxisProperties(int index);
        IDataGraphTGeneralProperties GeneralProperties { get; }
        IDataGraphTLegendProperties LegendProperties { get; }
        void Update(ITrackCancel trackCancel);
        void Reload();
    }

    public interface IDataGraphTAxisProperties
    {
        string Title { get; set; }
        bool Visible { get; set; }
        string DateTimeFormat { get; set; }
    }

    public interface IDataGraphTGeneralProperties
    {
        string Title { get; set; }
    }

    public interface IDataGraphTLegendProperties
    {
        bool Visible { get; set; }
    }

    public interface IDataGraphTPenProperties
    {
        int Color { get; set; }
        esriDataGraphTPenType Style { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }
    }

    public interface IDataGraphTSymbolProperties
    {
        IDataGraphTPenProperties BorderProperties { get; }
        int Color { get; set; }
        esriDataGraphTSymbolType Style { get; set; }
    }

    public interface ISeriesProperties
    {
        string Name { get; set; }
        esriGraphColorType ColorType { get; set; }
        int CustomColor { get; set; }
        bool InLegend { get; set; }
        int VerticalAxis { get; set; }
        ITable SourceData { get; set; }
        string WhereClause { get; set; }
        IDataGraphTPenProperties PenProperties { get; }
        void SetField(int index, string fieldName);
    }

    public interface ILineSeriesProperties
    {
        IDataGraphTSymbolProperties SymbolProperties { get; }
    }

    public interface IPointSeriesProperties
    {
        IDataGraphTSymbolProperties SymbolProperties { get; }
    }

    public interface IDataSortSeriesProperties
    {
        void AddSortingField(string fieldName, bool ascending, ref int index);
    }
}
