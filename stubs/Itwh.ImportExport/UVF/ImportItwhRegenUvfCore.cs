// Stand-in for the outside library Itwh.ImportExport (not to be had here): reads a rain series from
// a UVF file (Universelles Variables Format, the public time-series exchange format of German
// hydrology); the first series of the file.
//
// UVF layout (as ExportRegenUvfCore.cs writes it):
//   any lines beginning with '$' ("$sb Key: value"; Mess-Stellenname, Kommentar and Reihenkommentar
//   are read), an optional "*Z" line, then
//   variable line:  columns 1-15 variable, 16-30 unit, 31-34 century of the begin, 36-39 century of
//                   the end (1900 where missing)
//   location line:  columns 1-15 station, 16-25 X, 26-35 Y, 36-45 Z
//   time range:     columns 1-10 begin, 11-20 end, as yyMMddHHmm
//   value lines:    columns 1-10 time as yyMMddHHmm, then the value; -777 is a missing value. The
//                   century goes up by 100 where yy falls back. They end at the file's end or at a
//                   line beginning with '$' or '*' (the next series).
// With sum, the values are read as a running sum (Summenlinie) and handed on as the amounts between
// neighbours, the first one as it stands. Intervallbreite is the smallest gap between neighbouring
// values in whole minutes (at least 1; 5 where there is no gap).
using System;
using System.Collections.Generic;
using System.Linq;
using Itwh.Basestructures;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport.UVF
{
    public class ImportItwhRegenUvfCore : IRegenImporter
    {
        private const int DEFAULT_INTERVALLBREITE = 5;
        private const int DEFAULT_CENTURY = 1900;

        private readonly string m_path;
        private readonly bool m_sum;

        public ImportItwhRegenUvfCore(string path)
            : this(path, false)
        {
        }

        public ImportItwhRegenUvfCore(string path, bool sum)
        {
            m_path = path;
            m_sum = sum;
        }

        public bool CanImportFile(RegenreiheAdapter reihe, out string station, out DateTime begin, out DateTime end)
        {
            station = null;
            begin = end = DateTime.MinValue;
            try
            {
                var file = new UvfFile(RegenFile.ReadLines(m_path));
                station = file.Station;
                begin = file.Begin;
                end = file.End;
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
            var file = new UvfFile(lines);
            string text;
            schreiber.Station = file.Station;
            schreiber.Name = file.Header.TryGetValue(UvfFormat.STATIONSNAME, out text) ? text : string.Empty;
            schreiber.Kommentar = file.Header.TryGetValue(UvfFormat.KOMMENTAR, out text) ? text : string.Empty;
            schreiber.XKoordinate = file.X;
            schreiber.YKoordinate = file.Y;
            schreiber.ZKoordinate = file.Z;
            reihe.Kommentar = file.Header.TryGetValue(UvfFormat.REIHENKOMMENTAR, out text) ? text : string.Empty;
            reihe.Dateibeginn = file.Begin;
            reihe.Dateiende = file.End;
            if (reihe.Niederschlag == null)
            {
                reihe.Niederschlag = new List<ItwhKeyValuePair<DateTime, double?>>();
            }

            var values = new List<ItwhKeyValuePair<DateTime, double?>>();
            int century = file.BeginCentury;
            int previousYy = file.Begin.Year % 100;
            for (int i = file.FirstValueLine; i < lines.Count && !lines[i].StartsWith("$") && !lines[i].StartsWith("*"); i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                if (lines[i].Length <= 10)
                {
                    throw new ItwhImportExportCoreException(string.Format("{0}, line {1}: no value.", m_path, i + 1));
                }
                int yy = UvfFormat.Yy(lines[i].Substring(0, 10));
                if (yy < previousYy)
                {
                    century += 100;
                }
                previousYy = yy;
                values.Add(new ItwhKeyValuePair<DateTime, double?>(UvfFormat.ParseTime(lines[i].Substring(0, 10), century),
                                                                   RegenFile.ParseValue(lines[i].Substring(10))));
            }

            if (m_sum)
            {
                double? previousSum = null;
                foreach (var value in values.Where(v => v.Value.HasValue))
                {
                    double sum = value.Value.Value;
                    value.Value = sum - (previousSum ?? 0);
                    previousSum = sum;
                }
            }
            reihe.Niederschlag.AddRange(values);

            var gaps = values.Zip(values.Skip(1), (a, b) => (int)(b.Key - a.Key).TotalMinutes).ToList();
            reihe.Intervallbreite = gaps.Count > 0 ? Math.Max(1, gaps.Min()) : DEFAULT_INTERVALLBREITE;
            RegenFile.SetRegenbeginn(reihe);

            spaltenbelegung = new List<ItwhKeyValuePair<string, long>>
            {
                new ItwhKeyValuePair<string, long>("Zeitpunkt", 1),
                new ItwhKeyValuePair<string, long>("Wert", 11),
            };
        }

        /// <summary>
        /// The header of the file's first series.
        /// </summary>
        private class UvfFile
        {
            public UvfFile(List<string> lines)
            {
                Header = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                int i = 0;
                for (; i < lines.Count && (lines[i].StartsWith("$") || lines[i].Trim().Length == 0); i++)
                {
                    UvfFormat.AddHeaderLine(Header, lines[i]);
                }
                if (i < lines.Count && lines[i].StartsWith("*Z"))
                {
                    i++;
                }
                if (i + 2 >= lines.Count)
                {
                    throw new ItwhImportExportCoreException("The file has no UVF header.");
                }
                string variable = lines[i], location = lines[i + 1], range = lines[i + 2];
                BeginCentury = Century(UvfFormat.Column(variable, 30, 4));
                int endCentury = Century(UvfFormat.Column(variable, 35, 4));
                Station = UvfFormat.Column(location, 0, 15);
                X = RegenFile.ParseValue(UvfFormat.Column(location, 15, 10).PadLeft(1, '0')) ?? 0;
                Y = RegenFile.ParseValue(UvfFormat.Column(location, 25, 10).PadLeft(1, '0')) ?? 0;
                Z = RegenFile.ParseValue(UvfFormat.Column(location, 35, 10).PadLeft(1, '0')) ?? 0;
                if (range.Length < 20)
                {
                    throw new ItwhImportExportCoreException(string.Format("'{0}' is no UVF time range.", range));
                }
                Begin = UvfFormat.ParseTime(range.Substring(0, 10), BeginCentury);
                End = UvfFormat.ParseTime(range.Substring(10, 10), endCentury);
                FirstValueLine = i + 3;
            }

            public Dictionary<string, string> Header { get; private set; }
            public int BeginCentury { get; private set; }
            public string Station { get; private set; }
            public double X { get; private set; }
            public double Y { get; private set; }
            public double Z { get; private set; }
            public DateTime Begin { get; private set; }
            public DateTime End { get; private set; }
            public int FirstValueLine { get; private set; }

            private static int Century(string text)
            {
                int century;
                return int.TryParse(text, out century) ? century : DEFAULT_CENTURY;
            }
        }
    }
}
