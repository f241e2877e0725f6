/*
 * Specializes the list mediator for a multi-select ListBox whose dataset items are unique by id.
 * It tracks CurrentItem only while exactly one row is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
	public abstract class DatasetItemListMediator<T> : DatasetItemListControlMediator<T> where T : class, IDistinguishable, IRenamable
	{
		public new ListBox ItemsList
		{
			// Returns null if the base list control is not a ListBox.
			get { return base.ItemsList as ListBox; }
			set { base.ItemsList = value; }
		}
		protected new ISmartUniqueIdList<T> Items
		{
			get { return (ISmartUniqueIdList<T>)base.Items; }
		}

		protected override void SelectDefaultItem()
		{
			ItemsList.ClearSelected();
			// Relies on the ListBox raising SelectedIndexChanged, so the handler below updates
			// CurrentItem.
			ItemsList.SelectedItem = Items.GetById(DefaultItemId);
		}

		protected override void SubscribeListControlEvents()
		{
			ItemsList.SelectedIndexChanged += OnSelectedIndexChanged;
		}

		protected override void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (DeleteButton != null)
			{
				DeleteButton.Enabled = ItemsList.SelectedIndices.Count != 0;
			}
			if (RenameButton != null)
			{
				RenameButton.Enabled = ItemsList.SelectedIndices.Count == 1;
			}
			// Selecting two rows gives a null CurrentItem, an enabled Delete button and a disabled
			// Rename button.
			CurrentItem = ItemsList.SelectedIndices.Count == 1? ItemsList.SelectedItems[0] as T: default(T);
		}

		protected override IEnumerable<T> SelectedItems
		{
			get { return ItemsList.SelectedItems.OfType<T>(); }
		}
	}
}
