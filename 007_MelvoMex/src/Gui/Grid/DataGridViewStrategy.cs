/*
 * Attaches parsing and error handling to a WinForms DataGridView whose columns carry an
 * ISmartTableColumn in their Tag. BindToColumn sets a column's data property and behavior. After
 * DataGrid is set, Initialize hooks CellParsing and DataError. CellParsing then finds a column's
 * behavior through the Tag and turns typed text into the column's value type. DataError shows the
 * failure as row error text instead of throwing. Dispose detaches the handlers and drops the grid
 * reference, after a DoCustomDispose hook for subclasses.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MelvoMex.Utils;
using FenteLio.MelvoMex;
using System.Linq.Expressions;

namespace MelvoMex.Gui.Grid
{
    public abstract class DataGridViewStrategy : IDisposable
    {
        ~DataGridViewStrategy()
        {
            Dispose(false);
        }
        public DataGridView DataGrid { get; set; }

        /// <summary>
        /// DataGrid must be set before this call. Unsubscribing first keeps handlers from being
        /// attached twice when Initialize runs more than once, since removing a handler that is not
        /// attached does nothing.
        /// </summary>
        public virtual void Initialize()
        {
            DataGrid.AutoGenerateColumns = false;
            UnsubscribeFromPreviousEvents();
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            DataGrid.CellParsing += DataGrid_CellParsing;
            DataGrid.DataError += DataGrid_DataError;
        }

        private void UnsubscribeFromPreviousEvents()
        {
            DataGrid.CellParsing -= DataGrid_CellParsing;
            DataGrid.DataError -= DataGrid_DataError;
        }

        /// <summary>
        /// Records the message on the row and cancels, so the grid neither throws nor shows its
        /// default error dialog.
        /// </summary>
        private void DataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGrid.Rows[e.RowIndex].ErrorText = e.Exception.Message;
            e.Cancel = true;
            e.ThrowException = false;
        }

        /// <summary>
        /// Any exception thrown here, including a failed cast of a non-string value or a missing
        /// parse function, is shown to the user rather than propagated.
        /// </summary>
        private void DataGrid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            try
            {
                if (!CanParse())
                {
                    return;
                }

                ISmartTableColumn column = GetColumnDefinition(e.ColumnIndex);
                if (column == null)
                {
                    return;
                }

                // A value already of the column's type needs no parsing, so it is accepted as is.
                if (column.ValueType.IsInstanceOfType(e.Value))
                {
                    e.ParsingApplied = true;
                    return;
                }

                string text = (string)e.Value;
                object parsedValue;
                if (column.TryParse(text, out parsedValue))
                {
                    e.Value = parsedValue;
                    e.ParsingApplied = true;
                }
                else
                {
                    // When ParsingApplied is false, the DataGridView falls back to its own default
                    // parsing of the value.
                    e.ParsingApplied = false;
                }
            }
            catch (Exception exception)
            {
                CommonUtils.ShowErrorMessage(DataGrid, exception.ToString());
            }
        }

        protected virtual bool CanParse()
        {
            return true;
        }

        /// <summary>
        /// Out-of-range indexes, such as -1 for header cells, give null, and CellParsing then
        /// leaves the value alone.
        /// </summary>
        protected ISmartTableColumn GetColumnDefinition(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= DataGrid.Columns.Count)
            {
                return null;
            }

            return GetColumnDefinition(DataGrid.Columns[columnIndex]);
        }

        protected ISmartTableColumn GetColumnDefinition(DataGridViewColumn column)
        {
            if (column == null)
            {
                return null;
            }

            // Columns whose Tag is not an ISmartTableColumn give null.
            return column.Tag as ISmartTableColumn;
        }

        /// <summary>
        /// Sets the column's data property and behavior Tag, which CellParsing later reads through
        /// GetColumnDefinition.
        /// </summary>
        public void BindToColumn<ClassT, PropertyT>(
            DataGridViewColumn column,
            Expression<Func<ClassT, PropertyT>> propertyExpression,
            ISmartTableColumn columnBehavior)
        {
            column.DataPropertyName = CommonUtils.GetPropertyName(propertyExpression);
            column.Tag = columnBehavior;
        }

        /// <summary>
        /// Row of the first selected cell, or -1 when no cell is selected; with several cells
        /// selected, only the first one in SelectedCells counts.
        /// </summary>
        public int SelectedRowIndex
        {
            get
            {
                if (DataGrid.SelectedCells.Count > 0)
                {
                    return DataGrid.SelectedCells[0].RowIndex;
                }
                return -1;
            }
        }

        public int SelectedColumnIndex
        {
            get
            {
                if (DataGrid.SelectedCells.Count > 0)
                {
                    return DataGrid.SelectedCells[0].ColumnIndex;
                }
                return -1;
            }
        }

        public int VisibleRowCount
        {
            get
            {
                return DataGrid.Rows.GetRowCount(DataGridViewElementStates.Visible);
            }
        }

        /// <summary>
        /// Negative indexes, such as the -1 from SelectedRowIndex, are ignored; indexes too large
        /// still throw from the grid's indexers.
        /// </summary>
        public void SelectCell(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || columnIndex < 0 )
            {
                return;
            }

            DataGrid.Rows[rowIndex].Cells[columnIndex].Selected = true;
        }
        
        
        //dispose logic
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The finalizer path passes false and so only runs the subclass hook; the grid is touched
        /// only on an explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Runs before DataGrid is set to null, so overrides can still reach the grid when
            // disposing is true.
            DoCustomDispose(disposing);

            if (disposing)
            {
                if (DataGrid != null)
                {
                    DataGrid.CellParsing -= DataGrid_CellParsing;
                    DataGrid.DataError -= DataGrid_DataError;
                }

                DataGrid = null;
                GC.SuppressFinalize(this);
            }
        }

        protected virtual void DoCustomDispose(bool disposing) { }

        #endregion
    }
}
