using System;
using System.IO;
using System.Linq;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// Rain-gauge files read as the diagrams read them: the reader for the settings' source type
    /// and time zone, filtered to a sensor and a window; the station comes from the file name,
    /// times become UTC, and the series is closed with zeros at the file's interval width.
    /// </summary>
    public class RaingaugeFileReaderTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("gauge");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        private string[] Read(string fileName, string content, RaingaugeDataSourceType sourceType, RaingaugeDataTimeZone timeZone)
        {
            string path = Path.Combine(m_folder, fileName);
            File.WriteAllText(path, content);
            IBeldazaRaingaugeFileReader reader = BeldazaRaingaugeFileReaderFactory.Default.CreateFileReader(path, sourceType, timeZone);
            reader.Filter.AddFilter(new BeldazaGroundMeasurementFilter("1234", BeldazaGroundMeasurementType.Rainfall)
                                    { Start = new DateTime(2012, 6, 1), End = new DateTime(2012, 6, 2) });
            IBeldazaRaingaugeFileContent content2 = reader.ReadValues(path);
            return content2.Single().Values.Select(v => string.Format("{0:HH:mm} {1:0.0}", v.Timestamp, v.Measurement)).ToArray();
        }

        [Fact]
        public void MdFileIsReadInUtcWithItsGapsFilledWithZeros()
        {
            // Summer time in Germany: two hours ahead of UTC.
            string[] values = Read("n1234n01.dat",
                                   "Station: 1234\nIntervallbreite: 5\nBeginn: 01.06.2012 10:00\nEnde: 01.06.2012 10:30\n" +
                                   "01.06.2012 10:05 0.200\n01.06.2012 10:10 0.400\n01.06.2012 10:20 0.100\n",
                                   RaingaugeDataSourceType.Md, RaingaugeDataTimeZone.MezWithDaylightSaving);

            Assert.Equal(new[] { "08:00 0.0", "08:05 0.2", "08:10 0.4", "08:15 0.0", "08:20 0.1", "08:25 0.0", "08:30 0.0" }, values);
        }

        [Fact]
        public void UvfSumFileIsReadAsTheAmountsBetweenItsRunningSums()
        {
            // Central European standard time all year: one hour ahead of UTC, also in summer.
            string[] values = Read("1234_2012.uvf",
                                   "$sb Mess-Groesse: Niederschlag\n*Z\n" +
                                   "Niederschlag   mm             2000 2000\n" +
                                   "1234                0.000     0.000     0.000\n" +
                                   "12060110001206011030\n" +
                                   "1206011005     0.200\n1206011010     0.600\n1206011015     0.600\n",
                                   RaingaugeDataSourceType.UvfSum, RaingaugeDataTimeZone.MezNoDaylightSaving);

            Assert.Equal(new[] { "09:00 0.0", "09:05 0.2", "09:10 0.4", "09:15 0.0", "09:20 0.0", "09:25 0.0", "09:30 0.0" }, values);
        }
    }
}
