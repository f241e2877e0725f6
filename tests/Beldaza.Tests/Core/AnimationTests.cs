/*
 * Tests that build a rain project in a fresh folder, write small ASCII grids for it, and check
 * what the animatables and the raster file subscription put into the project. Each test calls
 * HistoricProject, or OpenHistoricProject inside a running host, to get settings over the 09:50 to
 * 12:50 grids and a new project. The realtime tests swap the shared animation clock through
 * BeldazaAnimationTimer.SetForTest and always put it back in a finally block, because that clock
 * is static and would reach the next test. Lists of times are sorted by Times before they are
 * compared, so the expected arrays run oldest first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArcMap;
using Beldaza.Extension;
using Beldaza.Core;
using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.FileSystem;
using Beldaza.Core.Framework;
using Beldaza.Core.Project;
using Beldaza.Core.CummulativeRain.Animatable;
using Beldaza.Core.Rain.Animatable;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// The historic animation's start snapshot over a new project: the rain view puts the grids of
    /// the period into the project's raster catalog, each valid until the next one; the cumulative
    /// view sums them into the project's accumulated raster.
    /// </summary>
    public class AnimationTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test and disposes it afterwards, so
        /// every test gets its own folder and Dispose deletes it again.
        /// </summary>
        private readonly string m_folder = TestFolder.Create("rain");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        private string Grid(int hour)
        {
            // The grids lie under rasters/yyyy/yyyy_MM_dd, so every hour written lands in the same
            // day folder, and creating that folder again does no harm.
            string day = Path.Combine(m_folder, "rasters", "2012", "2012_05_01");
            Directory.CreateDirectory(day);
            // Every grid has the same 3 x 2 cells holding 1 to 6, so a sum of n grids reads n at
            // the first cell and 6n at the last one.
            File.WriteAllText(Path.Combine(day, string.Format("2012_05_01_{0:00}_50_sss_cccc.asc", hour)),
                              "ncols 3\nnrows 2\nxllcorner 550000\nyllcorner 5800000\ncellsize 1000\nNODATA_value -9999\n1 2 3\n4 5 6\n");
            // The day folder is returned so that a test can build event paths for further grids in
            // it.
            return day;
        }

        private BeldazaApplication HistoricProject(DataPresentation presentation, AnimationMode mode = AnimationMode.Historic)
        {
            // The settings file lies in the test folder, so nothing is read from or written to the
            // user's own settings.
            var settings = new SettingsAtPath { FilePath = Path.Combine(m_folder, "beldaza.xml") };
            var application = new BeldazaApplication(settings) { ApplicationContext = new BeldazaApplicationContext(new AppRefClass()) };
            OpenHistoricProject(application, presentation, mode);
            return application;
        }

        /// <summary>Settings over the grids of 09:50 to 12:50 with the period 10:00 to 12:00, and a new project.</summary>
        private void OpenHistoricProject(IBeldazaApplication application, DataPresentation presentation, AnimationMode mode)
        {
            // The grids at 09:50 and 12:50 lie outside the 10:00 to 12:00 period, which is what
            // lets the tests see that only the period's grids are taken.
            Grid(9);
            Grid(10);
            Grid(11);
            Grid(12);
            IBeldazaSettingsVersion stored = application.Settings.StoredSettings;
            stored.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            stored.General.AnimationMode = mode;
            stored.General.RasterDataSource = RasterDataSource.Radarprocessing;
            stored.General.Presentation = presentation;
            stored.Historic.RasterPath = Path.Combine(m_folder, "rasters");
            stored.Historic.RasterPeriodStart = new DateTime(2012, 5, 1, 10, 0, 0);
            stored.Historic.RasterPeriodEnd = new DateTime(2012, 5, 1, 12, 0, 0);
            stored.Realtime.RasterPath = stored.Historic.RasterPath;
            // With a window of two hours, a clock at 12:00 gives a realtime window that starts at
            // 10:00, the same start as the historic period.
            stored.Realtime.RasterPeriodDuration = TimeSpan.FromHours(2);
            // Saving writes current.prj, the spatial reference that the grids are read with.
            application.Settings.Save();
            // The new project becomes the current one, and the animatables and StoredSum take
            // their catalog and accumulated raster from it.
            application.ProjectRepository.CurrentProject = application.ProjectRepository.CreateNewProject(
                new BeldazaProjectLocation { DatabasePath = Path.Combine(m_folder, "project.gdb") });
        }

        private static DateTime[] Times(IBeldazaRainAnimatable animatable, string field)
        {
            IRasterCatalogElement catalog = animatable.ElementToAnimate;
            // The dates are sorted here because the table's row order is not relied upon.
            return GdbUtils.GetValuesFromTable<DateTime>(catalog.EsriTable, null, catalog.Fields.FindEsriIndex(field), false).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void HistoricSnapshotLoadsThePeriodsGridsIntoTheRasterCatalog()
        {
            var application = HistoricProject(DataPresentation.AnimatedView);
            var factory = new BeldazaRainAnimatableFactory { Application = application };
            IBeldazaRainAnimatable animatable = factory.CreateRainAnimatable();
            animatable.Definition = factory.CreateRainAnimatableDefinition();
            animatable.FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings);

            // A DummyProgressBar is passed so that the snapshot runs without any progress window.
            animatable.CreateStartSnapshot(new DummyProgressBar());

            // Only the 10:50 and 11:50 grids fall inside 10:00 to 12:00, and each grid's FromTime
            // is its own file time.
            Assert.Equal(new[] { new DateTime(2012, 5, 1, 10, 50, 0), new DateTime(2012, 5, 1, 11, 50, 0) }, Times(animatable, "FromTime"));
            // A grid stays valid until one second before the next grid, so 10:50 ends at 11:49:59.
            // The last grid has no next one and is given 5 minutes, so 11:50 ends at 11:55.
            Assert.Equal(new[] { new DateTime(2012, 5, 1, 11, 49, 59), new DateTime(2012, 5, 1, 11, 50, 0).AddMinutes(5) }, Times(animatable, "ToTime"));
        }

        [Fact]
        public void HistoricAnimationInTheHostShowsItsPeriodAndStepsThroughItUntilPaused()
        {
            // The host reads beldaza.xml from the application data folder, so a copy from the test
            // output goes into a folder of its own, which the ApplicationDataFolder scope puts in
            // place while the host runs.
            string appData = Directory.CreateDirectory(Path.Combine(m_folder, "appdata")).FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beldaza.xml"), Path.Combine(appData, "beldaza.xml"));
            using (new ApplicationDataFolder(appData))
            using (var host = new MainForm())
            {
                host.Show();
                // The application is the one that the extension inside the host holds, so the
                // project is opened just as the running map would see it.
                IBeldazaApplication application = ((IBeldazaExtension) host.ArcMapApplication.FindExtensionByCLSID(
                    new UIDClass { Value = BeldazaExtension.PROG_ID })).Application;
                OpenHistoricProject(application, DataPresentation.AnimatedView, AnimationMode.Historic);
                IBeldazaHistoricSettings historic = application.Settings.StoredSettings.Historic;
                // The gauge and diagram periods are set to the raster period, and the gauge folder
                // is left empty, so starting the animation finds a period for every view and no
                // gauge data.
                historic.PointMeasurementsPeriodStart = historic.DiagramPeriodStart = historic.RasterPeriodStart;
                historic.PointMeasurementsPeriodEnd = historic.DiagramPeriodEnd = historic.RasterPeriodEnd;
                historic.PointMeasurementsPath = Directory.CreateDirectory(Path.Combine(m_folder, "gauges")).FullName;
                // START ANIMATION's work after its licence checks.
                application.Logics.Animator.StartAnimation();
                try
                {
                    IBeldazaVisualAnimation animation = ((IBeldazaRainAnimatableProgressor) application.Logics.Animator.Progressor).VisualAnimation;
                    // The frame is read once, so that its start can be compared later with the
                    // frames that come after it.
                    IBeldazaAnimationFrame frame = animation.GetCurrentAnimationFrame();
                    Assert.False(animation.IsAnimationPaused);
                    // The animation covers the first grid's FromTime through the last grid's
                    // ToTime, 10:50 to 11:55, and starts at its beginning.
                    Assert.Equal(new DateTime(2012, 5, 1, 10, 50, 0), frame.AnimationStart);
                    Assert.Equal(new DateTime(2012, 5, 1, 11, 55, 0), frame.AnimationEnd);
                    Assert.Equal(frame.AnimationStart, frame.AnimationCurrent);

                    // The map's time moves on a timer of this thread, one step of the DX grids' 5 minutes every half second.
                    Pump(() => animation.GetCurrentAnimationFrame().AnimationCurrent != frame.AnimationStart);
                    // One step of 5 minutes from 10:50 gives 10:55.
                    Assert.Equal(new DateTime(2012, 5, 1, 10, 55, 0), animation.GetCurrentAnimationFrame().AnimationCurrent);

                    animation.Pause();
                    Assert.True(animation.IsAnimationPaused);
                    // With done never true, this pumps the full two seconds, which at one step
                    // every half second would be four steps if pausing had no effect.
                    Pump(() => false);
                    Assert.Equal(new DateTime(2012, 5, 1, 10, 55, 0), animation.GetCurrentAnimationFrame().AnimationCurrent);
                }
                finally
                {
                    // The animation is stopped even when an assertion fails, before the host is
                    // disposed.
                    application.Logics.Animator.StopAnimation();
                }
            }
        }

        /// <summary>This thread's messages for up to two seconds, until done.</summary>
        private static void Pump(Func<bool> done)
        {
            // 40 rounds of 50 ms give at most two seconds, and done is checked before every round,
            // so a condition that already holds returns at once.
            for (int i = 0; i < 40 && !done(); i++)
            {
                // The animation timer fires on this thread, so it only moves while DoEvents
                // handles the message queue.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>The project's accumulated raster as it is stored.</summary>
        private static BeldazaIndependentRaster StoredSum(BeldazaApplication application)
        {
            IBeldazaStructure structure = application.ProjectRepository.CurrentProject.Structure;
            var stored = new BeldazaIndependentRaster();
            // The sum is opened again from the project's dynamic workspace by its stored name, so
            // the test reads what was written and not an object still held in memory.
            stored.SetRaster((IRasterDataset2) ((IRasterWorkspaceEx) structure.DynamicWorkspace).OpenRasterDataset(structure.CummulatedRasterName));
            return stored;
        }

        [Fact]
        public void HistoricCumulativeSnapshotStoresTheSumOfThePeriodsGrids()
        {
            var application = HistoricProject(DataPresentation.CumulativeRaster);
            IBeldazaCumulativeRasterAnimatable animatable =
                new BeldazaCumulativeRasterAnimatableFactory { Application = application }.CreateCummulativeRasterAnimatable();
            animatable.Definition = new BeldazaRainAnimatableFactory { Application = application }.CreateRainAnimatableDefinition();
            animatable.FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings);

            animatable.CreateStartSnapshot(new DummyProgressBar());

            BeldazaIndependentRaster stored = StoredSum(application);
            // Over the 10:50 and 11:50 grids: 1 + 1 = 2 at the first cell, and 6 + 6 = 12 at
            // column 2, row 1.
            Assert.Equal(2, stored.GetRasterValue(0, 0));
            Assert.Equal(12, stored.GetRasterValue(2, 1));
        }

        [Fact]
        public void RealtimeCumulativeRasterStoresTheSumWithoutTheGridsThatLeftTheWindow()
        {
            var timer = new BeldazaAnimationTimerForTest { Now = new DateTime(2012, 5, 1, 12, 0, 0) };
            // Both the snapshot and the later validity check read the time from this test clock,
            // so the window moves only when Now is set.
            BeldazaAnimationTimer.SetForTest(timer);
            var application = HistoricProject(DataPresentation.CumulativeRaster, AnimationMode.Realtime);
            var animatable = (BeldazaDynamicCumulativeRasterAnimatable)
                new BeldazaCumulativeRasterAnimatableFactory { Application = application }.CreateCummulativeRasterAnimatable();
            animatable.Definition = new BeldazaRainAnimatableFactory { Application = application }.CreateRainAnimatableDefinition();
            animatable.FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings);
            try
            {
                // The snapshot is taken at 12:00, before the clock is moved on.
                animatable.CreateStartSnapshot(new DummyProgressBar());

                // The minute's validity check after the window has moved on to 11:00: the 10:50 grid leaves the stored sum.
                timer.Now = new DateTime(2012, 5, 1, 13, 0, 0);
                animatable.ValidateContentsForTest();
            }
            finally
            {
                // The static clock is reset even when the snapshot throws, so later tests get the
                // real time.
                BeldazaAnimationTimer.SetForTest(null);
            }

            BeldazaIndependentRaster stored = StoredSum(application);
            // The expected 2 and 12 are two grids' worth (1 + 1 and 6 + 6), so after the move the
            // stored sum still holds two grids, with 10:50 gone.
            Assert.Equal(2, stored.GetRasterValue(0, 0));
            Assert.Equal(12, stored.GetRasterValue(2, 1));
        }

        [Fact]
        public void RealtimeAnimationTakesNewGridsInAndDropsTheOnesOutOfTheWindow()
        {
            var timer = new BeldazaAnimationTimerForTest { Now = new DateTime(2012, 5, 1, 12, 0, 0) };
            BeldazaAnimationTimer.SetForTest(timer);
            var application = HistoricProject(DataPresentation.AnimatedView, AnimationMode.Realtime);
            var factory = new BeldazaRainAnimatableFactory { Application = application };
            IBeldazaRainAnimatable animatable = factory.CreateRainAnimatable();
            animatable.Definition = factory.CreateRainAnimatableDefinition();
            // The subscription gets the same raster service and settings that the animatable
            // reads, so the files it watches are the ones the snapshot loaded.
            var subscription = new BeldazaRasterFileServiceSubscription
                                   {
                                       FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings),
                                       Settings = application.Settings.StoredSettings
                                   };
            subscription.DeclareSubscriptionInterest(animatable);
            try
            {
                // The order of BeldazaAnimationTargets.StartAnimation.
                subscription.StartSubscribing();
                animatable.CreateStartSnapshot(new DummyProgressBar());
                subscription.CompleteSubscribing();
                animatable.OnAnimationStart();
                // Three grids are asserted after the snapshot, before any new file has been
                // written.
                Assert.Equal(3, Times(animatable, "FromTime").Length);

                // 006 writes the next grid into the watched tree.
                Grid(13);
                // The tracker hands the file to the UI thread, as in ArcMap: this thread pumps its messages.
                for (int i = 0; i < 400 && Times(animatable, "FromTime").Length < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Each earlier grid now ends one second before the next one, and the new 13:50
                // grid, as the last one, gets 5 minutes, up to 13:55.
                Assert.Equal(new[] { new DateTime(2012, 5, 1, 11, 49, 59), new DateTime(2012, 5, 1, 12, 49, 59), new DateTime(2012, 5, 1, 13, 49, 59), new DateTime(2012, 5, 1, 13, 55, 0) },
                             Times(animatable, "ToTime"));

                // The minute's validity check after the window has moved on to 12:00.
                timer.Now = new DateTime(2012, 5, 1, 14, 0, 0);
                ((BeldazaDynamicRainAnimatable) animatable).ValidateContentsForTest();
                // After the clock moves to 14:00, the 10:50 grid has left and the other three
                // remain.
                Assert.Equal(new[] { new DateTime(2012, 5, 1, 11, 50, 0), new DateTime(2012, 5, 1, 12, 50, 0), new DateTime(2012, 5, 1, 13, 50, 0) },
                             Times(animatable, "FromTime"));
            }
            finally
            {
                // These run in reverse order of setup: the animation ends, the subscription stops
                // watching, and the clock is reset.
                animatable.OnAnimationEnd();
                subscription.Dispose();
                BeldazaAnimationTimer.SetForTest(null);
            }
        }

        /// <summary>Records the names of the grids that the subscription hands on, in their order.</summary>
        private class RecordingAnimatable : IBeldazaAnimatable
        {
            /// <summary>
            /// Events can come from the tracker's thread as well as from the test thread, so
            /// Received is locked while a name is added.
            /// </summary>
            public readonly List<string> Received = new List<string>();
            public Action OnReceived;
            public IBeldazaAnimatableDefinition Definition { get; set; }
            public IBeldazaApplication Application { get; set; }
            public void Validate() { }
            public void CreateStartSnapshot(ISmartProgressBar progressBar) { }
            public void OnAnimationStart() { }
            public void OnAnimationEnd() { }

            public void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
            {
                lock (Received)
                {
                    Received.Add(Path.GetFileName(e.FileName.OriginalFilePath));
                }
                // OnReceived is called outside the lock, so a report made from inside it can never
                // wait for Received.
                if (OnReceived != null)
                {
                    OnReceived();
                }
            }
        }

        [Fact]
        public void RealtimeGridReportedWhileTheQueuedGridsAreHandedOnComesAfterThem()
        {
            var application = HistoricProject(DataPresentation.AnimatedView, AnimationMode.Realtime);
            // Grid(11) writes the 11:50 file again and returns the day folder, whose path the
            // simulated events name.
            string day = Grid(11);
            Func<int, BeldazaFileSystemEventArgs> created = hour => new BeldazaFileSystemEventArgs
                {
                    ChangeType = WatcherChangeTypes.Created,
                    FileName = new BeldazaFileName(Path.Combine(day, string.Format("2012_05_01_{0:00}_50_sss_cccc.asc", hour)))
                };
            var animatable = new RecordingAnimatable();
            var subscription = new BeldazaRasterFileServiceSubscription
                                   {
                                       FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings),
                                       Settings = application.Settings.StoredSettings
                                   };
            subscription.DeclareSubscriptionInterest(animatable, (item, service) => { });
            Thread tracker = null;
            try
            {
                // Two grids arrive while the start snapshot is made.
                subscription.StartSubscribing();
                // These two Created events come between StartSubscribing and CompleteSubscribing,
                // so they are queued and not yet handed on.
                subscription.HavingFileSystemChangeForTest(created(9));
                subscription.HavingFileSystemChangeForTest(created(10));
                // The tracker's thread reports the next grid while the first queued one is handed on.
                animatable.OnReceived = () =>
                    {
                        // Only the first grid handed on starts the tracker, so the 11:50 report
                        // happens once, in the middle of handing on the queue.
                        if (tracker != null)
                            return;
                        tracker = new Thread(() => subscription.HavingFileSystemChangeForTest(created(11)));
                        tracker.Start();
                        // Join(500) waits at most half a second, so the handler returns even if
                        // the tracker's report is held until the hand-on ends.
                        tracker.Join(500);
                    };
                // This hands on the queued 09:50 and 10:50 grids, and the first of them starts the
                // tracker.
                subscription.CompleteSubscribing();
                // The test waits until the tracker's report has finished before it checks the
                // order.
                tracker.Join();
                // The grid reported during the hand-on arrives after both queued ones, so the
                // files stay in time order.
                Assert.Equal(new[] { "2012_05_01_09_50_sss_cccc.asc", "2012_05_01_10_50_sss_cccc.asc", "2012_05_01_11_50_sss_cccc.asc" },
                             animatable.Received);
            }
            finally
            {
                subscription.Dispose();
            }
        }
    }
}
