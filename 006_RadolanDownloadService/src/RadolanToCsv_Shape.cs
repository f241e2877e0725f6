/*
 * Accumulates a weighted areal rainfall per shape over days running from StartHour to StartHour
 * and writes it as a two-column CSV. The config lists shapes as sets of cells with weights.
 * ProcessRadolanFile adds value times weight for each cell, and ProcessMissingRadolanFile marks
 * the open day missing. A call at StartHour closes the day and stores the first shape's total in a
 * dictionary under that closing time, which SaveCsv then writes out. Shape and ShapeCell hold the
 * cell lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using RadolanDownloadService.WheaterData_Processing;
// ReSharper disable StringIndexOfIsCultureSpecific.1

namespace RadolanDownloadService
{
    internal class RadolanToCsvShape : RadolanToCsvConverterBase
    {
        private const string CsvSeperator = ";";
        /// <summary>
        /// Marks a day that had a missing hour; also written for a null total.
        /// </summary>
        private const int Missing = -9999;
        private readonly string m_pathToConfig;
        private readonly string m_savePath;
        /// <summary>
        /// One Shape per config object in document order; the index matches
        /// m_currentRainValueAccumulationSum.
        /// </summary>
        private readonly List<Shape> m_shapes = new List<Shape>();
        private List<double?> m_currentRainValueAccumulationSum = new List<double?>();
        /// <summary>
        /// Closing time of each finished day, mapped to the first shape's total.
        /// </summary>
        private readonly Dictionary<DateTime, double?> m_rainValueAccumulationList = new Dictionary<DateTime, double?>();
        private bool m_firstRun = true;
        private string m_rainGaugeName = "";

        public RadolanToCsvShape(string pathToConfig, string savePath)
        {
            m_pathToConfig = pathToConfig;
            m_savePath = savePath;
            ReadConfig();
        }

        private void ReadConfig()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(m_pathToConfig);
            GetStartAndEnd(xmlDocument);

            // Each sources node is one shape, and each child of it is a cell with col, row and a
            // weight. The weight is parsed with en-US rules, so 0.25 must use a point.
            var mappingList = xmlDocument.SelectNodes("mapping/data/object/sources");
            for (int i = 0; i < mappingList.Count; i++)
            {
                var shape = new Shape();
                // ReSharper disable once AssignNullToNotNullAttribute
                foreach (XmlNode innerListElement in mappingList[i])
                {
                    int col = Convert.ToInt32(innerListElement["col"].InnerText);
                    int row = Convert.ToInt32(innerListElement["row"].InnerText);
                    double weight = Convert.ToDouble(innerListElement["weight"].InnerText, CultureInfo.GetCultureInfo("en-us"));
                    shape.AddCell(col, row, weight);
                }
                m_shapes.Add(shape);
            }
            // The header names the first shape, the only one whose values are stored.
            if (mappingList.Count > 0) m_rainGaugeName = mappingList[0].ParentNode["name"].InnerText;
        }

        private string CreateHeader_String()
        {
            string header = "";
            header += "Time (Start hour: " + this.StartHour + ");";
            header += m_rainGaugeName;
            return header;
        }

        private string CreateRecord_String(DateTime dt, double? rainRecord)
        {
            var record = new StringBuilder();
            // The key is the time that closed the day, so the date shown is the day before; with
            // StartHour 7 a total closed at 07:00 goes under the previous date.
            record.Append(dt.AddDays(-1).ToString("dd.MM.yyyy") + CsvSeperator);
            // Callers pass non-null values; SaveCsv replaces null with Missing before calling.
            if (rainRecord != Missing)
            {
                record.Append(Math.Round(rainRecord.Value, 2).ToString(System.Globalization.CultureInfo.CurrentCulture));
            }
            else
            {
                // Written as -9999.
                record.Append(rainRecord);
            }

            return record.ToString().TrimEnd(CsvSeperator.ToCharArray()[0]);
        }

        public void ProcessRadolanFile(RadolanGrid radolanGrid)
        {
            // Day boundary: a grid at StartHour, or the first call while the sum list is empty.
            if (radolanGrid.Time.Hour == StartHour || !m_currentRainValueAccumulationSum.Any())
            {
                if (m_firstRun)
                {
                    if (radolanGrid.Time.Hour == StartHour)
                    {
                        m_firstRun = false;
                        m_currentRainValueAccumulationSum.Clear();
                    }
                }

                if (m_currentRainValueAccumulationSum != null && !m_firstRun)
                {
                    // The partial first day, cleared above, and the empty list from the first call
                    // are not stored. A repeated grid time is skipped, since Dictionary.Add would
                    // throw on it.
                    if (m_currentRainValueAccumulationSum.Count > 0 && !m_rainValueAccumulationList.ContainsKey(radolanGrid.Time))
                    {
                        m_rainValueAccumulationList.Add(radolanGrid.Time, m_currentRainValueAccumulationSum[0]);
                    }
                }
                // A fresh list of zeros, one per shape, opens the next day, and the boundary grid
                // counts toward it.
                m_currentRainValueAccumulationSum = new List<double?>();
                m_currentRainValueAccumulationSum.Clear();
                foreach (var t in m_shapes)
                {
                    m_currentRainValueAccumulationSum.Add(0);
                }
            }

            // A null cell value makes the product, and so the shape's sum, null. Null passes the
            // Missing test and stays null, and SaveCsv writes it as -9999.
            for (int counter = 0; counter < m_shapes.Count; counter++)
            {
                foreach (var t in m_shapes[counter].ShapeCellList)
                {
                    int col = t.Col;
                    int row = t.Row;
                    double weight = t.Weight;
                    // Each cell adds value times weight: 2.0 at weight 0.25 adds 0.5. A day marked
                    // Missing stays so.
                    if (m_currentRainValueAccumulationSum[counter] != Missing)
                    {
                        m_currentRainValueAccumulationSum[counter] = m_currentRainValueAccumulationSum[counter] + (radolanGrid[col, row] * weight);
                    }
                }
            }
        }

        /// <summary>
        /// Stored days are cleared and the running sum starts empty. The first-run state is kept.
        /// </summary>
        public void Reset()
        {
            m_rainValueAccumulationList.Clear();
            m_currentRainValueAccumulationSum = new List<double?>();
        }

        public void ProcessMissingRadolanFile(DateTime dateTime)
        {
            // Same boundary handling as ProcessRadolanFile, keyed by the missing hour's time.
            if (dateTime.Hour == StartHour || !m_currentRainValueAccumulationSum.Any())
            {
                if (m_firstRun && dateTime.Hour == StartHour)
                {
                    m_firstRun = false;
                    m_currentRainValueAccumulationSum.Clear();
                }

                if (m_currentRainValueAccumulationSum != null && !m_firstRun)
                {
                    if (m_currentRainValueAccumulationSum.Count > 0)
                    {
                        m_rainValueAccumulationList.Add(dateTime, m_currentRainValueAccumulationSum[0]);
                    }
                }
                m_currentRainValueAccumulationSum = new List<double?>();
                m_currentRainValueAccumulationSum.Clear();
                foreach (var t in m_shapes)
                {
                    m_currentRainValueAccumulationSum.Add(0);
                }
            }

            // Each shape with at least one cell is set to Missing for the open day. That holds for
            // the rest of the day because ProcessRadolanFile skips Missing sums. A shape with no
            // cells keeps its sum.
            for (int i = 0; i < m_shapes.Count; i++)
            {
                for (int j = 0; j < m_shapes[i].ShapeCellList.Count; j++)
                {
                    m_currentRainValueAccumulationSum[i] = Missing;
                }
            }
        }

        public void SaveCsv()
        {
            var sb = new StringBuilder();
            sb.AppendLine(CreateHeader_String());

            // One line per stored day; null totals are passed on as Missing.
            foreach (var t in m_rainValueAccumulationList)
            {
                sb.AppendLine(CreateRecord_String(t.Key, t.Value ?? Missing));
            }

            // Overwrites any existing file at m_savePath.
            File.WriteAllText(m_savePath, sb.ToString());
        }
    }

    /// <summary>
    /// A list of weighted cells forming one area; the list is created in the constructor and only
    /// set there.
    /// </summary>
    class Shape
    {
        private List<ShapeCell> m_shapeCellList;

        public Shape()
        {
            ShapeCellList = new List<ShapeCell>();
        }

        internal List<ShapeCell> ShapeCellList
        {
            get { return m_shapeCellList; }
            private set { m_shapeCellList = value; }
        }

        public void AddCell(ShapeCell c)
        {
            m_shapeCellList?.Add(c);
        }

        public void AddCell(int col, int row, double weight)
        {
            m_shapeCellList?.Add(new ShapeCell(col, row, weight));
        }

        public void Clear()
        {
            m_shapeCellList?.Clear();
        }
    }

    /// <summary>
    /// One grid cell of a shape, with the factor its value is multiplied by.
    /// </summary>
    class ShapeCell
    {
        public int Col { get; private set; }
        public int Row { get; private set; }
        public double Weight { get; private set; }

        public ShapeCell(int col, int row, double weight)
        {
            this.Col = col;
            this.Row = row;
            this.Weight = weight;
        }
    }
}
