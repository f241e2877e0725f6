/*
 * Builds the Beldaza time diagram for time definitions, requiring the definition to be set before
 * instantiation.
 */
using System;
using Beldaza.Core.Model.TimeDiagram;
using FenteLio;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs a Beldaza diagram.
    /// </summary>
    public class BeldazaTimeDiagramConstructor : BeldazaDiagramConstructor
    {
        public ITimeDiagramDefinition DiagramDefinition { get; set; }

        protected override void Validate()
        {
            base.Validate();

            if ( DiagramDefinition == null )
            {
                throw new Exception("Diagram definition is null");
            }
        }
        
        protected override IBeldazaDiagram InstantiateDiagram()
        {
            // CreateDiagram reads DiagramDefinition back from this diagram to build the ESRI
            // graph, so it must be set here.
            return new BeldazaTimeDiagram() { DiagramDefinition = DiagramDefinition };
        }
    }
}
