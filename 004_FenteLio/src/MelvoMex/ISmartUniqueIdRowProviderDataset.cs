using System.Collections.Generic;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Represents a Beldaza dataset object that contains items with associated unique ids
    /// </summary>
    public interface ISmartUniqueIdRowProviderDataset : ISmartRowProviderDataset
    {
        /// <summary>
        /// Deletes the items with the given ids.
        /// </summary>
        void DeleteItems(IEnumerable<string> ids);
        /// <summary>
        /// Deletes the item with the given id.
        /// </summary>
        void DeleteSingleItem(string id);

        /// <summary>
        /// Loads item which has <paramref name="id"/> in the datasource.
        /// </summary>
        void LoadSingleItem(string id);
        /// <summary>
        /// Loads the items with the given ids from the datasource.
        /// </summary>
        void LoadItems(IEnumerable<string> ids);
    }
}
