/*
 * Edits a ground-versus-raster scatter diagram definition. A mediator links name and title text
 * boxes, three table-backed combo boxes and two radio buttons to the current item: read lambdas
 * copy item values into controls, and write lambdas copy control values back. Initialize must run
 * once the Structure tables are reachable. It fills the combo lists, initializes the mediator and
 * then assigns a fresh definition. The radio buttons choose whether the raster side comes from a
 * catchment or from a raster sensor. UpdateAvailableRasterSource enables only the combo for the
 * chosen source, after user clicks and after an item is loaded.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Beldaza.Core.Model.Diagram;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Controls;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.ScatterDiagram.GroundVsRaster
{
    public partial class BeldazaGroundVsRasterScatterDiagramControl : 
        BeldazaDiagramControl, 
        IItemPresentingControl<IScatterGroundVsRasterDiagramDefinition>
    {
        /// <summary>
        /// Holds the edited item, and every binding registered in the constructor reads from and
        /// writes to that item through it.
        /// </summary>
        private readonly DataItemControlMediator<IScatterGroundVsRasterDiagramDefinition> m_mediator =
            new DataItemControlMediator<IScatterGroundVsRasterDiagramDefinition>();

        public BeldazaGroundVsRasterScatterDiagramControl()
        {
            InitializeComponent();

            m_mediator
                .BindTextBoxToProperty(
                    txtDiagramId,
                    (textbox, item) => textbox.Text = item.Name,
                    (textbox, item) => item.Name = textbox.Text
                );
            m_mediator
                .BindTextBoxToProperty(
                    txtDiagramTitle,
                    (textbox, item) => textbox.Text = item.Title,
                    (textbox, item) => item.Title = textbox.Text
                );
            // Shows only the first catchment id. Writing back clears the list and adds the
            // selection only when it is non-empty, so the item keeps zero or one catchment id; an
            // empty selection leaves the list empty.
            m_mediator
                .BindTableContentComboboxToProperty(
                    cmbCatchement,
                    (list, item) => list.SelectedValue = item.CatchmentIds.FirstOrDefault(),
                    (list, item) =>
                        {
                            item.CatchmentIds.RemoveAll();
                            var value = (string) list.SelectedValue;
                            if (!string.IsNullOrEmpty(value))
                            {
                                item.CatchmentIds.Add(value);
                            }
                        }
                );
            // Same single-id pattern for the ground sensor: for example, selecting a sensor whose
            // name is S1 turns any previous list into exactly [S1].
            m_mediator
                .BindTableContentComboboxToProperty(
                    cmbGroundSensor,
                    (list, item) => list.SelectedValue = item.GroundPointSensorIds.FirstOrDefault(),
                    (list, item) =>
                        {
                            item.GroundPointSensorIds.RemoveAll();
                            var value = (string) list.SelectedValue;
                            if (!string.IsNullOrEmpty(value))
                            {
                                item.GroundPointSensorIds.Add(value);
                            }
                        }
                );
            m_mediator
                .BindTableContentComboboxToProperty(
                    cmbRasterSensor,
                    (list, item) => list.SelectedValue = item.RasterPointSensorIds.FirstOrDefault(),
                    (list, item) =>
                        {
                            item.RasterPointSensorIds.RemoveAll();
                            var value = (string)list.SelectedValue;
                            if (!string.IsNullOrEmpty(value))
                            {
                                item.RasterPointSensorIds.Add(value);
                            }
                        }
                );
            m_mediator
                .BindRadioButtonToProperty(
                    rbCatchement,
                    (radio, item) =>
                        {
                            // Catchment mode is chosen when catchment ids exist or when there are
                            // no raster sensor ids, so a new definition with all lists empty opens
                            // in catchment mode. With 0 catchments and 1 raster sensor it is
                            // false.
                            radio.Checked = item.CatchmentIds.Count > 0 || item.RasterPointSensorIds.Count == 0;
                            UpdateAvailableRasterSource();
                        },
                    (radio, item) =>
                        {
                            // Leaving catchment mode drops its ids. A stale catchment would
                            // otherwise count toward Validate's ground-to-raster parity alongside
                            // the raster sensor.
                            if (!radio.Checked)
                            {
                                item.CatchmentIds.Clear();
                            }
                        }
                );
            m_mediator
                .BindRadioButtonToProperty(
                    rbRasterSensor,
                    (radio, item) =>
                    {
                        // Raster sensor mode shows as checked only when the item already has
                        // raster sensor ids.
                        radio.Checked = item.RasterPointSensorIds.Count > 0;
                        UpdateAvailableRasterSource();
                    },
                    (radio, item) =>
                    {
                        // Mirrors the catchment case: raster sensor ids are cleared when this mode
                        // is not selected.
                        if (!radio.Checked)
                        {
                            item.RasterPointSensorIds.Clear();
                        }
                    }
                );
        }

        public IScatterGroundVsRasterDiagramDefinition CurrentItem
        {
            get { return m_mediator.CurrentItem; }
            set { m_mediator.CurrentItem = value; }
        }

        /// <summary>
        /// Lets the base control reach the definition the mediator is editing.
        /// </summary>
        public override IBeldazaDiagramDefinition CurrentDefinition 
            => CurrentItem;

        /// <summary>
        /// Checks catchment mode and syncs the combo enabling before anything is bound. The
        /// mediator is initialized before CurrentItem is assigned, so the new definition is read
        /// into controls that already have their tables.
        /// </summary>
        public override void Initialize()
        {
            rbCatchement.Checked = true;
            UpdateAvailableRasterSource();

            InitializeCatchmentList();
            InitializeRasterSensorList();
            InitializeGroundSensorList();

            m_mediator.Initialize();
            CurrentItem = Diagrams.CreateNewScatterGroundVsRasterDiagramDefinition();
        }

        private void InitializeCatchmentList()
        {
            // Caption and value both use the Name field, so the value stored in CatchmentIds is
            // the catchment name.
            var index = Structure["Catchments"];
            cmbCatchement.CaptionFieldIndex = index.Fields.FindEsriIndex( "Name" );
            cmbCatchement.ValueFieldIndex = index.Fields.FindEsriIndex( "Name" );
            cmbCatchement.Table = index.EsriTable;
        }

        private void InitializeRasterSensorList()
        {
            var index = Structure["PointSensors"];
            cmbRasterSensor.CaptionFieldIndex = index.Fields.FindEsriIndex("Name");
            cmbRasterSensor.ValueFieldIndex = index.Fields.FindEsriIndex("Name");
            // Raster point sensors are the rows whose SensorType is RemoteSensor or null.
            cmbRasterSensor.AddFilter(new TableFieldIsNullOrEqualsFilter<int>
            {
                FieldIndex = index.Fields.FindEsriIndex("SensorType"),
                Value = (int)BeldazaPointSensorType.RemoteSensor
            });
            cmbRasterSensor.Table = index.EsriTable;
        }

        private void InitializeGroundSensorList()
        {
            var index = Structure["PointSensors"];
            cmbGroundSensor.CaptionFieldIndex = index.Fields.FindEsriIndex("Name");
            cmbGroundSensor.ValueFieldIndex = index.Fields.FindEsriIndex("Name");
            // Ground sensors are limited to RainGauge or Disdrometer types, and a second filter on
            // MeasurementType limits them to Rainfall or Discharge rows.
            cmbGroundSensor.AddFilter(new TableFieldListFilter<int>
            {
                FieldIndex = index.Fields.FindEsriIndex("SensorType"),
                Values = new [] {(int)BeldazaPointSensorType.RainGauge, (int) BeldazaPointSensorType.Disdrometer }
            });
            cmbGroundSensor.AddFilter(new TableFieldListFilter<int>
            {
                FieldIndex = index.Fields.FindEsriIndex("MeasurementType"),
                Values = new[] { (int)BeldazaGroundMeasurementType.Rainfall, (int)BeldazaGroundMeasurementType.Discharge }
            });
            cmbGroundSensor.Table = index.EsriTable;
        }

        /// <summary>
        /// Both radio buttons raise this, so enabling is refreshed whichever one changes.
        /// </summary>
        private void OnRasterSourceCheckChanged(object sender, EventArgs e)
        {
            UpdateAvailableRasterSource();
        }

        /// <summary>
        /// Each combo is enabled only while its own radio button is checked, which keeps just one
        /// raster source editable at a time.
        /// </summary>
        private void UpdateAvailableRasterSource()
        {
            cmbCatchement.Enabled = rbCatchement.Checked;
            cmbRasterSensor.Enabled = rbRasterSensor.Checked;
        }
    }
}
