/*
 * Creates a project database through the repository, opens it again at the same location, and
 * checks the opened structure's tables, spatial reference and a field domain.
 */
using System;
using System.IO;
using Beldaza.Core;
using Beldaza.Core.Project;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// Creating and opening a project, as the project manager asks the repository after its file
    /// dialogs: the project database is deployed from the structure description and opened again.
    /// </summary>
    public class ProjectRepositoryTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("project");

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        [Fact]
        public void ProjectIsCreatedAndOpenedAgain()
        {
            var settings = new BeldazaSettings();
            // Only the spatial reference is set; EPSG code 25832 is read back below as
            // ETRS_1989_UTM_Zone_32N.
            settings.StoredSettings.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            var application = new BeldazaApplication(settings);
            var location = new BeldazaProjectLocation { DatabasePath = Path.Combine(m_folder, "project.gdb") };

            IBeldazaProject created = application.ProjectRepository.CreateNewProject(location);
            IBeldazaProject opened = application.ProjectRepository.OpenProject(location);

            Assert.True(Directory.Exists(location.DatabasePath));
            // Opening gives a new project object rather than the one that was just created.
            Assert.NotSame(created, opened);
            foreach (var name in new[] { "Raster", "PointSensors", "Catchments", "Diagrams", "TimeDiagramComponents", "ScatterDiagramComponents",
                                         "TimeDiagramValues", "ScatterDiagramValues", "PointSensorTimeSeries", "PointSensorCatchments" })
            {
                // Every one of the ten tables must have been deployed and must resolve to an Esri
                // table.
                Assert.NotNull(opened.Structure[name].EsriTable);
            }
            Assert.Equal("ETRS_1989_UTM_Zone_32N", opened.Structure.SpatialReference.Name);
            // The SensorType field must still have a domain after the project is reopened.
            Assert.NotNull(opened.Structure["PointSensors"].Fields.FindEsriField("SensorType").Domain);
            // Neither creating nor opening a project makes it current.
            Assert.Null(application.ProjectRepository.CurrentProject);
        }
    }
}
