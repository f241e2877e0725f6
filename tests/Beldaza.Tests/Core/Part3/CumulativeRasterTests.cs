using System;
using System.IO;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.Core.Part3
{
    /// <summary>
    /// The cumulative rain raster of the moving realtime and forecast windows: the grids that fall
    /// out of the window leave the sum.
    /// </summary>
    public class CumulativeRasterTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("p3-sum");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        /// <summary>An ESRI ASCII grid of 3 columns and 2 rows (first row north), as 006 writes it.</summary>
        private IRasterDataset2 Grid(int hour, string rows)
        {
            string name = string.Format("2012_05_01_{0:00}_50_sss_cccc.asc", hour);
            File.WriteAllText(Path.Combine(m_folder, name),
                              "ncols 3\nnrows 2\nxllcorner 3500000\nyllcorner 5500000\ncellsize 1000\nNODATA_value -9999\n" + rows);
            return (IRasterDataset2) GdbUtils.OpenRasterDataset(m_folder, name);
        }

        private static IBeldazaFileName Name(int hour)
        {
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
            Assert.Equal(7, sum.GetRasterValue(1, 1));

            // What the dynamic cumulative animatables do every minute.
            ((IBeldazaTimeCutAccumulatedRaster) sum).InvalidateOldData(new DateTime(2012, 5, 1, 11, 0, 0));

            Assert.Equal(6, sum.GetRasterValue(1, 1));
            Assert.Equal(new DateTime(2012, 5, 1, 11, 50, 0), sum.TotalInterval.Start);
        }
    }
}
