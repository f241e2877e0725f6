namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Marks a grid strategy that shows a list of items of type T.
    /// </summary>
    public interface IListDataGridViewStrategy<T>
    {
    }
}
