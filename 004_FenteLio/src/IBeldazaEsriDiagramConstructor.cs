/*
 * Declares a constructor that, given a structure, builds an ArcGIS IDataGraphT from a diagram
 * definition.
 */
using ESRI.ArcGIS.Carto;

namespace FenteLio
{
    public interface IBeldazaEsriDiagramConstructor
    {
        IBeldazaStructure Structure { get; set; }

        IDataGraphT ConstructEsriDiagram(
            IBeldazaDiagramDefinition diagramDefinition);
    }
}
