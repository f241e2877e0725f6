/*
 * Adds no members; it only narrows the list mediator to items that are also enableable.
 */
using FenteLio;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
	public abstract class DatasetEnableableItemListMediator<T> : DatasetItemListMediator<T> where T : class, IDistinguishable, IRenamable, IEnableable
	{
	}
}
