/*
 * Base raster parser that reads a timestamp from file names shaped YYYY_MM_DD_hh_mm. The protected
 * timestamp method does the parsing. GetFileName wraps its result into a record whose begin and
 * end are equal, and the validity accessors return it directly. Unparseable numbers or calendar
 * values give null, while structurally wrong names throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenteLio;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Details raster file YYYY_MM_DD_hh_mm.ext
    /// </summary>
    public abstract class BeldazaRasterFileNameParser : IBeldazaFileNameParser
    {
        /// <summary>
        /// Matches names that start with the five date parts; anything may follow the minute, such
        /// as a suffix or extension.
        /// </summary>
        private const string FILE_SEARCH_PATTERN = "????_??_??_??_??*.*";

        /// <summary>
        /// The source stays unknown unless the owning service sets it, and every record this parser
        /// builds carries that value.
        /// </summary>
        protected BeldazaRasterFileNameParser()
        {
            DynamicSource = DynamicDataSource.Unknown;
        }

        public DynamicDataSource DynamicSource
        {
            get; set;
        }

        public virtual IEnumerable<string> FileSearchPatterns
        {
            get { return new[] {FILE_SEARCH_PATTERN}; }
        }

        /// <summary>
        /// Returns file name out of file path if file name is consistent with file name
        /// naming standard described in <see cref="IBeldazaFileNameParser.FileSearchPatterns"/>
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns><c>IBeldazaFileName</c> object or <c>null</c> if this file name is not RiMax grid file</returns>
        public virtual IBeldazaFileName GetFileName(string filePath)
        {
            var timestamp = GetFileTimestampFromNameImpl(filePath);
            
            if (!timestamp.HasValue)
            {
                return null;
            }

            // Raster files cover one instant, so the validity end is set to the timestamp itself.
            var fileValidityEnd = timestamp.Value;
            return new BeldazaFileName(filePath)
                       {
                           FileTimestamp = timestamp.Value,
                           FileValidityEnd = fileValidityEnd,
                           DynamicSource = DynamicSource
                       };
        }

        protected virtual DateTime? GetFileTimestampFromNameImpl(string filePath)
        {
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);

                if (fileName == null)
                {
                    throw new Exception("Empty file name");
                }

                // Empty parts are dropped, so doubled underscores do not shift positions; parts
                // after the fifth are ignored.
                string[] dateParts = fileName.Split(new[] {"_"}, StringSplitOptions.RemoveEmptyEntries);

                // Rimax file should have 5 dateParts
                if (dateParts.Length < 5)
                {
                    // This throw and the empty-name one are caught by the outer handler and
                    // rethrown wrapped with the path, so a name with too few parts throws instead
                    // of giving null.
                    throw new Exception("File name doesn't contain date/time");
                }

                int year,
                    month,
                    day,
                    hour,
                    minute;

                // Example: parts 06 and 30 for hour and minute give 06:30 on the named day, while
                // a part such as 3a fails TryParse and null is returned.
                if (!int.TryParse(dateParts[0], out year)
                    || !int.TryParse(dateParts[1], out month)
                    || !int.TryParse(dateParts[2], out day)
                    || !int.TryParse(dateParts[3], out hour)
                    || !int.TryParse(dateParts[4], out minute)
                    )
                {
                    return null;
                }

                try
                {
                    return new DateTime(year, month, day, hour, minute, 0);
                }
                catch (Exception exception)
                {
                    // Out-of-range values such as month 13 make the DateTime constructor throw;
                    // the failure is traced and null is returned.
                    System.Diagnostics.Trace.WriteLine(string.Format(Properties.Resources.FAILED_TO_PARSE_DATE_OUT_FILE_TEMPLATE,
                                                                     filePath));

                    System.Diagnostics.Trace.WriteLine(exception.ToString());
                    return null;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format(Properties.Resources.FAILED_TO_PARSE_DATE_OUT_FILE_TEMPLATE,
                                                  filePath), exception);
            }
        }

        public virtual DateTime? GetFileValidityBegin(string filePath)
        {
            return GetFileTimestampFromNameImpl(filePath);
        }

        /// <summary>
        /// This method is not virtual and delegates to GetFileValidityBegin, so a subclass that
        /// overrides the begin changes the end too.
        /// </summary>
        public DateTime? GetFileValidityEnd(string filePath)
        {
            return GetFileValidityBegin(filePath);
        }
    }
}
