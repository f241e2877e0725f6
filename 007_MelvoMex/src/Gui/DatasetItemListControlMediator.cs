/*
 * Drives a list control showing a dataset's named items and keeps CurrentItem in step with the
 * selection. It also wires optional Add, Rename and Delete buttons to the dataset. Subclasses
 * supply the concrete list events, selection reading and default-item selection. NewItemStrategy
 * must also be set before Initialize, which binds the data source and then syncs the initial
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dialogs;
using MelvoMex.Properties;
using MelvoMex.Utils;

namespace MelvoMex.Gui
{
	public abstract class DatasetItemListControlMediator<T> where T: class, IDistinguishable, IRenamable
	{
		// fields

		private T m_currentItem;

		// abstract methods

		protected abstract void SubscribeListControlEvents();
		protected abstract void OnSelectedIndexChanged(object sender, EventArgs e);
		protected abstract IEnumerable<T> SelectedItems { get; }
		protected abstract void SelectDefaultItem();

		// public properties

		public virtual ListControl ItemsList { get; set; }
		public String DefaultItemId { get; set; }
		public Button AddButton { get; set; }
		public Button RenameButton { get; set; }
		public Button DeleteButton { get; set; }
		public String NewNameDialogText { get; set; }
		public INamedItemDataset<T> Dataset { get; set; }

		protected ISmartList<T> Items
		{
			get { return Dataset.Items; }
		}

		public int MaxIdLength { get; set; }
		/// <summary>
		/// Initialize dereferences this without a check, so a subclass must assign it first, as the
		/// concrete mediators do in their constructors.
		/// </summary>
		protected INewListItemStrategy NewItemStrategy { get; set; }

		// item selection

		public T CurrentItem
		{
			get { return m_currentItem; }
			set
			{
				// Compares by reference, so reselecting the same instance raises no ItemChanged.
				if (ReferenceEquals(m_currentItem, value)) {return;}
				m_currentItem = value;
				OnItemChanged();
			}
		}

		// public functions

		public virtual void Initialize()
		{
			if (ItemsList == null
			    || Dataset == null
			    || MaxIdLength == 0
			    || NewNameDialogText == null
			    )
			{
				throw new InvalidOperationException("Can't initialize without all necessary parameters initialized");
			}

			// The data source is bound before the selection handler is subscribed, so selection
			// changes caused by the binding itself don't reach the handler.
			ItemsList.DataSource = Items.DataSource;
			SubscribeListControlEvents();
			if (DefaultItemId != null)
			{
				SelectDefaultItem();
			}
			else
			{
				// Without a default id, the handler is called by hand to set button states and
				// CurrentItem. ItemChanged is then raised explicitly, because the setter stays
				// silent when CurrentItem is still null.
				OnSelectedIndexChanged(ItemsList, EventArgs.Empty);
				OnItemChanged();
			}
			if (AddButton != null) {AddButton.Click += AddButtonClick;}
			if (DeleteButton != null) {DeleteButton.Click += DeleteButtonClick;}
			if (RenameButton != null) {RenameButton.Click += RenameButtonClick;}
			// Reached only after the checks above, so ItemsList is non-null here.
			NewItemStrategy.OwnerWindow = ItemsList.FindForm();
		}

		private void RenameButtonClick(object sender, EventArgs e)
		{
			try
			{
				var selectedTags = SelectedItems.ToList();
				// Rename works only on exactly one selected item.
				if (selectedTags.Count != 1) {return;}
				T tag = selectedTags[0];
				if (tag == null) {return;}

				using (var d = new EnterStringValueDialog(NewNameDialogText, RenameButton))
				{
					d.valueTextBox.MaxLength = MaxIdLength;
					d.valueTextBox.Text = tag.ID;
					d.valueTextBox.SelectAll();
					var owner = ItemsList.FindForm();
					if (d.ShowDialog(owner) == DialogResult.OK)
					{
						string newId = d.valueTextBox.Text.Trim();
						// String.Equals is ordinal and case-sensitive, so renaming "abc" to "ABC"
						// is not skipped and goes on to the Exists check.
						if (String.IsNullOrEmpty(newId) || String.Equals(tag.ID, newId))
						{
							return;
						}
						if (Dataset.Exists(newId))
						{
							CommonUtils.ShowInfoMessage(owner, Resources.ITEM_EXISTS);
							return;
						}
						tag.AssignId(newId);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(RenameButton.Parent, ex.ToString());
			}
		}

		private void DeleteButtonClick(object sender, EventArgs e)
		{
			try
			{
				var selectedTags = SelectedItems.ToList();
				if (selectedTags.Count == 0) {return;}
				// When every item is selected, the list is emptied with one RemoveAll call instead
				// of item by item.
				if (selectedTags.Count == Items.Count)
				{
					Items.RemoveAll();
					return;
				}
				// The HashSet drops duplicate selections so no item is removed twice.
				foreach (T t in new HashSet<T>(selectedTags))
				{
					Items.Remove(t);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(DeleteButton.Parent, ex.ToString());
			}
		}

		private void AddButtonClick(object sender, EventArgs e)
		{
			try
			{
				NewItemStrategy.AddItem();
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(AddButton.Parent, ex.ToString());
			}
		}

		public void SelectItemById(string id)
		{
			// Stores the id as the new default, so a later SelectDefaultItem reselects this item.
			DefaultItemId = id;
			SelectDefaultItem();
		}

		// events

		public event EventHandler ItemChanged;
		public event EventHandler ItemPropertyChanged;

		// event handlers

		protected void OnItemChanged()
		{
			// Subscriber exceptions are caught and shown as an error message, so they never reach
			// the list control's event.
			try
			{
				if (ItemChanged != null) {ItemChanged(this, EventArgs.Empty);}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
			}
		}

		protected void OnItemPropertyChanged()
		{
			try
			{
				if (ItemPropertyChanged != null) {ItemPropertyChanged(this, EventArgs.Empty);}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
			}
		}
	}
}
