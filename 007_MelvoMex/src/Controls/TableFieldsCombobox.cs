/*
 * Lists a table's fields in a drop-down, showing each field's alias and storing the field object
 * as the item value. Assigning Table or Filter rebuilds the list from scratch. SelectedFieldName
 * reads back the real field name of the chosen item.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
    public class TableFieldsCombobox : KeyValueCombobox
    {
        public TableFieldsCombobox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private ITable m_table;

        public ITable Table
        {
            get { return m_table; }
            set
            {
                // Each assignment refills, even when the same table is assigned again.
                m_table = value;
                FillValues();
            }
        }

        private TableFieldTypeFilter m_filter;

        public TableFieldTypeFilter Filter
        {
            get { return m_filter; }
            set
            {
                m_filter = value;
                FillValues();
            }
        }

        /// <summary>
        /// Filter NonSystem hides OID and geometry fields, NonShape hides only geometry,
        /// TextAndNumbers keeps only text and numeric fields, and All keeps every field.
        /// </summary>
        private void FillValues()
        {
            Items.Clear();
            // The list is cleared first, so a null table leaves it empty.
            if (Table == null) return;

            for (int i = 0; i < Table.Fields.FieldCount; i++)
            {
                IField field = Table.Fields.get_Field(i);
                if ((Filter == TableFieldTypeFilter.NonSystem) && ((field.Type == esriFieldType.esriFieldTypeOID) || (field.Type == esriFieldType.esriFieldTypeGeometry)))
                    continue;
                if ((Filter == TableFieldTypeFilter.NonShape) && (field.Type == esriFieldType.esriFieldTypeGeometry))
                    continue;
                // TextAndNumbers keeps exactly string, small integer, integer, single and double
                // fields; dates, GUIDs, blobs, OIDs and geometry are dropped.
                if ((Filter == TableFieldTypeFilter.TextAndNumbers) && (field.Type != esriFieldType.esriFieldTypeString) && (field.Type != esriFieldType.esriFieldTypeSmallInteger)
                    && (field.Type != esriFieldType.esriFieldTypeInteger) && (field.Type != esriFieldType.esriFieldTypeSingle) && (field.Type != esriFieldType.esriFieldTypeDouble))
                    continue;

                // The alias is the display text; the field object is what the selection returns.
                AddNamedItem(field.AliasName, field);
            }
        }

        public string SelectedFieldName
        {
            get
            {
                // Returns the field's Name rather than the alias shown; null when nothing is
                // selected or the value is not an IField.
                IField selectedField = GetSelectedValue() as IField;
                if (selectedField == null)
                    return null;
                return selectedField.Name;
            }
        }
    }
}
