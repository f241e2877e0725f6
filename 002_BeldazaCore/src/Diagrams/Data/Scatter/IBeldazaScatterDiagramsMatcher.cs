/*
 * Contract collecting timestamped sensor and catchment values and pairing them into scatter points
 * for a set of diagrams.
 */
using System;
using System.Collections.Generic;
using Beldaza.Core.Model.ScatterDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data.Scatter
{
    interface IBeldazaScatterDiagramsMatcher
    {
        IList<IBeldazaDiagram> Diagrams { get; set; }

        void AddPointSensorValue(IBeldazaPointSensorRoleInDiagram sensorRole, DateTime timestamp, double value);

        void AddCatchmentValue(IBeldazaCatchmentRoleInDiagram catchmentRole, DateTime timestamp, double value);

        bool HasMatches { get; }

        /// <summary>
        /// Returns the matched points, which HasMatches reports on.
        /// </summary>
        IEnumerable<IBeldazaScatterDiagramPoint> DetatchMatchedPoints();

        void Reset();

        /// <summary>
        /// Takes a timestamp threshold that decides which stored values are expired.
        /// </summary>
        void RemoveExpired(DateTime threshold);
    }
}
