/*
 * Declares a catchment's role in diagrams: its id, the catchment and its polygon, plus string sets
 * for time and scatter diagrams, in which each entry appears once.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FenteLio
{
    public interface IBeldazaCatchmentRoleInDiagram
    {
        string Id { get; }
        IBeldazaCatchment Catchment { get; }
        IPolygon Shape { get; }
        HashSet<string> TimeDiagrams { get; }
        HashSet<string> ScatterDiagrams { get; }
    }
}
