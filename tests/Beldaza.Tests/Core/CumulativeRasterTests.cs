/*
 * Tests two kinds of rain sums. A moving-window sum, built by the factory from a settings
 * version's animation mode, takes three hourly grids and is then cut at a time; the test checks
 * both a cell value and the start of the summed interval. The external generator runs over stored
 * settings and a year/day folder tree with one grid per month, and writes one description file per
 * month. Each test instance owns a fresh folder that is deleted after the test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Beldaza.Core;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Framework;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Raster.Cumulative.ExternalCumulativeRasterGeneration;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The cumulative rain raster of the moving realtime and forecast windows: the grids that fall
    /// out of the window leave the sum. The external cumulative rasters sum a historic period, one
    /// raster a month.
    /// </summary>
    public class CumulativeRasterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes its grids into its own
        /// folder.
        /// </summary>
        private readonly string m_folder = TestFolder.Create("sum");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        /// <summary>An ESRI ASCII grid of 3 columns and 2 rows (first row north), as 006 writes it.</summary>
        private IRasterDataset2 Grid(int hour, string rows)
        {
            // Hour 9 gives 2012_05_01_09_50_sss_cccc.asc, and that same name is then opened from
            // the folder.
            string name = string.Format("2012_05_01_{0:00}_50_sss_cccc.asc", hour);
            // The header fixes 3 columns, 2 rows, a 1000 m cell and the lower-left corner, so rows
            // must supply two lines of three values.
            File.WriteAllText(Path.Combine(m_folder, name),
                              "ncols 3\nnrows 2\nxllcorner 3500000\nyllcorner 5500000\ncellsize 1000\nNODATA_value -9999\n" + rows);
            return (IRasterDataset2) GdbUtils.OpenRasterDataset(m_folder, name);
        }

        private static IBeldazaFileName Name(int hour)
        {
            // The timestamp, not the name's text, places the grid in the sum: after the cut below,
            // the interval starts at Name(11)'s 11:50.
            return new BeldazaFileName(string.Format("2012_05_01_{0:00}_50.asc", hour)) { FileTimestamp = new DateTime(2012, 5, 1, hour, 50, 0) };
        }

        private static IBeldazaAccumulatedRaster Create(AnimationMode mode)
        {
            var settings = new BeldazaSettingsVersion();
            settings.General.AnimationMode = mode;
            return BeldazaCumulatedRasterFactory.Default.CreateAccumulatedRaster(settings);
        }

        [Theory]
        [InlineData(AnimationMode.Realtime)]
        [InlineData(AnimationMode.Forecast)]
        public void MovingWindowSumDropsTheGridsBeforeTheWindow(AnimationMode mode)
        {
            IBeldazaAccumulatedRaster sum = Create(mode);
            sum.AddRaster(Grid(10, "1 1 1\n1 1 1\n"), Name(10));
            sum.AddRaster(Grid(11, "2 2 2\n2 2 2\n"), Name(11));
            sum.AddRaster(Grid(12, "4 4 4\n4 4 4\n"), Name(12));
            // Every grid is uniform, so cell (1, 1) holds 1 + 2 + 4 = 7.
            Assert.Equal(7, sum.GetRasterValue(1, 1));

            // What the dynamic cumulative animatables do every minute.
            ((IBeldazaTimeCutAccumulatedRaster) sum).InvalidateOldData(new DateTime(2012, 5, 1, 11, 0, 0));

            // The cut at 11:00 drops only the 10:50 grid, which leaves 2 + 4 = 6, and the interval
            // then starts at the earliest remaining grid.
            Assert.Equal(6, sum.GetRasterValue(1, 1));
            Assert.Equal(new DateTime(2012, 5, 1, 11, 50, 0), sum.TotalInterval.Start);
        }

        [Fact]
        public void ExternalRastersSplitByMonthEachTakeTheirWholeMonth()
        {
            var application = new BeldazaApplication(new SettingsAtPath { FilePath = Path.Combine(m_folder, "beldaza.xml") })
                                  { ApplicationContext = new BeldazaApplicationContext(new AppRefClass()) };
            IBeldazaSettingsVersion stored = application.Settings.StoredSettings;
            stored.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            stored.General.RasterDataSource = RasterDataSource.Radarprocessing;
            stored.Historic.RasterPath = Path.Combine(m_folder, "rasters");
            // The settings, including the raster folder set just above, are saved before the
            // generator runs.
            application.Settings.Save();
            // A grid on the last day of each month.
            foreach (var day in new[] { new DateTime(2012, 1, 31), new DateTime(2012, 2, 29), new DateTime(2012, 3, 31), new DateTime(2012, 4, 30) })
            {
                // This is the same rasters/yyyy/yyyy_MM_dd tree that the historic raster service
                // walks; 2012 is a leap year, so February ends on the 29th.
                string folder = Path.Combine(m_folder, "rasters", "2012", day.ToString("yyyy_MM_dd"));
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, day.ToString("yyyy_MM_dd") + "_12_50_sss_cccc.asc"),
                                  "ncols 1\nnrows 1\nxllcorner 550000\nyllcorner 5800000\ncellsize 1000\nNODATA_value -9999\n1\n");
            }

            using (var answers = new ModalAnswers(DialogResult.OK))
            {
                // The period ends at 23:59 on 30 April, so the April grid at 12:50 lies inside it.
                new BeldazaExternalCummulativeRasterGenerator { Application = application }.GenerateCummulativeRaster(
                    new DateTime(2012, 1, 1), new DateTime(2012, 4, 30, 23, 59, 0), Path.Combine(m_folder, "sum.asc"), TimeSeparationType.OneFilePerMonth);
                // Every dialog is answered with OK, and no message may have been shown.
                Assert.Empty(answers.Messages);
            }

            // Each month gets a sum_yyyy_MM.xml file beside sum.asc, and the grid on a month's
            // last day is listed in that month's file.
            Assert.Contains("2012_03_31_12_50_sss_cccc.asc", File.ReadAllText(Path.Combine(m_folder, "sum_2012_03.xml")));
            Assert.Contains("2012_04_30_12_50_sss_cccc.asc", File.ReadAllText(Path.Combine(m_folder, "sum_2012_04.xml")));
        }
    }
}
