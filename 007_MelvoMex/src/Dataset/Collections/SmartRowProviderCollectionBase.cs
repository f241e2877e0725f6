/*
 * Keeps a collection of row providers in two lists. One list holds every provider, including rows
 * marked Deleted. The other is a bindable data source that shows only the providers that are not
 * deleted. Changes made through Add, Insert and Remove update both lists, and
 * IsSynchronizingWithObservable stops the data source's own events from repeating them. Items a
 * bound control adds or deletes in the data source are passed back through the ListChanged and
 * ListChanging handlers. Each row carries a status, and ApplyAllRows writes deletes, then updates,
 * then inserts to the table through cursors before resetting the statuses. Subclasses supply the
 * per-row bookkeeping and queries through the abstract hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Collections
{
  public class RowProviderItemDeleteEventArgs<T> : EventArgs
  {
    public T Item { get; set; }
  }

  public class RowProviderItemRenameEventArgs<T> : EventArgs
  {
    public T Item { get; set; }

    public string OldId { get; set; }
  }

  public class RowProviderItemChangedEventArgs<T> : EventArgs
  {
    public T Item { get; set; }
  }


  /// <summary>
  /// Holds every row provider, including rows marked Deleted, and mirrors only the
  /// non-deleted ones into a bindable list for the screen.
  /// </summary>
  public abstract class SmartRowProviderCollectionBase<T> : ISmartRowProviderCollection<T>
    where T : ISmartRowProvider
  {
    /// <summary>
    /// Holds every provider, including Deleted ones; the indexer, Count and enumeration all read
    /// this list.
    /// </summary>
    protected IList<T> m_rowProviderList = new List<T>();
    /// <summary>
    /// Holds only providers that are not deleted, so its positions can differ from
    /// m_rowProviderList once any row is deleted.
    /// </summary>
    protected DataSourceForVisualization<T> m_visualizationDataSource;

    /// <summary>
    /// The ID field's table index, set by the IdFieldBeldazaName setter from FindEsriIndex.
    /// </summary>
    protected int m_idFieldIndex;
    protected string m_idFieldName;

    protected SmartRowProviderCollectionBase()
    {
      m_visualizationDataSource = new DataSourceForVisualization<T>();
      m_visualizationDataSource.ListChanged += OnDataSourceListChanged;
      m_visualizationDataSource.ListChanging += OnDataSourceListChanging;
    }

    /// <summary>
    /// Runs before a bound control deletes an item, while the item is still at e.NewIndex, so it
    /// can still be read. A Created row is dropped and any other row is marked Deleted.
    /// </summary>
    private void OnDataSourceListChanging(object sender, ListChangedEventArgs e)
    {
      if (IsSynchronizingWithObservable)
      {
        return;
      }

      if (e.ListChangedType == ListChangedType.ItemDeleted)
      {
        RemoveUnsynchronized(m_visualizationDataSource[e.NewIndex]);
      }
    }

    /// <summary>
    /// An item added through the binding, for example a new grid row, is inserted into the
    /// underlying collection at the same index. Errors are shown in a message box instead of being
    /// thrown into the binding code.
    /// </summary>
    private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
    {
      if (IsSynchronizingWithObservable)
      {
        return;
      }

      try
      {
        if (e.ListChangedType == ListChangedType.ItemAdded)
        {
          T addedRowProvider = m_visualizationDataSource[e.NewIndex];
          InsertUnsynchronized(e.NewIndex, addedRowProvider);
        }
      }
      catch (Exception exc)
      {
        Utils.CommonUtils.ShowErrorMessage(null, exc.ToString());
      }
    }

    /// <summary>
    /// True while this class edits the data source itself, so both data source handlers return
    /// early and do not apply the same change a second time.
    /// </summary>
    private bool IsSynchronizingWithObservable { get; set; }

    protected void SubscribeToChangedEvent(T rowProvider)
    {
      rowProvider.Row.RowValueChanged += OnContainedRowValueChanged;
    }

    protected void UnsubscribeFromChangedEvent(T rowProvider)
    {
      rowProvider.Row.RowValueChanged -= OnContainedRowValueChanged;
    }

    /// <summary>
    /// A change to the ID field, or to a field that cannot be found, resets the bindings even when
    /// the row is not shown; other changes reset them only for a shown row. The subclass hook then
    /// runs, and ItemChanged is raised with default(T) when the row is not in the data source.
    /// </summary>
    private void OnContainedRowValueChanged(ISmartRow sender, int valueIndex, object previousValue)
    {
      var field = sender.Element.Fields[valueIndex];
      int observableRowIndex = GetObservableIndexForRow(sender);
      var itemToNotify = observableRowIndex < 0 ? default(T) : m_visualizationDataSource[observableRowIndex];

      if (field == null || field.InternalName == sender.Element.Fields.IdFieldName)
      {
        m_visualizationDataSource.ResetBindings();
      }
      else if (observableRowIndex >= 0)
      {
        m_visualizationDataSource.ResetBindings();
      }

      OnRowValueChanged(sender, valueIndex, previousValue);
      OnItemChanged(itemToNotify);
    }

    /// <summary>
    /// Finds the row by reference in the data source and returns -1 when it is not shown.
    /// </summary>
    private int GetObservableIndexForRow(ISmartRow row)
    {
      for (int i = 0; i < m_visualizationDataSource.Count; i++)
      {
        if (m_visualizationDataSource[i].Row == row)
        {
          return i;
        }
      }

      return -1;
    }

    protected virtual void OnRowValueChanged(ISmartRow sender, int valueIndex, object previousValue)
    { }

    /// <summary>
    /// Used when a row arrives whose oid is already in the collection.
    /// </summary>
    protected void UpdateExistingRowByNew(T existingRowProvider, T newRowProvider)
    {
      // Only a row marked deleted may be replaced by a new row with the same oid; it is revived as
      // Modified and shown again.
      if (existingRowProvider.Row.RowStatus == SmartRowStatus.Deleted) {
        existingRowProvider.Row.FromSmartRow(newRowProvider.Row);
        existingRowProvider.Row.RowStatus = SmartRowStatus.Modified;
        AddRowProviderToObservableList(existingRowProvider);
      } else {
        throw new ArgumentException("There is a row with the same oid in collection");
      }
    }

    protected abstract void RegisterNewRowAction(T rowProvider);

    /// <summary>
    /// Adds the provider to the full list and runs the subclass hook, but does not touch the data
    /// source.
    /// </summary>
    protected void RegisterNewRow(T rowProvider)
    {
      RegisterNewRowSilent(rowProvider);
    }

    private void RegisterNewRowSilent(T rowProvider)
    {
      AddRowProviderToList(rowProvider);
      RegisterNewRowAction(rowProvider);
    }

    protected void RegisterNewRow(T rowProvider, int insertPosition)
    {
      InsertRowProviderToList(insertPosition, rowProvider);
      RegisterNewRowAction(rowProvider);
    }

    protected void AddRowProviderToList(T rowProvider)
    {
      m_rowProviderList.Add(rowProvider);
      SubscribeToChangedEvent(rowProvider);
    }

    private void RemoveRowProviderFromList(T rowProvider)
    {
      m_rowProviderList.Remove(rowProvider);
      UnsubscribeFromChangedEvent(rowProvider);
    }

    protected void InsertRowProviderToList(int position, T rowProvider)
    {
      m_rowProviderList.Insert(position, rowProvider);
      SubscribeToChangedEvent(rowProvider);
    }

    protected abstract ISmartRowProviderCollection<T> MakeNewCollection();

    /// <summary>
    /// Copies references to every provider, including Deleted ones, into a fresh collection through
    /// its Add. Deleted providers end up in the clone's full list but not in its data source.
    /// </summary>
    public ISmartRowProviderCollection<T> Clone(bool shallowClone)
    {
      var clonedCollection = MakeNewCollection();

      for (int i = 0; i < m_rowProviderList.Count; i++)
      {
        clonedCollection.Add(this[i]);
      }

      return clonedCollection;
    }

    #region ISmartRowProviderCollection

    public IDatabaseElement Element { get; protected set; }

    #endregion

    #region IList<T> Members

    public void Add(T row)
    {
      AddUnsynchronized(row);
      AddRowProviderToObservableList(row);
    }

    /// <summary>
    /// Deleted rows are skipped so they never appear on screen.
    /// </summary>
    private void AddRowProviderToObservableList(T rowProvider)
    {
      IsSynchronizingWithObservable = true;
      try
      {
        if (rowProvider.Row.RowStatus != SmartRowStatus.Deleted)
        {
          m_visualizationDataSource.Add(rowProvider);
        }
      }
      finally
      {
        IsSynchronizingWithObservable = false;
      }
    }

    private void InsertRowProviderToObservableList(int position, T rowProvider)
    {
      IsSynchronizingWithObservable = true;
      try
      {
        if (rowProvider.Row.RowStatus != SmartRowStatus.Deleted)
        {
          m_visualizationDataSource.Insert(position, rowProvider);
        }
      }
      finally
      {
        IsSynchronizingWithObservable = false;
      }
    }

    private void RemoveRowProviderFromObservableList(T rowProvider)
    {
      IsSynchronizingWithObservable = true;

      try
      {
        m_visualizationDataSource.Remove(rowProvider);
      }
      finally
      {
        IsSynchronizingWithObservable = false;
      }
    }

    /// <summary>
    /// A position at or past the end of the data source appends the row there instead of inserting
    /// it.
    /// </summary>
    public void Insert(int position, T rowProvider)
    {
      InsertUnsynchronized(position, rowProvider);

      if (position >= m_visualizationDataSource.Count)
      {
        AddRowProviderToObservableList(rowProvider);
      }
      else
      {
        InsertRowProviderToObservableList(position, rowProvider);
      }
    }

    protected abstract void AddUnsynchronized(T rowProvider);
    protected abstract void InsertUnsynchronized(int position, T rowProvider);

    /// <summary>
    /// A Created row is dropped from the lists and any other row is marked Deleted. Either way it
    /// leaves the data source, and ItemRemoved is raised afterwards.
    /// </summary>
    public void Remove(T rowProvider)
    {
      RemoveUnsynchronized(rowProvider);
      RemoveRowProviderFromObservableList(rowProvider);
      OnItemRemoved(rowProvider);
    }

    public void RemoveAll()
    {
      // Iterates over a copy, because removing a Created row changes the list.
      foreach (var rowProvider in new List<T>(m_rowProviderList))
      {
        RemoveUnsynchronized(rowProvider);
      }

      // The data source is emptied in one step after the loop, because rows marked Deleted stay in
      // the full list.
      ClearVisualizationDataSource();

      OnAllItemsRemoved();
    }

    private void RemoveUnsynchronized(T rowProvider)
    {
      // A Created row was never stored, so it is dropped; a stored row is only marked Deleted, so
      // ApplyAllRows can delete it from the table.
      if (rowProvider.Row.RowStatus == SmartRowStatus.Created)
      {
         RemoveItemFromCollectionLists(rowProvider);
      }
      else
      {
        rowProvider.Row.RowStatus = SmartRowStatus.Deleted;
      }
    }

    private void RemoveItemFromCollectionLists(T rowProvider)
    {
      RemoveRowProviderFromList(rowProvider);
      RemoveCreatedRowProviderAction(rowProvider);
    }

    protected abstract void RemoveCreatedRowProviderAction(T rowProvider);

    public T this[int index]
    {
      get
      {
        return m_rowProviderList[index];
      }
    }

    /// <summary>
    /// Unsubscribes from every row and empties both lists without changing any status or raising
    /// ItemRemoved. Rows dropped this way are therefore not deleted by a later ApplyAllRows.
    /// </summary>
    public virtual void Clear()
    {
      foreach (var rowProvider in m_rowProviderList)
      {
        UnsubscribeFromChangedEvent(rowProvider);
      }

      m_rowProviderList.Clear();

      ClearVisualizationDataSource();
    }

    /// <summary>
    /// Wraps the Clear in the ISupportInitialize BeginInit and EndInit pair, and EndInit runs even
    /// if Clear throws.
    /// </summary>
    private void ClearVisualizationDataSource()
    {
      ((ISupportInitialize)m_visualizationDataSource).BeginInit();
      try
      {
        m_visualizationDataSource.Clear();
      }
      finally
      {
        ((ISupportInitialize)m_visualizationDataSource).EndInit();
      }
    }

    /// <summary>
    /// Drops every matching provider outright, whatever its status, and registers the replacements
    /// without adding them to the data source. A single reset notification is raised at the end
    /// instead of one notification per item.
    /// </summary>
    public virtual void ReplaceItems(Predicate<T> selector, IEnumerable<T> replacementItems)
    {
      foreach (var item in m_rowProviderList.Where(item => selector(item)).ToList())
      {
        RemoveItemFromCollectionLists(item);
      }

      foreach (var item in replacementItems)
      {
        RegisterNewRowSilent(item);
      }

      m_visualizationDataSource.RaiseOnListChangedReset();
    }

    public int Count
    {
      get { return m_rowProviderList.Count; }
    }

    #endregion

    /// <summary>
    /// Builds a new collection through MakeNewCollection and adds to it, by reference, each
    /// provider whose status matches.
    /// </summary>
    public ISmartRowProviderCollection<T> CollectRowsOfStatus(SmartRowStatus status)
    {
      var statusCollection = MakeNewCollection();
      foreach (var rowProvider in this)
      {
        if (rowProvider.Row.RowStatus == status)
        {
          statusCollection.Add(rowProvider);
        }
      }

      return statusCollection;
    }

    public abstract IQueryFilter MakeStandardQuery();

    public abstract T GetByOID(int oid);

    /// <summary>
    /// Element must be set before a non-empty name is assigned. A null or empty name leaves the
    /// stored index unchanged.
    /// </summary>
    public string IdFieldBeldazaName
    {
      get { return m_idFieldName; }
      set
      {
        m_idFieldName = value;

        if (!string.IsNullOrEmpty(m_idFieldName))
        {
          m_idFieldIndex = Element.Fields.FindEsriIndex(m_idFieldName);
        }
      }
    }

    /// <summary>
    /// Order matters: deletes first, then updates, then PostUpdateAction, then inserts. A null
    /// query filter skips the delete or update phase.
    /// </summary>
    public void ApplyAllRows()
    {
      IDatabaseElement element = Element;
      ISmartRowProviderCollection<T> deletedRows = CollectRowsOfStatus(SmartRowStatus.Deleted);
      IQueryFilter deletedRowsFilter = deletedRows.MakeStandardQuery();
      if (deletedRowsFilter != null)
      {
        using (SmartRowCursor updateCursor = SmartRowCursor.MakeUpdateCursor(element.EsriTable, deletedRowsFilter))
        {
          foreach (IRow row in updateCursor.Rows)
          {
            // The subclass sees each matching table row before it is deleted.
            DeleteRowAction(row);
            updateCursor.DeleteCurrent();
          }
        }

        foreach (T deletedRow in deletedRows)
        {
          // Marking the row Created first makes Remove drop it from the lists instead of marking it
          // Deleted again.
          deletedRow.Row.RowStatus = SmartRowStatus.Created;
          Remove(deletedRow);
        }
      }

      ISmartRowProviderCollection<T> updatedRows = CollectRowsOfStatus(SmartRowStatus.Modified);
      IQueryFilter updatedRowsFilter = updatedRows.MakeStandardQuery();
      if (updatedRowsFilter != null)
      {
        using (SmartRowCursor updateCursor = SmartRowCursor.MakeUpdateCursor(element.EsriTable, updatedRowsFilter))
        {
          foreach (IRow row in updateCursor.Rows)
          {
            // Matches each table row to its provider by OID, lets the subclass read the stored
            // row, and only then overwrites it with the provider's values.
            T updatedRow = updatedRows.GetByOID(row.OID);
            UpdateRowAction(row, updatedRow);
            updatedRow.Row.ToRowBuffer(row);
            updateCursor.UpdateCurrent();
          }
        }

        foreach (T updatedRow in updatedRows)
        {
          updatedRow.Row.RowStatus = SmartRowStatus.Unchanged;
        }
      }

      PostUpdateAction();

      // Apply inserts
      var insertedRows = CollectRowsOfStatus(SmartRowStatus.Created);
      if (insertedRows.Count > 0)
      {
        using (SmartRowCursor insertCursor = SmartRowCursor.MakeInsertCursor(element.EsriTable))
        {
          foreach (T insertedRow in insertedRows)
          {
            IRowBuffer buffer = element.EsriTable.CreateRowBuffer();
            insertedRow.Row.ToRowBuffer(buffer);

            // The new object id is passed back to the row through OnNewRowInserted. All inserted
            // rows are marked Unchanged only after the cursor is disposed.
            int oid = insertCursor.InsertRow(buffer);
            insertedRow.Row.OnNewRowInserted(oid);
          }
        }

        foreach (T insertedRow in insertedRows)
        {
          insertedRow.Row.RowStatus = SmartRowStatus.Unchanged;
        }
      }
    }

    protected abstract void DeleteRowAction(IRow row);
    protected abstract void UpdateRowAction(IRow row, T beldazaRow);
    protected abstract void PostUpdateAction();

    public bool CheckIfCollectionHasBeenUpdated()
    {
      // True when any row is Created, Modified or Deleted, meaning there are unsaved changes.
      return this.Any(rowProvider => rowProvider.Row.RowStatus != SmartRowStatus.Unchanged);
    }

    public IBindingList DataSource
    {
      get
      {
        return m_visualizationDataSource;
      }
    }

    /// <summary>
    /// Although declared as EventHandler, it is raised with
    /// RowProviderItemDeleteEventArgs&lt;T&gt;, so handlers must cast the arguments.
    /// </summary>
    public event EventHandler ItemRemoved;

    protected void OnItemRemoved(T rowProvider)
    {
      var handler = ItemRemoved;
      if (handler != null)
      {
        handler(this, new RowProviderItemDeleteEventArgs<T> { Item = rowProvider });
      }
    }

    public event EventHandler AllItemsRemoved;
    protected void OnAllItemsRemoved()
    {
      var handler = AllItemsRemoved;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    public event EventHandler ItemChanged;

    protected void OnItemChanged(T rowProvider)
    {
      var handler = ItemChanged;
      if (handler != null)
      {
        handler(this, new RowProviderItemChangedEventArgs<T> { Item = rowProvider });
      }
    }

    #region IEnumerable<T> Members

    public IEnumerator<T> GetEnumerator()
    {
      return m_rowProviderList.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Clears the lists, detaches from the data source events and nulls both fields, so the
    /// collection cannot be used afterwards.
    /// </summary>
    public virtual void Dispose()
    {
      Clear();

      if (m_visualizationDataSource != null)
      {
        m_visualizationDataSource.ListChanged -= OnDataSourceListChanged;
        m_visualizationDataSource.ListChanging -= OnDataSourceListChanging;
      }

      m_rowProviderList = null;
      m_visualizationDataSource = null;
    }

    #endregion
  }
}
