/*
 * Configures the real-time raster service. Files are enumerated by year/date structure, named by
 * the simple parser marked as real-time, and watched across the whole subtree of the directory.
 */
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;
using Beldaza.Core.FileSystem.FileEnumeration;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Provides raster file service
    /// </summary>
    public class BeldazaRealtimeRasterFileService : BeldazaSingleDirectoryFileService
    {
        public BeldazaRealtimeRasterFileService()
        {
            FileEnumerator = new BeldazaYearDateStructuredFileEnumerator();

            FileNameParser = new BeldazaSimpleRasterFileNameParser {DynamicSource = DynamicDataSource.RealTime};

            // Sharing the parser lets the tracker stamp reported files as real-time; its directory
            // is set through OnDirectoryPathChanged below.
            ChangesTracker = new BeldazaSingleDirectorySubtreeFileChangesTracker
                                 {
                                     FileNameParser = FileNameParser,
                                     FileChangeEventProcessor = new BeldazaRasterFileChangeEventProcessor()
                                 };
        }

        protected override void OnDirectoryPathChanged(string directoryPath)
        {
            ((IBeldazaSingleDirectoryFileChangesTracker)ChangesTracker).DirectoryPath = directoryPath;
        }
    }
}
