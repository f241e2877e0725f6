using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that returns an empty ESRI diagram for any diagram definition.
    /// </summary>
    internal class DummyEsriDiagramConstructor : BeldazaEsriDiagramConstructor
    {
        /// <summary>
        /// Ignores the definition, including null, and always returns a new empty graph.
        /// </summary>
        public override IDataGraphT ConstructEsriDiagram(IBeldazaDiagramDefinition diagramDefinition)
        {
            return new DataGraphTClass();
        }
    }
}
