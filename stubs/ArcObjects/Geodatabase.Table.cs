// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: tables, feature classes, raster catalogs). ArcMap and its
// ArcObjects API are a host program that is not rebuilt here. A table keeps its rows in a System.Data.DataTable,
// one column a field: object ids and integers as int, small integers as short, dates as DateTime, BLOBs as byte[],
// shapes as NetTopologySuite geometries, the raster of a catalog row as the name of its file; where clauses are
// evaluated by DataTable.Select (see Geodatabase.Rows.cs). Rows read through a cursor are copies: a change counts
// when it is handed back (UpdateRow, InsertRow).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries.Prepared;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>A table of a workspace.</summary>
    internal class Table : ITable, IObjectClass, IDataset, ISchemaLock, ISubtypes, IObjectClassEvents_Event
    {
        /// <summary>Raised with the row that was inserted, stored or deleted (TableContentCombobox refreshes on them).</summary>
        public event IObjectClassEvents_OnChangeEventHandler OnChange;
        /// <summary>
        /// Keeps each dataset's rows in memory and writes them to disk through TableStorage. Create
        /// picks the class from the dataset type: a plain Table, a FeatureClass once a shape field
        /// is known, or a RasterCatalog, which also adds a raster field where none exists. Inserts
        /// and updates go through Store, which skips the object id and passes every other value
        /// through StoredValue, ToStored and Coerce. FeatureClass overrides ToStored to project
        /// shapes and turn them into NetTopologySuite geometries, and RasterCatalog overrides
        /// StoredValue to copy grid files into its folder. Each change calls MarkDirty, which in a
        /// feature class also drops the cached extent. Save then rewrites the file, unless the
        /// workspace is not on disk or the table has been deleted.
        /// </summary>
        public event IObjectClassEvents_OnCreateEventHandler OnCreate;
        public event IObjectClassEvents_OnDeleteEventHandler OnDelete;

        protected Table(Workspace workspace, string name, esriDatasetType type, FieldsClass fields)
        {
            Workspace = workspace;
            Name = name;
            DatasetType = type;
            Fields = fields;
            Indexes = new List<IndexClass>();
            NextOid = 1;
            OidIndex = Enumerable.Range(0, fields.FieldCount).First(i => fields.get_Field(i).Type == esriFieldType.esriFieldTypeOID);
            Data = new DataTable(name) { CaseSensitive = true, Locale = CultureInfo.InvariantCulture };
            for (int i = 0; i < fields.FieldCount; i++) Data.Columns.Add(fields.get_Field(i).Name, ColumnType(fields.get_Field(i).Type));
            Data.PrimaryKey = new[] { Data.Columns[OidIndex] };
        }

        /// <summary>A new table of the given kind with copies of the fields (an object id field is added where none is).</summary>
        internal static Table Create(Workspace workspace, string name, IFields fields, esriDatasetType type, string shapeFieldName, string rasterFieldName)
        {
            var copy = new FieldsClass();
            for (int i = 0; i < fields.FieldCount; i++) copy.AddField(CopyField(fields.get_Field(i), workspace));
            if (!Enumerable.Range(0, copy.FieldCount).Any(i => copy.get_Field(i).Type == esriFieldType.esriFieldTypeOID))
            {
                copy.AddField(FieldClass.Create("OBJECTID", esriFieldType.esriFieldTypeOID));
            }
            return Create(workspace, name, copy, type, shapeFieldName, rasterFieldName);
        }

        internal static Table Create(Workspace workspace, string name, FieldsClass fields, esriDatasetType type, string shapeFieldName, string rasterFieldName)
        {
            if (type == esriDatasetType.esriDTTable) return new Table(workspace, name, type, fields);
            if (string.IsNullOrEmpty(shapeFieldName))
            {
                var shape = Enumerable.Range(0, fields.FieldCount).Select(fields.get_Field).FirstOrDefault(f => f.Type == esriFieldType.esriFieldTypeGeometry);
                if (shape == null)
                {
                    throw GdbErrors.Error("A feature class needs a geometry field.", GdbErrors.Failed);
                }
                shapeFieldName = shape.Name;
            }
            if (type == esriDatasetType.esriDTRasterCatalog)
            {
                if (string.IsNullOrEmpty(rasterFieldName))
                {
                    var raster = Enumerable.Range(0, fields.FieldCount).Select(fields.get_Field).FirstOrDefault(f => f.Type == esriFieldType.esriFieldTypeRaster);
                    rasterFieldName = raster != null ? raster.Name : "RASTER";
                }
                if (fields.FindField(rasterFieldName) < 0) fields.AddField(FieldClass.Create(rasterFieldName, esriFieldType.esriFieldTypeRaster));
                return new RasterCatalog(workspace, name, fields, shapeFieldName, rasterFieldName);
            }
            return new FeatureClass(workspace, name, type, fields, shapeFieldName);
        }

        internal static FieldClass CopyField(IField field, Workspace workspace)
        {
            var copy = new FieldClass
            {
                Name = field.Name,
                AliasName = string.IsNullOrEmpty(field.AliasName) ? field.Name : field.AliasName,
                Length = field.Length,
                DefaultValue = field.DefaultValue,
                IsNullable = field.IsNullable
            };
            copy.Type_2 = field.Type;
            copy.IsNullable = field.Type != esriFieldType.esriFieldTypeOID && field.IsNullable;
            if (field.Domain != null)
            {
                copy.Domain = (workspace != null ? workspace.get_DomainByName(field.Domain.Name) : null) ?? field.Domain;
            }
            if (field.GeometryDef != null)
            {
                copy.GeometryDef = new GeometryDefClass { GeometryType = field.GeometryDef.GeometryType, SpatialReference = field.GeometryDef.SpatialReference };
            }
            return copy;
        }

        internal static Type ColumnType(esriFieldType type)
        {
            switch (type)
            {
                case esriFieldType.esriFieldTypeOID:
                case esriFieldType.esriFieldTypeInteger: return typeof(int);
                case esriFieldType.esriFieldTypeSmallInteger: return typeof(short);
                case esriFieldType.esriFieldTypeSingle: return typeof(float);
                case esriFieldType.esriFieldTypeDouble: return typeof(double);
                case esriFieldType.esriFieldTypeDate: return typeof(DateTime);
                case esriFieldType.esriFieldTypeBlob: return typeof(byte[]);
                case esriFieldType.esriFieldTypeGeometry: return typeof(object);
                default: return typeof(string);
            }
        }

        internal Workspace Workspace { get; private set; }
        public string Name { get; private set; }
        internal esriDatasetType DatasetType { get; private set; }
        internal DataTable Data { get; private set; }
        internal List<IndexClass> Indexes { get; private set; }
        internal int NextOid { get; set; }
        internal int OidIndex { get; private set; }
        internal bool IsDirty { get; private set; }
        internal bool IsDeleted { get; private set; }
        internal DateTime FileTime { get; set; }

        internal virtual void MarkDirty()
        {
            IsDirty = true;
        }

        // ---- IClass, IObjectClass ----

        public IFields Fields { get; private set; }

        internal FieldsClass FieldList { get { return (FieldsClass)Fields; } }

        public int FindField(string name)
        {
            return Fields.FindField(name);
        }

        public bool HasOID { get { return true; } }

        public string OIDFieldName { get { return Fields.get_Field(OidIndex).Name; } }

        /// <summary>
        /// This is always the table's name here, whereas in ArcObjects an object class can carry an
        /// alias that differs from its name.
        /// </summary>
        public string AliasName { get { return Name; } }

        public void AddField(IField field)
        {
            Workspace.CheckWritable();
            if (FindField(field.Name) >= 0)
            {
                throw GdbErrors.Error("The field " + field.Name + " already exists.", GdbErrors.Failed);
            }
            var copy = CopyField(field, Workspace);
            FieldList.AddField(copy);
            var column = Data.Columns.Add(copy.Name, ColumnType(copy.Type));
            object value = copy.DefaultValue == null || copy.DefaultValue is DBNull ? (object)DBNull.Value : Coerce(FieldList.FieldCount - 1, copy.DefaultValue);
            foreach (DataRow row in Data.Rows)
            {
                if (row.RowState != DataRowState.Deleted) row[column] = value;
            }
            MarkDirty();
            Save();
        }

        /// <summary>Attribute indexes are kept with the table; the stand-in searches without them.</summary>
        public void AddIndex(IIndex index)
        {
            Indexes.Add((IndexClass)index);
            MarkDirty();
            Save();
        }

        // ---- ITable ----

        public IRowBuffer CreateRowBuffer()
        {
            var row = MakeRow(null);
            for (int i = 0; i < Fields.FieldCount; i++)
            {
                var field = Fields.get_Field(i);
                if (field.Type != esriFieldType.esriFieldTypeOID && field.DefaultValue != null && !(field.DefaultValue is DBNull))
                {
                    row.m_values[i] = Coerce(i, field.DefaultValue);
                }
            }
            return row;
        }

        public IRow GetRow(int oid)
        {
            var dataRow = Data.Rows.Find(oid);
            if (dataRow == null)
            {
                throw GdbErrors.Error("A requested row object could not be located: " + oid + " in " + Name + ".", GdbErrors.RowNotFound);
            }
            return MakeRow(dataRow);
        }

        /// <summary>
        /// The recycling argument is ignored here, as it is in Search and Update, whereas
        /// ArcObjects hands out the same row object on each NextRow of a recycling cursor.
        /// </summary>
        public ICursor GetRows(object oids, bool recycling)
        {
            var rows = ((IEnumerable<int>)oids).Select(oid => Data.Rows.Find(oid)).Where(r => r != null).ToList();
            return new Cursor(this, CursorMode.Search, rows);
        }

        public ICursor Search(IQueryFilter queryFilter, bool recycling)
        {
            return new Cursor(this, CursorMode.Search, Select(queryFilter));
        }

        public ICursor Update(IQueryFilter queryFilter, bool recycling)
        {
            Workspace.CheckWritable();
            return new Cursor(this, CursorMode.Update, Select(queryFilter));
        }

        /// <summary>
        /// The useBuffering argument is ignored here, whereas an ArcObjects insert cursor opened
        /// with buffering holds its rows until Flush is called or the cursor is released.
        /// </summary>
        public ICursor Insert(bool useBuffering)
        {
            Workspace.CheckWritable();
            return new Cursor(this, CursorMode.Insert, new List<DataRow>());
        }

        public int RowCount(IQueryFilter queryFilter)
        {
            return Select(queryFilter).Count;
        }

        public void DeleteSearchedRows(IQueryFilter queryFilter)
        {
            Workspace.CheckWritable();
            foreach (var row in Select(queryFilter)) Delete(row);
            Save();
        }

        // ---- rows ----

        /// <summary>The rows that a filter selects (all for none or an empty where clause), in object id order.</summary>
        internal List<DataRow> Select(IQueryFilter filter)
        {
            string where = filter != null ? filter.WhereClause : null;
            IEnumerable<DataRow> rows;
            if (string.IsNullOrWhiteSpace(where))
            {
                rows = Data.Select();
            }
            else
            {
                try
                {
                    rows = Data.Select(WhereClause.Translate(where, Data));
                }
                catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is FormatException || ex is InvalidCastException)
                {
                    throw GdbErrors.Error("An invalid SQL statement was used: " + where + " (" + ex.Message + ")", GdbErrors.InvalidSql);
                }
            }
            var spatialFilter = filter as ISpatialFilter;
            if (spatialFilter != null && spatialFilter.Geometry != null && this is FeatureClass)
            {
                rows = ((FeatureClass)this).Filter(rows, spatialFilter);
            }
            return rows.ToList();
        }

        internal virtual Row MakeRow(DataRow dataRow)
        {
            return new Row(this, dataRow);
        }

        /// <summary>A field value as the table keeps it: converted to the field's type (DBNull for none).</summary>
        internal object Coerce(int index, object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            var field = Fields.get_Field(index);
            try
            {
                switch (field.Type)
                {
                    case esriFieldType.esriFieldTypeOID:
                    case esriFieldType.esriFieldTypeInteger: return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    case esriFieldType.esriFieldTypeSmallInteger: return Convert.ToInt16(value, CultureInfo.InvariantCulture);
                    case esriFieldType.esriFieldTypeSingle: return Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    case esriFieldType.esriFieldTypeDouble: return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    case esriFieldType.esriFieldTypeDate: return value is string ? DateTime.Parse((string)value) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    case esriFieldType.esriFieldTypeBlob:
                        var blob = value as IMemoryBlobStreamVariant;
                        if (blob == null) return (byte[])value;
                        object bytes;
                        blob.ExportToVariant(out bytes);
                        return bytes;
                    case esriFieldType.esriFieldTypeGeometry:
                        if (!(value is IGeometry) && !(value is Nts.Geometry)) throw new InvalidCastException();
                        return value;
                    case esriFieldType.esriFieldTypeRaster:
                        if (!(value is IRasterDataset) && !(value is string)) throw new InvalidCastException();
                        return value;
                    default: return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                throw GdbErrors.Error("The value type is incompatible with the field type of " + field.Name + ".", GdbErrors.Failed);
            }
        }

        /// <summary>A value as a data row keeps it (shapes as NetTopologySuite geometries in the class's spatial reference).</summary>
        internal virtual object ToStored(int index, object value)
        {
            return Coerce(index, value);
        }

        internal object Insert(IRowBuffer buffer)
        {
            var dataRow = Data.NewRow();
            int oid = NextOid++;
            dataRow[OidIndex] = oid;
            Store(dataRow, buffer, oid);
            Data.Rows.Add(dataRow);
            MarkDirty();
            if (OnCreate != null) OnCreate(MakeRow(dataRow));
            return oid;
        }

        internal void Update(IRow row)
        {
            var dataRow = Data.Rows.Find(row.OID);
            if (dataRow == null)
            {
                throw GdbErrors.Error("The row " + row.OID + " of " + Name + " no longer exists.", GdbErrors.RowNotFound);
            }
            Store(dataRow, row, row.OID);
            MarkDirty();
            if (OnChange != null) OnChange(MakeRow(dataRow));
        }

        private void Store(DataRow dataRow, IRowBuffer buffer, int oid)
        {
            var own = buffer as Row;
            for (int i = 0; i < Fields.FieldCount; i++)
            {
                if (i == OidIndex) continue;
                object value = own != null && own.Table == this ? own.m_values[i] : buffer.get_Value(i);
                dataRow[i] = StoredValue(i, value, oid);
            }
        }

        internal virtual object StoredValue(int index, object value, int oid)
        {
            return ToStored(index, value);
        }

        internal virtual void Delete(DataRow dataRow)
        {
            var deleted = OnDelete != null ? MakeRow(dataRow) : null;
            dataRow.Delete();
            MarkDirty();
            if (deleted != null) OnDelete(deleted);
        }

        internal void RejectChanges()
        {
            if (Data.GetChanges() == null) return;
            Data.RejectChanges();
            NextOid = Math.Max(1, Data.Select().Select(r => (int)r[OidIndex]).DefaultIfEmpty(0).Max() + 1);
            MarkDirty();
        }

        internal void Save()
        {
            if (!Workspace.OnDisk || IsDeleted)
            {
                IsDirty = false;
                return;
            }
            try
            {
                TableStorage.Save(this);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw GdbErrors.Error("No write access to " + Name + ": " + ex.Message, GdbErrors.NoWriteAccess);
            }
            IsDirty = false;
        }

        // ---- IDataset ----

        public esriDatasetType Type { get { return DatasetType; } }

        IWorkspace IDataset.Workspace { get { return Workspace; } }

        public IName FullName
        {
            get { return new GdbName(Name, Workspace.Combine(Name), () => Workspace.OpenTable(Name)) { Type = DatasetType }; }
        }

        public virtual void Delete()
        {
            Workspace.CheckWritable();
            IsDeleted = true;
            Workspace.Remove(this);
            if (Workspace.OnDisk)
            {
                string file = TableStorage.FileOf(Workspace, Name);
                if (File.Exists(file)) File.Delete(file);
            }
        }

        // ---- ISchemaLock (one process: nothing to lock) ----

        public void ChangeSchemaLock(esriSchemaLock schemaLock)
        {
        }

        /// <summary>
        /// ChangeSchemaLock above never throws, and this method reports no locks at all, whereas
        /// ArcObjects lists the locks held on the dataset, including the shared lock taken by
        /// opening it.
        /// </summary>
        public void GetCurrentSchemaLocks(out IEnumSchemaLockInfo schemaLockInfo)
        {
            schemaLockInfo = new NoSchemaLocks();
        }

        private sealed class NoSchemaLocks : IEnumSchemaLockInfo
        {
            public ISchemaLockInfo Next()
            {
                return null;
            }
        }

        // ---- ISubtypes (no subtypes: the field's own default and domain) ----

        public object get_DefaultValue(int subtypeCode, string fieldName)
        {
            var field = Fields.get_Field(RequireField(fieldName));
            return field.DefaultValue ?? DBNull.Value;
        }

        public IDomain get_Domain(int subtypeCode, string fieldName)
        {
            return Fields.get_Field(RequireField(fieldName)).Domain;
        }

        private int RequireField(string fieldName)
        {
            int index = FindField(fieldName);
            if (index < 0)
            {
                throw GdbErrors.Error("The field " + fieldName + " is not in " + Name + ".", GdbErrors.Failed);
            }
            return index;
        }
    }

    /// <summary>A feature class: a table with a shape field.</summary>
    internal class FeatureClass : Table, IFeatureClass, IGeoDataset, IFeatureClassManage
    {
        private IEnvelope m_extent;

        internal FeatureClass(Workspace workspace, string name, esriDatasetType type, FieldsClass fields, string shapeFieldName)
            : base(workspace, name, type, fields)
        {
            ShapeIndex = fields.FindField(shapeFieldName);
            var geometryDef = fields.get_Field(ShapeIndex).GeometryDef;
            ShapeType = geometryDef != null ? geometryDef.GeometryType : esriGeometryType.esriGeometryPolygon;
            SpatialReference = geometryDef != null && geometryDef.SpatialReference != null
                ? geometryDef.SpatialReference : new UnknownCoordinateSystemClass();
        }

        internal int ShapeIndex { get; private set; }

        public string ShapeFieldName { get { return Fields.get_Field(ShapeIndex).Name; } }

        public esriGeometryType ShapeType { get; private set; }

        public ISpatialReference SpatialReference { get; internal set; }

        /// <summary>
        /// This is always null here, whereas in a geodatabase ArcObjects returns the area field
        /// that it maintains for a polygon feature class.
        /// </summary>
        public IField AreaField { get { return null; } }

        public IField LengthField { get { return null; } }

        internal override void MarkDirty()
        {
            base.MarkDirty();
            m_extent = null;
        }

        /// <summary>The envelope of all shapes.</summary>
        public IEnvelope Extent
        {
            get
            {
                if (m_extent == null)
                {
                    var envelope = new Nts.Envelope();
                    foreach (var row in Data.Select())
                    {
                        var shape = row[ShapeIndex] as Nts.Geometry;
                        if (shape != null && !shape.IsEmpty) envelope.ExpandToInclude(shape.EnvelopeInternal);
                    }
                    var extent = new EnvelopeClass { SpatialReference = SpatialReference };
                    if (!envelope.IsNull) extent.PutCoords(envelope.MinX, envelope.MinY, envelope.MaxX, envelope.MaxY);
                    m_extent = extent;
                }
                return (IEnvelope)((IClone)m_extent).Clone();
            }
        }

        public void UpdateExtent()
        {
            m_extent = null;
        }

        IFeatureBuffer IFeatureClass.CreateFeatureBuffer()
        {
            return (IFeatureBuffer)CreateRowBuffer();
        }

        public IFeature GetFeature(int id)
        {
            return (IFeature)GetRow(id);
        }

        public int FeatureCount(IQueryFilter queryFilter)
        {
            return RowCount(queryFilter);
        }

        IFeatureCursor IFeatureClass.Search(IQueryFilter filter, bool recycling)
        {
            return (IFeatureCursor)Search(filter, recycling);
        }

        IFeatureCursor IFeatureClass.Insert(bool useBuffering)
        {
            return (IFeatureCursor)Insert(useBuffering);
        }

        /// <summary>
        /// The selType and selectionContainer arguments are ignored here, so the selection is
        /// always built from the selected object ids, whatever kind of selection ArcObjects would
        /// make for selType.
        /// </summary>
        public ISelectionSet Select(IQueryFilter queryFilter, esriSelectionType selType, esriSelectionOption selOption, IWorkspace selectionContainer)
        {
            IEnumerable<int> oids = selOption == esriSelectionOption.esriSelectionOptionEmpty
                ? Enumerable.Empty<int>() : Select(queryFilter).Select(r => (int)r[OidIndex]);
            if (selOption == esriSelectionOption.esriSelectionOptionOnlyOne) oids = oids.Take(1);
            return new SelectionSet(this, oids);
        }

        internal override Row MakeRow(DataRow dataRow)
        {
            return new Feature(this, dataRow);
        }

        /// <summary>Shapes are kept as NetTopologySuite geometries, moved into the class's spatial reference first.</summary>
        internal override object ToStored(int index, object value)
        {
            var geometry = value as IGeometry;
            if (index != ShapeIndex || geometry == null) return base.ToStored(index, value);
            if (SpatialReferences.Transformation(geometry.SpatialReference, SpatialReference) != null)
            {
                geometry = (IGeometry)((IClone)geometry).Clone();
                geometry.Project(SpatialReference);
            }
            return NtsBridge.ToNts(geometry);
        }

        /// <summary>The shape of a stored value as an ArcObjects geometry of the class's type.</summary>
        internal IGeometry ToGeometry(Nts.Geometry geometry)
        {
            return NtsBridge.FromNts(geometry, ShapeType, SpatialReference);
        }

        /// <summary>The rows whose shape stands in the filter's relation to the filter's geometry.</summary>
        internal IEnumerable<DataRow> Filter(IEnumerable<DataRow> rows, ISpatialFilter filter)
        {
            var geometry = filter.Geometry;
            if (SpatialReferences.Transformation(geometry.SpatialReference, SpatialReference) != null)
            {
                geometry = (IGeometry)((IClone)geometry).Clone();
                geometry.Project(SpatialReference);
            }
            var query = NtsBridge.ToNts(geometry);
            var prepared = PreparedGeometryFactory.Prepare(query);
            int index = string.IsNullOrEmpty(filter.GeometryField) ? ShapeIndex : FindField(filter.GeometryField);
            return rows.Where(row =>
            {
                var shape = row[index] as Nts.Geometry;
                if (shape == null || shape.IsEmpty) return false;
                switch (filter.SpatialRel)
                {
                    case esriSpatialRelEnum.esriSpatialRelEnvelopeIntersects:
                    case esriSpatialRelEnum.esriSpatialRelIndexIntersects:
                        return query.EnvelopeInternal.Intersects(shape.EnvelopeInternal);
                    case esriSpatialRelEnum.esriSpatialRelTouches: return prepared.Touches(shape);
                    case esriSpatialRelEnum.esriSpatialRelOverlaps: return prepared.Overlaps(shape);
                    case esriSpatialRelEnum.esriSpatialRelCrosses: return prepared.Crosses(shape);
                    case esriSpatialRelEnum.esriSpatialRelWithin: return prepared.Within(shape);
                    case esriSpatialRelEnum.esriSpatialRelContains: return prepared.Contains(shape);
                    // esriSpatialRelRelation, which ArcObjects evaluates using the filter's
                    // SpatialRelDescription, falls through to plain intersection here, as does any
                    // other relation not listed above.
                    default: return prepared.Intersects(shape);
                }
            });
        }

        IEnvelope IGeoDataset.Extent { get { return Extent; } }
    }

    /// <summary>A raster catalog: a polygon feature class whose rows carry a raster each, kept in &lt;catalog&gt;.rasters/.</summary>
    internal sealed class RasterCatalog : FeatureClass, IRasterCatalog
    {
        internal RasterCatalog(Workspace workspace, string name, FieldsClass fields, string shapeFieldName, string rasterFieldName)
            : base(workspace, name, esriDatasetType.esriDTRasterCatalog, fields, shapeFieldName)
        {
            RasterIndex = fields.FindField(rasterFieldName);
        }

        internal int RasterIndex { get; private set; }

        internal ISpatialReference RasterSpatialReference { get; set; }

        public void AlterRasterSpatialReference(ISpatialReference spatialReference)
        {
            RasterSpatialReference = spatialReference;
            MarkDirty();
            Save();
        }

        internal string RasterFolder
        {
            get { return Path.Combine(Workspace.PathName, Name + ".rasters"); }
        }

        /// <summary>A raster handed to a row is copied into the catalog's folder; its extent becomes the row's footprint.</summary>
        internal override object StoredValue(int index, object value, int oid)
        {
            var raster = value as GridDataset;
            if (index != RasterIndex || raster == null) return base.StoredValue(index, value, oid);
            string relative = Name + ".rasters/" + oid + ".asc";
            string file = Path.Combine(Workspace.PathName, relative);
            if (!string.Equals(Path.GetFullPath(raster.FilePath), Path.GetFullPath(file), StringComparison.Ordinal))
            {
                Directory.CreateDirectory(RasterFolder);
                raster.CopyTo(file);
            }
            return relative;
        }

        internal override void Delete(DataRow dataRow)
        {
            var relative = dataRow[RasterIndex] as string;
            base.Delete(dataRow);
            if (!string.IsNullOrEmpty(relative))
            {
                string file = Path.Combine(Workspace.PathName, relative);
                if (File.Exists(file)) File.Delete(file);
                if (File.Exists(Path.ChangeExtension(file, ".prj"))) File.Delete(Path.ChangeExtension(file, ".prj"));
            }
        }

        public override void Delete()
        {
            base.Delete();
            if (Directory.Exists(RasterFolder)) Directory.Delete(RasterFolder, true);
        }

        internal IRasterDataset OpenRaster(string relative)
        {
            string file = Path.Combine(Workspace.PathName, relative);
            return GridDataset.Load(Workspace, file, Path.GetFileNameWithoutExtension(file));
        }
    }
}
