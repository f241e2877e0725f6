using System;
using System.Windows.Forms;
using MelvoMex.Utils;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using FenteLio.MelvoMex;
using ProgressBar=MelvoMex.ProgressBar;

namespace MelvoMex
{
    /// <summary>
    /// <see cref="ISmartApplicationContext"/> interface implementation
    /// </summary>
    public class SmartApplicationContext :
        ISmartApplicationContext,
        IEsriDiagramContext,
        ISmartApplicationContextInternals
    {
		public const string EDITOR_EXTENSION_PROG_ID = "esriEditor.Editor";

		#region Fields

		/// <summary>
		/// Application in win32 handle representation
		/// </summary>
		private IWin32Window m_appWin32Window;

    	private ISmartMapContext m_mapContext;
		private IAnimationContext m_animationConext;
		private ISmartEditorContext m_editorContext;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs the <see cref="SmartApplicationContext"/> instance for specific application
		/// </summary>
		/// <param name="app">Application to work with</param>
		/// <exception cref="ArgumentNullException">Argument <paramref name="app"/> is null</exception>
		public SmartApplicationContext(IApplication app)
        {
            if (app == null)
                throw new ArgumentNullException("app");
            Application = app;
        }
		#endregion

		#region Properties

		/// <summary>
		/// Hosting application
		/// </summary>
		protected IApplication Application { get; private set; }

        /// <summary>
        /// Currently loaded document.
        /// </summary>
        public IDocument Document
        {
            get { return Application.Document; }
        }        

        /// <summary>
        /// Represents the application as win32 object.
        /// </summary>
        public IWin32Window ApplicationWnd
        {
            get
            {
                // Wrapped once from the host window handle and reused for every message box owner.
                if (m_appWin32Window == null)
                    m_appWin32Window = new Win32Window(Application.hWnd);
                return m_appWin32Window;
            }
        }

	    private Boolean IsMxApplication
	    {
	        get { return Application is IMxApplication; }
	    }

	    /// <summary>
        /// Reference to <see cref="IMxDocument"/> 
        /// </summary>
	    /// <remarks>Returns null if host application is not
	    /// <see cref="IMxApplication"/>. This can be on ArcCatalog application environment </remarks>
	    public IMxDocument MxDocument
	    {
            // Only an IMxApplication host yields a document here; other hosts give null, and the
            // properties below propagate that null.
            get { return IsMxApplication ? Application.Document as IMxDocument : null; }
	    }

        /// <summary>
        /// Activex view
        /// </summary>
        /// <remarks>Returns null if host application is not
        /// <see cref="IMxApplication"/>. This can be on ArcCatalog application environment </remarks>
        public IActiveView ActiveView
		{
            get { return MxDocument == null ? null : MxDocument.ActiveView; }
		}

        /// <summary>
		/// Gets current active focus map
		/// </summary>
		/// <returns>Active focus map</returns>
        /// <remarks>Returns null if host application is not
        /// <see cref="IMxApplication"/>. This can be on ArcCatalog application environment </remarks>
        public IMap FocusMap
		{
            get { return MxDocument == null ? null : MxDocument.FocusMap; }
		}

        /// <summary>
        /// Active page layout
        /// </summary>
        /// <remarks>Returns null if host application is not
        /// <see cref="IMxApplication"/>. This can be on ArcCatalog application environment </remarks>
        public IPageLayout PageLayout
	    {
            get { return MxDocument == null ? null : MxDocument.PageLayout; }
	    }

		/// <summary>
		/// Gets current active focus map context
		/// </summary>
        /// <remarks>The map context will be SmartMapContext by default
        /// but may be overridden by other map context objects for
        /// methods behaviour customizing.</remarks>
        /// <returns>Active focus map context</returns>
        /// <see cref="SmartMapContext"/>
        public ISmartMapContext DefaultMapContext
		{
			get
			{
				//Lazy loading
				if (m_mapContext == null)
                    m_mapContext = GetMapContext(FocusMap);
                else
                    ((ISmartMapContextInternals) m_mapContext).UpdateMap(FocusMap);
			    return m_mapContext;
			}
		}

        /// <summary>
        /// Creates document events
        /// </summary>
        /// <returns>Instance of <see cref="ISmartDocumentEvents"/></returns>
        public ISmartDocumentEvents CreateDocumentEvents()
        {
            return new SmartDocumentEvents(Document);
        }

		/// <summary>
		/// Animation context according to current environment application
		/// </summary>
    	public IAnimationContext AnimationContext
		{
			get
			{
				//Lazy initializing
				return m_animationConext ?? (m_animationConext = new AnimationContext(Application));
			}
		}

        public IMouseCursor GetMouseCursor(MouseCursorType mouseCursorType)
    	{
            var result = new MouseCursorClass();
            result.SetCursor((int)mouseCursorType);
    	    return result;
    	}

	    public string StatusBarText
		{
			get
			{
                var statusBar = Application.StatusBar;
			    // With no status bar the getter returns an empty string and the setter does
			    // nothing; pane 0 is the main message pane.
			    return statusBar == null ? string.Empty : statusBar.get_Message(0);
			}

			set
			{
                var statusBar = Application.StatusBar;
                if (statusBar != null)
                    statusBar.set_Message(0, value ?? string.Empty);
			}
		}

        /// <summary>
        /// Gets editor context of host application.
        /// </summary>
        public ISmartEditorContext EditorContext
        {
            get {
				//Lazy initializing
                if (m_editorContext == null)
                    m_editorContext = new SmartEditorContext(Application);
                return m_editorContext;
            }
        }
		#endregion

		#region Methods

		#region ICommandItem methods
        public ICommandItem GetCommandItem(string guid)
		{
			// A subtype of -1 means no subtype is set on the UID.
			return GetCommandItem(guid, -1);
		}

		public ICommandItem GetCommandItem(string guid, int subtype)
		{
			UID uid = CreateUid(guid, subtype);
			// The last argument makes Find search without creating the item;
			// GetOrCreateCommandItem passes false so a missing item may be created.
			return Document.CommandBars.Find(uid, false, true);
		}

        public ICommandItem GetOrCreateCommandItem(string guid)
		{
			return GetOrCreateCommandItem(guid, -1);
		}

		public ICommandItem GetOrCreateCommandItem(string guid, int subtype)
		{
			UID uid = CreateUid(guid, subtype);
			return Document.CommandBars.Find(uid, false, false);
		}

		/// <summary>
		/// Creates UID by passed paramters
		/// </summary>
		/// <param name="guid">GUID of UID</param>
		/// <param name="subtype">User SubType</param>
		/// <returns>Configured UID</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="guid"/> is null</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="guid"/> is empty string</exception>
		private UID CreateUid(string guid, int subtype)
		{
			if (guid == null)
				throw new ArgumentNullException("guid");
			// Surrounding whitespace is dropped before the empty check, so "  " is rejected as
			// empty.
			guid = guid.Trim();
			if (guid.Length == 0)
				throw new ArgumentException("Argument cannot be empty string", "guid");

			guid = FormatGuidForArcMap(guid);
			var uid = new UIDClass() { Value = guid };
			// Negative subtypes leave the UID subtype unset.
			if (subtype >= 0)
				uid.SubType = subtype;
			return uid;
		}

		private static String FormatGuidForArcMap(String guid)
		{
			//See IGuid.Value remarks for more information.
			try
			{
				// Anything shaped like five dash-separated groups is reformatted as a braced GUID,
				// e.g. "a-b-c-d-e" attempts parsing; values that do not parse are caught and
				// returned unchanged, so ProgIDs pass through as given.
				var testGuidRegExp = new System.Text.RegularExpressions.Regex("[A-Za-z0-9]+-[A-Za-z0-9]+-[A-Za-z0-9]+-[A-Za-z0-9]+-[A-Za-z0-9]+");
				if (testGuidRegExp.IsMatch(guid))
				{
					//Normalizes argument GUID
					var dotNetGuid = new Guid(guid);
					guid = "{" + dotNetGuid.ToString() + "}";
				}
			}
			catch(Exception){}
			return guid;
		}

		public void ExecuteCommand(string guid)
		{
			// Uses the create-capable lookup, so a command not yet on any bar can still run; an
			// unknown GUID does nothing.
			ICommandItem commandItem = GetOrCreateCommandItem(guid);
			if (commandItem != null)
				commandItem.Execute();
		}
		#endregion

		#region Tools

        /// <summary>
        /// Gets or set current tool
        /// </summary>
        public ICommandItem CurrentTool
		{
			get
			{
                return Application.CurrentTool; 
			}
			set
			{
                Application.CurrentTool = value;
			}
		}
		#endregion

		#region Docking windows

        public IDockableWindow GetDockableWindow(String guid)
        {
            // Unlike CreateUid, no null, trim or subtype handling is applied here.
            guid = FormatGuidForArcMap(guid);
            var UID = new UIDClass();
            UID.Value = guid;

            return ((IDockableWindowManager)Application).GetDockableWindow(UID);
        }

		#endregion

		#region Message boxes

		public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return CommonUtils.ShowMessage(ApplicationWnd, text, caption, buttons, icon);
		}

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return CommonUtils.ShowMessage(ApplicationWnd, text, caption, buttons, icon, defaultButton);
        }

		public void ShowErrorMessage(string text)
		{
			CommonUtils.ShowErrorMessage(ApplicationWnd, text);
		}

		public void ShowWarningMessage(string text)
		{
			CommonUtils.ShowWarningMessage(ApplicationWnd, text);
		}

		public void ShowInfoMessage(string text)
		{
			CommonUtils.ShowInfoMessage(ApplicationWnd, text);
		}
		#endregion

        public ISpatialReference SelectSpatialReference(ISpatialReference initialSpatRef)
        {
            // Defaults: no Z, no M, coordinate page editable, domain page read-only.
            return GeometryUtils.SelectSpatialReference(
                initialSpatRef,
                false,
                false,
                false,
                true,
                Application.hWnd);
        }

        public ISpatialReference SelectSpatialReference(
		    ISpatialReference initialSpatRef,
		    bool hasZ,
            bool hasM,
		    bool coordPageReadOnly,
		    bool domainPageReadOnly)
        {
            return GeometryUtils.SelectSpatialReference(
                initialSpatRef,
                hasZ,
                hasM,
                coordPageReadOnly,
                domainPageReadOnly,
                Application.hWnd);
        }

		public SmartMapContext GetMapContext(IMap map)
		{
			return new SmartMapContext(this, map);
		}
        
        /// <summary>
        /// Activates (brings to front) application window
        /// </summary>
		public void ActivateApplicationWindow()
		{
            CommonUtils.ActivateWindow(ApplicationWnd.Handle);
        }
       
        public ISmartProgressBar CreateStatusBarConnectedProgressBar()
		{
            return new ProgressBar.ArcMapStatusBarProgressBar(Application.StatusBar);
		}

        public ISmartProgressBar CreateDialogProgressBar()
		{
            return new ProgressBar.ArcMapProgressDialogProgressBar(Application.hWnd);
		}

        public void RefreshToc()
	    {
            if (MxDocument != null)
                MxDocument.UpdateContents();
        }

        public void OpenDiagramInNewWindow(IDataGraphT diagram)
        {
            var window = new DataGraphWindowClass
                {
                    DataGraphBase = diagram,
                    Application = Application
                };
            window.Show(true);
        }

        public void UpdateDiagramWindow(IDataGraphT diagram)
        {
            var window = FindDiagramWindow(diagram);            
            if (window != null) 
                window.Refresh();
        }

        public void ShowDiagramIfHidden(IDataGraphT diagram)
        {
            // The graph is updated before its window is found or shown, so a newly opened or
            // re-shown window displays current data.
            diagram.Update(null);

            var window = FindDiagramWindow(diagram);            
            if (window == null) 
                OpenDiagramInNewWindow(diagram);
            else if (!window.IsVisible)
                window.Show(true);
        }

        public void HideDiagramIfVisible(IDataGraphT diagram)
        {
            var window = FindDiagramWindow(diagram);
            if (window != null && window.IsVisible)
                window.Show(false);    
        }

        private IDataGraphWindow2 FindDiagramWindow(IDataGraphT diagram)
        {
            var windows = ((IApplicationWindows) Application).DataWindows;
            // Reset is needed because the set keeps its cursor between calls; Next is read exactly
            // Count times and non-graph windows are skipped.
            windows.Reset();
            int count = windows.Count;
            if (count <= 0) 
                return null;
            
            for (int i = 0; i < count; i++)
            {
                var window = windows.Next() as IDataGraphWindow2;
                // Matching is by reference to the same graph object.
                if (window != null && window.DataGraphBase == diagram)
                    return window;    
            }

            return null;
        }
        
        public void CloseDiagram(IDataGraphT diagram)
        {
            var applicationWindows = (IApplicationWindows) Application;
            var windows = new System.Collections.Generic.List<IDataGraphWindow2>();

            IDataGraphWindow2 window;
            // Each found window is hidden and detached from the graph, so the next search cannot
            // return it again; this loop ends once no window references the graph.
            while ((window = FindDiagramWindow(diagram)) != null)
            {
                window.Show(false);
                window.Application = null;
                window.DataGraphBase = null;
                windows.Add(window);
            }

            var set = applicationWindows.DataWindows;
            // Windows are removed from the set only after the search loop, since removing during
            // it would disturb the enumeration the search relies on.
            set.Reset();
            foreach (var wnd in windows)
            {
                set.Remove(wnd);
                // Each removed window is released so its COM reference is not held after closing.
                CommonUtils.ReleaseComObject(wnd);
            }
            windows.Clear();
        }
        
        public void CloseAllDiagrams()
        {
            var set = ((IApplicationWindows) Application).DataWindows;
            set.Reset();
            int count = set.Count;
            
            // All graph windows are hidden first, then every data window, graph or not, is removed
            // from the set.
            for (int i = 0; i < count; i++)
            {
                var window = set.Next() as IDataGraphWindow2;
                if (window != null) 
                    window.Show(false);
            }

            set.RemoveAll();
        }

		public void LockCustomization(string password, ICustomizationFilter customizationFilter)
		{
			Application.LockCustomization(password, customizationFilter);
		}

		public void UnlockCustomization(string password)
		{
			Application.UnlockCustomization(password);
        }
        #endregion
	}
}
