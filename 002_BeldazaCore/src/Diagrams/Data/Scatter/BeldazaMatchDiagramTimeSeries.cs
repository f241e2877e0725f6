/*
 * Holds time series of matched X/Y points, one per point measurement id, and lets callers fetch a
 * series by id, list the ids or enumerate all series. Each series owns a list of points, and each
 * point carries a name, a timestamp and the two coordinates.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
    internal class BeldazaMatchedDiagramParts : IEnumerable<BeldazaMatchDiagramTimeSerie>
    {
        public BeldazaMatchedDiagramParts()
        {
            TimeSeriesByName = new Dictionary<string, BeldazaMatchDiagramTimeSerie>();
        }

        private IDictionary<string, BeldazaMatchDiagramTimeSerie> TimeSeriesByName { get; set; }

        public void AddTimeSerie(BeldazaMatchDiagramTimeSerie timeSerie)
        {
            // Keyed by PointMeasurementId, so a second series with the same id, or one with a null
            // id, makes Dictionary.Add throw.
            TimeSeriesByName.Add(timeSerie.PointMeasurementId, timeSerie);
        }

        public BeldazaMatchDiagramTimeSerie this[string stationName]
        {
            get
            {
                BeldazaMatchDiagramTimeSerie result;
                // An unknown id yields null rather than an exception, since TryGetValue leaves the
                // default value in result.
                TimeSeriesByName.TryGetValue(stationName, out result);
                return result;
            }
        }

        public IEnumerable<string> PointMeasurementIds
        {
            get
            {
                return TimeSeriesByName.Keys;
            }
        }

        public IEnumerator<BeldazaMatchDiagramTimeSerie> GetEnumerator()
        {
            // Series come in dictionary order, which is not guaranteed to be sorted by id.
            return TimeSeriesByName.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class BeldazaMatchDiagramTimeSerie
    {
        public BeldazaMatchDiagramTimeSerie()
        {
            // The list is created here and its setter is private, so callers can fill it but
            // cannot replace it.
            Values = new List<BeldazaMatchedDiagramPoint>();
        }

	    public string PointMeasurementId { get; set; }

        public IList<BeldazaMatchedDiagramPoint> Values { get; private set; }
    }

    internal class BeldazaMatchedDiagramPoint
    {
        public string PointMeasurementName { get; set; }

        public DateTime Timestamp { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
