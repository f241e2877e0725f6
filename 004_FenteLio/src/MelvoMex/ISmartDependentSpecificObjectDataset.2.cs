namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Dataset interface for dependent BELDAZA data. Dependent means these kind 
    /// of data belongs to parent table. 
    /// </summary>
    /// <typeparam name="T">Type of its items</typeparam>
    public interface ISmartDependentSpecificObjectDataset<T> : ISmartDependentSpecificObjectDataset, ISmartRowProviderDataset, System.IDisposable, IObjectConstructorFactory<T> where T : ISmartRowProvider
    {
        /// <summary>
        /// Gets a collection of EDITABLE items associated with the CURRENT parent item
        /// </summary>
        ISmartRowProviderCollection<T> EditableItems { get; }

        /// <summary>
        /// Gets a collection of items associated with the CURRENT parent item
        /// </summary>
        ISmartRowProviderCollection<T> Items { get; }

        /// <summary>
        /// Loads data for the single parent item with the specified id
        /// </summary>
        void LoadForSingleParent(string parentId);

        /// <summary>
        /// Adds the item to the collection of EditableItems for the specified parent id
        /// </summary>
        /// <param name="item"></param>
        void AddToCurrentlyEditable(T item);

        /// <summary>
        /// Initializes an editable additional items for the specified parent identifier
        /// </summary>
        void InitializeEditableItemsForParent(string parentId);
    }
}
