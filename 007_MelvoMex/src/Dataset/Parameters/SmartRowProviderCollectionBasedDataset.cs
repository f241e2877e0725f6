/*
 * Base for datasets whose rows live in a row-provider collection. SaveData skips work when there
 * is no structure or element, or when nothing changed. Otherwise it opens an editing operation on
 * the element's workspace and runs OnSaving, ApplyAllRows and OnSaved in that order. It then stops
 * editing under a name built from OperationName and the layer name, and raises the saved event.
 * Any exception aborts the edit and is rethrown. Counting, clearing and adding rows all go through
 * AbstractItems.
 */
using ESRI.ArcGIS.Geodatabase;

using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartRowProviderCollectionBasedDataset<T> : SmartRowProviderDataset, IObjectConstructorFactory<T> where T : ISmartRowProvider
    {
        protected SmartRowProviderCollectionBasedDataset(IDatabaseStructure structure) : base(structure)
        {
            // Default save operation name. Subclasses may replace it, as
            // SmartSimpleRowProviderDataset does.
            OperationName = Properties.Resources.DEFAULT_DATASET_SAVE_OPERATION_NAME;
        }


        protected ISmartRowProviderCollection<T> AbstractItems { get; set; }

        protected string OperationName { get; set; }


        protected virtual bool CheckIfCollectionHasBeenUpdated()
        {
            return AbstractItems.CheckIfCollectionHasBeenUpdated();
        }

        public sealed override void SaveData()
        {
            if (CurrentStructure == null || Element == null)
            {
                return;
            }

            if (!CheckIfCollectionHasBeenUpdated())
            {
                return;
            }

            var editingOperation = MelvoMex.Editing.SmartEditingOperation.Create(Element.Workspace);

            editingOperation.StartEditing();
            try
            {
                OnSaving();
                AbstractItems.ApplyAllRows();
                OnSaved();
                // OperationName is used as a format string, with the element's layer name as
                // argument {0}.
                editingOperation.StopEditing(string.Format(OperationName, Element.LayerName));
                // Listeners are told only after the edits are committed. A failure in any step
                // before this point aborts the operation instead.
                OnSavedEvent();
            }
            catch
            {
                editingOperation.AbortEditing();
                throw;
            }

        }

        protected abstract void OnSaving();
        protected abstract void OnSaved();

        protected abstract T CreateNewItem(ISmartRow newItemRow);


        protected sealed override int Count
        {
            get { return AbstractItems.Count; }
        }

        protected sealed override void ClearItems()
        {
            AbstractItems.Clear();
        }

        protected sealed override void AddItemForRow(ISmartRow row)
        {
            var item = CreateNewItem(row);
            AbstractItems.Add(item);
        }

        /// <summary>
        /// Builds an item on a new row filled with field defaults. The item is not added to the
        /// collection.
        /// </summary>
        public virtual T CreateNewItem()
        {
            var row = Element.CreateNewRowInitializedWithDefaults();
            return CreateNewItem(row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && AbstractItems != null)
            {
                ClearItems();
            }

            // AbstractItems is dropped even when Dispose is called with disposing set to false.
            AbstractItems = null;

            base.Dispose(disposing);
        }

        protected abstract void InitializeItemsForWholeClass();
        protected abstract void InitializeItemsForSubtype(string fieldName, object value);
    }
}
