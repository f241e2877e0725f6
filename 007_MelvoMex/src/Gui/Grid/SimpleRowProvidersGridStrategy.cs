/*
 * Base for grid strategies that edit a list of ISmartRowProvider rows. Subclasses supply the
 * collection and the item factory, and the grid is bound to that collection's DataSource binding
 * list. Each add or insert first asks UniquenessChecker and is skipped if the item is rejected;
 * completed changes are mirrored into the checker so it tracks the rows in the grid. Removal by
 * index resolves rows through the same binding list the grid shows. Combo-box columns backed by a
 * lookup schema column get drop-down lists headed by a null entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.Gui.Grid
{
    public abstract class SimpleRowProvidersGridStrategy<T> : DataGridViewStrategy<T>, IListDataGridViewStrategy<T>
        where T: ISmartRowProvider
    {
        #region Public members
        protected abstract ISmartRowProviderCollection<T> EditableItems { get; }

        protected abstract T CreateNewItem();

        public abstract void UpdateValues();
        #endregion

        protected SimpleRowProvidersGridStrategy()
        {
            // Starts with a checker that accepts everything, so no item is skipped until a
            // subclass assigns a real checker.
            UniquenessChecker = new DummyUniquenessChecker();
        }

        private class DummyUniquenessChecker : INewItemUniquenessChecker<T>
        {
            public bool IsUnique(T item)
            {
                return true;
            }

            public void Add(T item)
            {
            }

            public void Remove(T item)
            {
            }
        }

        /// <summary>
        /// Kept in step with EditableItems: each completed add or insert and each removal is
        /// reported to it.
        /// </summary>
        protected INewItemUniquenessChecker<T> UniquenessChecker { get; set; }

        private IBindingList VisibleEditableItems
        {
            get { return EditableItems.DataSource; }
        }

        public void Add(T item)
        {
            // A rejected item is dropped without any signal to the caller.
            if (IsNotUnique(item))
            {
                return;
            }

            // The collection is updated before the checker, so if adding throws, the checker does
            // not record the item.
            EditableItems.Add(item);
            UniquenessChecker.Add(item);
        }

        private bool IsNotUnique(T item)
        {
            return UniquenessChecker != null && !UniquenessChecker.IsUnique(item);
        }

        /// <summary>
        /// The batch is bracketed by BeginInit/EndInit on the data source, and EndInit runs in
        /// finally even if an add throws. Each item still goes through the uniqueness check in Add.
        /// </summary>
        public void AddItems(IEnumerable<T> items)
        {
            ((ISupportInitialize) EditableItems.DataSource).BeginInit();
            try
            {
                foreach (T item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                ((ISupportInitialize) EditableItems.DataSource).EndInit();
            }
        }

        /// <summary>
        /// position indexes EditableItems; the same uniqueness rule as Add applies.
        /// </summary>
        public void Insert(T item, int position)
        {
            if (IsNotUnique(item))
            {
                return;
            }

            EditableItems.Insert(position, item);
            UniquenessChecker.Add(item);
        }

        public void Remove(T item)
        {
            EditableItems.Remove(item);
            UniquenessChecker.Remove(item);
        }

        public void Remove(IEnumerable<int> indices)
        {
            // ToList resolves every index before anything is removed. For indices 1 and 3 in [a,
            // b, c, d] this picks b and d; resolving lazily would look up index 3 after b is gone,
            // when only three rows remain.
            foreach (var item in indices.Select(i => VisibleEditableItems[i]).ToList())
            {
                Remove((T) item);
            }
        }

        public void RemoveAt(int position)
        {
            // position is an index into the bound binding list, i.e. as the grid sees the rows.
            Remove((T) VisibleEditableItems[position]);
        }

        protected void AssignNewDataSource()
        {
            // The grid is bound to the same binding list that Add and Remove change, so those
            // changes reach the grid.
            DataGrid.DataSource = VisibleEditableItems;
        }
        
        /// <summary>
        /// For each combo-box column mapped to a lookup schema column with a non-null Lookup, the
        /// choices come from lookupIdsProvider, with the null marker prepended.
        /// </summary>
        protected void UpdateDropDownContent(Func<ISmartTableColumnWithLookup, IList<string>> lookupIdsProvider)
        {
            foreach (DataGridViewColumn column in DataGrid.Columns)
            {
                if (column is DataGridViewComboBoxColumn)
                {
                    ISmartTableColumn schemaDescriptionColumn = GetColumnDefinition(column);

                    if (schemaDescriptionColumn != null && schemaDescriptionColumn is ISmartTableColumnWithLookup)
                    {
                        var smartTableColumnLookup = (ISmartTableColumnWithLookup) schemaDescriptionColumn;

                        if (smartTableColumnLookup.Lookup != null)
                        {
                            IList<string> values = lookupIdsProvider(smartTableColumnLookup);
                            // Index 0 holds the text shown for an empty cell. The provider's list
                            // is changed in place, so it must be writable.
                            values.Insert(0, Resources.NULL_VALUE);

                            ((DataGridViewComboBoxColumn)column).DataSource = values; 

                            // A cell that shows the null marker text stores null in the data
                            // source, and a null value displays as that marker.
                            column.DefaultCellStyle.DataSourceNullValue = null;
                            column.DefaultCellStyle.NullValue = Resources.NULL_VALUE;
                            column.CellTemplate.Style.NullValue = Resources.NULL_VALUE;
                        }
                    }
                }
            }
        }
    }
}
