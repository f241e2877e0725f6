/*
 * A smart binding list that also indexes items by their ID string, kept in step through the
 * synchronization hooks, so a lookup by ID avoids scanning the list.
 */
using System;
using System.Collections.Generic;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Collections
{
	public class SmartUniqueIdBindingList<T> : SmartBindingList<T>, ISmartUniqueIdList<T>
		where T : class, IDistinguishable
	{
		protected override void RemoveUnsynchronized(T item)
		{
			m_itemById.Remove(item.ID);
		}

		protected override void InsertUnsynchronized(int position, T item)
		{
			// Dictionary.Add throws on an ID already present, so duplicate IDs are rejected on
			// either insert path.
			m_itemById.Add(item.ID, item);
		}

		protected override void AddUnsynchronized(T item)
		{
			m_itemById.Add(item.ID, item);
		}

		#region Overrides of SmartBindingList<T>

		public override void Clear()
		{
			base.Clear();
			m_itemById.Clear();
		}

		#endregion

		#region Implementation of ISmartUniqueIdList<T>

		public bool ContainsId(string id)
		{
			return m_itemById.ContainsKey(id);
		}

		public T GetById(string id)
		{
			// Null or empty IDs return the default without a lookup.
			if (String.IsNullOrEmpty(id))
				return default(T);

			m_itemById.TryGetValue(id, out T result);
			return result;
		}

        #endregion

        protected IDictionary<string, T> m_itemById = new Dictionary<string, T>();
    }
}
