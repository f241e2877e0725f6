using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FenteLio;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.FileEnumeration
{
    /// <summary>
    /// This class handles the file enumeration when all hourly files are in one directory, but are grouped into 
    /// subdirectories by yearly periods.
    /// </summary>
    public class BeldazaYearStructuredFileEnumerator : BeldazaSingleDirectoryFileEnumerator
    {
        /// <summary>
        /// Get all files properly enumerated within the directory, according to the 
        /// file naming policy.
        /// </summary>
        /// <returns>List of file system attributes.</returns>
        protected override IEnumerable<IBeldazaFileName> DoGetFiles()
        {
            // Each year from the upload start year to the upload end year maps to one subfolder
            // named by the year digits, so a period from 2019 to 2021 visits three folders.
            foreach (var periodYear in GetPeriodYears())
            {
                string periodDirectory = System.IO.Path.Combine(
                    DirectoryPath,
                    periodYear.ToString(CultureInfo.InvariantCulture));
                // A year with no folder is skipped silently rather than failing the enumeration,
                // since gaps in the archive are expected.
                if (!FileSystemContext.Default.DirectoryExists(periodDirectory))
                {
                    continue;
                }

                foreach (var file in GetAllFilesWithinPeriodFromDirectory(periodDirectory))
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// Get the years in the computational period from which upload files need to be taken.
        /// </summary>
        /// <returns>List of years.</returns>
        private IEnumerable<int> GetPeriodYears()
        {
            // If UploadEnd is earlier than UploadStart the loop runs zero times and no files are
            // listed.
            for (var year = UploadStart.Year; year <= UploadEnd.Year; year++)
            {
                yield return year;
            }
        }
    }
}
