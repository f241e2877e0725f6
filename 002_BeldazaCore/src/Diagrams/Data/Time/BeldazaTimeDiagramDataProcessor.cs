/*
 * Base for time-diagram processors. DoPrepare points the inherited catchment averager and point
 * extractor at the roles feeding time diagrams, and gives the writer its structure and update
 * definition. Subclasses pass computed points to StoreTimeDiagramPoints. RemoveExpired lets the
 * writer drop old points and hands the resulting deaggregation to the subclass.
 */
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Time
{
	internal abstract class BeldazaTimeDiagramDataProcessor : BeldazaDiagramSpecificDataProcessor
	{
		private readonly BeldazaTimeDiagramValuesWriter m_timeDiagramWriter = new BeldazaTimeDiagramValuesWriter();

		protected abstract void CustomDeaggregate(ExpiredValuesDeaggregation deaggregation);

		protected override void DoPrepare()
		{
			m_catchmentAverageCalculator.CatchmentsOfInterest = DiagramUpdateDefinition.GetCatchmentsTakingPartInTimeDiagram().ToList();
			// Only remote-sensor roles go to the extractor. Ground-sensor roles come from
			// GetGroundPointSensorParticipatingInTimeDiagrams, which has no ToList and so filters
			// again on each enumeration.
			m_pointExtractor.PointsOfInterest = GetRemotePointSensorRolesParticipatingInTimeDiagrams();
			m_timeDiagramWriter.Structure = Structure;
			m_timeDiagramWriter.DiagramUpdateDefinition = DiagramUpdateDefinition;
		}

		protected List<IBeldazaPointSensorRoleInDiagram> GetRemotePointSensorRolesParticipatingInTimeDiagrams()
		{
			return DiagramUpdateDefinition.PointSensorRoles.Where(
				r => r.TimeDiagrams.Count > 0 && r.Sensor.SensorType == BeldazaPointSensorType.RemoteSensor).ToList();
		}

		protected IEnumerable<IBeldazaPointSensorRoleInDiagram> GetGroundPointSensorParticipatingInTimeDiagrams()
		{
			return DiagramUpdateDefinition.PointSensorRoles.Where(
				r => r.TimeDiagrams.Count > 0 && r.Sensor.SensorType != BeldazaPointSensorType.RemoteSensor);
		}

		protected void StoreTimeDiagramPoints(IEnumerable<IBeldazaTimeDiagramPoint> diagramPoints)
		{
			// Any() enumerates the sequence once before the writer enumerates it again, so a lazy
			// source is evaluated twice.
			if (!diagramPoints.Any())
			{
				return;
			}
			m_timeDiagramWriter.InsertDiagramPoints(diagramPoints);
		}

		public override void RemoveExpired(System.DateTime threshold)
		{
			var deaggregation = m_timeDiagramWriter.RemoveExpired(threshold);
			CustomDeaggregate(deaggregation);
		}

		public override void Reset()
		{
			m_timeDiagramWriter.ResetValues();
		}
	}
}
