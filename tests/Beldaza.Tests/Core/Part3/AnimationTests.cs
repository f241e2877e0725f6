using System;
using System.IO;
using System.Linq;
using Beldaza.Core;
using Beldaza.Core.Framework;
using Beldaza.Core.Project;
using Beldaza.Core.CummulativeRain.Animatable;
using Beldaza.Core.Rain.Animatable;
using Beldaza.Core.Raster.Cumulative;
using Beldaza.Core.Settings;
using Beldaza.Core.Settings.Xml;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.Core.Part3
{
    /// <summary>
    /// The historic animation's start snapshot over a new project: the rain view puts the grids of
    /// the period into the project's raster catalog, each valid until the next one; the cumulative
    /// view sums them into the project's accumulated raster.
    /// </summary>
    public class AnimationTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "p3-rain-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private void Grid(int hour)
        {
            string day = Path.Combine(m_folder, "rasters", "2012", "2012_05_01");
            Directory.CreateDirectory(day);
            File.WriteAllText(Path.Combine(day, string.Format("2012_05_01_{0:00}_50_sss_cccc.asc", hour)),
                              "ncols 3\nnrows 2\nxllcorner 550000\nyllcorner 5800000\ncellsize 1000\nNODATA_value -9999\n1 2 3\n4 5 6\n");
        }

        /// <summary>The program's settings, with the settings file in the test's folder.</summary>
        private class SettingsBesideTheTest : BeldazaSettings
        {
            public string FilePath;

            protected override void SaveSerializableSettings(BeldazaXmlSettings serializableSettings, BeldazaApplicationDataRepository applicationDataRepository)
            {
                serializableSettings.Save(FilePath);
            }
        }

        private BeldazaApplication HistoricProject(DataPresentation presentation)
        {
            Grid(9);
            Grid(10);
            Grid(11);
            Grid(12);
            var settings = new SettingsBesideTheTest { FilePath = Path.Combine(m_folder, "beldaza.xml") };
            IBeldazaSettingsVersion stored = settings.StoredSettings;
            stored.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            stored.General.AnimationMode = AnimationMode.Historic;
            stored.General.RasterDataSource = RasterDataSource.Radarprocessing;
            stored.General.Presentation = presentation;
            stored.Historic.RasterPath = Path.Combine(m_folder, "rasters");
            stored.Historic.RasterPeriodStart = new DateTime(2012, 5, 1, 10, 0, 0);
            stored.Historic.RasterPeriodEnd = new DateTime(2012, 5, 1, 12, 0, 0);
            // Saving writes current.prj, the spatial reference that the grids are read with.
            settings.Save();
            var application = new BeldazaApplication(settings) { ApplicationContext = new BeldazaApplicationContext(new AppRefClass()) };
            application.ProjectRepository.CurrentProject = application.ProjectRepository.CreateNewProject(
                new BeldazaProjectLocation { DatabasePath = Path.Combine(m_folder, "project.gdb") });
            return application;
        }

        [Fact]
        public void HistoricSnapshotLoadsThePeriodsGridsIntoTheRasterCatalog()
        {
            var application = HistoricProject(DataPresentation.AnimatedView);
            var factory = new BeldazaRainAnimatableFactory { Application = application };
            IBeldazaRainAnimatable animatable = factory.CreateRainAnimatable();
            animatable.Definition = factory.CreateRainAnimatableDefinition();
            animatable.FileService = application.Logics.FileServiceFactory.CreateRasterService(application.Settings.StoredSettings);

            animatable.CreateStartSnapshot(new DummyProgressBar());

            IRasterCatalogElement catalog = animatable.ElementToAnimate;
            var from = GdbUtils.GetValuesFromTable<DateTime>(catalog.EsriTable, null, catalog.Fields.FindEsriIndex("FromTime"), false).OrderBy(d => d).ToList();
            var to = GdbUtils.GetValuesFromTable<DateTime>(catalog.EsriTable, null, catalog.Fields.FindEsriIndex("ToTime"), false).OrderBy(d => d).ToList();
            Assert.Equal(new[] { new DateTime(2012, 5, 1, 10, 50, 0), new DateTime(2012, 5, 1, 11, 50, 0) }, from);
            Assert.Equal(new[] { new DateTime(2012, 5, 1, 11, 49, 59), new DateTime(2012, 5, 1, 11, 50, 0).AddMinutes(5) }, to);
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

            IBeldazaStructure structure = application.ProjectRepository.CurrentProject.Structure;
            var stored = new BeldazaIndependentRaster();
            stored.SetRaster((IRasterDataset2) ((IRasterWorkspaceEx) structure.DynamicWorkspace).OpenRasterDataset(structure.CummulatedRasterName));
            Assert.Equal(2, stored.GetRasterValue(0, 0));
            Assert.Equal(12, stored.GetRasterValue(2, 1));
        }
    }
}
