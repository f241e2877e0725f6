namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Marks a dataset that keeps track of its items' changes.
    /// </summary>
    public interface IItemsTrackingObjectDataset
    {
    }
}
