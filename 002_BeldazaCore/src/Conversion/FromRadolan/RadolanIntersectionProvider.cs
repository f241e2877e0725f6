/*
 * Intersects the RADOLAN polygon grid with a target feature class and returns the intersection as
 * a new feature class. When a transformation is given, the RADOLAN class is first projected into
 * the target's spatial reference. A COMException from that step is rethrown as
 * RadolanConversionException, naming both spatial references and the transformation. Without a
 * transformation, the RADOLAN class is used as it is. The cluster tolerance comes from the spatial
 * reference of the RADOLAN class actually intersected, which is the projected one when projection
 * took place.
 */
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Properties;
using Beldaza.Core.Utils.Geoprocessing.Intersections;
using Beldaza.Core.Utils.Geoprocessing.Projection;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Utils;

namespace Beldaza.Core.Conversion.FromRadolan
{
    internal class RadolanIntersectionProvider
    {
        public IFeatureClass CreateIntersectionFeatureClassWithRadolanGrid(IFeatureClass radolanFeatureClass,
                                                                           IFeatureClass rasterFeatureClass,
                                                                           IGeoTransformation transformation,
                                                                           ISmartProgressBar progressBar)
        {
            IFeatureClass radolanFcCoordinateSystem;
            // A null transformation means no projection, so the two classes are expected to share
            // a coordinate system already.
            if (transformation == null)
            {
                radolanFcCoordinateSystem = radolanFeatureClass;
            }
            else
            {
                try
                {
                    var pc = new ProjectionConstructor();
                    radolanFcCoordinateSystem = pc.CreateProjectionFeautureClass(radolanFeatureClass,
                                                                                 ((IGeoDataset) rasterFeatureClass).
                                                                                     SpatialReference,
                                                                                 transformation);
                }
                catch (COMException)
                {
                    throw new RadolanConversionException(
                        string.Format(Resources.FAILED_TO_PROJECT_RADOLAN_FEATURE_CLASS,
                                      ((IGeoDataset) radolanFeatureClass).SpatialReference.Name,
                                      ((IGeoDataset) rasterFeatureClass).SpatialReference.Name,
                                      transformation.Name));
                }
            }

            // The target class is the container and the RADOLAN grid the inner class, with the
            // result built by calling CreateIntersection through the interface.
            return ((IQuickIntersectionClassConstructor) new QuickIntersectionClassConstructor
                       {
                           ContainerClass = rasterFeatureClass,
                           InnerClass = radolanFcCoordinateSystem,
                           ProgressBar = progressBar,
                           AttributeJoiningPolicy = QuickIntersectionAttributes.ContainerClassAttribute,
                           OutputGeometryType = QuickIntersectionOutputGeometry.KeepInnerClassShape,
                           ClusterTolerance = GeometryUtils
                                .GetSpatialReferenceTolerance(
                                    GdbUtils.GetSpatialReference(radolanFcCoordinateSystem))
                       }).CreateIntersection(null);
        }
    }
}
