using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Editing
{
    /// <summary>
    /// This utility class allows to start and finish edit operation on provided workspace edit transparently for current application environment.
    /// In ArcMap application workspace editing is handled via <see cref="ESRI.ArcGIS.Editor.IEditor"/>, in any other application it is handled directly via <see cref="IWorkspaceEdit"/>.
    /// Use this class when it is desirable to have particular application-dependent behaviour of edit session and edit operation.
    /// This class also allows to simplify behaviour of edit operation and edit session (e.g. allows to start and finish edit operation automatically begin edit session, if it is not yet started).
    /// Requires non-null <see cref="ApplicationContext"/> to be specified.
    /// </summary>
    public sealed class SmartEditingOperation
    {
        // ReSharper disable InconsistentNaming
        private const string SAVE_EDITS_COMMAND_PROG_ID = "esriEditor.SaveEditsCommand";
        /// <summary>
        /// Null when the workspace does not implement IWorkspaceEdit; every start, stop and abort
        /// method then dereferences it and fails.
        /// </summary>
        private readonly IWorkspaceEdit m_workspaceEdit;
        private readonly bool m_canUseEditor = true;
        /// <summary>
        /// True only when this instance started the edit session itself; stop and abort end a
        /// session only in that case, so a session opened by the host or another caller is left
        /// running.
        /// </summary>
        private bool m_ownsEditSession;
        /// <summary>
        /// True when no edit operation was open at start; together with m_ownsEditSession it
        /// decides whether stop or abort closes the current operation.
        /// </summary>
        private bool m_ownsEditOperation = true;
        /// <summary>
        /// Records which path started editing, so stop and abort go through the same path (editor
        /// or workspace) even if the editor state has changed since.
        /// </summary>
        private bool m_startedInEditor;
        /// <summary>
        /// Set by either start method and never cleared, so stop and abort throw only if no start
        /// was ever called on this instance.
        /// </summary>
        private bool m_operationStarted;
        private ESRI.ArcGIS.Editor.IEditor m_editor;
        private readonly object m_lock = new object();
        // ReSharper restore InconsistentNaming

        public SmartEditingOperation(IWorkspace workspace)
            : this(workspace, true)
        { }

        private SmartEditingOperation(IWorkspace workspace, bool canUseEditor)
        {
            m_workspaceEdit = workspace as IWorkspaceEdit;
            m_canUseEditor = canUseEditor;
            // The private factory path passes false here, so CreateWithoutEditor both forbids the
            // editor and sets the preference.
            TryNotUseEditor = !canUseEditor;
        }

        public bool TryNotUseEditor { get; set; }
        /// <summary>
        /// Creates sole instance of <see cref="SmartEditingOperation"/>. The instance should be the only one because it defines how operations are performed in particular environment.
        /// </summary>
        /// <param name="workspace">Workspace to manipulate.</param>
        /// <returns>Non-null instance of <see cref="SmartEditingOperation"/>.</returns>
        public static SmartEditingOperation Create(IWorkspace workspace)
        {
            return new SmartEditingOperation(workspace);
        }

        /// <summary>
        /// Creates sole instance of <see cref="SmartEditingOperation"/>, which doesn't use <see cref="IEditor"/>, when it is used by host application for a defined workspace for workspace editing.
        /// </summary>
        /// <param name="workspace">Workspace to manipulate.</param>
        /// <returns>Non-null instance of <see cref="SmartEditingOperation"/>.</returns>
        public static SmartEditingOperation CreateWithoutEditor(IWorkspace workspace)
        {
            return new SmartEditingOperation(workspace, false);
        }

        /// <summary>
        /// Creates sole instance of <see cref="SmartEditingOperation"/>, which doesn't use
        /// <see cref="IEditor"/>, when it is used by host application for a defined workspace for workspace editing
        /// and it is possible without consequences (e.g. if any edit session is already started, it is not possible - if not, the restriction will be ignored).
        /// </summary>
        /// <param name="workspace">Workspace to manipulate.</param>
        /// <returns>Non-null instance of <see cref="SmartEditingOperation"/>.</returns>
        public static SmartEditingOperation CreateWithoutEditorIfPossible(IWorkspace workspace)
        {
            // Unlike CreateWithoutEditor this keeps m_canUseEditor true, so MustStartOutsideEditor
            // still picks the editor when it is already editing this workspace.
            return new SmartEditingOperation(workspace) { TryNotUseEditor = true };
        }

        /// <summary>
        /// Defines the non-null application context, where current edit operation will be performed.
        /// </summary>
        public ISmartApplicationContext ApplicationContext { get; set; }

        private ISmartEditorContext EditorContext
        {
            get { return ApplicationContext == null ? null : ApplicationContext.EditorContext; }
        }

        private IEditor Editor
        {
            get
            {
                if (m_editor == null && EditorContext != null)
                {
                    // Cached on first successful lookup; a later change of ApplicationContext does
                    // not replace an editor that is already cached.
                    m_editor = ((ISmartEditorContextInternals) EditorContext).Editor;
                }
                return m_editor;
            }
        }
        /// <summary>
        /// Turns on edit mode and starts edit session if it is not yet started. This methods doesn't start an edit operation.
        /// Works well in both usual and DVG application environments.
        /// Remember the difference between edit session and edit operation. Some operations are performed transparently to host application in there (e.g. add feature, create annotation element...).
        /// </summary>
        public void StartEditingWithoutEditOperation()
        {
            lock (m_lock)
            {
                // Set before the session starts, so a failed start still lets stop or abort run
                // without the "not started" exception.
                m_operationStarted = true;

                if (MustStartOutsideEditor)
                {
                    m_startedInEditor = false;
                    // Only a session that was not already open is owned and later closed by
                    // StopEditingWithoutEditOperation.
                    m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
                    if (m_ownsEditSession)
                    {
                        m_workspaceEdit.StartEditing(true);
                    }
                }
                else
                {
                    m_startedInEditor = true;
                    m_ownsEditSession = !IsEditorInEditState;
                    if (m_ownsEditSession)
                    {
                        Editor.StartEditing(m_workspaceEdit as IWorkspace);
                    }
                }
            }
        }
        /// <summary>
        /// Finishes edit session. This methods doesn't stop an edit operation.
        /// Works well in both usual and DVG application environments.
        /// Remember the difference between edit session and edit operation. Some operations are performed transparently to host application in there (e.g. add feature, create annotation element...).
        /// </summary>
        public void StopEditingWithoutEditOperation()
        {
            lock (m_lock)
            {
                if (!m_operationStarted)
                {
                    // Stop and abort both require a prior start on this instance.
                    throw new Exception("Can't stop not started operation");
                }
                if (!m_startedInEditor)
                {
                    if (m_ownsEditSession)
                    {
                        m_workspaceEdit.StopEditing(true);
                    }
                }
                else
                {
                    if (m_ownsEditSession)
                    {
                        StopEditingViaEditor(true);
                    }
                }
            }
        }

        /// <summary>
        /// Turns on edit mode, starts edit session if it is yet started and starts edit operation.
        /// Works well in both usual and DVG application.
        /// Remember the difference between edit session and edit operation. Some operations are performed transparently to host application in there (e.g. add feature, create annotation element...).
        /// </summary>
        public void StartEditing()
        {
            StartEditing(true);
        }

        /// <summary>
        /// Turns on edit mode, starts edit session if it is yet started and starts edit operation.
        /// Works well in both usual and DVG application.
        /// Remember the difference between edit session and edit operation. Some operations are performed transparently to host application in there (e.g. add feature, create annotation element...).
        /// </summary>
        public void StartEditing(bool allowUndoRedo)
        {
            try
            {
                StartEditingImpl(allowUndoRedo);
            }
            catch (COMException ex)
            {
                // This COM error code is mapped to NoWriteAccessToDataException; other COM errors
                // are rethrown unchanged.
                if (ex.ErrorCode == -2147220947)
                {
                    throw new NoWriteAccessToDataException(ex.Message, ex);
                }
                throw;
            }
        }

        private void StartEditingImpl(bool allowUndoRedo)
        {
            lock (m_lock)
            {
                m_operationStarted = true;

                // Ownership is captured before MustStartOutsideEditor is evaluated; the workspace
                // branch recomputes the session flag and the editor branch overwrites it from the
                // editor state.
                m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
                // Requires the workspace to implement IWorkspaceEdit2; nesting inside an operation
                // already open leaves that operation to its owner.
                m_ownsEditOperation = !((IWorkspaceEdit2) m_workspaceEdit).IsInEditOperation;

                if (MustStartOutsideEditor)
                {
                    m_startedInEditor = false;

                    m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
                    if (m_ownsEditSession)
                    {
                        m_workspaceEdit.StartEditing(allowUndoRedo);
                    }

                    if (m_ownsEditOperation)
                    {
                        m_workspaceEdit.StartEditOperation();
                    }
                }
                else
                {
                    m_startedInEditor = true;

                    m_ownsEditSession = !IsEditorInEditState;
                    if (m_ownsEditSession)
                    {
                        // Editor.StartEditing takes an IWorkspace; the cast yields null if the
                        // IWorkspaceEdit object is not also an IWorkspace.
                        Editor.StartEditing(m_workspaceEdit as IWorkspace);
                    }

                    if (m_ownsEditOperation)
                    {
                        Editor.StartOperation();
                    }
                }
            }
        }

        /// <summary>
        /// Finished edit operation and edit session.
        /// Doesn't save edits.
        /// Works well in both usual and DVG application.
        /// Remember the difference between edit session and edit operation. Some operations are performed transparently to host application in there (e.g. add feature, create annotation element...).
        /// </summary>
        public void StopEditing(string operationName)
        {
            StopEditing(operationName, false);
        }

        /// <summary>
        /// Finished edit operation and edit session.
        /// </summary>
        /// <param name="operationName">Name of the edit operation, that will be displayed in the host application.</param>
        /// <param name="saveAllEditsNow">Flag that specify whether data should be saved explicitly (if <c>true</c>) or not (if <c>false</c>).</param>
        public void StopEditing(string operationName, bool saveAllEditsNow)
        {
            try
            {
                StopEditingImpl(operationName, saveAllEditsNow);
            }
            catch (COMException ex)
            {
                // Unlike StartEditing, the mapping here also requires the COM source to be the
                // geodatabase library.
                if (ex.ErrorCode == -2147220947 && ex.Source == "ESRI GeoDatabase")
                {
                    throw new NoWriteAccessToDataException(ex.Message, ex);
                }
                throw;
            }
        }

        private void StopEditingImpl(string operationName, bool saveAllEditsNow)
        {
            lock (m_lock)
            {
                if (!m_operationStarted)
                {
                    throw new Exception("Can't stop not started operation");
                }
                // Read before any stop call, because closing the operation changes
                // IsInEditOperation.
                bool needToCloseEditOperation = MustCloseEditOperation;
                if (!m_startedInEditor)
                {
                    if (needToCloseEditOperation)
                    {
                        m_workspaceEdit.StopEditOperation();
                    }
                    if (m_ownsEditSession)
                    {
                        m_workspaceEdit.StopEditing(true);
                        // Re-enables undo/redo after the owned session ends, since StartEditing
                        // may have been called with allowUndoRedo false.
                        m_workspaceEdit.EnableUndoRedo();
                    }
                    else if (needToCloseEditOperation && saveAllEditsNow)
                    {
                        // Hack! When edit session was started outside editor
                        // then some features don't save on disk.
                        // But if calling StopEditing(true) and then
                        // StartEditing(true) it helps.
                        m_workspaceEdit.StopEditing(true);
                        // The session belongs to someone else, so it is reopened right after the
                        // forced save to leave it running as found.
                        m_workspaceEdit.StartEditing(true);
                    }
                }
                else
                {
                    if (needToCloseEditOperation)
                    {
                        Editor.StopOperation(operationName);
                    }
                    if (m_ownsEditSession)
                    {
                        try
                        {
                            // If saving through the editor throws, the session is still ended by
                            // retrying without saving, so the changes are discarded rather than
                            // left open.
                            StopEditingViaEditor(true);
                        }
                        catch
                        {
                            StopEditingViaEditor(false);
                            throw;
                        }
                    }
                    else
                    {
                        if (needToCloseEditOperation && saveAllEditsNow)
                        {
                            // Without an owned session the host's save-edits command is run, so
                            // the editor writes everything pending in its session and not only
                            // this operation.
                            SaveEdits();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method aborts editing without saving.
        /// It aborts edit operation - if it was started in the context of current <see cref="SmartEditingOperation"/>,
        /// and it finishes edit session - if it is started in the context of current <see cref="SmartEditingOperation"/>.
        /// </summary>
        public void AbortEditing()
        {
            lock (m_lock)
            {
                if (!m_operationStarted)
                {
                    throw new Exception("Can't stop not started operation");
                }

                if (!m_startedInEditor)
                {
                    // Read fresh here rather than cached, so an operation already closed elsewhere
                    // is not aborted twice.
                    if (MustCloseEditOperation)
                    {
                        m_workspaceEdit.AbortEditOperation();
                    }
                    if (m_ownsEditSession)
                    {
                        m_workspaceEdit.StopEditing(false);
                    }
                }
                else
                {
                    if (MustCloseEditOperation)
                    {
                        Editor.AbortOperation();
                    }
                    if (m_ownsEditSession)
                    {
                        StopEditingViaEditor(false);
                    }
                }
            }
        }

        private void SaveEdits()
        {
            lock (m_lock)
            {
                // Runs a command by its ProgID through the host; requires a non-null
                // ApplicationContext.
                ApplicationContext.ExecuteCommand(SAVE_EDITS_COMMAND_PROG_ID);
            }
        }

        private bool MustStartOutsideEditor
        {
            get
            {
                // The workspace is used directly when the editor is forbidden or missing, when it
                // is editing a different workspace, or when a workspace session was opened outside
                // it.
                if (!m_canUseEditor || Editor == null || !EditorHandlesWorkspaceEditing || IsAlreadyEditedOutsideEditor)
                {
                    return true;
                }
                if (EditorIsEditingWorkspace)
                {
                    return false;
                }
                // Reached only when the editor is idle; here the TryNotUseEditor preference
                // decides. When the editor already edits this workspace it is always used.
                return TryNotUseEditor;
            }
        }

        private bool EditorIsEditingWorkspace
        {
            get
            {
                return IsEditorInEditState &&
                       Editor.EditWorkspace == m_workspaceEdit as IWorkspace;
            }
        }

        private bool EditorHandlesWorkspaceEditing
        {
            get
            {
                // True when the editor is idle or already editing this workspace; an editor busy
                // with another workspace cannot take this one.
                return !IsEditorInEditState || Editor.EditWorkspace == m_workspaceEdit as IWorkspace;
            }
        }

        private bool IsEditorInEditState
        {
            get
            {
                // Throws if no editor is available; callers check Editor for null first or run
                // only on the editor path.
                return Editor.EditState != esriEditState.esriStateNotEditing;
            }
        }

        private bool MustCloseEditOperation
        {
            get
            {
                // An operation is closed only if one is open and this instance owns either the
                // operation or the session it was opened in.
                return (m_ownsEditOperation || m_ownsEditSession) &&
                       ((IWorkspaceEdit2) m_workspaceEdit).IsInEditOperation;
            }
        }

        private bool IsAlreadyEditedOutsideEditor
        {
            get
            {
                // Detects a session on the workspace opened without the editor, which the editor
                // could not adopt.
                return !IsEditorInEditState && m_workspaceEdit.IsBeingEdited();
            }
        }

        private void StopEditingViaEditor(bool saveChanges)
        {
            // Stops only when the editor is still editing this workspace, so a session the user
            // has already ended or switched is not touched.
            if (IsEditorInEditState &&
                Editor.EditWorkspace == m_workspaceEdit as IWorkspace)
            {
                Editor.StopEditing(saveChanges);
            }
        }
    }
}
