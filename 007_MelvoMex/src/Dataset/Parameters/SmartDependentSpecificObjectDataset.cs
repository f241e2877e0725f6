/*
 * Holds child rows that belong to parent items. Items keeps every loaded child. EditableItems is a
 * working list for the single parent named by EditableParentId. Saving first merges that list back
 * into Items by replacing every item that belongs to the parent, and only then applies the rows.
 * Callers that remove or rename parents invoke the OnParent* methods, which keep both lists in
 * step. EditableItemsModified fires on every change to the editable list and once more when an
 * initialization session ends.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartDependentSpecificObjectDataset<T> : SmartSimpleRowProviderDataset<T>, ISmartDependentSpecificObjectDataset<T>
        where T : ISmartRowProvider
    {
        /// <summary>
        /// Set to true while an initialization session is open and back to false when the session
        /// is disposed.
        /// </summary>
        private bool m_isEditableItemsInitialization;

        protected SmartDependentSpecificObjectDataset(IDatabaseStructure structure) : base(structure)
        {
            EditableItems = new SimpleRowProviderCollection<T>(Element);
            // Every change to the editable list is reported as EditableItemsModified.
            EditableItems.DataSource.ListChanged += OnEditableItemsListChanged;
        }

        private void OnEditableItemsListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnEditableItemsModified();
        }


        /// <summary>
        /// Use in a using block. Disposing the returned session ends initialization and raises
        /// EditableItemsModified once.
        /// </summary>
        public System.IDisposable BeginEditableItemsInitialize()
        {
            return new EditableItemsInitializingSession(this);
        }

        protected class EditableItemsInitializingSession : System.IDisposable
        {
            readonly SmartDependentSpecificObjectDataset<T> m_parent;

            public EditableItemsInitializingSession(SmartDependentSpecificObjectDataset<T> parent)
            {
                m_parent = parent;
                m_parent.m_isEditableItemsInitialization = true;
            }

            public void Dispose()
            {
                m_parent.m_isEditableItemsInitialization = false;
                // Raised after the flag is cleared, so listeners see the finished list.
                m_parent.OnEditableItemsModified();
            }
        }

        public ISmartRowProviderCollection<T> EditableItems { get; private set; }

        public event System.EventHandler EditableItemsModified;
        protected void OnEditableItemsModified()
        {
            var handler = EditableItemsModified;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        public string EditableParentId { get; protected set; }

        /// <summary>
        /// Loads only the rows of one parent, then fills the editable list from them. Nothing
        /// happens without a current structure.
        /// </summary>
        public void LoadForSingleParent(string parentId)
        {
            if (CurrentStructure == null)
            {
                return;
            }
            
            var filter = CreateFilterForSingleParentId(parentId);
            LoadDataByFilter(filter);
            InitializeEditableItemsForParent(parentId);
            filter.ReleaseComObject();
        }

        protected abstract IQueryFilter CreateFilterForSingleParentId(string parentId);

        public void InitializeEditableItemsForParent(string parentId)
        {
            using (BeginEditableItemsInitialize())
            {
                // The list is always cleared first, so a null parentId leaves no parent being
                // edited.
                EditableItems.Clear();
                if (parentId == null)
                {
                    EditableParentId = null;
                    return;
                }
                EditableParentId = parentId;
                foreach (var item in SelectItemsCorrespondingToParentId(parentId))
                {
                    EditableItems.Add(item);
                }
            }
        }

        protected override bool CheckIfCollectionHasBeenUpdated()
        {
            // A save is needed if either Items or the editable list has changes.
            return base.CheckIfCollectionHasBeenUpdated() || EditableItems.CheckIfCollectionHasBeenUpdated();
        }

        protected override void OnSaving()
        {
            // SaveData calls this before ApplyAllRows, so edits made in the editable list reach
            // the stored rows.
            ReconcileEditableItems();
        }

        protected override void OnSaved()
        {
        }

        public void ReconcileEditableItems()
        {
            // With no parent being edited there is nothing to merge, and Items is left as it is.
            if (string.IsNullOrEmpty(EditableParentId))
            {
                return;
            }
            // Every item in Items that IsItemBelongToParent accepts is replaced by the contents of
            // EditableItems.
            Items.ReplaceItems(assignment => IsItemBelongToParent(assignment), EditableItems);
        }

        /// <summary>
        /// When all parents are gone, no child survives, in either list.
        /// </summary>
        public void OnAllParentItemsRemoved()
        {
            EditableItems.Clear();
            EditableParentId = null;
            Items.RemoveAll();
        }

        public void OnParentItemRemoved(string id)
        {
            if (id == EditableParentId)
            {
                // For the edited parent, emptying the editable list and then reconciling removes
                // that parent's items from Items too.
                EditableItems.RemoveAll();
                ReconcileEditableItems();
                return;
            }

            RemoveItemsForParent(id);
        }

        private void RemoveItemsForParent(string id)
        {
            // The selection is materialized first, so Items is not changed while it is still being
            // enumerated.
            foreach (var item in SelectItemsCorrespondingToParentId(id).ToList())
            {
                Items.Remove(item);
            }
        }

        public void OnParentItemRenamed(string oldId, string newId)
        {
            // Only the editable items are renamed here. EditableParentId then follows, so later
            // reconciling matches them under the new ID.
            if (oldId == EditableParentId)
            {
                RenameEditableItemsParentId(newId);
                EditableParentId = newId;
                return;
            }
            RenameItemsParentId(oldId, newId);
        }

        private void RenameEditableItemsParentId(string newId)
        {
            foreach (var item in EditableItems)
            {
                RenameParentId(item, newId);
            }
        }

        private void RenameItemsParentId(string oldId, string newId)
        {
            // Snapshot first, because renaming changes the very parent ID the selection filters
            // on.
            foreach (var item in SelectItemsCorrespondingToParentId(oldId).ToList())
            {
                RenameParentId(item, newId);
            }
        }

        protected abstract bool IsItemBelongToParent(T item);
        protected abstract IEnumerable<T> SelectItemsCorrespondingToParentId(string parentId);
        protected abstract void RenameParentId(T item, string newId);


        public void AddToCurrentlyEditable(T item)
        {
            // Throws unless some parent is being edited. The item is assigned to that parent
            // before it joins the editable list.
            if (EditableParentId == null)
            {
                throw new System.InvalidOperationException("No editable data exist");
            }
            RenameParentId(item, EditableParentId);
            EditableItems.Add(item);
        }
    }
}
