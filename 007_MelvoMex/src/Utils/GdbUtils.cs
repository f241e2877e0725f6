/*
 * Static helpers over the ArcObjects geodatabase API. They create or open tables and feature
 * classes in a workspace, build and validate fields, and obtain search, update and insert cursors
 * over tables, feature classes and layer selections. They also copy rows and features between
 * buffers, read and write row values including blobs, and resolve coded-value domains. Many
 * helpers return null, zero, -1 or an empty list on null input instead of throwing. Feature-class
 * overloads usually cast to ITable and reuse the table version, and most row iteration goes
 * through SmartRowCursor inside using blocks so cursors are disposed when the loop ends.
 */
namespace MelvoMex.Utils
{
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.DataSourcesRaster;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FenteLio.MelvoMex;
    using MelvoMex.Dataset;
    using MelvoMex.Properties;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Methods for gdb operations.
    /// </summary>
    public static class GdbUtils
    {
        /// <summary>
        /// Upper bound on grid names produced by FindFreeRasterGridName: base names are cut to this
        /// many characters, and any numeric suffix is fitted inside the same length.
        /// </summary>
        public const int MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH = 9;

        #region Create table

        /// <summary>
        /// Returns null on a null workspace or empty name. Otherwise it asks the workspace whether
        /// a table of that name exists and opens it, or else creates a new one through CreateTable.
        /// The workspace must implement both IFeatureWorkspace and IWorkspace2, otherwise an
        /// exception is raised.
        /// </summary>
        public static ITable CreateOrOpenTable(IWorkspace workspace, string tableName)
        {
            if (workspace == null || string.IsNullOrEmpty(tableName))
                return null;

            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)workspace;
            return (workspace as IWorkspace2).NameExists[esriDatasetType.esriDTTable, tableName]
                       ? featureWorkspace.OpenTable(tableName)
                       : CreateTable(workspace, tableName);
        }

        /// <summary>
        /// Creates a table whose schema is only the required fields supplied by
        /// ObjectClassDescriptionClass. Further fields can be added afterwards, for example with
        /// CreateAndAddField. A null workspace or empty name gives null.
        /// </summary>
        public static ITable CreateTable(IWorkspace workspace, string tableName)
        {
            if (workspace == null || string.IsNullOrEmpty(tableName))
                return null;

            IFields fields = new ObjectClassDescriptionClass().RequiredFields;

            // Class id of the plain object behaviour used for rows of the new table.
            UID uid = new UIDClass { Value = "esriGeoDatabase.Object" };

            // No extension class is passed, and the empty configuration keyword leaves storage
            // settings to the workspace.
            return ((IFeatureWorkspace)workspace).CreateTable(tableName, fields, uid, null, string.Empty);
        }

        #endregion

        #region Create feature class

        /// <summary>
        /// Opens the named feature class when the workspace already has one, otherwise creates it
        /// with the given geometry type and spatial reference and no extra fields. When an existing
        /// class is opened, shapeType and spatialReference are not compared with its schema.
        /// </summary>
        public static IFeatureClass CreateOrOpenFeatureClass(IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference)
        {
            if (workspace == null && featureClassName != null)
                return null;

            var featureWorkspace = (IFeatureWorkspace)workspace;

            return ((IWorkspace2)workspace).NameExists[esriDatasetType.esriDTFeatureClass, featureClassName]
                       ? featureWorkspace.OpenFeatureClass(featureClassName)
                       : CreateFeatureClass(workspace, featureClassName, shapeType, spatialReference);
        }

        /// <summary>
        /// Creates a feature class holding only the required feature fields, with no caller fields.
        /// </summary>
        public static IFeatureClass CreateFeatureClass(IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference)
        {
            return CreateFeatureClass(workspace, featureClassName, shapeType, spatialReference, null);
        }

        /// <summary>
        /// Returns only the created class from CreateFeatureClassWithFullReport and drops the
        /// report, so callers do not learn whether validation renamed any of additionalFields.
        /// </summary>
        public static IFeatureClass CreateFeatureClass(IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference,
            IEnumerable<IField> additionalFields)
        {
            return CreateFeatureClassWithFullReport(
                workspace, featureClassName, shapeType, spatialReference, additionalFields)
                .FeatureClass;
        }

        /// <summary>
        /// Builds the schema for a simple feature class in a fixed order. It starts from the
        /// required feature fields and sets the geometry definition on the shape field. It then
        /// appends the caller's fields and runs the field checker so the set is acceptable to the
        /// workspace. Finally it creates the class from the checked set. The report receives both
        /// the submitted and the checked field sets, plus the created class. Errors from
        /// CreateFeatureClass propagate to the caller.
        /// </summary>
        public static FeatureClassConstructionResult CreateFeatureClassWithFullReport(IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference,
            IEnumerable<IField> additionalFields)
        {
            if (workspace == null && featureClassName != null)
                return null;

            var report = new FeatureClassConstructionResult();

            // Feature class id, so rows of the new class behave as simple features.
            var uid = new UIDClass();
            uid.Value = "esriGeoDatabase.Feature";

            IFields fields = new FeatureClassDescriptionClass().RequiredFields;

            // Stays empty if no geometry field is found, and is then passed on as the shape field
            // name.
            string shapeFieldName = String.Empty;
            for (int i = 0; i < fields.FieldCount; i++)
            {
                var field = fields.Field[i];

                // Only the first geometry field is configured (the loop breaks here); its
                // definition is replaced by one with the requested geometry type and spatial
                // reference.
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    shapeFieldName = field.Name;
                    var fieldEdit = (IFieldEdit)field;
                    IGeometryDefEdit geometryDef = new GeometryDefClass();
                    geometryDef.GeometryType_2 = shapeType;
                    geometryDef.SpatialReference_2 = spatialReference;
                    fieldEdit.GeometryDef_2 = (IGeometryDef)geometryDef;
                    break;
                }
            }

            // Add additional fields
            if (additionalFields != null)
            {
                // Caller fields are appended in enumeration order after the required fields, so
                // their indexes follow the required ones.
                foreach (var additionalField in additionalFields)
                {
                    ((IFieldsEdit)fields).AddField(additionalField);
                }
            }

            // The report is given the unvalidated set and the validated set together, so fields
            // must still be the collection as submitted at this point.
            IFields validFields = ValidateFields(workspace, fields);
            report.AddRenamings(fields, validFields);

            var featureWorkspace = (IFeatureWorkspace)workspace;
            // Uses the validated fields. The class is simple, with no extension class and the
            // default configuration keyword.
            report.FeatureClass = featureWorkspace.CreateFeatureClass(featureClassName, validFields, uid, null, esriFeatureType.esriFTSimple, shapeFieldName, String.Empty);
            return report;
        }

        // http://webhelp.esri.com/arcgisdesktop/9.3/index.cfm?TopicName=FieldChecker_object#caveats
        public static IFields ValidateFields(IWorkspace workspace, IFields fields)
        {
            var fieldChecker = new FieldCheckerClass();
            fieldChecker.ValidateWorkspace = workspace;
            IFields validFields;
            IEnumFieldError fieldErrors;
            fieldChecker.Validate(fields, out fieldErrors, out validFields);
            // The error enumeration can come back null, so it is checked before iterating.
            if (fieldErrors != null)
            {
                IFieldError fieldError;
                while ((fieldError = fieldErrors.Next()) != null)
                {
                    // FieldIndex points into the input set, so the traced name is the name before
                    // correction.
                    IField field = fields.Field[fieldError.FieldIndex];
                    Trace.WriteLine(String.Format("Field: \"{0}\" Error: {1}", field.Name, fieldError.FieldError));
                }
            }

            return validFields;
        }

        #endregion

        #region Create field

        /// <summary>
        /// Creates the field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="fieldLength">Length of the field.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="isNullable">if set to <c>true</c> [is nullable].</param>
        /// <returns></returns>
        public static IField CreateField(string name, string aliasName, esriFieldType fieldType, int fieldLength, object defaultValue = null, bool isNullable = true)
        {
            // Builds a standalone field object. It belongs to no table until it is passed to
            // AddField or included in a field set used to create a table or class.
            var field = new FieldClass() as IFieldEdit;

            field.Name_2 = name;
            field.AliasName_2 = aliasName;
            field.Type_2 = fieldType;
            field.Length_2 = fieldLength;
            field.DefaultValue_2 = defaultValue;
            field.IsNullable_2 = isNullable;

            return field;
        }

        /// <summary>
        /// Creates the and add field.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="name">The name.</param>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="fieldLength">Length of the field.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="isNullable">if set to <c>true</c> [is nullable].</param>
        public static void CreateAndAddField(ITable table, string name, string aliasName, esriFieldType fieldType, int fieldLength, object defaultValue, bool isNullable)
        {
            // A null table is ignored without error.
            if (table == null)
                return;

            var field = CreateField(name, aliasName, fieldType, fieldLength, defaultValue, isNullable);

            // Adding is skipped when a field of this name already exists, so repeated calls do not
            // fail; the existing field's type, length and alias are not compared with the
            // requested ones.
            if (table.FindField(field.Name) < 0)
            {
                table.AddField(field);
            }
        }

        #endregion

        #region Geometry

        /// <summary>
        /// Returns the spatial reference through the IGeoDataset interface, or null when the
        /// argument is null or does not expose that interface.
        /// </summary>
        public static ISpatialReference GetSpatialReference(IFeatureClass featureClass)
        {
            var geodataset = featureClass as IGeoDataset;
            return geodataset != null ? geodataset.SpatialReference : null;
        }

        /// <summary>
        /// Same lookup for a layer: the layer is asked for IGeoDataset, and a null layer or one
        /// without that interface gives null.
        /// </summary>
        public static ISpatialReference GetSpatialReference(IGeoFeatureLayer featureLayer)
        {
            var geodataset = featureLayer as IGeoDataset;
            return geodataset != null ? geodataset.SpatialReference : null;
        }

        /// <summary>
        /// Calculate common envelope of all features contained in dataset.        
        /// </summary>
        public static IEnvelope GetCommonEnvelope(IFeatureClass featureClass)
        {
            // A null filter lets the search cover every feature.
            return GetCommonEnvelope(featureClass, null);
        }

        /// <summary>
        /// Calculate common envelope of all features contained in dataset with the queryFilter.        
        /// </summary>
        public static IEnvelope GetCommonEnvelope(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            // Stays null until the first feature with a non-empty shape, so a class with no usable
            // shapes yields null rather than an empty envelope.
            IEnvelope commonExtent = null;

            if (featureClass != null)
            {
                using (SmartRowCursor searchCursor = SmartRowCursor.MakeSearchCursor(featureClass, queryFilter, true))
                {
                    foreach (IFeature feature in searchCursor.Features)
                    {
                        IGeometry geometry = feature.Shape;
                        if (!GeometryUtils.IsNullOrEmpty(geometry))
                        {
                            IEnvelope envelope = geometry.Envelope;

                            if (commonExtent == null)
                            {
                                // The first envelope is copied so that later Union calls grow the
                                // copy instead of an envelope taken from a feature's geometry. For
                                // example, extents (0,0)-(1,1) and (2,2)-(3,4) end as (0,0)-(3,4).
                                commonExtent = GeometryUtils.CreateCopy(envelope);
                            }
                            else
                            {
                                // Union enlarges commonExtent in place to cover the new envelope.
                                commonExtent.Union(envelope);
                            }
                        }
                    }
                }
            }

            return commonExtent;
        }

        /// <summary>
        /// Calculate common envelope of all features selected in layer with the queryFilter.        
        /// </summary>
        public static IEnvelope GetCommonEnvelopeForSelectedFeatures(IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            // Same accumulation as GetCommonEnvelope, but the cursor walks only the layer's
            // selected features that also match queryFilter, so an empty selection yields null.
            IEnvelope commonExtent = null;

            if (featureLayer != null)
            {
                using (SmartRowCursor searchCursor = SmartRowCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.SelectedOnly))
                {
                    foreach (IFeature feature in searchCursor.Features)
                    {
                        IGeometry geometry = feature.Shape;
                        if (!GeometryUtils.IsNullOrEmpty(geometry))
                        {
                            IEnvelope envelope = geometry.Envelope;

                            if (commonExtent == null)
                            {
                                commonExtent = GeometryUtils.CreateCopy(envelope);
                            }
                            else
                            {
                                commonExtent.Union(envelope);
                            }
                        }
                    }
                }
            }

            return commonExtent;
        }

        /// <summary>
        /// Gets all features from FeatureClass as IGeometryBag. If GeometryBag creation fails, creates GeometryBag this way:
        /// create GeometryBag, then add features shapecopy's from table one by one
        /// (Unfortunately, FeatureClass may throw COMException: CreateGeometryFromEnumerator failed.) 
        /// </summary>
        public static IEnumGeometry GetGeometriesAsGeometryBag(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            // The fast path binds an enumerator of feature shapes to the filter and lets the
            // geometry factory build one bag from it. On any exception, the fallback walks a
            // search cursor and adds shape copies one by one. A null feature class skips both
            // paths and reaches the final return null.
            try
            {
                if (featureClass != null)
                {
                    // http://webhelp.esri.com/arcgisdesktop/9.3/index.cfm?TopicName=Creating_a_new_geometry_from_a_GeometryBag#Working_with_Geometries/Creating_a_new_geometry_from_a_GeometryBag/162/9/1800
                    IEnumGeometryBind enumGeomBind = new EnumFeatureGeometryClass();
                    // A null filter binds every feature of the class.
                    enumGeomBind.BindGeometrySource(queryFilter, featureClass);

                    IGeometryEnvironment geometryEnvorinment = GeometryUtils.GetGeometryEnvironment();
                    var geometryFactory = (IGeometryFactory)geometryEnvorinment;
                    // The factory result is handed back through IEnumGeometry; if it does not
                    // support that interface, the as-casts give null.
                    IGeometry geometryBag = geometryFactory.CreateGeometryFromEnumerator((IEnumGeometry)enumGeomBind) as IGeometry;
                    return geometryBag as IEnumGeometry;
                }
            }
            catch (Exception)
            {
                // The fallback applies the same filter. The helper consumes the whole cursor
                // before returning, so disposing the cursor afterwards does not cut the bag short.
                using (SmartRowCursor searchCursor = SmartRowCursor.MakeSearchCursor(featureClass, queryFilter, true))
                {
                    return GetGeometriesAsGeometryBag(searchCursor);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all features from FeatureClass as IGeometryBag. If GeometryBag creation fails, creates GeometryBag this way:
        /// create GeometryBag, then add features shapecopy's from table one by one
        /// (Unfortunately, FeatureClass may throw COMException: CreateGeometryFromEnumerator failed.) 
        /// </summary>
        public static IEnumGeometry GetGeometriesAsGeometryBag(ISelectionSet selectionSet, IQueryFilter queryFilter)
        {
            // Same two-path strategy as the feature class overload, but bound to a selection set,
            // so only selected rows that match queryFilter contribute.
            try
            {
                if (selectionSet != null)
                {
                    // http://webhelp.esri.com/arcgisdesktop/9.3/index.cfm?TopicName=Creating_a_new_geometry_from_a_GeometryBag#Working_with_Geometries/Creating_a_new_geometry_from_a_GeometryBag/162/9/1800
                    IEnumGeometryBind enumGeomBind = new EnumFeatureGeometryClass();
                    enumGeomBind.BindGeometrySource(queryFilter, selectionSet);

                    IGeometryEnvironment geometryEnvorinment = GeometryUtils.GetGeometryEnvironment();
                    var geometryFactory = (IGeometryFactory)geometryEnvorinment;
                    IGeometry geometryBag = geometryFactory.CreateGeometryFromEnumerator((IEnumGeometry)enumGeomBind) as IGeometry;
                    return geometryBag as IEnumGeometry;
                }
            }
            catch (Exception)
            {
                using (SmartRowCursor searchCursor = SmartRowCursor.MakeSearchCursor(selectionSet, queryFilter, true))
                {
                    return GetGeometriesAsGeometryBag(searchCursor);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a bag by hand: null or empty shapes are skipped, and every kept shape is added as
        /// a copy so later cursor steps cannot alter geometries already stored in the bag. Input
        /// with no usable shapes returns an empty bag, not null.
        /// </summary>
        private static IEnumGeometry GetGeometriesAsGeometryBag(SmartRowCursor searchCursor)
        {
            IGeometryBag geometryBag = new GeometryBagClass();
            foreach (var feature in searchCursor.Features)
            {
                if (!GeometryUtils.IsNullOrEmpty(feature.Shape))
                {
                    // The spatial reference is set once, from the first non-empty shape; later
                    // shapes are added without being checked against it.
                    if (geometryBag.SpatialReference == null)
                    {
                        geometryBag.SpatialReference = feature.Shape.SpatialReference;
                    }

                    ((IGeometryCollection)geometryBag).AddGeometry(feature.ShapeCopy, ref CommonUtils.Missing,
                                                                   ref CommonUtils.Missing);
                }
            }

            return (IEnumGeometry)geometryBag;
        }

        #endregion

        #region Cursor

        /// <summary>
        /// Return the gdbTable cursor.
        /// </summary>
        /// <param name="table">The gdbTable - IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <param name="queryFilter">The query filter. Nullable.</param>
        /// <param name="recycling"></param>
        /// <returns></returns>
        public static ICursor GetSearchCursor(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            // A null table gives null instead of throwing. With recycling true the cursor reuses
            // one row object, so callers must copy any values they keep before fetching the next
            // row.
            if (table == null)
                return null;

            // http://webhelp.esri.com/arcgisdesktop/9.2/index.cfm?TopicName=QueryFilter
            return table.Search(queryFilter, recycling);
        }

        /// <summary>
        /// Gets the update cursor of gdbTable. The caller must free cursor com reference after usage.
        /// </summary>
        /// <param name="table">The gdbTable, eg. IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <param name="queryFilter">The query filter. Nullable. See ArcGIS help for details.</param>
        /// <param name="recycling">recycling</param>
        /// <returns></returns>
        public static ICursor GetUpdateCursor(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            // Rows from this cursor are written back with UpdateRow or removed with DeleteRow on
            // the same cursor. A null filter covers every row.
            if (table == null)
                return null;

            // http://webhelp.esri.com/arcgisdesktop/9.3/index.cfm?TopicName=Updating_records_with_an_update_cursor
            return table.Update(queryFilter, recycling);
        }

        /// <summary>
        /// Gets the insert cursor of gdbTable. The caller must free cursor com reference after usage.
        /// </summary>
        /// <param name="table">The gdbTable, eg. IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <returns></returns>
        public static ICursor GetInsertCursor(ITable table)
        {
            // Unbuffered by default, so rows are written as each insert call is made.
            return GetInsertCursor(table, false);
        }

        /// <summary>
        /// Gets the insert cursor of gdbTable. The caller must free cursor com reference after usage.
        /// </summary>
        /// <param name="table">The gdbTable, eg. IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <param name="useBuffering">if <b>true</b>, the cursor uses buffering for increase performance. Use the Flush method to save rows in buffer.</param>
        /// <returns></returns>
        public static ICursor GetInsertCursor(ITable table, bool useBuffering)
        {
            if (table == null)
                return null;

            return table.Insert(useBuffering);
        }

        /// <summary>
        /// Gets the row from the table.
        /// </summary>
        /// <param name="table">The gdbTable, eg. IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <param name="oid">The object's id.</param>
        /// <returns></returns>
        public static IRow GetRow(ITable table, int oid)
        {
            // Only a null table is turned into null; the lookup of the id itself is left to the
            // table.
            if (table == null)
                return null;

            return table.GetRow(oid);
        }

        public static IFeatureCursor GetSearchFeatureCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            // Feature-class cursor helpers cast to ITable and reuse the table helpers. A null
            // feature class becomes a null table, so the result is a null feature cursor.
            return (IFeatureCursor)GetSearchCursor(featureClass as ITable, queryFilter, recycling);
        }

        public static IFeatureCursor GetUpdateFeatureCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            return (IFeatureCursor)GetUpdateCursor(featureClass as ITable, queryFilter, recycling);
        }

        public static IFeatureCursor GetInsertFeatureCursor(IFeatureClass featureClass)
        {
            return (IFeatureCursor)GetInsertCursor(featureClass as ITable);
        }

        public static IFeatureCursor GetInsertFeatureCursor(IFeatureClass featureClass, bool useBuffering)
        {
            return (IFeatureCursor)GetInsertCursor(featureClass as ITable, useBuffering);
        }

        public static IFeatureCursor GetUpdateFeatureCursor(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null)
            {
                // The layer must implement IFeatureSelection, or the cast throws. A selection set
                // without ISelectionSet2 arrives as null, and the overload then returns null.
                return GetUpdateFeatureCursor(((IFeatureSelection)featureLayer).SelectionSet as ISelectionSet2, queryFilter, recycling);
            }

            return null;
        }

        public static IFeatureCursor GetUpdateFeatureCursor(ISelectionSet2 selectionSet, IQueryFilter queryFilter, bool recycling)
        {
            // Update cursors come from the selection set itself, so only selected rows that match
            // queryFilter are visited.
            if (selectionSet != null)
            {
                ICursor cursor;
                // selectionSet.Clone() was not used since there was a problem with selectionSet objects after project change
                selectionSet.Update(queryFilter, recycling, out cursor);
                return (IFeatureCursor)cursor;
            }

            return null;
        }

        /// <summary>
        /// Computes the features that match queryFilter but are not in the layer's selection: an id
        /// set of all matching features minus the selection, then an update cursor over that
        /// difference. For example, if the filter matches ids 1 to 5 and the selection holds 2 and
        /// 4, the cursor yields 1, 3 and 5. Invalid layers, or layers without a feature class, give
        /// null.
        /// </summary>
        public static IFeatureCursor GetUpdateFeatureCursorForUnselectedFeature(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null && featureLayer.Valid)
            {
                IFeatureClass fc = featureLayer.FeatureClass;
                if (fc != null)
                {
                    // An id-only selection is enough for the set difference that follows.
                    ISelectionSet notSelectedContainer = fc.Select(queryFilter, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, null);
                    ISelectionSet selectionSet = ((IFeatureSelection)featureLayer).SelectionSet;

                    ISelectionSet result;
                    notSelectedContainer.Combine(selectionSet, esriSetOperation.esriSetDifference, out result);

                    // queryFilter was already applied when the id set was built, so null is passed
                    // to avoid filtering twice.
                    return GetUpdateFeatureCursor(result as ISelectionSet2, null, recycling);
                }
            }

            return null;
        }

        public static IFeatureCursor GetSearchFeatureCursorForSelection(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null)
            {
                // Search cursor over the layer's current selection, narrowed by queryFilter; the
                // layer must implement IFeatureSelection.
                return GetSearchFeatureCursor(((IFeatureSelection)featureLayer).SelectionSet, queryFilter, recycling);
            }

            return null;
        }

        public static IFeatureCursor GetSearchFeatureCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling)
        {
            // A null selection set gives null; otherwise the set's own Search produces the cursor.
            if (selectionSet != null)
            {
                ICursor cursor;
                // selectionSet.Clone() was not used since there was a problem with selectionSet objects after project change
                selectionSet.Search(queryFilter, recycling, out cursor);
                return (IFeatureCursor)cursor;
            }

            return null;
        }

        /// <summary>
        /// Search counterpart of GetUpdateFeatureCursorForUnselectedFeature: matching features
        /// minus the current selection, read without editing.
        /// </summary>
        public static IFeatureCursor GetSearchFeatureCursorForUnselectedFeature(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null && featureLayer.Valid)
            {
                IFeatureClass fc = featureLayer.FeatureClass;
                if (fc != null)
                {
                    ISelectionSet notSelectedContainer = fc.Select(queryFilter, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, null);
                    ISelectionSet selectionSet = ((IFeatureSelection)featureLayer).SelectionSet;

                    ISelectionSet result;
                    notSelectedContainer.Combine(selectionSet, esriSetOperation.esriSetDifference, out result);

                    return GetSearchFeatureCursor(result, null, recycling);
                }
            }

            return null;
        }

        /// <summary>
        /// Fetches a feature by object id through the table lookup; a null feature class gives
        /// null.
        /// </summary>
        public static IFeature GetFeature(IFeatureClass featureClass, int oid)
        {
            return (IFeature)GetRow(featureClass as ITable, oid);
        }

        /// <summary>
        /// Iterator method, so no cursor is opened until enumeration starts. The cursor is disposed
        /// when enumeration ends or when the caller stops early and disposes the enumerator. With
        /// recycling true, each yielded row can be the same reused object.
        /// </summary>
        public static IEnumerable<IRow> GetRows(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            if (table == null)
                yield break;

            using (var cursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, recycling))
            {
                foreach (var row in cursor.Rows)
                {
                    yield return row;
                }
            }
        }

        /// <summary>
        /// Feature counterpart of GetRows, with the same deferred start and disposal of the cursor.
        /// </summary>
        public static IEnumerable<IFeature> GetFeatures(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            if (featureClass == null)
                yield break;

            using (var cursor = SmartRowCursor.MakeSearchCursor(featureClass, queryFilter, recycling))
            {
                foreach (var row in cursor.Features)
                {
                    yield return row;
                }
            }
        }

        public static IRow NextRow(ICursor cursor)
        {
            // A null cursor gives null, which loops over NextRow treat as the end of data.
            return cursor != null ? cursor.NextRow() : null;
        }

        public static IFeature NextFeature(IFeatureCursor featureCursor)
        {
            return (IFeature)NextRow((ICursor)featureCursor);
        }

        #endregion

        #region Table manipulations

        public static void UpdateRow(ICursor cursor, IRow row)
        {
            if (cursor != null && row != null)
            {
                // Writes the changed row back through the update cursor it came from; a null
                // cursor or row does nothing.
                cursor.UpdateRow(row);
            }
        }

        public static void UpdateFeature(IFeatureCursor cursor, IFeature feature)
        {
            // Polygon shapes pass through GeometryUtils.Simplify before the row is written; other
            // geometry types are written as they are. Unlike InsertFeature, a null feature or
            // shape is not checked here and raises an exception.
            if (feature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                GeometryUtils.Simplify(feature.Shape);
            }
            UpdateRow((ICursor)cursor, feature);
        }

        public static void DeleteRow(ICursor cursor, IRow row)
        {
            // DeleteRow removes the row the cursor currently stands on; row is only checked for
            // null and does not choose what is deleted.
            if (cursor != null && row != null)
            {
                cursor.DeleteRow();
            }
        }

        public static void DeleteFeature(IFeatureCursor cursor, IFeature feature)
        {
            DeleteRow((ICursor)cursor, feature);
        }

        /// <summary>
        /// Returns the new object id, or -1 when the cursor or buffer is null. With a buffered
        /// insert cursor, rows can stay in the buffer until the cursor is flushed.
        /// </summary>
        public static int InsertRow(ICursor cursor, IRowBuffer row)
        {
            if (cursor != null && row != null)
            {
                return (int)cursor.InsertRow(row);
            }

            return -1;
        }

        public static int InsertFeature(IFeatureCursor cursor, IFeatureBuffer feature)
        {
            // Simplifies polygon shapes before insert, as UpdateFeature does. A null buffer or
            // shape skips simplification, and InsertRow then returns -1 for a null buffer.
            if (feature != null && feature.Shape != null && feature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                GeometryUtils.Simplify(feature.Shape);
            }

            return InsertRow((ICursor)cursor, feature);
        }

        // http://www.arcgis.com/home/item.html?id=b499afd129984aab8faad566f022aa5f
        public static void ClearTable(ITable table)
        {
            // Deletes every row, because a null filter selects all rows.
            ClearTable(table, null);
        }

        public static void ClearTable(ITable table, IQueryFilter queryFilter)
        {
            // Deletes the matching rows in one table-level call rather than through a cursor; a
            // null table is ignored.
            if (table != null)
            {
                table.DeleteSearchedRows(queryFilter);
            }
        }

        // Duplication ClearTable with IFeatureClass parameter.
        // With this we fix the bug when clearTable(null) invokes 'wrong' ClearTable.
        public static void ClearFeatureClass(IFeatureClass featureClass)
        {
            // Casting to ITable routes the call to the table overload; a null feature class
            // becomes a null table, which ClearTable ignores.
            ClearTable(featureClass as ITable);
        }

        public static void ClearFeatureClass(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            ClearTable(featureClass as ITable, queryFilter);
        }

        public static void FillRowBufferByDefaultValues(IRowBuffer row, ITable table)
        {
            // Writes each editable, non-geometry field's schema default into the buffer by the
            // table's field index, so the buffer must come from the same table. Fields that are
            // not editable, such as the object id, keep their values.
            if (table != null && row != null)
            {
                IFields fields = table.Fields;
                for (int i = 0; i < fields.FieldCount; i++)
                {
                    IField field = fields.Field[i];
                    if (field.Editable && field.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        row.set_Value(i, field.DefaultValue);
                    }
                }
            }
        }

        /// <summary>
        /// A null table gives null. The buffer comes prefilled with field defaults, so fields the
        /// caller never sets are inserted with their defaults.
        /// </summary>
        public static IRowBuffer CreateRowBuffer(ITable table)
        {
            IRowBuffer row = null;
            if (table != null)
            {
                row = table.CreateRowBuffer();
                FillRowBufferByDefaultValues(row, table);
            }

            return row;
        }

        /// <summary>
        /// Feature version of CreateRowBuffer: defaults are filled for attributes, and the shape is
        /// left for the caller to set.
        /// </summary>
        public static IFeatureBuffer CreateFeatureBuffer(IFeatureClass featureClass)
        {
            IFeatureBuffer feature = null;
            if (featureClass != null)
            {
                feature = featureClass.CreateFeatureBuffer();
                FillRowBufferByDefaultValues(feature, (ITable)featureClass);
            }

            return feature;
        }

        public static void CreateRowCopy(IRow originRow, ref IRowBuffer copiedRowBuffer)
        {
            CreateRowCopy(originRow, ref copiedRowBuffer, null);
        }

        /// <summary>
        /// Copies each editable field value from originRow into copiedRowBuffer, creating a buffer
        /// on originRow's table when none is passed. Without a map the indexes are taken as equal,
        /// so the buffer must share the source field order. With a map, a source field whose mapped
        /// index is missing or negative is skipped; for example {2:5, 3:-1} writes field 2 to index
        /// 5 and ignores field 3. Geometry gets no special handling here.
        /// </summary>
        public static void CreateRowCopy(IRow originRow, ref IRowBuffer copiedRowBuffer, IDictionary<int, int> outputIndexByInput)
        {
            if (originRow != null)
            {
                if (copiedRowBuffer == null)
                {
                    // The new buffer is returned through the ref parameter and already holds the
                    // source table's defaults.
                    copiedRowBuffer = CreateRowBuffer(originRow.Table);
                }

                IFields fields = originRow.Fields;
                for (int index = 0, count = fields.FieldCount; index < count; ++index)
                {
                    if (fields.Field[index].Editable)
                    {
                        if (outputIndexByInput != null)
                        {
                            int copiedIndex;
                            if (!outputIndexByInput.TryGetValue(index, out copiedIndex))
                                copiedIndex = -1;

                            if (copiedIndex >= 0)
                            {
                                copiedRowBuffer.set_Value(copiedIndex, originRow.get_Value(index));
                            }
                        }
                        else
                        {
                            copiedRowBuffer.set_Value(index, originRow.get_Value(index));
                        }
                    }
                }
            }
        }

        public static void CreateFeatureCopy(IFeature originFeature, ISpatialReference destinationSpatialRef, ref IFeatureBuffer copiedFeatureBuffer, IDictionary<int, int> outputIndexByInput)
        {
            // Copies with the geometry cloned, and projected to destinationSpatialRef when that is
            // not null.
            CreateFeatureCopy(originFeature, destinationSpatialRef, ref copiedFeatureBuffer, true, outputIndexByInput);
        }

        public static void CreateFeatureCopy(IFeature originFeature, ref IFeatureBuffer copiedFeatureBuffer)
        {
            // Same-schema copy: geometry is cloned without projection, and no field map is used.
            CreateFeatureCopy(originFeature, null, ref copiedFeatureBuffer, null);
        }

        /// <summary>
        /// Copies an editable source feature into a feature buffer. The geometry field is handled
        /// apart from the attributes, and attributes go through outputIndexByInput when it is
        /// given. Each target attribute must also be editable in the buffer. When the buffer is
        /// null, a new one is created on the source feature's class.
        /// </summary>
        public static void CreateFeatureCopy(IFeature originFeature, ISpatialReference destinationSpatialReference, ref IFeatureBuffer copiedFeatureBuffer, bool cloneGeometry,
            IDictionary<int, int> outputIndexByInput)
        {
            if (originFeature == null)
                return;

            if (copiedFeatureBuffer == null)
            {
                // The source table is cast to IFeatureClass, and the new buffer comes prefilled
                // with defaults from CreateFeatureBuffer.
                copiedFeatureBuffer = CreateFeatureBuffer((IFeatureClass)originFeature.Table);
            }

            IFields fields = originFeature.Fields;
            for (int index = 0, count = fields.FieldCount; index < count; ++index)
            {
                IField field = fields.Field[index];
                if (field.Editable)
                {
                    if (field.Type == esriFieldType.esriFieldTypeGeometry)
                    {
                        // When cloneGeometry is false the buffer's shape is not touched, so a
                        // reused buffer keeps whatever shape it already had.
                        if (cloneGeometry)
                        {
                            // ShapeCopy gives a separate geometry, so projecting it leaves the
                            // source feature unchanged.
                            IGeometry geometry = originFeature.ShapeCopy;
                            if (destinationSpatialReference != null)
                            {
                                GeometryUtils.Project(geometry, destinationSpatialReference);
                            }

                            copiedFeatureBuffer.Shape = geometry;
                        }
                    }
                    else if (outputIndexByInput != null)
                    {
                        int copiedIndex;
                        if (!outputIndexByInput.TryGetValue(index, out copiedIndex))
                            copiedIndex = -1;

                        // A missing or negative mapping skips the attribute, and so does a
                        // destination field that is not editable there.
                        if (copiedIndex >= 0 && copiedFeatureBuffer.Fields.Field[copiedIndex].Editable)
                        {
                            copiedFeatureBuffer.set_Value(copiedIndex, originFeature.get_Value(index));
                        }
                    }
                    else
                    {
                        // Without a map, source and buffer are taken to share the same field
                        // order.
                        if (copiedFeatureBuffer.Fields.Field[index].Editable)
                        {
                            copiedFeatureBuffer.set_Value(index, originFeature.get_Value(index));
                        }
                    }
                }

                CommonUtils.ReleaseComObject(field);
            }

            CommonUtils.ReleaseComObject(fields);
        }

        /// <summary>
        /// Returns the dictionary with following pair: key is the source index, value is the destination index
        /// corresponds to the field with the same name in destination feature class. These indexes are kept
        /// even after externalEdit operations, because IFeatureBuffer.Fields hold the same order of fields as in destination feature class.
        /// </summary>
        /// <param name="sourceFeatureClass"></param>
        /// <param name="destinationFeatureClass"></param>
        /// <returns></returns>
        public static IDictionary<int, int> MapFieldsByName(
            IFeatureClass sourceFeatureClass, IFeatureClass destinationFeatureClass)
        {
            // Every source index gets a key. Geometry and object id fields map to -1 so the copy
            // helpers skip them; other fields map to the destination's FindField result, which is
            // -1 when no field of that name exists. For example, source fields OBJECTID, SHAPE and
            // NAME at 0, 1 and 2, with NAME at 4 in the destination, give {0:-1, 1:-1, 2:4}.
            var indexes = new Dictionary<int, int>();

            for (int sourceFieldIndex = 0; sourceFieldIndex < sourceFeatureClass.Fields.FieldCount; sourceFieldIndex++)
            {
                IField field = sourceFeatureClass.Fields.Field[sourceFieldIndex];
                indexes[sourceFieldIndex] = (field.Type == esriFieldType.esriFieldTypeGeometry) ||
                                            (field.Type == esriFieldType.esriFieldTypeOID)
                                                ? -1
                                                : destinationFeatureClass.FindField(field.Name);
            }

            return indexes;
        }

        public static IDictionary<int, int> MapFieldsByName(
            ITable sourceTable, ITable destinationTable)
        {
            // Same mapping for plain tables; the source field set is read once and its count is
            // cached for the loop.
            var indexes = new Dictionary<int, int>();

            IFields fields = sourceTable.Fields;
            for (int sourceFieldIndex = 0, fieldCount = fields.FieldCount; sourceFieldIndex < fieldCount; sourceFieldIndex++)
            {
                IField field = fields.Field[sourceFieldIndex];
                indexes[sourceFieldIndex] = (field.Type == esriFieldType.esriFieldTypeGeometry) ||
                                            (field.Type == esriFieldType.esriFieldTypeOID)
                                                ? -1
                                                : destinationTable.FindField(field.Name);
            }

            return indexes;
        }

        #endregion

        #region Values

        /// <summary>
        /// Gets values of the selected field.
        /// </summary>
        public static IList<T> GetValuesFromTable<T>(this ITable table, IQueryFilter queryFilter, int fieldIndex, bool ignoreNullValue = true)
        {
            // Collects one value per matching row in cursor order, duplicates included. Nulls are
            // skipped when ignoreNullValue is true and become default(T) otherwise. A null table
            // or out-of-range index gives an empty list.
            var values = new List<T>();

            if (table != null)
            {
                IFields fields = table.Fields;
                if (fieldIndex > -1 && fieldIndex < fields.FieldCount)
                {
                    using (var searchCursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, true))
                    {
                        foreach (var row in searchCursor.Rows)
                        {
                            try
                            {
                                var value = row.get_Value(fieldIndex);
                                T castedValue;

                                if (Convert.IsDBNull(value))
                                {
                                    if (ignoreNullValue)
                                        continue;
                                    castedValue = default(T);
                                }
                                else if (value is T)
                                {
                                    // A value already of type T is unboxed directly.
                                    castedValue = (T)value;
                                }
                                else if (value is IConvertible)
                                {
                                    // Other convertible values go through Convert.ChangeType; for
                                    // example, with T as int, a double 3.7 becomes 4. Values that
                                    // are not IConvertible are dropped, and a row whose conversion
                                    // throws is silently skipped.
                                    castedValue = (T)Convert.ChangeType(value, typeof(T));
                                }
                                else
                                {
                                    continue;
                                }

                                values.Add(castedValue);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return values;
        }

        // Calculates unique values for selected field.
        public static IList<T> GetUniqueValues<T>(ITable table, IQueryFilter queryFilter, string fieldName)
        {
            // An unknown name gives -1, which the index overload turns into an empty list.
            int fieldIndex = -1;
            if (table != null)
            {
                fieldIndex = table.FindField(fieldName);
            }

            return GetUniqueValues<T>(table, queryFilter, fieldIndex);
        }

        /// <summary>
        /// Calculates unique values for selected field.
        /// </summary>
        public static IList<T> GetUniqueValues<T>(ITable table, IQueryFilter queryFilter, int fieldIndex)
        {
            // Uses a data statistics object over a search cursor to enumerate the field's distinct
            // values. Nulls are dropped, and other types are converted when they are IConvertible.
            // Any failure, for one value or for the whole pass, is swallowed, so the list holds
            // whatever was gathered. The cursor is released in finally even when statistics fail.
            var values = new List<T>();

            if (table != null)
            {
                IFields fields = table.Fields;
                if (fieldIndex > -1 && fieldIndex < fields.FieldCount)
                {
                    ICursor cursor = null;
                    try
                    {
                        // SampleRate -1 makes the statistics read every row instead of a sample.
                        IDataStatistics dataStat = new DataStatisticsClass {SampleRate = -1, Field = fields.Field[fieldIndex].Name};

                        cursor = GetSearchCursor(table, queryFilter, true);
                        dataStat.Cursor = cursor;

                        IEnumerator enumerator = dataStat.UniqueValues;
                        // Capacity is preset from the unique count so the list does not regrow
                        // while filling.
                        values.Capacity = dataStat.UniqueValueCount;

                        enumerator.Reset();
                        while (enumerator.MoveNext())
                        {
                            try
                            {
                                object value = enumerator.Current;
                                if (!CommonUtils.IsNull(value))
                                {
                                    if (value is T)
                                    {
                                        values.Add((T)value);
                                    }
                                    else if (value is IConvertible)
                                    {
                                        values.Add((T)Convert.ChangeType(value, typeof(T)));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        CommonUtils.ReleaseComObject(cursor);
                    }
                }
            }

            return values;
        }

        #endregion

        #region Row, feature

        public static IRow GetRowByFieldValue(ITable table, int valueIndexField, object value)
        {
            IField jField = table.Fields.Field[valueIndexField];
            // Turns value into a SQL literal that fits the field type; unsupported types or a null
            // value give null, and then no query is run.
            string convertedValue = ConvertValueToQueryStringFormatForField(value, jField.Type);

            if (convertedValue != null)
            {
                // The field name goes into the where clause unquoted; the empty subfield list
                // becomes '*' in CreateQueryFilter.
                IQueryFilter queryFilter = CreateQueryFilter(String.Empty, String.Format("{0}={1}", jField.Name, convertedValue));
                using (var searchCursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, false))
                {
                    // Only the first matching row is returned. The cursor is created without
                    // recycling, so the returned row object stays valid after the cursor is
                    // disposed.
                    if (searchCursor.GetNext())
                    {
                        IRow row = searchCursor.CurrentRow;
                        CommonUtils.ReleaseComObject(queryFilter);
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Formats a value as a where-clause literal. Numeric and object id types use
        /// invariant-culture text, so 2.5 stays 2.5 under any culture. Strings are quoted with
        /// embedded single quotes doubled, so it's becomes 'it''s'. Other field types and null
        /// values give null.
        /// </summary>
        public static string ConvertValueToQueryStringFormatForField(object value, esriFieldType fieldType)
        {
            string convertedValue = null;

            if (value != null)
            {
                switch (fieldType)
                {
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeSmallInteger:
                    case esriFieldType.esriFieldTypeSingle:
                    case esriFieldType.esriFieldTypeDouble:
                    case esriFieldType.esriFieldTypeOID:
                        convertedValue = Convert.ToString(value, CultureInfo.InvariantCulture);
                        break;
                    case esriFieldType.esriFieldTypeString:
                        convertedValue = "'" + value.ToString().Replace("'", "''") + "'";
                        break;
                    case esriFieldType.esriFieldTypeDate:
                        // Dates are wrapped in # delimiters around the value's invariant-culture
                        // text.
                        convertedValue = "#" + Convert.ToString(value, CultureInfo.InvariantCulture) + "#";
                        break;
                }
            }

            return convertedValue;
        }

        public static IFeature GetFeatureByFieldValue(IFeatureClass featureClass, int valueIndexField, object value)
        {
            // Casts the class to ITable and returns the first row whose field matches value, as a
            // feature.
            return (IFeature)GetRowByFieldValue((ITable)featureClass, valueIndexField, value);
        }

        public static IList<int> GetOids(ITable table, IQueryFilter queryFilter)
        {
            List<int> oids = new List<int>();

            // Tables without an object id field, or a null table, give an empty list.
            if (table != null && table.HasOID)
            {
                using (var searchCursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, true))
                {
                    // AddRange reads every row before the cursor is disposed, and only the integer
                    // ids are kept, so a reused row object does no harm.
                    oids.AddRange(searchCursor.Rows.Select(row => row.OID));
                }
            }

            return oids;
        }

        public static IList<int> GetOids(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            return GetOids((ITable)featureClass, queryFilter);
        }

        public static IList<int> GetSelectedOids(this IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            // Selected ids with no extra condition beyond queryFilter.
            return GetSelectedOids(featureLayer, queryFilter, feature => true);
        }

        /// <summary>
        /// Gets list of selected object ids (oid's). If all object must be processed, set queryFilter to null.
        /// </summary>
        /// <param name="featureLayer">The feature layer.</param>
        /// <param name="queryFilter">The query filter.</param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static IList<int> GetSelectedOids(this IFeatureLayer featureLayer, IQueryFilter queryFilter, Predicate<IFeature> selector)
        {
            List<int> oids = new List<int>();

            // A layer without a feature class or without object ids gives an empty list; a null
            // layer throws here.
            if (featureLayer.FeatureClass == null || !featureLayer.FeatureClass.HasOID)
            {
                return oids;
            }

            using (var searchCursor = SmartRowCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.SelectedOnly))
            {
                // The predicate runs on each feature while the cursor is open; ids are taken only
                // from features it accepts.
                oids.AddRange(searchCursor.Features.Where(feature => selector(feature)).Select(feature => feature.OID));
            }

            return oids;
        }

        #endregion

        #region Feature class specified operations

        // Important! Nested edit operation problem!
        public static void UpdateFeatureClassExtent(IFeatureClass featureClass)
        {
            // Runs the extent update inside a SmartWeakExclusiveSchemaLocker scope. Failures are
            // only traced, so callers cannot tell whether the extent changed.
            using ( new SmartWeakExclusiveSchemaLocker(featureClass))
            {
                try
                {
                    ((IFeatureClassManage)featureClass).UpdateExtent();
                }
                catch (Exception exc)     // Cannot resque from exception after featureClass.UpdateExtent();
                {
                    Trace.WriteLine(exc.ToString());
                }
            }
        }

        /// <summary>
        /// Builds a spatial index for features that satisfy the queryFilter.
        /// </summary>
        /// <param name="featureClass">The feature class.</param>
        /// <param name="queryFilter">The query filter. Nullable.</param>
        /// <param name="queryingGeometryFullExtent">Full envellope of cached featurses area. If it's null, it's calculated from features in featureClass.</param>
        /// <returns></returns>
        public static IIndexQuery2 BuildSpatialIndexForFeatures(IFeatureClass featureClass, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            // Builds a feature index over the class, limited to features matching queryFilter when
            // one is given. Exceptions are swallowed, and the index object is returned whether or
            // not indexing succeeded; the result is null for a null class or when index creation
            // itself failed.
            if (featureClass == null)
                return null;

            IFeatureIndex2 featureIndex2 = null;
            IFeatureCursor featureCursor = null;

            try
            {
                featureIndex2 = new FeatureIndexClass();
                featureIndex2.FeatureClass = featureClass;

                // Without a filter no cursor is assigned, and the index is built from the feature
                // class alone.
                if (queryFilter != null)
                {
                    featureCursor = GetSearchFeatureCursor(featureClass, queryFilter, true);
                    featureIndex2.FeatureCursor = featureCursor;
                }

                // Search radius is setup automatically
                if (GeometryUtils.IsNullOrEmpty(queryingGeometryFullExtent))
                {
                    IEnvelope commonExtent = GetCommonEnvelope(featureClass, queryFilter);
                    if (commonExtent != null)
                    {
                        // Expand with asRatio true scales width and height by 1.1 about the
                        // centre; for example, a 100 by 50 extent becomes 110 by 55.
                        commonExtent.Expand(1.1, 1.1, true);
                    }

                    queryingGeometryFullExtent = commonExtent;
                }

                // The extent can still be null here when no matching feature has a shape.
                featureIndex2.Index(new CancelTrackerClass(), queryingGeometryFullExtent);

            }
            catch (Exception)    // Unfortunately, cannot check if the FindSnapElement() method is initialized or not.
            {
            }
            finally
            {
                // The cursor is released even when indexing failed; the index object itself is
                // handed to the caller.
                CommonUtils.ReleaseComObject(featureCursor);
            }

            return featureIndex2 as IIndexQuery2;
        }

        /// <summary>
        /// Builds a spatial index for features that are selected in layer and satisfy the queryFilter.
        /// </summary>
        /// <param name="featureLayer">The feature layer, all features of which are considered.</param>
        /// <param name="queryFilter">The query filter. Nullable.</param>
        /// <param name="queryingGeometryFullExtent">Full envellope of cached featurses area. If it's null, it's calculated from features in featureClass.</param>
        /// <returns></returns>
        public static IIndexQuery2 BuildSpatialIndexForSelectedFeatures(IFeatureLayer featureLayer, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            // Same as BuildSpatialIndexForFeatures, but it always indexes the layer's selected
            // features through a selection cursor and passes no cancel tracker. A null or invalid
            // layer gives null.
            IFeatureIndex2 featureIndex2 = null;

            if (featureLayer != null && featureLayer.Valid)
            {
                IFeatureCursor featureCursor = null;

                try
                {
                    featureIndex2 = new FeatureIndexClass();
                    featureIndex2.FeatureClass = featureLayer.FeatureClass;

                    featureCursor = GetSearchFeatureCursorForSelection(featureLayer, queryFilter, true);
                    featureIndex2.FeatureCursor = featureCursor;

                    // Search radius is setup automatically
                    if (GeometryUtils.IsNullOrEmpty(queryingGeometryFullExtent))
                    {
                        IEnvelope commonExtent = GetCommonEnvelopeForSelectedFeatures(featureLayer, queryFilter);
                        if (commonExtent != null)
                        {
                            commonExtent.Expand(1.1, 1.1, true);
                        }

                        queryingGeometryFullExtent = commonExtent;
                    }

                    featureIndex2.Index(null, queryingGeometryFullExtent);
                }
                catch (Exception)    // Unfortunately, cannot check if the FindSnapElement() method is initialized or not.
                {
                }
                finally
                {
                    CommonUtils.ReleaseComObject(featureCursor);
                }
            }

            return featureIndex2 as IIndexQuery2;
        }

        #endregion

        #region Name delete

        public static string FindFreeRasterGridName(string rasterName, string outputDirectory)
        {
            // Produces a grid name no longer than the limit that no raster in outputDirectory
            // already uses. The base name is truncated first, then suffixes _1, _2 and so on are
            // tried. The base is cut further so that base plus suffix still fits. For example,
            // elevation_model becomes elevation; if that is taken, elevati_1 is tried, then
            // elevati_2, and from _10 onward the base is six characters.
            if (rasterName.Length > MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH)
            {
                rasterName = rasterName.Substring(0, MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH);
            }

            string newRasterName = rasterName;
            int i = 1;
            // Each probe opens the workspace and tries the name; a name counts as free whenever
            // opening returns null.
            while (OpenRasterDataset(outputDirectory, newRasterName) != null)
            {
                // Post-increment, so suffixes start at _1.
                string index = "_" + i++;
                if (rasterName.Length + index.Length > MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH)
                {
                    newRasterName =
                        rasterName.Substring(0, MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH - index.Length) + index;
                }
                else
                {
                    newRasterName = rasterName + index;
                }
            }
            return newRasterName;
        }

        #endregion

        /// <summary>
        /// Opens the raster dataset (raster logical abstraction).
        /// </summary>
        /// <param name="sourceRasterWorkspacePath">The source raster workspace path.</param>
        /// <param name="sourceRasterName">Name of the source raster file (&lt;grid layer&gt;).</param>
        /// <returns></returns>
        public static IRasterDataset OpenRasterDataset(string sourceRasterWorkspacePath, string sourceRasterName)
        {
            // A null workspace, or any error while opening the dataset, gives null, which
            // FindFreeRasterGridName reads as a free name.
            IRasterWorkspace rw = OpenRasterWorkspace(sourceRasterWorkspacePath);
            if (rw == null)
                return null;

            try
            {
                return rw.OpenRasterDataset(sourceRasterName);
            }
            catch
            {
                return null;
            }
        }

        #region Equals

        /// <summary>
        /// Two workspaces match when both are non-null and share path, workspace type and factory
        /// class id; two nulls are not equal. Which Equals overload runs depends on the static
        /// types of the arguments.
        /// </summary>
        public static bool Equals(IWorkspace left, IWorkspace right)
        {
            return left != null && right != null
                && left.PathName == right.PathName
                && left.Type == right.Type
                && left.WorkspaceFactory.GetClassID().Compare(right.WorkspaceFactory.GetClassID());
        }

        /// <summary>
        /// Datasets match on dataset type and exact, case-sensitive name, then on their workspaces;
        /// a workspace passed as a dataset is compared directly as a workspace.
        /// </summary>
        public static bool Equals(IDataset left, IDataset right)
        {
            if (left != null && right != null &&
                left.Type == right.Type && left.Name == right.Name)
            {
                if (left is IWorkspace)
                {
                    return Equals((IWorkspace)left, (IWorkspace)right);
                }

                return Equals(left.Workspace, right.Workspace);
            }

            return false;
        }

        /// <summary>
        /// Feature classes, tables and raster datasets all compare through the dataset overload.
        /// </summary>
        public static bool Equals(IFeatureClass left, IFeatureClass right)
        {
            return Equals((IDataset)left, (IDataset)right);
        }

        public static bool Equals(ITable left, ITable right)
        {
            return Equals((IDataset)left, (IDataset)right);
        }

        public static bool Equals(IRasterDataset left, IRasterDataset right)
        {
            return Equals((IDataset)left, (IDataset)right);
        }

        #endregion

        public static IWorkspaceFactory InitMdbWorkspaceFactory()
        {
            // Returns the Mdb geodatabase factory held by the shared default factory context.
            return DatasetWorkspaceFactoryContext.Default.GetMdbGeodatabaseWorkspaceFactory();
        }

        /// <summary>
        /// Deletes each dataset by name first and then the workspace itself; the workspace must
        /// implement IFeatureWorkspaceManage and IDataset.
        /// </summary>
        public static void DeleteWorkspace(IWorkspace workspace)
        {
            IEnumDatasetName enumDatasetName = workspace.get_DatasetNames(esriDatasetType.esriDTAny);
            IDatasetName jDatasetName;
            while ((jDatasetName = enumDatasetName.Next()) != null)
            {
                ((IFeatureWorkspaceManage)workspace).DeleteByName(jDatasetName);
            }

            ((IDataset)workspace).Delete();
        }

        public static void ClearWorkspace(IWorkspace workspace)
        {
            // Empties every dataset that is a table, feature classes included, while keeping their
            // schemas; datasets that are not tables are left alone.
            IEnumDataset eds = workspace.get_Datasets(esriDatasetType.esriDTAny);

            IDataset nextFeatureClass;
            while ((nextFeatureClass = eds.Next()) != null)
            {
                if (nextFeatureClass is ITable)
                    ClearTable((ITable)nextFeatureClass);
            }
        }

        public static IRasterWorkspace OpenRasterWorkspace(string path)
        {
            // Opens a raster workspace for a directory path using the shared raster factory;
            // errors from OpenFromFile are not caught here.
            IWorkspaceFactory workspaceFactory = DatasetWorkspaceFactoryContext.Default.GetRasterWorkspaceFactory();
            return (IRasterWorkspace)workspaceFactory.OpenFromFile(path, 0);
        }

        /// <summary>
        /// Checks if a dataset exists in the specified workspace.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="datasetName">The name of the dataset.</param>
        /// <returns>
        /// 	<c>true</c> if the specified workspace exists; otherwise, <c>false</c>.
        /// </returns>
        public static bool DatasetExists(IWorkspace workspace, string datasetName)
        {
            // Scans all dataset names for an exact, case-sensitive match and stops at the first
            // one found. A null workspace or name gives false.
            var exists = false;
            if (workspace != null && datasetName != null)
            {
                var workspaceDatasetNames = workspace.get_DatasetNames(esriDatasetType.esriDTAny);
                workspaceDatasetNames.Reset();
                IDatasetName name;
                while (!exists && (name = workspaceDatasetNames.Next()) != null)
                {
                    if (datasetName == name.Name)
                    {
                        exists = true;
                    }
                }

                CommonUtils.ReleaseComObject(workspaceDatasetNames);
            }
            return exists;
        }

        /// <summary>
        /// Gets the workspace by feature class.
        /// </summary>
        /// <param name="featureClass">The feature class.</param>
        /// <returns></returns>
        public static IWorkspace GetWorkspaceByFeatureClass(IFeatureClass featureClass)
        {
            // The class is cast to ITable, and its workspace is read through IDataset; null gives
            // null.
            return GetWorkspaceByTable((ITable)featureClass);
        }

        /// <summary>
        /// Gets the workspace by table.
        /// </summary>
        /// <param name="table">the table, its workspace wasnt to be got.</param>
        /// <returns></returns>
        public static IWorkspace GetWorkspaceByTable(ITable table)
        {
            if (table == null)
                return null;
            return ((IDataset)table).Workspace;
        }

        public static ITable OpenTableFromWorkspace(IWorkspace workspace, string tableName)
        {
            // Never creates anything: returns the table only when a table of that name exists.
            // Null input, a missing name, or any error while checking or opening gives null.
            if (workspace == null || string.IsNullOrEmpty(tableName))
                return null;

            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)workspace;

            try
            {
                if ((workspace as IWorkspace2).NameExists[esriDatasetType.esriDTTable, tableName])
                {
                    return featureWorkspace.OpenTable(tableName);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        public static IFeatureClass OpenFeatureClassFromWorkspace(IWorkspace workspace, string featureClassName)
        {
            // Feature class version of OpenTableFromWorkspace, with the same null results and
            // swallowed errors.
            if (workspace == null || string.IsNullOrEmpty(featureClassName))
                return null;

            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)workspace;

            try
            {
                if ((workspace as IWorkspace2).NameExists[esriDatasetType.esriDTFeatureClass, featureClassName])
                {
                    return featureWorkspace.OpenFeatureClass(featureClassName);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        public static int GetRowCount(ITable table)
        {
            // A null filter counts every row.
            return GetRowCount(table, null);
        }

        /// <summary>
        /// Gets the feature count.
        /// </summary>
        /// <param name="table">The gdbTable, eg. IFeatureClass or ITable obtained e.g. by OpenTableFromWorkspace method.</param>
        /// <param name="queryFilter">The query filter. Nullable.
        /// See http://webhelp.esri.com/arcgisdesktop/9.2/index.cfm?TopicName=QueryFilter for details.</param>
        /// <returns>
        /// Count of features.
        /// </returns>
        public static int GetRowCount(ITable table, IQueryFilter queryFilter)
        {
            // A null table gives 0.
            return table != null ? table.RowCount(queryFilter) : 0;
        }

        public static bool IsEmpty(ITable table)
        {
            // Reads at most one row with only the object id requested, which avoids a full count.
            // A null table throws when OIDFieldName is read.
            var hasValue = false;
            IQueryFilter queryFilter = CreateQueryFilter(table.OIDFieldName, String.Empty);
            using (var searchCursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, true))
            {
                hasValue = searchCursor.GetNext();
            }

            CommonUtils.ReleaseComObject(queryFilter);

            return !hasValue;
        }

        public static bool IsEmpty(IFeatureClass featureClass)
        {
            return IsEmpty(featureClass as ITable);
        }

        public static bool HasRows(ITable table, IQueryFilter queryFilter)
        {
            // True when at least one row matches queryFilter; only the first row is fetched.
            using (var searchCursor = SmartRowCursor.MakeSearchCursor(table, queryFilter, true))
            {
                return searchCursor.GetNext();
            }
        }

        public static bool HasFeatures(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            // Feature class version of HasRows.
            using (var searchCursor = SmartRowCursor.MakeSearchCursor(featureClass, queryFilter, true))
            {
                return searchCursor.GetNext();
            }
        }

        public static int GetFeatureCount(IFeatureClass featureClass)
        {
            // A null filter counts every feature.
            return GetFeatureCount(featureClass, null);
        }

        /// <summary>
        /// Gets the feature count.
        /// </summary>
        /// <param name="featureClass">The feature class.</param>
        /// <param name="queryFilter">The query filter. Nullable.
        /// See http://webhelp.esri.com/arcgisdesktop/9.2/index.cfm?TopicName=QueryFilter for details.</param>
        /// <returns>
        /// Count of features.
        /// </returns>
        public static int GetFeatureCount(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            // A null class gives 0.
            return featureClass != null ? featureClass.FeatureCount(queryFilter) : 0;
        }

        public static void SetDefaultFieldValue(IRow row, int fieldIndex)
        {
            // Resets one field to its default. Rows that support subtypes take the default defined
            // for their subtype code. If the row has no subtypes, or the subtype lookup throws,
            // the schema default of the field is used instead. A null row does nothing.
            if (row != null)
            {
                var table = row.Table;

                // Handle Domain values if exists
                try
                {
                    if (row is IRowSubtypes)
                    {
                        var rowSubtypes = (IRowSubtypes)row;

                        // The default is looked up by field name under the row's current subtype
                        // code; the table must implement ISubtypes.
                        var defaultValue = ((ISubtypes)table).get_DefaultValue(rowSubtypes.SubtypeCode,
                                                                               table.Fields.Field[fieldIndex].Name);

                        row.set_Value(fieldIndex, defaultValue);

                        // Returning here keeps the schema default below from overwriting the
                        // subtype default.
                        return;
                    }
                }
                catch (Exception)
                {
                }

                row.set_Value(fieldIndex, table.Fields.Field[fieldIndex].DefaultValue);
            }
        }

        public static void SetDefaultFieldValue(IFeature feature, int fieldIndex)
        {
            SetDefaultFieldValue((IRow)feature, fieldIndex);
        }

        public static string GetDomainNameByValue(object valueInDomain, IDomain domain)
        {
            // Linear search of a coded-value domain for the description of a stored code. Matching
            // uses object.Equals, so the boxed types must agree; for example, a short 1 does not
            // match an int 1. Non-coded domains and null or DBNull values give null.
            if (valueInDomain != null && !Convert.IsDBNull(valueInDomain) &&
            domain != null && domain is ICodedValueDomain)
            {
                var codedValueDomains = (ICodedValueDomain)domain;

                for (int i = 0; i < codedValueDomains.CodeCount; i++)
                {
                    if (codedValueDomains.Value[i].Equals(valueInDomain))
                    {
                        return codedValueDomains.Name[i];
                    }
                }
            }

            return null;
        }

        public static object GetDomainValueByName(string nameInDomain, IDomain domain)
        {
            // Case-sensitive lookup from description to code.
            return GetDomainValueByName(nameInDomain, domain, false);
        }

        public static object GetDomainValueByName(string nameInDomain, IDomain domain, bool ignoreCase)
        {
            // First matching description wins. With ignoreCase, String.Compare compares
            // case-insensitively under the current culture. Non-coded domains and null names give
            // null.
            if (domain != null && nameInDomain != null &&
                domain is ICodedValueDomain)
            {
                var codedValueDomains = (ICodedValueDomain)domain;

                for (int i = 0; i < codedValueDomains.CodeCount; i++)
                {
                    if (String.Compare(nameInDomain, codedValueDomains.Name[i], ignoreCase) == 0)
                    {
                        return codedValueDomains.Value[i];
                    }
                }
            }

            return null;
        }

        public static IDomain GetDomainByFieldName(ITable table, IRow row, string fieldName)
        {
            // The table must implement ISubtypes and the row IRowSubtypes, or the casts throw. The
            // domain returned is the one set for the field under the row's subtype code.
            if (table != null && row != null && fieldName != null)
            {
                var rowSubtypes = (IRowSubtypes)row;
                return ((ISubtypes)table).get_Domain(rowSubtypes.SubtypeCode, fieldName);
            }

            return null;
        }

        public static IDomain GetDomainByFieldIndex(ITable table, IRow row, int fieldIndex)
        {
            // Resolves the index to a field name and delegates; a negative index gives null.
            if (table != null && fieldIndex >= 0)
            {
                var fieldName = table.Fields.Field[fieldIndex].Name;
                return GetDomainByFieldName(table, row, fieldName);
            }

            return null;
        }

        public static IDomain GetDomainByFieldName(IFeatureClass featureClass, IFeature feature, string fieldName)
        {
            return GetDomainByFieldName((ITable)featureClass, (IRow)feature, fieldName);
        }

        public static IDomain GetDomainByFieldIndex(IFeatureClass featureClass, IFeature feature, int fieldIndex)
        {
            return GetDomainByFieldIndex((ITable)featureClass, (IRow)feature, fieldIndex);
        }

        /// <summary>
        /// Gets Domain Names.
        /// </summary>
        public static IList<string> GetDomainNames(IDomain domain)
        {
            // Names in domain order for coded-value domains; other domain kinds, null and errors
            // give null rather than an empty list.
            try
            {
                var codedValue = domain as ICodedValueDomain;
                if (codedValue != null)
                {
                    var names = new List<string>();
                    for (int i = 0; i < codedValue.CodeCount; i++)
                    {
                        names.Add(codedValue.Name[i]);
                    }

                    return names;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Gets Domain Values.
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static IList<object> GetDomainValues(IDomain domain)
        {
            // Codes in domain order, with the same null results as GetDomainNames.
            try
            {
                var codedValue = domain as ICodedValueDomain;
                if (codedValue != null)
                {
                    var values = new List<object>();
                    for (int i = 0; i < codedValue.CodeCount; i++)
                    {
                        values.Add(codedValue.Value[i]);
                    }

                    return values;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Gets Domain Values and Domain Names together as keys-values pairs.
        /// </summary>
        public static IDictionary<object, string> GetDomainValuesAndNames(IDomain domain)
        {
            // Maps each code to its description. Dictionary.Add throws on a repeated code, and the
            // catch then turns the whole result into null.
            try
            {
                var codedValue = domain as ICodedValueDomain;
                if (codedValue != null)
                {
                    var values = new Dictionary<object, string>();
                    for (int i = 0; i < codedValue.CodeCount; i++)
                    {
                        values.Add(codedValue.Value[i], codedValue.Name[i]);
                    }

                    return values;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// A null or empty field list becomes '*' for all fields, and a null where clause becomes
        /// empty, which matches every row.
        /// </summary>
        public static IQueryFilter CreateQueryFilter(string fields, string query)
        {
            // http://webhelp.esri.com/arcgisdesktop/9.2/index.cfm?TopicName=QueryFilter

            return new QueryFilterClass
            {
                SubFields = (!string.IsNullOrEmpty(fields) ? fields : "*"),
                WhereClause = (query ?? String.Empty)
            };
        }

        public static IQueryFilter CreateQueryFilter()
        {
            // Filter that returns all fields of all rows.
            return CreateQueryFilter(string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns null when there is no geometry. A spatial relation outside the enum is replaced
        /// with esriSpatialRelUndefined. Fields and query are passed through unchanged, unlike in
        /// CreateQueryFilter.
        /// </summary>
        public static ISpatialFilter CreateSpatialFilter(string fields, string query, IGeometry geometry, string geometryFieldName, esriSpatialRelEnum spatialRel)
        {
            // see also SpatialFilter help topic
            if (geometry == null)
                return null;

            return new SpatialFilterClass
            {
                SubFields = fields,
                WhereClause = query,
                Geometry = geometry,
                GeometryField = geometryFieldName,
                SpatialRel = Enum.IsDefined(typeof(esriSpatialRelEnum), spatialRel) ? spatialRel : esriSpatialRelEnum.esriSpatialRelUndefined
            };
        }

        public static ISpatialFilter CreateSpatialFilter(IGeometry geometry, IFeatureClass featureClass)
        {
            // Intersects filter on the class's shape field with empty subfields and where clause.
            return CreateSpatialFilter(String.Empty, String.Empty, geometry,
                featureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
        }

        public static int GetDatasetPrecisionLength(IFeatureClass featureClass)
        {
            // Derives a digit count from the XY units of the class's spatial reference: the
            // integer part of the units is written as text, and its length minus one is returned.
            // For example, units 1000 give "1000", length 4, result 3; units 10000 give 4. Without
            // XY precision the result is 3, and without a spatial reference it is -1.
            ISpatialReference spatialReference = GetSpatialReference(featureClass);
            if (spatialReference != null)
            {
                if (spatialReference.HasXYPrecision())
                {
                    double falseX, falseY, xYUnits;
                    spatialReference.GetFalseOriginAndUnits(out falseX, out falseY, out xYUnits);

                    var sLen = ((int)xYUnits).ToString();
                    return sLen.Length>0 ? sLen.Length - 1 : 0;
                }
                return 3;
            }

            return -1;
        }
        
        public static double GetDatasetPrecision(IFeatureClass featureClass)
        {
            // Delegates to GeometryUtils with the class's spatial reference, which may be null.
            return GeometryUtils.GetSpatialReferencePrecision(GetSpatialReference(featureClass));
        }

        public static string GetSpecialCharacter(IWorkspace workspace, esriSQLSpecialCharacters sqlChar)
        {
            // A null workspace gives an empty string; otherwise the workspace must implement
            // ISQLSyntax and supplies the character, such as a wildcard, for its SQL dialect.
            if (workspace == null)
                return string.Empty;

            return ((ISQLSyntax)workspace).GetSpecialCharacter(sqlChar);
        }

        public static string GetFeatureClassName(IFeatureClass featureClass)
        {
            return GetTableName(featureClass as ITable);
        }

        public static string GetTableName(ITable table)
        {
            // Dataset name of the table, or an empty string for null.
            if (table != null)
            {
                return ((IDataset)table).Name;
            }

            return String.Empty;
        }

        public static object GetRowValue(IRowBuffer rowBuffer, IDatabaseElement element, string internalFieldName)
        {
            // The index comes from element.Fields.FindEsriIndex; the index overload turns an
            // out-of-range result into null.
            return GetRowValue(rowBuffer, element.Fields.FindEsriIndex(internalFieldName));
        }

        public static object GetRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            // DBNull is returned as null. A null buffer or out-of-range index also gives null, so
            // null does not tell missing data apart from a bad index.
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                object value = rowBuffer.get_Value(fieldIndex);
                return Convert.IsDBNull(value) ? null : value;
            }

            return null;
        }

        public static object GetOriginRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            // Value from before the pending edit, read through IRowChanges; buffers without change
            // tracking give null.
            if (rowBuffer != null && rowBuffer is IRowChanges && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                object value = ((IRowChanges)rowBuffer).get_OriginalValue(fieldIndex);
                return Convert.IsDBNull(value) ? null : value;
            }

            return null;
        }

        public static bool GetRowBoolValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            // Flags are stored as numbers, and any non-zero value is true, so both 1 and -1 read
            // as true. Null, DBNull and bad indexes give false. Convert.ToInt16 throws for numbers
            // outside the short range or for non-numeric text.
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                object value = rowBuffer.get_Value(fieldIndex);
                value = Convert.IsDBNull(value) ? null : value;
                if (value != null)
                {
                    return Convert.ToInt16(value) != 0;
                }
            }

            return false;
        }

        public static byte[] GetRowBlobValue(IRowBuffer rowBuffer, int blobFieldIndex)
        {
            // Blob values arrive as memory blob streams; their content is exported as a variant
            // and returned when it is a byte array, otherwise null.
            var memoryBlobStream = GetRowValue(rowBuffer, blobFieldIndex) as IMemoryBlobStream;
            if (memoryBlobStream != null)
            {
                object blob;
                ((IMemoryBlobStreamVariant)memoryBlobStream).ExportToVariant(out blob);
                return blob as byte[];
            }

            return null;
        }

        public static byte[] ConvertBlobValue(IMemoryBlobStream memoryBlobStream)
        {
            // Same export as GetRowBlobValue for a stream already in hand; null gives null.
            if (memoryBlobStream != null)
            {
                object blob;
                ((IMemoryBlobStreamVariant)memoryBlobStream).ExportToVariant(out blob);
                return blob as byte[];
            }

            return null;
        }

        public static string GetRowBlobValueAsString(IRowBuffer rowBuffer, int blobFieldIndex, Encoding encoding)
        {
            // Decodes with the given encoding, or with Encoding.Default when none is given, which
            // matches how SetRowBlobValue encodes strings.
            byte[] bytes = GetRowBlobValue(rowBuffer, blobFieldIndex);
            if (bytes != null)
            {
                return encoding == null ? Encoding.Default.GetString(bytes) : encoding.GetString(bytes);
            }

            return null;
        }

        public static void SetBoolRowValue(IRowBuffer rowBuffer, int fieldIndex, bool value)
        {
            // Stores true as -1 and false as 0, the same convention SetRowValue uses for bool
            // values.
            SetRowValue(rowBuffer, fieldIndex, value ? -1 : 0);
        }

        public static void SetRowValue(IRowBuffer rowBuffer, IDatabaseElement element, string internalFieldName, object value)
        {
            // Resolves internalFieldName to an index through the element's fields and writes
            // through the index overload, which ignores out-of-range results.
            SetRowValue(rowBuffer, element.Fields.FindEsriIndex(internalFieldName), value);
        }

        public static void SetRowValue(IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            // Values are normalised before writing: null becomes DBNull and bool becomes a short
            // -1 or 0. A TimeSpan becomes a DateTime with the same ticks; for example, 90 minutes
            // becomes DateTime.MinValue plus 90 minutes. Writes to a null buffer or out-of-range
            // index are ignored.
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                if (value == null)
                {
                    rowBuffer.set_Value(fieldIndex, Convert.DBNull);
                }
                else if (value is Boolean)
                {
                    rowBuffer.set_Value(fieldIndex, (Int16)(((bool)value) ? -1 : 0));
                }
                else if (value is TimeSpan)
                {
                    rowBuffer.set_Value(fieldIndex, new DateTime(((TimeSpan)value).Ticks));
                }
                else
                {
                    rowBuffer.set_Value(fieldIndex, value);
                }
            }
        }

        public static void SetRowBlobValue(IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            // Wraps the value in a new memory blob stream. Strings are encoded with
            // Encoding.Default, and numbers, bool and char use BitConverter's layout in the
            // machine's byte order. Byte arrays are stored as they are. Any other type still
            // writes a stream, but an empty one. A null value writes DBNull, and if anything
            // throws, the field is set to DBNull instead.
            IMemoryBlobStream memoryBlobStream = null;

            try
            {
                byte[] blob = null;
                if (value != null)
                {
                    memoryBlobStream = new MemoryBlobStreamClass();
                    if (value is String)
                    {
                        blob = Encoding.Default.GetBytes((String)value);
                    }
                    else if (value is Boolean)
                    {
                        blob = BitConverter.GetBytes((Boolean)value);
                    }
                    else if (value is Char)
                    {
                        blob = BitConverter.GetBytes((Char)value);
                    }
                    else if (value is Single)
                    {
                        blob = BitConverter.GetBytes((Single)value);
                    }
                    else if (value is Double)
                    {
                        blob = BitConverter.GetBytes((Double)value);
                    }
                    else if (value is Int32)
                    {
                        blob = BitConverter.GetBytes((Int32)value);
                    }
                    else if (value is Int64)
                    {
                        blob = BitConverter.GetBytes((Int64)value);
                    }
                    else if (value is Int16)
                    {
                        blob = BitConverter.GetBytes((Int16)value);
                    }
                    else if (value is UInt32)
                    {
                        blob = BitConverter.GetBytes((UInt32)value);
                    }
                    else if (value is UInt64)
                    {
                        blob = BitConverter.GetBytes((UInt64)value);
                    }
                    else if (value is UInt16)
                    {
                        blob = BitConverter.GetBytes((UInt16)value);
                    }
                    else if (value is byte[])
                    {
                        blob = (byte[])value;
                    }

                    if (blob != null)
                    {
                        ((IMemoryBlobStreamVariant)memoryBlobStream).ImportFromVariant(blob);
                    }
                }

                SetRowValue(rowBuffer, fieldIndex, memoryBlobStream);
            }
            catch (Exception)
            {
                SetRowValue(rowBuffer, fieldIndex, null);
            }
            finally
            {
                // The local reference to the stream is released whether or not the write
                // succeeded.
                CommonUtils.ReleaseComObject(memoryBlobStream);
            }
        }

        public static void SetRowValues(IRowBuffer rowBuffer, IDictionary<int, object> fieldsData)
        {
            // Writes entries by field index; negative keys are skipped, and the rest go through
            // SetRowValue's range check and normalisation.
            if (rowBuffer != null && fieldsData != null && fieldsData.Count > 0)
            {
                foreach (var pair in fieldsData)
                {
                    if (pair.Key >= 0)
                    {
                        SetRowValue(rowBuffer, pair.Key, pair.Value);
                    }
                }
            }
        }

        public static void SetRowValues(IRowBuffer rowBuffer, IDictionary<string, object> fieldsData)
        {
            // Looks up each name in the buffer's fields; unknown names are skipped silently.
            if (rowBuffer != null && fieldsData != null && fieldsData.Count > 0)
            {
                var fields = rowBuffer.Fields;
                foreach (var pair in fieldsData)
                {
                    int fieldIndex = fields.FindField(pair.Key);
                    if (fieldIndex >= 0)
                    {
                        SetRowValue(rowBuffer, fieldIndex, pair.Value);
                    }
                }
            }
        }

        public static bool ValidateTable(ITable table, IDictionary<string, esriFieldType> requiredFields, out string errorMessage)
        {
            // Checks that each required field exists with exactly the required type, stopping at
            // the first problem with a message formatted from resources. On success errorMessage
            // is null, and an empty requirement set always passes.
            foreach (var pair in requiredFields)
            {
                int fieldIndex = table.Fields.FindField(pair.Key);
                if (fieldIndex == -1)
                {
                    errorMessage = String.Format(MelvoMex.Properties.Resources.TABLE_DOES_NOT_CONTAIN_FIELD_TEMPLATE, pair.Key);
                    return false;
                }

                var field = table.Fields.Field[fieldIndex];
                if (field.Type != pair.Value)
                {
                    errorMessage = String.Format(MelvoMex.Properties.Resources.FIELD_HAS_WRONG_TYPE_TEMPLATE, pair.Key, field.Type, pair.Value);   
                    return false;
                }
            }

            errorMessage = null;
            return true;
        }

        // ATENTION: all rows must be unlocked, to use this method!
        public static void AddIndexToFeatureClass(IFeatureClass featureClass, string indexName, string nameOfField)
        {
            // Throws ArgumentException when the field is missing, before any schema change is
            // made.
            int index = featureClass.FindField(nameOfField);
            if (index == -1)
            {
                throw new ArgumentException("The specified field does not exist in the feature class.");
            }

            IField field = featureClass.Fields.Field[index];

            IFields fields = new FieldsClass();
            IFieldsEdit fieldsEdit = (IFieldsEdit)fields;
            // The index's field set has exactly one slot, which holds the indexed field.
            fieldsEdit.FieldCount_2 = 1;
            fieldsEdit.set_Field(0, field);

            IIndex featureClassIndex = new IndexClass();
            IIndexEdit featureClassIndexEdit = (IIndexEdit)featureClassIndex;
            featureClassIndexEdit.Fields_2 = fields;
            // Builds a non-unique, descending, single-field attribute index under the given name.
            featureClassIndexEdit.IsAscending_2 = false;
            featureClassIndexEdit.IsUnique_2 = false;
            featureClassIndexEdit.Name_2 = indexName;

            ISchemaLock schemaLock = (ISchemaLock)featureClass;
            // AddIndex runs under an exclusive schema lock, and the finally drops back to a shared
            // lock even when locking or AddIndex throws; the original exception still propagates.
            try
            {
                schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
                featureClass.AddIndex(featureClassIndex);
            }
            finally
            {
                schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
            }
        }

        public static bool IsRasterContainsNulls(this IRasterDataset dataset)
        {
            // Scans a full raster created from the dataset.
            return IsRasterContainsNulls(((IRasterDataset2)dataset).CreateFullRaster());
        }

        public static bool IsRasterContainsNulls(this IRasterLayer layer)
        {
            // Scans the raster object the layer exposes.
            return IsRasterContainsNulls(layer.Raster);
        }

        private static bool IsRasterContainsNulls(IRaster raster)
        {
            // Walks the raster block by block with a cursor. For each block it applies Mask with
            // the raster's NoData value, reads band 0, and returns false on the first non-zero
            // value. If every value in every block is zero, it returns true. The unboxing cast
            // requires band 0 values to be 32-bit integers. The cursor is released in finally.
            IRasterCursor rasterCursor = ((IRaster2)raster).CreateCursorEx(null);
            try
            {
                // The do-while handles the current block before advancing, and Next returns false
                // after the last block.
                do
                {
                    IPixelBlock3 pixelBlock = (IPixelBlock3)rasterCursor.PixelBlock;
                    pixelBlock.Mask(((IRasterProps)raster).NoDataValue);
                    Array valuesArray = (Array)pixelBlock.get_PixelData(0);

                    for (int y = 0; y < pixelBlock.Width; y++)
                    {
                        for (int x = 0; x < pixelBlock.Height; x++)
                        {
                            if ((int)valuesArray.GetValue(y, x) != 0)
                            {
                                return false;
                            }
                        }
                    }
                } while (rasterCursor.Next());

                return true;
            }
            finally
            {
                CommonUtils.ReleaseComObject(rasterCursor);
            }
        }

        public static void DeleteFeatureClassInWorkspaceIfExists(IWorkspace workspace, string featureClassName)
        {
            // Opens the class only if it exists, with errors giving null, and deletes it; missing
            // classes are ignored.
            IFeatureClass featureClass = OpenFeatureClassFromWorkspace(workspace, featureClassName);
            if (featureClass != null)
            {
                DeleteFeatureClass(featureClass);
            }
        }

        public static void DeleteFeatureClass(IFeatureClass featureClass)
        {
            // Deletes through IDataset; a null argument or one that is not a dataset is ignored.
            var dataset = featureClass as IDataset;
            if (dataset != null)
            {
                dataset.Delete();
            }
        }

        /// <summary>
        /// Each read of this property calls CreateNewScratchWorkspace again rather than caching a
        /// workspace.
        /// </summary>
        public static IWorkspace GetNewScratchWorkspace
        {
            get
            {
                // http://edndoc.esri.com/arcobjects/9.2/ComponentHelp/esriDataSourcesGDB/IScratchWorkspaceFactory.htm

                return WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory().CreateNewScratchWorkspace();
            }
        }

        public static IWorkspace OpenWorkspaceFromFileGeodatabase(string path)
        {
            IWorkspace workspace = null;

            // http://edndoc.esri.com/arcobjects/9.2/ComponentHelp/esriDataSourcesGDB/FileGDBWorkspaceFactory.htm
            var factory = WorkspaceFactoryContext.Default.GetOrCreateFileGdbWorkspaceFactory();
            // Opens the path only when the factory recognises it as a workspace and it exists as a
            // directory; otherwise null is returned instead of an exception.
            if (factory.IsWorkspace(path) && Directory.Exists(path))
            {
                workspace = factory.OpenFromFile(path, 0);
            }

            return workspace;
        }
    }
}
