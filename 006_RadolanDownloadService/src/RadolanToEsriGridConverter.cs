/*
 * Converts a radar grid into an ESRI ASCII grid file on a second raster. ReadMapping must run
 * first: it loads the target raster's header and, for each target cell, the source cells and
 * weights whose weighted sum forms that cell's value. SaveEsriGrid then computes each target cell
 * through CalculateValue. It writes the header and rows to a dated path below the output directory
 * and reports through Progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace RadolanDownloadService
{
    public class RadolanToEsriGridConverter
    {
        /// <summary>
        /// Indexed [col, row] on the target raster. Each entry lists source column, source row and
        /// weight, and a null entry means no data.
        /// </summary>
        private List<Tuple<int, int, float>>[,] m_radolanMapping;
        private readonly string m_pathRadolanMapping;
        private readonly string m_pathOutputDirectory;
        private string m_esriGridHeader;
        private int m_maxCols;
        private int m_maxRows;
        /// <summary>
        /// Written for target cells without a mapping entry.
        /// </summary>
        private int m_noDataValue;

        public RadolanToEsriGridConverter(string pathOutputDirectory, string pathRadolanMapping)
        {
            // Ensures exactly one trailing separator, since output paths are built by
            // concatenation.
            m_pathOutputDirectory = pathOutputDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            m_pathRadolanMapping = pathRadolanMapping;
        }

        public void ReadMapping(ref Progress progress)
        {
            var sb = new StringBuilder();
            var xmlDocumentt = new XmlDocument();
            if (File.Exists(m_pathRadolanMapping))
            {
                xmlDocumentt.Load(m_pathRadolanMapping);
            }
            else
            {
                // A missing mapping file raises this before any field is set.
                throw new Exception("RadolanMappingNotFound");
            }
            
            var customCulture = new CultureInfo("en-US");
            int ncols = Convert.ToInt32(xmlDocumentt["raster"]["header"]["ncols"].InnerText);
            int nrows = Convert.ToInt32(xmlDocumentt["raster"]["header"]["nrows"].InnerText);
            // Header numbers are parsed invariant and rewritten with en-US formatting: the corners
            // with three decimals and the cellsize with two.
            double lowerCornerX = Double.Parse(xmlDocumentt["raster"]["header"]["xllcorner"].InnerText, CultureInfo.InvariantCulture);
            double lowerCornerY = Double.Parse(xmlDocumentt["raster"]["header"]["yllcorner"].InnerText, CultureInfo.InvariantCulture);
            double cellsize = Double.Parse(xmlDocumentt["raster"]["header"]["cellsize"].InnerText, CultureInfo.InvariantCulture);
            int noDataValue = Convert.ToInt32(xmlDocumentt["raster"]["header"]["NODATA_value"].InnerText);
            this.m_noDataValue = noDataValue;

            sb.AppendLine("ncols          " + ncols);
            sb.AppendLine("nrows          " + nrows);
            sb.AppendLine("xllcorner       " + string.Format(customCulture, "{0:F3}", lowerCornerX));
            sb.AppendLine("yllcorner       " + string.Format(customCulture, "{0:F3}", lowerCornerY));
            sb.AppendLine("cellsize       " + string.Format(customCulture, "{0:F2}", cellsize));
            sb.AppendLine("NODATA_value   " + noDataValue);
            m_esriGridHeader = sb.ToString();
            m_maxCols = ncols;
            m_maxRows = nrows;

            int fullLength = m_maxCols * m_maxRows;
            int counter = 1;
            
            m_radolanMapping = new List<Tuple<int, int, float>>[ncols, nrows];
            
            foreach (XmlNode rasterDataElement in xmlDocumentt["raster"]["data"].ChildNodes)
            {
                // A col or row outside ncols or nrows throws; a repeated col and row replaces the
                // earlier source list.
                int col = Convert.ToInt32(rasterDataElement["col"].InnerText);
                int row = Convert.ToInt32(rasterDataElement["row"].InnerText);
                m_radolanMapping[col, row] = new List<Tuple<int, int, float>>();

                foreach (XmlNode innerListElement in rasterDataElement["sources"].ChildNodes)
                {
                    // Weights use en-US parsing, so their decimal mark is a point.
                    m_radolanMapping[col, row].Add(new Tuple<int, int, float>(Convert.ToInt32(innerListElement["col"].InnerText), Convert.ToInt32(innerListElement["row"].InnerText), Convert.ToSingle(innerListElement["weight"].InnerText, customCulture)));
                }

                // Progress is raised once per ncols entries; with 900 by 900 cells it moves by
                // 100/810000 × 900, about 0.11 points, each time.
                if (counter%ncols == 0)
                {
                    progress.ReadingRadolanToEsriMappingPercent = (100.0/fullLength)*counter;
                }

                counter++;
            }
            // Set to 100 even when the data held fewer entries than ncols × nrows.
            progress.ReadingRadolanToEsriMappingPercent = 100;
        }

        private int CalculateValue(RadolanGrid radolanReader, int col, int row)
        {
            double sum = 0;

            if (m_radolanMapping[col, row] != null)
            {
                // Enumerable.Sum over nullable doubles skips null source values, so a source
                // without data adds nothing, and an empty list gives 0.
                sum =
                    m_radolanMapping[col, row].Sum(
                        mapping => radolanReader[mapping.Item1, mapping.Item2] * mapping.Item3) ?? 0;
            }
            else
            {
                return this.m_noDataValue;
            }

            // Stored scaled by 100 as an integer: a sum of 1.234 becomes 123. Math.Round without a
            // mode rounds halves to even, so 0.125 gives 12.
            var value = Convert.ToInt32(Math.Round((double)sum * 100, 0));
            return value;
        }

        public void SaveEsriGrid(RadolanGrid radolanReader, ref Progress progress)
        {
            var buffer = new StringBuilder();
            var valueList = new List<int>();
            var lineList = new List<int[]>();

            // Progress shows the grid's time and, when a file name is set, only the last part of
            // its path.
            progress.CurrentDateTime = radolanReader.Time;
            if (!string.IsNullOrWhiteSpace(radolanReader.Filename))
            {
                progress.CurrentFileName = radolanReader.Filename.Split(Path.DirectorySeparatorChar).Last();
            }

            // Each row is reversed and then read back from its end, which cancels out. The file
            // lists row m_maxRows-1 first, with each row in ascending column order and each value
            // followed by a space.
            for (int y = 0; y < m_maxRows; y++)
            {
                for (int x = 0; x < m_maxCols; x++)
                {
                    valueList.Add(CalculateValue(radolanReader, x, y));
                }
                int[] reversedValues = valueList.ToArray();
                Array.Reverse(reversedValues);
                lineList.Add(reversedValues);
                valueList.Clear();
            }

            for (int i = lineList.Count - 1; i >= 0; i--)
            {
                for (int j = lineList[i].Length - 1; j >= 0; j--)
                {
                    buffer.Append(lineList[i][j] + " ");
                }
                buffer.AppendLine();
            }

            // Output goes to the output directory under
            // yyyy/yyyy_MM_dd/yyyy_MM_dd_HH_50_sss_cccc.asc. The folders must already exist, since
            // File.WriteAllText does not create them. The final newline is trimmed.
            File.WriteAllText(this.m_pathOutputDirectory + radolanReader.Time.ToString("yyyy") + Path.DirectorySeparatorChar + radolanReader.Time.ToString("yyyy_MM_dd") + Path.DirectorySeparatorChar + radolanReader.Time.ToString("yyyy_MM_dd_HH_") + "50_sss_cccc.asc", m_esriGridHeader + buffer.ToString().TrimEnd('\n'));
            // The completion event fires only after the file is written.
            progress.ExecutingLastStepCurrentPercent = 100;
            progress.CALL_OnExecutingLastStepCompleted();
        }
    }
}
