/*
 * Turns a point-measurement file path into a file name record by asking the subclass for the
 * file's validity begin and end. A path yields a record only when both ends are known. The dynamic
 * source set on the parser is copied into each record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FenteLio;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    /// <summary>
    /// Inherits <see cref="IBeldazaFileNameParser"/> for point measurements
    /// </summary>
    public abstract class BeldazaPointMeasurementFileNameParser : IBeldazaFileNameParser
    {
        /// <summary>
        /// Defaults are an unknown source, an unspecified time zone (so subclasses skip UTC
        /// conversion) and the current region.
        /// </summary>
        protected BeldazaPointMeasurementFileNameParser()
        {
            DynamicSource = DynamicDataSource.Unknown;
            TimeZone = RaingaugeDataTimeZone.Unspecified;
            RegionInfo = RegionInfo.CurrentRegion;
        }

        public DynamicDataSource DynamicSource
        {
            get; set;
        }

        public RaingaugeDataTimeZone TimeZone
        {
            get; set;
        }

        public RegionInfo RegionInfo
        {
            get; set;
        }

        public IBeldazaFileName GetFileName(string filePath)
        {
            DateTime? validityBegin = null;
            DateTime? validityEnd = null;

            GetBeginAndEnd(filePath, out validityBegin, out validityEnd);

            // If either end is missing, the file is not treated as a point-measurement file and
            // null is returned.
            if (!validityBegin.HasValue || !validityEnd.HasValue)
            {
                return null;
            }

            return new BeldazaFileName(filePath)
                       {
                           FileTimestamp = validityBegin.Value,
                           FileValidityEnd = validityEnd.Value,
						   DynamicSource = DynamicSource
                       };
        }

        protected abstract void GetBeginAndEnd(string filePath, out DateTime? validityBegin, out DateTime? validityEnd);

        /// <summary>
        /// Each of these accessors runs GetBeginAndEnd again on its own, so asking for both begin
        /// and end reads the file twice.
        /// </summary>
        public virtual DateTime? GetFileValidityBegin(string filePath)
        {
            DateTime? validityBegin = null;
            DateTime? validityEnd = null;

            GetBeginAndEnd(filePath, out validityBegin, out validityEnd);

            return validityBegin;
        }

        public virtual DateTime? GetFileValidityEnd(string filePath)
        {
            DateTime? validityBegin = null;
            DateTime? validityEnd = null;

            GetBeginAndEnd(filePath, out validityBegin, out validityEnd);

            return validityEnd;
        }


        public abstract IEnumerable<string> FileSearchPatterns { get; }
    }
}
