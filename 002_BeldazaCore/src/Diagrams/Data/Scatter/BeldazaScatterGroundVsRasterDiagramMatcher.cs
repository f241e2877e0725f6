/*
 * Builds ground-versus-raster scatter points. Ground gauge values are gathered into fixed-minute
 * blocks, while raster point values and catchment values are stored as received. After each value,
 * two block boundaries are checked: the one at or after its timestamp and the one before it. A
 * point is emitted only when every configured ground, raster and catchment list holds that
 * boundary; X is the sum of the ground values, and Y is the sum of the catchment and raster
 * values. Matched data up to that boundary is then trimmed, and stale unmatched data is removed by
 * RemoveExpiredUnmatchedValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using Beldaza.Core.Model.ScatterDiagram;
using MelvoMex.Utils;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
	internal class BeldazaScatterGroundVsRasterDiagramMatcher : BeldazaPointDiagramMatcher
	{
		private readonly Dictionary<string, BeldazaAggregatableMeasurementList> m_groundSensorValuesBySensorId = new Dictionary<string, BeldazaAggregatableMeasurementList>();
		private readonly Dictionary<string, BeldazaMeasurementList> m_rasterSensorValuesBySensorId = new Dictionary<string, BeldazaMeasurementList>();
		private readonly Dictionary<string, BeldazaMeasurementList> m_catchmentValuesByCatchmentId = new Dictionary<string, BeldazaMeasurementList>();

		private IScatterGroundVsRasterDiagramDefinitionLight m_definition;
		public IScatterGroundVsRasterDiagramDefinitionLight Definition
		{
			get { return m_definition; }
			set
			{
				m_definition = value;
				InitializeLists();
			}
		}

		/// <summary>
		/// Lists are rebuilt empty on every assignment. Ground lists take the current interval, and
		/// a later interval change reaches them through the AggregationIntervalInMinutes setter, so
		/// the two properties can be set in either order.
		/// </summary>
		private void InitializeLists()
		{
			m_groundSensorValuesBySensorId.Clear();
			m_rasterSensorValuesBySensorId.Clear();
			m_catchmentValuesByCatchmentId.Clear();
			if (Definition == null) { return; }
			foreach (string catchmentId in Definition.CatchmentIds)
			{
				m_catchmentValuesByCatchmentId.Add(catchmentId, new BeldazaMeasurementList());
			}
			foreach (string groundSensorId in Definition.GroundPointSensorIds)
			{
				// Duplicate ids within a definition collection make Dictionary.Add throw.
				m_groundSensorValuesBySensorId.Add(groundSensorId, new BeldazaAggregatableMeasurementList()
				{ AggregationIntervalInMinutes = AggregationIntervalInMinutes});
			}
			foreach (string rasterSensorId in Definition.RasterPointSensorIds)
			{
				m_rasterSensorValuesBySensorId.Add(rasterSensorId, new BeldazaMeasurementList());
			}
		}

		private int m_aggregationIntervalInMinutes;
		public int AggregationIntervalInMinutes
		{
			get { return m_aggregationIntervalInMinutes; }
			set
			{
				m_aggregationIntervalInMinutes = value;
				foreach (BeldazaAggregatableMeasurementList aggregatableList in m_groundSensorValuesBySensorId.Values)
				{
					aggregatableList.AggregationIntervalInMinutes = value;
				}
			}
		}

		public override void AddPointSensorValue(IBeldazaPointSensorRoleInDiagram sensorRole, DateTime timestamp, double value)
		{
			// Remote sensors are treated as raster samples and are never aggregated.
			if (sensorRole.Sensor.SensorType == BeldazaPointSensorType.RemoteSensor)
			{
				m_rasterSensorValuesBySensorId[sensorRole.Id].Add(timestamp, value);
			}
			else
			{
				// Ground intensity values are divided by 60 before aggregation, so a reading of
				// 120 adds 2 to the block sum.
				if (sensorRole.Sensor.MeasurementType == BeldazaGroundMeasurementType.Intensity) { value /= 60d; }
				m_groundSensorValuesBySensorId[sensorRole.Id].Add(timestamp, value);
			}
			CheckForMatchesAfterAddingAtTimestamp(timestamp);
		}

		public override void AddCatchmentValue(IBeldazaCatchmentRoleInDiagram catchmentRole, DateTime timestamp, double value)
		{
			m_catchmentValuesByCatchmentId[catchmentRole.Id].Add(timestamp, value);
			CheckForMatchesAfterAddingAtTimestamp(timestamp);
		}

		private void CheckForMatchesAfterAddingAtTimestamp(DateTime timestamp)
		{
			DateTime lastAggregation = GetAggregationTimestamp(timestamp);
			// With interval 10, a value at 12:03 checks both 12:00 and 12:10. The earlier boundary
			// matters because a ground value after a boundary is what flushes the block stored
			// under it, so the 12:00 block may only now be complete.
			DateTime previousAggregation = lastAggregation.AddMinutes(-AggregationIntervalInMinutes);
			CheckForMatchAtTimestamp(previousAggregation);
			CheckForMatchAtTimestamp(lastAggregation);
		}

		private DateTime GetAggregationTimestamp(DateTime timestamp)
		{
			// AggregationIntervalInMinutes must be non-zero, or the modulo throws
			// DivideByZeroException.
			int timeBlockIndex = timestamp.Minute % AggregationIntervalInMinutes;
			if (timeBlockIndex == 0) { return timestamp; }
			return timestamp.AddMinutes(AggregationIntervalInMinutes - timeBlockIndex);
		}

		private void CheckForMatchAtTimestamp(DateTime timestamp)
		{
			// An empty dictionary passes its check, so a definition without catchments matches on
			// ground and raster values alone. Raster and catchment values whose timestamps are not
			// boundaries never match here.
			if (m_catchmentValuesByCatchmentId.Values.Any(l => l.IndexOfTimestamp(timestamp) < 0) ||
				m_groundSensorValuesBySensorId.Values.Any(l => l.IndexOfTimestamp(timestamp) < 0) ||
				m_rasterSensorValuesBySensorId.Values.Any(l => l.IndexOfTimestamp(timestamp) < 0))
			{ return; }
			AddMatch(new BeldazaLightScatterDiagramPoint() {DiagramId = ((IBeldazaDiagramDefinitionLight)Definition).Name, Timestamp = timestamp,
				X = m_groundSensorValuesBySensorId.Values.Select(l => l[timestamp]).Sum(),
				Y = m_catchmentValuesByCatchmentId.Values.Select(l => l[timestamp]).Sum() +
					m_rasterSensorValuesBySensorId.Values.Select(l => l[timestamp]).Sum()
			});
			// Each list drops the matched entry and all older ones. The check above ensures the
			// boundary is present in every list, so at least one item is deleted from each.
			foreach (BeldazaMeasurementList list in m_catchmentValuesByCatchmentId.Values)
			{
				list.DeleteFirstNItems(list.IndexOfTimestamp(timestamp) + 1);
			}
			foreach (BeldazaMeasurementList list in m_rasterSensorValuesBySensorId.Values)
			{
				list.DeleteFirstNItems(list.IndexOfTimestamp(timestamp) + 1);
			}
			foreach (BeldazaAggregatableMeasurementList groundList in m_groundSensorValuesBySensorId.Values)
			{
				groundList.DeleteFirstNItems(groundList.IndexOfTimestamp(timestamp) + 1);
			}
		}

		protected override void RemoveExpiredUnmatchedValues(DateTime threshold)
		{
			foreach (BeldazaMeasurementList list in m_catchmentValuesByCatchmentId.Values)
			{
				list.RemoveExpired(threshold);
			}
			foreach (BeldazaMeasurementList list in m_rasterSensorValuesBySensorId.Values)
			{
				list.RemoveExpired(threshold);
			}
			foreach (BeldazaAggregatableMeasurementList list in m_groundSensorValuesBySensorId.Values)
			{
				list.RemoveExpired(threshold);
			}
		}

		public override void Reset()
		{
			base.Reset();
			foreach (BeldazaMeasurementList list in m_catchmentValuesByCatchmentId.Values)
			{
				list.Clear();
			}
			foreach (BeldazaMeasurementList list in m_rasterSensorValuesBySensorId.Values)
			{
				list.Clear();
			}
			foreach (BeldazaAggregatableMeasurementList list in m_groundSensorValuesBySensorId.Values)
			{
				list.Clear();
			}
		}
	}
}
