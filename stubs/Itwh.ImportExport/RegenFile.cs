// Stand-in for the outside library Itwh.ImportExport (not to be had here): what the MD and UVF
// importers and exporters share (file access, numbers, the part of a series within a period).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Itwh.Basestructures;
using Itwh.ImportExport.Adapters;

namespace Itwh.ImportExport
{
    internal static class RegenFile
    {
        /// <summary>
        /// Stands in a file where a value is missing (null).
        /// </summary>
        private const double MISSING = -777;

        public static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static string FormatValue(double? value)
        {
            return (value ?? MISSING).ToString("0.000", Invariant);
        }

        public static double? ParseValue(string text)
        {
            double value;
            if (!double.TryParse(text.Trim(), NumberStyles.Float, Invariant, out value))
            {
                throw new ItwhImportExportCoreException(string.Format("'{0}' is no number.", text.Trim()));
            }
            return value == MISSING ? (double?)null : value;
        }

        public static DateTime ParseTime(string text, string format)
        {
            DateTime time;
            if (!DateTime.TryParseExact(text.Trim(), format, Invariant, DateTimeStyles.None, out time))
            {
                throw new ItwhImportExportCoreException(string.Format("'{0}' is no time of the form {1}.", text.Trim(), format));
            }
            return time;
        }

        /// <summary>
        /// Reads the file's lines; a file that can't be read throws ItwhImportExportCoreException.
        /// </summary>
        public static List<string> ReadLines(string path)
        {
            try
            {
                return File.ReadAllLines(path, Encoding.UTF8).ToList();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw new ItwhImportExportCoreException(e.Message, e);
            }
        }

        public static void WriteLines(string path, IEnumerable<string> lines)
        {
            try
            {
                File.WriteAllLines(path, lines, new UTF8Encoding(false));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw new ItwhImportExportCoreException(e.Message, e);
            }
        }

        /// <summary>
        /// The values of the series from begin to end, both included.
        /// </summary>
        public static List<ItwhKeyValuePair<DateTime, double?>> InPeriod(RegenreiheAdapter reihe, DateTime begin, DateTime end)
        {
            if (end < begin)
            {
                throw new ItwhImportExportCoreException(string.Format(Invariant,
                    "The end {0:dd.MM.yyyy HH:mm} lies before the begin {1:dd.MM.yyyy HH:mm}.", end, begin));
            }
            return (reihe.Niederschlag ?? new List<ItwhKeyValuePair<DateTime, double?>>())
                .Where(v => v.Key >= begin && v.Key <= end).ToList();
        }

        /// <summary>
        /// Regenbeginn is the first time that has a value; without one, the begin of the file.
        /// </summary>
        public static void SetRegenbeginn(RegenreiheAdapter reihe)
        {
            var first = reihe.Niederschlag.FirstOrDefault(v => v.Value.HasValue);
            reihe.Regenbeginn = first != null ? first.Key : reihe.Dateibeginn;
        }
    }
}
