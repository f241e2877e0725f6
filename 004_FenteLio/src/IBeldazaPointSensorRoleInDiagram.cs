/*
 * Declares a point sensor's role in diagrams: its id, the sensor and its point shape, string sets
 * for scatter and time diagrams, and an aggregatable flag.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaPointSensorRoleInDiagram
    {
        string Id { get; }
        IBeldazaPointSensor Sensor { get; }
        IPoint Shape { get; }
        HashSet<string> ScatterDiagrams { get; }
        HashSet<string> TimeDiagrams { get; }
        bool IsAggregatable { get; }
    }
}
