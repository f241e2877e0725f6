/*
 * Narrows the diagram's definition to a time-diagram definition by casting the base value. Reading
 * it throws if the base holds a definition of another type.
 */
using Beldaza.Core.Model.Diagram;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.TimeDiagram
{
    public class BeldazaTimeDiagram : BeldazaDiagram, IBeldazaTimeDiagram
    {
        public new ITimeDiagramDefinition DiagramDefinition
        {
            get { return (ITimeDiagramDefinition) base.DiagramDefinition; }
            set { base.DiagramDefinition = value; }
        }
	}
}
