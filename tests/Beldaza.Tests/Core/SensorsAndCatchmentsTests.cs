/*
 * Drives two import paths and checks what lands in the project database. Stations are imported
 * through the point sensor editor, whose modal dialog a timer fills in, and are read back through
 * a point sensor data domain. Catchments are written as polygons to a scratch feature class and
 * imported with a name field. They are then read through a catchment data domain, or listed by the
 * rain series dialog. Each test gets its own project and releases it in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Model.PointSensors;
using Beldaza.Core.Raster.Radolan.RainSeriesGeneration;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FenteLio;
using MelvoMex.Controls;
using MelvoMex.Utils;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// Point sensors imported from a CSV file chosen in the import dialog, and catchments imported
    /// from a polygon feature class, named after one of its fields.
    /// </summary>
    public class SensorsAndCatchmentsTests : IDisposable
    {
        private readonly DiagramProject m_project = new DiagramProject();

        public void Dispose()
        {
            m_project.Dispose();
        }

        [Fact]
        public void CsvStationsBecomeGroundAndRemoteSensors()
        {
            string csv = Path.Combine(m_project.Folder, "stations.csv");
            // The file is semicolon-separated with a header row. The fractional X 550500.5 must
            // come back unrounded in the assertion below.
            File.WriteAllText(csv, "Station;X;Y\nABCD;550500.5;5800500\nEFGH;551500;5801500\n");
            // The import dialog gets the file and the ground sensors' kind, then OK.
            var timer = new Timer { Interval = 20 };
            // ImportFromCvsFile shows the dialog modally and does not return until it closes. The
            // answer therefore comes from this Windows Forms timer, which ticks on the UI thread
            // while the dialog's message loop runs.
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.OfType<ImportPointSensorsDialog>().FirstOrDefault();
                // A tick does nothing before the dialog opens or once a result is set, so the
                // fields are filled only once; setting DialogResult then closes the modal form.
                if (dialog == null || dialog.DialogResult != DialogResult.None) return;
                var fields = BindingFlags.NonPublic | BindingFlags.Instance;
                ((FilePathControl) typeof(ImportPointSensorsDialog).GetField("filePathControl", fields).GetValue(dialog)).FilePath = csv;
                ((ComboBox) typeof(ImportPointSensorsDialog).GetField("cmbGroundMeasurementVariable", fields).GetValue(dialog)).SelectedIndex = 1;
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();

            new PointSensorEditor { Application = m_project.Application }.ImportFromCvsFile();
            timer.Dispose();

            var domain = new BeldazaPointSensorDataDomain();
            domain.Initialize(m_project.Structure);
            domain.Load();
            // Each station yields two sensors whose IDs begin with its name. Ordering makes the
            // check independent of the order the domain returns them in.
            Assert.Equal(new[] { "ABCD_RA_R 550500.5", "ABCD_RS_RH 550500.5", "EFGH_RA_R 551500", "EFGH_RS_RH 551500" },
                         domain.Dataset.Items.Select(s => s.ID + " " + s.Shape.X).OrderBy(s => s).ToArray());
        }

        /// <summary>Three polygons, two named Nord and one Sued, imported as catchments named after their field.</summary>
        private void ImportCatchments()
        {
            IWorkspace workspace = GdbUtils.GetNewScratchWorkspace;
            IFeatureClass polygons = GdbUtils.CreateFeatureClass(workspace, "areas", esriGeometryType.esriGeometryPolygon,
                m_project.Structure.SpatialReference, new[] { GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 20) });
            // This is a buffered insert cursor, so Flush below writes the features before the
            // import reads the class.
            IFeatureCursor cursor = polygons.Insert(true);
            foreach (var area in new[] { Tuple.Create("Nord", 5801000.0), Tuple.Create("Nord", 5803000.0), Tuple.Create("Sued", 5805000.0) })
            {
                IFeatureBuffer feature = polygons.CreateFeatureBuffer();
                var shape = new PolygonClass();
                ((ISegmentCollection) shape).SetRectangle(new EnvelopeClass { XMin = 550000, YMin = area.Item2, XMax = 551000, YMax = area.Item2 + 2000 });
                feature.Shape = shape;
                feature.set_Value(polygons.FindField("NAME"), area.Item1);
                cursor.InsertFeature(feature);
            }
            cursor.Flush();

            new BeldazaCatchmentImportTask { CatchmentClass = polygons, UseNameField = true, NameField = "NAME" }.Import(m_project.Application);
        }

        [Fact]
        public void PolygonsBecomeCatchmentsNamedAfterTheirField()
        {
            ImportCatchments();

            var catchments = new BeldazaCatchmentDataDomain();
            catchments.Initialize(m_project.Structure);
            catchments.Load();
            Assert.Equal(3, catchments.Dataset.Items.Count);
            // The two Nord polygons share a name, yet all three IDs differ: the importer keeps the
            // name as the first four characters of the ID and still makes each ID unique.
            Assert.Equal(new[] { "Nord", "Sued" }, catchments.Dataset.Items.Select(c => c.ID.Substring(0, 4)).Distinct().OrderBy(n => n).ToArray());
            Assert.Equal(3, catchments.Dataset.Items.Select(c => c.ID).Distinct().Count());
            Assert.All(catchments.Dataset.Items, c => Assert.Equal(2000000, ((IArea) c.Shape).Area, 0));
        }

        [Fact]
        public void RadolanRainSeriesDialogStartsInCatchmentModeWithStartOffUntilACatchmentIsChosen()
        {
            ImportCatchments();
            using (var dialog = new BeldazaRadolanRainSeriesGenerationDialog { Structure = m_project.Structure })
            {
                var fields = BindingFlags.NonPublic | BindingFlags.Instance;
                var start = (Button) typeof(BeldazaRadolanRainSeriesGenerationDialog).GetField("btnStart", fields).GetValue(dialog);
                var catchments = (TableContentCombobox) typeof(BeldazaRadolanRainSeriesGenerationDialog).GetField("cmbCatchement", fields).GetValue(dialog);
                dialog.Show();

                // Once the dialog is shown, Args is "-c" and the combobox lists the three imported
                // catchments. Start stays disabled until one of them is selected.
                Assert.Equal("-c", dialog.Args);
                Assert.Equal(3, catchments.Items.Count);
                Assert.False(start.Enabled);
                catchments.SelectedIndex = 0;
                Assert.True(start.Enabled);
            }
        }
    }
}
