/*
 * Exports the stored diagram values of one catchment or point sensor to a rain file in MD or one
 * of two UVF variants. EportRainSeries drives the flow. It lists sources that have timestamped
 * rows in TimeDiagramValues and lets the user choose one in a form. It then loads and sorts that
 * source's rows and turns them into a series of differences with a 5- or 60-minute interval width.
 * An adapter for the location is built from the source, and the chosen exporter writes the file.
 * Structure and Settings must be set beforehand. The last export directory is kept in the
 * settings.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Itwh.Basestructures;
using Itwh.ImportExport;
using Itwh.ImportExport.Adapters;
using Itwh.ImportExport.MD;
using Itwh.ImportExport.UVF;
using FenteLio;
using MelvoMex.Dataset;
using MelvoMex.Gui;
using MelvoMex.Utils;
using Beldaza.Core.Properties;
using FenteLio.MelvoMex;
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;
using System;
using System.IO;


namespace Beldaza.Core.Export
{
    public class BeldazaRainSeriesExporter
    {
        public IBeldazaStructure Structure { get; set; }
        public IBeldazaSettings Settings { get; set; }

        /// <summary>
        /// Interval widths in minutes. GetIntervalWidth returns only one of these two values.
        /// </summary>
        private const int FIVE_MINUTES_INTERVAL_WIDTH = 5;
        private const int HOUR_INTERVAL_WIDTH = 60;

        /// <summary>
        /// Exportable sources are collected before the dialog opens. The stored last directory is
        /// used unless it no longer exists, in which case the current directory is used. Cancelling
        /// the form, or declining to overwrite an existing file, returns without writing. Any
        /// exception thrown before the export finishes propagates, so the settings are saved only
        /// after a successful write.
        /// </summary>
        public void EportRainSeries()
        {
            var exportableSensors = GetExportableSensors();
            Settings.Load();
            var path = Settings.StoredSettings.General.ExportRainFilesLastPath;
            ExportType exportType;
            ExportableRaindataSource selectedExportableSensor;
            string filePath;
            DateTime beginOutput, endOutput;

            if (!Directory.Exists(path))
            {
                path = Directory.GetCurrentDirectory();
            }
            using (var form = new BeldazaRainSeriesExportForm(exportableSensors, path))
            {
                form.ShowDialog();
                if (form.DialogResult != DialogResult.OK)
                {
                    return;
                }
                exportType = form.ExportType;
                selectedExportableSensor = form.RainDataSourceToExport;
                filePath = form.FilePath;
                beginOutput = form.BeginOutput;
                endOutput = form.EndOutput;
            }
            if (File.Exists(filePath) &&
                MessageBox.Show(Resources.OVERWRITE_EXISTING_FILE, "", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Validation happens before anything is written. A missing selection throws in
            // GetTimeSeriesValues, and fewer than two values throws through GetIntervalWidth
            // inside GetRegenreiheApdater.
            var timeSeriesValues = GetTimeSeriesValues(selectedExportableSensor);
            var regenreiheApdater = GetRegenreiheApdater(timeSeriesValues);
            var regenschreiberApdapter = GetRegenschreiberApdapter(selectedExportableSensor);

            ExportRegen(regenreiheApdater, regenschreiberApdapter, filePath, beginOutput, endOutput, exportType);

            var fileInfo = new FileInfo(filePath);
            // Stores the directory of the written file, not the file itself, as the next starting
            // path.
            Settings.StoredSettings.General.ExportRainFilesLastPath = fileInfo.DirectoryName;
            Settings.Save();
            Structure.ApplicationContext.ShowInfoMessage(Resources.EXPORT_FINISHED);
        }

        /// <summary>
        /// Filters TimeDiagramValues on Source, cast to short, and on SensorId. Rows with a null
        /// Timestamp or Quantity are skipped. The result is sorted ascending by time, which the
        /// differences and the interval width computed later depend on.
        /// </summary>
        private IList<TimeSeriesValue> GetTimeSeriesValues(ExportableRaindataSource source)
        {
            if (source == null)
            {
                throw new ValidationException(Resources.NO_DIAGRAM_SPECIFIED);
            }
            var databaseElement = Structure["TimeDiagramValues"];
            var conditionSource = QueryConstructor.FieldEquals(databaseElement, "Source", (short)source.SourceType);
            var conditionSensorId = QueryConstructor.FieldEquals(databaseElement, "SensorId", source.SensorId);
            var condition = QueryConstructor.And(conditionSource, conditionSensorId);
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, condition);

            var timeSeriesValues = new List<TimeSeriesValue>();
            using (var cursor = SmartRowCursor.MakeSearchCursor(databaseElement, filter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    var timestamp = databaseElement.GetNullableRowValue<DateTime>(row, "Timestamp");
                    if (!timestamp.HasValue)
                    {
                        continue;
                    }
                    var value = databaseElement.GetNullableRowValue<double>(row, "Quantity");
                    if (!value.HasValue)
                    {
                        continue;
                    }
                    timeSeriesValues.Add(new TimeSeriesValue { Time = timestamp.Value, Value = value.Value });
                }
            }

            timeSeriesValues.Sort();
            return timeSeriesValues;
        }

        /// <summary>
        /// Orders by Time only. CompareTo casts its argument, so it only works against other
        /// instances of this type, as it is used by Sort here.
        /// </summary>
        private class TimeSeriesValue : IComparable
        {
            public DateTime Time { get; set; }
            public double Value { get; set; }

            public int CompareTo(object obj)
            {
                var other = (TimeSeriesValue) obj;
                return DateTime.Compare(this.Time, other.Time);
            }
        }

        private bool ResultsExistForSensor(ExportableRaindataSource source, HashSet<string> availableSources)
        {
            string name = this.GetKeyName(source);
            return availableSources.Contains(name);
        }

        /// <summary>
        /// Builds the key "C" plus the id for catchments and "P" plus the id for any other source.
        /// For example, a catchment named "North" gives "CNorth". This must match the key built in
        /// GetAvailableSensors.
        /// </summary>
        private string GetKeyName(ExportableRaindataSource source)
        {
            if (source.SourceType == BeldazaDiagramValueSource.Catchment)
            {
                return "C" + source.SensorId;
            }
            else
            {
                return "P" + source.SensorId;
            }
        }

        /// <param name="result">list of sensors and catchments for which time series are available</param>
        /// <param name="begins">for each sensor/catchment in result: minimal time</param>
        /// <param name="ends">for each sensor/catchment in result: maximum time</param>
        private void GetAvailableSensors(out HashSet<string> result, out Dictionary<string, DateTime> begins, out Dictionary<string, DateTime> ends)
        {
            // One pass over every row of TimeDiagramValues. A row with a null Source also gets a
            // "P" key.
            result = new HashSet<string>();
            begins = new Dictionary<string, DateTime>();
            ends = new Dictionary<string, DateTime>();

            var databaseElement = Structure["TimeDiagramValues"];
            using (var cursor = SmartRowCursor.MakeSearchCursor(databaseElement, null, true))
            {
                foreach (var row in cursor.Rows)
                {
                    var sensorId = databaseElement.GetRowValue<string>(row, "SensorId");
                    var source = databaseElement.GetNullableRowValue<BeldazaDiagramValueSource>(row, "Source");
                    var key = (source == BeldazaDiagramValueSource.Catchment) ? "C" + sensorId : "P" + sensorId;

                    // The key is added before the timestamp check. A key whose rows all lack a
                    // timestamp therefore appears in result but in neither dictionary.
                    result.Add(key);

                    var timestamp = databaseElement.GetNullableRowValue<DateTime>(row, "Timestamp");
                    if (timestamp == null)
                    {
                        continue;
                    }
                    // Keeps the earliest and latest timestamp per key. For example, rows at 10:05,
                    // 10:00 and 10:10 give a begin of 10:00 and an end of 10:10.
                    if (!begins.ContainsKey(key))
                    {
                        begins.Add(key, timestamp.Value); 
                    }
                    else if (timestamp.Value < begins[key])
                    {
                        begins[key] = timestamp.Value;
                    }

                    if (!ends.ContainsKey(key))
                    {
                        ends.Add(key, timestamp.Value); 
                    }
                    else if (timestamp.Value > ends[key])
                    {
                        ends[key] = timestamp.Value;
                    }
                }
            }
        }

        private IList<ExportableRaindataSource> GetExportableSensors()
        {
            var allSensors = new List<ExportableRaindataSource>();

            var catchmentElement = Structure["Catchments"];
            var pointSensorElement = Structure["PointSensors"];

            using (var cursor = SmartRowCursor.MakeSearchCursor(catchmentElement, null, true))
            {
                foreach (var feature in cursor.Features)
                {
                    var name = catchmentElement.GetRowValue<string>(feature, "Name");
                    // A catchment's location is the centroid of its polygon, read through IArea.
                    var polygon = (IArea)feature.Shape;
                    allSensors.Add(new ExportableRaindataSource
                        {
                            SourceType = BeldazaDiagramValueSource.Catchment,
                            SensorId = name,
                            Station = "XXXX",
                            Location = polygon.Centroid
                        }
                    );
                }
            }

            // Only point sensors whose SensorType is null or 0 are listed.
            string query = QueryConstructor.FieldIsNullOrEquals(pointSensorElement, "SensorType", 0);
            var filter = GdbUtils.CreateQueryFilter(string.Empty, query);
            using (var cursor = SmartRowCursor.MakeSearchCursor(pointSensorElement, filter, true))
            {
                foreach (var feature in cursor.Features)
                {
                    string station = pointSensorElement.GetRowValue<string>(feature, "Station");
                    var name = pointSensorElement.GetRowValue<string>(feature, "Name");
                    var point = (IPoint)feature.ShapeCopy;
                    allSensors.Add(new ExportableRaindataSource
                        {
                            SourceType = BeldazaDiagramValueSource.PointSensor,
                            SensorId = name,
                            Station = station,
                            Location = point
                        }
                    );
                }
            }
            HashSet<string> resultsForSensors;
            Dictionary<string, DateTime> begins, ends;
            GetAvailableSensors(out resultsForSensors, out begins, out ends);
            var results = new List<ExportableRaindataSource>();
            // A source is kept only if it has rows with a timestamp. Its Begin and End come from
            // those rows.
            foreach (var s in allSensors)
            {
                string key = GetKeyName(s);
                if (this.ResultsExistForSensor(s, resultsForSensors) && begins.ContainsKey(key))
                {
                    // A key whose rows all have a null timestamp has no begin or end and is skipped
                    // (see above).
                    s.Begin = begins[key];
                    s.End = ends[key];
                    results.Add(s);
                }
            }
            // Sorted by the ordering that ExportableRaindataSource itself defines.
            results.Sort();
            return results;

        }

        /// <summary>
        /// A null or empty path throws before any exporter is used. Md selects the MD writer, Uvf
        /// selects the UVF writer with false, and any other type selects the UVF writer with true.
        /// </summary>
        private void ExportRegen(RegenreiheAdapter reihe, 
                                 RegenschreiberAdapter schreiber, 
                                 string filePath,
                                 DateTime begin,
                                 DateTime end,
                                 ExportType exportType)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ValidationException(Resources.EMPTY_FILE_PATH_NOT_ALLOWED);
            }

            IRegenExporter regenExporter;
            if (exportType == ExportType.Md)
            {
                regenExporter = new ExportRegenMdCore(schreiber, reihe, begin, end, filePath);
            }
            else if (exportType == ExportType.Uvf)
            {
                regenExporter = new ExportRegenUvfCore(schreiber, reihe, begin, end, filePath, false);
            }
            else
            {
                regenExporter = new ExportRegenUvfCore(schreiber, reihe, begin, end, filePath, true);
            }

            string message;
            // For MD only, the interval width and begin time are checked before writing. On
            // failure, the returned message gets a blank line and the resource text appended, and
            // it is thrown as a ValidationException.
            if (exportType == ExportType.Md &&
                !MdImportExportHelper.CheckTimeMoeglichK(reihe.Intervallbreite, begin, out message))
            {
                message += Environment.NewLine;
                message += Environment.NewLine;
                message += Resources.MD_EXPORT_OF_DIAGRAMS_FROM_RADOLAN_DATA_IS_NOT_POSSIBLE;
                throw new ValidationException(message);
            }

            // Import/export library errors from writing are rethrown as ValidationException with
            // the same message.
            try
            {
                regenExporter.WriteFile();
            }
            catch (ItwhImportExportCoreException e)
            {
                throw new ValidationException(e.Message);
            }
        }

        private RegenschreiberAdapter GetRegenschreiberApdapter(ExportableRaindataSource dataSource)
        {
            // Z is taken from the location as well, so a catchment uses its centroid's Z.
            return new RegenschreiberAdapter
            {
                Name = dataSource.SensorId,
                Station = dataSource.Station,
                Kommentar = "",
                XKoordinate = dataSource.Location.X,
                YKoordinate = dataSource.Location.Y,
                ZKoordinate = dataSource.Location.Z,
            };
        }

        /// <summary>
        /// The first value is kept as it is, and each later entry is the difference from the
        /// previous value at the later time. For example, values 2.0, 2.5 and 4.0 at 10:00, 10:05
        /// and 10:10 become 2.0, 0.5 and 1.5.
        /// </summary>
        private RegenreiheAdapter GetRegenreiheApdater(IList<TimeSeriesValue> values)
        {
            var intervalWidth = GetIntervalWidth(values);

            var regenreiheApdater = new RegenreiheAdapter
            {
                Intervallbreite = intervalWidth,
                Kommentar = "",
                Niederschlag = new List<ItwhKeyValuePair<DateTime, double?>>(),
            };

            if (values.Count > 0)
            {
                regenreiheApdater.Niederschlag.Add(new ItwhKeyValuePair<DateTime, double?>(values[0].Time, values[0].Value));
            }

            for (int i = 0; i < values.Count - 1; i++)
            {
                double relativeValue = values[i + 1].Value - values[i].Value;
                regenreiheApdater.Niederschlag.Add(new ItwhKeyValuePair<DateTime, double?>(values[i + 1].Time, relativeValue));
            }

            return regenreiheApdater;
        }

        /// <summary>
        /// Fewer than two values throws. Gaps are whole minutes, rounded down. If the first gap is
        /// 5 minutes or less, the method returns 5 at once. Otherwise, the smallest of all gaps
        /// decides: 5 or less gives 5, and anything larger gives 60. For example, gaps of 15 and 10
        /// minutes give 60, while gaps of 15 and 4 minutes give 5.
        /// </summary>
        private int GetIntervalWidth(IList<TimeSeriesValue> values)
        {
            if (values.Count < 2)
            {
                throw new ValidationException(Resources.TIME_SERIES_MUST_CONTAIN_AT_LEAST_TWO_VALUES);
            }
            int smallestIntervalWidth = Convert.ToInt32(Math.Floor((values[1].Time - values[0].Time).TotalMinutes));
            if (smallestIntervalWidth <= FIVE_MINUTES_INTERVAL_WIDTH)
            {
                return FIVE_MINUTES_INTERVAL_WIDTH;
            }
            for (int i = 1; i < values.Count - 1; i++)
            {
                int intervalWidth = Convert.ToInt32(Math.Floor((values[i+1].Time - values[i].Time).TotalMinutes));
                smallestIntervalWidth = Math.Min(smallestIntervalWidth, intervalWidth);
            }

            if (smallestIntervalWidth <= FIVE_MINUTES_INTERVAL_WIDTH)
            {
                return FIVE_MINUTES_INTERVAL_WIDTH;
            }
            return HOUR_INTERVAL_WIDTH;
        }

    }
}
