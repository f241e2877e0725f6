using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Ordered list that raises events on removal and change and can be bound to UI controls
    /// through DataSource.
    /// </summary>
    public interface ISmartList<T>: IEnumerable<T>
    {
        /// <summary>
        /// Adds an item to the end of the collection
        /// </summary>
        void Add(T item);

        /// <summary>
        /// Inserts an item at a specified position
        /// </summary>
        void Insert(int position, T item);

        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        void Remove(T item);

        /// <summary>
        /// Removes all items from a collection
        /// </summary>
        void RemoveAll();

        /// <summary>
        /// Gets an item at a position specified by index
        /// </summary>
        T this[int index] { get; }

        /// <summary>
        /// Removes all items from a collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets the count of items within the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// An event that is raised when an item was removed from a collection
        /// </summary>
        event EventHandler ItemRemoved;

        /// <summary>
        /// An event that is raised when all items has been removed from the collection
        /// </summary>
        event EventHandler AllItemsRemoved;

        /// <summary>
        /// An event that is raised when one of the collection items were modified
        /// </summary>
        event EventHandler ItemChanged;

        /// <summary>
        /// Gets a <see cref="IBindingList"/> that may be used to bind to GUI controls
        /// </summary>
        IBindingList DataSource { get; }
    }
}
