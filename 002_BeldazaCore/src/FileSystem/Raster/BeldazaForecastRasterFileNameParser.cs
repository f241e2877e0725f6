using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.FileSystem.Raster
{
    public class BeldazaForecastRasterFileNameParser : BeldazaRasterFileNameParser
    {
        private const string FILE_SEARCH_PATTERN_TXT = "Newdatasetat_????????????.txt";
        private const string FILE_SEARCH_PATTERN_ASC = "Newdatasetat_????????????.asc";

        public override IEnumerable<string> FileSearchPatterns
        {
            get {
                // The base pattern is kept, so both naming styles are found.
                return base.FileSearchPatterns.Concat(new[]
                                                          {
                                                              FILE_SEARCH_PATTERN_TXT,
                                                              FILE_SEARCH_PATTERN_ASC
                                                          });
            }
        }

        /// <summary>
        /// Returns file name out of file path if file name is consistent with file name
        /// naming standard described in <see cref="IBeldazaFileNameParser.FileSearchPatterns"/>
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns><c>IBeldazaFileName</c> object or <c>null</c> if this file name is not RiMax grid file</returns>
        public override IBeldazaFileName GetFileName(string filePath)
        {
            // The base parse may throw for metadata-style names, which then propagates from here.
            var baseResult = base.GetFileName(filePath);
            // if failed to get name with base class
            // it's either bad file or it contains date from metadata
            // only a forecast result of the base class is taken as it is
            if (baseResult != null && baseResult.DynamicSource == DynamicDataSource.Forecast)
            {
                return baseResult;
            }

            // Metadata-named files are always labelled Historic, whatever this parser's
            // DynamicSource is.
            var timestamp = GetFileTimestampFromMetadataName(filePath);

            if (!timestamp.HasValue)
            {
                return null;
            }

            var fileValidityEnd = timestamp.Value;
            baseResult = new BeldazaFileName(filePath)
            {
                FileTimestamp = timestamp.Value,
                FileValidityEnd = fileValidityEnd,
                DynamicSource = DynamicDataSource.Historic
            };

            return baseResult;
        }

        public override DateTime? GetFileValidityBegin(string filePath)
        {
            try
            {
                var result = base.GetFileValidityBegin(filePath);
                if (result.HasValue)
                {
                    return result;
                }
            }
            catch
            {
               // If the base parse throws, the metadata parse runs, and an exception from it
               // propagates out of this catch.
               return GetFileTimestampFromMetadataName(filePath);
            }
            // If result is bad, it could contain timestamp as metadata 
            try
            {
                return GetFileTimestampFromMetadataName(filePath);
            }
            catch
            {
                return null;
            }
        }

        private DateTime? GetFileTimestampFromMetadataName(string filePath)
        {
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);

                if (fileName == null)
                {
                    throw new Exception("Empty file name");
                }

                string[] dateParts = fileName.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);

                // Historic file should have at least 2 dateParts, second of which should contain
                // date/time in format YYYYMMDDHHmm
                if (dateParts.Length < 2 || dateParts[1].Length != 12)
                {
                    throw new Exception("File name doesn't contain date/time");
                }

                string dateString = dateParts[1];

                int year,
                    month,
                    day,
                    hour,
                    minute;

                if (!int.TryParse(dateString.Substring(0, 4), out year)
                    || !int.TryParse(dateString.Substring(4, 2), out month)
                    || !int.TryParse(dateString.Substring(6, 2), out day)
                    || !int.TryParse(dateString.Substring(8, 2), out hour)
                    || !int.TryParse(dateString.Substring(10, 2), out minute)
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
                    System.Diagnostics.Trace.WriteLine(
                        string.Format(Properties.Resources.FAILED_TO_PARSE_DATE_OUT_FILE_TEMPLATE, filePath));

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
