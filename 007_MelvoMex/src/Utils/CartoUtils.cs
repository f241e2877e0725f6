/*
 * Extension helpers over ArcObjects maps and feature layers. They list a map's layers of a chosen
 * interface type, collect the distinct workspaces behind a map, and change a layer's selection
 * set. Layer listing turns an enum value into that interface's GUID, wraps it in a UID and uses it
 * to filter the map's layer cursor; GetLayers turns the cursor into a lazy sequence that releases
 * it when enumeration ends. Every selection helper casts the layer to IFeatureSelection, edits its
 * selection set by OID list, attribute ID list, query filter or geometry, and then calls
 * SelectionChanged so that listeners see the result. Factory methods build group and feature
 * layers that are not yet added to any map, with a simple renderer chosen by geometry type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FenteLio.MelvoMex;

using MelvoMex.Dataset;


namespace MelvoMex.Utils
{
    /// <summary>
    ///   Предоставляет вспомогательные функции для работы с визуальной картой.
    /// </summary>
    public static class CartoUtils
    {
        #region Layers

        /// <summary>
        ///   Возвращает курсор на слои визуальной карты.
        /// </summary>
        /// <param name="map">Визуальная карта.</param>
        /// <param name="layerType">Тип слоя.</param>
        /// <returns>Курсор.</returns>
        public static IEnumLayer GetLayerCursor(this IMap map, ArcMapLayerType layerType)
        {
            // Rejects integers cast to ArcMapLayerType that match no member. A defined member with
            // no case in GetLayerUid still gets through here, and it is then passed to Layers as a
            // null UID.
            if ( !Enum.IsDefined(typeof(ArcMapLayerType), layerType) )
            {
                throw new ArgumentException("Unknown layer type", "layerType");
            }

            UID layerUid = GetLayerUid(layerType);

            // The second argument asks for a recursive search, so layers nested inside group
            // layers are returned as well as top-level ones.
            IEnumLayer enumLayer = map.Layers[layerUid, true];
            // Puts the cursor before its first layer so that the first Next call returns the first
            // match.
            enumLayer.Reset();
            return enumLayer;
        }

        /// <summary>
        /// Maps each layer type to its ArcObjects interface GUID in braced "B" format, the string
        /// form that UID.Value accepts. A type with no case, or a failure while setting Value,
        /// gives null rather than an exception.
        /// </summary>
        private static UID GetLayerUid(ArcMapLayerType layerType)
        {
            string layerGuidText;
            switch ( layerType )
            {
                case ArcMapLayerType.Layer:
                    layerGuidText = typeof (ILayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.DataLayer:
                    layerGuidText = typeof (IDataLayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.FeatureLayer:
                    layerGuidText = typeof (IFeatureLayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.GeoFeatureLayer:
                    layerGuidText = typeof (IGeoFeatureLayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.GraphicsLayer:
                    layerGuidText = typeof (IGraphicsLayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.GroupLayer:
                    layerGuidText = typeof (IGroupLayer).GUID.ToString("B");
                    break;

                case ArcMapLayerType.GdbRasterCatalogLayer:
                    layerGuidText = typeof (IGdbRasterCatalogLayer).GUID.ToString("B");
                    break;

                default:
                    layerGuidText = null;
                    break;
            }

            // Only a GUID string that was actually produced is turned into a UID object.
            if ( !String.IsNullOrEmpty(layerGuidText) )
            {
                // Any error while creating the UID or assigning its Value is swallowed, so callers
                // get null instead.
                try
                {
                    var layerUid = new UIDClass { Value = layerGuidText };
                    return layerUid;
                }
                catch ( Exception )
                {
                }
            }

            return null;
        }

        /// <summary>
        ///   Возвращает слои визуальной карты заданного типа.
        /// </summary>
        /// <param name="map">Визуальная карта.</param>
        /// <param name="layerType">Тип слоя.</param>
        /// <returns>Слои визуальной карты.</returns>
        public static IEnumerable<ILayer> GetLayers(this IMap map, ArcMapLayerType layerType)
        {
            // Declared outside the try block so that the finally block can pass it to
            // ReleaseComObject even when the null check or the cursor lookup throws.
            IEnumLayer enumLayer = null;

            // Because this is an iterator, none of this body runs until the first MoveNext. A null
            // map is therefore reported on first enumeration, not when GetLayers is called.
            try
            {
                if ( map == null )
                {
                    throw new ArgumentNullException("map");
                }

                enumLayer = CartoUtils.GetLayerCursor(map, layerType);

                if ( enumLayer == null )
                {
                    // Ends the sequence empty; the finally block still runs and receives the null
                    // cursor.
                    yield break;
                }

                enumLayer.Reset();
                ILayer layer;

                // Next returns null once the cursor is exhausted, which ends the loop.
                while ( ( layer = enumLayer.Next() ) != null )
                {
                    yield return layer;
                }
            }
            finally
            {
                // Runs when enumeration finishes or when the consumer disposes the enumerator
                // early, for example on a break out of foreach. A caller that never disposes the
                // enumerator leaves the cursor unreleased.
                CommonUtils.ReleaseComObject(enumLayer);
            }
        }

        /// <summary>
        ///   Возвращает список рабочих пространств объектов, участвующих в отображении визуальной карты. Из списка исключается
        ///   рабочее пространство, которое указано в качестве параметра.
        /// </summary>
        /// <param name="map">Визуальная карта.</param>
        /// <param name="workspaceToExclude">Рабочее пространство, которое необходимо исключить из списка.</param>
        /// <returns>Список рабочих пространств.</returns>
        public static IList<IWorkspace> GetWorkspaces(this IMap map, IWorkspace workspaceToExclude)
        {
            if ( map == null )
            {
                throw new ArgumentNullException("map");
            }

            var workspaces = new List<IWorkspace>();

            // Deduplication uses workspace PathName strings, not object identity. Seeding the set
            // with the excluded workspace's path makes every layer or table from that workspace
            // count as already seen.
            var pathNames = new HashSet<string>();
            if ( workspaceToExclude != null )
            {
                pathNames.Add(workspaceToExclude.PathName);
            }

            // Only geo feature layers are scanned, including those inside group layers, and OfType
            // drops any result that is not an IFeatureLayer. For example, three layers from one
            // geodatabase yield a single list entry.
            foreach ( IFeatureLayer featureLayer in map.GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer>() )
            {
                IWorkspace workspace = GdbUtils.GetWorkspaceByFeatureClass(featureLayer.FeatureClass);
                // A layer whose workspace cannot be resolved (null) is skipped rather than added.
                if ( ( workspace != null ) && !pathNames.Contains(workspace.PathName) )
                {
                    workspaces.Add(workspace);
                    pathNames.Add(workspace.PathName);
                }
            }

            // Standalone tables are not in the layer cursor, so they are read separately through
            // this interface. The cast throws InvalidCastException if the map does not implement
            // it.
            var stCollection = (IStandaloneTableCollection)map;
            for ( int i = 0; i < stCollection.StandaloneTableCount; i++ )
            {
                IStandaloneTable standaloneTable = stCollection.get_StandaloneTable(i);

                // A table whose data source is missing has a null Table and is skipped.
                if ( standaloneTable.Table != null )
                {
                    IWorkspace workspace = GdbUtils.GetWorkspaceByTable(standaloneTable.Table);
                    if ( ( workspace != null ) && !pathNames.Contains(workspace.PathName) )
                    {
                        workspaces.Add(workspace);
                        pathNames.Add(workspace.PathName);
                    }
                }
            }

            return workspaces;
        }

        #endregion

        #region Selection

        /// <summary>
        ///   Задает 'привязку объекта' для слоя объектов карты.
        /// </summary>
        /// <param name="featureLayer">Слой объектов.</param>
        /// <param name="feature">Объект, который надо сделать 'привязанным' к слою объектов.</param>
        /// <param name="addToExist">Признак добавления к уже имеющейся привязке.</param>
        public static void SelectFeature(this IFeatureLayer featureLayer, IFeature feature, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( feature == null )
            {
                throw new ArgumentNullException("feature");
            }
            // Takes the feature's OID, then goes through the single-OID overload into the OID-list
            // overload.
            SelectFeature(featureLayer, feature.OID, addToExist);
        }

        public static void SelectFeature(this IFeatureLayer featureLayer, int oid, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // Wraps the single OID in a one-element array so the list overload handles clearing,
            // adding and notification.
            var oids = new[] { oid };
            featureLayer.SelectFeatures(oids, addToExist);
        }

        public static void SelectFeatures(this IFeatureLayer featureLayer,
                                          IQueryFilter queryFilter,
                                          esriSelectionResultEnum combinationMethod,
                                          bool justOne)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // A null filter is a silent no-op: the selection is not touched and no
            // SelectionChanged event is raised.
            if ( queryFilter != null )
            {
                var featureSelection = (IFeatureSelection)featureLayer;

                // combinationMethod decides how matches merge with the current selection, for
                // example New, Add, Subtract or And. When justOne is true, only a single matching
                // feature is selected.
                featureSelection.SelectFeatures(queryFilter, combinationMethod, justOne);
                featureSelection.SelectionChanged();
            }
        }

        /// <summary>
        ///   Задает 'привязки объектов' для слоя объектов карты.
        /// </summary>
        /// <param name="featureLayer">Слой объектов.</param>
        /// <param name="features">Объекты, которые надо сделать 'привязанными' к слою объектов.</param>
        /// <param name="addToExist">Признак добавления к уже имеющейся привязке.</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IEnumerable<IFeature> features, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( features == null )
            {
                throw new ArgumentNullException("features");
            }
            // Features without an OID are dropped. The query is deferred and is enumerated once,
            // by ToArray in the OID-list overload.
            IEnumerable<int> featureOids = from feature in features where feature.HasOID select feature.OID;

            featureLayer.SelectFeatures(featureOids, addToExist);
        }


        /// <summary>
        ///   Задает 'привязки объектов' для слоя объектов карты.
        /// </summary>
        /// <param name="featureLayer">Слой объектов.</param>
        /// <param name="featureOids">OIDs объектов, которые надо сделать 'привязанными' к слою объектов.</param>
        /// <param name="addToExist">Признак добавления к уже имеющейся привязке.</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IEnumerable<int> featureOids, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( featureOids == null )
            {
                throw new ArgumentNullException("featureOids");
            }

            // The layer must implement IFeatureSelection; otherwise the cast throws
            // InvalidCastException.
            var selectedFeatures = (IFeatureSelection)featureLayer;
            if ( !addToExist )
            {
                // Replacing the selection starts from an empty set; when adding, the existing
                // selection is kept.
                selectedFeatures.Clear();
            }

            // Materialises the sequence once. AddList takes the array by ref, so a real array is
            // needed.
            var oids = featureOids.ToArray();
            if ( oids.Length > 0 )
            {
                IGeoDatabaseBridge2 geoDatabaseBridge2 = new GeoDatabaseHelper();
                // Adds every OID to the layer's selection set in one call through the geodatabase
                // bridge helper, without querying the features.
                geoDatabaseBridge2.AddList(selectedFeatures.SelectionSet, ref oids);
            }

            // Adding an empty list changes nothing, so no event is raised. Replacing with an empty
            // list has already cleared the selection, so the event still fires: addToExist=false
            // with no OIDs leaves an empty selection and notifies.
            if ( addToExist && (oids.Length == 0) )
            {
                return;
            }

            selectedFeatures.SelectionChanged();
        }

        /// <summary>
        /// Sets selection from existing selection.
        /// </summary>
        public static void SelectFeaturesFromExistingSelection(this IFeatureLayer featureLayer, IEnumerable<int> featureOids)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( featureOids == null )
            {
                throw new ArgumentNullException("featureOids");
            }

            // Keeps only features that are both already selected and in the given list. For
            // example, a selection of {1, 2, 3} combined with OIDs {2, 5} leaves {2}.
            var selectedFeatures = (IFeatureSelection)featureLayer;
            if ( featureOids.Any() )
            {
                // The OID condition is built against the layer's feature class viewed as an
                // ITable, and placed into a query filter.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, QueryConstructor.OidInList((ITable)featureLayer.FeatureClass, featureOids));
                // The And combination intersects the filter's matches with the current selection
                // instead of replacing it.
                selectedFeatures.SelectFeatures(queryFilter, esriSelectionResultEnum.esriSelectionResultAnd, false);
                // The filter is a COM object, so it is released right after the selection call
                // that used it.
                CommonUtils.ReleaseComObject(queryFilter);
            }
            else
            {
                // An empty OID list intersects to nothing, so the selection is cleared directly
                // instead of running a query.
                selectedFeatures.Clear();
            }

            selectedFeatures.SelectionChanged();
        }


        /// <summary>
        ///   Setting 'object references' for the feature layer based on IDs.
        /// </summary>
        public static void SelectFeatures(this IFeatureLayer featureLayer, string idFieldName, IEnumerable<string> featureIds, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( idFieldName == null )
            {
                throw new ArgumentNullException("idFieldName");
            }
            if ( featureIds == null )
            {
                throw new ArgumentNullException("featureIds");
            }

            IFeatureSelection selectedFeatures;

            selectedFeatures = (IFeatureSelection)featureLayer;

            if ( !addToExist )
            {
                selectedFeatures.Clear();
            }

            // Materialises the IDs once, so that Any, the IN-list builder and the later Any check
            // all read the same copy and do not re-run a lazy source.
            featureIds = featureIds.ToList();
            if ( featureIds.Any() )
            {
                // On a joined layer, the ID field name is prefixed with the layer's table name so
                // that the query resolves to the layer's own column.
                idFieldName = QualifyFieldNameIfRequired(idFieldName, featureLayer);

                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, QueryConstructor.IdFieldInList(idFieldName, featureIds));

                // Add merges the matches into the kept selection. New replaces the selection,
                // which has already been cleared in that branch.
                esriSelectionResultEnum selectionResultEnum = addToExist
                                                                  ? esriSelectionResultEnum.esriSelectionResultAdd
                                                                  : esriSelectionResultEnum.esriSelectionResultNew;
                selectedFeatures.SelectFeatures(queryFilter, selectionResultEnum, false);
                CommonUtils.ReleaseComObject(queryFilter);
            }

            // Same rule as the OID overload: adding no IDs leaves the selection unchanged and
            // raises no event, while replacing with none has cleared it and notifies.
            if ( addToExist && (!featureIds.Any()) )
            {
                return;
            }

            selectedFeatures.SelectionChanged();
        }

        /// <summary>
        /// Returns fieldName unchanged unless the layer has a feature class, has a join, and the
        /// name has no table part. For example, "ID" on a joined layer over class "Parcels" becomes
        /// the workspace's qualified form of "Parcels" plus "ID".
        /// </summary>
        private static string QualifyFieldNameIfRequired(string fieldName, IFeatureLayer featureLayer)
        {
            if ( featureLayer.FeatureClass == null )
            {
                return fieldName;
            }

            if ( !featureLayer.HasJoin() )
            {
                return fieldName;
            }

            // parse fieldName to check whether it is already qualified or not
            var sqlSyntax = (ISQLSyntax)((IDataset)featureLayer.FeatureClass).Workspace;
            string database, owner, table, column;
            // Splits a possibly qualified name into its database, owner, table and column parts;
            // an unqualified name leaves table empty.
            sqlSyntax.ParseColumnName(fieldName, out database, out owner, out table, out column);

            // A non-empty table part means the name is already qualified, so qualifying it again
            // is avoided.
            if ( !string.IsNullOrEmpty(table) )
            {
                return fieldName;
            }

            return sqlSyntax.QualifyColumnName(GdbUtils.GetFeatureClassName(featureLayer.FeatureClass), fieldName);
        }

        /// <summary>
        /// Reports a join when the layer's definition carries a relationship class. Layers that do
        /// not implement IFeatureLayerDefinition2, and a null layer, give false.
        /// </summary>
        public static bool HasJoin(this IFeatureLayer featureLayer)
        {
            bool hasJoin = false;

            var featureLayer2 = featureLayer as IFeatureLayerDefinition2;
            if ( featureLayer2 != null )
            {
                hasJoin = featureLayer2.RelationshipClass != null;
            }

            return hasJoin;
        }

        /// <summary>
        ///   Setting 'object references' for the feature layer based on 'geometry area'.
        /// </summary>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IGeometry geometry, bool addToExist)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // There are three cases. A null geometry with replace clears the selection. A null
            // geometry with add changes nothing but still raises SelectionChanged, unlike the
            // other add overloads. A geometry selects the intersecting features.
            var selectedFeatures = (IFeatureSelection)featureLayer;

            if ((geometry == null) && !addToExist)
            {
                selectedFeatures.Clear();
            }
            else if ( geometry != null )
            {
                // Builds an intersects filter on the layer's shape field, so any feature touching
                // or overlapping the geometry matches. This requires a non-null FeatureClass.
                IQueryFilter spatialFilter = GdbUtils.CreateSpatialFilter(String.Empty, String.Empty, geometry, featureLayer.FeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                selectedFeatures.SelectFeatures(spatialFilter, addToExist ? esriSelectionResultEnum.esriSelectionResultAdd : esriSelectionResultEnum.esriSelectionResultNew, false);
                CommonUtils.ReleaseComObject(spatialFilter);
            }
            
            selectedFeatures.SelectionChanged();
        }

        /// <summary>
        /// Unlike the previous overload, the geometry is required and the caller picks the
        /// combination method. For example, esriSelectionResultSubtract removes the intersecting
        /// features from the current selection. The change event is always raised.
        /// </summary>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IGeometry geometry, esriSelectionResultEnum combinationMethod)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            if ( geometry == null )
            {
                throw new ArgumentNullException("geometry");
            }

            var selectedFeatures = (IFeatureSelection)featureLayer;
            IQueryFilter spatialFilter = GdbUtils.CreateSpatialFilter(String.Empty, String.Empty, geometry,
                                                                      featureLayer.FeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

            selectedFeatures.SelectFeatures(spatialFilter, combinationMethod, false);
            selectedFeatures.SelectionChanged();
            // Released only after the selection and the notification have finished using the
            // filter.
            CommonUtils.ReleaseComObject(spatialFilter);
        }

        /// <summary>
        /// Clears selection set.
        /// </summary>
        /// <param name="featureLayer">The layer.</param>
        public static void ClearSelection(this IFeatureLayer featureLayer)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // Clears the selection and notifies every time, even when it was already empty.
            var selectedFeatures = (IFeatureSelection)featureLayer;
            selectedFeatures.Clear();
            selectedFeatures.SelectionChanged();
        }

        public static void DeselectFeature(this IFeatureLayer featureLayer, int oid)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // Wraps the single OID in an array so the list overload does the removal and the
            // notification.
            var oids = new[] { oid };
            featureLayer.DeselectFeatures(oids);
        }

        /// <summary>
        ///   Removes 'object references' from the feature layer for the given objects.
        /// </summary>
        public static void DeselectFeatures(this IFeatureLayer featureLayer, IEnumerable<IFeature> features)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( features == null )
            {
                throw new ArgumentNullException("features");
            }
            // Features without an OID are skipped; the deferred query is enumerated by ToArray in
            // the OID overload.
            IEnumerable<int> featureOids = from feature in features where feature.HasOID select feature.OID;
            featureLayer.DeselectFeatures(featureOids);
        }

        /// <summary>
        ///   Removes 'object references' from the feature layer for the given objects, which OIDs are given.
        /// </summary>
        public static void DeselectFeatures(this IFeatureLayer featureLayer, IEnumerable<int> featureOids)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            if ( featureOids == null )
            {
                throw new ArgumentNullException("featureOids");
            }

            var oids = featureOids.ToArray();
            // An empty list returns early, so the selection is untouched and no event is raised.
            if ( oids.Length <= 0 )
            {
                return;
            }

            var selectedFeatures = (IFeatureSelection)featureLayer;
            IGeoDatabaseBridge2 geoDatabaseBridge2 = new GeoDatabaseHelper();
            // Removes the listed OIDs from the selection set in one call. OIDs that are not
            // currently selected simply do not contribute to the result.
            geoDatabaseBridge2.RemoveList(selectedFeatures.SelectionSet, ref oids);

            selectedFeatures.SelectionChanged();
        }


        /// <summary>
        ///   Выполняет проверку наличия непустой выборки в слое объектов карты.
        /// </summary>
        /// <param name="featureLayer">Слой объектов.</param>
        /// <param name="queryFilter">Фильтр запроса, определяющий выборку объектов слоя.</param>
        /// <returns>Результат операции.</returns>
        public static bool HasNotEmptySelection(this IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }

            // Despite the name, this runs a search cursor over the layer with the given filter and
            // reports whether any row matches, whatever is currently selected. Any exception
            // during the search gives false.
            try
            {
                using (var rowCursor = SmartRowCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.AutoRelease))
                {
                    // Any stops after the first row, so at most one row is fetched; the using
                    // block disposes the cursor on both return and throw.
                    return rowCursor.Rows.Any();
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Checks whether there are any selected objects in the layer.
        /// </summary>
        /// <param name="featureLayer">The layer.</param>
        /// <returns>Operation result.</returns>
        public static bool HasNotEmptySelection(this IFeatureLayer featureLayer)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }
            // Looks only at the current selection set's count, not at the layer's data.
            return featureLayer.GetSelectedFeatureCount() > 0;
        }

        public static int GetSelectedFeatureCount(this IFeatureLayer featureLayer)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            var selectedFeatures = (IFeatureSelection)featureLayer;

            // A layer with no selection set yet counts as having zero selected features rather
            // than throwing.
            if ( selectedFeatures.SelectionSet == null )
            {
                return 0;
            }

            return selectedFeatures.SelectionSet.Count;
        }

        /// <summary>
        /// Returns selected objects oids.
        /// </summary>
        public static IEnumerable<int> GetSelectedOids(this IFeatureLayer featureLayer)
        {
            if ( featureLayer == null )
            {
                throw new ArgumentNullException("featureLayer");
            }

            // This is an iterator, so the null check, the cast and the cursor work all happen on
            // first enumeration, and the OIDs are read live from the selection set.
            var selectedFeatures = (IFeatureSelection)featureLayer;

            IEnumIDs enumIDs = null;
            try
            {
                ISelectionSet selectionSet = selectedFeatures.SelectionSet;
                enumIDs = selectionSet.IDs;
                enumIDs.Reset();

                int iD;
                // The ID cursor returns a negative value once exhausted, which ends the loop.
                while ( (iD = enumIDs.Next()) >= 0 )
                {
                    yield return iD;
                }
            }
            finally
            {
                // Releases the ID cursor when enumeration completes or the enumerator is disposed
                // early.
                CommonUtils.ReleaseComObject(enumIDs);
            }
        }

        #endregion

        /// <summary>
        /// Определяет, равны ли заданные слои.
        /// </summary>
        public static bool Equals(IFeatureLayer featureLayer1, IFeatureLayer featureLayer2)
        {
            // Two layers are equal only if both are non-null, have the same Name and have feature
            // classes that GdbUtils.Equals considers equal. Two null layers compare as not equal.
            // Called as CartoUtils.Equals with two IFeatureLayer arguments, this overload is
            // chosen over object.Equals.
            return (featureLayer1 != null) && (featureLayer2 != null) && (featureLayer1.Name == featureLayer2.Name) && GdbUtils.Equals(featureLayer1.FeatureClass, featureLayer2.FeatureClass);
        }


        public static string GetDisplayFieldName(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }

            // The layer must implement IFeatureLayer2; otherwise the cast throws
            // InvalidCastException.
            return ((IFeatureLayer2)featureLayer).DisplayField;
        }


        #region Factory methods

        /// <summary>
        /// Создает слой Групп.
        /// </summary>
        /// <param name="groupLayerName">Имя слоя Групп.</param>
        /// <param name="visible">Флаг видимости слоя, <b>true</b> || <b>false</b>.</param>
        /// <param name="expanded">Флаг развернутого состояния, <b>true</b> || <b>false</b>.</param>
        /// <returns>Возвращает интерфейс IGroupLayer (созданный слой групп)</returns>
        public static IGroupLayer CreateGroupLayer(string groupLayerName, bool visible, bool expanded)
        {
            if (groupLayerName == null)
            {
                throw new System.ArgumentNullException("groupLayerName");
            }

            // The new group layer is empty and is not attached to any map; the caller must add it.
            IGroupLayer groupLayer = new GroupLayerClass() { Name = groupLayerName, Visible = visible, Expanded = expanded };
            return groupLayer;
        }

        /// <summary>
        /// Создает слой объектов.
        /// </summary>
        /// <param name="featureLayerName">Имя создаваемого слоя объектов.</param>
        /// <param name="featureClass">Класс объекта, к которому привязывается слой объектов.</param>
        /// <returns>Созданный слой объектов <b>IFeatureLayer</b> (не добавленный в документ).</returns>  
        public static IFeatureLayer CreateFeatureLayer(string featureLayerName, IFeatureClass featureClass)
        {
            if (featureLayerName == null)
            {
                throw new ArgumentNullException("featureLayerName");
            }

            IFeatureLayer featureLayer;

            // Any failure inside this block returns null instead of throwing, including a null
            // featureClass, whose ShapeType access throws. Only a null name is reported as an
            // exception.
            try
            {
                featureLayer = new FeatureLayerClass();
                // The renderer is chosen from the class's geometry type before the class is
                // attached, so the layer has a matching symbol as soon as it is usable.
                featureLayer.SetDefaultRenderer(featureClass.ShapeType);
                featureLayer.FeatureClass = featureClass;
                featureLayer.Name = featureLayerName;
            }
            catch (Exception)
            {
                featureLayer = null;
            }

            return featureLayer;
        }

        /// <summary>
        /// Устанавливает для слоя визуализацию по умолчанию для объектов определенного класса.
        /// </summary>
        public static void SetDefaultRenderer(this IFeatureLayer featureLayer, esriGeometryType shapeType)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }

            // Points and multipoints get a size-5 circle marker, polylines a solid width-1 line,
            // and polygons a hollow fill with a solid width-1 outline. Any other geometry type
            // leaves the renderer's symbol unset.
            ISimpleRenderer renderer = new SimpleRenderer();

            if (shapeType == esriGeometryType.esriGeometryPoint || shapeType == esriGeometryType.esriGeometryMultipoint)
            {
                renderer.Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 5, 0, 0, 0);
            }
            else if (shapeType == esriGeometryType.esriGeometryPolyline)
            {
                renderer.Symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, 0);
            }
            else if (shapeType == esriGeometryType.esriGeometryPolygon)
            {
                renderer.Symbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSHollow, 0,
                                                                GraphicalUtils.CreateSimpleLineSymbol(
                                                                    esriSimpleLineStyle.esriSLSSolid, 1, 0));
            }

            ((IGeoFeatureLayer)featureLayer).Renderer = (IFeatureRenderer)renderer;
        }
        #endregion
    }
}
