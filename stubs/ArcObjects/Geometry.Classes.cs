// The ArcObjects stand-in (ESRI.ArcGIS.Geometry: the geometry classes). ArcMap and its ArcObjects API are a host
// program that is not rebuilt here. The classes keep their coordinates and parts (copies of the points handed
// in, as ArcObjects keeps vertices); the geometric operations hand on to NetTopologySuite and ProjNET through
// Geometry.Operators.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>The parts (paths, rings or single points) of a multi-part geometry, each a list of vertices.</summary>
    internal sealed class GeometryParts
    {
        public readonly List<List<IPoint>> Parts = new List<List<IPoint>>();

        public IEnumerable<IPoint> Points { get { return Parts.SelectMany(p => p); } }

        public int PointCount { get { return Parts.Sum(p => p.Count); } }

        public IPoint GetPoint(int index)
        {
            return Points.ElementAt(index);
        }

        public void AddPoint(IPoint point)
        {
            if (Parts.Count == 0) Parts.Add(new List<IPoint>());
            Parts[Parts.Count - 1].Add(Copy(point));
        }

        public static IPoint Copy(IPoint point)
        {
            return new PointClass { X = point.X, Y = point.Y, Z = point.Z };
        }

        public IEnvelope GetEnvelope(ISpatialReference spatialReference)
        {
            var envelope = new EnvelopeClass { SpatialReference = spatialReference };
            foreach (var point in Points)
            {
                envelope.Union(point.Envelope);
            }
            return envelope;
        }

        public void Move(double dx, double dy)
        {
            foreach (var point in Points.Distinct())
            {
                point.X += dx;
                point.Y += dy;
            }
        }

        public void Scale(IPoint origin, double sx, double sy)
        {
            foreach (var point in Points.Distinct())
            {
                point.X = origin.X + (point.X - origin.X) * sx;
                point.Y = origin.Y + (point.Y - origin.Y) * sy;
            }
        }

        public double Length
        {
            get
            {
                double length = 0;
                foreach (var part in Parts)
                {
                    for (int i = 1; i < part.Count; i++)
                    {
                        length += Math.Sqrt(Math.Pow(part[i].X - part[i - 1].X, 2) + Math.Pow(part[i].Y - part[i - 1].Y, 2));
                    }
                }
                return length;
            }
        }

        public GeometryParts Copy()
        {
            var copy = new GeometryParts();
            foreach (var part in Parts)
            {
                copy.Parts.Add(part.Select(Copy).ToList());
            }
            return copy;
        }

        public List<ISegment> Segments(ISpatialReference spatialReference)
        {
            var segments = new List<ISegment>();
            foreach (var part in Parts)
            {
                for (int i = 1; i < part.Count; i++)
                {
                    var line = new LineClass { SpatialReference = spatialReference };
                    line.PutCoords(part[i - 1], part[i]);
                    segments.Add(line);
                }
            }
            return segments;
        }

        public void AddSegment(ISegment segment)
        {
            if (Parts.Count == 0) Parts.Add(new List<IPoint>());
            var part = Parts[Parts.Count - 1];
            var from = segment.FromPoint;
            if (part.Count == 0 || part[part.Count - 1].X != from.X || part[part.Count - 1].Y != from.Y)
            {
                part.Add(Copy(from));
            }
            part.Add(Copy(segment.ToPoint));
        }

        public void SetRectangle(IEnvelope envelope)
        {
            Parts.Clear();
            Parts.Add(new List<IPoint>
            {
                new PointClass { X = envelope.XMin, Y = envelope.YMin },
                new PointClass { X = envelope.XMin, Y = envelope.YMax },
                new PointClass { X = envelope.XMax, Y = envelope.YMax },
                new PointClass { X = envelope.XMax, Y = envelope.YMin },
                new PointClass { X = envelope.XMin, Y = envelope.YMin }
            });
        }
    }

    public class PointClass : IPoint, IZAware, ITransform2D, IClone, IRelationalOperator, ITopologicalOperator2
    {
        private bool m_isEmpty = true;
        private double m_x;
        private double m_y;

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPoint; } }

        public double X
        {
            get { return m_x; }
            set { m_x = value; m_isEmpty = false; }
        }

        public double Y
        {
            get { return m_y; }
            set { m_y = value; m_isEmpty = false; }
        }

        public double Z { get; set; }

        public bool ZAware { get; set; }

        public bool IsEmpty { get { return m_isEmpty; } }

        public ISpatialReference SpatialReference { get; set; }

        public IEnvelope Envelope
        {
            get
            {
                var envelope = new EnvelopeClass { SpatialReference = SpatialReference };
                if (!IsEmpty) envelope.PutCoords(X, Y, X, Y);
                return envelope;
            }
        }

        public void PutCoords(double x, double y)
        {
            X = x;
            Y = y;
        }

        public void Move(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        public void Scale(IPoint origin, double sx, double sy)
        {
            X = origin.X + (X - origin.X) * sx;
            Y = origin.Y + (Y - origin.Y) * sy;
        }

        public IClone Clone()
        {
            var copy = (PointClass)MemberwiseClone();
            return copy;
        }

        public bool IsEqual(IClone other)
        {
            var point = other as IPoint;
            return point != null && point.IsEmpty == IsEmpty && point.X == X && point.Y == Y && point.Z == Z;
        }

        public void Project(ISpatialReference newReferenceSystem)
        {
            if (!IsEmpty) NtsBridge.Project(new IPoint[] { this }, SpatialReference, newReferenceSystem);
            SpatialReference = newReferenceSystem;
        }

        public void SnapToSpatialReference()
        {
            if (!IsEmpty) NtsBridge.Snap(new IPoint[] { this }, SpatialReference);
        }

        public bool Contains(IGeometry other) { return NtsBridge.Contains(this, other); }
        public bool Within(IGeometry other) { return NtsBridge.Within(this, other); }
        public bool Disjoint(IGeometry other) { return NtsBridge.Disjoint(this, other); }
        public IGeometry Boundary { get { return NtsBridge.Boundary(this); } }
        public IGeometry Buffer(double distance) { return NtsBridge.Buffer(this, distance); }
        public IGeometry Difference(IGeometry other) { return NtsBridge.Difference(this, other); }
        public IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension) { return NtsBridge.Intersect(this, other, resultDimension); }
        public IGeometry Union(IGeometry other) { return NtsBridge.Union(this, other); }
        public void ConstructUnion(IEnumGeometry geometries) { throw new NotSupportedException("A point is no union of geometries."); }
        public void Simplify() { }
        public bool IsKnownSimple { get; set; }
    }

    public class EnvelopeClass : IEnvelope, IZAware, ITransform2D, IClone, IArea, IRelationalOperator
    {
        private bool m_isEmpty = true;
        private double m_xMin;
        private double m_yMin;
        private double m_xMax;
        private double m_yMax;

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryEnvelope; } }

        public double XMin { get { return m_xMin; } set { m_xMin = value; m_isEmpty = false; } }
        public double YMin { get { return m_yMin; } set { m_yMin = value; m_isEmpty = false; } }
        public double XMax { get { return m_xMax; } set { m_xMax = value; m_isEmpty = false; } }
        public double YMax { get { return m_yMax; } set { m_yMax = value; m_isEmpty = false; } }

        public double Width
        {
            get { return m_isEmpty ? 0 : XMax - XMin; }
            set { XMax = XMin + value; }
        }

        public double Height
        {
            get { return m_isEmpty ? 0 : YMax - YMin; }
            set { YMax = YMin + value; }
        }

        public bool IsEmpty { get { return m_isEmpty; } }

        public bool ZAware { get; set; }

        public ISpatialReference SpatialReference { get; set; }

        public IEnvelope Envelope { get { return (IEnvelope)Clone(); } }

        public double Area { get { return Width * Height; } }

        public IPoint Centroid
        {
            get { return new PointClass { X = (XMin + XMax) / 2, Y = (YMin + YMax) / 2, SpatialReference = SpatialReference }; }
        }

        public void PutCoords(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = Math.Min(xMin, xMax);
            XMax = Math.Max(xMin, xMax);
            YMin = Math.Min(yMin, yMax);
            YMax = Math.Max(yMin, yMax);
        }

        public void CenterAt(IPoint p)
        {
            double width = Width, height = Height;
            PutCoords(p.X - width / 2, p.Y - height / 2, p.X + width / 2, p.Y + height / 2);
        }

        public void Expand(double dx, double dy, bool asRatio)
        {
            if (m_isEmpty) return;
            double addX = asRatio ? Width * (dx - 1) / 2 : dx;
            double addY = asRatio ? Height * (dy - 1) / 2 : dy;
            PutCoords(XMin - addX, YMin - addY, XMax + addX, YMax + addY);
        }

        public void Union(IEnvelope inEnvelope)
        {
            if (inEnvelope == null || inEnvelope.IsEmpty) return;
            if (m_isEmpty)
            {
                PutCoords(inEnvelope.XMin, inEnvelope.YMin, inEnvelope.XMax, inEnvelope.YMax);
                return;
            }
            PutCoords(Math.Min(XMin, inEnvelope.XMin), Math.Min(YMin, inEnvelope.YMin),
                Math.Max(XMax, inEnvelope.XMax), Math.Max(YMax, inEnvelope.YMax));
        }

        public void Move(double dx, double dy)
        {
            if (m_isEmpty) return;
            PutCoords(XMin + dx, YMin + dy, XMax + dx, YMax + dy);
        }

        public void Scale(IPoint origin, double sx, double sy)
        {
            if (m_isEmpty) return;
            PutCoords(origin.X + (XMin - origin.X) * sx, origin.Y + (YMin - origin.Y) * sy,
                origin.X + (XMax - origin.X) * sx, origin.Y + (YMax - origin.Y) * sy);
        }

        public IClone Clone()
        {
            return (EnvelopeClass)MemberwiseClone();
        }

        public bool IsEqual(IClone other)
        {
            var envelope = other as IEnvelope;
            return envelope != null && envelope.IsEmpty == IsEmpty && envelope.XMin == XMin && envelope.YMin == YMin
                && envelope.XMax == XMax && envelope.YMax == YMax;
        }

        /// <summary>Projects the outline (20 steps an edge) and keeps the envelope of the result.</summary>
        public void Project(ISpatialReference newReferenceSystem)
        {
            if (!m_isEmpty)
            {
                var outline = new List<IPoint>();
                for (int i = 0; i < 20; i++)
                {
                    double t = i / 20.0;
                    outline.Add(new PointClass { X = XMin + t * Width, Y = YMin });
                    outline.Add(new PointClass { X = XMax, Y = YMin + t * Height });
                    outline.Add(new PointClass { X = XMax - t * Width, Y = YMax });
                    outline.Add(new PointClass { X = XMin, Y = YMax - t * Height });
                }
                NtsBridge.Project(outline, SpatialReference, newReferenceSystem);
                PutCoords(outline.Min(p => p.X), outline.Min(p => p.Y), outline.Max(p => p.X), outline.Max(p => p.Y));
            }
            SpatialReference = newReferenceSystem;
        }

        public void SnapToSpatialReference()
        {
            if (m_isEmpty) return;
            var corners = new IPoint[] { new PointClass { X = XMin, Y = YMin }, new PointClass { X = XMax, Y = YMax } };
            NtsBridge.Snap(corners, SpatialReference);
            PutCoords(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y);
        }

        public bool Contains(IGeometry other) { return NtsBridge.Contains(this, other); }
        public bool Within(IGeometry other) { return NtsBridge.Within(this, other); }
        public bool Disjoint(IGeometry other) { return NtsBridge.Disjoint(this, other); }
    }

    public class LineClass : ILine, IClone
    {
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryLine; } }

        public IPoint FromPoint { get; set; }

        public IPoint ToPoint { get; set; }

        public ISpatialReference SpatialReference { get; set; }

        public bool IsEmpty { get { return FromPoint == null || ToPoint == null; } }

        public bool IsClosed { get { return false; } }

        public double Length
        {
            get { return IsEmpty ? 0 : Math.Sqrt(Math.Pow(ToPoint.X - FromPoint.X, 2) + Math.Pow(ToPoint.Y - FromPoint.Y, 2)); }
        }

        public IEnvelope Envelope
        {
            get
            {
                var envelope = new EnvelopeClass { SpatialReference = SpatialReference };
                if (!IsEmpty)
                {
                    envelope.Union(FromPoint.Envelope);
                    envelope.Union(ToPoint.Envelope);
                }
                return envelope;
            }
        }

        public void PutCoords(IPoint from, IPoint to)
        {
            FromPoint = GeometryParts.Copy(from);
            ToPoint = GeometryParts.Copy(to);
        }

        public IClone Clone()
        {
            var copy = new LineClass { SpatialReference = SpatialReference };
            if (!IsEmpty) copy.PutCoords((IPoint)((IClone)FromPoint).Clone(), (IPoint)((IClone)ToPoint).Clone());
            return copy;
        }

        public bool IsEqual(IClone other)
        {
            var line = other as ILine;
            return line != null && ((IClone)FromPoint).IsEqual((IClone)line.FromPoint) && ((IClone)ToPoint).IsEqual((IClone)line.ToPoint);
        }

        public void Project(ISpatialReference newReferenceSystem)
        {
            if (!IsEmpty) NtsBridge.Project(new[] { FromPoint, ToPoint }, SpatialReference, newReferenceSystem);
            SpatialReference = newReferenceSystem;
        }

        public void SnapToSpatialReference()
        {
            if (!IsEmpty) NtsBridge.Snap(new[] { FromPoint, ToPoint }, SpatialReference);
        }

        /// <summary>
        /// As in the parts geometries, this stub ignores the extension argument, while ArcObjects
        /// can use it to extend the line past its ends.
        /// </summary>
        public void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide)
        {
            if (IsEmpty) return;
            NtsBridge.QueryPointAndDistance(new[] { new List<IPoint> { FromPoint, ToPoint } }, inPoint, asRatio, outPoint,
                ref distanceAlongCurve, ref distanceFromCurve, ref bRightSide);
        }

        /// <summary>The tangent at a distance along the line: a line of the given length from that point in the line's direction.</summary>
        public void QueryTangent(esriSegmentExtension extension, double distanceAlongCurve, bool asRatio, double length, ILine tangent)
        {
            double lineLength = Length;
            double dx = lineLength == 0 ? 0 : (ToPoint.X - FromPoint.X) / lineLength;
            double dy = lineLength == 0 ? 0 : (ToPoint.Y - FromPoint.Y) / lineLength;
            double along = asRatio ? distanceAlongCurve * lineLength : distanceAlongCurve;
            var from = new PointClass { X = FromPoint.X + dx * along, Y = FromPoint.Y + dy * along, SpatialReference = SpatialReference };
            var to = new PointClass { X = from.X + dx * length, Y = from.Y + dy * length, SpatialReference = SpatialReference };
            tangent.PutCoords(from, to);
        }
    }

    /// <summary>The members that polylines, polygons, rings and multipoints share: vertices kept by part.</summary>
    public abstract class PartsGeometry : IGeometry, IPointCollection4, IGeometryCollection, ISegmentCollection, IZAware,
        ITransform2D, IClone, IRelationalOperator, ITopologicalOperator2, ISpatialIndex2
    {
        internal GeometryParts m_parts = new GeometryParts();

        public abstract esriGeometryType GeometryType { get; }

        public ISpatialReference SpatialReference { get; set; }

        public bool ZAware { get; set; }

        public bool IsKnownSimple { get; set; }

        public bool AllowIndexing { get; set; }

        public bool IsEmpty { get { return m_parts.PointCount == 0; } }

        public IEnvelope Envelope { get { return m_parts.GetEnvelope(SpatialReference); } }

        public int PointCount { get { return m_parts.PointCount; } }

        public IPoint get_Point(int i)
        {
            var point = GeometryParts.Copy(m_parts.GetPoint(i));
            point.SpatialReference = SpatialReference;
            return point;
        }

        public void AddPoint(IPoint inPoint)
        {
            m_parts.AddPoint(inPoint);
        }

        /// <summary>
        /// In this stub the before and after arguments are ignored and the point is always appended
        /// to the last part. In ArcObjects they name the vertex index that the new point is
        /// inserted before or after.
        /// </summary>
        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            m_parts.AddPoint(inPoint);
        }

        /// <summary>The parts as geometries (rings of a polygon, paths of a polyline, points of a multipoint).</summary>
        public virtual int GeometryCount { get { return m_parts.Parts.Count; } }

        /// <summary>One part as a geometry: a path (as a one-part polyline) or a point; polygons give their rings.</summary>
        public virtual IGeometry get_Geometry(int index)
        {
            if (GeometryType == esriGeometryType.esriGeometryMultipoint)
            {
                return get_Point(index);
            }
            var path = new PolylineClass { SpatialReference = SpatialReference };
            path.m_parts.Parts.Add(m_parts.Parts[index].Select(GeometryParts.Copy).ToList());
            return path;
        }

        public virtual void AddGeometry(IGeometry inGeometry)
        {
            var source = inGeometry as PartsGeometry;
            var point = inGeometry as IPoint;
            var line = inGeometry as ILine;
            if (source != null)
            {
                foreach (var part in source.m_parts.Parts)
                {
                    m_parts.Parts.Add(part.Select(GeometryParts.Copy).ToList());
                }
            }
            else if (point != null)
            {
                m_parts.Parts.Add(new List<IPoint> { GeometryParts.Copy(point) });
            }
            else if (line != null)
            {
                m_parts.Parts.Add(new List<IPoint> { GeometryParts.Copy(line.FromPoint), GeometryParts.Copy(line.ToPoint) });
            }
            else
            {
                throw new NotSupportedException("A " + inGeometry.GeometryType + " is no part of a " + GeometryType + ".");
            }
        }

        /// <summary>
        /// In this stub the before and after arguments are ignored and the geometry's parts are
        /// always appended at the end. In ArcObjects they name the part index that the new part is
        /// inserted before or after.
        /// </summary>
        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            AddGeometry(inGeometry);
        }

        public void AddGeometryCollection(IGeometryCollection newGeometries)
        {
            for (int i = 0; i < newGeometries.GeometryCount; i++)
            {
                AddGeometry(newGeometries.get_Geometry(i));
            }
        }

        public int SegmentCount { get { return m_parts.Segments(SpatialReference).Count; } }

        public ISegment get_Segment(int i)
        {
            return m_parts.Segments(SpatialReference)[i];
        }

        public void AddSegment(ISegment inSegment)
        {
            m_parts.AddSegment(inSegment);
        }

        public void SetRectangle(IEnvelope inEnvelope)
        {
            m_parts.SetRectangle(inEnvelope);
        }

        /// <summary>
        /// In this stub the circle is stored as the list of vertices that NtsBridge.Circle returns,
        /// so it has straight segments and its length and area come from those vertices. In
        /// ArcObjects, SetCircle replaces the content with one true circular arc segment.
        /// </summary>
        public void SetCircle(IPoint cp, double circleRadius)
        {
            m_parts.Parts.Clear();
            m_parts.Parts.Add(NtsBridge.Circle(cp, circleRadius));
        }

        public void Move(double dx, double dy)
        {
            m_parts.Move(dx, dy);
        }

        public void Scale(IPoint origin, double sx, double sy)
        {
            m_parts.Scale(origin, sx, sy);
        }

        public IClone Clone()
        {
            var copy = (PartsGeometry)MemberwiseClone();
            copy.m_parts = m_parts.Copy();
            return copy;
        }

        public bool IsEqual(IClone other)
        {
            var geometry = other as PartsGeometry;
            return geometry != null && geometry.GeometryType == GeometryType && geometry.m_parts.Parts.Count == m_parts.Parts.Count
                && geometry.m_parts.Points.Zip(m_parts.Points, (a, b) => a.X == b.X && a.Y == b.Y).All(x => x)
                && geometry.PointCount == PointCount;
        }

        public void Invalidate()
        {
        }

        public void Project(ISpatialReference newReferenceSystem)
        {
            NtsBridge.Project(m_parts.Points, SpatialReference, newReferenceSystem);
            SpatialReference = newReferenceSystem;
        }

        public void SnapToSpatialReference()
        {
            NtsBridge.Snap(m_parts.Points, SpatialReference);
        }

        public bool Contains(IGeometry other) { return NtsBridge.Contains(this, other); }
        public bool Within(IGeometry other) { return NtsBridge.Within(this, other); }
        public bool Disjoint(IGeometry other) { return NtsBridge.Disjoint(this, other); }
        public IGeometry Boundary { get { return NtsBridge.Boundary(this); } }
        public IGeometry Buffer(double distance) { return NtsBridge.Buffer(this, distance); }
        public IGeometry Difference(IGeometry other) { return NtsBridge.Difference(this, other); }
        public IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension) { return NtsBridge.Intersect(this, other, resultDimension); }
        public IGeometry Union(IGeometry other) { return NtsBridge.Union(this, other); }

        public void ConstructUnion(IEnumGeometry geometries)
        {
            var union = (PartsGeometry)NtsBridge.FromNts(NtsBridge.UnionOf(geometries), NtsBridge.ResultType(this), SpatialReference);
            m_parts = union.m_parts;
        }

        public void Simplify()
        {
            NtsBridge.Simplify(this);
            IsKnownSimple = true;
        }

        /// <summary>
        /// In this stub the extension argument is ignored and the point is matched against the
        /// parts exactly as they are. In ArcObjects the extension setting can extend the curve past
        /// its ends before the nearest point is found.
        /// </summary>
        public void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide)
        {
            NtsBridge.QueryPointAndDistance(m_parts.Parts, inPoint, asRatio, outPoint, ref distanceAlongCurve, ref distanceFromCurve, ref bRightSide);
        }

        public void Densify(double maxSegmentLength, double maxDeviation)
        {
            NtsBridge.Densify(m_parts, maxSegmentLength);
        }
    }

    /// <summary>The members that polylines, rings and polygons share: length and end points.</summary>
    public abstract class CurveGeometry : PartsGeometry
    {
        public double Length { get { return m_parts.Length; } }

        public virtual bool IsClosed
        {
            get
            {
                var points = m_parts.Points.ToList();
                return points.Count > 1 && points[0].X == points[points.Count - 1].X && points[0].Y == points[points.Count - 1].Y;
            }
        }

        public IPoint FromPoint
        {
            get { return GetEnd(true); }
            set { SetEnd(true, value); }
        }

        public IPoint ToPoint
        {
            get { return GetEnd(false); }
            set { SetEnd(false, value); }
        }

        /// <summary>Sets the coordinates of the first or the last vertex.</summary>
        private void SetEnd(bool first, IPoint point)
        {
            if (IsEmpty)
            {
                m_parts.AddPoint(point);
                return;
            }
            var target = first ? m_parts.Parts[0][0] : m_parts.Parts[m_parts.Parts.Count - 1][m_parts.Parts[m_parts.Parts.Count - 1].Count - 1];
            target.X = point.X;
            target.Y = point.Y;
        }

        private IPoint GetEnd(bool first)
        {
            if (IsEmpty) return new PointClass { SpatialReference = SpatialReference };
            var last = m_parts.Parts[m_parts.Parts.Count - 1];
            var point = GeometryParts.Copy(first ? m_parts.Parts[0][0] : last[last.Count - 1]);
            point.SpatialReference = SpatialReference;
            return point;
        }
    }

    public class PolylineClass : CurveGeometry, IPolyline
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolyline; } }
    }

    public class RingClass : CurveGeometry, IRing, IArea
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryRing; } }

        /// <summary>A ring runs clockwise when it is an exterior ring.</summary>
        public bool IsExterior { get { return Area > 0; } }

        public double Area { get { return m_parts.Parts.Sum(NtsBridge.RingArea); } }

        public IPoint Centroid { get { return NtsBridge.Centroid(this); } }

        public void Close()
        {
            if (!IsEmpty && !IsClosed)
            {
                m_parts.AddPoint((IPoint)((IClone)m_parts.GetPoint(0)).Clone());
            }
        }

        public void ReverseOrientation()
        {
            foreach (var part in m_parts.Parts) part.Reverse();
        }
    }

    public class PolygonClass : CurveGeometry, IPolygon4, IArea
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolygon; } }

        /// <summary>Every ring is closed.</summary>
        public override bool IsClosed
        {
            get
            {
                return m_parts.Parts.All(p => p.Count > 1 && p[0].X == p[p.Count - 1].X && p[0].Y == p[p.Count - 1].Y);
            }
        }

        public override IGeometry get_Geometry(int index)
        {
            return RingOf(m_parts.Parts[index]);
        }

        private RingClass RingOf(List<IPoint> part)
        {
            var ring = new RingClass { SpatialReference = SpatialReference };
            ring.m_parts.Parts.Add(part.Select(GeometryParts.Copy).ToList());
            return ring;
        }

        public void Close()
        {
            foreach (var part in m_parts.Parts)
            {
                if (part.Count > 1 && (part[0].X != part[part.Count - 1].X || part[0].Y != part[part.Count - 1].Y))
                {
                    part.Add((IPoint)((IClone)part[0]).Clone());
                }
            }
        }

        private IEnumerable<List<IPoint>> ExteriorRings
        {
            get { return m_parts.Parts.Where(p => NtsBridge.RingArea(p) > 0); }
        }

        public int ExteriorRingCount { get { return ExteriorRings.Count(); } }

        public IGeometryCollection ExteriorRingBag
        {
            get
            {
                var bag = new GeometryBagClass { SpatialReference = SpatialReference };
                foreach (var ring in ExteriorRings) bag.AddGeometry(RingOf(ring));
                return bag;
            }
        }

        /// <summary>The holes (counter-clockwise rings) that lie in the given exterior ring and in no smaller one.</summary>
        public IGeometryCollection get_InteriorRingBag(IRing exteriorRing)
        {
            var bag = new GeometryBagClass { SpatialReference = SpatialReference };
            var exteriors = ExteriorRings.ToList();
            var owner = exteriors.FirstOrDefault(r => RingOf(r).IsEqual((IClone)exteriorRing));
            if (owner == null) return bag;
            foreach (var hole in m_parts.Parts.Where(p => NtsBridge.RingArea(p) < 0))
            {
                var holeRing = RingOf(hole);
                var container = exteriors.Where(r => RingOf(r).Contains(holeRing)).OrderBy(NtsBridge.RingArea).FirstOrDefault();
                if (container == owner) bag.AddGeometry(holeRing);
            }
            return bag;
        }

        /// <summary>
        /// In this stub all three flags are ignored and only the plain Simplify runs. In ArcObjects
        /// they decide whether paths split at non-simple vertices, whether parts may be reordered
        /// and whether extra vertices are removed.
        /// </summary>
        public void SimplifyEx(bool splitOnNonSimpleVertices, bool allowReorder, bool ensureMinimalNumberOfVertices)
        {
            Simplify();
        }

        /// <summary>The sum of the rings' areas: exterior rings count positive, holes negative.</summary>
        public double Area { get { return m_parts.Parts.Sum(NtsBridge.RingArea); } }

        public IPoint Centroid { get { return NtsBridge.Centroid(this); } }
    }

    public class MultipointClass : PartsGeometry, IMultipoint
    {
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryMultipoint; } }
    }

    /// <summary>A collection of geometries of any type.</summary>
    public class GeometryBagClass : IGeometryBag, IGeometryCollection, IEnumGeometry, IClone
    {
        private readonly List<IGeometry> m_geometries = new List<IGeometry>();

        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryBag; } }

        public ISpatialReference SpatialReference { get; set; }

        public bool IsEmpty { get { return m_geometries.Count == 0; } }

        public IEnvelope Envelope
        {
            get
            {
                var envelope = new EnvelopeClass { SpatialReference = SpatialReference };
                foreach (var geometry in m_geometries) envelope.Union(geometry.Envelope);
                return envelope;
            }
        }

        public int GeometryCount { get { return m_geometries.Count; } }

        public IGeometry get_Geometry(int index)
        {
            return m_geometries[index];
        }

        public void AddGeometry(IGeometry inGeometry)
        {
            m_geometries.Add(inGeometry);
        }

        /// <summary>
        /// In this stub the before and after arguments are ignored, so the geometry always goes to
        /// the end of the bag. In ArcObjects they give the position it is inserted at.
        /// </summary>
        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            m_geometries.Add(inGeometry);
        }

        public void AddGeometryCollection(IGeometryCollection newGeometries)
        {
            for (int i = 0; i < newGeometries.GeometryCount; i++) m_geometries.Add(newGeometries.get_Geometry(i));
        }

        public IClone Clone()
        {
            var copy = new GeometryBagClass { SpatialReference = SpatialReference };
            foreach (var geometry in m_geometries) copy.AddGeometry((IGeometry)((IClone)geometry).Clone());
            return copy;
        }

        public bool IsEqual(IClone other)
        {
            return ReferenceEquals(this, other);
        }

        public void Project(ISpatialReference newReferenceSystem)
        {
            foreach (var geometry in m_geometries) geometry.Project(newReferenceSystem);
            SpatialReference = newReferenceSystem;
        }

        public void SnapToSpatialReference()
        {
            foreach (var geometry in m_geometries) geometry.SnapToSpatialReference();
        }
    }

    /// <summary>The geometry environment singleton: geometry factory and bridge.</summary>
    public class GeometryEnvironmentClass : IGeometryEnvironment, IGeometryFactory3, IGeometryBridge2
    {
        public IGeometry CreateGeometryFromEnumerator(IEnumGeometry enumGeometry)
        {
            var source = enumGeometry as ESRI.ArcGIS.Geodatabase.EnumFeatureGeometryClass;
            if (source == null) throw new NotSupportedException("The geometries are not bound to a feature class.");
            var bag = new GeometryBagClass();
            foreach (var geometry in source.Geometries())
            {
                if (bag.SpatialReference == null) bag.SpatialReference = geometry.SpatialReference;
                bag.AddGeometry(geometry);
            }
            return bag;
        }

        public void CreateEmptyGeometryByType(esriGeometryType geometryType, out IGeometry outGeometry)
        {
            switch (geometryType)
            {
                case esriGeometryType.esriGeometryPoint: outGeometry = new PointClass(); break;
                case esriGeometryType.esriGeometryMultipoint: outGeometry = new MultipointClass(); break;
                case esriGeometryType.esriGeometryPolyline: outGeometry = new PolylineClass(); break;
                case esriGeometryType.esriGeometryPolygon: outGeometry = new PolygonClass(); break;
                case esriGeometryType.esriGeometryEnvelope: outGeometry = new EnvelopeClass(); break;
                case esriGeometryType.esriGeometryRing: outGeometry = new RingClass(); break;
                case esriGeometryType.esriGeometryLine: outGeometry = new LineClass(); break;
                case esriGeometryType.esriGeometryBag: outGeometry = new GeometryBagClass(); break;
                // In this stub only the eight listed types have an empty geometry, and any other
                // type, such as a multipatch, throws NotSupportedException. ArcObjects can also
                // create empty geometries of types like those.
                default: throw new NotSupportedException("No empty " + geometryType + ".");
            }
        }

        public void AddWKSPoints(IPointCollection4 pPointCollection, ref WKSPoint[] pointStructures)
        {
            foreach (var wks in pointStructures) pPointCollection.AddPoint(new PointClass { X = wks.X, Y = wks.Y });
        }

        public void QueryWKSPoints(IPointCollection4 pPointCollection, int index, ref WKSPoint[] pointStructures)
        {
            for (int i = 0; i < pointStructures.Length && index + i < pPointCollection.PointCount; i++)
            {
                var point = pPointCollection.get_Point(index + i);
                pointStructures[i] = new WKSPoint { X = point.X, Y = point.Y };
            }
        }

        public void SetPoints(IPointCollection4 pPointCollection, ref IPoint[] points)
        {
            var geometry = pPointCollection as PartsGeometry;
            if (geometry == null) throw new NotSupportedException("The point collection is not a stand-in geometry.");
            geometry.m_parts.Parts.Clear();
            foreach (var point in points) geometry.AddPoint(point);
        }
    }
}
