/*
 * Builds a project for diagram tests the way the application's dialogs would. The constructor
 * stores historic settings over folders under Folder, creates an application whose messages are
 * owned by the given window, and makes a new project database its current project; Structure reads
 * that project each time it is used. AddSensor and AddTimeDiagram save a sensor and a diagram into
 * the project. Grid and Buffer supply a raster and the realtime diagram buffer that is fed with
 * it, and Values reads back what the buffer wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beldaza.Core;
using Beldaza.Core.Diagrams.Data;
using Beldaza.Core.Framework;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Core.Project;
using Beldaza.Core.Settings;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset;
using MelvoMex.Editing;
using MelvoMex.Utils;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// A new project with rain gauges and diagrams, added as the point-sensor and diagram dialogs
    /// add them; historic settings over the test's folder.
    /// </summary>
    internal class DiagramProject : IDisposable
    {
        /// <summary>
        /// Public so that tests can write and find files, such as an export, in the same folder
        /// that Dispose deletes.
        /// </summary>
        public readonly string Folder = TestFolder.Create("diagrams");
        public readonly BeldazaApplication Application;

        /// <param name="hostWindow">ArcMap's main window, the owner of the program's messages.</param>
        public DiagramProject(IWin32Window hostWindow = null)
        {
            var settings = new SettingsAtPath { FilePath = Path.Combine(Folder, "beldaza.xml") };
            IBeldazaSettingsVersion stored = settings.StoredSettings;
            stored.General.SpatialReference = new SpatialReferenceEnvironmentClass().CreateSpatialReference(25832);
            stored.General.AnimationMode = AnimationMode.Historic;
            stored.General.RasterDataSource = RasterDataSource.Radarprocessing;
            stored.Historic.RasterPath = Directory.CreateDirectory(Path.Combine(Folder, "rasters")).FullName;
            stored.Historic.PointMeasurementsPath = Directory.CreateDirectory(Path.Combine(Folder, "gauges")).FullName;
            // The chained assignments give rasters, diagrams and point measurements the same
            // window, 10:00 to 11:00 on 1 June 2012.
            stored.Historic.RasterPeriodStart = stored.Historic.DiagramPeriodStart = stored.Historic.PointMeasurementsPeriodStart = new DateTime(2012, 6, 1, 10, 0, 0);
            stored.Historic.RasterPeriodEnd = stored.Historic.DiagramPeriodEnd = stored.Historic.PointMeasurementsPeriodEnd = new DateTime(2012, 6, 1, 11, 0, 0);
            stored.RaingaugeData.SourceType = RaingaugeDataSourceType.Md;
            stored.RaingaugeData.TimeZone = RaingaugeDataTimeZone.Utc;
            // Without a window, hWnd is 0; otherwise it is the window's handle.
            var host = new AppRefClass { hWnd = hostWindow == null ? 0 : hostWindow.Handle.ToInt32() };
            Application = new BeldazaApplication(settings) { ApplicationContext = new BeldazaApplicationContext(host) };
            // The project must be current before Structure, AddSensor or Buffer is used, because
            // they all read it from the repository.
            Application.ProjectRepository.CurrentProject = Application.ProjectRepository.CreateNewProject(
                new BeldazaProjectLocation { DatabasePath = Path.Combine(Folder, "project.gdb") });
        }

        public IBeldazaStructure Structure
        {
            get { return Application.ProjectRepository.CurrentProject.Structure; }
        }

        public void Dispose()
        {
            TestFolder.Delete(Folder);
        }

        public IBeldazaPointSensor AddSensor(string station, BeldazaPointSensorType sensorType, BeldazaGroundMeasurementType measurementType)
        {
            var domain = new BeldazaPointSensorDataDomain();
            domain.Initialize(Structure);
            // The domain must be initialized over the structure and loaded before its dataset can
            // make a new item.
            domain.Load();
            IBeldazaPointSensor sensor = domain.Dataset.CreateNewItem();
            sensor.Station = station;
            sensor.SensorType = sensorType;
            sensor.MeasurementType = measurementType;
            sensor.X = 550500;
            sensor.Y = 5800500;
            // The point (550500, 5800500) is the centre of Grid's lower-left cell: 550000 + 500
            // and 5800000 + 500 with 1000 m cells.
            sensor.Shape = GeometryUtils.CreatePoint(550500, 5800500, domain.Dataset.Element.EsriSpatialReference);
            domain.Dataset.Items.Add(sensor);
            var operation = SmartEditingOperation.Create(domain.Dataset.Element.Workspace);
            operation.ApplicationContext = Application.ApplicationContext;
            // Save runs inside an editing operation on the dataset's workspace, which is started
            // before the save and stopped after it.
            operation.StartEditing();
            domain.Save();
            operation.StopEditing("add");
            return sensor;
        }

        public void AddTimeDiagram(params IBeldazaPointSensor[] sensors)
        {
            IBeldazaDiagrams diagrams = Application.Logics.Diagrams;
            ITimeDiagramDefinition definition = diagrams.CreateNewTimeDiagramDefinition();
            // The definition is named, filled with the sensors' IDs, added and then saved, in that
            // order.
            definition.Name = diagrams.GetFreeName();
            foreach (var sensor in sensors)
            {
                definition.PointSensorIds.Add(sensor.ID);
            }
            diagrams.Add(definition);
            diagrams.Save();
        }

        /// <summary>A rain grid of 3 columns and 2 rows, in hundredths of a millimetre, over the sensors.</summary>
        public IRaster Grid()
        {
            // The first line is the northern row, so the sensor's lower-left cell holds the 250
            // from the second line, which is 2.5 mm.
            File.WriteAllText(Path.Combine(Folder, "grid.asc"),
                              "ncols 3\nnrows 2\nxllcorner 550000\nyllcorner 5800000\ncellsize 1000\nNODATA_value -9999\n100 200 300\n250 500 600\n");
            return ((IRasterDataset2) GdbUtils.OpenRasterDataset(Folder, "grid.asc")).CreateFullRaster();
        }

        /// <summary>The diagrams' buffer, as the realtime diagram animation builds it.</summary>
        public BeldazaDiagramBuffer Buffer()
        {
            // The update definition is initialized over the structure before the buffer takes it,
            // and the buffer is initialized only after both of its properties are set.
            var definition = new BeldazaSimpleDiagramUpdateDefinition(Application.Logics.Diagrams);
            definition.Initialize(Structure);
            var buffer = new BeldazaDiagramBuffer { DiagramUpdateDefinition = definition, Structure = Structure };
            buffer.Initialize();
            return buffer;
        }

        /// <summary>The sensor's rows of the given diagram values table, as "HH:mm value", in time order.</summary>
        public string[] Values(string table, string idField, string id, string valueField)
        {
            IDatabaseElement element = Structure[table];
            var rows = new List<Tuple<DateTime, double>>();
            // Only rows whose idField equals id are read, and the using block disposes the cursor.
            using (var cursor = SmartRowCursor.MakeSearchCursor(element,
                       GdbUtils.CreateQueryFilter(string.Empty, QueryConstructor.FieldEquals(element, idField, id)), true))
            {
                foreach (var row in cursor.Rows)
                {
                    // Value throws if a row has a null timestamp or value, so every matched row
                    // must hold both.
                    rows.Add(Tuple.Create(element.GetNullableRowValue<DateTime>(row, "Timestamp").Value,
                                          element.GetNullableRowValue<double>(row, valueField).Value));
                }
            }
            // The rows are sorted by time; a row at 10:05 with 2.5 becomes "10:05 2.5".
            return rows.OrderBy(r => r.Item1).Select(r => string.Format("{0:HH:mm} {1:0.0}", r.Item1, r.Item2)).ToArray();
        }
    }
}
