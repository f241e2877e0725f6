/*
 * Turns raingauge time series and single values into time-diagram points. It keeps running totals
 * per point sensor and per catchment, so aggregatable series come out as cumulative sums across
 * calls. AggregateTimeSerieValues picks cumulative or raw output from the role's IsAggregatable,
 * while both AddSingleValue overloads always accumulate. Deaggregate lowers the stored totals when
 * old points expire, and Reset forgets all totals.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Time
{
	internal class BeldazaTimeDiagramValuesAggregator
	{
		public IList<IBeldazaTimeDiagramPoint> AggregateTimeSerieValues(IBeldazaRaingaugeTimeSerie timeSerie,
			IBeldazaPointSensorRoleInDiagram pointSensorRole)
		{
			if (pointSensorRole.IsAggregatable)
			{
				return PerformTimeSerieAggregation(timeSerie, pointSensorRole);
			}
			return EnumerateTimeSerieWithoutAggregation(timeSerie, pointSensorRole);
		}

		private IList<IBeldazaTimeDiagramPoint> PerformTimeSerieAggregation(IBeldazaRaingaugeTimeSerie timeSerie,
			IBeldazaPointSensorRoleInDiagram pointSensorRole)
		{
			var values = new List<IBeldazaTimeDiagramPoint>();
			// Continues from the total left by the previous call: a stored 5 with measurements 1
			// and 2 gives points 6 and 8, and 8 is stored.
			var valueToBeAdd = GetAdditionalValueToAppend(pointSensorRole);
			foreach (var serieValue in timeSerie.Values)
			{
				valueToBeAdd += serieValue.Measurement;
				values.Add(new BeldazaLigthTimeDiagramPoint
				{
					SensorId = pointSensorRole.Id,
					Timestamp = serieValue.Timestamp,
					Value = valueToBeAdd,
					ValueSource = BeldazaDiagramValueSource.PointSensor
				});
			}
			// Also runs for an empty series, storing the unchanged total and creating a zero entry
			// if none existed.
			RegisterLastValueWritten(pointSensorRole, valueToBeAdd);
			return values;
		}

		private IList<IBeldazaTimeDiagramPoint> EnumerateTimeSerieWithoutAggregation(IBeldazaRaingaugeTimeSerie timeSerie,
			IBeldazaPointSensorRoleInDiagram pointSensorRole)
		{
			// Raw measurements pass through unchanged; no running total is read or updated.
			return timeSerie.Values.Select(diagramPoint => new BeldazaLigthTimeDiagramPoint
			{
				SensorId = pointSensorRole.Id,
				Timestamp = diagramPoint.Timestamp,
				Value = diagramPoint.Measurement,
				ValueSource = BeldazaDiagramValueSource.PointSensor
			}).Cast<IBeldazaTimeDiagramPoint>().ToList();
		}

		private readonly Dictionary<string, WrittenValue> m_lastPointValueWritten =
			new Dictionary<string, WrittenValue>();

		private readonly Dictionary<string, WrittenValue> m_lastCatchmentValueWritten =
			new Dictionary<string, WrittenValue>();

		public BeldazaLigthTimeDiagramPoint AddSingleValue(
			System.DateTime timestamp, double value, IBeldazaPointSensorRoleInDiagram pointSensorRole)
		{
			WrittenValue writtenValue;
			// This overload accumulates whatever IsAggregatable says. The first call for an id
			// starts from 0, so values 2 then 3 return 2 and 5.
			if (!m_lastPointValueWritten.TryGetValue(pointSensorRole.Id, out writtenValue))
			{
				writtenValue = m_lastPointValueWritten[pointSensorRole.Id] =
					new WrittenValue
					{
						Id = pointSensorRole.Id
					};
			}
			value += writtenValue.Value;
			writtenValue.Value = value;
			m_lastPointValueWritten[writtenValue.Id] = writtenValue;
			return new BeldazaLigthTimeDiagramPoint
			{
				SensorId = pointSensorRole.Id,
				Timestamp = timestamp,
				Value = value,
				ValueSource = BeldazaDiagramValueSource.PointSensor
			};
		}

		public BeldazaLigthTimeDiagramPoint AddSingleValue(
			System.DateTime timestamp, double catchmentValue, IBeldazaCatchmentRoleInDiagram catchmentRole)
		{
			WrittenValue catchmentWritten;
			if (!m_lastCatchmentValueWritten.TryGetValue(catchmentRole.Id, out catchmentWritten))
			{
				catchmentWritten = m_lastCatchmentValueWritten[catchmentRole.Id] =
					new WrittenValue
					{
						Id = catchmentRole.Id
					};
			}
			// Catchment totals live in their own dictionary, so a catchment and a point sensor
			// with the same id never share a total.
			catchmentValue += catchmentWritten.Value;
			catchmentWritten.Value = catchmentValue;
			return new BeldazaLigthTimeDiagramPoint
			{
				SensorId = catchmentRole.Id,
				Timestamp = timestamp,
				Value = catchmentValue,
				ValueSource = BeldazaDiagramValueSource.Catchment
			};
		}

		private double GetAdditionalValueToAppend(IBeldazaPointSensorRoleInDiagram pointSensorRole)
		{
			if (!pointSensorRole.IsAggregatable)
			{
				return 0d;
			}
			WrittenValue writtenValue = null;
			var key = pointSensorRole.Id;
			if (m_lastPointValueWritten != null)
			{
				m_lastPointValueWritten.TryGetValue(key, out writtenValue);
			}
			return writtenValue == null ? 0d : writtenValue.Value;
		}

		private void RegisterLastValueWritten(IBeldazaPointSensorRoleInDiagram pointSensorRole, double valueWritten)
		{
			if (!pointSensorRole.IsAggregatable)
			{
				return;
			}
			var key = pointSensorRole.Id;
			WrittenValue writtenValue;
			if (!m_lastPointValueWritten.TryGetValue(key, out writtenValue))
			{
				writtenValue = m_lastPointValueWritten[key] =
					new WrittenValue
					{
						Id = pointSensorRole.Id
					};
			}
			writtenValue.Value = valueWritten;
		}

		public void Reset()
		{
			m_lastPointValueWritten.Clear();
			m_lastCatchmentValueWritten.Clear();
		}

		/// <summary>
		/// A class rather than a struct, so changing Value through a reference taken from a
		/// dictionary updates the stored entry in place; Deaggregate and the add methods rely on
		/// this.
		/// </summary>
		private class WrittenValue
		{
			public string Id { get; set; }

			public double Value { get; set; }
		}

		public void Deaggregate(ExpiredValuesDeaggregation deaggregation)
		{
			foreach(var writtenValued in m_lastPointValueWritten.Values)
			{
				// Subtracts the last expired cumulative value so totals continue from what
				// remains: a total of 10 with an expired value of 4 becomes 6. Ids without an
				// expired point keep their total.
				writtenValued.Value = deaggregation.DeaggregatePointSensorValue(writtenValued.Id, writtenValued.Value);
			}
			foreach (var writtenValued in m_lastCatchmentValueWritten.Values)
			{
				writtenValued.Value = deaggregation.DeaggregateCatchmentValue(writtenValued.Id, writtenValued.Value);
			}
		}
	}
}
