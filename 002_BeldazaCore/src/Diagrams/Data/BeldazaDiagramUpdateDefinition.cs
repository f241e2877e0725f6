/*
 * Works out, for the diagrams a subclass chooses, which catchments and point sensors feed them,
 * and answers lookups about those inputs. Initialize must run first. It fixes ValidDiagrams, then
 * loads one role per distinct catchment and sensor id from datasets over the given structure.
 * Finally it records each diagram's ID in the time or scatter list of every role that diagram
 * uses. The query members only read the role dictionaries and ValidDiagrams afterwards; before
 * Initialize, ValidDiagrams is null and members that enumerate it throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Model.PointSensors;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
	internal abstract class BeldazaDiagramUpdateDefinition : IBeldazaDiagramUpdateDefinition
	{
		protected BeldazaDiagramUpdateDefinition(IBeldazaDiagrams diagrams)
		{
			Diagrams = diagrams;
			// The dictionaries start empty, so role lookups made before Initialize return null or
			// empty sequences instead of throwing.
			PointSensorRolesById = new Dictionary<string, IBeldazaPointSensorRoleInDiagram>();
			CatchmentRolesById = new Dictionary<string, IBeldazaCatchmentRoleInDiagram>();
		}

		protected IBeldazaDiagrams Diagrams { get; private set; }

		/// <summary>
		/// Null until Initialize assigns it. It is built with ToList, so CollectValidDiagrams runs
		/// once and every later pass sees the same diagrams.
		/// </summary>
		public IList<IBeldazaDiagram> ValidDiagrams { get; private set; }

		public IEnumerable<IBeldazaPointSensorRoleInDiagram> PointSensorRoles
		{
			get { return PointSensorRolesById.Values; }
		}

		protected IDictionary<string, IBeldazaPointSensorRoleInDiagram> PointSensorRolesById { get; private set; }

		public IEnumerable<IBeldazaCatchmentRoleInDiagram> CatchmentRoles
		{
			get { return CatchmentRolesById.Values; }

		}

		protected IDictionary<string, IBeldazaCatchmentRoleInDiagram> CatchmentRolesById { get; private set; }

		/// <summary>
		/// Returns null, not an exception, when no role was built for the id.
		/// </summary>
		public IBeldazaPointSensorRoleInDiagram GetPointSensorRole(string id)
		{
			IBeldazaPointSensorRoleInDiagram role;
			PointSensorRolesById.TryGetValue(id, out role);
			return role;
		}

		public IBeldazaCatchmentRoleInDiagram GetCatchmentRole(string id)
		{
			IBeldazaCatchmentRoleInDiagram role;
			CatchmentRolesById.TryGetValue(id, out role);
			return role;
		}

		protected abstract IEnumerable<IBeldazaDiagram> CollectValidDiagrams();

		public virtual void Initialize(IBeldazaStructure structure)
		{
			// Order matters: the Collect*Ids helpers read ValidDiagrams, and
			// SortDiagramsByInputData skips any id without a role, so roles must exist before it
			// runs.
			ValidDiagrams = CollectValidDiagrams().ToList();
			InitializeCatchmentRoles(structure);
			InitializePointRoles(structure);
			SortDiagramsByInputData();
		}

		private void InitializeCatchmentRoles(IBeldazaStructure structure)
		{
			var catchmentIds = CollectCatchmentIds().ToList();
			// With no ids the dataset is never opened and the dictionary keeps whatever it already
			// holds.
			if (catchmentIds.Count == 0)
			{
				return;
			}
			using (var ds = new BeldazaCatchmentDataset(structure))
			{
				ds.LoadItems(catchmentIds);
				// Only items the dataset returns get a role, so an id it does not return has none
				// and its dependencies are skipped later. The indexer overwrites rather than
				// throws if an ID comes back twice.
				foreach (var catchment in ds.Items)
				{
					CatchmentRolesById[catchment.ID] = new BeldazaCatchmentRoleInDiagram(catchment);
				}
			}
		}

		private void InitializePointRoles(IBeldazaStructure structure)
		{
			var ids = CollectPointSensorIds().ToList();
			if (!ids.Any())
			{
				return;
			}
			using (var ds = new BeldazaPointSensorDataset(structure))
			{
				ds.LoadItems(ids);
				foreach (var pointSensor in ds.Items)
				{
					PointSensorRolesById[pointSensor.ID] = new BeldazaPointSensorRoleInDiagram(pointSensor);
				}
			}
		}

		private IEnumerable<string> CollectCatchmentIds()
		{
			// Distinct loads a shared id only once, for example one catchment used by both a time
			// diagram and a scatter diagram; both diagrams are still attached to that single role
			// during sorting.
			return ValidDiagrams.SelectMany(d => d.DiagramDefinition.GetInvolvedCatchmentIds()).Distinct();
		}

		private IEnumerable<string> CollectPointSensorIds()
		{
			return ValidDiagrams.SelectMany(d => d.DiagramDefinition.GetInvolvedSensorIds()).Distinct();
		}

		protected void SortDiagramsByInputData()
		{
			// If a definition lists the same id twice, its diagram ID is added twice, because
			// these loops walk the raw id lists without Distinct.
			foreach (var diagram in ValidDiagrams)
			{
				foreach (var catchmentId in diagram.DiagramDefinition.GetInvolvedCatchmentIds())
				{
					RegisterCatchmentDependency(diagram, catchmentId);
				}

				foreach (var pointMeasurementId in diagram.DiagramDefinition.GetInvolvedSensorIds())
				{
					RegisterPointSensorDependency(diagram, pointMeasurementId);
				}
			}
		}

		private void RegisterCatchmentDependency(IBeldazaDiagram diagram, string catchmentId)
		{
			IBeldazaCatchmentRoleInDiagram role;
			if (!CatchmentRolesById.TryGetValue(catchmentId, out role))
			{
				return;
			}
			// Any diagram that is not an IBeldazaTimeDiagram counts as scatter here. The list is
			// chosen by runtime type, whereas IsAnyTimeDiagram checks DiagramDefinition.Type.
			if (diagram is IBeldazaTimeDiagram)
			{
				role.TimeDiagrams.Add(diagram.ID);
			}
			else
			{
				role.ScatterDiagrams.Add(diagram.ID);
			}
		}

		private void RegisterPointSensorDependency(IBeldazaDiagram diagram, string pointMeasurementId)
		{
			IBeldazaPointSensorRoleInDiagram role;
			if (!PointSensorRolesById.TryGetValue(pointMeasurementId, out role))
			{
				return;
			}
			if (diagram is IBeldazaTimeDiagram)
			{
				role.TimeDiagrams.Add(diagram.ID);
			}
			else
			{
				role.ScatterDiagrams.Add(diagram.ID);
			}
		}

		/// <summary>
		/// An unknown id yields an empty sequence rather than null, so callers can enumerate the
		/// result directly.
		/// </summary>
		public IEnumerable<string> GetScatterDiagramsForPoint(string pointMeasurementId)
		{
			IBeldazaPointSensorRoleInDiagram role;
			if (!PointSensorRolesById.TryGetValue(pointMeasurementId, out role))
			{
				return Enumerable.Empty<string>();
			}
			return role.ScatterDiagrams;
		}

		public IEnumerable<string> GetScatterDiagramsForCatchment(string catchmentId)
		{
			IBeldazaCatchmentRoleInDiagram role;
			if (!CatchmentRolesById.TryGetValue(catchmentId, out role))
			{
				return Enumerable.Empty<string>();
			}
			return role.ScatterDiagrams;
		}

		public IEnumerable<IBeldazaPointSensorRoleInDiagram> GetPointSensorsTakingPartInScatterDiagram()
		{
			// The Where filter is deferred and runs again on each enumeration, so later additions
			// to the role lists show up.
			return PointSensorRolesById.Values.Where(r => r.ScatterDiagrams.Any());
		}

		public IEnumerable<IBeldazaPointSensorRoleInDiagram> GetPointSensorsTakingPartInTimeDiagram()
		{
			return PointSensorRolesById.Values.Where(r => r.TimeDiagrams.Any());
		}

		/// <summary>
		/// Only sensors that feed a time diagram and are aggregatable (rainfall) count here.
		/// </summary>
		public IEnumerable<IBeldazaPointSensorRoleInDiagram> GetAggregatablePointSensorsTakingPartInTimeDiagram()
		{
			return
				PointSensorRolesById.Values.Where(
				r => r.TimeDiagrams.Any() && r.IsAggregatable);
		}

		public IEnumerable<IBeldazaCatchmentRoleInDiagram> GetCatchmentsTakingPartInTimeDiagram()
		{
			return CatchmentRolesById.Values.Where(r => r.TimeDiagrams.Any());
		}

		public IEnumerable<IBeldazaCatchmentRoleInDiagram> GetCatchmentsTakingPartInScatterDiagram()
		{
			return CatchmentRolesById.Values.Where(r => r.ScatterDiagrams.Any());
		}

		public bool IsAnyTimeDiagram
		{
			get { return ValidDiagrams.Any(d => d.DiagramDefinition.Type == BeldazaDiagramType.TimeDiagram); }
		}

		public bool IsAnyScatterDiagram
		{
			get {
				// Two definition types count as scatter; any other type sets neither this flag nor
				// IsAnyTimeDiagram.
				return ValidDiagrams.Any(d => d.DiagramDefinition.Type == BeldazaDiagramType.ScatterGroundVsRaster
					|| d.DiagramDefinition.Type == BeldazaDiagramType.ScatterDisdrometer);
			}
		}

		public bool IsAnyGroundMeasurementsBasedDiagram
		{
			// True as soon as any role's sensor is not RemoteSensor, whatever diagram it feeds.
			get { return PointSensorRolesById.Values.Any(r => r.Sensor.SensorType != BeldazaPointSensorType.RemoteSensor); }
		}
	}
}
