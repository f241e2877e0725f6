/*
 * Dataset whose items carry unique string IDs. Construction sets up an ID repository numbering
 * from 100 with no prefix, then binds the items to the whole table, and InitializeItemsForSubtype
 * can swap in a subtype-bound collection with a matching filter. New items receive an ID from the
 * repository. The stored-value helpers query the table directly, narrowing the dataset filter by
 * OID or ID.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
	public abstract class SmartUniqueIdRowProviderDataset<T> : SmartIdBasedRowProviderDataset<T>, ISmartUniqueIdRowProviderDataset<T>
		where T : ISmartRowProvider, IRenamable
	{
		#region Construction and destruction

		protected SmartUniqueIdRowProviderDataset(IDatabaseStructure structure) : base(structure)
		{
			// An empty prefix and suffix 100 make the first IDs "100", "101" and so on, skipping
			// any already used.
			UniqueIdRepository = new CompleteDatasetBasedUniqueItemIdRepository<T>
			                     	{
			                     		Prefix = string.Empty,
			                     		StartSuffix = 100
			                     	};

			// Runs after the base constructor, so Element is already resolved.
			InitializeItemsForWholeClass();
		}

		#endregion

		#region Public members

		public UniqueItemIdRepository<T> UniqueIdRepository
		{
			get;
			private set;
		}

	    #region ISmartUniqueIdRowProviderDataset Members

        ISmartRowUniqueIdProviderCollection<T> ISmartUniqueIdRowProviderDataset<T>.Items
		{
			get
			{
				return Items;
			}
		}
        
        public IEnumerable<string> GetAllStoredIds()
        {
            return Element.EsriTable.GetValuesFromTable<string>(CreateFilterForDatasetItems(), Element.Fields.FindEsriIndex(Element.Fields.IdFieldName));
        }

        public string GetStoredIdForOid(int oid)
        {
            IQueryFilter queryFilter = CreateFilterForDatasetItems();
            // The OID condition is ANDed onto the dataset filter, so an OID outside the dataset
            // yields null.
            queryFilter.WhereClause = QueryConstructor.And(queryFilter.WhereClause,
                QueryConstructor.FieldEquals(Element.Fields.OIDFieldName, oid));

            return Element.EsriTable.GetValuesFromTable<string>(queryFilter, 
                Element.Fields.FindEsriIndex(Element.Fields.IdFieldName)).FirstOrDefault();
        }

        public int GetStoredOidForId(string id)
        {
            IQueryFilter queryFilter = CreateFilterForDatasetItems();
            queryFilter.WhereClause = QueryConstructor.And(queryFilter.WhereClause,
                QueryConstructor.FieldEquals(Element.Fields.IdFieldName, id));

            // An ID with no stored row returns -1.
            return Element.EsriTable.GetValuesFromTable<int>(queryFilter,
                Element.Fields.FindEsriIndex(Element.Fields.OIDFieldName)).DefaultIfEmpty(-1).First();
        }

        #endregion
        ISmartList<T> INamedItemDataset<T>.Items
		{
			get
			{
				return Items;
			}
		}
        
        public SmartUniqueIdRowProviderCollection<T> Items
		{
			get
			{
				// Returns null when AbstractItems holds a collection of another type.
				return AbstractItems as SmartUniqueIdRowProviderCollection<T>;
			}
			protected set
			{
				AbstractItems = value;
			}
		}

		public bool Exists(string id)
		{
			// An ID counts as existing only if the in-memory collection holds it, and stored rows
			// that were not loaded are not consulted.
			return !Equals(Items.GetById(id), default(T));
		}

		protected string GetUniqueItemName()
		{
			// The repository reads existing IDs through Dataset, so it is pointed at this dataset
			// before each request.
			UniqueIdRepository.Dataset = this;
			return UniqueIdRepository.GenerateNewUniqueId();
		}

		protected override void InitializeItemsForWholeClass()
		{
			Items = new SmartUniqueIdRowProviderCollection<T>(Element);
			DatasetFilter = new WholeDatasetWithIdFieldFilter
								{
									Element = Element
								};
		}

		protected override void InitializeItemsForSubtype(string fieldName, object value)
		{
			// Replaces the whole-table collection with a new subtype-bound one.
			Items = new SmartUniqueSubtypeIdRowProviderCollection<T>(Element);
			((SmartUniqueSubtypeIdRowProviderCollection<T>)Items).BindToSubtype(fieldName, value);

			DatasetFilter = new IdSubtypeBasedDatasetFilter
								{
									Element = Element,
									SubtypeFieldName = fieldName,
									SubtypeValue = value
								};
		}

		public override T CreateNewItem()
		{
			T item = base.CreateNewItem();
			item.AssignId(GetUniqueItemName());
			return item;
		}

		#endregion
	}
}
