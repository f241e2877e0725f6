/*
 * Keeps dependent datasets in step with a main parent dataset. Removals and renames raised by the
 * main dataset are forwarded to every registered dependent. Loading or saving runs the main
 * dataset first and then each dependent in the order it was added. The events are subscribed once,
 * when OnInitialized runs.
 */
using System;
using System.Collections.Generic;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace MelvoMex.Dataset.DataDomain
{
	public abstract class ParentDatasetDataDomain<T> : SingleDatasetDataDomain<T> where T : ISmartRowProvider, IRenamable
	{
		#region Properties

		public ISmartParentObjectDataset<T> MainDataset
		{
			// Casts the inherited Dataset with as, so it returns null when that dataset is not a
			// parent dataset; OnInitialized then fails on its first subscription.
			get { return Dataset as ISmartParentObjectDataset<T>; }
			protected set { Dataset = value; }
		}

		#endregion

		/// <summary>
		/// This method binds dependent datasets to the main dataset
		/// </summary>
		protected override void OnInitialized()
		{
			base.OnInitialized();

			MainDataset.AllItemsRemoved += OnMainDatasetAllItemsRemoved;
			MainDataset.ItemRemoved += OnMainDatasetItemRemoved;
			MainDataset.ItemRenamed += OnMainDatasetItemRenamed;
		}

		private void OnMainDatasetItemRemoved(object sender, EventArgs e)
		{
			// The cast assumes the main dataset raises ItemRemoved with this argument type; any
			// other type throws InvalidCastException.
			RowProviderItemDeleteEventArgs<T> args = (RowProviderItemDeleteEventArgs<T>)e;
			foreach (ISmartDependentSpecificObjectDataset dependentDataset in m_dependentDatasets)
			{
				dependentDataset.OnParentItemRemoved(args.Item.ID);
			}
		}

		private void OnMainDatasetAllItemsRemoved(object sender, EventArgs e)
		{
			foreach (ISmartDependentSpecificObjectDataset dependentDataset in m_dependentDatasets)
			{
				dependentDataset.OnAllParentItemsRemoved();
			}
		}

		private void OnMainDatasetItemRenamed(object sender, EventArgs e)
		{
			RowProviderItemRenameEventArgs<T> args = (RowProviderItemRenameEventArgs<T>)e;
			foreach (ISmartDependentSpecificObjectDataset dependentDataset in m_dependentDatasets)
			{
				// Dependents receive both the item's old ID and its current ID.
				dependentDataset.OnParentItemRenamed(args.OldId, args.Item.ID);
			}
		}

		#region DependentDatasets handling

		/// <summary>
		/// Duplicates are not checked, so a dataset added twice receives each notification, load
		/// and save twice.
		/// </summary>
		private readonly List<ISmartDependentSpecificObjectDataset> m_dependentDatasets
		  = new List<ISmartDependentSpecificObjectDataset>();

		public void AddDependentDataset<TDependent>(ISmartDependentSpecificObjectDataset<TDependent> dependentDataset)
		where TDependent : ISmartRowProvider
		{
			m_dependentDatasets.Add(dependentDataset);
		}

		#endregion

		#region ISmartUpdateable implementation

		public override void Load()
		{
			base.Load();
			foreach (ISmartDependentSpecificObjectDataset dependentDataset in m_dependentDatasets)
			{
				dependentDataset.LoadData();
			}
		}

		public override void Save()
		{
			base.Save();
			foreach (ISmartDependentSpecificObjectDataset dependentDataset in m_dependentDatasets)
			{
				dependentDataset.SaveData();
			}
		}

		#endregion
	}
}
