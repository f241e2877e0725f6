/*
 * Lets a distinguishable item take a new identifier through AssignId.
 */
namespace FenteLio.MelvoMex
{
    public interface IRenamable : IDistinguishable
    {
        void AssignId(string newId);
    }
}
