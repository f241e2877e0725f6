/*
 * Supplies the ID repository with the IDs held in the dataset's in-memory items, and checks name
 * duplicates against those items while ignoring rows marked deleted.
 */
using System.Collections.Generic;
using System.Linq;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Parameters
{
	public sealed class CompleteDatasetBasedUniqueItemIdRepository<T> : UniqueItemIdRepository<T>
		where T : ISmartRowProvider, IRenamable
	{
		private IEnumerable<IDistinguishable> Items
		{
			get
			{
				return Dataset.Items.AsDistinguishable();
			}
		}

		/// <summary>
		/// Take only the current items.
		/// </summary>
		protected override HashSet<string> CollectExistingIds()
		{
			var result = new HashSet<string>();
			foreach (IDistinguishable item in Items)
			{
				if (result.Contains(item.ID))
					continue;

				result.Add(item.ID);
			}
			return result;
		}

		protected override void GenerateFreeIDs()
		{
			GenerateFreeIDs(NAMES_TO_GENERATE_AT_ONCE);
		}

		#region Implementation of UniqueItemIdRepository<T>

		public override bool IsNameDuplicated(T item)
		{
			// An item counts as duplicated when another non-deleted item, judged by Equals, shares
			// its row ID.
			return Dataset.Items.Any(i => i.Row.RowStatus != SmartRowStatus.Deleted && i.Row.ID == item.Row.ID && !i.Equals(item));
		}

		#endregion
	}
}
