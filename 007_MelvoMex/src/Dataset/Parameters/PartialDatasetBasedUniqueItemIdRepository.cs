/*
 * Feeds the UniqueItemIdRepository base with the IDs already taken and with duplicate-name checks,
 * for a dataset that holds only some rows in memory. Taken IDs are the IDs stored in the dataset
 * plus the IDs of loaded items. A name is duplicated when it clashes with a stored row that
 * belongs to another OID, or with a different loaded item that is not deleted.
 */
using System.Collections.Generic;
using System.Linq;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Parameters
{
    public class PartialDatasetBasedUniqueItemIdRepository<T> : UniqueItemIdRepository<T> where T : ISmartRowProvider, IRenamable
    {
        protected override HashSet<string> CollectExistingIds()
        {
            var result = CollectStoredIds();
            foreach (var provider in Items)
            {
                if (!result.Contains(provider.ID))
                {
                    result.Add(provider.ID);
                }
            }
            return result;
        }

        private HashSet<string> CollectStoredIds()
        {
            var result = new HashSet<string>();
            foreach (var otherId in Dataset.GetAllStoredIds())
            {
                if (!result.Contains(otherId))
                {
                    result.Add(otherId);
                }
            }
            return result;
        }

        private IEnumerable<IDistinguishable> Items
        {
            get { return Dataset.Items.AsDistinguishable(); }
        }

        protected override void GenerateFreeIDs()
        {
            // The base generates free IDs, with 15 passed as its argument.
            GenerateFreeIDs(15);
        }

        public override bool IsNameDuplicated(T item)
        {
            if (IsNameDuplicatedWithStored(item))
            {
                return true;
            }

            // Otherwise compare with the loaded items. Deleted items and the item itself (by
            // Equals) are ignored.
            return Dataset.Items.Any(i => i.Row.RowStatus != SmartRowStatus.Deleted && i.Row.ID == item.Row.ID && !i.Equals(item));
        }

        private bool IsNameDuplicatedWithStored(T item)
        {
            // A row with status Created is a duplicate as soon as any stored ID equals its ID.
            if (item.Row.RowStatus == SmartRowStatus.Created)
            {
                if (CollectStoredIds().Contains(item.Row.ID))
                {
                    return true;
                }
                return false;
            }
            var oid = Dataset.GetStoredOidForId(item.Row.ID);
            // A negative oid is treated as no stored owner for this ID. An equal OID means the
            // stored owner is this same row.
            if (oid < 0 || item.Row.OID == oid)
            {
                return false;
            }

            var storedItem = Dataset.Items.GetByOID(oid);

            // The stored owner clashes only if it is loaded and still carries the same ID. If it
            // was renamed in memory, the ID counts as free.
            if (storedItem != null && storedItem.Row.ID == item.Row.ID)
            {
                return true;
            }

            return false;
        }
    }
}
