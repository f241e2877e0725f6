using System.Collections.Generic;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    internal class BeldazaTimeDiagramOnlyUpdateDefinition : BeldazaDiagramUpdateDefinition
    {
        public BeldazaTimeDiagramOnlyUpdateDefinition(IBeldazaDiagrams diagrams)
            : base(diagrams)
        {
        }

        protected override IEnumerable<IBeldazaDiagram> CollectValidDiagrams()
        {
            // Only time diagrams count, whether or not they are enabled.
            return Diagrams.Where(d => d.DiagramDefinition.Type == BeldazaDiagramType.TimeDiagram);
        }
    }
}
