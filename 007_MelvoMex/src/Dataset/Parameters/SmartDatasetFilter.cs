/*
 * Builds geodatabase query filters that choose which rows a dataset loads. Each filter is bound to
 * the database element whose fields it names.
 */
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Parameters
{
    public abstract class SmartDatasetFilter : ISmartDatasetFilter
    {
        public IDatabaseElement Element { get; set; }

        public abstract IQueryFilter CreateFilterForDatasetItems();
    }

    public class WholeDatasetFilter : SmartDatasetFilter
    {
        public override IQueryFilter CreateFilterForDatasetItems()
        {
            // An empty where clause, so every row of the element is selected.
            return GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
        }
    }

    public class SimpleSubtypeDatasetFilter : SmartDatasetFilter, ISmartSubtypeDatasetFilter
    {
        public object SubtypeValue { get; set; }
        public string SubtypeFieldName { get; set; }

        public override IQueryFilter CreateFilterForDatasetItems()
        {
            // SubtypeValue is compared as text through ToString, so it must be set and not null
            // before this is called.
            return GdbUtils.CreateQueryFilter(
                                   string.Empty,
                                   QueryConstructor.FieldEquals(Element, SubtypeFieldName, SubtypeValue.ToString())
                                );
        }
    }
}
