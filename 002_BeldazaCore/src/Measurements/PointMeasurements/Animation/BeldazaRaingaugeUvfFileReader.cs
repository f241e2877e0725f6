/*
 * Reads UVF raingauge files through the UVF importer, which is told whether values are sums, and
 * takes the station name from the file name.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
	class BeldazaRaingaugeUvfFileReader : BeldazaRaingaugeMdAndUvfReaderBase
	{
	    public bool InterpretValuesAsSum { get; set; }

	    protected override Itwh.ImportExport.IRegenImporter GetRegenImporter(string filePath)
		{
	        return new Itwh.ImportExport.UVF.ImportItwhRegenUvfCore(filePath, InterpretValuesAsSum);
		}

        protected override string GetStationName(string filePath)
        {
            try
            {
                // Takes the first four characters: "1234_a.uvf" gives "1234". Names shorter than
                // four characters yield null.
                return new System.IO.FileInfo(filePath).Name.Substring(0, 4);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }
	}
}
