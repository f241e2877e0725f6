namespace FenteLio.MelvoMex
{
    /// <summary>
    /// A named, renamable item backed by a smart row.
    /// </summary>
    public interface ISmartParameter : IDistinguishable, IRenamable, ISmartRowProvider
    {
    }
}
