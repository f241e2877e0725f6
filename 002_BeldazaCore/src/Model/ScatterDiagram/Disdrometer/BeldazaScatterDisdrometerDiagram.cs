/*
 * Exposes the base diagram's definition as a scatter disdrometer definition. Reading casts the
 * stored value, which throws if it is another kind, and writing stores it in the base.
 */
using Beldaza.Core.Model.Diagram;
using FenteLio;

namespace Beldaza.Core.Model.ScatterDiagram.Disdrometer
{
    public class BeldazaScatterDisdrometerDiagram : BeldazaDiagram, IBeldazaScatterDisdrometerDiagram
    {
        public new IScatterDisdrometerDiagramDefinition DiagramDefinition
        {
            get { return (IScatterDisdrometerDiagramDefinition) base.DiagramDefinition; }
            set { base.DiagramDefinition = value; }
        }
    }
}
