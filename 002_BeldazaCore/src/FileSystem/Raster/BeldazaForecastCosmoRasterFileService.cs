/*
 * Sets up the Cosmo forecast raster service. Files are enumerated by year/date structure and named
 * by the Cosmo parser marked as forecast. They are watched by a subtree tracker that uses the same
 * parser and the raster change processor.
 */
using Beldaza.Core.FileSystem.FileEnumeration;
using Beldaza.Core.FileSystem.Tracking;
using FenteLio;

namespace Beldaza.Core.FileSystem.Raster
{
    class BeldazaForecastCosmoRasterFileService: BeldazaSingleDirectoryFileService
    {
        public BeldazaForecastCosmoRasterFileService()
        {
            FileEnumerator = new BeldazaYearDateStructuredFileEnumerator();
            FileNameParser = new BeldazaCosmoRasterFileNameParser
                                 {
                                     DynamicSource = DynamicDataSource.Forecast
                                 };

            ChangesTracker = new BeldazaSingleDirectorySubtreeFileChangesTracker
                                 {
                                     FileNameParser = FileNameParser,
                                     FileChangeEventProcessor = new BeldazaRasterFileChangeEventProcessor()
                                 };
        }

        /// <summary>
        /// Each new directory path is handed to the tracker so it watches the current root.
        /// </summary>
        protected override void OnDirectoryPathChanged(string directoryPath)
        {
            ((IBeldazaSingleDirectoryFileChangesTracker)ChangesTracker).DirectoryPath = directoryPath;
        }
    }
}
