using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.esriSystem;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Miscellaneous utilities related for geometry manipulation.
    /// </summary>
    public static class GeometryUtils
    {
        public const string GEOMETRY_ENVIRONMENT_PROG_ID = @"esriGeometry.GeometryEnvironment";
        public const string SPATIAL_REFERENCE_ENVIRONMENT_PROG_ID = @"esriGeometry.SpatialReferenceEnvironment";

        private const Int64 DEFAULT_MAX_PROJECTED_DOMAIN_SIZE = 900000000000;

        /// <summary>
        /// Returns an instance of singleton IGeometryEnvironment class cast to IGeometryEnvironment.
        /// </summary>
        public static IGeometryEnvironment GetGeometryEnvironment()
        {
            return new GeometryEnvironmentClass();
        }

        /// <summary>
        /// Tests a geometry to see if it is NULL or of zero length.
        /// </summary>
        public static bool IsNullOrEmpty(this IGeometry geometry)
        {
            return geometry == null || geometry.IsEmpty;
        }

        public static bool IsEmptyArea(IGeometry geometry)
        {
            if (geometry is IArea)
            {
                return ((IArea)geometry).Area == 0;
            }

            return false;
        }

        public static bool Equals(IGeometry left, IGeometry right)
        {
            if (left != null && right != null && left.GeometryType == right.GeometryType)
            {
                // Two empty geometries of the same type are equal; a null on either side is never
                // equal to anything.
                if (left.IsEmpty && right.IsEmpty)
                {
                    return true;
                }

                if (!left.IsEmpty && !right.IsEmpty)
                {
                    if (((IRelationalOperator)left).Equals(right))
                    {
                        return true;
                    }

                    if (left.GeometryType == esriGeometryType.esriGeometryPoint)
                    {
                        IPoint leftPoint = (IPoint)left;
                        IPoint rightPoint = (IPoint)right;

                        // When the relational test says no, points are compared by raw X, Y and Z,
                        // and two NaN Z values count as equal.
                        return leftPoint.X == rightPoint.X && leftPoint.Y == rightPoint.Y && (leftPoint.Z == rightPoint.Z || Double.IsNaN(leftPoint.Z) && Double.IsNaN(rightPoint.Z));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removes duplicate vertices and close polygons (if argument is a polygon)
        /// All singularities and untouched segments are removed.
        /// </summary>
        public static TGeometry Simplify<TGeometry>(TGeometry geometry) where TGeometry : IGeometry
        {
            if (!IsNullOrEmpty(geometry))
            {
                // Polygons use SimplifyEx so rings are closed and duplicate vertices removed;
                // other shapes go through the general topological Simplify.
                if (geometry is IPolygon4)
                {
                    // It will remove duplicated vertices and close the polygon ring
                    ((IPolygon4)geometry).SimplifyEx(true, true, false);

                    return geometry;
                }

                ITopologicalOperator2 topoOper = geometry as ITopologicalOperator2;

                if (topoOper != null)
                {
                    // http://edndoc.esri.com/arcobjects/9.1/NET/html/5e34002d-9365-49ef-9ee8-89b2b155ed70.htm
                    //
                    // To make simplify work properly we have to set IsKnownSimple property to false
                    topoOper.IsKnownSimple = false;
                    topoOper.Simplify();
                }
            }

            return geometry;
        }

        public static TGeometry CreateCopy<TGeometry>(this TGeometry geometry) where TGeometry : IGeometry
        {
            IClone clone = geometry as IClone;

            if (clone != null)
            {
                return (TGeometry)clone.Clone();
            }

            // A geometry that cannot be cloned, or a null one, gives null rather than throwing.
            return default(TGeometry);
        }

        /// <summary>
        /// Forces geometry to create an internal spatial index.
        /// </summary>
        public static void BuildSpatialIndex(IGeometry geometry)
        {
            ISpatialIndex2 spatialIndex = geometry as ISpatialIndex2;

            if (spatialIndex != null)
            {
                spatialIndex.AllowIndexing = true;
                // Invalidate throws away any stale index so one is rebuilt with indexing now
                // switched on.
                spatialIndex.Invalidate();
            }
        }

        public static IGeometry GetBoundary(IGeometry geometry)
        {
            ITopologicalOperator topology = geometry as ITopologicalOperator;

            return topology != null ? topology.Boundary : null;
        }

        /// <summary>
        /// Creates union of two geomeries taking care of possible dimensionality.
        /// Both geometries should be polygons or polylines.
        /// </summary>
        public static IGeometry GetUnion(IGeometry sourceGeometry, IGeometry otherGeometry)
        {
            if (otherGeometry != null)
            {
                if (sourceGeometry == null)
                {
                    // With no source geometry, a simplified copy of the other geometry is returned
                    // so the caller never receives its own input instance.
                    return Simplify(CreateCopy(otherGeometry));
                }
                else
                {
                    return Simplify(((ITopologicalOperator)sourceGeometry).Union(otherGeometry));
                }
            }
            else
            {
                return sourceGeometry;
            }
        }

        public static IGeometry GetDifference(IGeometry sourceGeometry, IGeometry otherGeometry)
        {
            if (sourceGeometry == null)
            {
                return null;
            }

            if (otherGeometry == null)
            {
                // A copy is returned even when nothing is subtracted, so the result never shares
                // an instance with the input.
                return CreateCopy(sourceGeometry);
            }

            // Both inputs are simplified in place before the difference, so the caller's
            // geometries are changed by this call.
            Simplify(sourceGeometry);
            Simplify(otherGeometry);

            return ((ITopologicalOperator)sourceGeometry).Difference(otherGeometry);
        }

        /// <summary>
        /// Returns the center point of an envelope.
        /// </summary>
        public static IPoint GetCenterPoint(this IEnvelope envelope)
        {
            return ((IArea)envelope).Centroid;
        }

        public static bool IsMultipart(IGeometry geometry)
        {
            // Only polygons are counted; multipart polylines and multipoints return false.
            return geometry != null && geometry.GeometryType == esriGeometryType.esriGeometryPolygon && ((IPolygon)geometry).ExteriorRingCount > 1;
        }

        public static TGeometry CopyAndProject<TGeometry>(TGeometry geometry, ISpatialReference spatialReference) where TGeometry : class, IGeometry
        {
            return Project(CreateCopy(geometry), spatialReference);
        }

        public static TGeometry CopyAndProject<TGeometry>(TGeometry geometry, IFeatureClass featureClass) where TGeometry : class, IGeometry
        {
            return Project(CreateCopy(geometry), featureClass);
        }

        public static TGeometry Project<TGeometry>(TGeometry geometry, ISpatialReference spatialReference) where TGeometry : class, IGeometry
        {
            if (geometry != null && spatialReference != null)
            {
                if (geometry.SpatialReference == null)
                {
                    geometry.SpatialReference = spatialReference;
                }
                else
                {
                    // A matching factory code alone does not count as a match; XY precision must
                    // also agree, otherwise the geometry is reprojected so its coordinates are
                    // resnapped to the target resolution.
                    Boolean spatRefsMatch = geometry.SpatialReference.FactoryCode == spatialReference.FactoryCode;

                    // Make sure precisions match too
                    if (spatRefsMatch)
                    {
                        if (geometry.SpatialReference.HasXYPrecision() && spatialReference.HasXYPrecision())
                        {
                            geometry.SpatialReference.IsPrecisionEqual(spatialReference, out spatRefsMatch);
                        }

                        else if (!geometry.SpatialReference.HasXYPrecision() && spatialReference.HasXYPrecision() || geometry.SpatialReference.HasXYPrecision() && !spatialReference.HasXYPrecision())
                        {
                            spatRefsMatch = false;
                        }
                    }

                    if (spatRefsMatch == false)
                    {
                        // If both spatial references are unknown leave the geometry unchanged
                        //
                        if (spatialReference is IUnknownCoordinateSystem && geometry.SpatialReference is IUnknownCoordinateSystem)
                        {
                            return geometry;
                        }

                        // If one coordinate system is unknown and the other is geographic, we're doing a conversion between real
                        // world units (meters) and geographic degrees. Scale the unknown coordinates from meters to degrees
                        //
                        if (geometry.SpatialReference is IUnknownCoordinateSystem)
                        {
                            // unknown to geographic
                            IPoint origin = CreatePoint(0, 0, geometry.SpatialReference);

                            if (spatialReference is IGeographicCoordinateSystem)
                            {
                                IGeographicCoordinateSystem geoSpatialReference = (IGeographicCoordinateSystem)spatialReference;

                                Double meterToDegree = CommonUtils.ConvertUnit(1, esriUnits.esriMeters, esriUnits.esriDecimalDegrees);

                                // just move & scale
                                ((ITransform2D)geometry).Scale(origin, meterToDegree, meterToDegree); // default unit for Unknown SR is Meter
                                ((ITransform2D)geometry).Move(geoSpatialReference.PrimeMeridian.Longitude, 0);
                            }

                            // The reference is assigned even when the target is not geographic, so
                            // an unknown-to-projected request only relabels the coordinates and
                            // never converts them.
                            geometry.SpatialReference = spatialReference;
                        }
                        else if (spatialReference is IUnknownCoordinateSystem)
                        {
                            // geographic to unknown
                            IPoint origin = CreatePoint(0, 0, spatialReference);

                            if (geometry.SpatialReference is IGeographicCoordinateSystem)
                            {
                                IGeographicCoordinateSystem geoSpatialReference = (IGeographicCoordinateSystem)geometry.SpatialReference;

                                Double degreeToMeter = CommonUtils.ConvertUnit(1, esriUnits.esriDecimalDegrees, esriUnits.esriMeters);

                                // just transform & move
                                ((ITransform2D)geometry).Move(-geoSpatialReference.PrimeMeridian.Longitude, 0);
                                ((ITransform2D)geometry).Scale(origin, degreeToMeter, degreeToMeter); // default unit for Unknown SR is Meter
                            }

                            // As in the other branch, a non-geographic source is only relabeled
                            // here, not converted.
                            geometry.SpatialReference = spatialReference;
                        }
                        else
                        {
                            // Project!
                            geometry.Project(spatialReference);
                        }
                    }
                }
            }

            // The same instance that was passed in is modified and returned; callers who need the
            // input unchanged must go through CopyAndProject.
            return geometry;
        }

        public static TGeometry Project<TGeometry>(TGeometry geometry, IFeatureClass featureClass) where TGeometry : class, IGeometry
        {
            return Project(geometry, GdbUtils.GetSpatialReference(featureClass));
        }

        public static TGeometry Project<TGeometry>(TGeometry geometry, IMap map) where TGeometry : class, IGeometry
        {
            return Project(geometry, map != null ? map.SpatialReference : null);
        }

        public static void Calibrate(IGeometry geometryToCalibrate, IFeatureClass featureClassToCalibrateAgainst)
        {
            if (featureClassToCalibrateAgainst != null)
            {
                Calibrate(geometryToCalibrate, GdbUtils.GetSpatialReference(featureClassToCalibrateAgainst));
            }
        }

        public static void Calibrate(IGeometry geometryToCalibrate, ISpatialReference spatialReferenceToCalibrateAgainst)
        {
            IEnvelope geometryEnvelope = geometryToCalibrate.Envelope;
            IPoint geometryCenterPoint = GetCenterPoint(geometryEnvelope);

            // Geometries with no reference or an unknown one cannot be projected in a meaningful
            // way, so they are left where they are.
            if (geometryToCalibrate.SpatialReference != null && !(geometryToCalibrate.SpatialReference is IUnknownCoordinateSystem))
            {
                // The center point is projected to the target reference and back again, so the
                // difference from the original center is the round-trip drift of that projection
                // pair.
                IPoint geometryCenterPointProjected = Project(Project(CreateCopy(geometryCenterPoint), spatialReferenceToCalibrateAgainst), geometryToCalibrate.SpatialReference);

                ((ITransform2D)geometryToCalibrate).Move(geometryCenterPoint.X - geometryCenterPointProjected.X, geometryCenterPoint.Y - geometryCenterPointProjected.Y);

                CommonUtils.ReleaseComObject(geometryCenterPointProjected);
            }

            // The envelope and center point are intermediate COM objects made only for this method
            // and are released here; the geometry itself is left to the caller.
            CommonUtils.ReleaseComObjects(geometryCenterPoint, geometryEnvelope);
        }

        public static void MakeZAware(IGeometry geometry)
        {
            IZAware zAware = geometry as IZAware;

            if (zAware != null)
            {
                zAware.ZAware = true;
            }
        }

        public static IGeometry CreateEmptyGeometry(esriGeometryType geometryType)
        {
            return CreateEmptyGeometry(geometryType, null);
        }

        public static IGeometry CreateEmptyGeometry(esriGeometryType geometryType, ISpatialReference sr)
        {
            IGeometry newGeometry = null;

            try
            {
                // Undefined enum values give null instead of an error; so does any failure in
                // creation or projection, which is swallowed.
                if (Enum.IsDefined(typeof(esriGeometryType), geometryType))
                {
                    ((IGeometryFactory3)Environment.Instance).CreateEmptyGeometryByType(geometryType, out newGeometry);

                    Project(newGeometry, sr);
                }
            }
            catch (Exception)
            {
            }

            return newGeometry;
        }

        /// <summary>
        /// Creates a IPoint object from the given values and assigns spatial reference.
        /// </summary>

        public static IPoint CreatePoint(Double x, Double y, ISpatialReference spatialReference)
        {
            var point = new PointClass();

            ((IZAware)point).ZAware = false; // equal to GP; it will not have Z

            point.PutCoords(x, y);
            point.SpatialReference = spatialReference;

            return point;
        }

        public static IPoint CreatePoint(Double x, Double y, Double z, ISpatialReference spatialReference)
        {
            var point = new PointClass();

            ((IZAware)point).ZAware = true;

            point.PutCoords(x, y);
            point.Z = z;
            point.SpatialReference = spatialReference;

            return point;
        }

        /// <summary>
        /// Creates a IPoint object from the given values and assigns spatial reference.
        /// </summary>
        public static IPoint CreatePoint(Double x, Double y)
        {
            return CreatePoint(x, y, null);
        }

        public static IPoint CreatePoint3D(Double x, Double y, Double z)
        {
            return CreatePoint3D(x, y, z, null);
        }

        public static IPoint CreatePoint3D(Double x, Double y, Double z, ISpatialReference spatialReference)
        {
            try
            {
                IPoint point = CreatePoint(x, y);
                MakeZAware(point);

                point.Z = z;

                // The point has no reference yet, so Project only assigns the target reference and
                // never converts coordinates.
                return Project(point, spatialReference);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds points to a point collection (e.g. polygon) by projecting each point.
        /// </summary>
        public static void AddPointsInPointCollection(IPointCollection pointCollection, IEnumerable<IPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                IGeometry pointCollectionGeometry = (IGeometry)pointCollection;

                foreach (IPoint point in points)
                {
                    // Each input point is reprojected in place to the collection's reference, so
                    // the caller's points are changed.
                    Project(point, pointCollectionGeometry.SpatialReference);
                    pointCollection.AddPoint(point, ref Missing, ref Missing);
                }
            }
        }

        /// <summary>
        /// Adds any number of points to a point collection.
        /// </summary>
        public static void SetPointsInPointCollection(IPointCollection4 pointCollection, IEnumerable<IPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                // An array is passed through as is; any other sequence is copied into one first.
                var array = points as IPoint[] ?? points.ToArray();

                ((IGeometryBridge2)Environment.Instance).SetPoints(pointCollection, ref array);
            }
        }

        public static IMultipoint CreateMultipoint(IEnumerable<IPoint> points)
        {
            if (points == null)
            {
                return null;
            }

            IMultipoint multipoint = new MultipointClass();

            // Set up essential properties for a multiipoint from the given points

            IPoint firstPoint = points.FirstOrDefault();

            if (firstPoint != null)
            {
                // The multipoint takes the first point's reference and Z awareness; an empty
                // sequence gives an empty multipoint with neither set.
                Project(multipoint, firstPoint.SpatialReference);

                // Copy z-awareness (hasZ equivalent) from the first point
                //
                ((IZAware)multipoint).ZAware = ((IZAware)firstPoint).ZAware;
            }

            SetPointsInPointCollection(multipoint as IPointCollection4, points);

            return multipoint;
        }

        /// <summary>
        /// Constructs a polyline from the list of points and sets its spatial reference to that of the first point.
        /// </summary>
        /// <param name="points"></param>
        public static IPolyline CreatePolyline(IEnumerable<IPoint> points)
        {
            return points != null ? CreatePolyline(points.ToList()) : null;
        }

        /// <summary>
        /// Constructs a polyline from the list of points and sets its spatial reference to that of the first point.
        /// </summary>
        /// <param name="points"></param>
        public static IPolyline CreatePolyline(IList<IPoint> points)
        {
            if (points != null)
            {
                IPolyline polyline = new PolylineClass();

                if (points.Count > 0)
                {
                    // Reference comes from the first point only; an empty list gives an empty
                    // polyline without a reference.
                    Project(polyline, points[0].SpatialReference);
                }

                SetPointsInPointCollection(polyline as IPointCollection4, points);

                return polyline;
            }

            return null;
        }

        public static IPolyline CreatePolyline(ISegment segment)
        {
            if (segment == null)
            {
                return null;
            }

            PolylineClass polyline = new PolylineClass();

            Project(polyline, segment.SpatialReference);

            polyline.AddSegment(segment);

            return polyline;
        }

        public static IPolygon CreatePolygon(IEnumerable<IPoint> points)
        {
            return points != null ? CreatePolygon(points.ToList()) : null;
        }

        public static IPolygon CreatePolygon(IList<IPoint> points)
        {
            if (points == null)
            {
                return null;
            }

            IPolygon polygon = new PolygonClass();

            if (points.Count > 0)
            {
                Project(polygon, points[0].SpatialReference);
            }

            // This throws InvalidOperationException when no exterior ring can be built from the
            // points.
            IRing ring = CreateExternalRingWithExtraCheck(points, polygon.SpatialReference);

            ((IGeometryCollection)polygon).AddGeometry(ring);

            if (polygon.IsClosed == false)
            {
                polygon.Close();
            }

            return polygon;
        }

        public static IPolygon CreatePolygon(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            return points != null ? CreatePolygon(points.ToArray(), spatialReference) : null;
        }

        public static IPolygon CreatePolygon(WKSPoint[] points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            IPolygon polygon = new PolygonClass { SpatialReference = spatialReference };

            IRing ring = CreateExternalRingWithExtraCheck(points, polygon.SpatialReference);

            ((IGeometryCollection)polygon).AddGeometry(ring);

            if (polygon.IsClosed == false)
            {
                polygon.Close();
            }

            return polygon;
        }

        private static IRing CreateExternalRingWithExtraCheck(IList<WKSPoint> points, ISpatialReference spatialReference)
        {
            IRing ring = CreateExternalRing(points, spatialReference);

            // CreateExternalRing already reverses orientation once; this second attempt rebuilds
            // the ring from the point list in reverse order in case that in-place reversal still
            // leaves it interior.
            if (ring.IsExterior == false)
            {
                // Reverse the order.
                // Note, if orientation is wrong, the it's an indication of invalid point data 
                // (the user could set clock-wise instead of counter-clock-wise)
                // Attempts to fix it by counter-direction rotation is done here just in case.
                ring = CreateExternalRing(points.Reverse(), spatialReference);
            }

            // If neither orientation gives an exterior ring, for example when the points are
            // collinear or fewer than three, the polygon cannot be built and this throws.
            if (ring.IsExterior == false)
            {
                throw new InvalidOperationException(@"Can't construct external ring for the data provided");
            }

            return ring;
        }

        public static IRing CreateExternalRing(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            IRing ring = new RingClass { SpatialReference = spatialReference };

            SetPointsInPointCollection(ring as IPointCollection4, points);

            // Closing first matters: orientation is only decided for a closed ring, so IsExterior
            // is checked after Close.
            if (ring.IsClosed == false)
            {
                ring.Close();
            }

            if (ring.IsExterior == false)
            {
                ring.ReverseOrientation();
            }

            return ring;
        }

        public static void SetPointsInPointCollection(IPointCollection4 pointCollection, IEnumerable<WKSPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                WKSPoint[] pointArray = points as WKSPoint[] ?? points.ToArray();

                ((IGeometryBridge2)Environment.Instance).AddWKSPoints(pointCollection, ref pointArray);
            }
        }

        public static WKSPoint[] ReadPointsFromPointCollection(IPointCollection4 pointCollection, WKSPoint[] points)
        {
            // The caller's array is filled in place and must already hold at least PointCount
            // points; a larger array keeps its extra tail entries.
            if (points.Length < pointCollection.PointCount)
            {
                throw new ArgumentOutOfRangeException("points");
            }

            ((IGeometryBridge2)Environment.Instance).QueryWKSPoints(pointCollection, 0, ref points);

            return points;
        }

        private static IRing CreateExternalRingWithExtraCheck(IList<IPoint> points, ISpatialReference spatialReference)
        {
            IRing ring = CreateExternalRing(points, spatialReference);

            if (ring.IsExterior == false)
            {
                // Reverse the order.
                // Note, if orientation is wrong, the it's an indication of invalid point data 
                // (the user could set clock-wise instead of counter-clock-wise)
                // Attempts to fix it by counter-direction rotation is done here just in case.
                ring = CreateExternalRing(points.Reverse(), spatialReference);
            }

            if (ring.IsExterior == false)
            {
                throw new InvalidOperationException(@"Can't construct external ring for the data provided");
            }

            return ring;
        }

        public static IRing CreateExternalRing(IEnumerable<IPoint> points, ISpatialReference spatialReference)
        {
            IRing ring = new RingClass { SpatialReference = spatialReference };

            SetPointsInPointCollection(ring as IPointCollection4, points);

            if (ring.IsClosed == false)
            {
                ring.Close();
            }

            if (ring.IsExterior == false)
            {
                ring.ReverseOrientation();
            }

            return ring;
        }

        public static IPolyline CreateCirclePolyline(IPoint point, Double radius)
        {
            if (point == null)
            {
                return null;
            }

            PolylineClass polyline = new PolylineClass();

            Project(polyline, point.SpatialReference);

            polyline.SetCircle(point, radius);

            return polyline;
        }

        public static IPolyline CreateRectanglePolyline(Double xMin, Double yMin, Double xMax, Double yMax, ISpatialReference spatialReference)
        {
            IPolyline polyline = new PolylineClass();

            if (spatialReference != null)
            {
                Project(polyline, spatialReference);
            }

            IEnvelope envelope = CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);

            ((ISegmentCollection)polyline).SetRectangle(envelope);

            return polyline;
        }

        public static IPolyline CreateRectanglePolyline(IPoint centerPoint, Double width, Double height)
        {
            if (centerPoint != null)
            {
                return CreateRectanglePolyline(
                    centerPoint.X - width / 2, centerPoint.Y - height / 2,
                    centerPoint.X + width / 2, centerPoint.Y + height / 2,
                    centerPoint.SpatialReference);
            }

            return null;
        }

        public static IPolyline CreateRectanglePolyline(IPoint point1, IPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                return CreateRectanglePolyline(
                  point1.X, point1.Y,
                  point2.X, point2.Y,
                  point1.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Constructs a rectangle polygon from the given corner coordinates.
        /// </summary>
        public static IPolygon CreateRectanglePolygon(Double xMin, Double yMin, Double xMax, Double yMax, ISpatialReference spatialReference)
        {
            return CreateRectanglePolygon(CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference));
        }

        /// <summary>
        /// Constructs a rectangle polygon from width and height so that the given point is the center point of that new feature.
        /// </summary>
        public static IPolygon CreateRectanglePolygon(IPoint centerPoint, Double width, Double height)
        {
            if (centerPoint != null)
            {
                return CreateRectanglePolygon(
                    centerPoint.X - width / 2, centerPoint.Y - height / 2,
                    centerPoint.X + width / 2, centerPoint.Y + height / 2,
                    centerPoint.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Constructs a rectangle polygon from two points so that the given points are 
        /// two opposite corners.
        /// </summary>
        public static IPolygon CreateRectanglePolygon(IPoint point1, IPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                return CreateRectanglePolygon(
                  point1.X, point1.Y,
                  point2.X, point2.Y,
                  point1.SpatialReference);
            }

            return null;
        }

        public static IPolygon CreateRectanglePolygon(IEnvelope envelope)
        {
            IPolygon polygon = new PolygonClass();

            if (envelope.SpatialReference != null)
            {
                Project(polygon, envelope.SpatialReference);
            }

            ((ISegmentCollection)polygon).SetRectangle(envelope);

            return polygon;
        }

        public static IPolygon CreateCirclePolygon(IPoint point, Double radius)
        {
            if (point == null)
            {
                return null;
            }

            PolygonClass polygon = new PolygonClass();

            Project(polygon, point.SpatialReference);

            polygon.SetCircle(point, radius);

            return polygon;
        }

        /// <summary>
        /// Constructs a line object from the two given points.
        /// </summary>
        public static ILine CreateLine(IPoint fromPoint, IPoint toPoint)
        {
            if (fromPoint == null || toPoint == null)
            {
                return null;
            }

            ILine line = new LineClass();

            // ArcMap behavior
            if (fromPoint.SpatialReference != null)
            {
                Project(line, fromPoint.SpatialReference);
            }
            else
            {
                Project(line, toPoint.SpatialReference);
            }

            line.PutCoords(fromPoint, toPoint);

            return line;
        }

        public static IEnvelope CreateEnvelope(Double xMin, Double yMin, Double xMax, Double yMax, ISpatialReference spatialReference)
        {
            IEnvelope envelope = new EnvelopeClass();

            if (spatialReference != null)
            {
                Project(envelope, spatialReference);
            }

            envelope.PutCoords(xMin, yMin, xMax, yMax);

            return envelope;
        }

        /// <summary>
        /// Returns the first segment in a polyline having length greater than a specified value
        /// </summary>
        /// <param name="polyline">Source polyline</param>
        /// <param name="length">Minimum desired segment length</param>
        public static ISegment GetFirstSegmentExceedingLength(IPolyline polyline, Double length)
        {
            if (polyline != null)
            {
                ISegmentCollection segmentCollection = (ISegmentCollection)polyline;

                for (Int32 segmentId = 0; segmentId < segmentCollection.SegmentCount; segmentId++)
                {
                    ISegment segment = segmentCollection.get_Segment(segmentId);

                    if (segment.Length > length)
                    {
                        return segment;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the last segment in a polyline having length greater than a specified value
        /// </summary>
        /// <param name="polyline">Source polyline</param>
        /// <param name="length">Minimum desired segment length</param>
        public static ISegment GetLastSegmentExceedingLength(IPolyline polyline, Double length)
        {
            if (polyline != null)
            {
                ISegmentCollection segmentCollection = (ISegmentCollection)polyline;

                for (Int32 segmentId = segmentCollection.SegmentCount - 1; segmentId >= 0; segmentId--)
                {
                    ISegment segment = segmentCollection.get_Segment(segmentId);

                    if (segment.Length > length)
                    {
                        return segment;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a tangent at the starting point of the polyline.
        /// </summary>
        /// <param name="polyline">Source polyline</param>
        public static ILine CreateStartTangent(IPolyline polyline)
        {
            if (polyline == null)
            {
                return null;
            }

            ILine tangent = new LineClass { SpatialReference = polyline.SpatialReference };

            // The ISegmentCollection.QueryTangent method can fail when a segment is too small so we need 
            // to step through segment collection in order to find any usable segment
            ISegment segment = GetFirstSegmentExceedingLength(polyline, Double.Epsilon);

            if (segment == null)
            {
                throw new InvalidOperationException(
                    @"Polyline is too small for tangent calculations");
            }
            else
            {
                // From 0.0 to 1.0, it is location along the segment. To generate a tangent along 
                // the second half of the segment, specify 0.5. To get the value at the end of 
                // the segment, specify 1.0. 

                segment.QueryTangent(esriSegmentExtension.esriNoExtension, 0,
                    true, polyline.Length / 10, tangent);
            }

            return tangent;
        }

        /// <summary>
        /// Creates a tangent at the ending point of the polyline.
        /// </summary>
        /// <param name="polyline">Source polyline</param>
        public static ILine CreateEndTangent(IPolyline polyline)
        {
            if (polyline == null)
            {
                return null;
            }

            ILine tangent = new LineClass
            {
                SpatialReference = polyline.SpatialReference
            };

            ISegment segment = GetLastSegmentExceedingLength(polyline, Double.Epsilon);

            if (segment == null)
            {
                throw new InvalidOperationException(
                    @"Polyline is too small for tangent calculations");
            }
            else
            {
                // From 0.0 to 1.0, it is location along the segment. To generate a tangent along 
                // the second half of the segment, specify 0.5. To get the value at the end of 
                // the segment, specify 1.0. 

                segment.QueryTangent(esriSegmentExtension.esriNoExtension, 1,
                    true, polyline.Length / 10, tangent);
            }

            return tangent;
        }

        /// <summary>
        /// Makes topological buffer with tolerance = 1.5 * tool tolerance giving changes for it being union-ed 
        /// with other geometry to create a contiguous geometry.
        /// </summary>
        public static IGeometry MakeStandardToleranceBuffer(IGeometry geometry)
        {
            if (geometry == null)
            {
                return null;
            }

            Double tolerance = GetStandardTolerance(geometry.SpatialReference);

            // A zero tolerance means there is no spatial reference or it could not be read; a copy
            // is returned so callers always get a separate instance.
            if (tolerance == 0)
            {
                return CreateCopy(geometry); // there's nothing to do if tolerance isn't supported
            }

            ITopologicalOperator topology = (ITopologicalOperator)geometry;

            IGeometry bufferedGeometry = null;

            try
            {
                // The buffer distance is 1.5 times the standard tolerance; for a meter-based
                // projected system that is 0.015 m, so shapes that nearly touch will overlap when
                // they are unioned.
                bufferedGeometry = topology.Buffer(1.5 * tolerance);
            }
            catch
            {
                // The reason of exception is likely to be self-intersecting geometry.
                // To avoid such error we create buffer for each of the parts and do union over the buffers.

                if (geometry is IPolyline)
                {
                    ISegmentCollection newSegments = (ISegmentCollection)geometry;

                    for (Int32 segmentIndex = 0; segmentIndex < newSegments.SegmentCount; segmentIndex++)
                    {
                        IPolyline newpolyline = new PolylineClass();

                        ((ISegmentCollection)newpolyline).AddSegment(newSegments.get_Segment(segmentIndex));

                        try
                        {
                            var current = ((ITopologicalOperator)newpolyline).Buffer(1.5 * tolerance);

                            bufferedGeometry = bufferedGeometry == null ? current : ((ITopologicalOperator)bufferedGeometry).Union(current);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // If the geometry isn't polyline then simply return the original geometry instead
                    bufferedGeometry = CreateCopy(geometry);
                }
            }

            return bufferedGeometry;
        }

        /// <summary>
        /// Returns distance between two points.
        /// </summary>
        public static Double GetDistanceBetweenTwoPoints(IPoint point1, IPoint point2)
        {
            return point1 != null && point2 != null
                       ? GetDistanceBetweenTwoPoints(point1.X, point1.Y, point2.X, point2.Y)
                       : Double.NaN;
        }

        /// <summary>
        /// Returns distance between two points.
        /// </summary>
        public static Double GetDistanceBetweenTwoPoints(Double x1, Double y1, Double x2, Double y2)
        {
            return Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
        }

        /// <summary>
        /// Determines if polyline direction is from fromPoint to toPoint.
        /// </summary>
        public static Boolean IsPolylineDirectionFromTo(IPolyline polyline, IPoint fromPoint, IPoint toPoint)
        {
            if (fromPoint == null)
            {
                // With no fromPoint, only which end lies nearer toPoint decides; a tie counts as
                // the opposite direction.
                return GetDistanceBetweenTwoPoints(polyline.ToPoint, toPoint) < GetDistanceBetweenTwoPoints(polyline.FromPoint, toPoint);
            }

            if (toPoint == null)
            {
                // With no toPoint, the polyline runs from-to when its start is strictly nearer
                // fromPoint.
                return GetDistanceBetweenTwoPoints(polyline.ToPoint, fromPoint) > GetDistanceBetweenTwoPoints(polyline.FromPoint, fromPoint);
            }

            Double distanceFromFromPointToFromPoint = GetDistanceBetweenTwoPoints(polyline.FromPoint, fromPoint);
            Double distanceFromFromPointToToPoint = GetDistanceBetweenTwoPoints(polyline.FromPoint, toPoint);
            Double distanceFromToPointToFromPoint = GetDistanceBetweenTwoPoints(polyline.ToPoint, fromPoint);
            Double distanceFromToPointToToPoint = GetDistanceBetweenTwoPoints(polyline.ToPoint, toPoint);

            // This compares the two ways of pairing ends: from-to-from plus to-to-to against the
            // crossed pairing; the smaller total wins. For ends at (0,0) and (10,0) with fromPoint
            // (1,0) and toPoint (9,0), 1+1 is less than 9+9, so the result is true.
            if (distanceFromFromPointToFromPoint + distanceFromToPointToToPoint < distanceFromFromPointToToPoint + distanceFromToPointToFromPoint)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns distance along curve using raw value of real-world units.
        /// </summary>
        /// <param name="curve">Curve (polyline)</param>
        /// <param name="point">The location along the polyline at which to measure</param>
        /// <param name="asRatio">Flag that controls if output distance is measured in meters or as a ratio - relationship 
        /// between the distance along the curve to point 'point' and the total length of a curve. It is expected to be
        /// between 0 (first vertex) and 1 (last vertex).</param>
        public static Double GetDistanceAlongCurve(ICurve curve, IPoint point, Boolean asRatio)
        {
            if (!IsNullOrEmpty(curve) && !IsNullOrEmpty(point))
            {
                // The close point gets the curve's reference so the returned position comes back
                // in the curve's coordinates.
                IPoint closePoint = CreatePoint(0, 0, curve.SpatialReference);
                Double distanceAlongCurve = 0;
                Double distanceToCurve = 0;
                Boolean offsetRight = false;

                curve.QueryPointAndDistance(
                    esriSegmentExtension.esriNoExtension,
                    point,
                    asRatio,
                    closePoint,
                    ref distanceAlongCurve,
                    ref distanceToCurve,
                    ref offsetRight);

                return distanceAlongCurve;
            }

            return Double.NaN;
        }

        public static Double GetDistanceToCurve(ICurve curve, IPoint point, Boolean asRatio, IPoint closePoint, out Double distanceAlongCurve)
        {
            distanceAlongCurve = 0;

            Double distanceToCurve = 0;
            Boolean offsetRight = false;

            curve.QueryPointAndDistance(
                esriSegmentExtension.esriNoExtension,
                point,
                asRatio,
                closePoint,
                ref distanceAlongCurve,
                ref distanceToCurve,
                ref offsetRight);

            return distanceToCurve;
        }

        public static Double GetDistanceToCurve(ICurve curve, IPoint point, IPoint closePoint)
        {
            Double distanceAlongCurve;

            // This overload always measures the along-curve distance as a ratio, but that value is
            // thrown away; only the distance from the point to the curve is returned.
            return GetDistanceToCurve(curve, point, true, closePoint, out distanceAlongCurve);
        }

        public static Double GetDistanceToCurve(ICurve curve, IPoint point)
        {
            IPoint closePoint = CreatePoint(0, 0, curve.SpatialReference);

            return GetDistanceToCurve(curve, point, closePoint);
        }

        public static ISpatialReference SelectSpatialReference(
            ISpatialReference initialSpatRef,
            Boolean hasZ,
            Boolean hasM,
            Boolean coordPageReadOnly,
            Boolean domainPageReadOnly,
            Int32 hwnd)
        {
            ISpatialReferenceDialog spatRefDialog = new SpatialReferenceDialogClass();

            // If initial spatial reference isn't specified then Spatial reference editor doesn't open
            ISpatialReference initSpatRef = initialSpatRef == null
                  ? new UnknownCoordinateSystemClass()
                  : initialSpatRef;

            ISpatialReference editedSpatialRef = spatRefDialog.DoModalEdit(
                initSpatRef,
                true,
                hasZ,
                hasM,
                coordPageReadOnly,
                domainPageReadOnly,
                hwnd);

            CommonUtils.ReleaseComObject(spatRefDialog);

            return editedSpatialRef;
        }

        public static ISpatialReferenceFactory GetSpatialReferenceFactory()
        {
            return new SpatialReferenceEnvironmentClass();
        }

        public static Double GetSpatialReferencePrecision(ISpatialReference spatialReference)
        {
            if (spatialReference != null)
            {
                if (spatialReference.HasXYPrecision())
                {
                    Double fo, lo, xyUnits;
                    spatialReference.GetFalseOriginAndUnits(out fo, out lo, out xyUnits); // fo & lo aren't important

                    // xyUnits is the number of grid steps per map unit, so precision is its
                    // inverse; 1000 units per meter gives 0.001.
                    return 1 / xyUnits;
                }

                // A reference without XY precision falls back to 0.001, while a null reference
                // gives 0, which callers can use to tell the two apart.
                return 0.001; // precision default value
            }

            return 0; // no spatial reference
        }

        public static ISpatialReference CreateUnknownSpatialReference()
        {
            return new UnknownCoordinateSystemClass();
        }

        /// <summary>
        /// Create spatial reference definition from specified WKID (well-known ID).
        /// </summary>
        public static ISpatialReference CreateSpatialReference(Int32 srCode)
        {
            ISpatialReferenceFactory2 sr2f = (ISpatialReferenceFactory2)GetSpatialReferenceFactory();

            ISpatialReference newSR = null;

            try
            {
                // A zero code means an unknown system; a code the factory rejects gives null.
                if (srCode != 0)
                {
                    newSR = sr2f.CreateSpatialReference(srCode);
                }
                else
                {
                    newSR = new UnknownCoordinateSystemClass();
                }
            }
            catch (Exception)
            {
            }

            CommonUtils.ReleaseComObject(sr2f);

            return newSR;
        }

        /// <summary>
        /// Create a spatial reference definition from a string.
        /// </summary>
        public static ISpatialReference CreateSpatialReferenceFromString(String spatialReferenceString)
        {
            ISpatialReferenceFactory2 sr2f = (ISpatialReferenceFactory2)GetSpatialReferenceFactory();

            ISpatialReference newSR = null;

            try
            {
                // An unparsable string gives null rather than an exception.
                sr2f.CreateESRISpatialReference(spatialReferenceString, out newSR, out Int32 factoryCode);
            }
            catch (Exception)
            {
            }

            CommonUtils.ReleaseComObject(sr2f);

            return newSR;
        }

        public static String ConvertSpatialReferenceToString(ISpatialReference spatialReference)
        {
            // On failure the result is an empty string.
            String ret = String.Empty;

            try
            {
                ((IESRISpatialReferenceGEN)spatialReference).ExportToESRISpatialReference(out ret, out Int32 factoryCode);
            }
            catch (Exception)
            {
            }

            return ret;
        }

        public static void SetDefaultDomain(ISpatialReference spatialReference, out float gridPrecisionRecommended)
        {
            gridPrecisionRecommended = 0;

            if (spatialReference == null)
            {
                return;
            }

            if (spatialReference is IGeographicCoordinateSystem)
            {
                // Geographic
                Double radPerUnit = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit * 180 / Math.PI;

                // X: -180 to 180
                spatialReference.SetDomain(
                    //  ENH: not so elegant but tolerance value should be accessible:
                    -360 / radPerUnit, 360 / radPerUnit, // this is actual bounds + twice tolerance
                    -180 / radPerUnit, 180 / radPerUnit); // this is really the domain sizes

                // Grid precision
                gridPrecisionRecommended = 0.01f;

                return;
            }

            if (spatialReference is IProjectedCoordinateSystem)
            {
                // Projected
                Double metersPerUnit = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;

                // The domain is half the maximum domain size on each side of zero, converted from
                // meters into the system's own unit; for feet (about 0.3048 m) each bound is close
                // to three times larger than in meters.
                spatialReference.SetDomain(
                    -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / metersPerUnit,
                    DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / metersPerUnit,
                    -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / metersPerUnit,
                    DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / metersPerUnit);


                // Grid precision
                gridPrecisionRecommended = (float)(10000 / metersPerUnit);

                return;
            }

            // Unknown
            spatialReference.SetDomain(-DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2, DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2, -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2, DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2);

            // Grid precision (default) - 10 km
            gridPrecisionRecommended = 10000;
        }

        public static float GetRecommendedGridSize(ISpatialReference spatialReference)
        {
            Single result = 0;

            if (spatialReference != null)
            {
                if (spatialReference is IGeographicCoordinateSystem)
                {
                    // angular

                    result = 0.01f;
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    // planar
                    var metersPerUnit = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;

                    // The 10 km grid size is the same rule SetDefaultDomain gives for projected
                    // systems; the two methods must stay in step.
                    result = (float)(10000 / metersPerUnit);
                }
                else
                {
                    result = 10000;
                }
            }

            return result;
        }

        public static Double GetMinimumIndexGridSize(ISpatialReference spatialReference)
        {
            Double result = 0;

            if (spatialReference != null)
            {
                if (spatialReference is IGeographicCoordinateSystem)
                {
                    result = 0.005f; // use any of preset index grid sizes 
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    // planar
                    Double metersPerUnit = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                    // The minimum index grid is 500 m in the system's unit, for example 500 for
                    // meters.
                    result = (float)(500 / metersPerUnit);
                }
                else
                {
                    result = 500;
                }
            }

            return result;
        }

        public static Double GetUnitsToMetersRatio(ISpatialReference spatialReference)
        {
            Double ratio = 1;

            if (spatialReference == null || spatialReference is IUnknownCoordinateSystem)
            {
                // Unknown
                ratio = 1;
            }
            else if (spatialReference is IProjectedCoordinateSystem)
            {
                // Projection
                ratio = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
            }
            else if (spatialReference is IGeographicCoordinateSystem)
            {
                // Geographic
                ratio = CommonUtils.ConvertUnit(1, esriUnits.esriDecimalDegrees, esriUnits.esriMeters);

                // The meters-per-degree factor is multiplied by the coordinate unit's size in
                // degrees, so systems whose angular unit is not the degree still get meters per
                // unit.
                ratio *= CommonUtils.ConvertRadiansToDegrees(((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit);
            }

            return ratio;
        }

        public static Double GetStandardTolerance(ISpatialReference spatialReference)
        {
            try
            {
                if (spatialReference == null)
                {
                    return 0; // there is no valid tolerance
                }

                IUnitConverter unitConv = new UnitConverterClass();
                Double ratio;
                // The base tolerance is 0.01 m; a projected system in feet gets about 0.0328, an
                // unknown system keeps 0.01 as is.
                Double tolerance = 0.01; // manually controlled tolerance: EditorSettings.ClusterToleranceUnits;

                if (spatialReference is IGeographicCoordinateSystem)
                {
                    // Geographic
                    ratio = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit / Math.PI * 180;

                    tolerance = unitConv.ConvertUnits(
                        tolerance, esriUnits.esriMeters, esriUnits.esriDecimalDegrees);

                    tolerance /= ratio;
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    // Projection
                    ratio = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;

                    tolerance = tolerance / ratio;
                }

                // Otherwise its unknown & the default value of 0.01 is ok

                CommonUtils.ReleaseComObject(unitConv);

                return tolerance;
            }
            catch
            {
                // No exceptions allowed to propagate
            }

            // Any failure, such as a coordinate unit that cannot be read, yields 0, which callers
            // such as MakeStandardToleranceBuffer treat as "no tolerance".
            return 0;
        }

        public static Double GetSpatialReferenceTolerance(ISpatialReference spatialReference)
        {
            try
            {
                if (spatialReference == null)
                {
                    return 0; // there is no valid tolerance
                }

                spatialReference.GetFalseOriginAndUnits(out Double dummy0, out Double dummy1, out Double xyUnits);

                // This is the inverse of the XY units, the same value GetSpatialReferencePrecision
                // gives, except that a reference without precision may throw here and so give 0.
                return 1 / xyUnits;
            }
            catch
            {
                // No exceptions allowed to propagate
            }

            return 0;
        }

        /// <summary>
        /// Returns distance in units of a spatial reference from a distance specified in meters.
        /// </summary>
        public static Double GetDistanceFromMeters(ISpatialReference spatialReference, Double distanceInMeters)
        {
            if (spatialReference != null)
            {
                if (spatialReference is IProjectedCoordinateSystem)
                {
                    // Projection
                    Double metersPerUnit = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;

                    return distanceInMeters / metersPerUnit;
                }

                if (spatialReference is IGeographicCoordinateSystem)
                {
                    // Geographic
                    Double radiansPerUnit = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit;

                    // Meters are converted to decimal degrees, then to radians, then divided by
                    // radians per unit to get the system's own angular unit.
                    return CommonUtils.ConvertUnit(distanceInMeters, esriUnits.esriMeters, esriUnits.esriDecimalDegrees) * Math.PI / 180 / radiansPerUnit;
                }

                // Unknown
                return distanceInMeters;
            }

            // A null reference gives NaN rather than 0, so a missing reference cannot be mistaken
            // for a zero distance.
            return Double.NaN;
        }

        public static IEnvelope GetDomainEnvelope(ISpatialReference spatialReference)
        {
            if (spatialReference != null)
            {
                spatialReference.GetDomain(out double xMin, out Double xMax, out Double yMin, out Double yMax);

                return CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);
            }

            return null;
        }

        /// <summary>
        /// Two coordinate systems are compatible if one belongs to another (projected cs + geographic cs), or
        /// if their WKID codes are the same.
        /// </summary>
        public static Boolean AreCoordinateSystemsCompatible(ISpatialReference spatialRef, ISpatialReference otherSpatialRef)
        {
            if (spatialRef == null || otherSpatialRef == null)
            {
                return false;
            }

            if (spatialRef.FactoryCode == otherSpatialRef.FactoryCode)
            {
                return true;
            }

            // A projected ref might contain a geographic spat ref so compare them, too
            //
            if (spatialRef is IProjectedCoordinateSystem)
            {
                // A projected system is reduced to its geographic base before the checks below, so
                // the type checks test spatialRef's underlying geographic system.
                spatialRef = ((IProjectedCoordinateSystem)spatialRef).GeographicCoordinateSystem;
            }

            if (otherSpatialRef is IUnknownCoordinateSystem)
            {
                // Expected: reference shouldn't project if the other geometry is unknown
                return spatialRef is IUnknownCoordinateSystem;
            }

            if (otherSpatialRef is IGeographicCoordinateSystem)
            {
                // Two systems count as compatible when they share a geographic base, even if their
                // projections differ.
                return spatialRef.FactoryCode == otherSpatialRef.FactoryCode;
            }

            if (otherSpatialRef is IProjectedCoordinateSystem)
            {
                return spatialRef.FactoryCode == ((IProjectedCoordinateSystem)otherSpatialRef).GeographicCoordinateSystem.FactoryCode;
            }

            return false;
        }

        /// <summary>
        /// Returns advanced union of all features in a feature class.
        /// </summary>
        public static IPolygon MakePolygonUnion(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            IEnumGeometry geometryBag = GdbUtils.GetGeometriesAsGeometryBag(featureClass, queryFilter);

            return MakePolygonUnion(featureClass, geometryBag);
        }

        /// <summary>
        /// Returns advanced union of features in a selection set.
        /// </summary>
        public static IPolygon MakePolygonUnion(IFeatureClass featureClass, ISelectionSet selectionSet, IQueryFilter queryFilter)
        {
            IEnumGeometry geometryBag = GdbUtils.GetGeometriesAsGeometryBag(selectionSet, queryFilter);

            return MakePolygonUnion(featureClass, geometryBag);
        }

        private static IPolygon MakePolygonUnion(IFeatureClass featureClass, IEnumGeometry geometryBag)
        {
            PolygonClass polygon = new PolygonClass { SpatialReference = GdbUtils.GetSpatialReference(featureClass) };

            polygon.ConstructUnion(geometryBag);

            // Snapping rounds the union's vertices onto the feature class grid so the polygon
            // matches stored feature coordinates before the index is built.
            polygon.SnapToSpatialReference();

            BuildSpatialIndex(polygon);

            return polygon;
        }

        /// <summary>
        /// Breaks up a polygon into multiple polygons taking into account holes.
        /// </summary>
        public static IEnumerable<IPolygon> ExplodePolygonToSinglePartPolygons(IPolygon4 originalPolygon)
        {
            if (originalPolygon.IsEmpty)
            {
                yield break; // no geometries
            }

            // Copy geometry just in case to not disturb any sensitive operations
            originalPolygon = CreateCopy(originalPolygon);

            IGeometryCollection exteriorRings = originalPolygon.ExteriorRingBag as IGeometryCollection;

            for (Int32 exteriorRingIndex = 0; exteriorRingIndex < exteriorRings.GeometryCount; exteriorRingIndex++)
            {
                IPolygon newPolygon = new PolygonClass
                {
                    SpatialReference = originalPolygon.SpatialReference
                };

                IGeometry newGeometry = exteriorRings.get_Geometry(exteriorRingIndex);

                // Add out-ring
                ((IGeometryCollection)newPolygon).AddGeometry(newGeometry, ref Missing, ref Missing);

                // Add inner rings
                IGeometryCollection interiorRings = originalPolygon.get_InteriorRingBag(newGeometry as IRing) as IGeometryCollection;

                if (interiorRings != null && interiorRings.GeometryCount > 0)
                {
                    ((IGeometryCollection)newPolygon).AddGeometryCollection(interiorRings);
                }

                // Paying close attention to this
                newPolygon = Simplify(newPolygon);

                yield return newPolygon;
            }
        }

        public static IGeometryCollection GetExteriorRingGeometryCollection(IPolygon4 polygon)
        {
            if (polygon == null)
            {
                return null;
            }

            if (polygon.IsEmpty)
            {
                return null; // no geometries
            }

            IGeometryCollection exteriorRingsGC;

            if (polygon.ExteriorRingCount > 0)
            {
                exteriorRingsGC = (IGeometryCollection)polygon.ExteriorRingBag;
            }
            else
            {
                // A non-empty polygon with no exterior rings gives an empty bag rather than null,
                // so null only stands for a null or empty input.
                exteriorRingsGC = new GeometryBagClass();
            }

            return exteriorRingsGC;
        }

        /// <summary>
        /// Returns a geometry collection of interior rings or a null if polygon is empty.
        /// </summary>
        public static IGeometryCollection GetInteriorRingsGeometryCollection(IPolygon4 polygon, IRing ring)
        {
            if (polygon == null)
            {
                return null;
            }

            if (polygon.IsEmpty)
            {
                return null; // no geometries
            }

            return polygon.get_InteriorRingBag(ring) as IGeometryCollection;
        }

        /// <summary>
        /// Determines if geometry/polyline/polygon is totally contained within the given spatial reference domain.
        /// </summary>
        public static Boolean IsShapeCompatibleWithSpatialReference(this IGeometry geometry, ISpatialReference spatialReference)
        {
            if (spatialReference != null && geometry != null && !geometry.IsEmpty)
            {
                spatialReference.GetDomain(out Double xMin, out Double xMax, out Double yMin, out Double yMax);

                IEnvelope geometryEnvelope = geometry.Envelope;

                // The full envelope has to lie inside the domain, edges included; null or empty
                // input always counts as compatible.
                return geometryEnvelope.XMax <= xMax && geometryEnvelope.XMin >= xMin && geometryEnvelope.YMax <= yMax && geometryEnvelope.YMin >= yMin;
            }

            return true;
        }

        public static object Missing = CommonUtils.Missing;

        private sealed class Environment
        {
            internal static IGeometryEnvironment Instance
            {
                get
                {
                    try
                    {
                        // A new environment object is requested on every access; if creation
                        // fails, the class is instantiated directly.
                        return GetGeometryEnvironment();
                    }
                    catch
                    {
                        // No exception propagation
                        return new GeometryEnvironmentClass(); // no guarantee
                    }
                }
            }

            private Environment()
            {
            }
        }
    }
}
