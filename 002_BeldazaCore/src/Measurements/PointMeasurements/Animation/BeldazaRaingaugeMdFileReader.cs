/*
 * Reads MD raingauge files through the MD importer and takes the station name from the file name.
 */
using System;
using Itwh.ImportExport.MD;
using FenteLio;
using System.Diagnostics.Contracts;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	class BeldazaRaingaugeMdFileReader : BeldazaRaingaugeMdAndUvfReaderBase
	{
		protected override Itwh.ImportExport.IRegenImporter GetRegenImporter(string filePath)
		{
			return new ImportItwhRegenMdCore(filePath);
		}

	    protected override string GetStationName(string filePath)
	    {
	        try
	        {
	            // Skips the first character and takes the next four: "X1234abc.md" gives "1234".
	            // Names shorter than five characters yield null.
	            return new System.IO.FileInfo(filePath).Name.Substring(1, 4);
	        }
	        catch (ArgumentOutOfRangeException)
	        {
	            return null;
	        }
	    }
	}
}
