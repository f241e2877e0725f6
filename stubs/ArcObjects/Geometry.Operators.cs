// The ArcObjects stand-in (ESRI.ArcGIS.Geometry: the geometric work). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here. Relational and topological operators, simplification and centroids hand on
// to NetTopologySuite; reprojection to ProjNET (Geometry.SpatialReference.cs). ArcObjects' conventions are kept:
// exterior rings run clockwise and have a positive area, interior rings run counter-clockwise.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>Conversions between the stand-in's geometries and NetTopologySuite's, and the operations on them.</summary>
    internal static class NtsBridge
    {
        /// <summary>Floating precision, and the newer (faster, more robust) overlay for intersections and unions.</summary>
        public static readonly GeometryFactory Factory = new NetTopologySuite.NtsGeometryServices(
            NetTopologySuite.NtsGeometryServices.Instance.DefaultCoordinateSequenceFactory, new PrecisionModel(), 0,
            GeometryOverlay.NG, new CoordinateEqualityComparer()).CreateGeometryFactory();

        // ---- to NetTopologySuite ----

        public static Nts.Geometry ToNts(IGeometry geometry)
        {
            var point = geometry as PointClass;
            if (point != null)
            {
                return point.IsEmpty ? Factory.CreatePoint() : Factory.CreatePoint(new Coordinate(point.X, point.Y));
            }
            var envelope = geometry as EnvelopeClass;
            if (envelope != null)
            {
                return envelope.IsEmpty ? (Nts.Geometry)Factory.CreatePolygon()
                    : Factory.ToGeometry(new Envelope(envelope.XMin, envelope.XMax, envelope.YMin, envelope.YMax));
            }
            var line = geometry as LineClass;
            if (line != null)
            {
                return line.IsEmpty ? Factory.CreateLineString()
                    : Factory.CreateLineString(new[] { Coord(line.FromPoint), Coord(line.ToPoint) });
            }
            var bag = geometry as GeometryBagClass;
            if (bag != null)
            {
                var members = new List<Nts.Geometry>();
                for (int i = 0; i < bag.GeometryCount; i++) members.Add(ToNts(bag.get_Geometry(i)));
                return Factory.CreateGeometryCollection(members.ToArray());
            }
            var parts = geometry as PartsGeometry;
            if (parts == null)
            {
                throw new NotSupportedException("The geometry is not one of the stand-in's geometry classes.");
            }
            switch (parts.GeometryType)
            {
                case esriGeometryType.esriGeometryMultipoint:
                    return Factory.CreateMultiPointFromCoords(parts.m_parts.Points.Select(Coord).ToArray());
                case esriGeometryType.esriGeometryPolyline:
                    var lines = parts.m_parts.Parts.Where(p => p.Count > 1)
                        .Select(p => Factory.CreateLineString(p.Select(Coord).ToArray())).ToArray();
                    return lines.Length == 1 ? (Nts.Geometry)lines[0] : Factory.CreateMultiLineString(lines);
                default:
                    return PolygonOfRings(parts.m_parts.Parts);
            }
        }

        private static Coordinate Coord(IPoint point)
        {
            return new Coordinate(point.X, point.Y);
        }

        private static LinearRing Ring(List<IPoint> part)
        {
            var coordinates = part.Select(Coord).ToList();
            if (!coordinates[0].Equals2D(coordinates[coordinates.Count - 1])) coordinates.Add(coordinates[0].Copy());
            return Factory.CreateLinearRing(coordinates.ToArray());
        }

        /// <summary>
        /// The area that a set of rings encloses. Rings as a simplified polygon has them (clockwise exterior rings,
        /// counter-clockwise holes) are taken directly; any other set is read by the even-odd rule.
        /// </summary>
        private static Nts.Geometry PolygonOfRings(List<List<IPoint>> parts)
        {
            var rings = parts.Where(p => p.Count > 2).Select(Ring).Where(r => r.NumPoints > 3).ToList();
            if (rings.Count == 0) return Factory.CreatePolygon();
            if (rings.Count == 1)
            {
                var single = Factory.CreatePolygon(rings[0]);
                return single.IsValid ? single : single.Buffer(0);
            }
            var shells = rings.Where(r => !Orientation.IsCCW(r.CoordinateSequence)).ToList();
            var holes = rings.Where(r => Orientation.IsCCW(r.CoordinateSequence)).ToList();
            if (shells.Count > 0)
            {
                var shellPolygons = shells.Select(s => Factory.CreatePolygon(s)).ToList();
                var holesOfShell = shells.Select(s => new List<LinearRing>()).ToList();
                bool assigned = true;
                foreach (var hole in holes)
                {
                    int best = -1;
                    for (int i = 0; i < shells.Count; i++)
                    {
                        if (shellPolygons[i].Contains(Factory.CreatePolygon(hole).InteriorPoint)
                            && (best < 0 || shellPolygons[i].Area < shellPolygons[best].Area))
                        {
                            best = i;
                        }
                    }
                    if (best < 0) { assigned = false; break; }
                    holesOfShell[best].Add(hole);
                }
                if (assigned)
                {
                    var polygons = shells.Select((s, i) => Factory.CreatePolygon(s, holesOfShell[i].ToArray())).ToArray();
                    var result = polygons.Length == 1 ? (Nts.Geometry)polygons[0] : Factory.CreateMultiPolygon(polygons);
                    if (result.IsValid) return result;
                }
            }
            Nts.Geometry even = Factory.CreatePolygon();
            foreach (var ring in rings)
            {
                var polygon = (Nts.Geometry)Factory.CreatePolygon(ring);
                even = even.SymmetricDifference(polygon.IsValid ? polygon : polygon.Buffer(0));
            }
            return even;
        }

        // ---- from NetTopologySuite ----

        /// <summary>The parts of a NetTopologySuite geometry with the dimension that the ArcObjects type has.</summary>
        public static IGeometry FromNts(Nts.Geometry geometry, esriGeometryType type, ISpatialReference spatialReference)
        {
            var components = new List<Nts.Geometry>();
            Collect(geometry, components);
            switch (type)
            {
                case esriGeometryType.esriGeometryPoint:
                    var first = components.OfType<Nts.Point>().FirstOrDefault(p => !p.IsEmpty);
                    var point = new PointClass { SpatialReference = spatialReference };
                    if (first != null) point.PutCoords(first.X, first.Y);
                    return point;
                case esriGeometryType.esriGeometryMultipoint:
                    var multipoint = new MultipointClass { SpatialReference = spatialReference };
                    SetParts(multipoint, components.OfType<Nts.Point>().Where(p => !p.IsEmpty).Select(p => new[] { p.Coordinate }));
                    return multipoint;
                case esriGeometryType.esriGeometryPolyline:
                    var polyline = new PolylineClass { SpatialReference = spatialReference };
                    SetParts(polyline, components.OfType<LineString>().Where(l => !l.IsEmpty).Select(l => l.Coordinates));
                    return polyline;
                case esriGeometryType.esriGeometryPolygon:
                    var polygon = new PolygonClass { SpatialReference = spatialReference };
                    SetParts(polygon, RingsOf(components.OfType<Nts.Polygon>()));
                    return polygon;
                default:
                    throw new NotSupportedException("No conversion to " + type + ".");
            }
        }

        /// <summary>The rings of polygons as ArcObjects orders them: each exterior ring clockwise, then its holes counter-clockwise.</summary>
        public static IEnumerable<Coordinate[]> RingsOf(IEnumerable<Nts.Polygon> polygons)
        {
            foreach (var polygon in polygons.Where(p => !p.IsEmpty))
            {
                yield return Oriented(polygon.Shell.Coordinates, false);
                foreach (var hole in polygon.Holes) yield return Oriented(hole.Coordinates, true);
            }
        }

        private static Coordinate[] Oriented(Coordinate[] ring, bool counterClockwise)
        {
            return Orientation.IsCCW(ring) == counterClockwise ? ring : ring.Reverse().ToArray();
        }

        private static void Collect(Nts.Geometry geometry, List<Nts.Geometry> components)
        {
            if (geometry is GeometryCollection)
            {
                for (int i = 0; i < geometry.NumGeometries; i++) Collect(geometry.GetGeometryN(i), components);
            }
            else
            {
                components.Add(geometry);
            }
        }

        public static void SetParts(PartsGeometry geometry, IEnumerable<Coordinate[]> parts)
        {
            geometry.m_parts.Parts.Clear();
            foreach (var part in parts)
            {
                geometry.m_parts.Parts.Add(part.Select(c => (IPoint)new PointClass { X = c.X, Y = c.Y }).ToList());
            }
        }

        // ---- operations ----

        public static bool Contains(IGeometry geometry, IGeometry other)
        {
            return ToNts(geometry).Contains(ToNts(other));
        }

        public static bool Within(IGeometry geometry, IGeometry other)
        {
            return ToNts(geometry).Within(ToNts(other));
        }

        public static bool Disjoint(IGeometry geometry, IGeometry other)
        {
            return ToNts(geometry).Disjoint(ToNts(other));
        }

        /// <summary>The type that the result of an operation on a geometry has: its own, a multipoint for a point.</summary>
        public static esriGeometryType ResultType(IGeometry geometry)
        {
            switch (geometry.GeometryType)
            {
                case esriGeometryType.esriGeometryPoint:
                case esriGeometryType.esriGeometryMultipoint:
                    return esriGeometryType.esriGeometryMultipoint;
                case esriGeometryType.esriGeometryPolyline:
                case esriGeometryType.esriGeometryLine:
                    return esriGeometryType.esriGeometryPolyline;
                default:
                    return esriGeometryType.esriGeometryPolygon;
            }
        }

        public static IGeometry Intersect(IGeometry geometry, IGeometry other, esriGeometryDimension resultDimension)
        {
            esriGeometryType type;
            switch (resultDimension)
            {
                case esriGeometryDimension.esriGeometry0Dimension: type = esriGeometryType.esriGeometryMultipoint; break;
                case esriGeometryDimension.esriGeometry1Dimension: type = esriGeometryType.esriGeometryPolyline; break;
                default: type = esriGeometryType.esriGeometryPolygon; break;
            }
            return FromNts(ToNts(geometry).Intersection(ToNts(other)), type, geometry.SpatialReference);
        }

        public static IGeometry Union(IGeometry geometry, IGeometry other)
        {
            return FromNts(ToNts(geometry).Union(ToNts(other)), ResultType(geometry), geometry.SpatialReference);
        }

        public static IGeometry Difference(IGeometry geometry, IGeometry other)
        {
            return FromNts(ToNts(geometry).Difference(ToNts(other)), ResultType(geometry), geometry.SpatialReference);
        }

        public static IGeometry Buffer(IGeometry geometry, double distance)
        {
            return FromNts(ToNts(geometry).Buffer(distance), esriGeometryType.esriGeometryPolygon, geometry.SpatialReference);
        }

        public static IGeometry Boundary(IGeometry geometry)
        {
            var type = geometry.GeometryType == esriGeometryType.esriGeometryPolygon || geometry.GeometryType == esriGeometryType.esriGeometryEnvelope
                ? esriGeometryType.esriGeometryPolyline : esriGeometryType.esriGeometryMultipoint;
            return FromNts(ToNts(geometry).Boundary, type, geometry.SpatialReference);
        }

        /// <summary>The union of the geometries that an enumeration (a geometry bag or a feature class's shapes) gives.</summary>
        public static Nts.Geometry UnionOf(IEnumGeometry geometries)
        {
            IEnumerable<IGeometry> members;
            var bag = geometries as GeometryBagClass;
            var features = geometries as ESRI.ArcGIS.Geodatabase.EnumFeatureGeometryClass;
            if (bag != null)
            {
                members = Enumerable.Range(0, bag.GeometryCount).Select(bag.get_Geometry);
            }
            else if (features != null)
            {
                members = features.Geometries();
            }
            else
            {
                throw new NotSupportedException("The geometries are not a geometry bag.");
            }
            var list = members.Where(g => g != null && !g.IsEmpty).Select(ToNts).ToList();
            return list.Count == 0 ? Factory.CreateGeometryCollection() : UnaryUnionOp.Union(list);
        }

        /// <summary>The parts of a simple geometry of the same type: rings oriented and cleaned, zero-length segments and repeated points dropped.</summary>
        public static void Simplify(PartsGeometry geometry)
        {
            // Points count as repeated here only when their coordinates are exactly equal.
            // ArcObjects' Simplify works to the XY tolerance of the geometry's spatial reference,
            // so vertices closer together than that tolerance, which it would merge, are all kept
            // by this stub.
            switch (geometry.GeometryType)
            {
                case esriGeometryType.esriGeometryPolygon:
                    SetParts(geometry, RingsOf(Polygons(ToNts(geometry))));
                    break;
                case esriGeometryType.esriGeometryMultipoint:
                    SetParts(geometry, geometry.m_parts.Points.Select(Coord).Distinct().Select(c => new[] { c }).ToList());
                    break;
                default:
                    var parts = geometry.m_parts.Parts
                        .Select(p => p.Select(Coord).Where((c, i) => i == 0 || !c.Equals2D(Coord(p[i - 1]))).ToArray())
                        .Where(p => p.Length > 1).ToList();
                    SetParts(geometry, parts);
                    break;
            }
        }

        private static IEnumerable<Nts.Polygon> Polygons(Nts.Geometry geometry)
        {
            var components = new List<Nts.Geometry>();
            Collect(geometry, components);
            return components.OfType<Nts.Polygon>();
        }

        public static IPoint Centroid(IGeometry geometry)
        {
            var centroid = ToNts(geometry).Centroid;
            var point = new PointClass { SpatialReference = geometry.SpatialReference };
            if (!centroid.IsEmpty) point.PutCoords(centroid.X, centroid.Y);
            return point;
        }

        /// <summary>The area of a ring as ArcObjects counts it: positive when it runs clockwise.</summary>
        public static double RingArea(List<IPoint> ring)
        {
            double sum = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                var a = ring[i];
                var b = ring[(i + 1) % ring.Count];
                sum += a.X * b.Y - b.X * a.Y;
            }
            return -sum / 2;
        }

        // ---- curves ----

        /// <summary>The nearest point of a chain of vertices to a point, its distance along the chain and from it.</summary>
        public static void QueryPointAndDistance(IList<List<IPoint>> chains, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide)
        {
            double total = 0, bestDistance = double.MaxValue, bestAlong = 0, bestX = 0, bestY = 0;
            bool right = false;
            foreach (var chain in chains)
            {
                for (int i = 1; i < chain.Count; i++)
                {
                    double ax = chain[i - 1].X, ay = chain[i - 1].Y, dx = chain[i].X - ax, dy = chain[i].Y - ay;
                    double length = Math.Sqrt(dx * dx + dy * dy);
                    double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((inPoint.X - ax) * dx + (inPoint.Y - ay) * dy) / (length * length)));
                    double x = ax + t * dx, y = ay + t * dy;
                    double distance = Math.Sqrt((inPoint.X - x) * (inPoint.X - x) + (inPoint.Y - y) * (inPoint.Y - y));
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        bestAlong = total + t * length;
                        bestX = x;
                        bestY = y;
                        right = dx * (inPoint.Y - ay) - dy * (inPoint.X - ax) < 0;
                    }
                    total += length;
                }
            }
            if (bestDistance == double.MaxValue) return;
            if (outPoint != null) outPoint.PutCoords(bestX, bestY);
            distanceAlongCurve = asRatio ? (total == 0 ? 0 : bestAlong / total) : bestAlong;
            distanceFromCurve = bestDistance;
            bRightSide = right;
        }

        /// <summary>Adds vertices so that no segment is longer than the given length.</summary>
        public static void Densify(GeometryParts parts, double maxSegmentLength)
        {
            if (maxSegmentLength <= 0) return;
            for (int p = 0; p < parts.Parts.Count; p++)
            {
                var part = parts.Parts[p];
                var dense = new List<IPoint>();
                for (int i = 0; i < part.Count; i++)
                {
                    if (i > 0)
                    {
                        double dx = part[i].X - part[i - 1].X, dy = part[i].Y - part[i - 1].Y;
                        int steps = (int)Math.Ceiling(Math.Sqrt(dx * dx + dy * dy) / maxSegmentLength);
                        for (int s = 1; s < steps; s++)
                        {
                            dense.Add(new PointClass { X = part[i - 1].X + dx * s / steps, Y = part[i - 1].Y + dy * s / steps });
                        }
                    }
                    dense.Add(part[i]);
                }
                parts.Parts[p] = dense;
            }
        }

        /// <summary>A circle as one closed clockwise ring of 360 vertices.</summary>
        public static List<IPoint> Circle(IPoint center, double radius)
        {
            // The circle is only approximated, by 360 straight segments whose vertices lie on it.
            // ArcObjects can keep a circle as a true circular-arc segment, so lengths and areas
            // taken from this ring come out slightly smaller than for the real curve.
            var ring = new List<IPoint>();
            for (int i = 0; i <= 360; i++)
            {
                double angle = -(i % 360) * Math.PI / 180;
                ring.Add(new PointClass { X = center.X + radius * Math.Cos(angle), Y = center.Y + radius * Math.Sin(angle) });
            }
            return ring;
        }

        // ---- spatial reference ----

        /// <summary>Moves the points from one spatial reference into another.</summary>
        public static void Project(IEnumerable<IPoint> points, ISpatialReference from, ISpatialReference to)
        {
            var transformation = SpatialReferences.Transformation(from, to);
            if (transformation == null) return;
            var list = points.ToList();
            var coordinates = new double[list.Count * 2];
            for (int i = 0; i < list.Count; i++)
            {
                coordinates[2 * i] = list[i].X;
                coordinates[2 * i + 1] = list[i].Y;
            }
            transformation(coordinates);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].X = coordinates[2 * i];
                list[i].Y = coordinates[2 * i + 1];
            }
        }

        /// <summary>Rounds the points to the resolution grid of the spatial reference.</summary>
        public static void Snap(IEnumerable<IPoint> points, ISpatialReference spatialReference)
        {
            if (spatialReference == null) return;
            double falseX, falseY, xyUnits;
            spatialReference.GetFalseOriginAndUnits(out falseX, out falseY, out xyUnits);
            foreach (var point in points)
            {
                point.X = falseX + Math.Round((point.X - falseX) * xyUnits) / xyUnits;
                point.Y = falseY + Math.Round((point.Y - falseY) * xyUnits) / xyUnits;
            }
        }
    }
}
