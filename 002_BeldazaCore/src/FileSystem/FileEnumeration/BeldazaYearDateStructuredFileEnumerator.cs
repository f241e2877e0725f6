using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FenteLio;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.FileEnumeration
{
    /// <summary>
    /// This class handles the file enumeration when all hourly files are separated by yearly, and then 
    /// daily grouping of files.
    /// </summary>
    public class BeldazaYearDateStructuredFileEnumerator : BeldazaSingleDirectoryFileEnumerator
    {
        /// <summary>
        /// Get all files properly enumerated within the directory, according to the 
        /// file naming policy.
        /// </summary>
        /// <returns>List of file system attributes.</returns>
        protected override IEnumerable<IBeldazaFileName> DoGetFiles()
        {
            // Folders are walked year first, then day by day within the year, so files come out in
            // calendar folder order.
            foreach (var periodDate in GetPeriodYears())
            {
                var periodYearDirectory = System.IO.Path.Combine(
                    DirectoryPath,
                    periodDate.ToString(CultureInfo.InvariantCulture));
                if (!FileSystemContext.Default.DirectoryExists(periodYearDirectory))
                {
                    continue;
                }

                foreach (var periodDirectoryName in GetPeriodDirectoryNamesForYear(periodDate))
                {
                    var periodDirectoryPath = System.IO.Path.Combine(periodYearDirectory, periodDirectoryName); 
                    
                    // A missing day folder is skipped, so days without data do not stop the
                    // listing.
                    if (!FileSystemContext.Default.DirectoryExists(periodDirectoryPath))
                    {
                        continue;
                    }

                    foreach (var file in GetAllFilesWithinPeriodFromDirectory(periodDirectoryPath))
                    {
                        yield return file;
                    }
                }
            }
        }

        /// <summary>
        /// Get the years in the computational period from which upload files need to be taken.
        /// </summary>
        /// <returns>List of years.</returns>
        private IEnumerable<int> GetPeriodYears()
        {
            for (var year = UploadStart.Year; year <= UploadEnd.Year; year++)
            {
                yield return year;
            }
        }

        private IEnumerable<string> GetPeriodDirectoryNamesForYear(int year)
        {
            // Only the first and last years are clipped to the upload dates; every year in between
            // covers January 1 to December 31.
            var ueriodStart = UploadStart.Year != year ? new DateTime(year, 1, 1) : UploadStart.Date;
            var ueriodEnd = UploadEnd.Year != year ? new DateTime(year, 12, 31) : UploadEnd.Date;

            // A period from 30 December 2020 to 2 January 2021 yields 2020_12_30 and 2020_12_31
            // for 2020, then 2021_01_01 and 2021_01_02 for 2021.
            for (var date = ueriodStart; date <= ueriodEnd; date = date.AddDays(1))
            {
                // Day folder names take the form yyyy_MM_dd; using the same date argument for all
                // three parts keeps year, month and day from one value.
                yield return string.Format("{0:yyyy}_{0:MM}_{0:dd}", date);
            }
        }
    }
}
