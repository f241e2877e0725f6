/*
 * Copies a file in read-only mode to a temporary location and deletes the copy on Dispose, or from
 * the finalizer when Dispose is not called. SafeFilePath holds the path of the copy until it is
 * deleted.
 */
using System;
using System.IO;

using MelvoMex.FileSystem;

namespace Beldaza.Core.Rain.Uploading
{
    internal class BeldazaTemporaryRasterLocationProvider : IDisposable
    {
        protected const string ESRI_GIS_FILE_EXTENSION = ".txt";

        public BeldazaTemporaryRasterLocationProvider(string filePath)
        {
            SafeFilePath = CopyFileToSafeLocation(filePath);
        }

        ~BeldazaTemporaryRasterLocationProvider()
        {
            Dispose(false);
        }

        private static string CopyFileToSafeLocation(string archiveFilePath)
        {
            // Only the file name is kept, and its extension is replaced by
            // ESRI_GIS_FILE_EXTENSION; the copy is stored under that name.
            var archiveWithoutExtension = Path.ChangeExtension(Path.GetFileName(archiveFilePath), ESRI_GIS_FILE_EXTENSION);
            var safeFilePath = FileSystemContext.Default.CopyFileToTemporaryLocationInReadOnlyMode(archiveFilePath, archiveWithoutExtension);
            if (string.IsNullOrEmpty(safeFilePath))
            {
                throw new FileNotFoundException("File not found", safeFilePath);
            }

            return safeFilePath;
        }

        public string SafeFilePath { get; set; }

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// GC.SuppressFinalize is called only on explicit Dispose. Clearing SafeFilePath afterwards
        /// makes a second Dispose do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }

            // The copy is deleted only if a path is set and the file still exists, so a copy that
            // is already gone causes no error.
            if (!string.IsNullOrEmpty(SafeFilePath) && FileSystemContext.Default.FileExists(SafeFilePath))
            {
                FileSystemContext.Default.DeleteFileInTemporaryLocation(SafeFilePath);
            }
            SafeFilePath = null;
        }

        #endregion
    }
}
