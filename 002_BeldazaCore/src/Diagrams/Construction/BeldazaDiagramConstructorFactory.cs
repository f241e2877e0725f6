/*
 * Picks the Beldaza diagram constructor that fits a definition's kind and pairs it with the
 * matching ESRI graph constructor, with both sharing the factory's Structure. The returned object
 * is used through CreateDiagram. That method validates, instantiates the diagram, and then builds
 * the ESRI graph from the diagram's definition.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs a Beldaza diagram.
    /// </summary>
    public class BeldazaDiagramConstructorFactory : IBeldazaDiagramConstructorFactory
    {
        /// <summary>
        /// Copied into both constructors when they are created, so it must be set before
        /// CreateConstructorForDefinition is called; a null only surfaces later as a
        /// ValidationException from the constructor's Validate.
        /// </summary>
        public IBeldazaStructure Structure { get; set; }

        /// <summary>
        /// Pairs each definition type with its Beldaza constructor and the matching ESRI constructor,
        /// sharing one Structure.
        /// </summary>
        public IBeldazaDiagramConstructor CreateConstructorForDefinition(IBeldazaDiagramDefinition diagramDefinition)
        {
            if ( diagramDefinition == null )
            {
                throw new ArgumentNullException("diagramDefinition");
            }

            // Checks run in the order time, scatter disdrometer, scatter ground vs raster, so a
            // definition implementing more than one of these interfaces gets the first match.
            if ( diagramDefinition is ITimeDiagramDefinition )
            {
                // The definition is cast to its specific interface here, because each Beldaza
                // constructor exposes a typed DiagramDefinition.
                return new BeldazaTimeDiagramConstructor()
                       {
                           Structure = Structure,
                           DiagramDefinition = (ITimeDiagramDefinition) diagramDefinition,
                           EsriDiagramConstructor = new BeldazaTimeEsriDiagramConstructor() { Structure = Structure }
                       };
            }

            if ( diagramDefinition is IScatterDisdrometerDiagramDefinition )
            {
                return new BeldazaScatterDisdrometerDiagramConstructor()
                {
                    Structure = Structure,
                    DiagramDefinition = (IScatterDisdrometerDiagramDefinition)diagramDefinition,
                    EsriDiagramConstructor = new BeldazaScatterDisdrometerEsriDiagramConstructor() { Structure = Structure }
                };
            }

            if ( diagramDefinition is IScatterGroundVsRasterDiagramDefinition )
            {
                return new BeldazaScatterGroundVsRasterDiagramConstructor()
                {
                    Structure = Structure,
                    DiagramDefinition = (IScatterGroundVsRasterDiagramDefinition)diagramDefinition,
                    EsriDiagramConstructor = new BeldazaScatterGroundVsRasterEsriDiagramConstructor() { Structure = Structure }
                };
            }

            // Any definition that matches none of the three interfaces fails here instead of
            // producing a constructor.
            throw new InvalidOperationException("Unexpected diagram type");
        }
    }
}
