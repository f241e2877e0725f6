/*
 * Checks the running totals that time diagrams store for point sensors. The data comes either from
 * a gauge file read when the historic animation starts, or from content fed into the buffer
 * directly. Each test adds sensors to a fresh project and registers a time diagram for them before
 * data arrives. It then reads the stored quantities back as "hh:mm value" strings.
 */
using System;
using System.IO;
using Beldaza.Core.Diagrams.Animation;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using Beldaza.Core.Model.PointSensors;
using FenteLio;
using MelvoMex.ProgressBar;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// Time diagrams: a rain gauge's amounts are charted as running totals; old rows expire, and
    /// the totals that remain start again from the last expired one.
    /// </summary>
    public class TimeDiagramTests : IDisposable
    {
        private readonly DiagramProject m_project = new DiagramProject();

        public void Dispose()
        {
            m_project.Dispose();
        }

        private string[] Values(IBeldazaPointSensor sensor)
        {
            return m_project.Values("TimeDiagramValues", "SensorId", sensor.ID, "Quantity");
        }

        /// <summary>
        /// Arguments are taken in pairs, minutes after 10:00 then amount, so the count must be
        /// even; for example, (5, 0.2, 10, 0.4) gives values at 10:05 and 10:10.
        /// </summary>
        private static IBeldazaRaingaugeFileContent Content(IBeldazaPointSensor sensor, params double[] minutesAndValues)
        {
            var content = new BeldazaRaingaugeFileContent();
            content.AddTimeSerie(sensor.CreateGroundSensorName());
            for (int i = 0; i < minutesAndValues.Length; i += 2)
            {
                content.AppendValue(sensor.CreateGroundSensorName(), new BeldazaRaingaugeTimeSerieValue
                {
                    Timestamp = new DateTime(2012, 6, 1, 10, 0, 0).AddMinutes(minutesAndValues[i]),
                    Measurement = minutesAndValues[i + 1]
                });
            }
            return content;
        }

        [Fact]
        public void HistoricSnapshotChartsTheGaugeFilesRunningTotals()
        {
            IBeldazaPointSensor gauge = m_project.AddSensor("1234", BeldazaPointSensorType.RainGauge, BeldazaGroundMeasurementType.Rainfall);
            m_project.AddTimeDiagram(gauge);
            // The gauge file for station 1234 sits in the project's gauges folder. Its header
            // spans 10:00 to 10:15, followed by three amounts.
            File.WriteAllText(Path.Combine(m_project.Folder, "gauges", "n1234n01.dat"),
                              "Station: 1234\nIntervallbreite: 5\nBeginn: 01.06.2012 10:00\nEnde: 01.06.2012 10:15\n" +
                              "01.06.2012 10:05 0.200\n01.06.2012 10:10 0.400\n01.06.2012 10:15 0.100\n");
            var factory = new BeldazaDiagramAnimatableFactory { Application = m_project.Application };
            IBeldazaPointAndRasterAnimatable animatable = factory.CreateAnimatable();
            animatable.Definition = factory.CreateAnimatableDefinition();
            IBeldazaSettingsVersion settings = m_project.Application.Settings.StoredSettings;
            animatable.RasterFileService = m_project.Application.Logics.FileServiceFactory.CreateRasterService(settings);
            animatable.PointFileService = m_project.Application.Logics.FileServiceFactory.CreatePointMeasurementsService(settings);

            animatable.CreateStartSnapshot(new DummyProgressBar());

            // The 10:00 start row is 0.0, followed by 0.2, then 0.2 + 0.4 = 0.6, then 0.6 + 0.1 =
            // 0.7.
            Assert.Equal(new[] { "10:00 0.0", "10:05 0.2", "10:10 0.6", "10:15 0.7" }, Values(gauge));
        }

        [Fact]
        public void ExpiryRestartsTheTotalsOfRainfallButLeavesIntensitiesAsTheyAre()
        {
            IBeldazaPointSensor rainfall = m_project.AddSensor("1234", BeldazaPointSensorType.RainGauge, BeldazaGroundMeasurementType.Rainfall);
            IBeldazaPointSensor intensity = m_project.AddSensor("1234", BeldazaPointSensorType.RainGauge, BeldazaGroundMeasurementType.Intensity);
            m_project.AddTimeDiagram(rainfall, intensity);
            var buffer = m_project.Buffer();
            buffer.ProcessPointFileContent(Content(rainfall, 5, 0.2, 10, 0.4, 15, 0.1));
            buffer.ProcessPointFileContent(Content(intensity, 5, 2.4, 10, 4.8));

            // Rows before 10:10 expire, and the 10:10 row is kept.
            buffer.RemoveExpired(new DateTime(2012, 6, 1, 10, 10, 0));
            buffer.ProcessPointFileContent(Content(rainfall, 20, 0.3));

            // The rainfall totals were 0.2, 0.6 and 0.7. With the 10:05 row gone, its 0.2 is taken
            // off, giving 0.4 and 0.5, and the new 0.3 at 10:20 brings the total to 0.8.
            // Intensities are not summed, so 4.8 stays as it was.
            Assert.Equal(new[] { "10:10 0.4", "10:15 0.5", "10:20 0.8" }, Values(rainfall));
            Assert.Equal(new[] { "10:10 4.8" }, Values(intensity));
        }

        [Fact]
        public void ExpiryDropsOldRowsAlsoWhenNothingIsAggregated()
        {
            IBeldazaPointSensor intensity = m_project.AddSensor("1234", BeldazaPointSensorType.RainGauge, BeldazaGroundMeasurementType.Intensity);
            m_project.AddTimeDiagram(intensity);
            var buffer = m_project.Buffer();
            buffer.ProcessPointFileContent(Content(intensity, 5, 2.4, 10, 4.8));

            buffer.RemoveExpired(new DateTime(2012, 6, 1, 10, 10, 0));

            // With only intensities present, expiry still drops the 10:05 row.
            Assert.Equal(new[] { "10:10 4.8" }, Values(intensity));
        }
    }
}
