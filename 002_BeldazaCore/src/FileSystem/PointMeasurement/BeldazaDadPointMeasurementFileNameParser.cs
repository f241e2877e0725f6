/*
 * Reads the validity period of daily .dad point-measurement files from their names. The date is
 * the second underscore-separated token, taken as yyyyMMdd, and the file covers that whole day
 * from midnight to 23:59:59. GetBeginAndEnd and GetFileValidityEnd both derive the end from
 * GetFileValidityBegin, so its exceptions for malformed names pass through them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    public class BeldazaDadPointMeasurementFileNameParser : BeldazaPointMeasurementFileNameParser
    {

        private const string FILE_SEARCH_PATTERN_DAD = "???_????????.dad";

        protected override void GetBeginAndEnd(string filePath, out DateTime? validityBegin, out DateTime? validityEnd)
        {
            validityEnd = null;

            validityBegin = GetFileValidityBegin(filePath);
            if (!validityBegin.HasValue)
            {
                return;
            }

            validityEnd = validityBegin.Value.Add(new TimeSpan(23, 59, 59));
        }

        #region IBeldazaFileNameParser implementation

        public override DateTime? GetFileValidityBegin(string filePath)
        {
            var withoutExtension = Path.GetFileNameWithoutExtension(filePath);
            // Path.GetFileNameWithoutExtension returns null only for a null path.
            if(withoutExtension==null)
            {
                throw new Exception("Empty file name");
            }

            // Empty entries are dropped, so doubled underscores don't shift the date token; tokens
            // after the second are ignored.
            var fileNameParts = withoutExtension.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
            if(fileNameParts.Length < 2)
            {
                throw new Exception("File name doesn't contain date/time part");
            }

            var datetimePart = fileNameParts[1];
            if(datetimePart.Length!=8)
            {
                throw new Exception("Date/time part is of unexpected length (8 is expected)");
            }

            int year, month, day;
            // Non-numeric characters give null, while numbers that form no valid day, such as
            // month 13, make the DateTime constructor throw ArgumentOutOfRangeException.
            if (!int.TryParse(datetimePart.Substring(0, 4), out year) || !int.TryParse(datetimePart.Substring(4, 2), out month) ||
                   !int.TryParse(datetimePart.Substring(6, 2), out day))
            {
                return null;
            }

            return new DateTime(year, month, day, 0, 0, 0);
        }

        public override DateTime? GetFileValidityEnd(string filePath)
        {

            var validityBegin = GetFileValidityBegin(filePath);
            if (!validityBegin.HasValue)
            {
                return null;
            }

            return validityBegin.Value.Add(new TimeSpan(23, 59, 59));
        }

        #endregion

        public override IEnumerable<string> FileSearchPatterns
        {
            get
            {
                return new[]{FILE_SEARCH_PATTERN_DAD};
            }
        }
    }
}
