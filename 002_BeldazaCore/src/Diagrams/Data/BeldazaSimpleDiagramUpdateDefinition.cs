/*
 * Picks the diagrams the base update definition works with: only those whose Enabled flag is true.
 * The filter is applied lazily each time the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.Diagrams.Data
{
    internal class BeldazaSimpleDiagramUpdateDefinition : BeldazaDiagramUpdateDefinition
    {
        public BeldazaSimpleDiagramUpdateDefinition(IBeldazaDiagrams diagrams)
            : base(diagrams)
        {
        }

        protected override IEnumerable<IBeldazaDiagram> CollectValidDiagrams()
        {
            return Diagrams.Where(diagram => diagram.Enabled);
        }
    }
}
