/*
 * Concrete list box mediator whose Add button asks for a name and creates the item through
 * ListItemConstructionByNameStrategy.
 */
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
	public class DatasetSmartParameterListMediator<T> : DatasetItemListMediator<T> where T : class, IDistinguishable, IRenamable
	{
		public DatasetSmartParameterListMediator()
		{
			NewItemStrategy = new ListItemConstructionByNameStrategy<T>(this);
		}
	}
}
