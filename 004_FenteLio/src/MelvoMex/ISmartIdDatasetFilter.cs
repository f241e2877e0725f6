/*
 * Extends dataset filtering with query filters that select one item or a set of items by id.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    public interface ISmartIdDatasetFilter : ISmartDatasetFilter
    {
        IQueryFilter CreateFilterForSingleDatasetItem(string id);
        IQueryFilter CreateFilterForDatasetItems(IEnumerable<string> ids);
    }
}
