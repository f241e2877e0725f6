/*
 * Declares what a diagram update works on once it is initialized with a structure: the valid
 * diagrams and the point sensor and catchment roles. It offers queries for the roles taking part
 * in time or scatter diagrams, lookups of scatter diagrams by point measurement or catchment id,
 * flags telling whether any scatter, time or ground measurement based diagram exists, and role
 * lookup by id.
 */
using System.Collections.Generic;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaDiagramUpdateDefinition
    {
        /// <summary>
        /// An IList, unlike the role sequences below, so it supports indexing and Count.
        /// </summary>
        IList<IBeldazaDiagram> ValidDiagrams { get; }
        IEnumerable<IBeldazaPointSensorRoleInDiagram> PointSensorRoles { get; }
        IEnumerable<IBeldazaCatchmentRoleInDiagram> CatchmentRoles { get; }

        void Initialize(IBeldazaStructure structure);
        IEnumerable<IBeldazaPointSensorRoleInDiagram> GetPointSensorsTakingPartInScatterDiagram();
        IEnumerable<IBeldazaPointSensorRoleInDiagram> GetPointSensorsTakingPartInTimeDiagram();
        IEnumerable<IBeldazaCatchmentRoleInDiagram> GetCatchmentsTakingPartInTimeDiagram();
        IEnumerable<IBeldazaCatchmentRoleInDiagram> GetCatchmentsTakingPartInScatterDiagram();
        IEnumerable<IBeldazaPointSensorRoleInDiagram> GetAggregatablePointSensorsTakingPartInTimeDiagram();
        IEnumerable<string> GetScatterDiagramsForPoint(string pointMeasurementId);
        IEnumerable<string> GetScatterDiagramsForCatchment(string catchmentId);

        bool IsAnyScatterDiagram { get; }
        bool IsAnyTimeDiagram { get; }
        bool IsAnyGroundMeasurementsBasedDiagram { get; }

        /// <summary>
        /// Role lookups take the same string id that each role exposes as Id.
        /// </summary>
        IBeldazaPointSensorRoleInDiagram GetPointSensorRole(string id);
        IBeldazaCatchmentRoleInDiagram GetCatchmentRole(string id);


    }
}
