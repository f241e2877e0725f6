/*
 * Uploads one dynamic raster file, replacing a catalog item that has the same start time or
 * inserting a new one. The path must be non-empty and the file must exist. The start time comes
 * from the file name and the end time is that start plus the default span;
 * EsriArcGisRasterReplacerOrInserter may change the end before inserting.
 */
using System;
using System.Diagnostics;
using System.IO;

using Beldaza.Core.FileSystem;
using Beldaza.Core.Properties;

using MelvoMex.FileSystem;

namespace Beldaza.Core.Rain.Uploading
{
    internal class BeldazaDynamicRasterReplacerOrAppender : BeldazaDynamicRasterUpdater
    {
        public BeldazaDynamicRasterReplacerOrAppender()
        {
            RasterReplacerOrInserter = new EsriArcGisRasterReplacerOrInserter();
        }

        private EsriArcGisRasterReplacerOrInserter RasterReplacerOrInserter { get; set; }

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
                RasterReplacerOrInserter.TargetCatalogElement = TargetCatalogElement;
                // For example, a file named for 10:00 with a default span S is offered as 10:00 to
                // 10:00 + S. DefaultRasterTimeSpanProvider must be set before Upload is called.
                var toTime = timeStamp.Add(DefaultRasterTimeSpanProvider.DefaultRasterTimeSpan);
                RasterReplacerOrInserter.Upload(filePath, timeStamp, toTime);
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
