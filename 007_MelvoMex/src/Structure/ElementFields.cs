/*
 * Holds the fields of one database element and the lookups built over them. The constructor
 * creates an ElementField for each field description, in description order. Attach then attaches
 * each field and only afterwards registers it by internal name and by ESRI column index, so both
 * indexers return null until Attach has run. The special column names (OID, shape, length, area)
 * are read live from the element's ESRI table or feature class. The Qualified and Layer variants
 * turn a database column name into the form that a SQL workspace or a feature layer uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenteLio.MelvoMex;
using MelvoMex.Structure.Description;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;

namespace MelvoMex.Structure
{
    internal sealed class ElementFields : IElementFields
    {
        private readonly FieldsDescription m_fieldsDescription;

        private readonly List<IElementField> m_fields = new List<IElementField>();
        /// <summary>
        /// The name map ignores case of internal names; the index map uses plain integer keys.
        /// </summary>
        private readonly Dictionary<string, IElementField> m_fieldsByName = new Dictionary<string, IElementField>(StringComparer.InvariantCultureIgnoreCase);
        private readonly Dictionary<int, IElementField> m_fieldsByIndex = new Dictionary<int, IElementField>();

        public ElementFields(IDatabaseElement element, FieldsDescription fieldsDescription)
        {
            Element = element;
            m_fieldsDescription = fieldsDescription;

            // Set before the fields are created, because each ElementField constructor compares
            // its internal name with IdFieldName.
            IdFieldName = m_fieldsDescription.IdFieldInternalName;

            foreach (var fieldDescription in m_fieldsDescription.Fields)
            {
                m_fields.Add(new ElementField(fieldDescription, this));
            }
        }

        public void Attach()
        {
            foreach (var field in m_fields)
            {
                field.Attach();

                // Registering after Attach means the index key is the resolved column index, not
                // the initial -1.
                RegisterFieldInRegistries(field);
            }
        }

        /// <summary>
        /// The first field registered under a key wins, and later ones are skipped without error.
        /// Every field with no matching column has EsriIndex -1, so this[-1] returns only the first
        /// of them.
        /// </summary>
        private void RegisterFieldInRegistries(IElementField field)
        {
            if (!m_fieldsByName.ContainsKey(field.InternalName))
                m_fieldsByName.Add(field.InternalName, field);
            if (!m_fieldsByIndex.ContainsKey(field.EsriIndex))
                m_fieldsByIndex.Add(field.EsriIndex, field);
        }

        public IDatabaseElement Element { get; private set; }

        public IElementField this[string internalFieldName]
        {
            get
            {
            	IElementField elementField = null;
                
            	// Null or empty names return null here instead of reaching the dictionary, which
            	// rejects a null key.
            	if (!string.IsNullOrEmpty(internalFieldName))
                {
                    m_fieldsByName.TryGetValue(internalFieldName, out elementField);
                }
            	
            	return elementField;
            }
        }

        public IElementField this[int esriIndex]
        {
            get
            {
            	IElementField elementField;
                m_fieldsByIndex.TryGetValue(esriIndex, out elementField);
            	
            	return elementField;
            }
        }

        public bool IsExist(string internalFieldName)
        {
            return !string.IsNullOrEmpty(internalFieldName) && m_fieldsByName.ContainsKey(internalFieldName);
        }

        public int FindEsriIndex(string internalFieldName)
        {
            // Returns -1 both for an unknown internal name and for a known field whose column was
            // not found.
            return this[internalFieldName]?.EsriIndex ?? -1;
        }

        public string FindEsriName(string internalFieldName)
        {
            return this[internalFieldName]?.DatabaseName;
        }

        public string GetQualifiedEsriName(string internalFieldName)
        {
            return this[internalFieldName]?.QualifiedEsriName;
        }

        public string GetQualifiedEsriName(int esriIndex)
        {
            return this[esriIndex]?.QualifiedEsriName;
        }

        public string FindEsriLayerFieldName(string internalFieldName)
        {
            return this[internalFieldName]?.EsriLayerFieldName;
        }

        public string FindEsriLayerFieldName(int esriIndex)
        {
            return this[esriIndex]?.EsriLayerFieldName;
        }

        public IField FindEsriField(string internalFieldName)
        {
            return this[internalFieldName]?.EsriField;
        }

        public string IdFieldName { get; private set; }
        
        public string OIDFieldName
        {
            get
            {
                var esriTable = Element.EsriTable;
                // Null when the element has no open ESRI table.
                return esriTable?.OIDFieldName;
            }
        }

        public string QualifiedOIDFieldName
        {
            get
            {
                var element = Element;
                if (element != null)
                {
                    var sqlSyntax = element.Workspace as ISQLSyntax;
                    if (sqlSyntax != null)
            	    {
                        var fieldName = OIDFieldName;
                        // Qualifies with the element's database name as the table; null when there
                        // is no table or the workspace has no SQL syntax.
                        return fieldName == null ? null : sqlSyntax.QualifyColumnName(element.DatabaseName, fieldName);
            	    }
                }
                
                return null;
            }
        }

        public string LayerOIDFieldName
        {
            get
            {
                return GetLayerFieldName(OIDFieldName);
            }
        }

        public string ShapeFieldName {
            get
            {
                // Tables without geometry have no shape field, so callers get null rather than an
                // exception.
                if (!Element.IsFeatureClass)
                {
                    return null;
                }

                return Element.EsriFeatureClass.ShapeFieldName;
            }
        }
        public string QualifiedShapeFieldName
        {
            get
            {
                var element = Element;
                if (element != null)
                {
                    var sqlSyntax = element.Workspace as ISQLSyntax;
                    if (sqlSyntax != null)
                    {
                        var fieldName = ShapeFieldName;
                        return fieldName == null ? null : sqlSyntax.QualifyColumnName(element.DatabaseName, fieldName);
                    }
                }

                return null;
            }
        }

        public string LayerShapeFieldName
        {
            get
            {
                return GetLayerFieldName(ShapeFieldName);
            }
        }
  
        public string LengthFieldName
        {
            get
            {
                if (Element.IsFeatureClass)
                {
                    // When the feature class reports no length field, the name is null;
                    // AreaFieldName below follows the same rule.
                    var field = Element.EsriFeatureClass.LengthField;
                    return field == null ? null : field.Name;
                }

                return null;
            }
        }
        public string AreaFieldName
        {
            get
            {
                if (Element.IsFeatureClass)
                {
                    var field = Element.EsriFeatureClass.AreaField;
                    return field == null ? null : field.Name;
                }

                return null;
            }
        }

        public IElementField IdField
        {
            get
            {
                // Null when IdFieldName is null, empty or not registered, since the string indexer
                // guards those cases.
                return this[IdFieldName];
            }
        }

        public IEnumerator<IElementField> GetEnumerator()
        {
            return m_fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_fields.GetEnumerator();
        }

        /// <summary>
        /// Returns the name a field has on the element's feature layer, or null. A joined layer is
        /// detected when its display feature class differs from the layer's own feature class. In
        /// that case the name is qualified with the element's database name and checked against the
        /// display class. For a plain layer, the bare name is checked against the layer's feature
        /// class. Null comes back for an invalid layer, an element that is not a feature layer, a
        /// joined layer in a workspace without SQL syntax, or a name missing from the chosen class.
        /// </summary>
        public string GetLayerFieldName(string fieldName)
        {
            var element = Element;
            if (element != null && fieldName != null && element.IsFeatureLayer)
            {
                IFeatureClass fc = null;
                string fieldNameToCheck = fieldName;
                var featureLayer = element.EsriFeatureLayer;
                if (featureLayer != null)
                {
                    var geoFeatureLayer = featureLayer as IGeoFeatureLayer;
                    // Reference comparison of the two feature class objects.
                    if (geoFeatureLayer != null && featureLayer.FeatureClass != geoFeatureLayer.DisplayFeatureClass)
                    {
                        // joined layer
                        if (geoFeatureLayer.Valid)
                        {
                            var qualifiablfieldName = element.Workspace as ISQLSyntax;
                            if (qualifiablfieldName != null)
                            {
                                fieldNameToCheck = qualifiablfieldName.QualifyColumnName(element.DatabaseName, fieldName);
                                fc = geoFeatureLayer.DisplayFeatureClass;
                            }
                        }
                    }
                    else if (featureLayer.Valid)
                    {
                        fc = featureLayer.FeatureClass;
                    }

                    // FindField returns -1 for a missing column, so only names the layer really
                    // exposes are returned.
                    if (fc != null && fc.Fields.FindField(fieldNameToCheck) > -1)
                    {
                        return fieldNameToCheck;
                    }
                }
            }

            return null;
        }
    }
}
