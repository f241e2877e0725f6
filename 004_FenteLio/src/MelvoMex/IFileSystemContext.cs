using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// File and directory operations, temporary copies and directory watchers, kept behind one
    /// interface so a test can replace them.
    /// </summary>
    public interface IFileSystemContext
    {
        void CreateDirectoryIfNecessary(String path);

        /// <summary>
        /// Copies the file into a new temporary directory as a read-only file and returns the
        /// copy's path.
        /// </summary>
        String CopyFileToTemporaryLocationInReadOnlyMode(String sourceFilePath, String targetFileName);
        String CreateNewTemporaryLocationDirectory();

        /// <summary>
        /// Deletes a copy made by CopyFileToTemporaryLocationInReadOnlyMode, with its directory.
        /// </summary>
        void DeleteFileInTemporaryLocation(String filePath);
        Boolean DirectoryExists(String path);
        Boolean FileExists(String path);
        void CopyFile(string sourceFileName, string destFileName);
        String[] GetFilesInDirectory(String directoryPath, String searchPattern, Boolean isRecursive);
        IFileSystemWatcher CreateDirectoryFilesWatcher(String directoryPath, String fileFilter);
        IFileSystemWatcher CreateDirectorySubtreeFilesWatcher(String directoryPath, String fileFilter);
        void WriteFileContent(String filePath, String content);
    }
}
