/*
 * Turns raster grids and gauge file contents into time-diagram points, passing every value through
 * one shared aggregator before the base class stores the points. ProcessRaster reads catchment
 * averages and remote point sensor values from the raster. ProcessPointFileContent aggregates the
 * gauge time series, matched to roles by sensor name. The aggregator is reset in DoPrepare and
 * Reset, and CustomDeaggregate hands expired-value deaggregation to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Time
{
	internal class BeldazaTimeDiagramAggregatingDataProcessor : BeldazaTimeDiagramDataProcessor
	{
		private readonly BeldazaTimeDiagramValuesAggregator m_valuesAggregator = new BeldazaTimeDiagramValuesAggregator();

		protected override void DoPrepare()
		{
			base.DoPrepare();

			m_valuesAggregator.Reset();
		}

		public override void ProcessRaster(IRaster raster, DateTime timestamp)
		{
			IBeldazaTimeDiagramPointCollection diagramPoints = new BeldazaTimeDiagramPointCollection();
			// Both collectors add to one collection, so the catchment points and remote sensor
			// points of a raster are stored in a single StoreTimeDiagramPoints call.
			CollectCatchmentValues(raster, timestamp, diagramPoints);
			CollectRemotePointSensorValues(raster, timestamp, diagramPoints);
			StoreTimeDiagramPoints(diagramPoints);
		}

		private void CollectCatchmentValues(IRaster raster, DateTime timestamp, IBeldazaTimeDiagramPointCollection diagramPoints)
		{
			IDictionary<IBeldazaCatchmentRoleInDiagram, double> averages = m_catchmentAverageCalculator.Calculate(raster);
			foreach (IBeldazaCatchmentRoleInDiagram role in DiagramUpdateDefinition.CatchmentRoles)
			{
				// Roles without an average for this raster are skipped rather than stored as zero.
				if (averages.ContainsKey(role))
				{
					// Raster values are divided by 100 before aggregation, so an average of 250
					// becomes 2.5.
					double value = averages[role] / 100d;
					diagramPoints.Add(m_valuesAggregator.AddSingleValue(timestamp, value, role));
				}
			}
		}

		private void CollectRemotePointSensorValues(IRaster raster, DateTime timestamp, IBeldazaTimeDiagramPointCollection diagramPoints)
		{
			IDictionary<IBeldazaPointSensorRoleInDiagram, double> measurements = m_pointExtractor.Calculate(raster);
			foreach (IBeldazaPointSensorRoleInDiagram role in GetRemotePointSensorRolesParticipatingInTimeDiagrams())
			{
				if (measurements.ContainsKey(role))
				{
					double value = measurements[role] / 100d;
					diagramPoints.Add(m_valuesAggregator.AddSingleValue(timestamp, value, role));
				}
			}
		}

		public override void ProcessPointFileContent(IBeldazaRaingaugeFileContent fileContent)
		{
			if (fileContent == null) { throw new ArgumentNullException("fileContent"); }
			IBeldazaTimeDiagramPointCollection diagramPoints = new BeldazaTimeDiagramPointCollection();
			// Roles are keyed by the name CreateGroundSensorName builds, which must equal the
			// SensorName in the file. Two roles with the same name make ToDictionary throw
			// ArgumentException.
			var rolesBySensorName = GetGroundPointSensorParticipatingInTimeDiagrams().ToDictionary(r => r.Sensor.CreateGroundSensorName());
			foreach (IBeldazaRaingaugeTimeSerie timeSerie in fileContent)
			{
				// Series from sensors that take no part in a time diagram are ignored.
				if (rolesBySensorName.ContainsKey(timeSerie.SensorName))
				{
					IBeldazaPointSensorRoleInDiagram role = rolesBySensorName[timeSerie.SensorName];
					diagramPoints.AddRange(m_valuesAggregator.AggregateTimeSerieValues(timeSerie, role));
				}
			}
			StoreTimeDiagramPoints(diagramPoints);
		}

		public override void Reset()
		{
			base.Reset();
			m_valuesAggregator.Reset();
		}

		protected override void CustomDeaggregate(ExpiredValuesDeaggregation deaggregation)
		{
			m_valuesAggregator.Deaggregate(deaggregation);
		}
	}
}
