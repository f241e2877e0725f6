using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Builds query filters that select the rows belonging to one database element.
    /// </summary>
    public interface ISmartDatasetFilter
    {
        /// <summary>
        /// A reference to the element to use this dataset filter for
        /// </summary>
        IDatabaseElement Element { get; set; }

        /// <summary>
        /// Creates a valid query filter object for this element. 
        /// Identifies the whole dataset, preferably in a future-proof way
        /// </summary>
        /// <returns></returns>
        IQueryFilter CreateFilterForDatasetItems();
    }
}
