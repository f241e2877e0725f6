/*
 * Dialog that gathers the inputs for generating a RADOLAN rain series. It reads a day-precise
 * start and end, a start hour and a mode argument. When Start is clicked, it builds the geometry
 * and names for either one catchment or all point sensors. Structure must be assigned before the
 * form loads, because loading reads the "Catchments" table to fill the combo box. Geometry and
 * Names are set only by the Start click, so callers read them after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Beldaza.Core.Help;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Model.PointSensors;
using FenteLio;

namespace Beldaza.Core.Raster.Radolan.RainSeriesGeneration
{
    public partial class BeldazaRadolanRainSeriesGenerationDialog : StandardApplicationDialog
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="BeldazaRadolanRainSeriesGenerationDialog"/> class.
        /// </summary>
        public BeldazaRadolanRainSeriesGenerationDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the help code that the base dialog's ShowHelp uses.
        /// </summary>
        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.CreateContinousRadolanSeries; }
        }

        #endregion

        #region Event handlers and overrides

        /// <summary>
        /// Runs on the form's Load event, after construction, which is why Structure can be
        /// assigned between creating and showing the dialog.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            InitializeCatchmentList();
        }

        #endregion

        #region Implementation

        private void InitializeCatchmentList()
        {
            var catchmentTable = Structure["Catchments"];
            // Both the caption and the value of the combo come from the same Name field.
            cmbCatchement.CaptionFieldIndex = catchmentTable.Fields.FindEsriIndex("Name");
            cmbCatchement.ValueFieldIndex = catchmentTable.Fields.FindEsriIndex("Name");
            cmbCatchement.Table = catchmentTable.EsriTable;
        }
        #endregion

        #region IBeldazaRadolanRainSeriesGenerationDialog Members

        /// <summary>
        /// Gets or sets the structure.
        /// </summary>
        /// <value>The structure.</value>
        public IBeldazaStructure Structure { get; set; }

        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value>The start.</value>
        public DateTime Start { get { return new DateTime(dtStart.Value.Year, dtStart.Value.Month, dtStart.Value.Day); } }

        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <value>The end.</value>
        public DateTime End { get { return new DateTime(dtEnd.Value.Year, dtEnd.Value.Month, dtEnd.Value.Day); } }

        /// <summary>
        /// Gets the start hour.
        /// </summary>
        /// <value>The start hour.</value>
        public int StartHour { get { return dtTimeShift.Value.Hour; } }

        /// <summary>
        /// Gets the args.
        /// </summary>
        /// <value>The args.</value>
        public string Args { get { return rbCatchment.Checked ? "-c" : rbPoint.Checked ? "-p" : ""; } }

        #endregion

        #region Construction

        private void btnStart_Click(object sender, EventArgs e)
        {
            // get geometry
            Names = new List<string>();
            if (rbCatchment.Checked)
            {
                var catchments = new BeldazaCatchmentDataset(Structure);
                // Loads only the catchment whose ID the combo currently reports as selected.
                catchments.LoadItems(new List<string> { cmbCatchement.SelectedID });
                var catchment = catchments.Items.FirstOrDefault();
                Geometry = catchment.Shape;
                Names.Add(catchment.Name);
                catchments.Dispose();
            }
            else
            {
                var sensors = new BeldazaPointSensorDataset(Structure);
                sensors.LoadData();
                IPointCollection allSensor = new MultipointClass();
                foreach (var sensor in sensors.Items)
                {
                    // Sensors are grouped by the first four characters of their names. For
                    // example, "ABCD1" and "ABCD2" add one name and only the first sensor's point,
                    // so Names and the points stay in the same order.
                    var name = sensor.Name.Substring(0, 4);
                    if (!Names.Contains(name))
                    {
                        Names.Add(name);
                        allSensor.AddPoint(sensor.Shape);
                    }
                }
                // The result is one multipoint geometry holding one point per distinct name
                // prefix.
                Geometry = allSensor as IGeometry;
                sensors.Dispose();
            }
        }


        /// <summary>
        /// Gets the geometry.
        /// </summary>
        public IGeometry Geometry { get; private set; }

        /// <summary>
        /// Gets or sets the names of the sensors or catchment.
        /// </summary>
        /// <value>The names.</value>
        public List<string> Names { get; private set; }

        #endregion

        /// <summary>
        /// Both radio buttons share this handler. Point mode enables Start at once, while catchment
        /// mode disables Start until a combo selection enables it again.
        /// </summary>
        private void rbCatchment_CheckedChanged(object sender, EventArgs e)
        {
            cmbCatchement.Enabled = this.rbCatchment.Checked;
            btnStart.Enabled = this.rbPoint.Checked;
        }

        private void cmbCatchement_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Start is enabled only while the combo reports a selected ID.
            btnStart.Enabled = cmbCatchement.SelectedID != null;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
