using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Utils.Geoprocessing.Intersections
{
    /// <summary>
    /// Provides basic properties and members needed for quick intersection subtypes
    /// </summary>
    public abstract class BaseQuickIntersectionClassConstructor : IQuickIntersectionClassConstructor
    {
        // Final featureclass name
        protected const string RESULT_FEATURE_CLASS_NAME = @"intersection";

        /// <summary>
        /// Creates a intersection feautureclass with query filters.
        /// </summary>
        /// <param name="containerQueryFilter">Optional queryfilter for the container</param>
        /// <param name="innerQueryFilter">Optional queryfilter for the inner class</param>
        public abstract IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter);

        /// <summary>
        /// Creates a intersection feautureclass without query filters.
        /// </summary>
        public IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter)
        {
            // A null inner filter means every inner feature takes part.
            return CreateIntersection(containerQueryFilter, null);
        }

        /// <summary>
        /// Intersects a feature class with itself
        /// </summary>
        public abstract IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter);

        /// <summary>
        /// Default Constructor
        /// </summary>
        protected BaseQuickIntersectionClassConstructor()
        {
            // The defaults here must match the ones in ResetToDefault.
            AttributeJoiningPolicy = QuickIntersectionAttributes.All;
            OutputGeometryType = QuickIntersectionOutputGeometry.Input;
        }

        /// <summary>
        /// Resets this instance to default. Means set all member variables to null/
        /// </summary>
        public virtual void ResetToDefault()
        {
            // ClusterTolerance is not reset, so a tolerance set earlier stays in effect.
            ProgressBar = null;
            ContainerClass = null;
            InnerClass = null;
            AttributeJoiningPolicy = QuickIntersectionAttributes.All;
            OutputGeometryType = QuickIntersectionOutputGeometry.Input;
        }

        /// <summary>
        /// Negative values mean the tool's default tolerance is used; the concrete constructor
        /// starts at -1.
        /// </summary>
        public double ClusterTolerance { get; set; }

        public ISmartProgressBar ProgressBar { get; set; }
        public IFeatureClass ContainerClass { get; set; }
        public IFeatureClass InnerClass { get; set; }

        public QuickIntersectionAttributes AttributeJoiningPolicy { get; set; }
        public QuickIntersectionOutputGeometry OutputGeometryType { get; set; }
    }
}
