/*
 * Fills a drop-down list with one item per row of a geodatabase table, taking each item's caption
 * and value from chosen field indexes and its OID from the row. FillValues is the single refill
 * path. It rebuilds all items from the table, applying the AND of all filters, an optional sort by
 * column and optional caption de-duplication, then restores the previous selection by OID. Edits
 * reported by the subscribed table events, and most property and filter changes, call it. The
 * selection can be read or set by OID, by caption text or by field value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
    public class TableContentCombobox : SmartCombobox
    {
        #region Ctors

        /// <summary>
        /// Filters is created here because every refill reads it; SortedColumn -1 means no column
        /// sort, so rows keep the order the cursor returns.
        /// </summary>
        public TableContentCombobox()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            SortedColumn = -1;
            Filters = new List<ITableFieldFilter>();
        }

        /// <summary>
        /// Registers the control with the container, so that disposing the container disposes the
        /// control as well.
        /// </summary>
        public TableContentCombobox(IContainer container)
            : this()
        {
            container.Add(this);
        }

        #endregion

        #region fields

        private ITable m_table;
        /// <summary>
        /// Event hook for the current table; it is replaced on each Table assignment and released
        /// in Dispose.
        /// </summary>
        private ISmartObjectClassEvents m_tableEvents;
        /// <summary>
        /// Stays -1 until a table is assigned; while negative, every row item gets OID -1, the same
        /// as the null item.
        /// </summary>
        private int m_oidFieldIndex = -1;
        private int m_captionFieldIndex = -1;
        private int m_valueFieldIndex = -1;
        private bool m_canNull = false;
        private string m_nullValue = NULL_VALUE_TEXT;
        private const string NULL_VALUE_TEXT = "<null>";
        private int m_sortedColumn = -1;

        #endregion

        #region Properties

        /// <summary>
        /// Items added here carry OID -1, so SelectedOID cannot select them, and the next refill
        /// clears them along with all other items.
        /// </summary>
        public void AddOutOfTableValue(string name, object value)
        {
            Items.Add(new ComboBoxObject(-1, name, value));
        }

        /// <summary>
        /// Saves the selection as an OID first and restores it at the end, so a refill keeps the
        /// chosen row if it still passes the filters; otherwise the selection falls back to the
        /// null item or to none. Errors are caught and reported, so EndUpdate still runs.
        /// </summary>
        private void FillValues()
        {
            BeginUpdate();
            try
            {
                int selectedOid = SelectedOID;
                Items.Clear();
                if (m_canNull)
                {
                    // When allowed, the null item is always index 0; the selection setters rely on
                    // that when they fall back to index 0.
                    Items.Add(ComboBoxObject.NullValue);
                }

                if (Table != null)
                {
                    // When UniqueValues is set, this records the caption strings already added;
                    // otherwise it is null and no de-duplication happens.
                    Dictionary<string, object> uniqueIds = ((UniqueValues) ? new Dictionary<string, object>() : null);
                    // Combined where clause of all filters; empty when there are none, which
                    // selects every row.
                    string query = Filters.Aggregate(string.Empty, BuildFilterQuery);
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, query);
                    ICursor presentationCursor = null;
                    // Sorts by column only for an index inside the field count; otherwise the
                    // plain search cursor below is used.
                    if (SortedColumn != -1 && SortedColumn < Table.Fields.FieldCount)
                    {
                        TableSortClass tableSort = new TableSortClass();
                        string sortFieldName = Table.Fields.get_Field(SortedColumn).Name;
                        tableSort.Fields = sortFieldName;
                        tableSort.set_Ascending(sortFieldName, true);
                        // The Comparer property may be null here. The table sort then uses its
                        // own ordering of the field values.
                        if (Comparer != null)
                        {
                            tableSort.Compare = new TableSortCallback(Comparer);
                        }
                        tableSort.QueryFilter = queryFilter;
                        tableSort.Table = Table;
                        tableSort.Sort(null);
                        // Rows is read before the sort object is released, and that cursor then
                        // feeds the loop below.
                        presentationCursor = tableSort.Rows;
                        CommonUtils.ReleaseComObject(tableSort);
                    }

                    // A sorted cursor is wrapped as it is; otherwise a search cursor applies the
                    // filter directly to the table.
                    using (SmartRowCursor cursor = (presentationCursor == null) ?
                                                   SmartRowCursor.MakeSearchCursor(Table, queryFilter, true) :
                                                   SmartRowCursor.MakeSearchCursor(presentationCursor))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string itemName = string.Empty;
                            // Rows get OID -1 when the table has no OID field index.
                            int oid = (m_oidFieldIndex < 0) ? -1 : row.OID;
                            if (m_captionFieldIndex >= 0)
                            {
                                object captionValue = GdbUtils.GetRowValue(row, m_captionFieldIndex);
                                // De-duplication compares captions as strings and keeps the first
                                // row seen; for captions A, B, A, only A and B are added. It
                                // applies only when a caption field is set.
                                if (uniqueIds != null && uniqueIds.ContainsKey(Convert.ToString(captionValue)))
                                {
                                    continue;
                                }
                                if (uniqueIds != null)
                                {
                                    uniqueIds.Add(Convert.ToString(captionValue), null);
                                }
                                // A null caption shows as empty text.
                                itemName = (CommonUtils.IsNull(captionValue)) ? string.Empty : captionValue.ToString();
                            }
                            // Without a value field the item's value stays null, which also keeps
                            // the item out of ValuesAndNames.
                            object itemValue = ((m_valueFieldIndex < 0) ? null : GdbUtils.GetRowValue(row, m_valueFieldIndex));
                            Items.Add(new ComboBoxObject(oid, itemName, itemValue));
                        }
                    }
                    CommonUtils.ReleaseComObject(queryFilter);

                    AutoAdjustSizeToFit();
                }
                // If the old OID is negative or no longer present, the setter selects the null
                // item or nothing.
                SelectedOID = selectedOid;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
            EndUpdate();
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITable Table
        {
            get { return m_table; }
            // Assigning a table, even the same one, drops the old event hook, looks up the OID
            // field, routes change, create and delete events to a refill, and refills at once,
            // with no design-mode check.
            set
            {
                m_table = value;
                if (m_tableEvents != null)
                {
                    ((IDisposable)m_tableEvents).Dispose();
                }
                if (m_table != null)
                {
                    m_oidFieldIndex = m_table.Fields.FindField(m_table.OIDFieldName);
                    m_tableEvents = new SmartObjectClassEvents((IObjectClass)m_table);
                    m_tableEvents.OnChange += OnChange;
                    m_tableEvents.OnCreate += OnChange;
                    m_tableEvents.OnDelete += OnChange;
                }
                FillValues();
            }
        }

        /// <summary>
        /// Every change, create or delete on the table rebuilds the whole list, whichever object
        /// was affected.
        /// </summary>
        private void OnChange(IObject obj)
        {
            FillValues();
        }

        [DefaultValue(-1)]
        public int CaptionFieldIndex
        {
            get { return m_captionFieldIndex; }
            // Refills only on a real change, and only when the control has no Site and is not in
            // design mode; otherwise the new index takes effect at the next refill.
            set
            {
                if (m_captionFieldIndex != value)
                {
                    m_captionFieldIndex = value;
                    if (Site == null && !DesignMode)
                        FillValues();
                }
            }
        }

        [DefaultValue(-1)]
        public int ValueFieldIndex
        {
            get { return m_valueFieldIndex; }
            // Follows the same refill rule as CaptionFieldIndex.
            set
            {
                if (m_valueFieldIndex != value)
                {
                    m_valueFieldIndex = value;
                    if (Site == null && !DesignMode)
                        FillValues();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedOID
        {
            get
            {
                // With no selection this returns -1, the null item's OID, so "nothing selected"
                // and "null item selected" read the same.
                ComboBoxObject selectedObject = SelectedObject;
                return (selectedObject == null) ? ComboBoxObject.NullValue.OID : selectedObject.OID;
            }
            set
            {
                // Any negative OID selects the null item when it is allowed and otherwise clears
                // the selection, so items with OID -1 are never matched.
                if (value < 0)
                {
                    SelectedIndex = (m_canNull) ? 0 : -1;
                    return;
                }
                // The first item with a matching OID wins; an unknown OID gets the same fallback
                // as a negative one.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (((ComboBoxObject)Items[i]).OID == value)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = (m_canNull) ? 0 : -1;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedID
        {
            // Returns the selected caption; with no selection it returns the null item's caption
            // text.
            get
            {
                ComboBoxObject selectedObject = SelectedObject;
                return (selectedObject == null) ? ComboBoxObject.NullValue.ID : selectedObject.ID;
            }
            set
            {
                if (CommonUtils.IsNull(value))
                {
                    SelectedIndex = (m_canNull) ? 0 : -1;
                    return;
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    // Captions are compared ordinally and case-sensitively, and the first match
                    // wins, so when captions repeat, the later rows cannot be selected this way.
                    if (String.Equals(((ComboBoxObject)Items[i]).ID, value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = (m_canNull) ? 0 : -1;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get
            {
                ComboBoxObject selectedObject = SelectedObject;
                // No selection reads as null, which is the null item's value.
                return (selectedObject == null) ? ComboBoxObject.NullValue.Value : selectedObject.Value;
            }
            set
            {
                if (CommonUtils.IsNull(value))
                {
                    SelectedIndex = (m_canNull) ? 0 : -1;
                    return;
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    // object.Equals needs the same boxed type: a field value stored as int 5 does
                    // not match a long 5L.
                    if (object.Equals(((ComboBoxObject)Items[i]).Value, value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = (m_canNull) ? 0 : -1;
            }
        }

        /// <summary>
        /// Sorted and SortedColumn exclude each other: turning base sorting on resets SortedColumn
        /// to -1, and a SortedColumn above -1 turns base sorting off. Neither setter refills the
        /// list.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
         DefaultValue(false)]
        public new bool Sorted
        {
            get
            {
                return base.Sorted;
            }
            set
            {
                base.Sorted = value;
                if (base.Sorted)
                {
                    SortedColumn = -1;
                }
            }
        }

        [RefreshProperties(RefreshProperties.All),
         DefaultValue(-1)]
        public int SortedColumn
        {
            get
            {
                return m_sortedColumn;
            }
            set
            {
                // Out-of-range values are stored as they are; FillValues skips the column sort for
                // them.
                m_sortedColumn = value;
                if (m_sortedColumn > -1)
                {
                    base.Sorted = false;
                }
            }
        }

        /// <summary>
        /// Read only while a column sort runs in FillValues; changing it does not refill the list.
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComparer Comparer { get; set; }

        [DefaultValue(false)]
        public bool CanNullValue
        {
            get { return m_canNull; }
            // Always refills, with no Site or design-mode check; adding or removing the null item
            // shifts every other item's index by one.
            set
            {
                m_canNull = value;
                FillValues();
            }
        }

        [Localizable(true),
         DefaultValue(NULL_VALUE_TEXT)]
        public string NullValue
        {
            get { return m_nullValue; }
            set
            {
                m_nullValue = value;
                FillValues();
            }
        }

        /// <summary>
        /// The new filter is ANDed with the existing ones; the list refills here unless the control
        /// is sited or in design mode.
        /// </summary>
        public void AddSimpleFilter<T>(int fieldIndex, T filterValue) where T : IConvertible
        {
            Filters.Add(new TableFieldSimpleFilter<T> {FieldIndex = fieldIndex, Value = filterValue});
            if (Site == null && !DesignMode)
                FillValues();
        }

        public void AddIsNullOrEqualsFilter<T>(int fieldIndex, T filterValue) where T : IConvertible
        {
            Filters.Add(new TableFieldIsNullOrEqualsFilter<T> { FieldIndex = fieldIndex, Value = filterValue });
            if (Site == null && !DesignMode)
                FillValues();
        }

        /// <summary>
        /// With no filters this adds one and refills; otherwise it replaces Filters[0], whatever
        /// its type, without refilling, so the list keeps its old rows until something else calls
        /// FillValues.
        /// </summary>
        public void SetSimpleFilter<T>(int fieldIndex, T filterValue) where T : IConvertible
        {
            if (Filters.Count == 0)
            {
                AddSimpleFilter(fieldIndex, filterValue);
                return;
            }
            Filters[0] = new TableFieldSimpleFilter<T> { FieldIndex = fieldIndex, Value = filterValue };
        }

        public void AddFilter(ITableFieldFilter filter)
        {
            Filters.Add(filter);
            if (Site == null && !DesignMode)
                FillValues();
        }

        /// <summary>
        /// Filters[0] must be a TableFieldSimpleFilter&lt;T&gt; with this exact T; an empty list
        /// throws ArgumentOutOfRangeException, and any other filter type throws
        /// InvalidCastException.
        /// </summary>
        public void UpdateFirstSimpleFilterValue<T>(T filterValue) where T : IConvertible
        {
            ((TableFieldSimpleFilter<T>) Filters[0]).Value = filterValue;
            if (Site == null && !DesignMode)
                FillValues();
        }

        public void AddListFilter<T>(int fieldIndex, IList<T> filterValues) where T : IConvertible
        {
            Filters.Add(new TableFieldListFilter<T> {FieldIndex = fieldIndex, Values = filterValues});
            if (Site == null && !DesignMode)
                FillValues();
        }

        /// <summary>
        /// After clearing, the where clause is empty, so the next refill loads every row.
        /// </summary>
        public void ClearFilters()
        {
            Filters.Clear();
            if (Site == null && !DesignMode)
                FillValues();
        }

        private IList<ITableFieldFilter> Filters { get; set; }

        public object FilteringFieldValue
        {
            get
            {
                // Returns the value of the first filter that is a simple filter, skipping any
                // other filters before it; null when there is none.
                if (Filters.Count == 0)
                {
                    return null;
                }

                var filter = (ITableFieldSimpleFilter)Filters.FirstOrDefault(f => f is ITableFieldSimpleFilter);
                return (filter == null) ? null : filter.Value;
            }
        }

        public Nullable<T> GetNullableFilteringValue<T>() where T:struct,IConvertible
        {
            if (Filters.Count == 0)
            {
                return null;
            }

            // Matches only filters built with this exact T, so asking for long does not find a
            // filter typed as int.
            ITableFieldSimpleFilter<T> filter = (ITableFieldSimpleFilter<T>)Filters.FirstOrDefault(f => f is ITableFieldSimpleFilter<T>);
            return (filter == null) ? (Nullable<T>)null : filter.Value;
        }

        public T GetFilteringValue<T>() where T:class,IConvertible
        {
            if (Filters.Count == 0)
            {
                return null;
            }

            // Counterpart for class types such as string; null when no filter of that T exists.
            ITableFieldSimpleFilter<T> filter = (ITableFieldSimpleFilter<T>)Filters.FirstOrDefault(f => f is ITableFieldSimpleFilter<T>);
            return (filter == null) ? null : filter.Value;
        }

        /// <summary>
        /// Read only during a refill; setting it does not rebuild the list.
        /// </summary>
        public bool UniqueValues { get; set; }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDictionary<object, string> ValuesAndNames
        {
            get
            {
                // Skips items with a null value, including the null item; two items with equal
                // values make ToDictionary throw ArgumentException.
                return Items.Cast<ComboBoxObject>().Where(item => item.Value != null).ToDictionary(item => item.Value, item => item.ID);
            }
        }

        public object GetItemValue(int index)
        {
            if (index < 0 || index >= Items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return ((ComboBoxObject)Items[index]).Value;
        }

        #endregion

        #region Private Members

        private ComboBoxObject SelectedObject
        {
            get
            {
                // No selection gives null, which the Selected getters map to the null item's
                // values.
                return (ComboBoxObject)SelectedItem;
            }
        }

        #endregion

        #region Type ComboBoxObject

        /// <summary>
        /// Item record: ID is the display text that ToString returns for the list to show, OID
        /// links back to the row, and Value holds the value field's content.
        /// </summary>
        private sealed class ComboBoxObject
        {
            /// <summary>
            /// A single static instance with OID -1 and a null value serves as the null item for
            /// every combobox of this type.
            /// </summary>
            public static readonly ComboBoxObject NullValue = new ComboBoxObject(-1, NULL_VALUE_TEXT, null);

            public ComboBoxObject(int oid, string id, object value)
            {
                OID = oid;
                ID = id;
                Value = value;
            }

            public int OID { get; private set; }
            public string ID { get; private set; }
            public object Value { get; private set; }

            public override string ToString()
            {
                return ID;
            }
        }

        #endregion

        /// <summary>
        /// Handlers are detached before the hook is disposed, and the field is then set to null so
        /// that a second Dispose skips this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (m_tableEvents != null)
            {
                m_tableEvents.OnChange -= OnChange;
                m_tableEvents.OnCreate -= OnChange;
                m_tableEvents.OnDelete -= OnChange;
                ((IDisposable)m_tableEvents).Dispose();
            }
            m_tableEvents = null;
        }

        /// <summary>
        /// Fold step: while the running clause is empty, the filter's own clause replaces it;
        /// otherwise the two are joined with And. For filters q1 and q2 this gives q1, then And(q1,
        /// q2).
        /// </summary>
        private string BuildFilterQuery(string query, ITableFieldFilter filter)
        {
            return string.IsNullOrEmpty(query) ? filter.BuildQuery(Table) : QueryConstructor.And(query, filter.BuildQuery(Table));
        }
    }
}
