namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Implemented by items that are told apart by a string id.
    /// </summary>
    public interface IDistinguishable
    {
        /// <summary>
        /// The item's id.
        /// </summary>
        string ID { get; }
    }
}
