// Stand-in for the outside library Itwh.ImportExport (not to be had here): writes a rain series as
// an MD file, a rain-gauge (Regenschreiber) series with one value per fixed interval.
//
// MD layout (plain text, UTF-8, invariant numbers, times as dd.MM.yyyy HH:mm):
//   header lines "Key: value", in this order:
//     Station, Name, Kommentar (of the rain gauge), X, Y, Z (coordinates),
//     Reihenkommentar (of the series), Intervallbreite (minutes), Beginn, Ende (first and last row)
//   then one row per interval from Beginn to Ende:  "dd.MM.yyyy HH:mm <amount in mm, 3 decimals>"
//   e.g.  Station: 1234 / Intervallbreite: 5 / Beginn: 01.03.2011 10:00 / ... / 01.03.2011 10:05 0.250
// A row's time ends its interval; its amount is the sum of the series' values in that interval
// (0 where it has none, -777 where it has only missing ones). Beginn must pass CheckTimeMoeglichK.
using System;
using System.Collections.Generic;
using System.Linq;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport.MD
{
    public class ExportRegenMdCore : IRegenExporter
    {
        private readonly RegenschreiberAdapter m_schreiber;
        private readonly RegenreiheAdapter m_reihe;
        private readonly DateTime m_begin;
        private readonly DateTime m_end;
        private readonly string m_path;

        public ExportRegenMdCore(RegenschreiberAdapter schreiber, RegenreiheAdapter reihe, DateTime begin, DateTime end, string path)
        {
            m_schreiber = schreiber;
            m_reihe = reihe;
            m_begin = begin;
            m_end = end;
            m_path = path;
        }

        public void WriteFile()
        {
            string message;
            int width = m_reihe.Intervallbreite;
            if (!MdImportExportHelper.CheckTimeMoeglichK(width, m_begin, out message))
            {
                throw new ItwhImportExportCoreException(message);
            }
            var values = RegenFile.InPeriod(m_reihe, m_begin, m_end);

            // Row k ends at begin + k * width and sums the values after the row before it.
            int rowCount = (int)Math.Ceiling((m_end - m_begin).TotalMinutes / width) + 1;
            var amounts = new double?[rowCount];
            var hasValues = new bool[rowCount];
            foreach (var value in values)
            {
                int row = (int)Math.Ceiling((value.Key - m_begin).TotalMinutes / width);
                if (value.Value.HasValue)
                {
                    amounts[row] = (amounts[row] ?? 0) + value.Value.Value;
                }
                hasValues[row] = true;
            }

            var inv = RegenFile.Invariant;
            DateTime last = m_begin.AddMinutes((rowCount - 1) * width);
            var lines = new List<string>
            {
                MdImportExportHelper.STATION + ": " + m_schreiber.Station,
                MdImportExportHelper.NAME + ": " + m_schreiber.Name,
                MdImportExportHelper.KOMMENTAR + ": " + m_schreiber.Kommentar,
                MdImportExportHelper.X + ": " + m_schreiber.XKoordinate.ToString("0.000", inv),
                MdImportExportHelper.Y + ": " + m_schreiber.YKoordinate.ToString("0.000", inv),
                MdImportExportHelper.Z + ": " + m_schreiber.ZKoordinate.ToString("0.000", inv),
                MdImportExportHelper.REIHENKOMMENTAR + ": " + m_reihe.Kommentar,
                MdImportExportHelper.INTERVALLBREITE + ": " + width.ToString(inv),
                MdImportExportHelper.BEGINN + ": " + m_begin.ToString(MdImportExportHelper.TIME_FORMAT, inv),
                MdImportExportHelper.ENDE + ": " + last.ToString(MdImportExportHelper.TIME_FORMAT, inv),
            };
            lines.AddRange(Enumerable.Range(0, rowCount).Select(k =>
                m_begin.AddMinutes(k * width).ToString(MdImportExportHelper.TIME_FORMAT, inv) + " " +
                RegenFile.FormatValue(hasValues[k] ? amounts[k] : 0)));
            RegenFile.WriteLines(m_path, lines);
        }
    }
}
