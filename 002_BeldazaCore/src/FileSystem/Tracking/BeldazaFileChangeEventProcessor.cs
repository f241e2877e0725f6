using System;
using FenteLio;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// The exception that is thrown when processing a file created or changed event fails.
    /// </summary>
    public class BeldazaFileChangeEventProcessorException : Exception
    {
        public BeldazaFileChangeEventProcessorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// This is a helper class that is used to process the file created and changed events, which are 
    /// raized by file system watchers. It ensures that while a file is used by any of the event handlers, 
    /// it will not be locked, so the possible corruption of the file is avoided.
    /// </summary>
    public abstract class BeldazaFileChangeEventProcessor : IBeldazaFileChangeEventProcessor
    {
        /// <summary>
        /// Gets the name of the target file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The target file name, to which the source is to be copied</returns>
        protected abstract string GetTargetFileName(IBeldazaFileName fileName);

        /// <summary>
        /// Initializes a new instance of the <see cref="BeldazaFileChangeEventProcessor"/> class.
        /// </summary>
        protected BeldazaFileChangeEventProcessor()
        {
            // Copying to a temporary location is on by default, so handlers read a copy and the
            // watched file stays unlocked.
            OpenDynamicChangesFromSafeLocation = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether files are opened from separate path for 
        /// the sake of avoiding possible locks of the original resources.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [open dynamic changes from safe location]; 
        /// otherwise, <c>false</c>.
        /// </value>
        public bool OpenDynamicChangesFromSafeLocation { get; set; }

        #region Implementation of IBeldazaFileChangeEventProcessor

        /// <summary>
        /// Processes the created event for a file without locking the original resource.
        /// </summary>
        /// <param name="fileName">Name of the file that is created.</param>
        /// <returns>Name of the temporarily created file that can be used safely.</returns>
        public IBeldazaFileName ProcessCreated(IBeldazaFileName fileName)
        {
            try
            {
                // With copying off the original name is returned as is, and subscribers then read
                // the watched file directly.
                if (!OpenDynamicChangesFromSafeLocation)
                {
                    return fileName;
                }

                var safeTargetFilePath = GetTargetFileName(fileName);
                // The file is copied read-only to the target path chosen by the subclass, and the
                // returned path is put into a derived name that keeps the parsed details of the
                // original.
                var safeTemporaryFileName = FileSystemContext.Default.CopyFileToTemporaryLocationInReadOnlyMode(
                    fileName.FilePath,
                    safeTargetFilePath);
                return ChangeFilePathInName(fileName, safeTemporaryFileName);
            }
            catch (Exception ex)
            {
                // Any failure is wrapped so callers can tell event processing errors apart; the
                // original exception is kept as the inner one.
                throw new BeldazaFileChangeEventProcessorException("Creation processing failed", ex);
            }
        }

        /// <summary>
        /// Cleans temporary resources up after the creation file is finished.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void CleanUpCreated(IBeldazaFileName fileName)
        {
            try
            {
                // Deletes whatever path the name now holds, which is the temporary copy returned
                // by ProcessCreated.
                FileSystemContext.Default.DeleteFileInTemporaryLocation(fileName.FilePath);
            }
            catch (Exception ex)
            {
                // The rethrow passes on the message and inner exception of the caught error, not
                // the caught error itself.
                throw new BeldazaFileChangeEventProcessorException(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Processes the changed event for a file without locking the original resource.
        /// </summary>
        /// <param name="fileName">Name of the file that is created.</param>
        /// <returns>Name of the temporarily changed file that can be used safely.</returns>
        public IBeldazaFileName ProcessChanged(IBeldazaFileName fileName)
        {
            try
            {
                if (!OpenDynamicChangesFromSafeLocation)
                {
                    return fileName;
                }

                var safeTargetFilePath = GetTargetFileName(fileName);
                var safeTemporaryFileName = FileSystemContext.Default.CopyFileToTemporaryLocationInReadOnlyMode(
                    fileName.FilePath,
                    safeTargetFilePath);
                return ChangeFilePathInName(fileName, safeTemporaryFileName);
            }
            catch (Exception ex)
            {
                throw new BeldazaFileChangeEventProcessorException(ex.Message, ex.InnerException);
            }
        }

        public void CleanUpChanged(IBeldazaFileName fileName)
        {
            // Unlike CleanUpCreated, errors here are not wrapped and propagate as thrown.
            FileSystemContext.Default.DeleteFileInTemporaryLocation(fileName.FilePath);
        }

        #endregion

        /// <summary>
        /// === Helper 2 ===
        /// Changes the path of the file within the name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="safeTemporaryFileName">Name of the safe temporary file.</param>
        /// <returns>Result of the substitution.</returns>
        private static BeldazaFileName ChangeFilePathInName(IBeldazaFileName fileName, string safeTemporaryFileName)
        {
            // The new name takes the temporary path and copies everything else from the source
            // name.
            return BeldazaFileName.CreateDerivedFileName(safeTemporaryFileName, fileName);
        }
    }
}
