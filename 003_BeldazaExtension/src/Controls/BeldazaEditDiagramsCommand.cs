/*
 * Opens the diagram editor for the current application. The editor is created on the first click
 * and kept in a field for later clicks. Any exception is shown as an error message.
 */
using System;
using System.Runtime.InteropServices;
using Beldaza.Core.Model.Diagram;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using FenteLio;

namespace Beldaza.Extension.Controls
{
    [ComVisible(true)]
    [Guid("E21A7E80-9BFD-4df4-A7E1-6C2E44099D8A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Beldaza.Extension.Controls.BeldazaEditDiagramsCommand")]
    public class BeldazaEditDiagramsCommand : BeldazaProjectDependentBeldazaCommand
    {
        public const string GUID = "E21A7E80-9BFD-4df4-A7E1-6C2E44099D8A";
        public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaEditDiagramsCommand";

        /// <summary>
        /// Null until the first click. After that, the same instance is reused.
        /// </summary>
        private BeldazaDiagramEditor m_diagramEditor;

        public BeldazaEditDiagramsCommand()
        {
            BitmapName = "Beldaza.Extension.Controls.res.BeldazaEditDiagramsCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            Name = "Beldaza.EditDiagrams";
        }

        public override void ResetCaptionMessageTooltip()
        {
            Tooltip = Caption = Resources.BELDAZA_EDIT_DIAGRAMS_COMMAND_CAPTION;
            Message = Resources.BELDAZA_EDIT_DIAGRAMS_COMMAND_CAPTION;
        }

        protected override void OnClicked()
        {
            try
            {
                if (m_diagramEditor == null)
                {
                    // Application is captured once here, so later clicks use an editor bound to
                    // the application seen on the first click.
                    m_diagramEditor = new BeldazaDiagramEditor(){Application = Application};
                }

                m_diagramEditor.EditDiagrams();
            }
            catch (Exception ex)
            {
                // The full exception text is shown, so the exception never reaches the host.
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
