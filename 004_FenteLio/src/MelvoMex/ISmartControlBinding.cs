using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Binds form controls to an item of type T; dispose it to detach the binding.
    /// </summary>
    public interface ISmartControlBinding<T> : IDisposable where T:class
    {
        /// <summary>
        /// Initializes the binding
        /// </summary>
        void Initialize();

        /// <summary>
        /// Called after the binding item has been changed to update controls with the new item data
        /// </summary>
        void OnItemChanged(T item);
    }
}
