// Stand-in for the outside library Itwh.ImportExport (not to be had here): reads a rain series from
// an MD file, a rain-gauge (Regenschreiber) series with one value per fixed interval.
//
// MD layout (as ExportRegenMdCore.cs writes it; plain text, invariant numbers, times dd.MM.yyyy HH:mm):
//   header lines "Key: value": Station, Name, Kommentar, X, Y, Z, Reihenkommentar, Intervallbreite
//   (minutes), Beginn, Ende; Station, Intervallbreite, Beginn and Ende are required, the others may
//   be missing or empty;
//   then rows "dd.MM.yyyy HH:mm <amount in mm>", one per interval; -777 is a missing value.
using System;
using System.Collections.Generic;
using System.Globalization;
using Itwh.Basestructures;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport.MD
{
    public class ImportItwhRegenMdCore : IRegenImporter
    {
        private readonly string m_path;

        public ImportItwhRegenMdCore(string path)
        {
            m_path = path;
        }

        public bool CanImportFile(RegenreiheAdapter reihe, out string station, out DateTime begin, out DateTime end)
        {
            station = null;
            begin = end = DateTime.MinValue;
            try
            {
                var header = ReadHeader(RegenFile.ReadLines(m_path));
                station = header[MdImportExportHelper.STATION];
                begin = RegenFile.ParseTime(header[MdImportExportHelper.BEGINN], MdImportExportHelper.TIME_FORMAT);
                end = RegenFile.ParseTime(header[MdImportExportHelper.ENDE], MdImportExportHelper.TIME_FORMAT);
            }
            catch (ItwhImportExportCoreException)
            {
                return false;
            }
            if (reihe != null)
            {
                reihe.Dateibeginn = begin;
                reihe.Dateiende = end;
            }
            return true;
        }

        public void ReadFile(RegenreiheAdapter reihe, RegenschreiberAdapter schreiber,
                             out List<ItwhKeyValuePair<string, long>> spaltenbelegung)
        {
            var lines = RegenFile.ReadLines(m_path);
            var header = ReadHeader(lines);
            string text;
            schreiber.Station = header[MdImportExportHelper.STATION];
            schreiber.Name = header.TryGetValue(MdImportExportHelper.NAME, out text) ? text : string.Empty;
            schreiber.Kommentar = header.TryGetValue(MdImportExportHelper.KOMMENTAR, out text) ? text : string.Empty;
            schreiber.XKoordinate = header.TryGetValue(MdImportExportHelper.X, out text) ? RegenFile.ParseValue(text) ?? 0 : 0;
            schreiber.YKoordinate = header.TryGetValue(MdImportExportHelper.Y, out text) ? RegenFile.ParseValue(text) ?? 0 : 0;
            schreiber.ZKoordinate = header.TryGetValue(MdImportExportHelper.Z, out text) ? RegenFile.ParseValue(text) ?? 0 : 0;
            reihe.Kommentar = header.TryGetValue(MdImportExportHelper.REIHENKOMMENTAR, out text) ? text : string.Empty;
            int width;
            if (!int.TryParse(header[MdImportExportHelper.INTERVALLBREITE], NumberStyles.Integer, RegenFile.Invariant, out width) || width <= 0)
            {
                throw new ItwhImportExportCoreException(string.Format("{0}: the interval width '{1}' is no positive number of minutes.",
                                                                      m_path, header[MdImportExportHelper.INTERVALLBREITE]));
            }
            reihe.Intervallbreite = width;
            reihe.Dateibeginn = RegenFile.ParseTime(header[MdImportExportHelper.BEGINN], MdImportExportHelper.TIME_FORMAT);
            reihe.Dateiende = RegenFile.ParseTime(header[MdImportExportHelper.ENDE], MdImportExportHelper.TIME_FORMAT);

            if (reihe.Niederschlag == null)
            {
                reihe.Niederschlag = new List<ItwhKeyValuePair<DateTime, double?>>();
            }
            int timeLength = MdImportExportHelper.TIME_FORMAT.Length;
            foreach (var line in lines)
            {
                if (IsRow(line))
                {
                    reihe.Niederschlag.Add(new ItwhKeyValuePair<DateTime, double?>(
                        RegenFile.ParseTime(line.Substring(0, timeLength), MdImportExportHelper.TIME_FORMAT),
                        RegenFile.ParseValue(line.Substring(timeLength))));
                }
            }
            RegenFile.SetRegenbeginn(reihe);

            spaltenbelegung = new List<ItwhKeyValuePair<string, long>>
            {
                new ItwhKeyValuePair<string, long>("Datum", 1),
                new ItwhKeyValuePair<string, long>("Uhrzeit", 12),
                new ItwhKeyValuePair<string, long>("Niederschlag", timeLength + 2),
            };
        }

        /// <summary>
        /// A row begins with its time; every other non-empty line is a header line.
        /// </summary>
        private static bool IsRow(string line)
        {
            DateTime time;
            int timeLength = MdImportExportHelper.TIME_FORMAT.Length;
            return line.Length > timeLength &&
                   DateTime.TryParseExact(line.Substring(0, timeLength), MdImportExportHelper.TIME_FORMAT,
                                          RegenFile.Invariant, DateTimeStyles.None, out time);
        }

        /// <summary>
        /// The "Key: value" lines before the first row; throws ItwhImportExportCoreException where a required key is missing.
        /// </summary>
        private Dictionary<string, string> ReadHeader(List<string> lines)
        {
            var header = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in lines)
            {
                int colon = line.IndexOf(':');
                if (IsRow(line))
                {
                    break;
                }
                if (colon < 0)
                {
                    continue;
                }
                header[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            foreach (var key in new[] { MdImportExportHelper.STATION, MdImportExportHelper.INTERVALLBREITE,
                                        MdImportExportHelper.BEGINN, MdImportExportHelper.ENDE })
            {
                if (!header.ContainsKey(key))
                {
                    throw new ItwhImportExportCoreException(string.Format("{0} is no MD file: '{1}' is missing.", m_path, key));
                }
            }
            return header;
        }
    }
}
