using System;
using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Represents a Beldaza dataset object that contains items with associated unique ids
    /// </summary>
    public interface ISmartUniqueIdRowProviderDataset<T>: ISmartUniqueIdRowProviderDataset, ISmartRowProviderDataset, IDisposable, INamedItemDataset<T>, IObjectConstructorFactory<T> where T: ISmartRowProvider
    {
        /// <summary>
        /// Items keyed by unique id.
        /// </summary>
        ISmartRowUniqueIdProviderCollection<T> Items { get; }
        /// <summary>
        /// Ids of all stored items, not only the loaded ones.
        /// </summary>
        IEnumerable<string> GetAllStoredIds();
        /// <summary>
        /// Maps a stored object id to the item id.
        /// </summary>
        string GetStoredIdForOid(int oid);
        /// <summary>
        /// Maps a stored item id to its object id.
        /// </summary>
        int GetStoredOidForId(string id);
    }
}
