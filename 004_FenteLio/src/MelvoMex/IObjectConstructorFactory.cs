namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Creates new items of a dataset.
    /// </summary>
    public interface IObjectConstructorFactory<T>
    {
        /// <summary>
        /// A new item, not yet added to the dataset.
        /// </summary>
        T CreateNewItem();
    }
}
