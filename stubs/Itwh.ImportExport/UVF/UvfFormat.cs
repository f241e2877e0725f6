// Stand-in for the outside library Itwh.ImportExport (not to be had here): the UVF format's parts
// shared by its importer and exporter (layout: see ExportRegenUvfCore.cs).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Itwh.ImportExport.UVF
{
    internal static class UvfFormat
    {
        public const string STATIONSNAME = "Mess-Stellenname";
        public const string KOMMENTAR = "Kommentar";
        public const string REIHENKOMMENTAR = "Reihenkommentar";
        public const string FUNKTION_INTERPRETATION = "Funktion-Interpretation";
        public const string SUMMENLINIE = "Summenlinie";
        public const string BLOCKENDE = "Blockende";

        /// <summary>
        /// A time without its century, as yyMMddHHmm.
        /// </summary>
        public static string FormatTime(DateTime time)
        {
            return time.ToString("yyMMddHHmm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The two-digit year of a yyMMddHHmm time (spaces read as 0).
        /// </summary>
        public static int Yy(string text)
        {
            int yy;
            text = text.Replace(' ', '0');
            if (text.Length != 10 || !int.TryParse(text.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out yy))
            {
                throw new ItwhImportExportCoreException(string.Format("'{0}' is no time of the form yyMMddHHmm.", text));
            }
            return yy;
        }

        /// <summary>
        /// The time of yyMMddHHmm (spaces read as 0) in the given century.
        /// </summary>
        public static DateTime ParseTime(string text, int century)
        {
            return RegenFile.ParseTime((century + Yy(text)).ToString("0000") + text.Replace(' ', '0').Substring(2), "yyyyMMddHHmm");
        }

        /// <summary>
        /// A number right-aligned in a field of ten characters, with as many decimals (2, 1, 0) as fit.
        /// </summary>
        public static string Field(double value)
        {
            string text = value.ToString("0.00", CultureInfo.InvariantCulture);
            for (int decimals = 1; text.Length > 10 && decimals >= 0; decimals--)
            {
                text = value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            }
            return text.PadLeft(10);
        }

        /// <summary>
        /// The part of a fixed-column line from start (0-based), at most length characters, trimmed;
        /// empty where the line is shorter.
        /// </summary>
        public static string Column(string line, int start, int length)
        {
            return line.Length <= start ? string.Empty : line.Substring(start, Math.Min(length, line.Length - start)).Trim();
        }

        /// <summary>
        /// "$sb Key: value" lines as key and value.
        /// </summary>
        public static void AddHeaderLine(Dictionary<string, string> header, string line)
        {
            int space = line.IndexOf(' ');
            int colon = line.IndexOf(':');
            if (space > 0 && colon > space)
            {
                header[line.Substring(space + 1, colon - space - 1).Trim()] = line.Substring(colon + 1).Trim();
            }
        }
    }
}
