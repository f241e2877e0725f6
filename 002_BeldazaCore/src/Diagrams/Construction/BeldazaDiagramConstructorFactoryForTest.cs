/*
 * Uses the same type dispatch as the production constructor factory but gives every Beldaza
 * constructor a DummyEsriDiagramConstructor. As a result, CreateDiagram attaches an empty graph
 * with no series, title or axes rather than one built from Structure tables.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// Test factory that wires each constructor with an empty ESRI diagram, so Beldaza diagrams can be
    /// built without reading tables.
    /// </summary>
    internal class BeldazaDiagramConstructorFactoryForTest : IBeldazaDiagramConstructorFactory
    {
        /// <summary>
        /// Still needed even though the dummy ESRI constructor never reads it: the Beldaza
        /// constructor's Validate throws when Structure is null.
        /// </summary>
        public IBeldazaStructure Structure { get; set; }

        public IBeldazaDiagramConstructor CreateConstructorForDefinition(IBeldazaDiagramDefinition diagramDefinition)
        {
            if ( diagramDefinition == null )
            {
                throw new ArgumentNullException("diagramDefinition");
            }

            // Same order of checks as the production factory, so the first matching interface wins
            // in tests too.
            if ( diagramDefinition is ITimeDiagramDefinition )
            {
                return new BeldazaTimeDiagramConstructor()
                       {
                           Structure = Structure,
                           DiagramDefinition = (ITimeDiagramDefinition) diagramDefinition,
                           EsriDiagramConstructor = new DummyEsriDiagramConstructor() { Structure = Structure }
                       };
            }

            if ( diagramDefinition is IScatterDisdrometerDiagramDefinition )
            {
                return new BeldazaScatterDisdrometerDiagramConstructor()
                {
                    Structure = Structure,
                    DiagramDefinition = (IScatterDisdrometerDiagramDefinition)diagramDefinition,
                    EsriDiagramConstructor = new DummyEsriDiagramConstructor() { Structure = Structure }
                };
            }

            if ( diagramDefinition is IScatterGroundVsRasterDiagramDefinition )
            {
                return new BeldazaScatterGroundVsRasterDiagramConstructor()
                {
                    Structure = Structure,
                    DiagramDefinition = (IScatterGroundVsRasterDiagramDefinition)diagramDefinition,
                    EsriDiagramConstructor = new DummyEsriDiagramConstructor() { Structure = Structure }
                };
            }

            // Unknown definition types fail with the same exception as in production, so tests
            // observe the same behaviour.
            throw new InvalidOperationException("Unexpected diagram type");
        }
    }
}
