// Stand-in for the outside library Itwh.ImportExport (not to be had here): writes a rain series as
// a UVF file (Universelles Variables Format, the public time-series exchange format of German
// hydrology), one series a file.
//
// UVF layout (plain text, UTF-8, invariant numbers):
//   $sb Mess-Groesse: Niederschlag        header lines beginning with '$' ("$sb"/"$ib"/"$fb" Key: value):
//   $sb Mess-Einheit: mm                   gauge number and name, comments of gauge and series,
//   $sb Mess-Stellennummer: <Station>      Funktion-Interpretation (Blockende: each value is the amount
//   $sb Mess-Stellenname: <Name>           fallen since the value before; Summenlinie: each value is the
//   $sb Kommentar: <gauge comment>         running sum from the first one), coordinates
//   $sb Reihenkommentar: <series comment>
//   $ib Funktion-Interpretation: Blockende | Summenlinie
//   $fb Geo-Rechtswert: <X>  / $fb Geo-Hochwert: <Y>  / $fb Geo-Hoehe: <Z>
//   *Z
//   variable line:  columns 1-15 variable (Niederschlag), 16-30 unit (mm), 31-34 century of the begin,
//                   36-39 century of the end
//   location line:  columns 1-15 station, 16-25 X, 26-35 Y, 36-45 Z
//   time range:     columns 1-10 begin, 11-20 end, as yyMMddHHmm
//   value lines:    columns 1-10 time as yyMMddHHmm, 11-20 value in mm (3 decimals, right-aligned);
//                   -777 is a missing value. The century goes up by 100 where yy falls back.
// Written: the values of the series from begin to end, in their order; the time range is begin, end.
using System;
using System.Collections.Generic;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport.UVF
{
    public class ExportRegenUvfCore : IRegenExporter
    {
        private readonly RegenschreiberAdapter m_schreiber;
        private readonly RegenreiheAdapter m_reihe;
        private readonly DateTime m_begin;
        private readonly DateTime m_end;
        private readonly string m_path;
        private readonly bool m_summenlinie;

        public ExportRegenUvfCore(RegenschreiberAdapter schreiber, RegenreiheAdapter reihe, DateTime begin, DateTime end,
                                  string path, bool summenlinie)
        {
            m_schreiber = schreiber;
            m_reihe = reihe;
            m_begin = begin;
            m_end = end;
            m_path = path;
            m_summenlinie = summenlinie;
        }

        public void WriteFile()
        {
            var values = RegenFile.InPeriod(m_reihe, m_begin, m_end);
            var inv = RegenFile.Invariant;
            string station = m_schreiber.Station ?? string.Empty;
            var lines = new List<string>
            {
                "$sb Mess-Groesse: Niederschlag",
                "$sb Mess-Einheit: mm",
                "$sb Mess-Stellennummer: " + station,
                "$sb " + UvfFormat.STATIONSNAME + ": " + m_schreiber.Name,
                "$sb " + UvfFormat.KOMMENTAR + ": " + m_schreiber.Kommentar,
                "$sb " + UvfFormat.REIHENKOMMENTAR + ": " + m_reihe.Kommentar,
                "$ib " + UvfFormat.FUNKTION_INTERPRETATION + ": " + (m_summenlinie ? UvfFormat.SUMMENLINIE : UvfFormat.BLOCKENDE),
                "$fb Geo-Rechtswert: " + m_schreiber.XKoordinate.ToString(inv),
                "$fb Geo-Hochwert: " + m_schreiber.YKoordinate.ToString(inv),
                "$fb Geo-Hoehe: " + m_schreiber.ZKoordinate.ToString(inv),
                "*Z",
                string.Format(inv, "{0,-15}{1,-15}{2,4} {3,4}", "Niederschlag", "mm", m_begin.Year / 100 * 100, m_end.Year / 100 * 100),
                (station.Length > 15 ? station.Substring(0, 15) : station).PadRight(15) + UvfFormat.Field(m_schreiber.XKoordinate) +
                UvfFormat.Field(m_schreiber.YKoordinate) + UvfFormat.Field(m_schreiber.ZKoordinate),
                UvfFormat.FormatTime(m_begin) + UvfFormat.FormatTime(m_end),
            };
            double sum = 0;
            foreach (var value in values)
            {
                double? written = value.Value;
                if (m_summenlinie && value.Value.HasValue)
                {
                    sum += value.Value.Value;
                    written = sum;
                }
                lines.Add(UvfFormat.FormatTime(value.Key) + RegenFile.FormatValue(written).PadLeft(10));
            }
            RegenFile.WriteLines(m_path, lines);
        }
    }
}
