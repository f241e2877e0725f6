namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Tells whether an item may join a grid's items without repeating one already there.
    /// </summary>
    public interface INewItemUniquenessChecker<T>
    {
        bool IsUnique(T item);
        void Add(T item);
        void Remove(T item);
    }
}
