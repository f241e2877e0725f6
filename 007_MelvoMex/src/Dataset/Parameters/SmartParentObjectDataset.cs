/*
 * Dataset of parent items with unique IDs. It listens to its own item collection and re-raises
 * removal of one item, removal of all items, and renaming as its own events. The events carry the
 * item, and for a rename its old ID, so listeners can update rows that depend on the parent.
 */
using System;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartParentObjectDataset<T> : SmartUniqueIdRowProviderDataset<T>, ISmartParentObjectDataset<T> where T : ISmartRowProvider, IRenamable
    {
        protected SmartParentObjectDataset(IDatabaseStructure structure) : base(structure)
        {
            Items.AllItemsRemoved += Items_AllItemsRemoved;
            Items.ItemRemoved += Items_ItemRemoved;
            Items.ItemRenamed += Items_ItemRenamed;
        }

        void Items_ItemRenamed(object sender, EventArgs e)
        {
            // The handler assumes the collection raises ItemRenamed with
            // RowProviderItemRenameEventArgs<T>. Any other argument type makes the cast throw.
            OnItemRenamed(((RowProviderItemRenameEventArgs<T>)e).Item, ((RowProviderItemRenameEventArgs<T>)e).OldId);
        }

        void Items_ItemRemoved(object sender, EventArgs e)
        {
            // The handler likewise expects RowProviderItemDeleteEventArgs<T> from the collection.
            OnItemRemoved(((RowProviderItemDeleteEventArgs<T>)e).Item);
        }

        void Items_AllItemsRemoved(object sender, EventArgs e)
        {
            OnAllItemsRemoved();
        }

        public event EventHandler ItemRemoved;
        protected void OnItemRemoved(T rowProvider)
        {
            var handler = ItemRemoved;
            if (handler != null)
            {
                handler(this, new RowProviderItemDeleteEventArgs<T> { Item = rowProvider });
            }
        }

        public event EventHandler AllItemsRemoved;
        protected void OnAllItemsRemoved()
        {
            var handler = AllItemsRemoved;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ItemRenamed;

        protected void OnItemRenamed(T rowProvider, string oldId)
        {
            var handler = ItemRenamed;
            if (handler != null)
            {
                handler(this, new RowProviderItemRenameEventArgs<T> { Item = rowProvider, OldId = oldId });
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The collection's removal handlers are detached only when disposing and only if Items
            // still exists. The base disposal runs afterwards.
            if (disposing && Items != null)
            {
                Items.AllItemsRemoved -= Items_AllItemsRemoved;
                Items.ItemRemoved -= Items_ItemRemoved;
            }
            base.Dispose(disposing);
        }
    }
}
