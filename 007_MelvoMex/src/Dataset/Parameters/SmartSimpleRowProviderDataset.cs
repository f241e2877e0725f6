/*
 * Concrete row-provider dataset exposing its collection as Items. It can cover the whole class or
 * one subtype. Each mode installs a matching collection and a dataset filter together, and
 * ActualItems hides rows marked Deleted.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartSimpleRowProviderDataset<T> : SmartRowProviderCollectionBasedDataset<T>, ISmartSimpleRowProviderDataset<T>
        where T : ISmartRowProvider
    {
        protected SmartSimpleRowProviderDataset(IDatabaseStructure structure) : base(structure)
        {
            OperationName = Properties.Resources.SAVE_DATASET_OPERATION_NAME_TEMPLATE;
            // A new dataset starts in whole-class mode, using the Element the base constructor
            // provides.
            InitializeItemsForWholeClass();
        }

        public ISmartRowProviderCollection<T> Items
        {
            get { return AbstractItems; }
            protected set { AbstractItems = value; }
        }

        protected override void InitializeItemsForWholeClass()
        {
            Items = new SimpleRowProviderCollection<T>(Element);
            DatasetFilter = new WholeDatasetFilter { Element = Element };
        }

        /// <summary>
        /// Switching to a subtype replaces Items with a new collection, so items loaded before are
        /// no longer part of it.
        /// </summary>
        protected override void InitializeItemsForSubtype(string fieldName, object value)
        {
            Items = new SimpleSubtypeRowProviderCollection<T>(Element);
            ((SimpleSubtypeRowProviderCollection<T>)Items).BindToSubtype(fieldName, value);
            DatasetFilter = new SimpleSubtypeDatasetFilter { Element = Element, SubtypeFieldName = fieldName, SubtypeValue = value };
        }

        public IEnumerable<T> ActualItems
        {
            // Deleted rows stay in Items until saved and are only filtered out here.
            get { return Items.Where(item => item.Row.RowStatus != SmartRowStatus.Deleted); }
        }
    }
}
