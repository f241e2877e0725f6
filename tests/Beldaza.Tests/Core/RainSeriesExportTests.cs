/*
 * Feeds two grids through the diagram buffer into a remote rain sensor's time diagram and then
 * exports the sensor's series. The export form's folder is filled through its private field, and
 * the test checks the MD file that is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Beldaza.Core.Export;
using ESRI.ArcGIS.Geodatabase;
using FenteLio;
using MelvoMex.Controls;
using Xunit;

namespace Beldaza.Tests.Core
{
    /// <summary>
    /// A remote sensor's charted rain series exported as an MD file: the running totals of the
    /// time diagram are written back as the amounts of their intervals.
    /// </summary>
    public class RainSeriesExportTests : IDisposable
    {
        /// <summary>
        /// A plain form is passed as the host window so that the program's messages have an owner;
        /// it is disposed after the project.
        /// </summary>
        private readonly Form m_arcMap = new Form();
        private readonly DiagramProject m_project;

        public RainSeriesExportTests()
        {
            m_project = new DiagramProject(m_arcMap);
        }

        public void Dispose()
        {
            m_project.Dispose();
            m_arcMap.Dispose();
        }

        [Fact]
        public void RemoteSensorsSeriesIsWrittenAsAmountsPerInterval()
        {
            IBeldazaPointSensor sensor = m_project.AddSensor("ABCD", BeldazaPointSensorType.RemoteSensor, BeldazaGroundMeasurementType.Rainfall);
            m_project.AddTimeDiagram(sensor);
            IRaster grid = m_project.Grid();
            var buffer = m_project.Buffer();
            buffer.ProcessRaster(grid, new DateTime(2012, 6, 1, 10, 5, 0));
            // The sensor lies in a cell that holds 250, or 2.5 mm, so the running totals are 2.5
            // at 10:05 and 5.0 at 10:10.
            buffer.ProcessRaster(grid, new DateTime(2012, 6, 1, 10, 10, 0));
            // The export dialog gets a folder and OK; the closing message is acknowledged.
            using (new ModalAnswers(DialogResult.OK, form =>
            {
                // The form is filled only while its result is still unset. The private field
                // folderPathControl is read by reflection, so renaming that field breaks this
                // test.
                if (form is BeldazaRainSeriesExportForm && form.DialogResult == DialogResult.None)
                {
                    ((FolderPathControl) typeof(BeldazaRainSeriesExportForm).GetField("folderPathControl", BindingFlags.NonPublic | BindingFlags.Instance)
                        .GetValue(form)).Text = m_project.Folder;
                    form.DialogResult = DialogResult.OK;
                }
            }))
            {
                new BeldazaRainSeriesExporter { Structure = m_project.Structure, Settings = m_project.Application.Settings }.EportRainSeries();
            }

            // The file name is made from the station ABCD and the day 20120601.
            string[] lines = File.ReadAllLines(Path.Combine(m_project.Folder, "RA_ABCD_20120601.DAT"));
            Assert.Contains("Station: ABCD", lines);
            Assert.Contains("Intervallbreite: 5", lines);
            // The totals 2.5 and 5.0 come back as 2.5 for each 5-minute interval.
            Assert.Equal(new[] { "01.06.2012 10:05 2.500", "01.06.2012 10:10 2.500" }, lines.Where(l => l.StartsWith("01.06.2012")).ToArray());
        }
    }
}
