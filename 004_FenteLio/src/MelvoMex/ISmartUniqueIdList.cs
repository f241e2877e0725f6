/*
 * A smart list whose items can be looked up by string id.
 */
namespace FenteLio.MelvoMex
{
    public interface ISmartUniqueIdList<T> : ISmartList<T>
    {
        T GetById(string id);
        bool ContainsId(string id);
    }
}
