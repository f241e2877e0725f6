/*
 * Collects time-diagram points and, as each one is added, records the time range they span and the
 * sets of catchment and point-sensor IDs involved. Add updates the range before storing the point,
 * because the range code treats an empty list as "first point". Enumeration returns points in the
 * order they were added.
 */
using FenteLio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Beldaza.Core.Model.TimeDiagram
{
    internal class BeldazaTimeDiagramPointCollection : IBeldazaTimeDiagramPointCollection
    {
        private readonly List<IBeldazaTimeDiagramPoint> m_diagramPoints = new List<IBeldazaTimeDiagramPoint>();
        /// <summary>
        /// HashSets keep each ID once. For example, ten points from the same catchment record that
        /// catchment's ID once.
        /// </summary>
        private readonly HashSet<string> m_catchmentIds = new HashSet<string>();
        private readonly HashSet<string> m_pointSensorIds = new HashSet<string>();

        /// <summary>
        /// Until the first point is added, StartTime and EndTime are whatever was last set, which
        /// is default(DateTime) on a new collection.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public IEnumerable<string> CatchmentIds
        {
            get { return m_catchmentIds; }
        }

        public IEnumerable<string> PointSensorIds
        {
            get { return m_pointSensorIds; }
        }

        public void Add(IBeldazaTimeDiagramPoint diagramPoint)
        {
            // Must come before the point is stored. Otherwise Count would already be 1 on the
            // first add, and the range would be compared with default times instead of being
            // reset.
            UpdateTimeInterval(diagramPoint);
            UpdateListOfItemsInvolved(diagramPoint);
            m_diagramPoints.Add(diagramPoint);
        }

        public void AddRange(IEnumerable<IBeldazaTimeDiagramPoint> diagramPoints)
        {
            foreach (IBeldazaTimeDiagramPoint point in diagramPoints)
            {
                Add(point);
            }
        }

        /// <summary>
        /// Catchment points count as catchments, PointSensor points as point sensors; other sources
        /// are not recorded.
        /// </summary>
        private void UpdateListOfItemsInvolved(IBeldazaTimeDiagramPoint diagramPoint)
        {
            if (diagramPoint.ValueSource == BeldazaDiagramValueSource.Catchment && 
                !m_catchmentIds.Contains(diagramPoint.SensorId))
            {
                m_catchmentIds.Add(diagramPoint.SensorId);
            }
            if (diagramPoint.ValueSource == BeldazaDiagramValueSource.PointSensor &&
                !m_pointSensorIds.Contains(diagramPoint.SensorId))
            {
                m_pointSensorIds.Add(diagramPoint.SensorId);
            }
        }

        private void UpdateTimeInterval(IBeldazaTimeDiagramPoint diagramPoint)
        {
            if (m_diagramPoints.Count == 0)
            {
                // The first point sets both ends. For example, adding 10:00, then 09:00, then
                // 11:00 gives Start 09:00 and End 11:00.
                StartTime = EndTime = diagramPoint.Timestamp;
                return;
            }
            if (diagramPoint.Timestamp > EndTime)
            {
                EndTime = diagramPoint.Timestamp;
            }

            if (diagramPoint.Timestamp < StartTime)
            {
                StartTime = diagramPoint.Timestamp;
            }
        }

        #region IEnumerable<IBeldazaTimeDiagramPoint> Members

        public IEnumerator<IBeldazaTimeDiagramPoint> GetEnumerator()
        {
            return m_diagramPoints.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
