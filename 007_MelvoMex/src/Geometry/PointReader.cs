/*
 * Keeps one shared, reusable buffer of WKSPoint values for copying points out of ESRI point
 * collections without allocating a new array for each read. Default lazily creates the single
 * instance with room for 2000 points. ReadPointsFromEsriShape grows the buffer when needed and
 * refills it, and the indexer exposes only the first ReadPointCount entries, so each read replaces
 * what the previous one left.
 */
using System;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

using MelvoMex.Utils;

namespace MelvoMex.Geometry
{
    /// <summary>
    /// Data structure that is used for quick
    /// reading points from ESRI pointCollection.
    /// </summary>
    internal class PointReader
    {
        private WKSPoint[] m_points;

        private static PointReader m_instance;

        private PointReader()
        {
            InitializePointsBuffer(2000);
        }

        public static PointReader Default
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new PointReader();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Initialize a points array
        /// </summary>
        /// <param name="count"></param>
        private void InitializePointsBuffer(int count)
        {
            m_points = new WKSPoint[count];
            for (int i = 0; i < m_points.Length; i++)
            {
                m_points[i] = new WKSPoint();
            }
        }

        public void ReadPointsFromEsriShape(IPointCollection4 pointCollection)
        {
            ReadPointCount = pointCollection.PointCount;
            if (ReadPointCount > m_points.Length)
            {
                // Grows to at least double the current size: a 2000-slot buffer becomes 4000 for
                // 2500 points and 4500 for 4500 points.
                InitializePointsBuffer(Math.Max(m_points.Length * 2, ReadPointCount));
            }
            m_points = GeometryUtils.ReadPointsFromPointCollection(pointCollection, m_points);
        }

        public int ReadPointCount { get; private set; }

        public WKSPoint this[int index]
        {
            get
            {
                // Bounded by ReadPointCount rather than the array length, because slots past it
                // may still hold points from an earlier, longer read.
                if (index < 0 || index >= ReadPointCount)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return m_points[index];
            }
        }
    }
}
