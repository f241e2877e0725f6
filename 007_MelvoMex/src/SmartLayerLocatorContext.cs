/*
 * Looks up layers in the map held by an ISmartMapContext, by layer name, by feature class name or
 * by feature class identity. The simple lookups filter MapContext.GetLayers with LINQ and return
 * the first match. The other lookups walk the map's top-level layers or a group layer's children
 * by index and recurse depth-first into nested groups. A groupLayerName with an exceptingGroup
 * flag either skips a named group or ends a scan after it. Every lookup returns null when nothing
 * matches, and FindLayers collects every match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Utils;

namespace MelvoMex
{
    public class SmartLayerLocatorContext : ISmartLayerLocatorContext
    {
        /// <summary>
        /// The context is stored and never replaced, so every lookup reads the map's current layers
        /// at call time.
        /// </summary>
        public SmartLayerLocatorContext(ISmartMapContext mapContext)
        {
            MapContext = mapContext;
        }

        /// <summary>
        /// The Map-based lookups cast this to ISmartMapContextInternals, so a context that does not
        /// implement that interface makes them throw InvalidCastException.
        /// </summary>
        private ISmartMapContext MapContext { get; set; }

        #region ISmartLayerLocatorContext Members

        public IFeatureLayer FindFeatureLayer(string featureLayerName)
        {
            if (featureLayerName == null)
                throw new ArgumentNullException("featureLayerName");

            // OfType drops anything that is not an IFeatureLayer, and FirstOrDefault returns null
            // on an empty sequence or no exact, case-sensitive name match.
            return MapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                .FirstOrDefault(layer => layer.Name == featureLayerName);
        }

        public IGroupLayer FindGroupLayer(string groupLayerName)
        {
            if (groupLayerName == null)
                throw new ArgumentNullException("groupLayerName");

            return MapContext.GetLayers(ArcMapLayerType.GroupLayer).OfType<IGroupLayer>()
                .FirstOrDefault(layer => layer.Name == groupLayerName);
        }

        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName)
        {
            if (featureClassName == null)
                throw new ArgumentNullException("featureClassName");

            // Invalid layers and layers without a feature class are filtered out first, so
            // GdbUtils.GetFeatureClassName is only called on a present class.
            return MapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                .Where(layer => layer.Valid && layer.FeatureClass != null)
                .FirstOrDefault(layer => GdbUtils.GetFeatureClassName(layer.FeatureClass) == featureClassName);
        }

        public IFeatureLayer FindFeatureLayerByFeatureClass(IFeatureClass featureClass)
        {
            if (featureClass == null)
                throw new ArgumentNullException("featureClass");

            return MapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                .Where(layer => layer.Valid && layer.FeatureClass != null)
                .FirstOrDefault(layer => GdbUtils.Equals(featureClass, layer.FeatureClass));
        }

        /// <summary>
        /// Depth-first search in child order, so the first matching feature layer wins even if a
        /// later sibling group also holds the class. A group that is not an ICompositeLayer yields
        /// null.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClass(IGroupLayer groupLayer, IFeatureClass targetFeatureClass)
        {
            if (groupLayer == null)
                throw new ArgumentNullException("groupLayer");

            if (targetFeatureClass == null)
                throw new ArgumentNullException("targetFeatureClass");

            var compositeLayer = groupLayer as ICompositeLayer;
            if (compositeLayer == null)
                return null;

            for(int i = 0; i < compositeLayer.Count; i++)
            {
                var layer = compositeLayer.Layer[i];
                if (layer is IFeatureLayer)
                {
                    var flayer = (IFeatureLayer)layer;
                    if (GdbUtils.Equals(flayer.FeatureClass, targetFeatureClass))
                        return flayer;
                }
                else if (layer is IGroupLayer)
                {
                    var flayer = FindFeatureLayerByFeatureClass((IGroupLayer)layer, targetFeatureClass);
                    if (flayer != null)
                        return flayer;
                }
            }

            return null;
        }

        /// <summary>
        /// With exceptingGroup true, only top-level feature layers are checked and groups are never
        /// entered. With false, top-level feature layers are ignored and only groups are searched.
        /// The search ends after the group named groupLayerName. Example: top-level groups A, B, C
        /// with groupLayerName "B" search A, then B, and return null without entering C.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName, string groupLayerName, bool exceptingGroup)
        {
            if (featureClassName == null)
                throw new ArgumentNullException("featureClassName");

            var map = ((ISmartMapContextInternals)MapContext).Map;
            for (int i = 0; i < map.LayerCount; i++)
            {
                var layer = map.Layer[i];
                if (exceptingGroup && layer is IFeatureLayer)
                {
                    var flayer = (IFeatureLayer)layer;
                    IFeatureClass featureClass = flayer.FeatureClass;
                    if (featureClass != null && GdbUtils.GetFeatureClassName(featureClass) == featureClassName)
                    {
                        return flayer;
                    }
                }
                else if (!exceptingGroup && layer is IGroupLayer)
                {
                    var flayer = FindFeatureLayerByFeatureClassName(featureClassName, (IGroupLayer)layer, groupLayerName, false);
                    if (flayer != null)
                        return flayer;

                    // This check runs after the group's own search, so the named group's contents
                    // are still searched before the scan stops.
                    if (groupLayerName == layer.Name)
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches one group's subtree. With exceptingGroup true, the group named groupLayerName
        /// and everything under it are skipped. With false, the scan of the current level ends
        /// after a nested group with that name.
        /// </summary>
        public IFeatureLayer FindFeatureLayerByFeatureClassName(string featureClassName,
            IGroupLayer groupLayer, string groupLayerName, bool exceptingGroup)
        {
            if (featureClassName == null)
                throw new ArgumentNullException("featureClassName");

            if (groupLayer == null)
                throw new ArgumentNullException("groupLayer");

            // Comparing before the loop keeps the whole excluded subtree from being scanned.
            if (exceptingGroup && groupLayerName == groupLayer.Name)
                return null;

            var compositeLayer = groupLayer as ICompositeLayer;
            if (compositeLayer == null)
                return null;

            for (int i = 0; i < compositeLayer.Count; i++)
            {
                var layer = compositeLayer.Layer[i];
                if (layer is IFeatureLayer)
                {
                    var flayer = (IFeatureLayer)layer;
                    IFeatureClass featureClass = flayer.FeatureClass;
                    if (featureClass != null && GdbUtils.GetFeatureClassName(featureClass) == featureClassName)
                    {
                        return flayer;
                    }
                }
                else if (layer is IGroupLayer)
                {
                    var flayer = FindFeatureLayerByFeatureClassName(featureClassName, (IGroupLayer)layer, groupLayerName, exceptingGroup);
                    if (flayer != null)
                        return flayer;

                    // Returning null here ends only this level. A caller at a higher level goes on
                    // to its remaining siblings unless its own name check also matches.
                    if(!exceptingGroup && groupLayerName == layer.Name)
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// The parent itself is never matched. Each child group's name is tested before its
        /// subtree, so a shallower match in child order is found before a deeper one beneath it.
        /// </summary>
        public IGroupLayer FindGroupLayer(IGroupLayer parentGroupLayer, string groupLayerName)
        {
            if (parentGroupLayer == null)
                throw new ArgumentNullException("parentGroupLayer");

            if (groupLayerName == null)
                throw new ArgumentNullException("groupLayerName");

            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    var childGroupLayer = compositeLayer.Layer[i] as IGroupLayer;
                    if (childGroupLayer != null)
                    {
                        if (childGroupLayer.Name == groupLayerName)
                            return childGroupLayer;

                        var groupLayer = FindGroupLayer(childGroupLayer, groupLayerName);
                        if (groupLayer != null)
                            return groupLayer;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Group layers are only descended into and are never matched by name themselves, so this
        /// can return only a non-group layer.
        /// </summary>
        public ILayer FindLayer(IGroupLayer parentGroupLayer, string layerName)
        {
            if (parentGroupLayer == null)
                throw new ArgumentNullException("parentGroupLayer");

            if (layerName == null)
                throw new ArgumentNullException("layerName");

            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    var layer = compositeLayer.Layer[i];
                    // A group is searched before any later sibling is checked, so a match inside
                    // it shadows a same-named sibling that comes afterwards.
                    if (layer is IGroupLayer)
                    {
                        var lr = FindLayer((IGroupLayer)layer, layerName);
                        if (lr != null) return lr;
                    }
                    else if (layer.Name == layerName)
                    {
                        return layer;
                    }
                }
            }            

            return null;
        }

        /// <summary>
        /// featureLayerName is not checked for null. A null name is compared directly and would
        /// match only a feature layer whose Name is null.
        /// </summary>
        public IFeatureLayer FindFeatureLayer(string featureLayerName, IGroupLayer parentGroupLayer, string groupLayerName, bool exceptingGroup)
        {
            if (parentGroupLayer == null)
                throw new ArgumentNullException("parentGroupLayer");

            // With exceptingGroup true, naming this parent as groupLayerName excludes it and its
            // whole subtree.
            if (exceptingGroup && groupLayerName == parentGroupLayer.Name)
                return null;

            var compositeLayer = parentGroupLayer as ICompositeLayer;
            if (compositeLayer != null)
            {
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    ILayer layer = compositeLayer.Layer[i];
                    if (layer is IFeatureLayer)
                    {
                        if (layer.Name == featureLayerName)
                            return (IFeatureLayer)layer;
                    }
                    else if (layer is IGroupLayer)
                    {
                        var flayer = FindFeatureLayer(featureLayerName, (IGroupLayer)layer, groupLayerName, exceptingGroup);
                        if (flayer != null)
                            return flayer;

                        if (!exceptingGroup && groupLayerName == layer.Name)
                            return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the class-name variant at the map level, groups are searched even when
        /// exceptingGroup is true, carrying the flag down so the named group is skipped. Top-level
        /// feature layers are checked only when exceptingGroup is true.
        /// </summary>
        public IFeatureLayer FindFeatureLayer(string featureLayerName, string groupLayerName, bool exceptingGroup)
        {
            var map = ((ISmartMapContextInternals)MapContext).Map;
            for (int i = 0; i < map.LayerCount; i++)
            {
                var layer = map.Layer[i];
                if (exceptingGroup && layer is IFeatureLayer)
                {
                    if (layer.Name == featureLayerName)
                        return (IFeatureLayer)layer;
                }
                else if (layer is IGroupLayer)
                {
                    var flayer = FindFeatureLayer(featureLayerName, (IGroupLayer)layer, groupLayerName, exceptingGroup);
                    if (flayer != null)
                        return flayer;

                    // With exceptingGroup false, the top-level loop stops after searching the
                    // group named groupLayerName, so later top-level layers are not examined.
                    if (!exceptingGroup && groupLayerName == layer.Name)
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns every matching layer in depth-first map order. A layer that matches is added and
        /// not descended into, so its children are not tested. The result is a new List each call.
        /// </summary>
        public IEnumerable<ILayer> FindLayers(Predicate<ILayer> layerPredicate)
        {
            if (layerPredicate == null)
                throw new ArgumentNullException("layerPredicate");

            var resultLayers = new List<ILayer>();

            var map = ((ISmartMapContextInternals)MapContext).Map;
            for (int i = 0; i < map.LayerCount; i++)
            {
                var layer = map.Layer[i];

                if (layerPredicate(layer))
                {
                    resultLayers.Add(layer);
                }
                else if (layer is ICompositeLayer)
                {
                    resultLayers.AddRange(FindLayers((ICompositeLayer)layer, layerPredicate));
                }
            }

            return resultLayers;
        }

        /// <summary>
        /// Same rule as the public overload, applied to one composite layer's children. Each
        /// recursion builds its own list, and the caller appends it with AddRange.
        /// </summary>
        private IEnumerable<ILayer> FindLayers(ICompositeLayer groupLayer, Predicate<ILayer> layerPredicate)
        {
            if (groupLayer == null)
                throw new ArgumentNullException("groupLayer");

            if (layerPredicate == null)
                throw new ArgumentNullException("layerPredicate");

            var resultLayers = new List<ILayer>();

            for (int i = 0; i < groupLayer.Count; i++)
            {
                var layer = groupLayer.Layer[i];

                // The predicate is called once for every layer reached, so a predicate that throws
                // stops the whole search.
                if (layerPredicate(layer))
                {
                    resultLayers.Add(layer);
                }
                else if (layer is ICompositeLayer)
                {
                    resultLayers.AddRange(FindLayers((ICompositeLayer)layer, layerPredicate));
                }
            }

            return resultLayers;
        }

        #endregion
    }
}
