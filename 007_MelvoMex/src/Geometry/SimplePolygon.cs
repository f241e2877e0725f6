/*
 * Holds a polygon as a list of SimpleRing objects built from the exterior rings of an ESRI
 * polygon, after densifying curves into straight segments. Interior rings are not converted; only
 * whether any exist is recorded in HasInteriorRings. Each spatial query asks every ring and is
 * true if any ring answers true, so an empty polygon answers false to all of them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Geometry;

using MelvoMex.Utils;

namespace MelvoMex.Geometry
{
    public class SimplePolygon : IEnumerable<SimpleRing>
    {
        private readonly List<SimpleRing> m_rings = new List<SimpleRing>();

        public void FromEsriPolygon(IPolygon4 polygon, double densificationStep)
        {
            // Densify is applied to the result of CreateCopy rather than to the polygon passed in.
            polygon = GeometryUtils.CreateCopy(polygon);

            // eliminate curved parts:
            polygon.Densify(densificationStep, -1);

            // Rings are appended to those already held; nothing is cleared first, so a second call
            // adds more rings.
            IGeometryCollection exteriorRings = GeometryUtils.GetExteriorRingGeometryCollection(polygon);
            for (int i = 0; i < exteriorRings.GeometryCount; i++)
            {
                SimpleRing simpleRing = new SimpleRing();
                IRing exteriorRing = (IRing)exteriorRings.get_Geometry(i);
                simpleRing.FromRing(exteriorRing);

                AddRing(simpleRing);

                IGeometryCollection interiorRingsCollection = GeometryUtils.GetInteriorRingsGeometryCollection(polygon, exteriorRing);
                // Only ORs the flag in, so once true it stays true on later calls.
                HasInteriorRings |= interiorRingsCollection != null && interiorRingsCollection.GeometryCount > 0;
            }

        }

        public bool HasInteriorRings { get; private set; }

        public void AddRing(SimpleRing ring)
        {
            m_rings.Add( ring );
        }

        public int RingCount
        {
            get { return m_rings.Count; }
        }

        #region IEnumerable<SimpleRing> Members

        public IEnumerator<SimpleRing> GetEnumerator()
        {
            return m_rings.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        public SimpleRing this[int i]
        {
            get
            {
                return m_rings[i];
            }
        }

        /// <summary>
        /// Tests each ring on its own, so a point inside a hole still counts as contained if its
        /// exterior ring contains it.
        /// </summary>
        public bool ContainsPoint( SimplePoint point )
        {
            return m_rings.Any(r => r.ContainsPoint(point));
        }

        public bool IntersectsLine(SimplePoint point1, SimplePoint point2)
        {
            return m_rings.Any(r => r.IntersectsLine(point1, point2));
        }

        public bool IntersectsRing(SimpleRing ring)
        {
            return m_rings.Any(r => r.IntersectsRing(ring));
        }

        public bool IntersectsRingBoundary(SimpleRing ring)
        {
            return m_rings.Any(r => r.IntersectsRingBoundary(ring));
        }

        public bool ContainsRing(SimpleRing ring)
        {
            return m_rings.Any(r => r.ContainsRing(ring));
        }
    }
}
