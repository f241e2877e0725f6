using System;
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A context object that helps finding layers
    /// </summary>
    public interface ISmartLayerLocatorContext
    {
        #region Public API

        /// <summary>
        /// Finds a feature layer with a specified name
        /// </summary>
        /// <param name="featureLayerName">A name of the layer to search for</param>
        /// <returns>An instance of <see cref="IFeatureLayer"/> associated with the specified layer name. 
        /// If the name can not be found then returns null.
        /// In case of multiple occurences of the same name in the map, the function produces an exception 
        /// while dear should be no case like that.</returns>
        IFeatureLayer FindFeatureLayer(string featureLayerName);

        /// <summary>
        /// Finds a group layer with a specified name
        /// </summary>
        /// <param name="groupLayerName">A name of the group layer to search for</param>
        /// <returns>An instance of IGropLayer associated with the spcified group layer. 
        /// If specified name can not be found then returns null. 
        /// In case of multiple occurences of the same name in the map, the function produces an exception 
        /// while dear should be no case like that.</returns>
        IGroupLayer FindGroupLayer(string groupLayerName);

        /// <summary>
        /// Finds a feature layer with a specified class name. Layer name and feature class name are simmetric, so it is a part of the underlying logic.
        /// </summary>
        /// <param name="featureClassName">A feature class name to search for</param>
        /// <returns>A found feature layer</returns>
        IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName);

        /// <summary>
        /// Finds a feature layer with the specified feature class in arcmap
        /// </summary>
        /// <param name="featureClass">A feature class representing a layer in the map</param>
        /// <returns>A layer found</returns>
        IFeatureLayer FindFeatureLayerByFeatureClass(IFeatureClass featureClass);

        /// <summary>
        /// Finds a feature layer associated with the specified feature class class the specified group layer
        /// </summary>
        /// <param name="targetFeatureClass">A feature class representing a layer in the map</param>
        /// <param name="groupLayer">A group layer to search in</param>
        /// <returns>A layer found</returns>
        IFeatureLayer FindFeatureLayerByFeatureClass(IGroupLayer groupLayer, IFeatureClass targetFeatureClass);

        /// <summary>
        /// Finds a feature class layer with the specified name, excluding searching in the specified group layers
        /// </summary>
        /// <param name="featureClassName">A feature class name to search a layer for</param>
        /// <param name="groupLayerName">In case if exceptingGroup is true then finds a layer not in the specified group layers. 
        /// Otherwise then only in specified group layers.
        /// </param>
        /// <param name="exceptingGroup">If true then search is performed outside the specified group layer. 
        /// Otherwise then only inside the specified group layer
        /// </param>
        /// <returns>A layer found</returns>
        IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName, string groupLayerName, bool exceptingGroup);

        /// <summary>
        /// Finds a feature class layer with the specified name, excluding searching in the specified group layers
        /// </summary>
        /// <param name="featureClassName">A feature class name to search a layer for</param>
        /// <param name="groupLayer">A parent group layer to search in</param>
        /// <param name="groupLayerName">In case if exceptingGroup is true then finds a layer not in the specified group layers. 
        /// Otherwise then only in specified group layers.
        /// </param>
        /// <param name="exceptingGroup">If true then search is performed outside the specified group layer. 
        /// Otherwise then only inside the specified group layer
        /// </param>
        /// <returns>A layer found</returns>
        IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName, IGroupLayer groupLayer, string groupLayerName, bool exceptingGroup);

        /// <summary>
        /// Searches the Heirachy to find a group layer with a specified name
        /// </summary>
        /// <param name="parentGroupLayer">A parent group layer to search within the child items in ArcMap</param>
        /// <param name="groupLayerName">A name of a group layer to search for</param>
        /// <returns>A found layer</returns>
        IGroupLayer FindGroupLayer(IGroupLayer parentGroupLayer, string groupLayerName);

        /// <summary>
        /// Searches the Heirachy to find a any layer with a specified name
        /// </summary>
        /// <param name="parentGroupLayer">A parent group layer to search within the child items in ArcMap</param>
        /// <param name="layerName">A name of a layer to search for</param>
        /// <returns>A layer found</returns>
        ILayer FindLayer(IGroupLayer parentGroupLayer, string layerName);

        /// <summary>
        /// Finds a feature layer in the model map
        /// </summary>
        /// <param name="featureLayerName">A name of a feature layer to search for</param>
        /// <param name="parentGroupLayer">A parent group layer to search in</param>
        /// <param name="groupLayerName">In case if exceptingGroup is true then finds a layer not in the specified group layers. 
        /// Otherwise then only in specified group layers.
        /// </param>
        /// <param name="exceptingGroup">If true then search is performed outside the specified group layer. 
        /// Otherwise then only inside the specified group layer
        /// </param>
        /// <returns>An instance of IFeatureLayer for the specified layer name. 
        /// If the name has not been found then returns null. 
        /// In case of multiple occurences of the same name in the map, the function produces an exception 
        /// while dear should be no case like that.
        /// </returns>
        IFeatureLayer FindFeatureLayer(string featureLayerName, IGroupLayer parentGroupLayer, string groupLayerName, bool exceptingGroup);

        /// <summary>
        /// Finds a feature layer in the model map
        /// </summary>
        /// <param name="featureLayerName">A name of a feature layer to search for</param>
        /// <param name="groupLayerName">In case if exceptingGroup is true then finds a layer not in the specified group layers. 
        /// Otherwise then only in specified group layers.
        /// </param>
        /// <param name="exceptingGroup">If true then search is performed outside the specified group layer. 
        /// Otherwise then only inside the specified group layer
        /// </param>
        /// <returns>An instance of IFeatureLayer for the specified layer name. 
        /// If the name has not been found then returns null. 
        /// In case of multiple occurences of the same name in the map, the function produces an exception 
        /// while dear should be no case like that.
        /// </returns>
        IFeatureLayer FindFeatureLayer(string featureLayerName, string groupLayerName, bool exceptingGroup);

        /// <summary>
        /// Gets all arcmap layers enumerable collection on which the predicate is true
        /// </summary>
        /// <param name="layerPredicate">A predicate to filter layers by</param>
        /// <returns>An enumerable collection of layers</returns>
        IEnumerable<ILayer> FindLayers(Predicate<ILayer> layerPredicate);

        #endregion
    }
}
