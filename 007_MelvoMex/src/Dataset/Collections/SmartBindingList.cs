/*
 * Keeps a derived index, through the abstract Unsynchronized hooks, in step with a
 * DataSourceForVisualization list exposed for data binding. Add, Insert and Remove update the
 * index first and then edit the bound list with IsSynchronizingWithObservable set, so the list's
 * own events do not update the index a second time. Edits made directly by a bound control arrive
 * through ListChanging for deletions, before removal, and ListChanged for additions, after
 * insertion, and are mirrored into the index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Collections
{
	public abstract class SmartBindingList<T> : ISmartList<T>
	{
		#region Construction and destruction

		protected SmartBindingList()
		{
			m_internalList.ListChanged += OnDataSourceListChanged;
			m_internalList.ListChanging += OnDataSourceListChanging;
		}

		#endregion

		#region Public members

		#region Implementation of ISmartList<T>

		public void Add(T item)
		{
			AddUnsynchronized(item);
			AddItemToInternalList(item);
		}

		public void Insert(int position, T item)
		{
			InsertUnsynchronized(position, item);

			// A position at or past the end appends, e.g. inserting at 5 into a 3-item list adds
			// at index 3 instead of throwing.
			if (position >= m_internalList.Count)
			{
				AddItemToInternalList(item);
			}
			else
			{
				InsertItemToInternalList(position, item);
			}

			// Insert raises ItemChanged, while Add raises no item event.
			OnItemChanged(item);
		}

		public void Remove(T item)
		{
			RemoveUnsynchronized(item);
			RemoveItemFromInternalList(item);
			OnItemRemoved(item);
		}

		public void RemoveAll()
		{
			// The hooks see every item before the list is emptied, and the list itself is cleared
			// once afterwards.
			foreach (T item in new List<T>(m_internalList))
			{
				RemoveUnsynchronized(item);
			}

			ClearInternalList();
			OnAllItemsRemoved();
		}

		private void ClearInternalList()
		{
			((ISupportInitialize)m_internalList).BeginInit();
			try
			{
				m_internalList.Clear();
			}
			finally
			{
				((ISupportInitialize)m_internalList).EndInit();
			}
		}

		public T this[int index]
		{
			get { return m_internalList[index]; }
		}

		public virtual void Clear()
		{
			ClearInternalList();
		}

		public int Count
		{
			get { return m_internalList.Count; }
		}

		public event EventHandler ItemRemoved;

		protected void OnItemRemoved(T rowProvider)
		{
			EventHandler handler = ItemRemoved;
			if (handler != null) handler(this, new RowProviderItemDeleteEventArgs<T>
			                                   	{
			                                   		Item = rowProvider
			                                   	});
		}

		public event EventHandler AllItemsRemoved;

		protected void OnAllItemsRemoved()
		{
			EventHandler handler = AllItemsRemoved;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler ItemChanged;

		protected void OnItemChanged(T rowProvider)
		{
			EventHandler handler = ItemChanged;
			if (handler != null) handler(this, new RowProviderItemChangedEventArgs<T>
			                                   	{
			                                   		Item = rowProvider
			                                   	});
		}

		#endregion

		#region Implementation of IDataSourceListBinding
		
		public IBindingList DataSource
		{
			get { return m_internalList; }
		}

		#endregion
		#endregion

		#region Unsynchronized operations

		protected readonly DataSourceForVisualization<T> m_internalList = new DataSourceForVisualization<T>();

		protected abstract void RemoveUnsynchronized(T item);
		protected abstract void InsertUnsynchronized(int position, T item);
		protected abstract void AddUnsynchronized(T item);

		#endregion

		#region Observation of internal source

		private bool IsSynchronizingWithObservable
		{
			get;
			set;
		}

		private void OnDataSourceListChanging(object sender, ListChangedEventArgs e)
		{
			// Skips deletions started by Remove, whose hook has already run.
			if (IsSynchronizingWithObservable)
			{
				return;
			}
			try
			{
				if (e.ListChangedType == ListChangedType.ItemDeleted)
				{
					// ListChanging fires before removal, so NewIndex still points at the item
					// being deleted.
					RemoveUnsynchronized(m_internalList[e.NewIndex]);
				}
			}
			catch (Exception ex)
			{
				// Errors are shown to the user rather than thrown, so a failing hook does not
				// abort the bound list's edit.
				CommonUtils.ShowErrorMessage(null, ex.ToString());
			}
		}

		private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
		{
			if (IsSynchronizingWithObservable)
			{
				return;
			}

			try
			{
				// Only additions are mirrored, and item changes or resets from the bound list
				// leave the index untouched.
				if (e.ListChangedType == ListChangedType.ItemAdded)
				{
					T item = m_internalList[e.NewIndex];
					InsertUnsynchronized(e.NewIndex, item);
				}
			}
			catch (Exception exception)
			{
				CommonUtils.ShowErrorMessage(null, exception.ToString());
			}
		}

		# endregion

		private void AddItemToInternalList(T item)
		{
            // The flag covers the single list call only and is cleared in finally, so a throwing
            // Add cannot leave later control edits unmirrored.
            IsSynchronizingWithObservable = true;

            try
			{
				m_internalList.Add(item);
			}
			finally
			{
				IsSynchronizingWithObservable = false;
			}
		}

		private void InsertItemToInternalList(int position, T item)
		{
			IsSynchronizingWithObservable = true;

			try
			{
				m_internalList.Insert(position, item);
			}
			finally
			{
				IsSynchronizingWithObservable = false;
			}
		}

		private void RemoveItemFromInternalList(T item)
		{
			IsSynchronizingWithObservable = true;

			try
			{
				m_internalList.Remove(item);
			}
			finally
			{
				IsSynchronizingWithObservable = false;
			}
		}
		#region Implementation of IEnumerable<T>

		public IEnumerator<T> GetEnumerator()
		{
			return m_internalList.GetEnumerator();
		}

		#endregion

		#region Implementation of IEnumerable

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
