/*
 * Dialog that hosts one editor panel per diagram kind and returns the definition built by the one
 * the user picks. On load, each panel gets the dialog's Structure and Diagrams and is initialized.
 * The radio buttons then decide which panel is visible. When the dialog closes with OK, the
 * definition is taken from the selected panel and checked, and the close is cancelled if that
 * check fails. Structure and Diagrams must be set before the dialog is shown.
 */
using System;
using System.Windows.Forms;
using Beldaza.Core.Help;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.Diagram
{
    public partial class CreateDiagramDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Every editor panel, in one array, so OnLoad can give them the same inputs in one loop.
        /// </summary>
        private readonly BeldazaDiagramControl[] m_diagramControls;

        #region Public methods and properties

        public CreateDiagramDialog()
        {
            InitializeComponent();
            m_diagramControls = new BeldazaDiagramControl[] {ctrlTimeDiagram, ctrlGroundVsRasterScatterDiagram, ctrlDisdrometerScatterDiagram};
        }

        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.CreateDiagrams; }
        }

        public IBeldazaStructure Structure { get; set; }

        public IBeldazaDiagrams Diagrams { get; set; }

        public IBeldazaDiagramDefinition DiagramDefinition { get; private set; }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Each panel is initialized here rather than in the constructor because Structure and
        /// Diagrams are only set after construction.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (BeldazaDiagramControl c in m_diagramControls)
            {
                c.Structure = Structure;
                c.Diagrams = Diagrams;
                c.Initialize();
            }

            // Setting Checked raises CheckedChanged only if the value actually changes, so the
            // explicit update below makes visibility correct even when the time option was already
            // checked.
            rbTimeDiagram.Checked = true;
            UpdateCurrentDiagramControl();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs both for the button being unchecked and for the one being checked, so a switch
        /// updates twice; the update only copies flags, so repeating it is harmless.
        /// </summary>
        private void OnDiagramTypeChanged(object sender, EventArgs e)
        {
            UpdateCurrentDiagramControl();
        }

        private void UpdateCurrentDiagramControl()
        {
            ctrlDisdrometerScatterDiagram.Visible = rbScatterDisdrometerDiagram.Checked;
            ctrlGroundVsRasterScatterDiagram.Visible = rbScatterGroundVsRasterDiagram.Checked;
            ctrlTimeDiagram.Visible = rbTimeDiagram.Checked;
        }

        #endregion

        #region Diagram definition creator

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Cancelling through e.Cancel keeps the dialog open, so the user can correct the input
            // instead of losing it. A validation failure shows its message as a warning; any other
            // failure, including no option being checked, shows the full exception as an error.
            if (DialogResult == DialogResult.OK)
            {
                try
                {
                    CreateDiagramDefinition();
                }
                catch (ValidationException exception)
                {
                    CommonUtils.ShowWarningMessage(this, exception.Message);
                    e.Cancel = true;
                }
                catch (Exception exception)
                {
                    CommonUtils.ShowErrorMessage(this, exception.ToString());
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// DiagramDefinition is assigned before the checks, so it holds the panel's definition even
        /// when one of them throws. The name clash is reported before the definition's own Validate
        /// runs.
        /// </summary>
        private void CreateDiagramDefinition()
        {
            DiagramDefinition = GetCurrentControl().CurrentDefinition;
            if (Diagrams.Exists(DiagramDefinition.Name))
            {
                throw new ValidationException(Resources.DIAGRAM_ID_EXISTS);
            }

            DiagramDefinition.Validate();
        }

        private BeldazaDiagramControl GetCurrentControl()
        {
            if (rbScatterDisdrometerDiagram.Checked)
            {
                return ctrlDisdrometerScatterDiagram;
            }
            else if (rbTimeDiagram.Checked)
            {
                return ctrlTimeDiagram;
            }
            else if (rbScatterGroundVsRasterDiagram.Checked)
            {
                return ctrlGroundVsRasterScatterDiagram;
            }

            throw new InvalidOperationException("No constructor option is used");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #endregion

    }
}
