// The ArcObjects stand-in (ESRI.ArcGIS.Geometry: interfaces, enums, structs). ArcMap and its ArcObjects API are
// a host program that is not rebuilt here: only the types and members that the project's code uses.
// The geometry classes are in Geometry.Classes.cs, spatial references in Geometry.SpatialReference.cs.
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>All geometry types (the code tests values with Enum.IsDefined).</summary>
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4,
        esriGeometryEnvelope = 5,
        esriGeometryPath = 6,
        esriGeometryAny = 7,
        esriGeometryMultiPatch = 9,
        esriGeometryRing = 11,
        esriGeometryLine = 13,
        esriGeometryCircularArc = 14,
        esriGeometryBezier3Curve = 15,
        esriGeometryEllipticArc = 16,
        esriGeometryBag = 17,
        esriGeometryTriangleStrip = 18,
        esriGeometryTriangleFan = 19,
        esriGeometryRay = 20,
        esriGeometrySphere = 21,
        esriGeometryTriangles = 22
    }

    public enum esriGeometryDimension
    {
        esriGeometryNoDimension = -1,
        esriGeometry0Dimension = 1,
        esriGeometry1Dimension = 2,
        esriGeometry2Dimension = 4,
        esriGeometry25Dimension = 5,
        esriGeometry3Dimension = 6
    }

    public enum esriSegmentExtension
    {
        esriNoExtension = 0,
        esriExtendTangentAtFrom = 1,
        esriExtendEmbeddedAtFrom = 2,
        esriExtendTangentAtTo = 4,
        esriExtendEmbeddedAtTo = 8,
        esriExtendTangents = 5,
        esriExtendEmbedded = 10,
        esriExtendAtFrom = 3,
        esriExtendAtTo = 12
    }

    public struct WKSPoint
    {
        public double X;
        public double Y;
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        IEnvelope Envelope { get; }
        bool IsEmpty { get; }
        ISpatialReference SpatialReference { get; set; }
        void Project(ISpatialReference newReferenceSystem);
        void SnapToSpatialReference();
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
        void PutCoords(double x, double y);
    }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; set; }
        double YMin { get; set; }
        double XMax { get; set; }
        double YMax { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        void PutCoords(double xMin, double yMin, double xMax, double yMax);
        void CenterAt(IPoint p);
        void Expand(double dx, double dy, bool asRatio);
        void Union(IEnvelope inEnvelope);
    }

    public interface ICurve : IGeometry
    {
        double Length { get; }
        IPoint FromPoint { get; set; }
        IPoint ToPoint { get; set; }
        bool IsClosed { get; }
        void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide);
    }

    public interface ISegment : ICurve
    {
        void QueryTangent(esriSegmentExtension extension, double distanceAlongCurve, bool asRatio, double length, ILine tangent);
    }

    public interface ILine : ISegment
    {
        void PutCoords(IPoint from, IPoint to);
    }

    public interface IPolycurve : ICurve
    {
        void Densify(double maxSegmentLength, double maxDeviation);
    }

    public interface IPolyline : IPolycurve
    {
    }

    public interface IRing : ICurve
    {
        bool IsExterior { get; }
        void Close();
        void ReverseOrientation();
    }

    public interface IPolygon : IPolycurve
    {
        int ExteriorRingCount { get; }
        void Close();
    }

    public interface IPolygon4 : IPolygon
    {
        IGeometryCollection ExteriorRingBag { get; }
        IGeometryCollection get_InteriorRingBag(IRing exteriorRing);
        void SimplifyEx(bool splitOnNonSimpleVertices, bool allowReorder, bool ensureMinimalNumberOfVertices);
    }

    public interface IMultipoint : IGeometry
    {
    }

    public interface IGeometryBag : IGeometry
    {
    }

    public interface IPointCollection
    {
        int PointCount { get; }
        IPoint get_Point(int i);
        void AddPoint(IPoint inPoint);
        void AddPoint(IPoint inPoint, ref object before, ref object after);
    }

    public interface IPointCollection4 : IPointCollection
    {
    }

    public interface IGeometryCollection
    {
        int GeometryCount { get; }
        IGeometry get_Geometry(int index);
        void AddGeometry(IGeometry inGeometry);
        void AddGeometry(IGeometry inGeometry, ref object before, ref object after);
        void AddGeometryCollection(IGeometryCollection newGeometries);
    }

    public interface ISegmentCollection
    {
        int SegmentCount { get; }
        ISegment get_Segment(int i);
        void AddSegment(ISegment inSegment);
        void SetRectangle(IEnvelope inEnvelope);
        void SetCircle(IPoint cp, double circleRadius);
    }

    public interface IArea
    {
        double Area { get; }
        IPoint Centroid { get; }
    }

    public interface IRelationalOperator
    {
        bool Contains(IGeometry other);
        bool Within(IGeometry other);
        bool Disjoint(IGeometry other);
    }

    public interface ITopologicalOperator
    {
        IGeometry Boundary { get; }
        IGeometry Buffer(double distance);
        IGeometry Difference(IGeometry other);
        IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension);
        IGeometry Union(IGeometry other);
        void ConstructUnion(IEnumGeometry geometries);
        void Simplify();
    }

    public interface ITopologicalOperator2 : ITopologicalOperator
    {
        bool IsKnownSimple { get; set; }
    }

    public interface ITransform2D
    {
        void Move(double dx, double dy);
        void Scale(IPoint origin, double sx, double sy);
    }

    public interface IZAware
    {
        bool ZAware { get; set; }
    }

    public interface ISpatialIndex2
    {
        bool AllowIndexing { get; set; }
        void Invalidate();
    }

    public interface IEnumGeometry
    {
    }

    public interface IEnumGeometryBind
    {
        void BindGeometrySource(object outputFilter, object source);
    }

    public interface IGeometryEnvironment
    {
    }

    public interface IGeometryFactory
    {
        IGeometry CreateGeometryFromEnumerator(IEnumGeometry enumGeometry);
    }

    public interface IGeometryFactory3 : IGeometryFactory
    {
        void CreateEmptyGeometryByType(esriGeometryType geometryType, out IGeometry outGeometry);
    }

    public interface IGeometryBridge2
    {
        void AddWKSPoints(IPointCollection4 pPointCollection, ref WKSPoint[] pointStructures);
        void QueryWKSPoints(IPointCollection4 pPointCollection, int index, ref WKSPoint[] pointStructures);
        void SetPoints(IPointCollection4 pPointCollection, ref IPoint[] points);
    }

    public interface ISpatialReference
    {
        string Name { get; }
        int FactoryCode { get; }
        void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax);
        void SetDomain(double xMin, double xMax, double yMin, double yMax);
        IEnvelope GetDomainEnvelope();
        void GetFalseOriginAndUnits(out double falseX, out double falseY, out double xyUnits);
        bool HasXYPrecision();
        void IsPrecisionEqual(ISpatialReference otherSR, out bool isPrecisionEqual);
    }

    public interface IProjectedCoordinateSystem : ISpatialReference
    {
        ILinearUnit CoordinateUnit { get; }
        IGeographicCoordinateSystem GeographicCoordinateSystem { get; }
    }

    public interface IGeographicCoordinateSystem : ISpatialReference
    {
        IAngularUnit CoordinateUnit { get; }
        IPrimeMeridian PrimeMeridian { get; }
    }

    public interface IUnknownCoordinateSystem : ISpatialReference
    {
    }

    public interface ILinearUnit
    {
        double MetersPerUnit { get; }
    }

    public interface IAngularUnit
    {
        double RadiansPerUnit { get; }
    }

    public interface IPrimeMeridian
    {
        double Longitude { get; }
    }

    public interface IGeoTransformation
    {
        string Name { get; }
    }

    public interface IESRISpatialReferenceGEN
    {
        void ExportToESRISpatialReference(out string buffer, out int bytes);
    }

    public interface IESRISpatialReferenceGEN2 : IESRISpatialReferenceGEN
    {
        void ExportToESRISpatialReference2(out string buffer, out int bytes);
    }

    public interface ISpatialReferenceFactory
    {
    }

    public interface ISpatialReferenceFactory2 : ISpatialReferenceFactory
    {
        void CreateESRISpatialReference(string spatialReferenceInfo, out ISpatialReference spatialReference, out int bytesRead);
        ISpatialReference CreateSpatialReference(int factoryCode);
        ISet CreatePredefinedGeographicTransformations();
    }
}
