using ESRI.ArcGIS.Carto;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Shows diagrams in the host's graph windows.
    /// </summary>
    public interface IEsriDiagramContext
    {
        void OpenDiagramInNewWindow(IDataGraphT diagram);
        void ShowDiagramIfHidden(IDataGraphT diagram);
        void HideDiagramIfVisible(IDataGraphT diagram);

        /// <summary>
        /// Closes every window that shows the diagram.
        /// </summary>
        void CloseDiagram(IDataGraphT diagram);
        void CloseAllDiagrams();
    }
}
