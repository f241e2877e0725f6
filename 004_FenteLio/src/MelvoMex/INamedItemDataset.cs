namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A dataset of items that are found by their id.
    /// </summary>
    public interface INamedItemDataset<T>
    {
        ISmartList<T> Items { get; }

        /// <summary>
        /// True when an item with the given id is in the dataset.
        /// </summary>
        bool Exists(string id);
    }
}
