using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Single entry point to the host application window, map, editor, commands, messages and
    /// progress bars.
    /// </summary>
    public interface ISmartApplicationContext
    {
        /// <summary>
        /// Owner window to pass to dialogs and message boxes so they open in front of the
        /// application.
        /// </summary>
        IWin32Window ApplicationWnd { get; }

        /// <summary>
        /// Gets a reference to the default map context
        /// </summary>
        ISmartMapContext DefaultMapContext { get; }

        /// <summary>
        /// Gets an object that contains access to the ArcMap animation context
        /// </summary>
        IAnimationContext AnimationContext { get; }

        /// <summary>
        /// Gets or sets the status bar text in the application window
        /// </summary>
        /// <remarks>
        /// Set the property to null or empty text to set the default text
        /// </remarks>
        string StatusBarText { get; set; }

        /// <summary>
        /// Edit session access for the application editor.
        /// </summary>
        ISmartEditorContext EditorContext { get; }

        /// <summary>
        /// Creates a new subscription object for document events; call Release on it when it is no
        /// longer needed.
        /// </summary>
        ISmartDocumentEvents CreateDocumentEvents();

        /// <summary>
        /// Gets or sets the current command item
        /// </summary>
        ICommandItem CurrentTool { get; set; }

        /// <summary>
        /// Gets an implementation of <see cref="IMouseCursor"/> that sets the cursor of the current application view to the
        /// specified mouse cursor type.
        /// </summary>
        /// <param name="mouseCursorType">A type of mouse cursor</param>
        /// <returns>An implementation of <see cref="IMouseCursor"/> that sets the mouse cursor accordingly
        /// </returns>
        IMouseCursor GetMouseCursor(MouseCursorType mouseCursorType);

        /// <summary>
        /// Gets tool by the command's GUID. The tool must exist in the commandbar in the application
        /// </summary>
        ICommandItem GetCommandItem(string guid);

        /// <summary>
        /// Gets tool by the command's GUID, and creates it if not exists. 
        /// Should be used when the tool is not supposed to exist on any of the application's toolbars
        /// </summary>
        ICommandItem GetOrCreateCommandItem(string guid);

        /// <summary>
        /// Gets dockable window by the window's GUID. The window must exist in the application
        /// </summary>
        IDockableWindow GetDockableWindow(string guid);

        /// <summary>
        /// Looks up a command item by GUID and subtype, for commands that expose several subtypes
        /// under one GUID.
        /// </summary>
        ICommandItem GetCommandItem(string guid, int subtype);

        /// <summary>
        /// Runs the command identified by the GUID.
        /// </summary>
        void ExecuteCommand(string guid);

        /// <summary>
        /// Shows a message box owned by the application window and returns the button the user
        /// chose.
        /// </summary>
        DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// Same as the overload above, but also sets which button is the default.
        /// </summary>
        DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);

        /// <summary>
        /// Convenience wrapper that shows the text as an error message.
        /// </summary>
        void ShowErrorMessage(string text);

        /// <summary>
        /// Convenience wrapper that shows the text as a warning message.
        /// </summary>
        void ShowWarningMessage(string text);

        /// <summary>
        /// Convenience wrapper that shows the text as an informational message.
        /// </summary>
        void ShowInfoMessage(string text);

        /// <summary>
        /// Displays the dialog for choosing the spatial reference system (Projected, Geographic, Custom) to be initialized with the specified spatial reference
        /// </summary>
        /// <param name="initialSpatRef">The value to initialize the SelectSpatialReference dialog with</param>
        ISpatialReference SelectSpatialReference(ISpatialReference initialSpatRef);

        /// <summary>
        /// Displays the dialog for choosing the spatial reference system (Projected, Geographic, Custom) to be initialized with the specified spatial reference
        /// </summary>
        /// <param name="initialSpatRef">The value to initialize the Spatial Reference dialog with</param>
        /// <param name="hasZ">A value indicating whether the dialog is allowed to accept selected spatial reference with or without Z form Domain and Resolution tabs</param>
        /// <param name="hasM">A value indicating whether the dialog is allowed to accept srected spatial reference with or without M form Domain and resolution tabs</param>
        /// <param name="coordPageReadOnly">A value indicating wheter coordinate system page should be editable</param>
        /// <param name="domainPageReadOnly">A value indicating wheter domain and resolution page should be editable</param>
        /// <returns></returns>
        ISpatialReference SelectSpatialReference(ISpatialReference initialSpatRef, bool hasZ, bool hasM, bool coordPageReadOnly, bool domainPageReadOnly);

        /// <summary>
        /// Brings the main application's window on the top of all other windows
        /// </summary>
        void ActivateApplicationWindow();

        /// <summary>
        /// Creates a progress bar that reports its progress in the application status bar.
        /// </summary>
        ISmartProgressBar CreateStatusBarConnectedProgressBar();

        /// <summary>
        /// Creates a simple dialog progress bar
        /// </summary>
        /// <returns></returns>
        ISmartProgressBar CreateDialogProgressBar();

        /// <summary>
        /// Locks the dialog
        /// </summary>
        /// <param name="customizationFilter">filter </param>
        /// <param name="password"></param>
        void LockCustomization(string password, ICustomizationFilter customizationFilter);

        /// <summary>
        /// Unlocks the dialog
        /// </summary>
        void UnlockCustomization(string password);

        /// <summary>
        /// Redraws the table of contents.
        /// </summary>
        void RefreshToc();
    }
}
