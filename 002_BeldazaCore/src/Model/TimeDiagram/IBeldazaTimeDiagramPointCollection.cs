/*
 * Enumerable collection of time-diagram points with start and end times, the distinct catchment
 * and point-sensor ids, and single or bulk add operations.
 */
using System;
using System.Collections.Generic;

namespace Beldaza.Core.Model.TimeDiagram
{
    interface IBeldazaTimeDiagramPointCollection : IEnumerable<IBeldazaTimeDiagramPoint>
    {
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }

        IEnumerable<string> CatchmentIds { get; }
        IEnumerable<string> PointSensorIds { get; }

        void Add(IBeldazaTimeDiagramPoint diagramPoint);

        void AddRange(IEnumerable<IBeldazaTimeDiagramPoint> diagramPoints);
    }
}
