/*
 * Base for datasets of row providers over one database element. The constructor resolves the
 * element by the subclass's ElementName before the subclass constructor has run, so that override
 * must not depend on subclass fields. LoadData builds a query filter from DatasetFilter, clears
 * the items and adds one item per row found, which means DatasetFilter must be assigned before
 * loading. Dispose drops the element, structure and filter references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteLio.MelvoMex;
using MelvoMex.Utils;
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Dataset.Parameters
{
	/// <summary>
	/// base cras representing a dataset. Includes a Filter,
	/// implements IDisposable, load and save.
	/// </summary>
	public abstract class SmartRowProviderDataset : ISmartRowProviderDataset, IDisposable
	{
		#region Construction and destruction

		protected SmartRowProviderDataset(IDatabaseStructure structure)
		{
			CurrentStructure = structure;
			Element = CurrentStructure[ElementName];
		}

		~SmartRowProviderDataset()
		{
			Dispose(false);
		}

		#endregion

		#region Public members


		public void LoadData()
		{
			// After Dispose the structure is null, so loading does nothing.
			if (CurrentStructure == null)
			{
				return;
			}

			IQueryFilter queryFilter = CreateFilterForDatasetItems();
			LoadDataByFilter(queryFilter);
			// The filter is a COM object and is released once loading finishes.
			queryFilter.ReleaseComObject();
		}

		public abstract void SaveData();

		#endregion

		#region Protected members

		protected IDatabaseStructure CurrentStructure
		{
			get; set;
		}

		protected ISmartDatasetFilter DatasetFilter
		{
			get; set;
		}
		
		public IDatabaseElement Element
		{
			get; protected set;
		}

		protected virtual void LoadDataByFilter(IQueryFilter queryFilter)
		{
			IDatabaseElement element = Element;
			ClearItems();

			using (SmartRowCursor cursor = SmartRowCursor.MakeSearchCursor(element.EsriTable, queryFilter, true))
			{
				foreach (IRow esriRow in cursor.Rows)
				{
					// Each cursor row is copied into a new smart row for the same OID before the
					// subclass wraps it.
					ISmartRow iRow = element.CreateRow(esriRow.OID);
					iRow.FromRowBuffer(esriRow);
					AddItemForRow(iRow);
				}
			}
		}

		protected virtual void DeleteDataByFilter(IQueryFilter queryFilter)
		{
			using (SmartRowCursor cursor = SmartRowCursor.MakeUpdateCursor(Element.EsriTable, queryFilter))
			{
				foreach (IRow row in cursor.Rows)
				{
					// Each row the update cursor yields is deleted in place.
					cursor.DeleteCurrent();
				}
			}
		}

		protected abstract string ElementName { get; }
		protected abstract void AddItemForRow(ISmartRow row);
		protected abstract int Count { get; }
		protected abstract void ClearItems();

		#endregion
	
		protected IQueryFilter CreateFilterForDatasetItems()
		{
			return DatasetFilter.CreateFilterForDatasetItems();
		}

		#region Implementation of IDisposable

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Called only on the explicit Dispose path, while the finalizer passes false and
				// still clears the references.
				GC.SuppressFinalize(this);
			}

			Element = null;
            CurrentStructure = null;
            DatasetFilter = null;
		}

		#endregion

		#region ISmartRowProviderDataset Members

		public event EventHandler Saved;

		protected void OnSavedEvent()
		{
			EventHandler handler = Saved;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		#endregion
        #region Selection

        public IEnumerable<int> GetSelectedOids()
        {
            // Tables without a feature layer have no selection, so an empty sequence is returned.
            if(Element.EsriFeatureLayer == null)
            {
                return Enumerable.Empty<int>();
            }
            return Element.EsriFeatureLayer.GetSelectedOids(CreateFilterForDatasetItems());
        }

	    #endregion

    }
}
