using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelvoMex.Utils;
using FenteLio.MelvoMex;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace MelvoMex.Gui.Grid
{
    /// <summary>
    /// Typed strategy whose rows are bound to items of T.
    /// </summary>
    public abstract class DataGridViewStrategy<T> : DataGridViewStrategy
    {
        /// <summary>
        /// Function that creates a copy of the provided item
        /// Only those fields that are shown in the grid need to be copied
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected abstract T CreateCopy(T item);

        #region Selection API
        /// <summary>
        /// Returns copies made by CreateCopy, in row order, so callers can change them without
        /// affecting the bound rows.
        /// </summary>
        public ReadOnlyCollection<T> SelectedItemsCopy
        {
            get
            {
                // DataGrid.SelectedRows may give selected rows in reverse order,
                // so a sorted list is used to put them in row order
                var sortedList = new SortedList<int, DataGridViewRow>();
                foreach (DataGridViewRow row in DataGrid.SelectedRows)
                {
                    sortedList.Add(row.Index, row);
                }
                // Each row's DataBoundItem must be a T; otherwise the cast throws.
                var result = (from DataGridViewRow selectedRow in sortedList.Values
                              select CreateCopy((T)selectedRow.DataBoundItem)).ToList();
                return new ReadOnlyCollection<T>(result);
            }
        }

        /// <summary>
        /// Returns the bound items themselves, in row order; changes to them affect the grid data.
        /// </summary>
        public IEnumerable<T> SelectedItems
        {
            get
            {
                // DataGrid.SelectedRows may give selected rows in reverse order,
                // so a sorted list is used to put them in row order
                var sortedList = new SortedList<int, DataGridViewRow>();
                foreach (DataGridViewRow row in DataGrid.SelectedRows)
                {
                    sortedList.Add(row.Index, row);
                }
                var result = (from DataGridViewRow selectedRow in sortedList.Values
                              select (T)selectedRow.DataBoundItem).ToList();
                return new ReadOnlyCollection<T>(result);
            }
        }

        /// <summary>
        /// Unlike the two properties above, indices come in the order the grid reports them, which
        /// may be reversed. The query is deferred and reads the selection on each enumeration.
        /// </summary>
        public IEnumerable<int> SelectedIndices
        {
            get
            {
                var selectedRows = DataGrid.SelectedRows.OfType<DataGridViewRow>();
                return from selectedRow in selectedRows
                       select selectedRow.Index;
            }
        }
        #endregion

        public void BindToColumn<TProperty>(
            DataGridViewColumn column,
            Expression<Func<T, TProperty>> propertyExpression,
            ISmartTableColumn columnBehavior)
        {
            column.DataPropertyName = CommonUtils.GetPropertyName(propertyExpression);
            // Setting ValueType lets CellParsing recognize already typed values and lets the grid
            // format them.
            column.ValueType = typeof(TProperty);
            column.Tag = columnBehavior;
        }
    }
}
