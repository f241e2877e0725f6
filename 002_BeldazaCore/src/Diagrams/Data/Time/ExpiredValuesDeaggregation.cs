/*
 * Records, per point sensor and per catchment, the latest expired time-diagram point. It then
 * subtracts that point's value from remaining cumulative values so they restart from zero at the
 * expiry cut. Point and catchment entries are kept apart by ValueSource, so the same id in both
 * never collides.
 */
using System.Collections.Generic;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Time
{
	internal class ExpiredValuesDeaggregation
	{
		private readonly Dictionary<string, IBeldazaTimeDiagramPoint> m_lastExpiredCatchmentPoints = new Dictionary<string, IBeldazaTimeDiagramPoint>();
		private readonly Dictionary<string, IBeldazaTimeDiagramPoint> m_lastExpiredPointPoints = new Dictionary<string, IBeldazaTimeDiagramPoint>();

		public void AddExpiredPoint(IBeldazaTimeDiagramPoint point)
		{
			var lastPoint = GetOrCreateLastExpiredPoint(point);
			// A new entry is built from the point itself, so the first call for an id stops here.
			// Later calls keep only the point with the greatest timestamp and ignore older or
			// equal ones.
			if (lastPoint.Timestamp >= point.Timestamp)
			{
				return;
			}
			lastPoint.Timestamp = point.Timestamp;
			lastPoint.Value = point.Value;
		}

		private IBeldazaTimeDiagramPoint GetOrCreateLastExpiredPoint(IBeldazaTimeDiagramPoint point)
		{
			IBeldazaTimeDiagramPoint lastPoint;
			if (point.ValueSource == BeldazaDiagramValueSource.Catchment)
			{
				if (!m_lastExpiredCatchmentPoints.TryGetValue(point.SensorId, out lastPoint))
				{
					lastPoint = m_lastExpiredCatchmentPoints[point.SensorId] = new BeldazaLigthTimeDiagramPoint(point);
				}
			}
			else if (!m_lastExpiredPointPoints.TryGetValue(point.SensorId, out lastPoint))
			{
				lastPoint = m_lastExpiredPointPoints[point.SensorId] = new BeldazaLigthTimeDiagramPoint(point);
			}
			return lastPoint;
		}

		public bool IsDiaggregationRequired
		{
			get { return m_lastExpiredCatchmentPoints.Count > 0 || m_lastExpiredPointPoints.Count > 0; }
		}

		public void Deaggregate(IBeldazaTimeDiagramPoint diagramPoint)
		{
			var lastPoint = GetLastExpiredPoint(diagramPoint);
			if (lastPoint == null)
			{
				return;
			}
			// Changes the point in place: a remaining cumulative value of 7 with an expired value
			// of 3 becomes 4. Points with no expired entry are left unchanged.
			diagramPoint.Value -= lastPoint.Value;
		}

		private IBeldazaTimeDiagramPoint GetLastExpiredPoint(IBeldazaTimeDiagramPoint point)
		{
			if (point.ValueSource == BeldazaDiagramValueSource.Catchment)
			{
				return GetLastExpiredCatchmentPoint(point.SensorId);
			}
			return GetLastExpiredPointSensorPoint(point.SensorId);
		}

		private IBeldazaTimeDiagramPoint GetLastExpiredPointSensorPoint(string id)
		{
			IBeldazaTimeDiagramPoint lastPoint;
			m_lastExpiredPointPoints.TryGetValue(id, out lastPoint);
			return lastPoint;
		}

		private IBeldazaTimeDiagramPoint GetLastExpiredCatchmentPoint(string id)
		{
			IBeldazaTimeDiagramPoint lastPoint;
			m_lastExpiredCatchmentPoints.TryGetValue(id, out lastPoint);
			return lastPoint;
		}

		public double DeaggregatePointSensorValue(string id, double value)
		{
			var expiredPoint = GetLastExpiredPointSensorPoint(id);
			if (expiredPoint == null)
			{
				return value;
			}
			// The same subtraction as Deaggregate, applied to a bare value; the aggregator uses it
			// for running totals that have no point object.
			return value - expiredPoint.Value;
		}

		public double DeaggregateCatchmentValue(string id, double value)
		{
			var expiredPoint = GetLastExpiredCatchmentPoint(id);
			if (expiredPoint == null)
			{
				return value;
			}
			return value - expiredPoint.Value;
		}
	}
}
