/*
 * Sums radar values per rain gauge into daily totals and writes them as a semicolon-separated CSV.
 * The constructor reads the gauge cells and the time window from the XML config. The caller then
 * feeds successive grids through ProcessRadolanFile, or ProcessMissingRadolanFile for hours
 * without a file, and the boundary logic relies on that time order. SaveCsv comes last. A day runs
 * from StartHour to StartHour: the first call at that hour closes the running sums into
 * m_rainRecords and opens new ones. Error cells and missing hours turn a gauge's day into -9999
 * unless errors are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RadolanDownloadService.WheaterData_Processing;
// ReSharper disable StringIndexOfIsCultureSpecific.1

namespace RadolanDownloadService
{
    internal class RadolanToCsvPoint : RadolanToCsvConverterBase
    {
        private const string CsvSeperator = ";";
        /// <summary>
        /// Written in place of a day's sum when it cannot be computed; also the marker the
        /// accumulation loops test against.
        /// </summary>
        private const int Missing = -9999;
        private readonly string m_pathToConfig;
        private readonly string m_savePath;
        /// <summary>
        /// Finished days: the time that closed each day, with one sum per gauge in m_rainGaugeNames
        /// order.
        /// </summary>
        private readonly List<Tuple<DateTime, List<double?>>> m_rainRecords = new List<Tuple<DateTime, List<double?>>>();
        public int SensorCount { get; private set; }
        /// <summary>
        /// Running sums for the open day, one per gauge; empty only before the first call, which is
        /// what makes that call open a day.
        /// </summary>
        private List<double?> m_currentRainValueAccumulationSum = new List<double?>();
        /// <summary>
        /// Per gauge: the name for the header, then the column and row of the single cell it reads.
        /// </summary>
        private Tuple<string, int, int>[] m_rainGaugeNames;
        /// <summary>
        /// Per gauge: the open day's date and whether an error has stopped further additions for
        /// the rest of that day.
        /// </summary>
        private Tuple<DateTime, bool>[] m_missingRainDates;
        /// <summary>
        /// Stays true until the first call whose hour equals StartHour.
        /// </summary>
        private bool m_firstRun = true;
        private bool m_ignoreErrors;

        public RadolanToCsvPoint(string pathToConfig, string savePath, bool ignoreErrors)
        {
            m_pathToConfig = pathToConfig;
            m_savePath = savePath;
            m_ignoreErrors = ignoreErrors;
            ReadConfig();
        }

        private void ReadConfig()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(m_pathToConfig);
            GetStartAndEnd(xmlDocument);
            // Every element named object, at any depth, is one gauge, and only the first
            // sources/cell under it is read. A missing name, col or row node throws.
            var mappingList = xmlDocument.GetElementsByTagName("object");
            m_rainGaugeNames = new Tuple<string, int, int>[mappingList.Count];
            this.SensorCount = mappingList.Count;
            for (int counter = 0; counter < this.SensorCount; counter++)
            {
                string name = mappingList[counter].SelectSingleNode("name").InnerText;
                int col = Convert.ToInt32(mappingList[counter].SelectSingleNode("sources/cell/col").InnerText);
                int row = Convert.ToInt32(mappingList[counter].SelectSingleNode("sources/cell/row").InnerText);
                m_rainGaugeNames[counter] = new Tuple<string, int, int>(name, col, row);
            }
        }

        public bool IgnoreErrors
        {
            get { return m_ignoreErrors; }
            set { m_ignoreErrors = value; }
        }

        private string CreateHeader_String()
        {
            string header = "";
            // With StartHour 7 and gauges A and B this yields "Time (Start hour: 7);A;B" once the
            // trailing separator is trimmed.
            header += "Time (Start hour: " + this.StartHour + ");";
            header = m_rainGaugeNames.Aggregate(header, (current, rainGauge) => current + (rainGauge.Item1 + CsvSeperator));
            return header.TrimEnd(CsvSeperator.ToCharArray()[0]);
        }

        private string CreateRecord_String(DateTime dt, List<double?> rainRecords)
        {
            var record = new StringBuilder();
            record.Append(dt.ToString("dd.MM.yyyy") + CsvSeperator);

            foreach (double? rainRecord in rainRecords)
            {
                // A null sum, which one null cell value makes of the whole day's total, is written
                // as -9999 like an explicit Missing.
                double rr = rainRecord ?? Missing;
                if (rr != Missing)
                {
                    // The current culture decides the decimal mark, so 1.234 is written as 1.23 or
                    // 1,23.
                    record.Append(Math.Round(rr, 2).ToString(System.Globalization.CultureInfo.CurrentCulture) + CsvSeperator);
                }
                else
                {
                    record.Append(rr + CsvSeperator);
                }
            }

            return record.ToString().TrimEnd(CsvSeperator.ToCharArray()[0]);
        }

        public void ProcessRadolanFile(RadolanGrid radolanGrid)
        {
            // A day closes when a grid at StartHour arrives, and one opens on the very first call
            // while no sums exist yet.
            if (radolanGrid.Time.Hour == this.StartHour || !m_currentRainValueAccumulationSum.Any())
            {
                if (m_firstRun)
                {
                    if(radolanGrid.Time.Hour == this.StartHour)
                    {
                        m_firstRun = false;
                    }
                }

                // The stored record gets the closing grid's time; the closing grid itself is added
                // to the new day below.
                if (m_currentRainValueAccumulationSum != null && !m_firstRun)
                {
                    m_rainRecords.Add(new Tuple<DateTime, List<double?>>(radolanGrid.Time, m_currentRainValueAccumulationSum));
                }
                m_currentRainValueAccumulationSum = new List<double?>();
                m_currentRainValueAccumulationSum.Clear();
                // Error flags reset with each day and take the date of the grid that opened it.
                m_missingRainDates = new Tuple<DateTime, bool>[m_rainGaugeNames.Length];
                for (int i = 0; i < m_rainGaugeNames.Length; i++)
                {
                    var date = radolanGrid.Time;
                    m_currentRainValueAccumulationSum.Add(0);
                    m_missingRainDates[i] = new Tuple<DateTime, bool>(new DateTime(date.Year, date.Month, date.Day), false);
                }
            }

            for (int i = 0; i < m_rainGaugeNames.Length; i++)
            {
                // After a cell reports an error, no later grid of that day is added for that
                // gauge. Unless errors are ignored the day becomes Missing; otherwise the sum keeps what it held.
                if (radolanGrid.IsError(m_rainGaugeNames[i].Item2, m_rainGaugeNames[i].Item3))
                {
                    m_missingRainDates[i] = new Tuple<DateTime, bool>(m_missingRainDates[i].Item1, true);
                    if (!m_ignoreErrors)
                    {
                        m_currentRainValueAccumulationSum[i] = Missing;
                    }
                }

                if (!m_missingRainDates[i].Item2)
                {
                    if (m_currentRainValueAccumulationSum[i] != Missing)
                    {
                        // Nullable addition: a null cell value makes the sum null, and it stays
                        // null for the rest of the day.
                        m_currentRainValueAccumulationSum[i] = m_currentRainValueAccumulationSum[i] + radolanGrid[m_rainGaugeNames[i].Item2, m_rainGaugeNames[i].Item3];
                    }
                    else if (!m_ignoreErrors)
                    {
                        m_currentRainValueAccumulationSum[i] = Missing;
                        m_missingRainDates[i] = new Tuple<DateTime, bool>(m_missingRainDates[i].Item1, true);
                    }
                }
            }
        }

        public void ProcessMissingRadolanFile(DateTime dateTime)
        {
            // Same day boundary as ProcessRadolanFile, using the missing hour's time in place of a
            // grid's.
            if (dateTime.Hour == this.StartHour || !m_currentRainValueAccumulationSum.Any())
            {
                if (m_firstRun && dateTime.Hour == this.StartHour)
                {
                    m_firstRun = false;
                }

                if (m_currentRainValueAccumulationSum != null && !m_firstRun)
                {
                    m_rainRecords.Add(new Tuple<DateTime, List<double?>>(dateTime, m_currentRainValueAccumulationSum));
                }
                m_currentRainValueAccumulationSum = new List<double?>();
                m_currentRainValueAccumulationSum.Clear();
                m_missingRainDates = new Tuple<DateTime, bool>[m_rainGaugeNames.Length];
                for (int i = 0; i < m_rainGaugeNames.Length; i++)
                {
                    m_currentRainValueAccumulationSum.Add(0);
                    m_missingRainDates[i] = new Tuple<DateTime, bool>(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day), false);
                }
            }

            for (int i = 0; i < m_rainGaugeNames.Length; i++)
            {
                // A missing hour makes every gauge's day -9999 without setting the flag; the next
                // grid's else branch sets it. With errors ignored, the hour adds nothing.
                if (!m_ignoreErrors)
                {
                    m_currentRainValueAccumulationSum[i] = Missing;
                }
            }
        }

        public void SaveCsv()
        {
            var sb = new StringBuilder();
            sb.AppendLine(CreateHeader_String());
            // Record 0 holds what was gathered before the first call at StartHour, or an empty
            // list if that first call was already at StartHour, so it is dropped.
            if (m_rainRecords.Any())
            {
                m_rainRecords.RemoveAt(0);
            }

            // The day still open is not in m_rainRecords, so it is not written.
            foreach (Tuple<DateTime, List<double?>> t in m_rainRecords)
            {
                // Records carry the time that closed the day, so with StartHour 7 the total closed
                // at 07:00 is labelled with the previous day's date.
                sb.AppendLine(CreateRecord_String(t.Item1.AddDays(-1), t.Item2));
            }

            // If another process holds the file, a message box is shown and nothing is written.
            if (IsFileLocked(m_savePath))
            {
                MessageBox.Show("CSV konnte nicht geschrieben werden.\nBitte überprüfen Sie, ob die Datei bereits in einem anderen Programm (z. B. MS Office Excel)\ngeöffnet wurde.", "CSV konnte nicht geschrieben werden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (File.Exists(m_savePath))
            {
                File.Delete(m_savePath);
            }

            File.WriteAllText(m_savePath, sb.ToString());
        }

        public void Reset()
        {
            // Only the stored days are cleared; running sums, error flags and the first-run state
            // carry over.
            m_rainRecords?.Clear();
        }
        
        /// <summary>
        /// Opening with FileShare.None fails with an IOException while another handle is open, and
        /// that is taken as locked; a file that does not exist counts as free.
        /// </summary>
        protected virtual bool IsFileLocked(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            var file = new FileInfo(path);
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                stream?.Close();
            }
            return false;
        }
    }
}
