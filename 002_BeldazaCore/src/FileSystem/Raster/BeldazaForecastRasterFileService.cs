/*
 * Configures the forecast raster service with the simple YYYY_MM_DD_hh_mm parser marked as
 * forecast and a tracker that watches one directory rather than its subtree.
 */
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;
using Beldaza.Core.FileSystem.FileEnumeration;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Provides raster file service
    /// </summary>
    public class BeldazaForecastRasterFileService : BeldazaForecastFileService
    {
        public BeldazaForecastRasterFileService()
        {
            FileNameParser = new BeldazaSimpleRasterFileNameParser {DynamicSource = DynamicDataSource.Forecast};

            // The tracker shares the service's parser, so files it reports carry the forecast
            // source; directory path changes below update where it watches.
            ChangesTracker = new BeldazaSingleDirectoryFileChangesTracker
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
