using ESRI.ArcGIS.Geodatabase;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Hands out the workspace factories that datasets are created and opened with.
    /// </summary>
    public interface IDatasetWorkspaceFactoryContext
    {
        IWorkspaceFactory GetRasterWorkspaceFactory();
        IWorkspaceFactory GetFileGeodatabaseWorkspaceFactory();
        IScratchWorkspaceFactory GetScratchFileGeodatabaseWorkspaceFactory();
        IWorkspaceFactory GetMdbGeodatabaseWorkspaceFactory();
    }
}
