/*
 * Base class for the updaters that ProcessRasterFileCreation calls. Each updater is given a target
 * catalog element and a default span provider, parses a file's start time from its name with
 * BeldazaSimpleRasterFileNameParser, and can shorten the latest catalog item through
 * RasterCatalogItemToTimeUpdater. Subclasses implement Upload.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Beldaza.Core.FileSystem;
using Beldaza.Core.FileSystem.Raster;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Rain.Uploading
{
    public abstract class BeldazaDynamicRasterUpdater : IBeldazaDynamicRasterUpdater
    {
        public IRasterCatalogElement TargetCatalogElement { get; set; }

        public DateTime NewestDateAcceptable { get; set; }

        private BeldazaSimpleRasterFileNameParser FileNameParser { get; set; }
        private RasterCatalogItemToTimeUpdater ToTimeUpdater { get; set; }

        public IDefaultRasterTimeSpanProvider DefaultRasterTimeSpanProvider { get; set; }

        protected BeldazaDynamicRasterUpdater()
        {
            // The parser and the ToTime updater are created once, in the constructor, and reused
            // for every upload.
            FileNameParser = new BeldazaSimpleRasterFileNameParser();
            ToTimeUpdater = new RasterCatalogItemToTimeUpdater();
        }

        /// <summary>
        /// Throws NotBeldazaFileNameException when the file name gives no validity start. Upload
        /// callers treat that as "skip this file".
        /// </summary>
        protected DateTime DeriveTimestampFromFile(string filePath)
        {
            var validityBegin = FileNameParser.GetFileValidityBegin(filePath);
            if (validityBegin != null)
            {
                return validityBegin.Value;
            }

            throw new NotBeldazaFileNameException(filePath);
        }

        protected void UpdateToTimeForLatestRaster(DateTime newToTime)
        {
            // The target is copied before each call because TargetCatalogElement can be reassigned
            // between uploads, as ProcessRasterFileCreation does each time.
            ToTimeUpdater.TargetCatalogElement = TargetCatalogElement;
            ToTimeUpdater.UpdateToTimeForLatestRaster(newToTime);
        }

        #region IBeldazaDynamicRasterUpdater Members

        public abstract void Upload(string filePath);

        #endregion
    }
}
