// The ArcObjects stand-in (ESRI.ArcGIS.Geodatabase: plain classes that keep what is set on them). ArcMap and
// its ArcObjects API are a host program that is not rebuilt here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public class FieldClass : IFieldEdit
    {
        public FieldClass()
        {
            IsNullable = true;
            Editable = true;
        }

        public string Name { get; set; }
        public string AliasName { get; set; }
        public esriFieldType Type { get; set; }
        public int Length { get; set; }
        public bool IsNullable { get; set; }
        public bool Editable { get; set; }
        public object DefaultValue { get; set; }
        public IDomain Domain { get; set; }
        public IGeometryDef GeometryDef { get; set; }

        public string Name_2 { set { Name = value; } }
        public string AliasName_2 { set { AliasName = value; } }
        public int Length_2 { set { Length = value; } }
        public bool IsNullable_2 { set { IsNullable = value; } }
        public object DefaultValue_2 { set { DefaultValue = value; } }
        public IGeometryDef GeometryDef_2 { set { GeometryDef = value; } }

        public esriFieldType Type_2
        {
            set
            {
                Type = value;
                // As in a geodatabase, the object id is not edited by hand (the shape is).
                Editable = value != esriFieldType.esriFieldTypeOID;
                if (value == esriFieldType.esriFieldTypeOID) IsNullable = false;
            }
        }

        internal static FieldClass Create(string name, esriFieldType type)
        {
            var field = new FieldClass { Name = name, AliasName = name };
            field.Type_2 = type;
            return field;
        }
    }

    public class FieldsClass : IFieldsEdit
    {
        private readonly List<IField> m_fields = new List<IField>();

        public FieldsClass()
        {
            Field = new IndexedProperty<int, IField>(get_Field, set_Field);
        }

        public int FieldCount { get { return m_fields.Count; } }

        public int FieldCount_2
        {
            set
            {
                while (m_fields.Count < value) m_fields.Add(null);
                if (m_fields.Count > value) m_fields.RemoveRange(value, m_fields.Count - value);
            }
        }

        public IndexedProperty<int, IField> Field { get; private set; }

        public IField get_Field(int index)
        {
            return m_fields[index];
        }

        public void set_Field(int index, IField field)
        {
            m_fields[index] = field;
        }

        public void AddField(IField field)
        {
            m_fields.Add(field);
        }

        public int FindField(string name)
        {
            return m_fields.FindIndex(f => f != null && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class GeometryDefClass : IGeometryDefEdit
    {
        public esriGeometryType GeometryType { get; set; }
        public ISpatialReference SpatialReference { get; set; }
        public esriGeometryType GeometryType_2 { set { GeometryType = value; } }
        public ISpatialReference SpatialReference_2 { set { SpatialReference = value; } }
    }

    public class IndexClass : IIndex, IIndexEdit
    {
        public IFields Fields { get; private set; }
        public bool IsAscending { get; private set; }
        public bool IsUnique { get; private set; }
        public string Name { get; private set; }
        public IFields Fields_2 { set { Fields = value; } }
        public bool IsAscending_2 { set { IsAscending = value; } }
        public bool IsUnique_2 { set { IsUnique = value; } }
        public string Name_2 { set { Name = value; } }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public QueryFilterClass()
        {
            SubFields = "*";
        }

        public string WhereClause { get; set; }

        public string SubFields { get; set; }

        public void AddField(string subField)
        {
            SubFields = string.IsNullOrEmpty(SubFields) || SubFields == "*" ? subField : SubFields + "," + subField;
        }
    }

    public class SpatialFilterClass : ISpatialFilter
    {
        public SpatialFilterClass()
        {
            SubFields = "*";
        }

        public string WhereClause { get; set; }

        public string SubFields { get; set; }

        public IGeometry Geometry { get; set; }

        public string GeometryField { get; set; }

        public esriSpatialRelEnum SpatialRel { get; set; }

        public void AddField(string subField)
        {
            SubFields = string.IsNullOrEmpty(SubFields) || SubFields == "*" ? subField : SubFields + "," + subField;
        }
    }

    /// <summary>The CodedValueDomain coclass: <c>new CodedValueDomain()</c> creates a <see cref="CodedValueDomainClass"/>.</summary>
    [ComImport, Guid("9B925372-108D-54AD-B2C0-402CE15FCDD4"), CoClass(typeof(CodedValueDomainClass))]
    public interface CodedValueDomain : ICodedValueDomain
    {
    }

    /// <summary>A domain of coded values, each a value and its name.</summary>
    [Guid("CCB616D0-8A62-558C-B0B0-8E3FE9D61D1F")]
    public class CodedValueDomainClass : CodedValueDomain, IDomain
    {
        private readonly List<KeyValuePair<object, string>> m_codes = new List<KeyValuePair<object, string>>();

        public CodedValueDomainClass()
        {
            Name = new IndexedProperty<int, string>(i => m_codes[i].Value);
            Value = new IndexedProperty<int, object>(i => m_codes[i].Key);
        }

        string IDomain.Name { get; set; }

        public string Description { get; set; }

        public esriFieldType FieldType { get; set; }

        public int CodeCount { get { return m_codes.Count; } }

        public IndexedProperty<int, string> Name { get; private set; }

        public IndexedProperty<int, object> Value { get; private set; }

        /// <summary>Adds a code; its value takes the domain's field type, as the rows' values of such a field have it.</summary>
        public void AddCode(object value, string name)
        {
            try
            {
                value = Convert.ChangeType(value, Table.ColumnType(FieldType), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                throw new COMException("The value " + value + " does not fit the domain's field type " + FieldType + ".");
            }
            if (m_codes.Exists(c => Equals(c.Key, value)))
            {
                throw new COMException("The coded value already exists in the domain.");
            }
            m_codes.Add(new KeyValuePair<object, string>(value, name));
        }
    }

    public class ObjectClassDescriptionClass : IObjectClassDescription
    {
        public IFields RequiredFields
        {
            get
            {
                var fields = new FieldsClass();
                fields.AddField(FieldClass.Create("OBJECTID", esriFieldType.esriFieldTypeOID));
                return fields;
            }
        }
    }

    public class FeatureClassDescriptionClass : IObjectClassDescription, IFeatureClassDescription
    {
        public IFields RequiredFields
        {
            get
            {
                var fields = new FieldsClass();
                fields.AddField(FieldClass.Create("OBJECTID", esriFieldType.esriFieldTypeOID));
                var shape = FieldClass.Create("SHAPE", esriFieldType.esriFieldTypeGeometry);
                shape.GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolygon };
                fields.AddField(shape);
                return fields;
            }
        }
    }

    public class RasterCatalogClassDescriptionClass : IObjectClassDescription, IFeatureClassDescription, IRasterCatalogClassDescription
    {
        public IFields RequiredFields
        {
            get
            {
                var fields = new FieldsClass();
                fields.AddField(FieldClass.Create("OBJECTID", esriFieldType.esriFieldTypeOID));
                var shape = FieldClass.Create("SHAPE", esriFieldType.esriFieldTypeGeometry);
                shape.GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolygon };
                fields.AddField(shape);
                fields.AddField(FieldClass.Create("RASTER", esriFieldType.esriFieldTypeRaster));
                return fields;
            }
        }
    }

    /// <summary>Checks field names for a workspace. The stand-in's own storage takes any name: nothing to fix.</summary>
    public class FieldCheckerClass : IFieldChecker
    {
        public IWorkspace ValidateWorkspace { get; set; }

        /// <summary>
        /// ArcObjects' checker renames fields whose names the workspace cannot take and lists each
        /// change in the error enumerator; here error is always null and fixedFields is the very
        /// object passed in, so a change to one is a change to the other.
        /// </summary>
        public void Validate(IFields fields, out IEnumFieldError error, out IFields fixedFields)
        {
            error = null;
            fixedFields = fields;
        }
    }

    /// <summary>A raster cell position or size.</summary>
    public class PntClass : IPnt
    {
        public double X { get; set; }
        public double Y { get; set; }

        public void SetCoords(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class RasterDefClass : IRasterDef
    {
        public ISpatialReference SpatialReference { get; set; }
    }

    public class RasterStorageDefClass : IRasterStorageDef
    {
        public IPnt CellSize { get; set; }
        public int TileWidth { get; set; }
        public int TileHeight { get; set; }
    }
}
