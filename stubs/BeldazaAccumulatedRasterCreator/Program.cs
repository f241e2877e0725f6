// Stand-in for the outside program BeldazaAccumulatedRasterCreator.exe (not to be had here), written from
// its caller, 002_BeldazaCore's BeldazaExternalCummulativeRasterGenerator:
//   BeldazaAccumulatedRasterCreator.exe "<list.txt>" "<out.asc>"
// list.txt names one ESRI ASCII grid (.asc) a line, in chronological order. The grids share one header
// (ncols, nrows, corner, cellsize, NODATA_value); the output has that header and, in each cell, the sum of
// the cell's values over all grids. A NODATA cell adds nothing; a cell that is NODATA in every grid stays
// NODATA. Exit code 0 on success, 1 on a wrong call or unreadable or unlike grids (reason on stderr).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BeldazaAccumulatedRasterCreator
{
    internal static class Program
    {
        private static readonly string[] HeaderKeys =
            { "ncols", "nrows", "xllcorner", "yllcorner", "xllcenter", "yllcenter", "cellsize", "nodata_value" };

        private static int Main(string[] args)
        {
            try
            {
                if (args.Length != 2)
                {
                    throw new ArgumentException("Usage: BeldazaAccumulatedRasterCreator.exe <list of grids> <output grid>");
                }
                string[] inputs = File.ReadAllLines(args[0]).Where(line => line.Trim().Length > 0).ToArray();
                if (inputs.Length == 0)
                {
                    throw new ArgumentException("No input grids are listed in " + args[0]);
                }

                List<KeyValuePair<string, string>> header = null;
                double[] sum = null;
                bool[] hasData = null;
                foreach (string input in inputs)
                {
                    List<KeyValuePair<string, string>> gridHeader;
                    double noData;
                    double[] values = ReadGrid(input.Trim(), out gridHeader, out noData);
                    if (header == null)
                    {
                        header = gridHeader;
                        sum = new double[values.Length];
                        hasData = new bool[values.Length];
                    }
                    else if (!SameExtent(header, gridHeader))
                    {
                        throw new InvalidDataException(input + " has another extent than " + inputs[0]);
                    }
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (values[i] == noData) continue;
                        sum[i] += values[i];
                        hasData[i] = true;
                    }
                }
                WriteGrid(args[1], header, sum, hasData);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        private static double[] ReadGrid(string path, out List<KeyValuePair<string, string>> header, out double noData)
        {
            string[] tokens = File.ReadAllText(path).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            header = new List<KeyValuePair<string, string>>();
            int position = 0;
            while (position + 1 < tokens.Length && HeaderKeys.Contains(tokens[position].ToLowerInvariant()))
            {
                header.Add(new KeyValuePair<string, string>(tokens[position], tokens[position + 1]));
                position += 2;
            }
            int columns = (int) HeaderValue(header, "ncols", path);
            int rows = (int) HeaderValue(header, "nrows", path);
            noData = header.Any(h => h.Key.ToLowerInvariant() == "nodata_value") ? HeaderValue(header, "nodata_value", path) : -9999;
            if (tokens.Length - position != columns * rows)
            {
                throw new InvalidDataException(path + " holds " + (tokens.Length - position) + " values, not " + columns * rows);
            }
            var values = new double[columns * rows];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = double.Parse(tokens[position + i], NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return values;
        }

        private static double HeaderValue(List<KeyValuePair<string, string>> header, string key, string path)
        {
            foreach (var entry in header)
            {
                if (entry.Key.ToLowerInvariant() == key)
                    return double.Parse(entry.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            throw new InvalidDataException(path + " has no " + key);
        }

        private static bool SameExtent(List<KeyValuePair<string, string>> first, List<KeyValuePair<string, string>> other)
        {
            foreach (var entry in first.Where(h => h.Key.ToLowerInvariant() != "nodata_value"))
            {
                string key = entry.Key.ToLowerInvariant();
                if (!other.Any(h => h.Key.ToLowerInvariant() == key
                                    && double.Parse(h.Value, CultureInfo.InvariantCulture) == double.Parse(entry.Value, CultureInfo.InvariantCulture)))
                    return false;
            }
            return true;
        }

        private static void WriteGrid(string path, List<KeyValuePair<string, string>> header, double[] sum, bool[] hasData)
        {
            int columns = (int) HeaderValue(header, "ncols", path);
            string noData = header.Where(h => h.Key.ToLowerInvariant() == "nodata_value").Select(h => h.Value).FirstOrDefault();
            var text = new StringBuilder();
            foreach (var entry in header)
            {
                text.Append(entry.Key).Append(' ').Append(entry.Value).Append('\n');
            }
            if (noData == null)
            {
                noData = "-9999";
                text.Append("NODATA_value ").Append(noData).Append('\n');
            }
            for (int i = 0; i < sum.Length; i++)
            {
                text.Append(hasData[i] ? sum[i].ToString("R", CultureInfo.InvariantCulture) : noData);
                text.Append((i + 1) % columns == 0 ? '\n' : ' ');
            }
            File.WriteAllText(path, text.ToString());
        }
    }
}
