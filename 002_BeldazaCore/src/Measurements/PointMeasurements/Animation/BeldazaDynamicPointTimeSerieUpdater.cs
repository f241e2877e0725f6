/*
 * Appends only new readings from a raingauge file to the target time series table. For each sensor
 * it finds the latest stored Timestamp under that sensor's MeasurementName. It then tells the file
 * reader to keep only values after that moment and inserts what the reader returns as rows.
 * TargetElement, Sensors and Settings must all be set before Upload, since every step reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core;
using MelvoMex.Utils;
using MelvoMex.Dataset;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public class BeldazaDynamicPointTimeSerieUpdater
    {
        #region Public setters

        public IDatabaseElement TargetElement { get; set; }

        public IList<IBeldazaPointSensor> Sensors { get; set; }

        public IBeldazaSettingsVersion Settings { get; set; }

        #endregion

        #region Public methods

        public void Upload(string filePath)
        {
            IList<BeldazaUpperPointTimeSerieBoundary> upperBoundaries;
            upperBoundaries = GetUpperBoundaries();
            // With no sensors there are no boundaries, so the file is neither read nor written.
            if (upperBoundaries.Count == 0)
            {
                return;
            }

            IBeldazaRaingaugeFileContent fileContent;
            fileContent = ReadFileContent(filePath, upperBoundaries);

            SaveContentInDatabase(fileContent);
        }

        #endregion Public methods

        #region Private methods

        private IList<BeldazaUpperPointTimeSerieBoundary> GetUpperBoundaries()
        {
            List<BeldazaUpperPointTimeSerieBoundary> upperBoundaries = new List<BeldazaUpperPointTimeSerieBoundary>();

            foreach (IBeldazaPointSensor pointMeasurement in Sensors)
            {
                IQueryFilter queryFilter = 
                    GdbUtils.CreateQueryFilter(
                        QueryConstructor.MakeFieldsList(TargetElement, true, false, new [] { "Timestamp", "MeasurementName" }),
                        QueryConstructor.FieldEquals(TargetElement, "MeasurementName", pointMeasurement.ID));

                // A sensor with no stored rows gets DateTime.MinValue here, so its filter starts
                // one second after MinValue and accepts the file's values from the start.
                DateTime maxDate = GdbUtils.GetValuesFromTable<DateTime>(
                                       TargetElement.EsriTable, queryFilter,
                                       TargetElement.Fields.FindEsriIndex("Timestamp"), true).DefaultIfEmpty(DateTime.MinValue).Max();

                // The boundary is keyed by the ground sensor name, which the file filter and file
                // content use, while the query above matched on the sensor ID.
                upperBoundaries.Add(new BeldazaUpperPointTimeSerieBoundary(pointMeasurement.CreateGroundSensorName(), maxDate));
            }
            return upperBoundaries;
        }

        private IBeldazaRaingaugeFileContent ReadFileContent(string filePath, IList<BeldazaUpperPointTimeSerieBoundary> upperBoundaries)
        {
            IBeldazaRaingaugeFileReader fileReader;
            fileReader = BeldazaRaingaugeFileReaderFactory.Default.CreateFileReader(filePath, Settings.RaingaugeData.SourceType, Settings.RaingaugeData.TimeZone);

            foreach (BeldazaUpperPointTimeSerieBoundary boundary in upperBoundaries)
            {
                // Start is one second past the stored maximum, so a reading already saved at
                // 10:00:00 is not read again and the earliest accepted one is 10:00:01. End is
                // left open.
                fileReader.Filter.AddFilter(new BeldazaGroundMeasurementFilter(boundary.SensorName) {Start = boundary.MaxDate.AddSeconds(1), End = DateTime.MaxValue});
            }

            IBeldazaRaingaugeFileContent fileContent = fileReader.ReadValues(filePath);
            return fileContent;
        }

        private void SaveContentInDatabase(IEnumerable<IBeldazaRaingaugeTimeSerie> fileContent)
        {
            // ToDictionary throws if two sensors produce the same ground sensor name, and the
            // lookup below throws KeyNotFoundException for a series whose name matches no sensor.
            var dictionary =
                Sensors.ToDictionary(s => s.CreateGroundSensorName());

            using(SmartRowCursor cursor = SmartRowCursor.MakeInsertCursor(TargetElement.EsriTable))
            {
                foreach (IBeldazaRaingaugeTimeSerie timeSerie in fileContent)
                {
                    IBeldazaPointSensor sensor = dictionary[timeSerie.SensorName];

                    foreach (IBeldazaRaingaugeTimeSerieValue value in timeSerie.Values)
                    {
                        IRowBuffer buffer = GdbUtils.CreateRowBuffer(TargetElement.EsriTable);

                        // Rows are stored under the sensor ID, matching the query in
                        // GetUpperBoundaries, not under the ground sensor name used to read the
                        // file.
                        TargetElement.SetRowValue(buffer, "MeasurementName", sensor.ID);
                        TargetElement.SetRowValue(buffer, "Timestamp", value.Timestamp);
                        TargetElement.SetRowValue(buffer, "Quantity", value.Measurement);
                        cursor.InsertRow(buffer);
                    }
                }
            }
        }

        #endregion Private methods
    }
}
