using System;
using System.IO;
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using Beldaza.Core.Utils.Geoprocessing.Geoprocessor;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Utils.Geoprocessing.Intersections
{
    /// <summary>
    /// Quickly creates intersections for given featureclasses
    /// </summary>
    public class QuickIntersectionClassConstructor : BaseQuickIntersectionClassConstructor
    {
        public QuickIntersectionClassConstructor()
        {
            // -1 marks the tolerance as unset, so the tool's own default applies until a value of
            // 0 or more is assigned.
            ClusterTolerance = -1;
        }

        /// <summary>
        /// Creates a intersection feautureclass with query filters.
        /// </summary>
        /// <param name="containerQueryFilter">Optional queryfilter for the container</param>
        /// <param name="innerQueryFilter">Optional queryfilter for the inner class</param>
        public override IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter)
        {
            // Create scratch for quick geoprocessing tools
            IWorkspace scratch;
            using (var workspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratch = workspaceProvider.CreateWorkspace();
            }

            using(var geoprocessor = new MainThreadGeoprocessor())
            {
                // ContainerClass and InnerClass must both be set before calling, or layer creation
                // fails.
                QuickHelper.ConvertToInternalFeatureLayer(geoprocessor, ContainerClass, "container_layer", containerQueryFilter);
                QuickHelper.ConvertToInternalFeatureLayer(geoprocessor, InnerClass, "inner_Layer", innerQueryFilter);

                // Configure intersect tool
                var intersectTool = new Intersect
                                        {
                                            join_attributes = GetJoinAttributesValue(),
                                            in_features = String.Format("{0} ; {1}", "container_layer", "inner_Layer"), 
                                            out_feature_class = Path.Combine(scratch.PathName, 
                                                                             RESULT_FEATURE_CLASS_NAME + ((IDataset) InnerClass).Name), 
                                            output_type = GetOutputGeometryType()
                                        };

                // Zero counts as a valid explicit tolerance; only negative values are skipped.
                if(ClusterTolerance >= 0)
                {
                    intersectTool.cluster_tolerance = ClusterTolerance;
                }

                // The internal layers are removed even if execution throws, since the next run
                // reuses the same names.
                var gpUtilities = new GPUtilitiesClass();
                try
                {
                    geoprocessor.Execute(intersectTool, ProgressBar);
                }
                finally
                {
                    // Remove internal layers
                    // Both layer names are fixed, so removing them here is what lets the next
                    // intersection run cleanly.
                    gpUtilities.RemoveInternalLayer("container_layer");
                    gpUtilities.RemoveInternalLayer("inner_Layer");
                }

                // Open result featureclass
                return (IFeatureClass) gpUtilities.OpenFromString(Path.Combine(scratch.PathName,
                                                                               RESULT_FEATURE_CLASS_NAME +
                                                                               ((IDataset) InnerClass).Name));
            }
        }

        /// <summary>
        /// Returns the join attribute value depending on the current attribute policy
        /// </summary>
        /// <exception cref="Exception">Throws when no policy is defined</exception>
        private string GetJoinAttributesValue()
        {
            // These strings are the keyword values accepted by the Intersect tool's
            // join_attributes parameter.
            switch(AttributeJoiningPolicy)
            {
                case QuickIntersectionAttributes.All:
                    return "ALL";
                case QuickIntersectionAttributes.OnlyFeatureIDs:
                    return "ONLY_FID";
                default:
                    // Reached only for enum values outside the listed members.
                    throw new Exception("Invalid attribute joining policy");
            }
        }

        /// <summary>
        /// Returns the outputtype depending on the current outputtype policy
        /// </summary>
        /// <exception cref="Exception">Throws when no policy is defined</exception>
        private string GetOutputGeometryType()
        {
            // These strings are the keyword values of the Intersect tool's output_type parameter.
            switch(OutputGeometryType)
            {
                case QuickIntersectionOutputGeometry.Input:
                    return "INPUT";
                case QuickIntersectionOutputGeometry.Line:
                    return "LINE";
                case QuickIntersectionOutputGeometry.Point:
                    return "POINT";
                default:
                    throw new Exception("Invalid output geometry type");
            }
        }

        /// <summary>
        /// Intersects a feature class with itself
        /// </summary>
        public override IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter)
        {
            // Create scratch for quick geoprocessing tools
            IWorkspace scratch;
            using (var workspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratch = workspaceProvider.CreateWorkspace();
            }

            using (var geoprocessor = new MainThreadGeoprocessor())
            {
                // With a single input, Intersect reports where features of the same class overlap
                // each other.
                QuickHelper.ConvertToInternalFeatureLayer(geoprocessor, ContainerClass, "container_layer", containerQueryFilter);

                // Configure intersect tool
                var intersectTool = new Intersect
                {
                    join_attributes = GetJoinAttributesValue(),
                    in_features = "container_layer",
                    out_feature_class = Path.Combine(scratch.PathName,
                                                     RESULT_FEATURE_CLASS_NAME + ((IDataset) ContainerClass).Name),
                    output_type = GetOutputGeometryType()
                };

                if (ClusterTolerance >= 0)
                {
                    intersectTool.cluster_tolerance = ClusterTolerance;
                }

                var gpUtilities = new GPUtilitiesClass();
                try
                {
                    geoprocessor.Execute(intersectTool, ProgressBar);
                }
                finally
                {
                    // Remove internal layers
                    gpUtilities.RemoveInternalLayer("container_layer");
                }
                
                // Open result featureclass
                return (IFeatureClass)gpUtilities.OpenFromString(Path.Combine(scratch.PathName,
                                                                               RESULT_FEATURE_CLASS_NAME +
                                                                               ((IDataset) ContainerClass).Name));
            }
        }
    }
}
