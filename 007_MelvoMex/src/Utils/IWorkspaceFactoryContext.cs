/*
 * Hands out one workspace factory per storage kind: Mdb, shapefile, file geodatabase, raster,
 * scratch and in-memory. Whether a factory is reused between calls depends on the implementation.
 */
using ESRI.ArcGIS.Geodatabase;

namespace MelvoMex.Utils
{
    public interface IWorkspaceFactoryContext
    {
        IWorkspaceFactory GetOrCreateMdbWorkspaceFactory();
        IWorkspaceFactory GetOrCreateShapefileWorkspaceFactory();
        IWorkspaceFactory GetOrCreateFileGdbWorkspaceFactory();
        IWorkspaceFactory GetOrCreateRasterWorkspaceFactory();
        IScratchWorkspaceFactory2 GetOrCreateScratchWorkspaceFactory();
        IWorkspaceFactory GetOrCreateInMemoryWorkspaceFactory();
    }
}
