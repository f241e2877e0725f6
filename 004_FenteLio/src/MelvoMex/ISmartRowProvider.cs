/*
 * Marks any item that exposes its underlying smart row.
 */
namespace FenteLio.MelvoMex
{
    public interface ISmartRowProvider
    {
        ISmartRow Row { get; }
    }
}
