/*
 * Wraps a catchment for diagram use. Id and Shape are read from the wrapped catchment on each
 * access. Two sets, created empty, collect string entries for time diagrams and scatter diagrams.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    public class BeldazaCatchmentRoleInDiagram : IBeldazaCatchmentRoleInDiagram
    {
        public BeldazaCatchmentRoleInDiagram(IBeldazaCatchment catchment)
        {
            Catchment = catchment;
            TimeDiagrams = new HashSet<string>();
            ScatterDiagrams = new HashSet<string>();
        }

        /// <summary>
        /// Id and Shape are not stored. They follow Catchment even after it is replaced through the
        /// public setter, and they throw if it is null.
        /// </summary>
        public string Id { get { return Catchment.ID; } }
        public IBeldazaCatchment Catchment { get; set; }
        public IPolygon Shape { get { return Catchment.Shape; } }
        public HashSet<string> TimeDiagrams { get; private set; }
        public HashSet<string> ScatterDiagrams { get; private set; }
    }
}
