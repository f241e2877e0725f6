// The ArcObjects stand-in (ESRI.ArcGIS.Framework). ArcMap and its ArcObjects API are a host program that is not
// rebuilt here: only the types and members that the project's code uses. The host's dialogs show nothing.
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;

namespace ESRI.ArcGIS.Framework
{
    public enum esriCustomizationEvent
    {
        esriCEAddCommand = 0,
        esriCEDeleteCommand = 1,
        esriCEInvokeCommand = 2,
        esriCEMoveCommand = 3,
        esriCEAddCommandBar = 4,
        esriCEDeleteCommandBar = 5,
        esriCEModifyCommandBar = 6
    }

    public enum esriDockFlags
    {
        esriDockShow = 0,
        esriDockHide = 1,
        esriDockLeft = 2,
        esriDockRight = 4,
        esriDockTop = 8,
        esriDockBottom = 16,
        esriDockTabbed = 32,
        esriDockFloat = 64
    }

    public enum esriProgressAnimationTypes
    {
        esriProgressSpiral = 0,
        esriProgressGlobe = 1,
        esriDownloadFile = 2,
        esriProgressAnimationNone = 3
    }

    public interface IApplication
    {
        int hWnd { get; }
        IDocument Document { get; }
        IStatusBar StatusBar { get; }
        ICommandItem CurrentTool { get; set; }
        IExtension FindExtensionByCLSID(UID extensionCLSID);
        IExtension FindExtensionByName(string extensionName);
        void LockCustomization(string password, ICustomizationFilter custFilter);
        void UnlockCustomization(string password);
    }

    public interface IDocument
    {
        ICommandBars CommandBars { get; }
    }

    public interface ICommandItem
    {
        string Caption { get; set; }
        ICommand Command { get; }
        UID ID { get; }
        void Execute();
        void Reset();
    }

    public interface ICommandBar
    {
        int Count { get; }
        ICommandItem this[int index] { get; }
        ICommandItem Add(UID id, object index = null);
        ICommandItem Find(object identifier, bool noRecurse = false);
    }

    public interface ICommandBars
    {
        ICommandItem Find(object identifier, bool noRecurse, bool noCreate);
    }

    public interface ICustomizationFilter
    {
        bool OnCustomizationEvent(esriCustomizationEvent custEventType, object eventCtx);
    }

    public interface IDockableWindow
    {
        object UserData { get; }
        void Dock(esriDockFlags dockFlags);
        bool IsVisible();
        void Show(bool show);
    }

    public interface IDockableWindowDef
    {
        string Caption { get; }
        int ChildHWND { get; }
        string Name { get; }
        object UserData { get; }
        void OnCreate(object hook);
        void OnDestroy();
    }

    public interface IDockableWindowManager
    {
        IDockableWindow GetDockableWindow(UID dockWindowID);
    }

    public interface IListDialog
    {
        int Choice { get; }
        void AddString(string text);
        bool DoModal(string title, int defaultChoice, int hWnd);
    }

    /// <summary>The ListDialog coclass: <c>new ListDialog()</c> creates a <see cref="ListDialogClass"/>.</summary>
    [ComImport, Guid("0DA1D02B-5144-5B4B-9718-A66E47246599"), CoClass(typeof(ListDialogClass))]
    public interface ListDialog : IListDialog
    {
    }

    /// <summary>ArcMap's list dialog. The host's dialogs are not rebuilt: it keeps its strings and shows nothing.</summary>
    [Guid("285F84F2-3EC0-5FDE-B7E7-AF11DD6D1D62")]
    public class ListDialogClass : ListDialog
    {
        private readonly System.Collections.Generic.List<string> m_strings = new System.Collections.Generic.List<string>();

        public int Choice { get; private set; }

        public void AddString(string text)
        {
            m_strings.Add(text);
        }

        /// <summary>
        /// Shows no dialog: Choice becomes the default and false comes back, as if the user
        /// cancelled, whereas ArcMap shows the list modally and returns true when the user confirms
        /// a choice.
        /// </summary>
        public bool DoModal(string title, int defaultChoice, int hWnd)
        {
            Choice = defaultChoice;
            return false;
        }
    }

    public interface IMouseCursor
    {
        void SetCursor(object cursor);
    }

    public class MouseCursorClass : IMouseCursor
    {
        public object Cursor { get; private set; }

        /// <summary>
        /// Only keeps the cursor; ArcMap changes the mouse pointer, which stays as it is here.
        /// </summary>
        public void SetCursor(object cursor)
        {
            Cursor = cursor;
        }
    }

    public interface IProgressDialog2
    {
        esriProgressAnimationTypes Animation { get; set; }
        bool CancelEnabled { get; set; }
        string Description { get; set; }
        string Title { get; set; }
        void ShowDialog();
        void HideDialog();
    }

    /// <summary>The ProgressDialog coclass interface (implemented by a project class).</summary>
    public interface ProgressDialog : IProgressDialog2
    {
    }

    public interface IProgressDialogFactory
    {
        IStepProgressor Create(ITrackCancel trackCancel, int hWnd);
    }

    /// <summary>Creates ArcMap's progress dialog: here a plain object that keeps its settings and shows nothing.</summary>
    public class ProgressDialogFactoryClass : IProgressDialogFactory
    {
        /// <summary>
        /// Both arguments are ignored: the object made here never watches the cancel tracker or
        /// opens a window over hWnd, and its Show and ShowDialog do nothing.
        /// </summary>
        public IStepProgressor Create(ITrackCancel trackCancel, int hWnd)
        {
            return new ProgressDialogObject();
        }

        private sealed class ProgressDialogObject : IStepProgressor, ProgressDialog
        {
            public string Message { get; set; }
            public int MinRange { get; set; }
            public int MaxRange { get; set; }
            public int StepValue { get; set; }
            public int Position { get; set; }
            public esriProgressAnimationTypes Animation { get; set; }
            public bool CancelEnabled { get; set; }
            public string Description { get; set; }
            public string Title { get; set; }

            public int OffsetPosition(int offsetValue)
            {
                Position += offsetValue;
                return Position;
            }

            public void Step()
            {
                Position += StepValue;
            }

            public void Show() { }
            public void Hide() { }
            public void ShowDialog() { }
            public void HideDialog() { }
        }
    }
}
