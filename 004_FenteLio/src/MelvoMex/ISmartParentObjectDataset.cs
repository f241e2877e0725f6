using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A dataset whose items own the items of dependent datasets; it tells them when its items are
    /// removed or renamed.
    /// </summary>
    public interface ISmartParentObjectDataset<T> : ISmartUniqueIdRowProviderDataset<T> where T : ISmartRowProvider
    {
        event EventHandler ItemRemoved;
        event EventHandler AllItemsRemoved;
        event EventHandler ItemRenamed;
    }
}
