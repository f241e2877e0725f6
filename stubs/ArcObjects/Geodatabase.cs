// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: interfaces and enums). ArcMap and its ArcObjects API are a
// host program that is not rebuilt here: only the types and members that the project's code uses, under ESRI's
// names. The plain classes are in Geodatabase.Classes.cs and Geodatabase.Data.cs; the data core in Geodatabase.Workspace.cs,
// Geodatabase.Table.cs, Geodatabase.Rows.cs, Geodatabase.Storage.cs and DataSourcesRaster.Grid.cs.
using System.Collections;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>
    /// Declares the Geodatabase enums, with the numeric values that callers store and compare, and
    /// the interfaces for workspaces, datasets, tables, fields, rows, cursors, filters, selections
    /// and rasters. No member here has a body, so all behaviour comes from the classes that
    /// implement these interfaces. The interfaces connect only through their member types. A
    /// workspace yields datasets and tables, and a table or feature class yields cursors through
    /// query filters. A cursor yields rows whose values are read by a field index that FindField
    /// returns.
    /// </summary>
    public enum esriDatasetType
    {
        esriDTAny = 1,
        esriDTContainer = 2,
        esriDTGeo = 3,
        esriDTFeatureDataset = 4,
        esriDTFeatureClass = 5,
        esriDTPlanarGraph = 6,
        esriDTGeometricNetwork = 7,
        esriDTTopology = 8,
        esriDTText = 9,
        esriDTTable = 10,
        esriDTRelationshipClass = 11,
        esriDTRasterDataset = 12,
        esriDTRasterBand = 13,
        esriDTTin = 14,
        esriDTCadDrawing = 15,
        esriDTRasterCatalog = 16
    }

    public enum esriFeatureType
    {
        esriFTSimple = 1,
        esriFTSimpleJunction = 7,
        esriFTSimpleEdge = 8,
        esriFTComplexJunction = 9,
        esriFTComplexEdge = 10,
        esriFTAnnotation = 11,
        esriFTCoverageAnnotation = 12,
        esriFTDimension = 13,
        esriFTRasterCatalogItem = 14
    }

    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0,
        esriFieldTypeInteger = 1,
        esriFieldTypeSingle = 2,
        esriFieldTypeDouble = 3,
        esriFieldTypeString = 4,
        esriFieldTypeDate = 5,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7,
        esriFieldTypeBlob = 8,
        esriFieldTypeRaster = 9,
        esriFieldTypeGUID = 10,
        esriFieldTypeGlobalID = 11,
        esriFieldTypeXML = 12
    }

    public enum esriFieldNameErrorType
    {
        esriNoFieldError = 0,
        esriSQLReservedWord = 1,
        esriDuplicatedFieldName = 2,
        esriInvalidCharacter = 3,
        esriInvalidFieldNameLength = 4
    }

    public enum esriSQLSpecialCharacters
    {
        esriSQL_WildcardManyMatch = 1,
        esriSQL_WildcardSingleMatch = 2,
        esriSQL_DelimitedIdentifierPrefix = 3,
        esriSQL_DelimitedIdentifierSuffix = 4,
        esriSQL_EscapeKeyPrefix = 5,
        esriSQL_EscapeKeySuffix = 6
    }

    public enum esriSchemaLock
    {
        esriSharedSchemaLock = 1,
        esriExclusiveSchemaLock = 2
    }

    public enum esriSelectionOption
    {
        esriSelectionOptionNormal = 1,
        esriSelectionOptionOnlyOne = 2,
        esriSelectionOptionEmpty = 3
    }

    public enum esriSelectionType
    {
        esriSelectionTypeIDSet = 1,
        esriSelectionTypeSnapshot = 2,
        esriSelectionTypeHybrid = 3
    }

    public enum esriSetOperation
    {
        esriSetUnion = 1,
        esriSetIntersection = 2,
        esriSetDifference = 3,
        esriSetSymDifference = 4
    }

    /// <summary>All spatial relations (the code tests values with Enum.IsDefined).</summary>
    public enum esriSpatialRelEnum
    {
        esriSpatialRelUndefined = 0,
        esriSpatialRelIntersects = 1,
        esriSpatialRelEnvelopeIntersects = 2,
        esriSpatialRelIndexIntersects = 3,
        esriSpatialRelTouches = 4,
        esriSpatialRelOverlaps = 5,
        esriSpatialRelCrosses = 6,
        esriSpatialRelWithin = 7,
        esriSpatialRelContains = 8,
        esriSpatialRelRelation = 9
    }

    public enum esriWorkspaceType
    {
        esriFileSystemWorkspace = 0,
        esriLocalDatabaseWorkspace = 1,
        esriRemoteDatabaseWorkspace = 2
    }

    public enum rstPixelType
    {
        PT_U1 = 0,
        PT_U2 = 1,
        PT_U4 = 2,
        PT_UCHAR = 3,
        PT_CHAR = 4,
        PT_USHORT = 5,
        PT_SHORT = 6,
        PT_ULONG = 7,
        PT_LONG = 8,
        PT_FLOAT = 9,
        PT_DOUBLE = 10,
        PT_COMPLEX = 11,
        PT_DCOMPLEX = 12,
        PT_CSHORT = 13,
        PT_CLONG = 14,
        PT_UNKNOWN = 15
    }

    // ---- workspaces ----

    public interface IWorkspace
    {
        string PathName { get; }
        esriWorkspaceType Type { get; }
        IWorkspaceFactory WorkspaceFactory { get; }
        IEnumDatasetName get_DatasetNames(esriDatasetType datasetType);
        IEnumDataset get_Datasets(esriDatasetType datasetType);
    }

    public interface IWorkspace2
    {
        IndexedProperty<esriDatasetType, string, bool> NameExists { get; }
        bool get_NameExists(esriDatasetType datasetType, string name);
    }

    public interface IWorkspaceFactory
    {
        IName Create(string parentDirectory, string name, object connectionProperties, int hWnd);
        UID GetClassID();
        bool IsWorkspace(string fileName);
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IScratchWorkspaceFactory
    {
        IWorkspace CreateNewScratchWorkspace();
        IWorkspace DefaultScratchWorkspace { get; }
    }

    public interface IScratchWorkspaceFactory2 : IScratchWorkspaceFactory
    {
    }

    public interface IFeatureWorkspace
    {
        ITable CreateTable(string name, IFields fields, UID clsid, UID extclsid, string configKeyword);
        IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extclsid, esriFeatureType featureType,
            string shapeFieldName, string configKeyword);
        ITable OpenTable(string name);
        IFeatureClass OpenFeatureClass(string name);
    }

    public interface IFeatureWorkspaceManage
    {
        void DeleteByName(IDatasetName name);
    }

    public interface IWorkspaceDomains
    {
        void AddDomain(IDomain domain);
        IDomain get_DomainByName(string domainName);
    }

    public interface IWorkspaceEdit
    {
        void StartEditing(bool withUndoRedo);
        void StopEditing(bool saveEdits);
        bool IsBeingEdited();
        void StartEditOperation();
        void StopEditOperation();
        void AbortEditOperation();
        void EnableUndoRedo();
    }

    public interface IWorkspaceEdit2 : IWorkspaceEdit
    {
        bool IsInEditOperation { get; }
    }

    public interface ISQLSyntax
    {
        string GetSpecialCharacter(esriSQLSpecialCharacters sqlSC);
        void ParseColumnName(string fullName, out string dbName, out string ownerName, out string tableName, out string columnName);
        string QualifyColumnName(string tableName, string columnName);
    }

    public interface IRasterWorkspaceEx
    {
        IRasterDataset CreateRasterDataset(string name, int numBands, rstPixelType pixelType, IRasterStorageDef storageDef,
            string configKeyword, IRasterDef rasterDef, object geometryDef);
        IRasterDataset OpenRasterDataset(string name);
        void DeleteRasterDataset(string name);
        IRasterCatalog CreateRasterCatalog(string name, IFields fields, string shapeFieldName, string rasterFieldName,
            string configKeyword);
        IRasterCatalog OpenRasterCatalog(string name);
    }

    // ---- datasets ----

    public interface IDataset
    {
        string Name { get; }
        esriDatasetType Type { get; }
        IWorkspace Workspace { get; }
        IName FullName { get; }
        void Delete();
    }

    public interface IDatasetName
    {
        string Name { get; set; }
    }

    public interface IEnumDataset
    {
        IDataset Next();
    }

    public interface IEnumDatasetName
    {
        IDatasetName Next();
        void Reset();
    }

    public interface IGeoDataset
    {
        IEnvelope Extent { get; }
        ISpatialReference SpatialReference { get; }
    }

    public interface ISchemaLock
    {
        void ChangeSchemaLock(esriSchemaLock schemaLock);
        void GetCurrentSchemaLocks(out IEnumSchemaLockInfo schemaLockInfo);
    }

    public interface ISchemaLockInfo
    {
    }

    public interface IEnumSchemaLockInfo
    {
        ISchemaLockInfo Next();
    }

    public interface IClass
    {
        IFields Fields { get; }
        int FindField(string name);
        bool HasOID { get; }
        string OIDFieldName { get; }
        void AddField(IField field);
        void AddIndex(IIndex index);
    }

    public interface ITable : IClass
    {
        IRowBuffer CreateRowBuffer();
        IRow GetRow(int oid);
        ICursor GetRows(object oids, bool recycling);
        ICursor Search(IQueryFilter queryFilter, bool recycling);
        ICursor Update(IQueryFilter queryFilter, bool recycling);
        ICursor Insert(bool useBuffering);
        int RowCount(IQueryFilter queryFilter);
        void DeleteSearchedRows(IQueryFilter queryFilter);
    }

    public interface IObjectClass : IClass
    {
        string AliasName { get; }
    }

    public delegate void IObjectClassEvents_OnChangeEventHandler(IObject obj);

    public delegate void IObjectClassEvents_OnCreateEventHandler(IObject obj);

    public delegate void IObjectClassEvents_OnDeleteEventHandler(IObject obj);

    /// <summary>The events an object class raises when one of its rows is stored, created or deleted.</summary>
    public interface IObjectClassEvents_Event
    {
        event IObjectClassEvents_OnChangeEventHandler OnChange;
        event IObjectClassEvents_OnCreateEventHandler OnCreate;
        event IObjectClassEvents_OnDeleteEventHandler OnDelete;
    }

    public interface IFeatureClass : IObjectClass
    {
        string ShapeFieldName { get; }
        esriGeometryType ShapeType { get; }
        IField AreaField { get; }
        IField LengthField { get; }
        IFeatureBuffer CreateFeatureBuffer();
        IFeature GetFeature(int id);
        int FeatureCount(IQueryFilter queryFilter);
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IFeatureCursor Insert(bool useBuffering);
        ISelectionSet Select(IQueryFilter queryFilter, esriSelectionType selType, esriSelectionOption selOption,
            IWorkspace selectionContainer);
    }

    public interface IFeatureClassManage
    {
        void UpdateExtent();
    }

    public interface ISubtypes
    {
        object get_DefaultValue(int subtypeCode, string fieldName);
        IDomain get_Domain(int subtypeCode, string fieldName);
    }

    public interface IRasterCatalog
    {
        void AlterRasterSpatialReference(ISpatialReference spatialReference);
    }

    public interface IRelationshipClass
    {
    }

    // ---- fields, domains, indexes ----

    public interface IFields
    {
        int FieldCount { get; }
        IndexedProperty<int, IField> Field { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit : IFields
    {
        int FieldCount_2 { set; }
        void AddField(IField field);
        void set_Field(int index, IField field);
    }

    public interface IField
    {
        string Name { get; }
        string AliasName { get; }
        esriFieldType Type { get; }
        int Length { get; }
        bool IsNullable { get; }
        bool Editable { get; }
        object DefaultValue { get; }
        IDomain Domain { get; }
        IGeometryDef GeometryDef { get; }
    }

    public interface IFieldEdit : IField
    {
        /// <summary>
        /// Name, AliasName, Type, Length and Domain are settable here. In ArcObjects, IFieldEdit
        /// keeps these get-only as in IField, and writes go through the _2 setters such as Name_2
        /// and Domain_2. Code that assigns Name directly therefore builds against this stub but not
        /// against ArcObjects.
        /// </summary>
        new string Name { get; set; }
        new string AliasName { get; set; }
        new esriFieldType Type { get; set; }
        new int Length { get; set; }
        new IDomain Domain { get; set; }
        string Name_2 { set; }
        string AliasName_2 { set; }
        esriFieldType Type_2 { set; }
        int Length_2 { set; }
        bool IsNullable_2 { set; }
        object DefaultValue_2 { set; }
        IGeometryDef GeometryDef_2 { set; }
    }

    public interface IFieldChecker
    {
        IWorkspace ValidateWorkspace { get; set; }
        void Validate(IFields fields, out IEnumFieldError error, out IFields fixedFields);
    }

    public interface IFieldError
    {
        esriFieldNameErrorType FieldError { get; }
        int FieldIndex { get; }
    }

    public interface IEnumFieldError
    {
        IFieldError Next();
    }

    public interface IGeometryDef
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; }
    }

    public interface IGeometryDefEdit : IGeometryDef
    {
        /// <summary>
        /// GeometryType and SpatialReference are settable here. In ArcObjects, IGeometryDefEdit
        /// exposes them only for reading, and they are written through GeometryType_2 and
        /// SpatialReference_2. Direct assignment therefore compiles only against this stub.
        /// </summary>
        new esriGeometryType GeometryType { get; set; }
        new ISpatialReference SpatialReference { get; set; }
        esriGeometryType GeometryType_2 { set; }
        ISpatialReference SpatialReference_2 { set; }
    }

    public interface IDomain
    {
        string Name { get; set; }
        string Description { get; set; }
        esriFieldType FieldType { get; set; }
    }

    public interface ICodedValueDomain
    {
        int CodeCount { get; }
        IndexedProperty<int, string> Name { get; }
        IndexedProperty<int, object> Value { get; }
        void AddCode(object value, string name);
    }

    public interface IIndex
    {
    }

    public interface IIndexEdit
    {
        IFields Fields_2 { set; }
        bool IsAscending_2 { set; }
        bool IsUnique_2 { set; }
        string Name_2 { set; }
    }

    public interface IObjectClassDescription
    {
        IFields RequiredFields { get; }
    }

    public interface IFeatureClassDescription
    {
    }

    // ---- rows, cursors, filters, selections ----

    public interface IRowBuffer
    {
        IFields Fields { get; }
        IndexedProperty<int, object> Value { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
    }

    public interface IRow : IRowBuffer
    {
        bool HasOID { get; }
        int OID { get; }
        ITable Table { get; }
    }

    public interface IObject : IRow
    {
    }

    public interface IFeature : IObject
    {
        IGeometry Shape { get; set; }
        IGeometry ShapeCopy { get; }
    }

    public interface IFeatureBuffer : IRowBuffer
    {
        IGeometry Shape { get; set; }
    }

    public interface IRowChanges
    {
        object get_OriginalValue(int index);
    }

    public interface IRowSubtypes
    {
        int SubtypeCode { get; set; }
    }

    public interface ICursor
    {
        int FindField(string name);
        IRow NextRow();
        object InsertRow(IRowBuffer buffer);
        void UpdateRow(IRow row);
        void DeleteRow();
        void Flush();
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        object InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
        string SubFields { get; set; }
        void AddField(string subField);
    }

    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry { get; set; }
        string GeometryField { get; set; }
        esriSpatialRelEnum SpatialRel { get; set; }
    }

    public interface ISelectionSet
    {
        int Count { get; }
        IEnumIDs IDs { get; }
        void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor);
        void Combine(ISelectionSet otherSet, esriSetOperation setOp, out ISelectionSet resultSet);
    }

    public interface ISelectionSet2 : ISelectionSet
    {
        void Update(IQueryFilter queryFilter, bool recycling, out ICursor cursor);
    }

    public interface IEnumIDs
    {
        int Next();
        void Reset();
    }

    public interface IGeoDatabaseBridge2
    {
        void AddList(ISelectionSet selectionSet, ref int[] oidList);
        void RemoveList(ISelectionSet selectionSet, ref int[] oidList);
    }

    public interface ITableSort
    {
        string Fields { get; set; }
        IQueryFilter QueryFilter { get; set; }
        ITable Table { get; set; }
        ITableSortCallBack Compare { get; set; }
        ICursor Rows { get; }
        void set_Ascending(string field, bool value);
        void Sort(ITrackCancel trackCancel);
    }

    public interface ITableSortCallBack
    {
        int Compare(object value1, object value2, int fieldIndex, int fieldSortIndex);
    }

    public interface IDataStatistics
    {
        ICursor Cursor { get; set; }
        string Field { get; set; }
        int SampleRate { get; set; }
        IEnumerator UniqueValues { get; }
        int UniqueValueCount { get; }
    }

    public interface IFeatureIndex2
    {
        IFeatureClass FeatureClass { get; set; }
        IFeatureCursor FeatureCursor { get; set; }
        void Index(ITrackCancel trackCancel, IEnvelope envelope);
    }

    public interface IIndexQuery2
    {
    }

    // ---- rasters ----

    public interface IPnt
    {
        double X { get; set; }
        double Y { get; set; }
        void SetCoords(double x, double y);
    }

    public interface IRasterDataset
    {
    }

    public interface IRasterDataset2 : IRasterDataset
    {
        IRaster CreateFullRaster();
    }

    public interface IRaster
    {
        IPixelBlock CreatePixelBlock(IPnt size);
    }

    public interface IRasterCursor
    {
        bool Next();
        IPixelBlock PixelBlock { get; }
        IPnt TopLeft { get; }
    }

    public interface IPixelBlock
    {
        int Width { get; }
        int Height { get; }
        object get_SafeArray(int plane);
        void set_SafeArray(int plane, object value);
    }

    public interface IRasterCatalogItem
    {
        IRasterDataset RasterDataset { get; set; }
    }

    public interface IRasterDef
    {
        ISpatialReference SpatialReference { get; set; }
    }

    public interface IRasterStorageDef
    {
        IPnt CellSize { get; set; }
        int TileWidth { get; set; }
        int TileHeight { get; set; }
    }

    public interface IRasterCatalogClassDescription
    {
    }
}
