/*
 * Dialog that collects the settings for exporting one rain series: a source from the list passed
 * in, a begin and end time, an output format, and a target folder and file name. Selecting a
 * source copies its period and a proposed file name into the controls. After OK, the caller reads
 * the choices through the public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Beldaza.Core.Help;
using MelvoMex.Controls;

namespace Beldaza.Core.Export
{
    internal partial class BeldazaRainSeriesExportForm : StandardApplicationDialog
    {
        private readonly IList<ExportableRaindataSource> m_exportableRainSources;

        public BeldazaRainSeriesExportForm(IList<ExportableRaindataSource> exportableRainDataSources, string defaultDirectory)
        {
            InitializeComponent();

            m_exportableRainSources = exportableRainDataSources;
            // Binding must come before the update so that RainDataSourceToExport already sees a
            // selected item, and the pickers and the name show the first source.
            FillCombobox();
            UpdateControlsAccordingToSelectedDiagram();

            if(Directory.Exists(defaultDirectory))
            {
                folderPathControl.Text = defaultDirectory;
            }
            
        }

        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.ExportRainSeries; }
        }

        public ExportableRaindataSource RainDataSourceToExport
        {
            get { return cmbDataSource.SelectedItem as ExportableRaindataSource; }
        }

        public DateTime BeginOutput
        {
            get { return dtpBegin.Value; }
        }

        public DateTime EndOutput
        {
            get { return dtpEnd.Value; }
        }

        /// <summary>
        /// The three radio buttons share one group, so at most one is checked; anything other than
        /// Md or Uvf counts as cumulative UVF.
        /// </summary>
        public ExportType ExportType
        {
            get
            {
                if (rbMd.Checked)
                {
                    return ExportType.Md;                    
                }

                if (rbUvf.Checked)
                {
                    return ExportType.Uvf;                    
                }

                return ExportType.UvfCumulative;
            }
        }

        public string FilePath
        {
            get
            {
                var directory = folderPathControl.Text;
                var fileNameWithoutExtension = txtFilePathWithoutExtenstion.Text;
                // Both UVF variants share one extension, so a name RA_ABCD_x with Md gives
                // RA_ABCD_x.DAT inside the chosen folder.
                var extension = this.ExportType == ExportType.Md ? ".DAT" : ".UVF";
                fileNameWithoutExtension += extension;
                return Path.Combine(directory, fileNameWithoutExtension);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillCombobox();
        }

        private void FillCombobox()
        {
            cmbDataSource.DataSource = m_exportableRainSources;
            cmbDataSource.DisplayMember = "DisplayName";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void rbMd_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cmbDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlsAccordingToSelectedDiagram();
        }

        private void UpdateControlsAccordingToSelectedDiagram()
        {
            if(RainDataSourceToExport!=null)
            {
                // A station shorter than four characters, or a period outside the pickers' allowed
                // range, throws ArgumentOutOfRangeException. It is caught here and leaves the
                // remaining controls unchanged.
                try
                {
                    var beginDateTime = RainDataSourceToExport.Begin;
                    dtpBegin.Value = beginDateTime;
                    dtpEnd.Value = RainDataSourceToExport.End;
                    // The proposed name is RA_, then the first four characters of the station,
                    // then the begin date as yyyyMMdd; station ABCDEF gives RA_ABCD_ followed by
                    // eight date digits.
                    txtFilePathWithoutExtenstion.Text = String.Format(@"RA_{0}_{1}", RainDataSourceToExport.Station.Substring(0, 4),
                                                              beginDateTime.ToString(@"yyyyMMdd"));
                }
                catch (ArgumentException)
                {
                }
            }
            else
            {
                // With no source selected, the pickers fall back to their minimum and the name
                // shows a placeholder pattern.
                dtpBegin.Value = dtpBegin.MinDate;
                dtpEnd.Value = dtpEnd.MinDate;
                txtFilePathWithoutExtenstion.Text = "RA_SSSS_YYYYMMDD";
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
