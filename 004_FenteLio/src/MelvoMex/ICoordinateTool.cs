namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A map tool that hands each picked map point to its receiver, tagged with OwnerName.
    /// </summary>
    public interface ICoordinateTool
    {
        ICoordinateToolReceiver CoordinateReceiver { get; set; }
        string OwnerName { get; set; }
    }
}
