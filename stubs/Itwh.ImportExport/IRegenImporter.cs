// Stand-in for the outside library Itwh.ImportExport (not to be had here): the importer interface
// that 002_BeldazaCore's MD and UVF file name parsers and rain-gauge readers call.
using System;
using System.Collections.Generic;
using Itwh.Basestructures;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport
{
    /// <summary>
    /// Reads one rain series (Regenreihe) of one rain gauge (Regenschreiber) from a file.
    /// </summary>
    public interface IRegenImporter
    {
        /// <summary>
        /// Reads the file's header only. False when the file is missing or not of this format.
        /// A given reihe gets Dateibeginn and Dateiende.
        /// </summary>
        bool CanImportFile(RegenreiheAdapter reihe, out string station, out DateTime begin, out DateTime end);

        /// <summary>
        /// Reads header and values into reihe and schreiber; spaltenbelegung names each column of a
        /// value line with its first character position (1-based). Throws ItwhImportExportCoreException
        /// on a file that isn't of this format.
        /// </summary>
        void ReadFile(RegenreiheAdapter reihe, RegenschreiberAdapter schreiber,
                      out List<ItwhKeyValuePair<string, long>> spaltenbelegung);
    }
}
