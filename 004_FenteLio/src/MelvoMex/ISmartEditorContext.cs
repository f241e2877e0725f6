using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Controls edit sessions and edit operations; StartEditing must come before
    /// StartEditOperation, and every started operation ends in StopEditOperation or
    /// AbortEditOperation.
    /// </summary>
    public interface ISmartEditorContext
    {
        /// <summary>
        /// Starts editing operations on the specified workspace 
        /// </summary>
        void StartEditing(IWorkspace workspace);

        /// <summary>
        /// Stop editing operations on the specified workspace. The function has no effect if currently there is no edit session for the specified workspace
        /// </summary>
        /// <param name="workspace">A reference to the workspace to stop editing</param>
        /// <param name="saveEdits">If true then edits are saved</param>
        void StopEditing(IWorkspace workspace, bool saveEdits);

        /// <summary>
        /// Starts an edit operation on the specified workspace. 
        /// </summary>
        /// <exception cref="SmartNotStartedException">Started If editing has not been started for the workspace via StartEdit function</exception>
        /// <exception cref="SmartOperationDoubleStartException">If there is already an operation started. </exception>
        void StartEditOperation();

        /// <summary>
        /// Stops an edit operation on the specified workspace
        /// </summary>
        /// <param name="title">A value specifying a title of a command executed</param>
        /// <exception cref="SmartNotStartedException">If editing has not been started for the workspace via StartEdit function</exception>
        /// <exception cref="SmartOperationNotStartedException">If no StartOperation has been called before</exception>
        void StopEditOperation(string title);

        /// <summary>
        /// Aborts edit operation
        /// </summary>
        /// <exception cref="SmartOperationNotStartedException">If no StartOperation has been called before</exception>
        void AbortEditOperation();

        /// <summary>
        /// Returns a value whether we are in ArcMap edit state. True if and only if the IMapDocument::arcMapEditMode equals to true 
        /// (!= esriEditOperationNotEdit)
        /// </summary>
        bool IsInEditState { get; }

        /// <summary>
        /// Returns true when editing session is started for the specified workspace via Editor.StartEditing function
        /// </summary>
        bool IsWorkspaceBeingEditedInEditor(IWorkspace workspace);

        /// <summary>
        /// Returns true if the specified feature layer can be edited in the ArcMap editor
        /// </summary>
        bool IsLayerEditable(IFeatureLayer layer);
    }
}
