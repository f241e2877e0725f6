/*
 * Wires "select all" and "unselect all" buttons to a CheckedListBox. Once the three properties are
 * set, Initialize validates them and attaches click handlers that tick or clear every item in the
 * list. Dispose, or the finalizer, detaches the handlers from whichever buttons are assigned at
 * that moment. The list and the buttons themselves are never disposed here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    public class SelectListMediator : IDisposable
    {
        #region Properties

        public CheckedListBox ItemsList { get; set; }

        public Button SelectAllButton { get; set; }

        public Button UnselectAllButton { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Call after the properties are set. Calling it twice attaches each handler twice.
        /// </summary>
        public void Initialize()
        {
            Validate();

            if (SelectAllButton != null)
            {
                SelectAllButton.Click += SelectAllButtonOnClick;
            }

            if (UnselectAllButton != null)
            {
                UnselectAllButton.Click += UnselectAllButtonOnClick;
            }
        }

        private void UnselectAllButtonOnClick(object sender, EventArgs eventArgs)
        {
            // ItemsList is read at click time, so items added after Initialize are covered too.
            for (int i = 0; i < ItemsList.Items.Count; i++)
            {
                ItemsList.SetItemChecked(i, false);
            }
        }

        private void SelectAllButtonOnClick(object sender, EventArgs eventArgs)
        {
            for (int i = 0; i < ItemsList.Items.Count; i++)
            {
                ItemsList.SetItemChecked(i, true);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Either button may be missing but not both, and the list is always required.
        /// </summary>
        private void Validate()
        {
            if (ItemsList == null)
            {
                throw new InvalidOperationException("ItemsList is undefined");
            }

            if (SelectAllButton == null && UnselectAllButton == null)
            {
                throw new InvalidOperationException("No button is defined");
            }
        }

        #endregion

        #region IDisposable, destructor

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "ItemsList", Justification = "Properties can be disposable and we shouldn't worry about it")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "SelectAllButton", Justification = "Properties can be disposable and we shouldn't worry about it")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "UnselectAllButton", Justification = "Properties can be disposable and we shouldn't worry about it")]
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }

            // Handlers are removed from the buttons assigned now; a button replaced after
            // Initialize keeps its handler.
            if (SelectAllButton != null)
            {
                SelectAllButton.Click -= SelectAllButtonOnClick;
            }

            if (UnselectAllButton != null)
            {
                UnselectAllButton.Click -= UnselectAllButtonOnClick;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~SelectListMediator()
        {
            Dispose(false);
        }

        #endregion
    }
}
