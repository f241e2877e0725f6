/*
 * Tracks new files in one directory by building a simple creation tracker for the current
 * directory path, delayed by the inherited wait period.
 */
using FenteLio.MelvoMex;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// Files tracker working with one directory
    /// </summary>
    public class BeldazaSingleDirectoryFileChangesTracker : BeldazaDirectoryFileChangesTracker
    {
        protected override IFileCreationTracker CreateChangesTracker()
        {
            return new SimpleDirectoryFileCreationTracker(DirectoryPath)
                       {
                           DelayInMilliseconds = WaitPeriodInMilliseconds
                       };
        }
    }
}
