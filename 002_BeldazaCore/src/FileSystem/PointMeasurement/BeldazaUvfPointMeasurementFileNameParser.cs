/*
 * Handles UVF rain gauge files by giving the base class a UVF importer and a single search pattern
 * for the .uvf extension.
 */
using Itwh.ImportExport;
using Itwh.ImportExport.UVF;
using System.Collections.Generic;
using FenteLio;
using Beldaza.Core.Utils.Time;

namespace Beldaza.Core.FileSystem.PointMeasurement
{
    /// <summary>
    /// Parses UVF File Name with given criteria
    /// </summary>
    public class BeldazaUvfPointMeasurementFileNameParser : BeldazaMdAndUvfPointMeasurementFileNameParserBase
    {
		private const string FILE_SEARCH_PATTERN_UVF = "????*.uvf";
		/// <summary>
		/// A new importer is created for each file path read; nothing is cached between calls.
		/// </summary>
		protected override IRegenImporter GetImporter(string filePath)
		{
			return new ImportItwhRegenUvfCore(filePath);
		}

		public override IEnumerable<string> FileSearchPatterns
		{
			get
			{
				return new[]
						   {
							   FILE_SEARCH_PATTERN_UVF
                           };
			}
		}
    }
}
