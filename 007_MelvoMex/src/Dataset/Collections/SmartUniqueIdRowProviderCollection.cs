/*
 * Adds unique string IDs to the row provider collection. A dictionary from ID to provider is kept
 * in step as rows are registered, dropped or renamed, and a change of a row's ID field re-keys it
 * and raises ItemRenamed. While ApplyAllRows runs, the old-to-new ID changes and deleted IDs are
 * collected in a ForeignReferencesUpdater and applied in PostUpdateAction. PostUpdateAction then
 * starts a fresh updater. IdFieldBeldazaName must be set before rows are registered, because GetId
 * reads the value at m_idFieldIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Collections
{
  public class SmartUniqueIdRowProviderCollection<T> : SimpleRowProviderCollection<T>, ISmartRowUniqueIdProviderCollection<T>
      where T : ISmartRowProvider
  {
    /// <summary>
    /// Collects ID renames and deletions for one ApplyAllRows run; it is replaced after each run.
    /// </summary>
    private ForeignReferencesUpdater<string> m_foreignReferencesUpdater;

    public SmartUniqueIdRowProviderCollection(IDatabaseElement element)
      : base(element)
    {
      m_foreignReferencesUpdater = new ForeignReferencesUpdater<string>(Element);
    }

    protected IDictionary<string, T> m_rowProviderByStringId = new Dictionary<string, T>();

    protected override void RegisterNewRowAction(T rowProvider)
    {
      base.RegisterNewRowAction(rowProvider);
      // Dictionary.Add throws on a duplicate or null ID, so two rows with the same ID cannot be
      // registered.
      m_rowProviderByStringId.Add(GetId(rowProvider), rowProvider);
    }

    protected override void RemoveCreatedRowProviderAction(T rowProvider)
    {
      base.RemoveCreatedRowProviderAction(rowProvider);
      m_rowProviderByStringId.Remove(GetId(rowProvider));
    }

    /// <summary>
    /// ApplyAllRows calls this before writing the provider into the table row. The old ID therefore
    /// comes from the stored row and the new ID from the provider: a change from "A" to "B" is
    /// recorded as a rename.
    /// </summary>
    protected override void UpdateRowAction(IRow row, T beldazaRow)
    {
      base.UpdateRowAction(row, beldazaRow);

      string oldId = (string)GdbUtils.GetRowValue(row, Element.Fields.FindEsriIndex(m_idFieldName));
      string newId = GetId(beldazaRow);
      if (oldId != newId)
      {
        m_foreignReferencesUpdater.AddNewValue(oldId, newId);
      }
    }

    protected override void DeleteRowAction(IRow row)
    {
      base.DeleteRowAction(row);

      string rowId = (string)GdbUtils.GetRowValue(row, Element.Fields.FindEsriIndex(m_idFieldName));
      m_foreignReferencesUpdater.AddDeletedValue(rowId);
    }

    /// <summary>
    /// Runs after the delete and update phases and before inserts, so the collected renames and
    /// deletions are applied before new rows are written.
    /// </summary>
    protected override void PostUpdateAction()
    {
      base.PostUpdateAction();
      m_foreignReferencesUpdater.UpdateReferences();

      m_foreignReferencesUpdater = new ForeignReferencesUpdater<string>(Element);
    }

    /// <summary>
    /// Reacts only to changes of the ID field. It requires the sender to implement IDistinguishable
    /// to read its new ID.
    /// </summary>
    protected override void OnRowValueChanged(ISmartRow sender, int valueIndex, object previousValue)
    {
      base.OnRowValueChanged(sender, valueIndex, previousValue);

      if (valueIndex != m_idFieldIndex)
      {
        // no renaming occurred
        return;
      }

      OnRename((string)previousValue, ((IDistinguishable)sender).ID);
    }

    public override void Clear()
    {
      base.Clear();
      m_rowProviderByStringId.Clear();
    }

    #region ISmartUniqueIdList implementation

    public T GetById(string id)
    {
      if (string.IsNullOrEmpty(id))
      {
        return default(T);
      }

      T rowProvider;
      m_rowProviderByStringId.TryGetValue(id, out rowProvider);
      return rowProvider;
    }

    public bool ContainsId(string id)
    {
      return m_rowProviderByStringId.ContainsKey(id);
    }

    /// <summary>
    /// Only sets the row's ID field; the row's change event then reaches OnRename, which re-keys
    /// the dictionary. An unknown old name throws KeyNotFoundException.
    /// </summary>
    public void Rename(string oldName, string newName)
    {
      m_rowProviderByStringId[oldName].Row[m_idFieldIndex] = newName;
    }

    /// <summary>
    /// Throws ArgumentException when another row already uses the new ID. Otherwise it moves the
    /// provider to the new key and raises ItemRenamed with the old ID.
    /// </summary>
    private void OnRename(string oldName, string newName)
    {
      if (oldName == newName)
      {
        // Nothing changed
        return;
      }

      // Check if new id is already used by some row.
      if (m_rowProviderByStringId.ContainsKey(newName))
      {
        throw new ArgumentException();
      }

      // Get row and rebind by new id.
      T rowProvider = m_rowProviderByStringId[oldName];
      m_rowProviderByStringId.Remove(oldName);
      m_rowProviderByStringId.Add(newName, rowProvider);

      OnItemRenamed(rowProvider, oldName);
    }

    public event EventHandler ItemRenamed;

    protected void OnItemRenamed(T rowProvider, string oldId)
    {
      var handler = ItemRenamed;
      if (handler != null)
      {
        handler(this, new RowProviderItemRenameEventArgs<T> { Item = rowProvider, OldId = oldId });
      }
    }

    #endregion

    /// <summary>
    /// Includes rows marked Deleted, because it reads the full list.
    /// </summary>
    public IEnumerable<IDistinguishable> AsDistinguishable()
    {
      return m_rowProviderList.Select(item => item.Row).Cast<IDistinguishable>();
    }

    protected string GetId(T rowProvider)
    {
      return (string)rowProvider.Row.GetValue(m_idFieldIndex);
    }

    protected override ISmartRowProviderCollection<T> MakeNewCollection()
    {
      return new SmartUniqueIdRowProviderCollection<T>(Element);
    }

    public override void Dispose()
    {
      base.Dispose();
      m_rowProviderByStringId = null;
    }
  }
}
