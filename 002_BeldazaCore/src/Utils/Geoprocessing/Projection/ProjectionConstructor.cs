using System.Diagnostics.CodeAnalysis;
using System.IO;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessing;
using Beldaza.Core.Utils.Geoprocessing.Geoprocessor;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Utils.Geoprocessing.Projection
{
    /// <summary>
    /// Projects a featureclass from given spatial reference system and transformation to STEREOGRAPHICA-NP WGS84
    /// </summary>
    public class ProjectionConstructor
    {
        /// <summary>
        /// Optional; null falls back to a dummy progress bar in the geoprocessor.
        /// </summary>
        public ISmartProgressBar ProgressBar { get; set; }

        // Final featureclass name
        private const string RESULT_FEATURE_CLASS_NAME = @"projection";

        // Static target coordinate system
        private const string TARGET_COORD_SYSTEM =
            "PROJCS[\"North_Pole_Stereographic\",GEOGCS[\"GCS_WGS_1984_DWD\",DATUM[\"<custom>\",SPHEROID[\"<custom>\",6370040.0,0.0]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Stereographic_North_Pole\"],PARAMETER[\"False_Easting\",0.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",10.0],PARAMETER[\"Standard_Parallel_1\",60.0],UNIT[\"Kilometer\",1000.0]]";

        /// <summary>
        /// Projects a featureclass with given spatial reference. Optional geotransformation is needed
        /// </summary>
        /// <param name="sourceFeatureClass">Featureclass with any arbitrary spatial reference</param>
        /// <param name="targetSpatialReference">Source spatial reference</param>
        /// <param name="transformation">Geotransformation if needed</param>
        /// <exception cref="BeldazaGeoprocessingException">Throws when project tool fails</exception>
        public IFeatureClass CreateProjectionFeautureClass(IFeatureClass sourceFeatureClass,
                                                                  ISpatialReference targetSpatialReference,
                                                                  IGeoTransformation transformation)
        {
            // Create scratch for quick geoprocessing tools
            IWorkspace scratch;
            // Only the workspace object is kept after the provider is disposed; its path is used
            // for the output.
            using (var workspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratch = workspaceProvider.CreateWorkspace();
            }
            // The fixed result name means any earlier projection output in this scratch workspace
            // is deleted first.
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(scratch, RESULT_FEATURE_CLASS_NAME);

            // The synchronous geoprocessor is used so the internal layer exists when the Project
            // tool runs.
            using (var geoprocessor = new MainThreadGeoprocessor())
            {
                // Input name for geoprocesing tool
                QuickHelper.ConvertToInternalFeatureLayer(geoprocessor, sourceFeatureClass, "inputFeatureLayer", null);

                // Configure project tool
                var projectTool = new ESRI.ArcGIS.DataManagementTools.Project
                                      {
                                          in_dataset = @"inputFeatureLayer",
                                          out_coor_system = TARGET_COORD_SYSTEM,
                                          out_dataset = Path.Combine(scratch.PathName, RESULT_FEATURE_CLASS_NAME)
                                      };

                // Transformation needed
                if(transformation != null)
                {
                    // The transformation is passed by name only, so it must be one the tool
                    // recognizes.
                    projectTool.transform_method = transformation.Name;
                }

                // Throws OperationAbortedException on cancel or BeldazaGeoprocessingException on tool
                // errors; the internal layer is removed in those cases as well.
                var gpUtilities = new GPUtilitiesClass();
                try
                {
                    geoprocessor.Execute(projectTool, ProgressBar);
                }
                finally
                {
                    // Remove internal layers
                    // The layer must be removed, or the next call would find a stale
                    // "inputFeatureLayer".
                    gpUtilities.RemoveInternalLayer("inputFeatureLayer");
                }

                // Open result featureclass
                return (IFeatureClass) gpUtilities.OpenFromString(Path.Combine(scratch.PathName, RESULT_FEATURE_CLASS_NAME));
            }
        }
    }
}
