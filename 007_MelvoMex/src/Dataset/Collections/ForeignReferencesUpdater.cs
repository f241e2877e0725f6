/*
 * Rewrites foreign-key values in other tables after keys of one origin element change or are
 * deleted. Callers record old-to-new pairs, where a deleted key maps to null, and then call
 * UpdateReferences. It gathers each relationship where the origin is the primary element and
 * groups the secondary fields by secondary element. It then runs one update cursor per element,
 * converting each non-null key value to T and replacing it when the recorded map holds it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;
using MelvoMex.Dataset.Parameters;

namespace MelvoMex.Dataset.Collections
{
    public sealed class ForeignReferencesUpdater<T>
    {
        public ForeignReferencesUpdater(IDatabaseElement element)
        {
            OriginElement = element;
        }

        /// <summary>
        /// Maps an old key to its replacement, and a null replacement marks a deletion.
        /// Dictionary.Add throws on a repeated old key, so each key can be recorded once per
        /// updater.
        /// </summary>
        private readonly Dictionary<T, object> m_values = new Dictionary<T, object>();

        public IDatabaseElement OriginElement { get; private set; }

        public void AddNewValue(T oldValue, object newValue)
        {
            m_values.Add(oldValue, newValue);
        }

        public void AddDeletedValue(T oldValue)
        {
            m_values.Add(oldValue, null);
        }

        public void UpdateReferences()
        {
            // With nothing recorded, no table is queried.
            if (m_values.Count == 0)
            {
                return;
            }

            var elementsToUpdate = new Dictionary<IDatabaseElement, List<IElementField>>();

            AnalyzeDependencies(elementsToUpdate);
            UpdateDependencies(elementsToUpdate);
        }

        private void UpdateDependencies(Dictionary<IDatabaseElement, List<IElementField>> elementsToUpdate)
        {
            foreach (KeyValuePair<IDatabaseElement, List<IElementField>> pair in elementsToUpdate)
            {
                IDatabaseElement secondaryElement = pair.Key;
                // Starting from the OID field name, the length check puts a comma before every
                // appended field, e.g. OID name O with fields A and B yields "O,A,B".
                StringBuilder fieldsBuilder = new StringBuilder(secondaryElement.Fields.OIDFieldName);
                StringBuilder filterBuilder = new StringBuilder();

                foreach (IElementField field in pair.Value)
                {
                    if (fieldsBuilder.Length > 0)
                    {
                        fieldsBuilder.Append(",");
                    }

                    fieldsBuilder.Append(field.FieldDescription.DatabaseName);

                    if (filterBuilder.Length > 0)
                    {
                        filterBuilder.Append(" OR ");
                    }
                    // Only rows with at least one reference set are fetched, e.g. fields A and B
                    // give "(A IS NOT NULL) OR (B IS NOT NULL)".
                    filterBuilder.AppendFormat("({0} IS NOT NULL)", field.FieldDescription.DatabaseName);
                }

                IQueryFilter filter = GdbUtils.CreateQueryFilter(fieldsBuilder.ToString(), filterBuilder.ToString());

                using (SmartRowCursor cursor = SmartRowCursor.MakeUpdateCursor(secondaryElement.EsriTable, filter))
                {
                    Type targetType = typeof(T);

                    foreach (IRow esriRow in cursor.Rows)
                    {
                        bool needUpdate = false;
                        foreach (IElementField field in pair.Value)
                        {
                            object rowValue = GdbUtils.GetRowValue(esriRow, field.EsriIndex);

                            if (rowValue != null)
                            {
                                try
                                {
                                    // Converts the stored value to the key type, e.g. a stored 7
                                    // with T string becomes "7". Values throwing
                                    // InvalidCastException are left unchanged.
                                    T value = (T)Convert.ChangeType(rowValue, targetType);
                                    object newValue;
                                    if (m_values.TryGetValue(value, out newValue))
                                    {
                                        GdbUtils.SetRowValue(esriRow, field.EsriIndex, newValue);
                                        needUpdate = true;
                                    }
                                }
                                catch (InvalidCastException)
                                {
                                }
                            }
                        }
                        // The row is written back once, after all its fields are checked, and only
                        // when some field changed.
                        if (needUpdate)
                        {
                            cursor.UpdateCurrent();
                        }
                    }
                }

                CommonUtils.ReleaseComObject(filter);
            }
        }

        private void AnalyzeDependencies(Dictionary<IDatabaseElement, List<IElementField>> elementsToUpdate)
        {
            // Only relationships where the origin element is primary are walked, and those without
            // a secondary field are ignored.
            foreach (IElementRelationship relationship in OriginElement.Structure.Relationships.GetForPrimaryElement(OriginElement.InternalName))
            {
                IElementField secondaryField = relationship.SecondaryField;
                if (secondaryField != null)
                {
                    List<IElementField> fields;
                    if (!elementsToUpdate.TryGetValue(relationship.SecondaryElement, out fields))
                    {
                        // Fields of the same secondary element share one entry, so
                        // UpdateDependencies opens one cursor per table.
                        elementsToUpdate[relationship.SecondaryElement] = fields = new List<IElementField>();
                    }
                    fields.Add(secondaryField);
                }
            }
        }
    }
}
