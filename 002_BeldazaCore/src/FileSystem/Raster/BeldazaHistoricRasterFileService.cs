/*
 * Configures the service for historic raster grids, which are enumerated by year/date structure
 * and named by the simple parser with its default unknown source.
 */
using Beldaza.Core.FileSystem.FileEnumeration;
using Beldaza.Core.FileSystem.Tracking;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Raster file service for historic (Simulated) grids
    /// </summary>
    public class BeldazaHistoricRasterFileService : BeldazaSingleDirectoryFileService
    {
        public BeldazaHistoricRasterFileService()
        {
            FileEnumerator = new BeldazaYearDateStructuredFileEnumerator();
            FileNameParser = new BeldazaSimpleRasterFileNameParser();
            ChangesTracker = new BeldazaDummyChangesTracker();
        }

        /// <summary>
        /// Nothing needs forwarding here, because the dummy tracker has no directory to update.
        /// </summary>
        protected override void OnDirectoryPathChanged(string directoryPath)
        {

        }
    }
}
