/*
 * Keeps at most one diagram list dialog per editor. EditDiagrams opens it modeless, owned by the
 * application window, or brings an already open one to the front.
 */
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// Класс, реализующий диалог редактора диаграмм
    /// </summary>
    public class BeldazaDiagramEditor
    {
        private BeldazaDiagramsDialog m_singleDiagramDialog;

        /// <summary>
        /// Приложение
        /// </summary>
        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// Редактировать диаграммы
        /// </summary>
        public void EditDiagrams()
        {
            // A closed modeless form is disposed, so IsDisposed means a new dialog is needed.
            if (m_singleDiagramDialog == null || m_singleDiagramDialog.IsDisposed)
            {
                m_singleDiagramDialog = new BeldazaDiagramsDialog { Application = Application, Diagrams = Application.Logics.Diagrams };
                m_singleDiagramDialog.Show(((ISmartApplicationContext)Application.ApplicationContext).ApplicationWnd);
            }
            else
            {
                m_singleDiagramDialog.BringToFront();
            }
        }
    }
}
