using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// A file system whatcher wrapper that monitors the 
    /// whole directory.
    /// </summary>
    public class BeldazaSingleDirectorySubtreeFileChangesTracker : BeldazaDirectoryFileChangesTracker
    {
        #region Overrides of BeldazaDirectoryFileChangesTracker

        /// <summary>
        /// === Helper 4 ===
        /// Creates the changes tracker to be used in this wrapper.
        /// </summary>
        /// <returns>
        /// An instance of the aggregated tracker.
        /// </returns>
        protected override FenteLio.MelvoMex.IFileCreationTracker CreateChangesTracker()
        {
            // The subtree tracker watches DirectoryPath and all its subfolders;
            // WaitPeriodInMilliseconds becomes its delay before reporting an event.
            return new SimpleDirectorySubtreeFileCreationTracker(DirectoryPath) { DelayInMilliseconds = WaitPeriodInMilliseconds };
        }

        #endregion
    }
}
