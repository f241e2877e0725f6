/*
 * Handles MD rain gauge files by supplying their two search patterns and an MD importer, which the
 * base class uses to read each file's validity range.
 */
using Itwh.ImportExport;
using Itwh.ImportExport.MD;
using System.Collections.Generic;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    /// <summary>
    /// Parses MD File Name with given criteria
    /// </summary>
    public class BeldazaMdPointMeasurementFileNameParser : BeldazaMdAndUvfPointMeasurementFileNameParserBase
    {
        /// <summary>
        /// Both patterns share the same base-name shape and differ only in the .dat or .reg
        /// extension, so both kinds are enumerated.
        /// </summary>
        private const string FILE_SEARCH_PATTERN_MD_DAT = "n????n??.dat";
        private const string FILE_SEARCH_PATTERN_MD_REG = "n????n??.reg";

        protected override IRegenImporter GetImporter(string filePath)
        {
            return new ImportItwhRegenMdCore(filePath);
        }

        public override IEnumerable<string> FileSearchPatterns
        {
            get
            {
                return new[]
				    {
					    FILE_SEARCH_PATTERN_MD_DAT,
					    FILE_SEARCH_PATTERN_MD_REG
                    };
            }
        }
    }
}
