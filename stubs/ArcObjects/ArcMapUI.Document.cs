// The ArcObjects stand-in (ESRI.ArcGIS.ArcMapUI: ArcMap's map document). ArcMap is a host program that is not
// rebuilt here: the document holds one map (its data view is the active view), the command bars and a table of
// contents that draws nothing. The host raises the document events when it makes or closes a document.
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;

namespace ESRI.ArcGIS.ArcMapUI
{
    public class MxDocumentClass : IDocument, IMxDocument, IDocumentEvents_Event
    {
        private readonly MapClass m_map = new MapClass();

        public MxDocumentClass(AppRefClass application)
        {
            CommandBars = new CommandBarsClass(application);
            Maps = new MapsClass(m_map);
            PageLayout = new PageLayoutClass();
            CurrentContentsView = new ContentsViewClass();
        }

        public event IDocumentEvents_NewDocumentEventHandler NewDocument;
        public event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
        public event IDocumentEvents_CloseDocumentEventHandler CloseDocument;
        public event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
        public event IDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        public ICommandBars CommandBars { get; private set; }

        public IActiveView ActiveView { get { return m_map; } }

        public IMap FocusMap { get { return m_map; } }

        public IMaps Maps { get; private set; }

        public IPageLayout PageLayout { get; private set; }

        public object CurrentContentsView { get; private set; }

        public void UpdateContents()
        {
        }

        /// <summary>Raised by the host when it has made a new document.</summary>
        public void RaiseNewDocument()
        {
            if (NewDocument != null) NewDocument();
            if (ActiveViewChanged != null) ActiveViewChanged();
        }

        /// <summary>Raised by the host before it closes the document; true when a listener stops the closing.</summary>
        public bool RaiseBeforeCloseDocument()
        {
            return BeforeCloseDocument != null && BeforeCloseDocument();
        }

        /// <summary>Raised by the host when it has closed the document.</summary>
        public void RaiseCloseDocument()
        {
            if (CloseDocument != null) CloseDocument();
        }
    }

    /// <summary>The table of contents: nothing is drawn.</summary>
    public class ContentsViewClass : TOCSelectionView
    {
        public void Refresh(object item)
        {
        }
    }

    /// <summary>The document's maps.</summary>
    public class MapsClass : IMaps
    {
        private readonly List<IMap> m_maps;

        public MapsClass(params IMap[] maps)
        {
            m_maps = new List<IMap>(maps);
        }

        public int Count { get { return m_maps.Count; } }

        public IMap this[int index] { get { return m_maps[index]; } }
    }
}
