/*
 * Tracks, per ground sensor name, the timestamp of the last value in each raingauge time series.
 * Each processed file overwrites the stored date with its series' last value, and empty series
 * leave it unchanged. A null lookup result means nothing was recorded for that name since the last
 * Reset.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    class BeldazaPointMeasurementsUpperBoundaryTracker
    {
        private readonly IDictionary<IBeldazaGroundSensorName, IBeldazaUpperPointTimeSerieBoundary> m_upperPointBoundaries = 
            new Dictionary<IBeldazaGroundSensorName, IBeldazaUpperPointTimeSerieBoundary>();

        public void Reset()
        {
            m_upperPointBoundaries.Clear();
        }

        public void SetUpperBoundariesForPointMeasurements(IBeldazaRaingaugeFileContent fileContent)
        {
            // The file content is iterated as its sequence of time series.
            IEnumerable<IBeldazaRaingaugeTimeSerie> timeSeries = fileContent;
            foreach(IBeldazaRaingaugeTimeSerie timeSerie in timeSeries)
            {
                SetNewUpperBoundary(timeSerie);
            }
        }

        private void SetNewUpperBoundary(IBeldazaRaingaugeTimeSerie timeSerie)
        {
            if (timeSerie.Values.Count == 0)
            {
                return;
            }
            // The last value's timestamp is used as is, so a file whose series ends earlier than a
            // previous one moves the boundary back.
            var newUpperBoundaryDate = timeSerie.Values.Last().Timestamp;
            // An existing boundary object is updated in place, so references already handed to
            // callers see the new date.
            var newUpperBoundary = GetUpperBoundaryForPointData(timeSerie.SensorName);
            if (newUpperBoundary == null)
            {
                m_upperPointBoundaries[timeSerie.SensorName] = new BeldazaUpperPointTimeSerieBoundary(timeSerie.SensorName, newUpperBoundaryDate);
            }
            else
            {
                newUpperBoundary.MaxDate = newUpperBoundaryDate;
            }
        }

        public IBeldazaUpperPointTimeSerieBoundary GetUpperBoundaryForPointData(IBeldazaGroundSensorName sensorName)
        {
            IBeldazaUpperPointTimeSerieBoundary upperPointBoundary;
            // For an unknown name, TryGetValue leaves the result null instead of throwing.
            m_upperPointBoundaries.TryGetValue(sensorName, out upperPointBoundary);
            return upperPointBoundary;
        }
    }
}
