/*
 * Appends each new raster after the latest one in the catalog. The path is checked and the start
 * time is derived from the file name. The latest existing item is then closed just before that
 * start, and the new raster is appended for the default span. File names without a start time are
 * skipped; IO errors are traced and rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;

using Beldaza.Core.FileSystem;
using Beldaza.Core.Properties;

using MelvoMex.FileSystem;

namespace Beldaza.Core.Rain.Uploading
{
    internal class BeldazaLatestDynamicRasterUpdater : BeldazaDynamicRasterUpdater
    {
        public BeldazaLatestDynamicRasterUpdater()
        {
            LatestRasterAppender = new EsriGisRasterAppender();
        }

        private EsriGisRasterAppender LatestRasterAppender { get; set; }

        public override void Upload(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(Resources.NULL_OR_EMPTY_PATH, "filePath");
            }
            if (!FileSystemContext.Default.FileExists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            try
            {
                var timeStamp = DeriveTimestampFromFile(filePath);

                // Closing the previous latest item must happen before the append; afterwards the
                // new row would be the latest and would have its own ToTime changed. Example: an
                // upload for 10:00 sets the latest item's ToTime to 10:00 minus
                // RASTERS_MINIMAL_DISTANCE. If the append then throws, ProcessRasterFileCreation
                // aborts the edit and this change is discarded as well.
                UpdateToTimeForLatestRaster(timeStamp.Subtract(BeldazaAnimationRasterDataBatchUploader.RASTERS_MINIMAL_DISTANCE));
                LatestRasterAppender.TargetCatalogElement = TargetCatalogElement;
                var toTime = timeStamp.Add(DefaultRasterTimeSpanProvider.DefaultRasterTimeSpan);
                LatestRasterAppender.Upload(filePath, timeStamp, toTime);
            }
            catch (NotBeldazaFileNameException)
            {
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }
        }
    }
}
