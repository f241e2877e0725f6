/*
 * Creates, opens and makes temporary file geodatabases, taking its factories from the shared
 * default DatasetWorkspaceFactoryContext. Create rejects a path where a file already exists, and
 * the message says whether that file is a geodatabase. Open accepts only paths the factory
 * recognizes as a workspace. CreateTemporary returns a new scratch workspace.
 */
using System;
using System.IO;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.FileSystem;
using MelvoMex.Properties;

namespace MelvoMex.Dataset
{
    public class FileGeodatabaseAccesser
    {
        private IWorkspaceFactory CreateWorkspaceFactory()
        {
            return DatasetWorkspaceFactoryContext.Default.GetFileGeodatabaseWorkspaceFactory();
        }

        private IScratchWorkspaceFactory CreateTemporaryWorkspaceFactory()
        {
            return DatasetWorkspaceFactoryContext.Default.GetScratchFileGeodatabaseWorkspaceFactory();
        }

        public IWorkspace Create(string newGeodatabasePath)
        {
            IWorkspaceFactory workspaceFactory = CreateWorkspaceFactory();

            // The existence check goes through FileSystemContext, and IsWorkspace then picks which
            // of the two error messages to raise.
            if (FileSystemContext.Default.FileExists(newGeodatabasePath))
            {
                if (workspaceFactory.IsWorkspace(newGeodatabasePath))
                {
                    throw new ArgumentException(Resources.GEODATABASE_EXISTS_AT_PATH, "newGeodatabasePath");
                }
                throw new ArgumentException(Resources.FILE_EXISTS_AT_PATH, "newGeodatabasePath");
            }

            // The path is split into parent folder and file name, so C:\data\out.gdb becomes
            // C:\data and out.gdb. The returned name object is then opened to give the workspace.
            return (IWorkspace)((IName)workspaceFactory.Create(Path.GetDirectoryName(newGeodatabasePath),
                Path.GetFileName(newGeodatabasePath), null, 0)).Open();
            
        }

        public IWorkspace Open(string geodatabasePath)
        {
            IWorkspaceFactory workspaceFactory = CreateWorkspaceFactory();

            if (workspaceFactory.IsWorkspace(geodatabasePath))
            {
                return workspaceFactory.OpenFromFile(geodatabasePath, 0);
            }
            throw new ArgumentException(Resources.NO_GEODATABASE_EXISTS_AT_PATH, "geodatabasePath");
        }

        public IWorkspace CreateTemporary()
        {
            IScratchWorkspaceFactory workspaceFactory = CreateTemporaryWorkspaceFactory();
            if (workspaceFactory == null)
            {
                throw new Exception("Can't create workspace factory for temporary location");
            }
            // Each call asks the scratch factory for a new scratch workspace; a null factory or a
            // null workspace becomes an exception.
            IWorkspace result = workspaceFactory.CreateNewScratchWorkspace();
            if (result == null)
            {
                throw new Exception("Can't create workspace for temporary location");
            }
            return result;
        }
    }
}
