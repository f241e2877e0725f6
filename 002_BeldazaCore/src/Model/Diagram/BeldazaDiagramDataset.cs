using System;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// &lt;summary xml:lang=&quot;ru&quot;&gt;
    /// Класс, описывающий набор диаграмм
    /// &lt;/summary&gt;
    /// </summary>
    internal class BeldazaDiagramDataset : INamedItemDataset<IBeldazaDiagram>, IDisposable
    {
        /// <summary>
        ///  Инициализирует новый экземпляр класса <see cref="BeldazaDiagramDataset"/>.
        /// </summary>
        public BeldazaDiagramDataset()
        {
            // Both handlers are attached here and detached in Dispose, so the collection's removal
            // events are forwarded as this dataset's own events for as long as it lives.
            Items = new SmartUniqueIdBindingList<IBeldazaDiagram>();
            Items.AllItemsRemoved += OnAllItemsRemoved;
            Items.ItemRemoved += OnItemRemoved;
        }

        #region Implementation of INamedItemDataset<IBeldazaDiagram>

        /// <summary>
        /// Gets collection of items
        /// </summary>
        ISmartList<IBeldazaDiagram> INamedItemDataset<IBeldazaDiagram>.Items
        {
            get { return Items; }
        }

        /// <summary>
        /// Коллекция диаграмм
        /// </summary>
        public ISmartUniqueIdList<IBeldazaDiagram> Items { get; set; }

        /// <summary>
        /// Добавляет новую диаграмму в набор
        /// </summary>
        public void Add(IBeldazaDiagram diagram)
        {
            Items.Add(diagram);
        }

        /// <summary>
        /// Удаляет диаграмму из набора
        /// </summary>
        public void Remove(IBeldazaDiagram diagram)
        {
            Items.Remove(diagram);
        }

        /// <summary>
        /// Проверяет, присутствует ли в ДИАНА диаграмма с указанным ID в наборе
        /// </summary>
        public bool Exists(String id)
        {
            return Items.ContainsId(id);
        }

        /// <summary>
        /// True - если набор пустой, иначе - False
        /// </summary>
        public bool IsEmpty
        {
            get { return Items.Count == 0; }
        }

        #endregion

        /// <summary>
        /// Удаляет все диаграмы из набора и освобождает выделенные ресурсы.
        /// </summary>
        public void Clear()
        {
            // Each diagram is disposed before the list is cleared, because after Clear the
            // references would no longer be reachable from this set.
            foreach (var diagram in Items)
            {
                diagram.Dispose();
            }

            // Clearing raises AllItemsRemoved, which is forwarded to subscribers after every
            // diagram has already been disposed.
            Items.Clear();
        }

        /// <summary>
        /// Обновляет графики всех диаграм.
        /// </summary>
        public void Update()
        {
            foreach (var diagram in Items)
            {
                diagram.Update();
            }
        }

        private void OnItemRemoved(object sender, EventArgs eventArgs)
        {
            OnDatasetItemRemoved(eventArgs);
        }

        private void OnAllItemsRemoved(object sender, EventArgs eventArgs)
        {
            OnAllDatasetItemsRemoved(eventArgs);
        }

        /// <summary>
        /// ItemRemoved event notification.
        /// </summary>
        public event EventHandler ItemRemoved;

        /// <summary>
        /// Handle ItemRemoved event, notifies On item removed.
        /// </summary>
        private void OnDatasetItemRemoved(EventArgs e)
        {
            // The handler is copied to a local first so that an unsubscribe on another thread
            // between the null check and the call cannot turn it into a null call.
            var handler = ItemRemoved;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// AllItemsRemoved event notification.
        /// </summary>
        public event EventHandler AllItemsRemoved;

        /// <summary>
        /// Handle AllItemsRemoved event, notifies On all items removed.
        /// </summary>
        private void OnAllDatasetItemsRemoved(EventArgs e)
        {
            var handler = AllItemsRemoved;
            if (handler != null) handler(this, e);
        }

        #region Implements IDisposeable

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Clearing happens before the handlers are detached, so subscribers still receive
            // AllItemsRemoved for a non-empty set.
            if (!IsEmpty) Clear();

            if (Items != null)
            {
                Items.AllItemsRemoved -= OnAllItemsRemoved;
                Items.ItemRemoved -= OnItemRemoved;
            }

            // Only the explicit Dispose path passes true, so finalization is suppressed only then.
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
