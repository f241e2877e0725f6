using ESRI.ArcGIS.Geodatabase;

namespace Beldaza.Core.Utils.Geoprocessing.Intersections
{
    /// <summary>
    /// Intersects the inner feature class with the container feature class
    /// </summary>
    public interface IQuickIntersectionClassConstructor
    {
        /// <summary>
        /// Creates a intersection feautureclass; a null filter takes every container feature.
        /// </summary>
        IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter);
    }
}
