/*
 * Dialog that gathers options for importing point sensors from a CSV file. The constructor builds
 * the designer controls, then binds two combo boxes to fixed lists of wrapper objects. Parameters
 * reads the current control state into a new Paramaters object on every read. OK and Cancel only
 * set DialogResult. Unchecking ground sensors disables the group of ground-only options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Beldaza.Core.Help;
using FenteLio;
using MelvoMex.Controls;

namespace Beldaza.Core.Model.PointSensors
{
    public partial class ImportPointSensorsDialog : StandardApplicationDialog
    {
        #region Nested Types

        /// <summary>
        /// Pairs a measurement enum with its label for the variable combo box. Binding finds Value
        /// and DisplayName by the names given as strings in PopolateComboboxes, so those strings
        /// must match these property names.
        /// </summary>
        private class MeasurementType
        {
            public BeldazaGroundMeasurementType Value { get; set; }

            public string DisplayName { get; set; }
        }
    
        /// <summary>
        /// Device counterpart of MeasurementType, bound the same way by property name.
        /// </summary>
        private class GroundDeviceType
        {
            public BeldazaPointSensorType Value { get; set; }

            public string DisplayName { get; set; }
        }

        #endregion

        public ImportPointSensorsDialog()
        {
            // InitializeComponent must run first so the combo boxes exist before they are filled.
            InitializeComponent();
            PopolateComboboxes();
        }

        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.ImportPointSensorsCsv; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes the dialog with that result.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The casts expect SelectedItem to be one of the bound wrapper objects; with no selection,
        /// reading Value throws. The ground type and device are read even when ground sensors are
        /// unchecked.
        /// </summary>
        public BeldazaPointSensorImporter.Paramaters Parameters
        {
            get
            {
                return new BeldazaPointSensorImporter.Paramaters()
                           {
                               CsvFilePath = filePathControl.FilePath,
                               ImportGroundSensors = chkGroundSensors.Checked,
                               ImportRemoteSensors = chkRemoteSensors.Checked,
                               GroundMeasurementType = ((MeasurementType)cmbGroundMeasurementVariable.SelectedItem).Value,
                               GroundSensorType = ((GroundDeviceType)cmbGroundMeasurementDevice.SelectedItem).Value
                           };
            }
        }

        private void chkGroundSensors_CheckedChanged(object sender, EventArgs e)
        {
            // Both checkboxes start checked, so the group starts enabled. Remote sensors have no
            // options to toggle.
            gbGroundSensorInformations.Enabled = chkGroundSensors.Checked;
        }

        private void PopolateComboboxes()
        {
            // Labels carry the unit shown to the user. For example, Intensity is shown as "RH
            // [mm/h]".
            List<MeasurementType> measurementTypes = new List<MeasurementType>()
                                                         {
                                                             new MeasurementType(){Value = BeldazaGroundMeasurementType.Rainfall, DisplayName = "R [mm]"},
                                                             new MeasurementType(){Value = BeldazaGroundMeasurementType.Intensity, DisplayName = "RH [mm/h]"},
                                                             new MeasurementType(){Value = BeldazaGroundMeasurementType.Temperature, DisplayName = "T [°C]"},
                                                             new MeasurementType(){Value = BeldazaGroundMeasurementType.Reflectivity, DisplayName = "Z [dBZ]"},
                                                         };

            cmbGroundMeasurementVariable.DataSource = measurementTypes;
            cmbGroundMeasurementVariable.DisplayMember = "DisplayName";
            cmbGroundMeasurementVariable.ValueMember = "Value";

            List<GroundDeviceType> deviceTypes = new List<GroundDeviceType>()
                                                     {
                                                         new GroundDeviceType(){Value = BeldazaPointSensorType.RainGauge, DisplayName = BeldazaPointSensorType.RainGauge.ToString()},
                                                         new GroundDeviceType(){Value = BeldazaPointSensorType.Disdrometer, DisplayName = BeldazaPointSensorType.Disdrometer.ToString()},
                                                         new GroundDeviceType(){Value = BeldazaPointSensorType.AutomaticWeatherStation, DisplayName = BeldazaPointSensorType.AutomaticWeatherStation.ToString()}
                                                     };
            cmbGroundMeasurementDevice.DataSource = deviceTypes;
            cmbGroundMeasurementDevice.DisplayMember = "DisplayName";
            cmbGroundMeasurementDevice.ValueMember = "Value";
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens help through the base dialog. The HelpCode override names the help topic for
            // this dialog.
            ShowHelp();
        }
    }
}
