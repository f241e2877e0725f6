namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A control that shows one item.
    /// </summary>
    public interface IItemPresentingControl<T>
    {
        T CurrentItem { get; set; }
    }
}
