/*
 * Collects the settings for a cumulative raster run: a start and end time, an output file path,
 * how the period is split into files, and a daily boundary time shift. OnLoad pre-fills the period
 * from the stored historic settings, and the read-only properties hand the user's choices back to
 * the caller after ShowDialog returns with OK. The time-shift picker is enabled only when a split
 * into several files is selected.
 */
using System;
using System.Windows.Forms;
using Beldaza.Core.Help;
using FenteLio;
using Beldaza.Core.Properties;

namespace Beldaza.Core.Raster.Cumulative.ExternalCumulativeRasterGeneration
{
    internal partial class BeldazaExternalCummulativeRasterGenerationDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Identifies the help topic for this dialog; btnHelp_Click shows help through ShowHelp.
        /// </summary>
        protected override BeldazaHelpCode HelpCode
        {
            get { return BeldazaHelpCode.CreateCumulatedRasterForHistoricalData; }
        }

        public BeldazaExternalCummulativeRasterGenerationDialog()
        {
            InitializeComponent();
        }

        public IBeldazaSettingsVersion Settings { get; set; }

        /// <summary>
        /// Each stored period bound is copied only if it has a value, so a missing bound leaves
        /// that picker at its designer default. UpdateEnabledState runs here because CheckedChanged
        /// does not fire for the initial checked state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Settings != null)
            {
                if (Settings.Historic.RasterPeriodStart.HasValue)
                {
                    dtStart.Value = Settings.Historic.RasterPeriodStart.Value;
                }
                if (Settings.Historic.RasterPeriodEnd.HasValue)
                {
                    dtEnd.Value = Settings.Historic.RasterPeriodEnd.Value;
                }
            }
            UpdateEnabledState();
        }

        #region dialog result handling 
        
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Seconds and sub-second parts are dropped, so a picker value of 10:15:42 is returned as
        /// 10:15:00.
        /// </summary>
        public DateTime Start
        {
            get { return GetDateWithoutSeconds(dtStart.Value); }
        }
        public DateTime End
        {
            get { return GetDateWithoutSeconds(dtEnd.Value); }
        }

        /// <summary>
        /// A single file for the whole period never uses a day boundary, so the shift is forced to
        /// zero and the picker's value is ignored.
        /// </summary>
        public TimeSpan DayLimitTimeShift
        {
            get
            {
                if (TimeSeparationType == TimeSeparationType.OneFilePerPeriod)
                {
                    return new TimeSpan(0, 0, 0);
                }
                return dtTimeShift.Value.TimeOfDay;
            }
        }
       
        private DateTime GetDateWithoutSeconds(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        }

        public string OutputFilePath
        {
            get { return txtCummulativeRasterFilePath.FilePath; }
        }

        /// <summary>
        /// Falls through to OneFilePerDay when none of the other three buttons is checked.
        /// </summary>
        public TimeSeparationType TimeSeparationType
        {
            get
            {
                if (rbOneFile.Checked)
                {
                    return TimeSeparationType.OneFilePerPeriod;
                }
                if (rbYearValues.Checked)
                {
                    return TimeSeparationType.OneFilePerYear;
                }
                if (rbMonthValues.Checked)
                {
                    return TimeSeparationType.OneFilePerMonth;
                }
                return TimeSeparationType.OneFilePerDay;
            }
        }
        #endregion

        private void rbOneFile_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabledState();
        }

        /// <summary>
        /// Only rbOneFile has a CheckedChanged handler; this is enough because checking another
        /// button in the group unchecks rbOneFile and raises that event.
        /// </summary>
        private void UpdateEnabledState()
        {
            dtTimeShift.Enabled = !rbOneFile.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
