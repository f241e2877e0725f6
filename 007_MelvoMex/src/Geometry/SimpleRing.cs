/*
 * Holds a closed ring of points as a plain array plus a bounding extent, filled either from an
 * ArcGIS IRing or as a four-corner rectangle, and answers containment and intersection queries.
 * ContainsPoint uses a ray-crossing test. Line and ring intersection first reject by extent, then
 * treat an endpoint inside the ring as a hit, and only then test edge against edge through
 * LineIntersectionTester. Edges join consecutive points, and the last point joins back to the
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace MelvoMex.Geometry
{
	public class SimpleRing : IEnumerable<SimplePoint>
	{
		/// <summary>
		/// Nudge applied to the query y when it equals a vertex y, so that the crossing test does
		/// not land exactly on a vertex.
		/// </summary>
		private const Double PRECISION = 0.00000001;

		/// <summary>
		/// Created on the first IntersectsLine call that reaches the edge tests, and reused
		/// afterwards.
		/// </summary>
		private LineIntersectionTester m_lineIntersectionTester;
		private SimplePoint[] m_points;

		public SimpleExtent Extent { get; private set; }

		public SimpleRing()
		{
			Extent = new SimpleExtent();
		}

		public void FromRing(IRing ring)
		{
			Extent.Reset();

			PointReader reader = PointReader.Default;

			reader.ReadPointsFromEsriShape((IPointCollection4)ring);

			// The array is sized from the reader's point count, and the loop below copies each
			// read point by index.
			this.m_points = new SimplePoint[reader.ReadPointCount];

			for (Int32 pointNo = 0; pointNo < reader.ReadPointCount; pointNo++)
			{
				WKSPoint esriPoint = reader[pointNo];
				SimplePoint point = new SimplePoint {X = esriPoint.X, Y = esriPoint.Y};
				// Each point also widens Extent, which was reset above so that a reused ring
				// starts with fresh bounds.
				InsertPointToRingAndExtent(pointNo, point);
			}

			IsExterior = ring.IsExterior;
		}

		public void AsEnvelope(Double xMin, Double yMin, Double xMax, Double yMax)
		{
			// A four-point array is reused, and InsertPointAt then updates the existing
			// SimplePoint objects in place.
			if (m_points == null || m_points.Length != 4)
			{
				m_points = new SimplePoint[4];
			}

			Extent.Reset(xMin, yMin, xMax, yMax);

			// Corners run bottom-left, top-left, top-right, bottom-right, which is clockwise with
			// y pointing up.
			InsertPointAt(0, xMin, yMin);
			InsertPointAt(1, xMin, yMax);
			InsertPointAt(2, xMax, yMax);
			InsertPointAt(3, xMax, yMin);

			IsExterior = true;
		}

		private void InsertPointAt(Int32 position, Double x, Double y)
		{
			SimplePoint point = m_points[position];
			if (point == null)
			{
				m_points[position] = new SimplePoint(x, y);
			}
			else
			{
				point.X = x;
				point.Y = y;
			}
		}

		private void InsertPointToRingAndExtent(Int32 position, SimplePoint point)
		{
			m_points[position] = point;
			Extent.AddPointToExtent(point);
		}

		public Boolean IsExterior { get; set; }

		public Boolean ContainsPoint(SimplePoint point)
		{
			return ContainsPoint(point.X, point.Y);
		}

		public Boolean IntersectsLine(SimplePoint point1, SimplePoint point2)
		{
			// The quick rejection runs only when Max.X is not below Min.X.
			if (Extent.Max.X >= Extent.Min.X)
			{
				// When both endpoints lie beyond the same side of the box, the segment cannot
				// reach the ring.
				if (point1.X > Extent.Max.X && point2.X > Extent.Max.X
				    || point1.X < Extent.Min.X && point2.X < Extent.Min.X
				    || point1.Y > Extent.Max.Y && point2.Y > Extent.Max.Y
				    || point1.Y < Extent.Min.Y && point2.Y < Extent.Min.Y)
				{
					return false;
				}
			}

			// An endpoint inside the ring counts as an intersection even if the segment crosses no
			// edge.
			if (ContainsPoint(point1) || ContainsPoint(point2))
			{
				return true;
			}

			if (m_lineIntersectionTester == null)
			{
				m_lineIntersectionTester = new LineIntersectionTester();
			}
			
			for (Int32 pointNo = 0; pointNo < m_points.Length; pointNo++)
			{
				SimplePoint currentPoint = m_points[pointNo];
				// Wraps to index 0 so that the closing edge from the last point to the first is
				// tested.
				SimplePoint nextPoint = m_points[pointNo == m_points.Length - 1 ? 0 : pointNo + 1];
				if (m_lineIntersectionTester.AreLinesIntersecting(point1, point2, currentPoint, nextPoint))
				{
					return true;
				}
			}

			return false;
		}

		public Boolean ContainsPoint(Double x, Double y)
		{
			var isContained = false;
			// Each edge that straddles the horizontal line at y and crosses it to the right of x
			// flips the result, so an odd count means inside. For the square
			// (0,0),(0,2),(2,2),(2,0) and the point (1,1), only the edge (2,2)-(2,0) crosses right
			// of x=1, giving true.
			for (int i = 0; i < this.m_points.Length; i++)
			{
				SimplePoint p1 = this.m_points[i];
				SimplePoint p2 = this.m_points[i == this.m_points.Length - 1 ? 0 : i + 1];

				// The crossing test doesn't work correctly
				// in the cases when the point is located on the edge of the polygon.
				// The following code is a workaround for these cases:
				if (y == p2.Y)
				{
					// Moves y off p2's height toward p1's side; the changed y stays in effect for
					// the later edges.
					y += Math.Sign(p1.Y - p2.Y) * PRECISION;
				}
				else if (y == p1.Y)
				{
					y += Math.Sign(p2.Y - p1.Y) * PRECISION;
				}

				// The strict comparisons make a vertex count for only one of its edges, and
				// straddling guarantees p1.Y differs from p2.Y, so the division never divides by
				// zero.
				if (p1.Y > y != p2.Y > y && x < (p2.X - p1.X) * (y - p1.Y) / (p2.Y - p1.Y) + p1.X)
				{
					isContained = !isContained;
				}
			}
			return isContained;
		}

		public Boolean ContainsRing(SimpleRing otherRing)
		{
			if (!Extent.Intersects(otherRing.Extent))
			{
				return false;
			}

			// Containment is decided from the other ring's vertices alone, each checked with
			// ContainsPoint.
			return otherRing.All(ContainsPoint);
		}

		public Boolean IntersectsRing(SimpleRing ring)
		{
			if (!Extent.Intersects(ring.Extent))
			{
				return false;
			}
			
			// Covers the case of one ring lying wholly inside the other, where no boundaries
			// cross.
			if (ring.ContainsRing(this) || ContainsRing(ring))
			{
				return true;
			}

			return IntersectsRingBoundary(ring);
		}

		public Boolean IntersectsRingBoundary(SimpleRing ring)
		{
			if (!Extent.Intersects(ring.Extent))
			{
				return false;
			}
			
			for (Int32 pointNo = 0; pointNo < m_points.Length; pointNo++)
			{
				SimplePoint currentPoint = m_points[pointNo];
				SimplePoint nextPoint = m_points[pointNo == m_points.Length - 1 ? 0 : pointNo + 1];

				// Each edge of this ring is tested against the other ring, which also counts an
				// edge endpoint that lies inside the other ring.
				if (ring.IntersectsLine(currentPoint, nextPoint))
				{
					return true;
				}
			}

			return false;
		}

		public IEnumerator<SimplePoint> GetEnumerator()
		{
			// Yields the points in ring order, without repeating the first point at the end.
			return ((IEnumerable<SimplePoint>)m_points).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
