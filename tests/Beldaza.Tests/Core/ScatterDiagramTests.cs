/*
 * Feeds point measurements, and in one case a raster, through a project's buffer and checks the
 * scatter points it writes for a diagram. Each test builds a fresh project and adds two sensors of
 * station 1234. It registers a diagram definition naming them, and only then processes data,
 * because the points come out of that processing. Points reads the stored X and Y columns back and
 * joins them per row into "hh:mm x y" strings for comparison.
 */
using System;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// Scatter diagrams: the values of a diagram's two sides become a point where they meet in
    /// time; a disdrometer pairs reflectivity with the intensity in dB at the same time, a ground
    /// gauge's amounts are summed per five minutes and paired with the raster at the block's end.
    /// </summary>
    public class ScatterDiagramTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own project, which
        /// Dispose releases.
        /// </summary>
        private readonly DiagramProject m_project = new DiagramProject();

        public void Dispose()
        {
            m_project.Dispose();
        }

        /// <summary>
        /// Minutes after a fixed 10:00 start, so At(5) is 10:05.
        /// </summary>
        private static DateTime At(int minute)
        {
            return new DateTime(2012, 6, 1, 10, 0, 0).AddMinutes(minute);
        }

        private static void Append(BeldazaRaingaugeFileContent content, IBeldazaPointSensor sensor, int minute, double value)
        {
            // A series is added only for the sensor's first value; later values are appended to
            // it.
            if (content[sensor.CreateGroundSensorName()] == null)
            {
                content.AddTimeSerie(sensor.CreateGroundSensorName());
            }
            content.AppendValue(sensor.CreateGroundSensorName(), new BeldazaRaingaugeTimeSerieValue { Timestamp = At(minute), Measurement = value });
        }

        private string[] Points(string diagramName)
        {
            string[] x = m_project.Values("ScatterDiagramValues", "DiagramId", diagramName, "XQuantity");
            string[] y = m_project.Values("ScatterDiagramValues", "DiagramId", diagramName, "YQuantity");
            for (int i = 0; i < x.Length; i++)
            {
                // Each Y entry starts with the same six-character "hh:mm " time as its X entry, so
                // only Y's value is kept: "10:05 35.0" and "10:05 20.0" join to "10:05 35.0 20.0".
                x[i] += " " + y[i].Substring(6);
            }
            return x;
        }

        [Fact]
        public void DisdrometerPairsReflectivityWithTheIntensityInDecibelAtTheSameTime()
        {
            IBeldazaPointSensor intensity = m_project.AddSensor("1234", BeldazaPointSensorType.Disdrometer, BeldazaGroundMeasurementType.Intensity);
            IBeldazaPointSensor reflectivity = m_project.AddSensor("1234", BeldazaPointSensorType.Disdrometer, BeldazaGroundMeasurementType.Reflectivity);
            IBeldazaDiagrams diagrams = m_project.Application.Logics.Diagrams;
            IScatterDisdrometerDiagramDefinition definition = diagrams.CreateNewScatterDisdrometerDiagramDefinition();
            definition.Name = "disdrometer";
            definition.IntensitySensorId = intensity.ID;
            definition.ReflectivitySensorId = reflectivity.ID;
            diagrams.Add(definition);
            var content = new BeldazaRaingaugeFileContent();
            Append(content, intensity, 5, 100);
            Append(content, intensity, 10, 10);
            Append(content, reflectivity, 5, 35);
            Append(content, reflectivity, 15, 40);

            m_project.Buffer().ProcessPointFileContent(content);

            // Only 10:05 has both quantities. The intensity 100 there shows as 20.0, ten times its
            // base-ten logarithm. 10:10 and 10:15 have one side each and give no point.
            Assert.Equal(new[] { "10:05 35.0 20.0" }, Points("disdrometer"));
        }

        [Fact]
        public void GroundGaugeIsSummedPerFiveMinutesAndPairedWithTheRasterAtTheBlocksEnd()
        {
            IBeldazaPointSensor gauge = m_project.AddSensor("1234", BeldazaPointSensorType.RainGauge, BeldazaGroundMeasurementType.Rainfall);
            IBeldazaPointSensor raster = m_project.AddSensor("1234", BeldazaPointSensorType.RemoteSensor, BeldazaGroundMeasurementType.Rainfall);
            IBeldazaDiagrams diagrams = m_project.Application.Logics.Diagrams;
            IScatterGroundVsRasterDiagramDefinition definition = diagrams.CreateNewScatterGroundVsRasterDiagramDefinition();
            definition.Name = "ground";
            definition.GroundPointSensorIds.Add(gauge.ID);
            definition.RasterPointSensorIds.Add(raster.ID);
            diagrams.Add(definition);
            var buffer = m_project.Buffer();
            var content = new BeldazaRaingaugeFileContent();
            Append(content, gauge, 2, 1.0);
            Append(content, gauge, 4, 0.5);
            Append(content, gauge, 7, 0.7);
            Append(content, gauge, 10, 0.1);
            // The sensor lies in the grid's lower left cell, 250 hundredths of a millimetre.
            IRaster grid = m_project.Grid();

            buffer.ProcessPointFileContent(content);
            buffer.ProcessRaster(grid, At(5));
            buffer.ProcessRaster(grid, At(10));

            // The 10:05 block sums 1.0 and 0.5 to 1.5. The 10:10 block sums 0.7 and 0.1 to 0.8, so
            // a value at minute 10 counts toward the block that ends then. The raster's 250
            // hundredths give 2.5 for both blocks.
            Assert.Equal(new[] { "10:05 1.5 2.5", "10:10 0.8 2.5" }, Points("ground"));
        }
    }
}
