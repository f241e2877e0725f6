// The ArcObjects stand-in (ESRI.ArcGIS.Editor). ArcMap and its ArcObjects API are a host program that is not
// rebuilt here: only the types and members that the project's code uses (ArcMap's editor extension).
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Editor
{
    public enum esriEditState
    {
        esriStateNotEditing = 0,
        esriStateEditing = 1,
        esriStateEditingUnfocused = 2
    }

    public interface IEditor
    {
        esriEditState EditState { get; }
        IWorkspace EditWorkspace { get; }
        void StartEditing(IWorkspace workspace);
        void StopEditing(bool saveChanges);
        void StartOperation();
        void StopOperation(string menuText);
        void AbortOperation();
    }

    public interface IEditLayers
    {
        bool IsEditable(IFeatureLayer layer);
    }
}
