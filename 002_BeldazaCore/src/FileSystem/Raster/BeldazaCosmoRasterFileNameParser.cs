/*
 * Reads the forecast valid time of a Cosmo raster file from its name. The first five
 * underscore-separated parts give the run's year, month, day, hour and minute. The last part,
 * marked fc, gives a lead time in hours that is added to that run time. The resulting time becomes
 * both the timestamp and the validity end of the record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Beldaza.Core.FileSystem.Raster
{
    /// <summary>
    /// Details raster file (Cosmo) JJJJ_MM_DD_hh_mm_TTTT_XXXX_fcYY.ext
    /// </summary>
    class BeldazaCosmoRasterFileNameParser : BeldazaRasterFileNameParser
    {
        private const string FILE_SEARCH_PATTERN = "????_??_??_??_??_???_????_fc??.*";
        private const string HOUR_MARKER = "fc";

        public override IEnumerable<string> FileSearchPatterns
        {
            get { return new[] {FILE_SEARCH_PATTERN}; }
        }

        /// <summary>
        /// Begin and end are the same instant, so each file covers a single point in time; an
        /// unparseable name yields null rather than a record.
        /// </summary>
        public override FenteLio.IBeldazaFileName GetFileName(string filePath)
        {
            var timestamp = GetFileTimestampFromNameImpl(filePath);

            if (!timestamp.HasValue)
            {
                return null;
            }

            var fileValidityEnd = timestamp.Value;
            return new BeldazaFileName(filePath)
                       {
                           FileTimestamp = timestamp.Value,
                           FileValidityEnd = fileValidityEnd,
                           DynamicSource = DynamicSource
                       };
        }

        protected override DateTime? GetFileTimestampFromNameImpl(string filePath)
        {
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);

                if (fileName == null)
                {
                    throw new Exception("Empty file name");
                }

                // Empty parts are dropped, so doubled underscores do not shift the positions read
                // below.
                string[] dateParts = fileName.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);

                // Cosmo file name should have at least 5 dateParts
                if (dateParts.Length < 5)
                {
                    // This throw and the empty-name one reach the outer catch and leave the method
                    // as a wrapped exception, while unparseable numbers only return null.
                    throw new Exception("File name doesn't contain date/time");
                }

                int year,
                    month,
                    day,
                    hour,
                    minute;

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
                    var dateTime = new DateTime(year, month, day, hour, minute, 0);

                    // Now process last string part, which should be predictor time
                    string predictorTimeString = dateParts.Last();

                    // The last part must contain the marker. With exactly five parts the last one
                    // is the minute, which has no marker, so null is returned. Every occurrence of
                    // fc is removed before parsing.
                    if (predictorTimeString.Contains(HOUR_MARKER))
                    {
                        predictorTimeString = predictorTimeString.Replace(HOUR_MARKER, string.Empty);
                    }
                    else
                    {
                        return null;
                    }
                    if (!int.TryParse(predictorTimeString, out hour))
                    {
                        return null;
                    }
                    // Example: hour and minute parts 06 and 00 with a last part of fc12 give 06:00
                    // plus 12 hours, which is 18:00 the same day; fc30 would give 12:00 on the
                    // following day.
                    return dateTime + new TimeSpan(hour, 0, 0);
                }
                catch (Exception exception)
                {
                    // Invalid calendar values and a sum beyond DateTime's range are only traced
                    // here and give null.
                    System.Diagnostics.Trace.WriteLine(string.Format(Properties.Resources.FAILED_TO_PARSE_DATE_OUT_FILE_TEMPLATE,
                                                                     filePath));

                    System.Diagnostics.Trace.WriteLine(exception.ToString());
                    return null;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format(Properties.Resources.FAILED_TO_PARSE_DATE_OUT_FILE_TEMPLATE,
                                                                     filePath),
                                    exception);
            }
        }
    }
}
