/*
 * Wraps one ArcMap map and exposes view operations on it: extent, scale and units, conversion
 * between screen pixels and map points, screen and layer refreshes, selection clearing, and
 * building or pruning a tree of group layers. The map is given to the constructor and can be
 * swapped with UpdateMap, while the map-related properties read it through Map or ActiveView on
 * every call. Graphics, layer-locator and highlight helpers are created on first access with this
 * context and then reused. The layer-tree helpers ask LayerLocator for an existing layer by name
 * before adding, creating or deleting anything. Every Refresh overload ends in one method that
 * partially redraws the view and may then run ArcMap's clear-selection command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using System.Threading;

namespace MelvoMex
{
  public class SmartMapContext : ISmartMapContext, ISmartMapContextInternals
  {
    #region Fields

    /// <summary>
    /// ProgID passed to the application context by ClearMapSelection to find ArcMap's built-in
    /// clear-selection command.
    /// </summary>
    public const string CLEAR_SELECTION_COMMAND_PROG_ID = "esriArcMapUI.ClearSelectionCommand";

    private readonly ISmartApplicationContext m_appContext;

    /// <summary>
    /// Null until the Graphics getter first runs; from then on the same instance is returned.
    /// </summary>
    private ISmartMapGraphicsContext m_mapGraphicsContext;

    private ISmartLayerLocatorContext m_layerLocatorContext;

    private IFeatureHighlightContext m_featureHighlightContext;

    #endregion Fields

    /// <summary>
    /// Both arguments are required and each raises ArgumentNullException when null.
    /// </summary>
    public SmartMapContext(ISmartApplicationContext applicationContext,
      IMap map)
    {
      if (applicationContext == null)
      {
        throw new ArgumentNullException("applicationContext");
      }
      if (map == null)
      {
        throw new ArgumentNullException("Map");
      }
      this.m_appContext = applicationContext;
      this.Map = map;
    }

    /// <summary>
    /// Replaces the wrapped map with no null check; the helper contexts already created are kept,
    /// not rebuilt.
    /// </summary>
    public void UpdateMap(IMap map)
    {
      this.Map = map;
    }

    public IMap Map { get; private set; }

    /// <summary>
    /// Recasts Map on each call, so the view follows any map set by UpdateMap.
    /// </summary>
    public IActiveView ActiveView
    {
      get { return (IActiveView)this.Map; }
    }

    public ISmartMapGraphicsContext Graphics
    {
      get
      {
        if (m_mapGraphicsContext == null)
        {
          m_mapGraphicsContext = new SmartMapGraphicsContext(this);
        }
        return m_mapGraphicsContext;
      }
    }

    public ISmartLayerLocatorContext LayerLocator
    {
      get
      {
        if (m_layerLocatorContext == null)
        {
          m_layerLocatorContext = new SmartLayerLocatorContext(this);
        }
        return m_layerLocatorContext;
      }
    }

    public IFeatureHighlightContext FeatureHightlight
    {
      get
      {
        if (m_featureHighlightContext == null)
        {
          m_featureHighlightContext = new FeatureHighlightContext(this);
        }
        return m_featureHighlightContext;
      }
    }

    /// <summary>
    /// The setter rejects any value that is not a defined esriUnits member before the map is
    /// touched.
    /// </summary>
    public esriUnits DistanceUnits
    {
      get { return this.Map.DistanceUnits; }
      set
      {
        if (!Enum.IsDefined(typeof(esriUnits), value))
        {
          throw new ArgumentException();
        }
        this.Map.DistanceUnits = value;
      }
    }

    /// <summary>
    /// Same defined-value check as DistanceUnits, applied to the map's own units.
    /// </summary>
    public esriUnits Units
    {
      get { return this.Map.MapUnits; }
      set
      {
        if (!Enum.IsDefined(typeof(esriUnits), value))
        {
          throw new ArgumentException();
        }
        this.Map.MapUnits = value;
      }
    }

    public double Scale
    {
      get { return this.Map.MapScale; }
      set { this.Map.MapScale = value; }
    }

    public double ReferenceScale
    {
      get { return this.Map.ReferenceScale; }
      set { this.Map.ReferenceScale = value; }
    }

    /// <summary>
    /// The setter rejects null and empty envelopes and assigns the rest to the active view as
    /// given.
    /// </summary>
    public IEnvelope Extent
    {
      get { return this.ActiveView.Extent; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        if (value.IsEmpty)
        {
          throw new ArgumentException();
        }
        this.ActiveView.Extent = value;
      }
    }

    /// <summary>
    /// The getter is the centre of the current view extent; the setter keeps the view size and only
    /// moves its centre.
    /// </summary>
    public IPoint MapLocation
    {
      get { return this.Extent.GetCenterPoint(); }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        if (value.IsEmpty)
        {
          throw new ArgumentException();
        }
        // Move the map to the specified location
        var extent = this.Extent;
        // Projecting a copy into the map's spatial reference leaves the caller's point untouched.
        var projectedPoint = GeometryUtils.Project(value.CreateCopy(), this.Map.SpatialReference);
        extent.CenterAt(projectedPoint);
        // Assigning through the Extent property reruns its null and empty checks before the view
        // changes.
        this.Extent = extent;
      }
    }

    /// <summary>
    /// Pads the envelope by zoneBorderPercentage of its own width and height, half on each side,
    /// and changes the caller's envelope in place. Example: width 200 and 10 give an offset of 20,
    /// so XMin drops by 10 and XMax rises by 10; a negative percentage shrinks the envelope
    /// instead.
    /// </summary>
    public void SetMapExtent(IEnvelope extent, int zoneBorderPercentage)
    {
      if (extent == null)
      {
        throw new ArgumentNullException("extent");
      }
      if (extent.IsEmpty)
      {
        throw new ArgumentException("Extent cannot be empty", "extent");
      }

      var extentBorderOffset = extent.Width * zoneBorderPercentage / 100.0;
      extent.XMin -= extentBorderOffset / 2;
      extent.XMax += extentBorderOffset / 2;
      // Recomputed from the height so each axis is padded in proportion to its own size.
      extentBorderOffset = extent.Height * zoneBorderPercentage / 100.0;
      extent.YMin -= extentBorderOffset / 2;
      extent.YMax += extentBorderOffset / 2;

      this.Extent = extent;
    }

    public void SetMapSpatialReference(ISpatialReference spatialReference)
    {
      if (spatialReference == null)
      {
        throw new ArgumentNullException("spatialReference");
      }
      this.Map.SpatialReference = spatialReference;
    }

    /// <summary>
    /// Centres the view on the centre of the geometry's envelope without changing scale; a null
    /// envelope leaves the map where it is.
    /// </summary>
    public void SetMapLocation(IGeometry geometry)
    {
      if (geometry == null)
      {
        throw new ArgumentNullException("geometry");
      }

      var envelope = geometry.Envelope;
      if (envelope != null)
      {
        this.MapLocation = envelope.GetCenterPoint();
      }
    }

    /// <summary>
    /// Only the first feature the filter returns is used; with no match or an empty shape the map
    /// does not move.
    /// </summary>
    public void SetMapLocation(IFeatureClass featureClass, IQueryFilter queryFilter)
    {
      if (featureClass == null)
      {
        throw new ArgumentNullException("featureClass");
      }

      IGeometry geometry = null;
      using (var cursor = SmartRowCursor.MakeSearchCursor(featureClass, queryFilter, true))
      {
        if (cursor.GetNext())
        {
          geometry = cursor.CurrentFeature.ShapeCopy;
        }
      }

      if (!geometry.IsNullOrEmpty())
      {
        this.SetMapLocation(geometry);
      }
    }

    /// <summary>
    /// Unions the extents of the valid feature layers that have a feature class and projects the
    /// result to the map's spatial reference. If no layer qualifies, returnEnvelope stays null and
    /// is passed to GeometryUtils.Project as null.
    /// </summary>
    public IEnvelope CalculateFullEnvelope()
    {
      IEnvelope returnEnvelope = null;

      //Loop all project layers in the entire Map:
      var featureLayers = this.GetLayers(ArcMapLayerType.All)
        .OfType<IFeatureLayer>().Where(featureLayer => featureLayer.Valid && featureLayer.FeatureClass != null);
      foreach (IFeatureLayer layer in featureLayers)
      {
        // Get the Extent of the Layer:
        IEnvelope layerEnvelope = (layer.FeatureClass as IGeoDataset).Extent;

        //ignore the layers with invalid enevelope and the layers with invalid geographic coordinates
        IEnvelope domain = layerEnvelope.SpatialReference.GetDomainEnvelope();
        // A layer is skipped when its extent or its spatial reference domain is empty or has no
        // positive width or height.
        if (layerEnvelope.IsNullOrEmpty() || layerEnvelope.Width <= 0 || layerEnvelope.Height <= 0 ||
            domain.IsNullOrEmpty() || domain.Width <= 0 || domain.Height <= 0)
        {
          continue;
        }
        IEnvelope expandedEnvelope = layerEnvelope.CreateCopy();
        // Doubles width and height about the centre, e.g. a 10 by 10 extent becomes 20 by 20; the
        // layer is kept only if its domain holds this doubled box, so extents lying near or past
        // the domain edge are left out.
        expandedEnvelope.Expand(2.0, 2.0, true); // expand 2 times to handle those layers with wrong bounding box
        if (!((IRelationalOperator)domain).Contains(expandedEnvelope))
        {
          continue;
        }
        // The first qualifying extent becomes the accumulator; each later one is projected into
        // the accumulator's spatial reference before the union.
        if (returnEnvelope != null)
        {
          layerEnvelope.Project(returnEnvelope.SpatialReference); // run time exception may occur without this line, so far unknown reason.
          returnEnvelope.Union(layerEnvelope);
        }
        else
        {
          returnEnvelope = layerEnvelope;
        }
      }
      return GeometryUtils.Project(returnEnvelope, this.Map.SpatialReference);
    }

    public void FireSelectionChangedEvent()
    {
      ((ISelectionEvents)this.Map).SelectionChanged();
    }

    /// <summary>
    /// Converts a screen pixel to a map point tagged with the map's spatial reference. With an
    /// unknown coordinate system and map units other than meters, the point is scaled about the
    /// origin by ConvertUnit(1, Units, meters); if that gives 0.3048, (100, 50) becomes (30.48,
    /// 15.24).
    /// </summary>
    public IPoint GetMapPointFromMouseCoord(int x, int y)
    {
      var point = this.ActiveView.ScreenDisplay.DisplayTransformation.ToMapPoint(x, y);
      point.SpatialReference = this.Map.SpatialReference;

      // When arcmap's spatial reference is undefined and arrcmap's Units is not the same with the unites of the spatial reference.
      if (point.SpatialReference != null && point.SpatialReference is IUnknownCoordinateSystem &&
        this.Units != esriUnits.esriMeters)
      {
        var ratio = CommonUtils.ConvertUnit(1, this.Units, esriUnits.esriMeters);
        (point as ITransform2D).Scale(GeometryUtils.CreatePoint(0, 0, point.SpatialReference), ratio, ratio);
      }

      return point;
    }


    public System.Drawing.Point GetMouseCoordFromMapPoint(IPoint point)
    {
      if (point == null)
      {
        throw new ArgumentNullException("point");
      }
      // Works on a projected copy so the caller's point is not scaled or reprojected.
      point = GeometryUtils.Project(point.CreateCopy(), Map.SpatialReference);
      int x, y;
      // When arcmap's spatial reference is undefined and arrcmap's Units is not the same with the unites of the spatial reference.
      if (point.SpatialReference != null && point.SpatialReference is IUnknownCoordinateSystem &&
        this.Units != esriUnits.esriMeters)
      {
        // The inverse ratio undoes the scaling applied by GetMapPointFromMouseCoord, so the two
        // conversions round-trip.
        var ratio = 1 / CommonUtils.ConvertUnit(1, this.Units, esriUnits.esriMeters);
        (point as ITransform2D).Scale(GeometryUtils.CreatePoint(0, 0, point.SpatialReference), ratio, ratio);
      }

      ActiveView.ScreenDisplay.DisplayTransformation.FromMapPoint(point, out x, out y);
      return new System.Drawing.Point(x, y);
    }

    /// <summary>
    /// Rebuilds the auto cache only when it is active; otherwise nothing happens.
    /// </summary>
    public void UpdateMapCacheIfRequired()
    {
      var mapCache = (IMapCache)this.Map;
      if (mapCache.AutoCacheActive)
      {
        mapCache.RefreshAutoCache();
      }
    }

    public void UpdateScreen()
    {
      this.UpdateScreen(null);
    }

    /// <summary>
    /// A null region covers the whole display: every screen cache is invalidated for it,
    /// UpdateWindow redraws the pending region, then Validate is called.
    /// </summary>
    public void UpdateScreen(IEnvelope region)
    {
      var display = (IScreenDisplay2)this.ActiveView.ScreenDisplay;
      if (display != null)
      {
        display.Invalidate(region, false, (short)esriScreenCache.esriAllScreenCaches);
        display.UpdateWindow();
        display.Validate((short)esriScreenCache.esriNoScreenCache);
      }
    }

    /// <summary>
    /// Goes through Refresh(null, true), redrawing all layers in both the geography and selection
    /// phases.
    /// </summary>
    public void Refresh()
    {
      this.Refresh(null);
    }

    public void Refresh(ILayer layer)
    {
      this.Refresh(layer, true);
    }

    public void Refresh(ILayer layer, bool withSelection)
    {
      // First layers itself is drawn without selection and then the selection is drawn separately above the layers
      if (!withSelection)
      {
        this.Refresh(layer, esriViewDrawPhase.esriViewGeography);
      }
      else
      {
        this.Refresh(layer, esriViewDrawPhase.esriViewGeography | esriViewDrawPhase.esriViewGeoSelection);
      }
    }

    /// <summary>
    /// Partially redraws the given phases over the current extent, all layers when layer is null.
    /// For a full refresh that includes the selection phase, every map of the document is then
    /// checked, and the clear-selection command runs only if no feature layer in any of them has
    /// selected features. Exceptions from this check and clearing are swallowed.
    /// </summary>
    public void Refresh(ILayer layer, esriViewDrawPhase type)
    {
      this.ActiveView.PartialRefresh(type, layer, this.Extent);

      // Clear layer selection if not selectable layer exists
      if (layer == null && (type & esriViewDrawPhase.esriViewGeoSelection) == esriViewDrawPhase.esriViewGeoSelection)
      {
        try
        {
          var mxDocument = ((ISmartApplicationContextInternals)this.m_appContext).MxDocument;
          if (mxDocument != null)
          {
            var maps = mxDocument.Maps;
            for (int mapIndex = 0; mapIndex < maps.Count; mapIndex++)
            {
              // Check whether this map has layers with selection.
              if (maps[mapIndex].GetLayers(ArcMapLayerType.All).OfType<IFeatureSelection>().
                Any(featureSelection => featureSelection.SelectionSet != null && featureSelection.SelectionSet.Count > 0))
              {
                // One map with a non-empty selection is enough to leave all selections as they
                // are.
                return;
              }
            }
            this.ClearMapSelection();
          }
        }
        catch (Exception) { }
      }
    }

    /// <summary>
    /// Does nothing when the command cannot be found.
    /// </summary>
    public void ClearMapSelection()
    {
      var clearSelectionCommand =
        this.m_appContext.GetCommandItem(CLEAR_SELECTION_COMMAND_PROG_ID);
      if (clearSelectionCommand != null)
      {
        clearSelectionCommand.Execute();
      }
    }

    /// <summary>
    /// Refreshes the table of contents only when its current view is the selection view.
    /// </summary>
    public void RefreshTocSelectionView(ILayer layer)
    {
      var mxDocument = ((ISmartApplicationContextInternals)this.m_appContext).MxDocument;
      if (mxDocument != null)
      {
        var tocSelectionView = mxDocument.CurrentContentsView as TOCSelectionView;
        if (tocSelectionView != null)
        {
          tocSelectionView.Refresh(layer);
        }
      }
    }

    public IEnumLayer GetLayerCursor(ArcMapLayerType layerType)
    {
      return this.Map.GetLayerCursor(layerType);
    }

    public IEnumerable<ILayer> GetLayers(ArcMapLayerType layerType)
    {
      return this.Map.GetLayers(layerType);
    }

    public bool CanEditLayerViaEditor(IFeatureLayer featureLayer)
    {
      return this.m_appContext.EditorContext.IsLayerEditable(featureLayer);
    }

    /// <summary>
    /// Uses the layer's area of interest as the extent and then redraws the whole view, not a
    /// partial refresh.
    /// </summary>
    public void ZoomToLayer(ILayer layer)
    {
      this.ActiveView.Extent = layer.AreaOfInterest;
      this.ActiveView.Refresh();
    }

    public IList<IWorkspace> GetWorkspaces(IWorkspace workspaceToExclude)
    {
      return this.Map.GetWorkspaces(workspaceToExclude);
    }

    /// <summary>
    /// True when GetLayers(All) yields no layer at all.
    /// </summary>
    public bool IsMapEmpty()
    {
      var layers = this.GetLayers(ArcMapLayerType.All);
      return !layers.Any();
    }

    /// <summary>
    /// Does nothing when the parent group is not found; the feature layer is built before the name
    /// check and simply dropped if a layer with that name already exists.
    /// </summary>
    public void CreateAndAddFeatureLayerIfNotPresent(string parentGroupLayerName,
      string newLayerName, IFeatureClass featureClass)
    {
      if (parentGroupLayerName == null)
      {
        throw new ArgumentNullException("parentGroupLayerName");
      }
      if (newLayerName == null)
      {
        throw new ArgumentNullException("newLayerName");
      }

      var parentGroupLayer = this.LayerLocator.FindGroupLayer(parentGroupLayerName);
      if (parentGroupLayer != null)
      {
        var featureLayer = CartoUtils.CreateFeatureLayer(newLayerName, featureClass);
        this.AddLayerIfNotPresent(parentGroupLayer, featureLayer);
      }
    }

    /// <summary>
    /// Presence is judged by layer name inside the parent group, through LayerLocator.
    /// </summary>
    public void AddLayerIfNotPresent(IGroupLayer parentGroupLayer, ILayer layer)
    {
      if (parentGroupLayer == null)
      {
        throw new ArgumentNullException("parentGroupLayer");
      }
      if (layer == null)
      {
        throw new ArgumentNullException("layer");
      }

      if (this.LayerLocator.FindLayer(parentGroupLayer, layer.Name) == null)
      {
        parentGroupLayer.Add(layer);
      }
    }

    /// <summary>
    /// An empty name is also rejected, with ArgumentNullException; a missing group is created and
    /// added at the map's top level.
    /// </summary>
    public IGroupLayer CreateAndAddGroupLayerIfNotPresent(string groupLayerName)
    {
      if (string.IsNullOrEmpty(groupLayerName))
      {
        throw new ArgumentNullException("groupLayerName");
      }

      var groupLayer = this.LayerLocator.FindGroupLayer(groupLayerName);
      if (groupLayer == null)
      {
        groupLayer = CartoUtils.CreateGroupLayer(groupLayerName, true, true);
        this.Map.AddLayer(groupLayer);
      }

      return groupLayer;
    }

    public void CreateAndAddChildGroupLayerIfNotPresent(IGroupLayer parentGroupLayer, string childGroupLayerName)
    {
      if (parentGroupLayer == null)
      {
        throw new ArgumentNullException("parentGroupLayer");
      }
      if (childGroupLayerName == null)
      {
        throw new ArgumentNullException("childGroupLayerName");
      }

      var childGroupLayer = this.LayerLocator.FindGroupLayer(parentGroupLayer, childGroupLayerName);
      if (childGroupLayer == null)
      {
        childGroupLayer = CartoUtils.CreateGroupLayer(childGroupLayerName, true, true);
        parentGroupLayer.Add(childGroupLayer);
      }
    }

    /// <summary>
    /// Children are cleared before the group itself is deleted; an unknown name is ignored.
    /// </summary>
    public void DeleteGroupLayer(string groupLayerName)
    {
      var groupLayer = this.LayerLocator.FindGroupLayer(groupLayerName);

      if (groupLayer != null)
      {
        groupLayer.Clear();
        this.Map.DeleteLayer(groupLayer);
      }
    }

    /// <summary>
    /// Only a layer directly found by LayerLocator under the named parent group is deleted; a
    /// missing group or layer is ignored.
    /// </summary>
    public void DeleteLayer(string parentGroupLayerName, string layerName)
    {
      if (parentGroupLayerName == null)
      {
        throw new ArgumentNullException("parentGroupLayerName");
      }
      if (layerName == null)
      {
        throw new ArgumentNullException("layerName");
      }

      var parentGroupLayer = this.LayerLocator.FindGroupLayer(parentGroupLayerName);
      if (parentGroupLayer != null)
      {
        var layer = this.LayerLocator.FindLayer(parentGroupLayer, layerName);
        if (layer != null)
        {
          parentGroupLayer.Delete(layer);
        }
      }
    }

    /// <summary>
    /// Deletes every layer matching the predicate from the map and disconnects each data layer from
    /// its source afterwards, then pauses 100 ms.
    /// </summary>
    public void DeleteLayers(Predicate<ILayer> deletePredicate)
    {
      var layers = this.LayerLocator.FindLayers(deletePredicate);
      // Copying to a list means deleting layers cannot alter a sequence LayerLocator is still
      // producing while the loop runs.
      var listLayers = layers as List<ILayer> ?? layers.ToList();
      if (listLayers.Count == 0)
      {
        return;
      }

      foreach (var layer in listLayers)
      {
        this.Map.DeleteLayer(layer);
        if (layer is IDataLayer2)
        {
          (layer as IDataLayer2).Disconnect();
        }
      }
      listLayers.Clear();

      Thread.Sleep(100);
    }

    /// <summary>
    /// Reorders a group's children by taking a snapshot of them, clearing the group and adding them
    /// back in the new order. Equal indices and groups that are not composite layers return without
    /// change, and an index past the last child throws ArgumentOutOfRangeException.
    /// </summary>
    public void MoveLayer(IGroupLayer groupLayer, int from, int to)
    {
      // Check that indices are valid
      if (to == from)
      {
        return;
      }
      var compositeLayer = groupLayer as ICompositeLayer;
      if (compositeLayer == null)
      {
        return;
      }
      if (to > compositeLayer.Count - 1 || from > compositeLayer.Count - 1)
      {
        throw new ArgumentOutOfRangeException();
      }

      IList<ILayer> layers = new List<ILayer>();
      for (int i = 0; i < compositeLayer.Count; i++)
      {
        layers.Add(compositeLayer.get_Layer(i));
      }
      groupLayer.Clear();

      // Insert the moved layer at the target index first (one past it when from < to); when from > to the insert shifts the
      // original one slot right, so it is removed at from + 1. Example: [A,B,C], from 2, to 0
      // gives [C,A,B,C], and removing index 3 leaves [C,A,B].
      layers.Insert(from < to ? to + 1 : to, layers[from]);
      // When from < to the copy goes one past the target and the original is removed at from:
      // [A,B,C], from 0, to 2 gives [A,B,C,A] and then [B,C,A].
      layers.RemoveAt(from > to ? from + 1 : from);

      foreach (var lyr in layers)
      {
        groupLayer.Add(lyr);
      }
    }
  }
}
