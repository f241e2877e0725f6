using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Collections
{
	/// <summary>
	/// Simple set where if the adding ISmartRowProvider is already stored it just updates it with the new row
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SimpleRowProviderCollection<T> : SmartRowProviderCollectionBase<T>
		where T : ISmartRowProvider
	{
		public SimpleRowProviderCollection(IDatabaseElement element)
		{
			Element = element;
			IdFieldBeldazaName = Element.Fields.IdFieldName;
		}

		protected override void AddUnsynchronized(T rowProvider)
		{
			// With no ID field, rows are only appended and are not indexed by OID.
			if (m_idFieldIndex < 0)
			{
				AddRowProviderToList(rowProvider);
				return;
			}

			int oid = rowProvider.Row.OID;
			T storedRowProvider;
			if (m_rowProviderByOid.TryGetValue(oid, out storedRowProvider))
			{
				// A row provider whose OID is already stored updates the stored entry and is not
				// added twice.
				UpdateExistingRowByNew(storedRowProvider, rowProvider);
			}
			else
			{
				RegisterNewRow(rowProvider);
			}
		}

		protected override void InsertUnsynchronized(int position, T rowProvider)
		{
			if (m_idFieldIndex < 0)
			{
				InsertRowProviderToList(position, rowProvider);
				return;
			}

			int oid = rowProvider.Row.OID;
			T storedRowProvider;
			if (m_rowProviderByOid.TryGetValue(oid, out storedRowProvider))
			{
				UpdateExistingRowByNew(storedRowProvider, rowProvider);
			}
			else
			{
				RegisterNewRow(rowProvider, position);
			}
		}

		protected override void RegisterNewRowAction(T rowProvider)
		{
			if (rowProvider.Row.OID >= 0)
			{
				// OID is not yet generated if we are inserting/updating in a feature layer edit session
				m_rowProviderByOid[rowProvider.Row.OID] = rowProvider;
			}
		}

		protected override void RemoveCreatedRowProviderAction(T rowProvider)
		{
			if (rowProvider.Row.OID >= 0)
			{
				m_rowProviderByOid.Remove(rowProvider.Row.OID);
			}
		}

		public override void Clear()
		{
			base.Clear();
			m_rowProviderByOid.Clear();
		}

		/// <summary>
		/// Base method - returns "OID IN (item1Oid, item2Oid...)"
		/// </summary>
		public sealed override IQueryFilter MakeStandardQuery()
		{
			string whereClause = CreateStandardWhereClause();
			if (string.IsNullOrEmpty(whereClause))
			{
				return null;
			}
			return GdbUtils.CreateQueryFilter(string.Empty, whereClause);
		}

		protected virtual string CreateStandardWhereClause()
		{
			// Feature layer editing sets OIDs for new features only after commit so make sure we don't add -1 value
			var oids = this.Aggregate("", (current, rowProvider) => current + (rowProvider.Row.OID >= 0 ? "," + rowProvider.Row.OID : ""));
			// No item has a valid OID, so there is no filter; callers must handle null.
			if (string.IsNullOrEmpty(oids))
			{
				return null;
			}

			// Drops the leading comma: ",3,7" becomes "3,7".
			oids = oids.Substring(1);
			return string.Format("{0} IN ({1})", Element.EsriTable.OIDFieldName, oids);
		}


		public override T GetByOID(int oid)
		{
			// New rows with a negative OID are never indexed, so they cannot be found here.
			m_rowProviderByOid.TryGetValue(oid, out T result);
            return result;
        }

		#region Protected members

		protected override ISmartRowProviderCollection<T> MakeNewCollection()
		{
			return new SimpleRowProviderCollection<T>(Element);
		}

		protected override void UpdateRowAction(IRow row, T beldazaRow)
		{
		}

		protected override void DeleteRowAction(IRow row)
		{
		}

		protected override void PostUpdateAction()
		{
		}

		protected IDictionary<int, T> m_rowProviderByOid = new Dictionary<int, T>();

		#endregion

		public override void Dispose()
		{
			base.Dispose();
			m_rowProviderByOid = null;
		}
	}
}
