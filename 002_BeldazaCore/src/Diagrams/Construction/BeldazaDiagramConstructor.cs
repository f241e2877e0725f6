using FenteLio;
using MelvoMex.Gui;

namespace Beldaza.Core.Diagrams.Construction
{
    /// <summary>
    /// A class that constructs a Beldaza diagram.
    /// </summary>
    public abstract class BeldazaDiagramConstructor : IBeldazaDiagramConstructor
    {
        public IBeldazaStructure Structure { get; set; }

        public IBeldazaEsriDiagramConstructor EsriDiagramConstructor { get; set; }

        /// <summary>
        /// Subclasses extend this with their own checks; it runs before any diagram object is
        /// created.
        /// </summary>
        protected virtual void Validate()
        {
            if ( Structure == null )
            {
                throw new ValidationException("Structure is null");
            }
            if ( EsriDiagramConstructor == null )
            {
                throw new ValidationException("EsriDiagramConstructor is null");
            }
        }

        protected abstract IBeldazaDiagram InstantiateDiagram();

        /// <summary>
        /// Order matters: validate, create the Beldaza diagram, then build the ESRI diagram from that
        /// diagram's definition.
        /// </summary>
        public IBeldazaDiagram CreateDiagram()
        {
            Validate();

            IBeldazaDiagram result = InstantiateDiagram();
            
            result.EsriDiagram = EsriDiagramConstructor.ConstructEsriDiagram(result.DiagramDefinition);
            
            return result;
        }
    }
}
