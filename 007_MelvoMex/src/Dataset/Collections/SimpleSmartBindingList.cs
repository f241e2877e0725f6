/*
 * A concrete SmartBindingList whose synchronization hooks do nothing, so it keeps no index beside
 * the bound list.
 */
namespace MelvoMex.Dataset.Collections
{
    public class SimpleSmartBindingList<T> : SmartBindingList<T>
    {
		#region Overrides of SmartBindingList<T>

		protected override void RemoveUnsynchronized(T item)
		{
		}

		protected override void InsertUnsynchronized(int position, T item)
		{
		}

		protected override void AddUnsynchronized(T item)
		{
		}

		#endregion
	}
}
