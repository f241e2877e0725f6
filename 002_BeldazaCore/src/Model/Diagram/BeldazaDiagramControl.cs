/*
 * Base panel for a diagram editor: the host assigns Structure and Diagrams, then calls Initialize,
 * and reads CurrentDefinition, which stays null and does nothing unless a subclass overrides them.
 */
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.Model.Diagram
{
    public partial class BeldazaDiagramControl : UserControl
    {
        public BeldazaDiagramControl()
        {
            InitializeComponent();
        }

        public IBeldazaStructure Structure { get; set; }

        public IBeldazaDiagrams Diagrams { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual IBeldazaDiagramDefinition CurrentDefinition
        {
            get { return null; }
        }
    }
}
