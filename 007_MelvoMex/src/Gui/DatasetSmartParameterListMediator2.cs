/*
 * The same as DatasetSmartParameterListMediator, but it only accepts item types that are also
 * enableable.
 */
using FenteLio;
using FenteLio.MelvoMex;

namespace MelvoMex.Gui
{
	public class DatasetSmartParameterListMediator2<T> : DatasetItemListMediator<T> where T : class, IDistinguishable, IRenamable, IEnableable
	{
		public DatasetSmartParameterListMediator2()
		{
			NewItemStrategy = new ListItemConstructionByNameStrategy<T>(this);
		}
	}
}
