/*
 * Tests how raster files are named and listed. The simple parser turns a name's date and time
 * parts into a timestamp, and the COSMO parser adds the lead hours. The factory builds services
 * from a settings version whose historic, realtime and forecast paths all lie under one test
 * folder. Put lays out files in the folder tree, and the tests check which files a time window
 * returns and in what order.
 */
using System;
using System.IO;
using System.Linq;
using Beldaza.Core.FileSystem;
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Settings;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The raster files that an animation reads: names parsed to times, the year/day folder tree
    /// walked for a time window, realtime and forecast folders joined into one list.
    /// </summary>
    public class RasterFileServiceTests : IDisposable
    {
        private readonly string m_root = TestFolder.Create("files");

        public void Dispose()
        {
            TestFolder.Delete(m_root);
        }

        private string Put(params string[] parts)
        {
            // Put("2012", "2012_12_31", name) gives root/2012/2012_12_31/name, and its folders are
            // created first.
            string path = Path.Combine(new[] { m_root }.Concat(parts).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The content is not a whole grid; the listing tests need only the files to exist with
            // their names.
            File.WriteAllText(path, "ncols 1");
            return path;
        }

        [Fact]
        public void RasterNamesGiveTheirTimeAndSource()
        {
            var parser = new BeldazaSimpleRasterFileNameParser { DynamicSource = DynamicDataSource.RealTime };

            IBeldazaFileName name = parser.GetFileName("/data/2012/2012_05_01/2012_05_01_06_50_sss_cccc.asc");

            Assert.Equal(new DateTime(2012, 5, 1, 6, 50, 0), name.FileTimestamp);
            // A realtime file is valid only at its own timestamp, so its validity end equals the
            // timestamp.
            Assert.Equal(name.FileTimestamp, name.FileValidityEnd);
            Assert.Equal(DynamicDataSource.RealTime, name.DynamicSource);
            Assert.Equal("/data/2012/2012_05_01/2012_05_01_06_50_sss_cccc.asc", name.FilePath);
            // Names of other files: null when their parts are not numbers, an error when too short.
            Assert.Null(parser.GetFileName("/data/read_me_a_b_c.asc"));
            // Day 32 is not a date, so this name also gives null rather than an error.
            Assert.Null(parser.GetFileName("/data/2012_05_32_06_50.asc"));
            // Two parts are too few, and the parser throws a plain Exception.
            Assert.Throws<Exception>(() => parser.GetFileName("/data/2012_05.asc"));
        }

        [Fact]
        public void CosmoNamesAddTheirLeadHours()
        {
            var parser = new BeldazaCosmoRasterFileNameParser();

            // fc03 adds three hours: 06:00 + 3 h = 09:00.
            Assert.Equal(new DateTime(2012, 5, 1, 9, 0, 0),
                         parser.GetFileName("2012_05_01_06_00_tot_prec_fc03.asc").FileTimestamp);
            // A lead part of xx03 instead of fc03 gives null.
            Assert.Null(parser.GetFileName("2012_05_01_06_00_tot_prec_xx03.asc"));
        }

        [Fact]
        public void HistoricServiceListsTheWindowFromYearAndDayFoldersInTimeOrder()
        {
            Put("2012", "2012_12_31", "2012_12_31_06_50_sss_cccc.asc");
            Put("2012", "2012_12_31", "2012_12_31_23_50_sss_cccc.asc");
            // notes.asc lies in a day folder but has no time in its name, so it is left out.
            Put("2012", "2012_12_31", "notes.asc");
            Put("2013", "2013_01_01", "2013_01_01_00_50_sss_cccc.asc");
            Put("2013", "2013_01_01", "2013_01_01_13_50_sss_cccc.asc");
            Put("2013", "2013_01_02", "2013_01_02_00_50_sss_cccc.asc");
            IBeldazaFileService service = new BeldazaFileServiceFactory(null).CreateRasterService(
                Settings(AnimationMode.Historic, RasterDataSource.Radarprocessing), AnimationMode.Historic);

            // The window keeps 23:50, 00:50 and 13:50: 06:50 is before 12:00, 13:50 falls exactly
            // on the end and is kept, and 2 January is past the end.
            var files = service.GetChronologicallyOrderedFiles(new DateTime(2012, 12, 31, 12, 0, 0),
                                                               new DateTime(2013, 1, 1, 13, 50, 0)).ToList();

            Assert.Equal(new[] { new DateTime(2012, 12, 31, 23, 50, 0), new DateTime(2013, 1, 1, 0, 50, 0), new DateTime(2013, 1, 1, 13, 50, 0) },
                         files.Select(f => f.FileTimestamp));
        }

        [Fact]
        public void ForecastAnimationJoinsRealtimeFilesAndLaterForecastFiles()
        {
            Put("realtime", "2012", "2012_05_01", "2012_05_01_10_50_sss_cccc.asc");
            Put("realtime", "2012", "2012_05_01", "2012_05_01_11_50_sss_cccc.asc");
            // The forecast folder is flat, and it repeats the 11:50 file that the realtime tree
            // also holds.
            Put("forecast", "2012_05_01_11_50_sss_cccc.asc");
            Put("forecast", "2012_05_01_12_50_sss_cccc.asc");
            Put("forecast", "2012_05_01_13_50_sss_cccc.asc");
            var settings = Settings(AnimationMode.Forecast, RasterDataSource.Radarprocessing);
            var factory = new BeldazaFileServiceFactory(null);
            DateTime start = new DateTime(2012, 5, 1, 10, 0, 0), end = new DateTime(2012, 5, 1, 14, 0, 0);

            settings.General.Presentation = DataPresentation.AnimatedView;
            var joined = factory.CreateRasterService(settings).GetChronologicallyOrderedFiles(start, end).ToList();

            // The 11:50 file comes only once, from realtime, and forecast files follow only after
            // it.
            Assert.Equal(new[] { 10, 11, 12, 13 }, joined.Select(f => f.FileTimestamp.Hour));
            Assert.Equal(new[] { "RealTime", "RealTime", "Forecast", "Forecast" },
                         joined.Select(f => f.DynamicSource.ToString()));

            // The cumulative presentation sums the forecast alone.
            settings.General.Presentation = DataPresentation.CumulativeRaster;
            var forecast = factory.CreateRasterService(settings).GetChronologicallyOrderedFiles(start, end).ToList();
            // Here the realtime files are left out, and all three forecast files, 11:50 included,
            // are listed.
            Assert.Equal(new[] { 11, 12, 13 }, forecast.Select(f => f.FileTimestamp.Hour));
        }

        private IBeldazaSettingsVersion Settings(AnimationMode mode, RasterDataSource source)
        {
            var settings = new BeldazaSettingsVersion();
            settings.General.AnimationMode = mode;
            settings.General.RasterDataSource = source;
            // The historic root is the test folder itself, and realtime and forecast are
            // subfolders of it.
            settings.Historic.RasterPath = m_root;
            settings.Forecast.RealtimeRasterPath = Path.Combine(m_root, "realtime");
            settings.Forecast.ForecastRasterPath = Path.Combine(m_root, "forecast");
            return settings;
        }
    }
}
