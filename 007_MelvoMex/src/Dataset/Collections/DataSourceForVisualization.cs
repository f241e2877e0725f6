/*
 * Wraps a binding list so that, between BeginInit and EndInit, every change notification is
 * dropped and a single Reset is raised at EndInit. ListChanging fires before a removal, while the
 * item being removed still sits at its index.
 */
using System.ComponentModel;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Collections
{
	public class DataSourceForVisualization<T> : ExtendedBindingList<T>, ISupportInitialize
	{
		protected override void RemoveItem(int index)
		{
			// Must come before base.RemoveItem so handlers can still read the item at index.
			OnListChanging(ListChangedType.ItemDeleted, index);
			base.RemoveItem(index);
		}

		#region Unsynchronized operations
		
		private bool IsExternalInitialization
		{
			get;
			set;
		}

		public void BeginInit()
		{
			IsExternalInitialization = true;
		}

		public void EndInit()
		{
			// Cleared first, otherwise OnListChanged would swallow this Reset too.
			IsExternalInitialization = false;
			RaiseOnListChangedReset();
		}

		#endregion		

		// valid params: args.ListChangedType == ListChangedType.ItemDeleted
		public event ListChangedEventHandler ListChanging;

		protected override void OnListChanged(ListChangedEventArgs e)
		{
			if (IsExternalInitialization)
				return;
			base.OnListChanged(e);
		}

		protected void OnListChanging(ListChangedType changeType, int newIndex)
		{
			if (IsExternalInitialization)
				return;

			if (ListChanging != null)
			{
				ListChanging(this, new ListChangedEventArgs(changeType, newIndex));
			}
		}

		public void RaiseOnListChangedReset()
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		public void RaiseOnListChangedChanged(int index)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}
	}
}
