/*
 * Uploads point measurement files into the PointSensorTimeSeries table when animation starts. Each
 * file, in the given ascending order, passes through the definition's event processor. The
 * resulting file is read by a raingauge reader filtered to every point sensor and to the
 * definition's start and end. Each reading is inserted as a row. PointSensors, Settings,
 * Structure, AnimatableDefinition and ProgressBar must be set first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Animation;
using FenteLio;
using FenteLio.MelvoMex;
using Beldaza.Core;
using MelvoMex.Utils;
using MelvoMex.Dataset;
using System.IO;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    /// <summary>
    /// Executes a batch upload of available files chosen by an <see cref="IBeldazaFileUploadSelector"/>,
    /// when an animation starts.
    /// </summary>
    public class BeldazaPointMeasurementsDataBatchUploader : BeldazaAnimationDataBatchUploader
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="BeldazaPointMeasurementsDataBatchUploader"/> class.
        /// </summary>
        public BeldazaPointMeasurementsDataBatchUploader()
        {
        }

        #endregion Constructor

        #region Public setters

        /// <summary>
        /// Gets or sets the animated point sensors.
        /// </summary>
        /// <value>The animated point sensors.</value>
        public IList<IBeldazaPointSensor> PointSensors { get; set; }

        #endregion Public setters

        #region Protected methods

        /// <summary>
        /// Uploads the files in ascending order.
        /// </summary>
        /// <param name="filesToUploadInAscendingOrder">The files to upload in ascending order.</param>
        protected override void UploadFiles(IList<IBeldazaFileName> filesToUploadInAscendingOrder)
        {
            IBeldazaFileName pointMeasurementFile;
            foreach (IBeldazaFileName fileName in filesToUploadInAscendingOrder)
            {
                try
                {
                    // If ProcessChanged throws, CleanUpChanged is not called, because the inner
                    // try has not yet started. Once it succeeds, cleanup runs whether or not the
                    // upload fails.
                    pointMeasurementFile = AnimatableDefinition.EventProcessor.ProcessChanged(fileName);
                    try
                    {
                        UploadFile(pointMeasurementFile);
                    }
                    finally
                    {
                        AnimatableDefinition.EventProcessor.CleanUpChanged(pointMeasurementFile);
                    }
                }
                catch (IOException e)
                {
                    // Only IOException is caught: that file is skipped, its error is kept in
                    // FileSystemExceptionsThrownDuringUploading, and the loop continues. Any other
                    // exception ends the whole batch.
                    Trace.WriteLine(e.ToString());
                    FileSystemExceptionsThrownDuringUploading.Add(e);
                }
                // Runs after a successful upload and after a caught IOException alike, so the bar
                // advances once per input file.
                ProgressBar.Step();
            }
        }

        #endregion Protected methods

        #region Private methods

        private void UploadFile(IBeldazaFileName fileName)
        {
            IBeldazaRaingaugeFileContent fileContent = ReadFileContent(fileName);
            SaveContentInDatabase(fileContent);
        }

        private void SaveContentInDatabase(IEnumerable<IBeldazaRaingaugeTimeSerie> fileContent)
        {
            // Duplicate ground sensor names make ToDictionary throw. A series whose name matches
            // no sensor throws KeyNotFoundException at the lookup below.
            var dictionary =
                PointSensors.ToDictionary(s => s.CreateGroundSensorName());

            IDatabaseElement table = Structure["PointSensorTimeSeries"];
            using (SmartRowCursor cursor = SmartRowCursor.MakeInsertCursor(table.EsriTable))
            {
                foreach (IBeldazaRaingaugeTimeSerie timeSerie in fileContent)
                {
                    IBeldazaPointSensor sensor = dictionary[timeSerie.SensorName];

                    foreach (IBeldazaRaingaugeTimeSerieValue value in timeSerie.Values)
                    {

                        IRowBuffer buffer = GdbUtils.CreateRowBuffer(table.EsriTable);
                        // Rows are keyed by sensor ID, the same field
                        // BeldazaPointMeasurementTimeSerieDataset uses as its parent ID.
                        table.SetRowValue(buffer, "MeasurementName", sensor.ID);
                        table.SetRowValue(buffer, "Timestamp", value.Timestamp);
                        table.SetRowValue(buffer, "Quantity", value.Measurement);
                        cursor.InsertRow(buffer);

                    }
                }
            }
        }

        private IBeldazaRaingaugeFileContent ReadFileContent(IBeldazaFileName fileName)
        {
            IBeldazaRaingaugeFileReader fileReader;
            fileReader = BeldazaRaingaugeFileReaderFactory.Default.CreateFileReader(fileName.FilePath, Settings.RaingaugeData.SourceType, Settings.RaingaugeData.TimeZone);

            // Read once per file. With the realtime definition the window moves with the timer
            // between files, and GetAnimatableStart throws when no realtime duration is set.
            DateTime start = AnimatableDefinition.GetAnimatableStart();
            DateTime end = AnimatableDefinition.GetAnimatableEnd();

            foreach (IBeldazaPointSensor pointMeasurement in PointSensors)
            {
                // Every sensor gets the same window. Unlike the dynamic updater, no check against
                // rows already stored is made, so readings already in the table are inserted
                // again.
                fileReader.Filter.AddFilter(new BeldazaGroundMeasurementFilter(pointMeasurement.CreateGroundSensorName()) { Start = start, End = end });
            }

            IBeldazaRaingaugeFileContent fileContent = fileReader.ReadValues(fileName.FilePath);
            return fileContent;
        }
        #endregion Private methods
    }
}
