using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Represents a BELDAZA collection of row provider items with unique id identification
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISmartRowUniqueIdProviderCollection<T> : ISmartRowProviderCollection<T>, ISmartUniqueIdList<T> 
        where T : ISmartRowProvider
    {
        /// <summary>
        /// Renames item with the specified id to the new id. 
        /// </summary>
        /// <remarks>
        /// It expects new id not exist in the collection and behaviour otherwise is undefined.
        /// When renaming the item the corresponding row buffer is synchronized, i.e. written back to the database.
        /// </remarks>
        /// <param name="oldName">An old id to search for</param>
        /// <param name="newName">A new id to rename item to</param>
        void Rename(string oldName, string newName);

        /// <summary>
        /// Converts a collection into an enumerable collection of distinguishable items
        /// </summary>
        IEnumerable<IDistinguishable> AsDistinguishable();
    }
}
