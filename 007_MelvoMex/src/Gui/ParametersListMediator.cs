/*
 * Configures and owns a DatasetItemListControlMediator for a parameter dataset. It copies the
 * dataset, default id and id length into that mediator and forwards the mediator's item events to
 * abstract handlers.
 */
using System;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
	public abstract class ParametersListMediator<T> where T: class, ISmartParameter
	{
		// properties

		public DatasetItemListControlMediator<T> ListMediator { get; set; }
		public ISmartUniqueIdRowProviderDataset<T> Dataset { get; set; }
		public String DefaultItemId { get; set; }
		public int MaxIdLength { get; set; }

		public T CurrentItem
		{
			get { return ListMediator.CurrentItem; }
		}

		// public functions

		public virtual void Initialize()
		{
			// ListMediator must be set before this call. NewNameDialogText and ItemsList are not
			// copied here, so they must already be set on it.
			ListMediator.Dataset = Dataset;
			ListMediator.DefaultItemId = DefaultItemId;
			ListMediator.MaxIdLength = MaxIdLength;
			ListMediator.ItemChanged += OnListItemChanged;
			// Subscribing before ListMediator.Initialize lets the ItemChanged raised during that
			// call reach OnListItemChanged.
			ListMediator.ItemPropertyChanged += OnListItemPropertyChanged;
			ListMediator.Initialize();
		}

		public void SelectDefaultItem()
		{
			ListMediator.SelectItemById(DefaultItemId);
		}

		// abstract event handlers

		protected abstract void OnListItemPropertyChanged(object sender, EventArgs e);
		protected abstract void OnListItemChanged(object sender, EventArgs e);

	}
}
