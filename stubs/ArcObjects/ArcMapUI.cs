// The ArcObjects stand-in (ESRI.ArcGIS.ArcMapUI). ArcMap and its ArcObjects API are a host program that is not
// rebuilt here: only the types and members that the project's code uses.
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ESRI.ArcGIS.ArcMapUI
{
    public delegate void IDocumentEvents_NewDocumentEventHandler();

    public delegate void IDocumentEvents_OpenDocumentEventHandler();

    public delegate void IDocumentEvents_CloseDocumentEventHandler();

    public delegate bool IDocumentEvents_BeforeCloseDocumentEventHandler();

    public delegate void IDocumentEvents_ActiveViewChangedEventHandler();

    /// <summary>The events a map document raises.</summary>
    public interface IDocumentEvents_Event
    {
        event IDocumentEvents_NewDocumentEventHandler NewDocument;
        event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
        event IDocumentEvents_CloseDocumentEventHandler CloseDocument;
        event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
        event IDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;
    }

    public interface IMxApplication
    {
    }

    public interface IMxDocument
    {
        IActiveView ActiveView { get; }
        IMap FocusMap { get; }
        IMaps Maps { get; }
        IPageLayout PageLayout { get; }
        object CurrentContentsView { get; }
        void UpdateContents();
    }

    public interface IApplicationWindows
    {
        ISet DataWindows { get; }
    }

    public interface IDataGraphWindow2
    {
        IApplication Application { get; set; }
        IDataGraphT DataGraphBase { get; set; }
        bool IsVisible { get; }
        void Refresh();
        void Show(bool show);
    }

    /// <summary>ArcMap's chart window: here it keeps its graph and visibility and draws nothing.</summary>
    public class DataGraphWindowClass : IDataGraphWindow2
    {
        public IApplication Application { get; set; }
        public IDataGraphT DataGraphBase { get; set; }
        public bool IsVisible { get; private set; }

        public void Refresh()
        {
        }

        public void Show(bool show)
        {
            IsVisible = show;
            var windows = Application as IApplicationWindows;
            if (windows != null)
            {
                if (show) windows.DataWindows.Add(this);
                else windows.DataWindows.Remove(this);
            }
        }
    }

    /// <summary>The table of contents view that lists layers by drawing order.</summary>
    public interface TOCSelectionView
    {
        void Refresh(object item);
    }

    /// <summary>ArcMap's time slider command (its name and class id are read by the code).</summary>
    [Guid("9E65D9F6-8FE2-5827-ABBC-2B2EE6E05276")]
    public class TimeSliderWindowCommandClass
    {
        public string Name { get { return "esriArcMapUI_TimeSliderWindowCommand"; } }
    }
}
