/*
 * Holds an ordered list of class-break items. Items are filled through Add and read back through
 * Breaks and BreakCount when the raster renderer and its labels are built.
 */
using System.Collections.Generic;

namespace Beldaza.Core.Raster.Rendering
{
    class BeldazaClassBreaksRendererDefinition
    {
        /// <summary>
        /// The order in which items are added becomes each class's index in the renderer.
        /// </summary>
        readonly IList<BeldazaClassBreaksRendererItemDefinition> m_definitions = new List<BeldazaClassBreaksRendererItemDefinition>();

        public void Add(BeldazaClassBreaksRendererItemDefinition item)
        {
            m_definitions.Add(item);
        }

        public IEnumerable<BeldazaClassBreaksRendererItemDefinition> Breaks
        {
            get { return m_definitions; }
        }

        public int BreakCount
        {
            get { return m_definitions.Count; }
        }

    }
}
