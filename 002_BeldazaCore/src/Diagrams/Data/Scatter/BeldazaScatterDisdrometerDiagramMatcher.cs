/*
 * Pairs disdrometer readings into scatter points. Each reflectivity and intensity value is stored
 * per sensor, and once both sensors hold a value at the same timestamp, a point with reflectivity
 * as X and converted intensity as Y is passed to AddMatch. Setting Definition creates the two
 * lists, so it must be set before values are added. Values that never find a partner are dropped
 * through RemoveExpiredUnmatchedValues, and Reset empties the lists but keeps them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio;
using Beldaza.Core.Model.ScatterDiagram;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
	internal class BeldazaScatterDisdrometerDiagramMatcher : BeldazaPointDiagramMatcher
	{
		private readonly Dictionary<string, BeldazaMeasurementList> m_sensorValuesBySensorId = new Dictionary<string, BeldazaMeasurementList>();

		private IScatterDisdrometerDiagramDefinitionLight m_definition;
		public IScatterDisdrometerDiagramDefinitionLight Definition
		{
			get { return m_definition; }
			set
			{
				m_definition = value;
				InitializeLists();
			}
		}

		private void InitializeLists()
		{
			m_sensorValuesBySensorId.Clear();
			if (Definition == null) { return; }
			// Both ids become keys, so they must differ, or Dictionary.Add throws
			// ArgumentException.
			m_sensorValuesBySensorId.Add(Definition.IntensitySensorId, new BeldazaMeasurementList());
			m_sensorValuesBySensorId.Add(Definition.ReflectivitySensorId, new BeldazaMeasurementList());
		}

		public override void AddPointSensorValue(IBeldazaPointSensorRoleInDiagram sensorRole, DateTime timestamp, double value)
		{
			// Intensity is turned into 10·log10(value), so 100 becomes 20. Zero or negative
			// intensity becomes 0.00001 instead, because the logarithm is undefined there.
			if (sensorRole.Id == Definition.IntensitySensorId) { value = value > 0 ? 10 * Math.Log10(value) : 0.00001; }
			// A role id that matches neither configured sensor throws KeyNotFoundException.
			m_sensorValuesBySensorId[sensorRole.Id].Add(timestamp, value);
			CheckForMatchesAfterAddingAtTimestamp(timestamp);
		}

		public override void AddCatchmentValue(IBeldazaCatchmentRoleInDiagram catchmentRole, DateTime timestamp, double value)
		{
			throw new NotSupportedException();
		}

		private void CheckForMatchesAfterAddingAtTimestamp(DateTime timestamp)
		{
			CheckForMatchAtTimestamp(timestamp);
		}

		private void CheckForMatchAtTimestamp(DateTime timestamp)
		{
			// Both lists must hold this exact timestamp; otherwise the new value waits for its
			// partner.
			if (m_sensorValuesBySensorId.Values.Any(l => l.IndexOfTimestamp(timestamp) < 0)) { return; }
			AddMatch(new BeldazaLightScatterDiagramPoint() { DiagramId = ((IBeldazaDiagramDefinitionLight)Definition).Name, Timestamp = timestamp,
				X = m_sensorValuesBySensorId[Definition.ReflectivitySensorId][timestamp],
				Y = m_sensorValuesBySensorId[Definition.IntensitySensorId][timestamp]
			});
			foreach (BeldazaMeasurementList list in m_sensorValuesBySensorId.Values)
			{
				// Removes the matched entry and everything older from both lists, so earlier
				// unmatched values are discarded once a later timestamp matches.
				list.DeleteFirstNItems(list.IndexOfTimestamp(timestamp) + 1);
			}
		}

		protected override void RemoveExpiredUnmatchedValues(DateTime threshold)
		{
			foreach (BeldazaMeasurementList list in m_sensorValuesBySensorId.Values)
			{
				list.RemoveExpired(threshold);
			}
		}

		public override void Reset()
		{
			base.Reset();
			foreach (BeldazaMeasurementList list in m_sensorValuesBySensorId.Values)
			{
				list.Clear();
			}
		}

	}
}
