/*
 * Wraps the host application's editor extension, which is found by name once and then cached, and
 * exposes edit session and edit operation control over it. Each mutating method checks the
 * editor's current state first and throws InvalidOperationException when a call comes out of
 * order. The expected sequence is StartEditing, then StartEditOperation followed by
 * StopEditOperation or AbortEditOperation, and finally StopEditing. The query members read the
 * same cached editor.
 */
using System;
using ESRI.ArcGIS.Carto;
using MelvoMex.Utils;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex
{
    /// <summary>
    /// <see cref="ISmartEditorContext"/> interface implementation
    /// </summary>
    public class SmartEditorContext : ISmartEditorContext, ISmartEditorContextInternals
    {
		/// <summary>
		/// The editor extension is located by this exact name through FindExtensionByName.
		/// </summary>
		private const string EDITOR_EXTENSION_NAME = "ESRI Object Editor";
		
		#region Fields

		/// <summary>
		/// (Cached) instance of <see cref="IEditor"/> 
		/// </summary>
		private IEditor m_editor;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs the <see cref="SmartEditorContext"/>
		/// </summary>
		/// <param name="application">Host application</param>
		/// <exception cref="ArgumentNullException">Argument <paramref name="application"/> is null</exception>
		public SmartEditorContext(IApplication application)
        {
            if (application == null)
                throw new ArgumentNullException("application");

            Application = application;
        }

		#endregion

		#region Properties

		/// <summary>
		/// Host application
		/// </summary>
		private IApplication Application { get; set; }

		/// <summary>
		/// <see cref="IEditor"/> instance of current host application
		/// </summary>
		private IEditor Editor
		{
            get
            {
                // The lookup result is cached. If the lookup yields nothing usable, m_editor stays
                // null and the lookup is repeated on the next access.
                if (m_editor == null)
                    m_editor = Application.FindExtensionByName(EDITOR_EXTENSION_NAME) as
                        IEditor;
                return m_editor;
            }
		}

		/// <summary>
		/// <see cref="IEditor"/> instance of current host application.
		/// Used for internals.
		/// </summary>
		IEditor ISmartEditorContextInternals.Editor
		{
			get { return Editor; }
		}
		#endregion

		#region Methods

		#region Edit Session/Operation methods
        public void StartEditing(IWorkspace workspace)
        {
            if (workspace == null)
                throw new ArgumentNullException("workspace");

            // Only a second start on the same workspace while it is already being edited is
            // rejected here.
            if (IsWorkspaceBeingEditedInEditor(workspace))
                throw new InvalidOperationException(
                    "Can't start editing session: a workspace is being edited");
			
            Editor.StartEditing(workspace);
        }

        public void StopEditing(IWorkspace workspace, bool saveEdits)
        {
            if (workspace == null)
                throw new ArgumentNullException("workspace");

            // The editor's StopEditing takes no workspace, so this check ensures the argument is
            // the workspace actually in session.
            if (!IsWorkspaceBeingEditedInEditor(workspace))
                throw new InvalidOperationException(
                    "Can't stop editing session: no one workspace is being edited");

            Editor.StopEditing(saveEdits);
        }

        public void StartEditOperation()
        {
            // The session state is checked first because EditWorkspace is consulted only
            // afterwards. Nested operations are rejected through
            // IWorkspaceEdit2.IsInEditOperation.
            if (Editor.EditState == esriEditState.esriStateNotEditing)
                throw new InvalidOperationException(
                    "Can't start editing operation outside editing session");
            if ((Editor.EditWorkspace as IWorkspaceEdit2).IsInEditOperation)
                throw new InvalidOperationException(
                    "Can't start editing operation while another one is started");

            Editor.StartOperation();
        }

        public void StopEditOperation(string title)
        {
            if (title == null)
                throw new ArgumentNullException("title");
            if (Editor.EditState == esriEditState.esriStateNotEditing)
                throw new InvalidOperationException("Editing session is not started");
            // These are the same session and operation checks as in StopEditOperation, so an abort
            // only happens on an open operation.
            if (!(Editor.EditWorkspace as IWorkspaceEdit2).IsInEditOperation)
                throw new InvalidOperationException("There is no started editing operation");

            Editor.StopOperation(title);
       }

        public void AbortEditOperation()
        {
            if (Editor.EditState == esriEditState.esriStateNotEditing)
                throw new InvalidOperationException("Editing session is not started");
            if (!(Editor.EditWorkspace as IWorkspaceEdit2).IsInEditOperation)
                throw new InvalidOperationException("There is no started editing operation");

            Editor.AbortOperation();
        }
		#endregion

        public bool IsInEditState
        {
            get { return Editor.EditState != esriEditState.esriStateNotEditing; }
        }

		public bool IsWorkspaceBeingEditedInEditor(IWorkspace workspace)
        {
            if (workspace == null)
                throw new ArgumentNullException("workspace");

        	// The workspace is compared with GdbUtils.Equals. A matching workspace alone gives
        	// false unless the editor is also in an edit state.
        	return GdbUtils.Equals(workspace, Editor.EditWorkspace) && IsInEditState;
        }

        public bool IsLayerEditable(IFeatureLayer layer)
        {
            if (layer == null)
                throw new ArgumentNullException("layer");
            // Whether the layer can be edited is answered by the editor through its IEditLayers
            // interface.
            return ((IEditLayers)Editor).IsEditable(layer);
        }
		#endregion
	}
}
