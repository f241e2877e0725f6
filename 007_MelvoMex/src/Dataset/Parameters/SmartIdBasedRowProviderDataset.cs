/*
 * Adds loading and deleting by item ID to a collection-based dataset. Each call asks the dataset
 * filter, cast to ISmartIdDatasetFilter, for a query filter, runs the load or delete through the
 * base class, and then releases the COM filter. Every method returns without effect when no
 * structure is current.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartIdBasedRowProviderDataset<T> : SmartRowProviderCollectionBasedDataset<T>, ISmartUniqueIdRowProviderDataset where T : ISmartRowProvider
    {
        protected SmartIdBasedRowProviderDataset(IDatabaseStructure structure) : base(structure)
        {
        }

        public void LoadSingleItem(string id)
        {
            if (CurrentStructure == null)
            {
                return;
            }

            var filter = CreateFilterForSingleDatasetItem(id);
            LoadDataByFilter(filter);
            // If nothing was found, a new row is created with the requested ID and added. The
            // caller gets an item to edit either way.
            if (Count == 0)
            {
                var row = Element.CreateNewRow();
                row[Element.Fields.IdFieldName] = id;
                AddItemForRow(row);
            }
            filter.ReleaseComObject();
        }

        public void LoadItems(IEnumerable<string> ids)
        {
            // An empty ID list returns before any filter is built or any query runs.
            if (CurrentStructure == null || ids.Any() == false)
            {
                return;
            }
            var filter = CreateFilterForDatasetItems(ids);
            LoadDataByFilter(filter);
            filter.ReleaseComObject();
        }

        public void DeleteItems(IEnumerable<string> ids)
        {
            if (CurrentStructure == null)
            {
                return;
            }
            var filter = CreateFilterForDatasetItems(ids);
            DeleteDataByFilter(filter);
            filter.ReleaseComObject();
        }

        public void DeleteSingleItem(string id)
        {
            if (CurrentStructure == null)
            {
                return;
            }

            var filter = CreateFilterForSingleDatasetItem(id);
            DeleteDataByFilter(filter);
            filter.ReleaseComObject();
        }

        ISmartIdDatasetFilter IdDatasetFilter
        {
            // DatasetFilter must implement ISmartIdDatasetFilter, as WholeDatasetWithIdFieldFilter
            // does. Any other filter makes the cast throw InvalidCastException.
            get { return (ISmartIdDatasetFilter)DatasetFilter; }
        }


        private IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            return IdDatasetFilter.CreateFilterForSingleDatasetItem(id);
        }

        private IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids)
        {
            return IdDatasetFilter.CreateFilterForDatasetItems(ids);
        }
    }
}
