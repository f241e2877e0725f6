/*
 * Binds one described field of a database element to its column in the ESRI table. The constructor
 * copies the names and declared type from the field description. Attach runs once the table is
 * open: it resolves the column index, flags the field as OID, shape, length or area by comparing
 * its database name with the table's special names, and refines the type from the real ESRI column
 * type. Until Attach finds a column, EsriIndex stays -1, EsriField and EsriDomain return null, and
 * DefaultValue stays null.
 */
using System;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Structure
{
    internal sealed class ElementField : IElementField
    {
        public ElementField(IFieldDescription fieldDescription, IElementFields fields)
        {
            FieldDescription = fieldDescription;
            // The declared type is the fallback; SetFieldStructureType may replace it once the
            // real column is found.
            FieldType = FieldDescription.FieldType;
            EsriIndex = -1;
            
            InternalName = FieldDescription.InternalName; 
            DatabaseName = FieldDescription.DatabaseName;

            Fields = fields;
            IsMustNotCreate = FieldDescription.MustNotCreate;
            // Ordinal, case-sensitive comparison; ElementFields sets IdFieldName before it creates
            // its fields, so the value is already available here.
            IsIdField = InternalName == fields.IdFieldName;
        }

        public IFieldDescription FieldDescription { get; private set; }

        public void Attach()
        {
            // These names come from the ESRI table and feature class, so the flags can only be set
            // once attached; each comparison is case-sensitive.
            IsOIDField = DatabaseName == Fields.OIDFieldName;
            IsShapeField = DatabaseName == Fields.ShapeFieldName;
            IsLengthField = DatabaseName == Fields.LengthFieldName;
            IsAreaField = DatabaseName == Fields.AreaFieldName;


            ITable esriTable = Fields.Element.EsriTable;
            if (esriTable != null)
            {
                // FindField returns -1 when the table has no such column; the field then keeps its
                // declared type and gets no default value.
                EsriIndex = esriTable.Fields.FindField(DatabaseName);
                if (EsriIndex >= 0)
                {
                    IField esriField = esriTable.Fields.get_Field(EsriIndex);

                    if (esriField != null)
                    {
                        SetupEsriFieldBasedParameters(esriField);
                    }
                }
            }
        }

        private void SetupEsriFieldBasedParameters(IField esriField)
        {
            EsriFieldType = esriField.Type;
            SetFieldStructureType(EsriFieldType, FieldDescription.FieldType);

            IsDomain = esriField.Domain != null;

            // DBNull from the geodatabase becomes null, so callers test one value for "no
            // default".
            DefaultValue = Convert.IsDBNull(esriField.DefaultValue) ? null : esriField.DefaultValue;
        }

        /// <summary>
        /// Maps ESRI column types onto internal types. A small-integer column stays Boolean only
        /// when the description declared Boolean and otherwise becomes Short: declared Boolean on
        /// esriFieldTypeSmallInteger gives Boolean, while declared Long on the same column gives
        /// Short. Single, geometry and any type not listed keep the declared type.
        /// </summary>
        private void SetFieldStructureType(esriFieldType esriFieldType, ElementFieldType declaredInternalType)
        {
            switch (esriFieldType)
            {
                case esriFieldType.esriFieldTypeBlob:
                    FieldType = ElementFieldType.Blob;
                    break;

                case esriFieldType.esriFieldTypeDate:
                    FieldType = ElementFieldType.Date;
                    break;

                case esriFieldType.esriFieldTypeDouble:
                    FieldType = ElementFieldType.Double;
                    break;

                case esriFieldType.esriFieldTypeInteger:
                case esriFieldType.esriFieldTypeOID:
                    FieldType = ElementFieldType.Long;
                    break;

                case esriFieldType.esriFieldTypeSmallInteger:
                    FieldType = declaredInternalType == ElementFieldType.Boolean ? ElementFieldType.Boolean : ElementFieldType.Short;
                    break;

                case esriFieldType.esriFieldTypeString:
                    FieldType = ElementFieldType.String;
                    break;

                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeGeometry:
                    break;
            }
        }

        public IElementFields Fields { get; private set; }

        public string DatabaseName { get; private set; }
        /// <summary>
        /// Table-qualified column name from the workspace's SQL syntax, using the element's
        /// database name as the table; null when the workspace does not implement ISQLSyntax.
        /// </summary>
        public string QualifiedEsriName
        {
            get
            {
                if  (Fields != null && Fields.Element != null)
                {
                    var element = Fields.Element;
                    var sqlSyntax = element.Workspace as ISQLSyntax;
                    if (sqlSyntax != null)
                    {
                        return sqlSyntax.QualifyColumnName(element.DatabaseName, DatabaseName);
                    }
                }
                
                return null;
            }
        }

        public string EsriLayerFieldName
        {
            get
            {
                if (Fields == null)
                {
                    return null;
                }

                // Null when the field is not found on the element's current feature layer; see
                // ElementFields.GetLayerFieldName for how joined layers are handled.
                return Fields.GetLayerFieldName(DatabaseName);
            }
        }

        public int EsriIndex { get; private set; }
        /// <summary>
        /// Read from the table on each access, using the index stored by the last Attach.
        /// </summary>
        public IField EsriField
        {
            get
            {
                ITable esriTable = Fields.Element.EsriTable;
                if (esriTable == null || EsriIndex < 0)
                {
                    return null;
                }

                return esriTable.Fields.get_Field(EsriIndex);
            }
        }
        

        public IDomain EsriDomain
        {
            get
            {
                if (EsriField == null)
                {
                    return null;
                }

                return EsriField.Domain;
            }
        }

        public object DefaultValue { get; private set; }

        public esriFieldType EsriFieldType { get; private set; }
        public string InternalName { get; private set; }
        public ElementFieldType FieldType { get; private set; }
        public bool IsDomain { get; private set; }
        public bool IsIdField { get; private set; }
        public bool IsFaceIDField { get; private set; }
        public bool IsOIDField { get; private set; }
        public bool IsShapeField { get; private set; }
        public bool IsLengthField { get; private set; }
        public bool IsAreaField { get; private set; }
        public bool IsMustNotCreate { get; private set; }
    }
}
