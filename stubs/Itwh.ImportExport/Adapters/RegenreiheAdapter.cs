// Stand-in for the outside library Itwh.ImportExport (not to be had here): one rain series as the
// importers fill it and the exporters write it.
using System;
using System.Collections.Generic;
using Itwh.Basestructures;

namespace Itwh.ImportExport.Adapters
{
    public class RegenreiheAdapter
    {
        /// <summary>
        /// Interval width in minutes.
        /// </summary>
        public int Intervallbreite { get; set; }

        public string Kommentar { get; set; }

        /// <summary>
        /// Rain amount (mm) per time; the time ends the interval that the amount fell in. Null: no value.
        /// </summary>
        public List<ItwhKeyValuePair<DateTime, double?>> Niederschlag { get; set; }

        /// <summary>
        /// Begin and end of the period the file covers (from its header).
        /// </summary>
        public DateTime Dateibeginn { get; set; }

        public DateTime Dateiende { get; set; }

        /// <summary>
        /// Time of the first entry of Niederschlag that has a value.
        /// </summary>
        public DateTime Regenbeginn { get; set; }
    }
}
