using System;
using System.Collections.Generic;
using System.Drawing;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Access to one map: its display, layers, graphics, highlighting and layer management.
    /// </summary>
    public interface ISmartMapContext
    {
        /// <summary>
        /// Gets an object that allows temporarily draw on map
        /// </summary>
        ISmartMapGraphicsContext Graphics { get; }
        /// <summary>
        /// Finds layers in this map by name, feature class or predicate.
        /// </summary>
        ISmartLayerLocatorContext LayerLocator { get; }
        /// <summary>
        /// Highlights features on this map.
        /// </summary>
        IFeatureHighlightContext FeatureHightlight { get; }

        #region Display Properties

        /// <summary>
        /// Gets the distance units of measure (meters, feet, yards, etc) for the display
        /// </summary>
        ESRI.ArcGIS.esriSystem.esriUnits DistanceUnits { get; set; }

        /// <summary>
        /// Gets the units of measure (meters, feet, decimal degress, etc) for the display
        /// </summary>
        ESRI.ArcGIS.esriSystem.esriUnits Units { get; set; }

        /// <summary>
        /// Gets or sets the current scale of the display. The scale denominator is the number to the right of the ratio.
        /// </summary>
        double Scale { get; set; }

        /// <summary>
        /// Gets or sets the scale used to determine the size of symbols drawn in the data frame
        /// </summary>
        double ReferenceScale { get; set; }

        /// <summary>
        /// Gets or sets the current extent of the display
        /// </summary>
        IEnvelope Extent { get; set; }

        /// <summary>
        /// Sets the extent of the map and activates the extents history (i.e. user can return to this extent by calling ZoomToPrevious method)
        /// </summary>
        /// <param name="extent">An extent the map should be zoomed to</param>
        /// <param name="zoneBorderPercentage">Value between -50 and 50. If zoneBorderPercentage = 0 - we use the envelope
        /// as desired by the user. If zoneBorderPercentage is negative (-1 -> -50) - we zoom in, leaving out some of the
        /// geometry from the view. If zoneBorderPercentage is positive (1 -> 50) - we zoom out, adding space around the
        /// envelope so that the geometry fits comfortably within the frame</param>
        void SetMapExtent(IEnvelope extent, int zoneBorderPercentage);

        /// <summary>
        /// A helper: zooms to the area preciecly fits the specified geometry
        /// </summary>
        void SetMapLocation(IGeometry geometry);

        /// <summary>
        /// Sets the spatial reference of the map
        /// </summary>
        void SetMapSpatialReference(ISpatialReference spatialReference);

        /// <summary>
        /// A helper: zooms to the area precisely fits the specified feacture class located at the specified query filter
        /// </summary>
        void SetMapLocation(IFeatureClass featureClass, IQueryFilter queryFilter);

        /// <summary>
        /// A helper: calculates full envelope of all layers loaded in the map
        /// </summary>
        /// <returns></returns>
        IEnvelope CalculateFullEnvelope();

        /// <summary>
        /// An action to perform for updating the map after new layer has been created and added into the map
        /// </summary>
        void FireSelectionChangedEvent();

        /// <summary>
        /// Gets or sets the center of the current display extent in map units
        /// </summary>
        IPoint MapLocation { get; set; }

        /// <summary>
        /// Gets the map coordinates of the mouse pointer in the map display. The map coordinates are expressed in map units and the upper left corner of the map is the origin of the coordinate system. Therefore the Y map coordinates increase downward.
        /// </summary>
        /// <param name="x">An absolute coordinate of mouse within application window on 'x' axis</param>
        /// <param name="y">An absolute coordinate of mouse within application window on 'y' axis</param>
        /// <returns></returns>
        IPoint GetMapPointFromMouseCoord(int x, int y);

        /// <summary>
        /// Get window coordinate (translated to window's client coordinates) a point on surface in map points
        /// </summary>
        /// <param name="point">A point that we need to get coordinates from</param>
        /// <returns></returns>
        Point GetMouseCoordFromMapPoint(IPoint point);
        #endregion

        /// <summary>
        /// Forces map to refresh its cache
        /// </summary>
        void UpdateMapCacheIfRequired();

        /// <summary>
        /// Updates the display to reflect changes to the data, symbology, graphics, or selection but not the extent (refresh operation).
        /// </summary>
        void UpdateScreen();

        /// <summary>
        /// Redraws the specified region (envelope) 
        /// </summary>
        void UpdateScreen(IEnvelope region);

        /// <summary>
        /// Redraws the whole map view.
        /// </summary>
        void Refresh();
        /// <summary>
        /// Redraws only the given layer.
        /// </summary>
        void Refresh(ILayer layer);
        /// <summary>
        /// Redraws the layer; withSelection says whether its selection is redrawn as well.
        /// </summary>
        void Refresh(ILayer layer, bool withSelection);
        /// <summary>
        /// Redraws the layer for the given draw phase only.
        /// </summary>
        void Refresh(ILayer layer, esriViewDrawPhase type);
        /// <summary>
        /// Clears the selected features in the map.
        /// </summary>
        void ClearMapSelection();
        /// <summary>
        /// Refreshes the selection view of the table of contents for the layer.
        /// </summary>
        void RefreshTocSelectionView(ILayer layer);

        /// <summary>
        /// Gets an enumerator for layers of specified type
        /// </summary>
        IEnumLayer GetLayerCursor(ArcMapLayerType layerType);

        /// <summary>
        /// Gets an enumerable collection of layers of the specified type
        /// </summary>
        IEnumerable<ILayer> GetLayers(ArcMapLayerType layerType);

        /// <summary>
        /// A helper: returns true if the feature layer can be edited via ArcMap editor
        /// </summary>
        bool CanEditLayerViaEditor(IFeatureLayer featureLayer);

        /// <summary>
        /// A helper: zooms to the extent of a layer
        /// </summary>
        /// <param name="layer"></param>
        void ZoomToLayer(ILayer layer);

        /// <summary>
        /// A helper: gets list of all workspaces from map documant, excluding one specified 
        /// </summary>
        /// <param name="workspaceToExclude">A workspace to exclude from the list</param>
        /// <returns>A list of workspaces with excepting specified workspace</returns>
        IList<IWorkspace> GetWorkspaces(IWorkspace workspaceToExclude);

        /// <summary>
        /// Checks if map is empty
        /// </summary>
        /// <returns>True if map is empty</returns>
        bool IsMapEmpty();

        #region Layer visualisation management

        /// <summary>
        /// Creates new feature class based on other featureclass and add it to the assigned map under new name and in specified group
        /// </summary>
        /// <param name="parentGroupLayerName">Name of group where the layer is supposed to be added</param>
        /// <param name="newLayerName">New name of the layer</param>
        /// <param name="featureClass">A feature class to create new layer based on</param>
        void CreateAndAddFeatureLayerIfNotPresent(string parentGroupLayerName, string newLayerName, IFeatureClass featureClass);

        /// <summary>
        /// Adds a specified layer to a specified parent gorup layer
        /// </summary>
        /// <param name="parentGroupLayer">A parent group layer to add new layer into</param>
        /// <param name="layer">A new layer to add</param>
        void AddLayerIfNotPresent(IGroupLayer parentGroupLayer, ILayer layer);

        /// <summary>
        /// Creates a new child group layer with the specified name in the specified parent group layer
        /// if it is not present
        /// </summary>
        void CreateAndAddChildGroupLayerIfNotPresent(IGroupLayer parentGroupLayer, string childGroupLayerName);

        /// <summary>
        /// Creates a new group layer with the specified name and adds it to map top level if the layer is not present
        /// </summary>
        /// <param name="groupLayerName">A name for a new group layer</param>
        /// <returns></returns>
        IGroupLayer CreateAndAddGroupLayerIfNotPresent(string groupLayerName);

        /// <summary>
        /// Deletes the group layer from the map by its name
        /// </summary>
        void DeleteGroupLayer(string groupLayerName);

        /// <summary>
        /// Deletes feature layer from the specified group layer
        /// </summary>
        /// <param name="parentGroupLayerName">A group layer name</param>
        /// <param name="layerName">A feature layer name</param>
        void DeleteLayer(string parentGroupLayerName, string layerName);

        /// <summary>
        /// Deletes all arcmap layers that are determined with the specified predicate
        /// </summary>
        /// <param name="deletePredicate">A method that determines whether to delete a layer or not</param>
        void DeleteLayers(Predicate<ILayer> deletePredicate);

        /// <summary>
        /// Moves a layer one position from (typically up) to another (typically down) in specified group layer
        /// </summary>
        /// <param name="groupLayer"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        void MoveLayer(IGroupLayer groupLayer, int from, int to);

        #endregion
    }
}
