/*
 * Edits a working copy of the stored Beldaza settings in a tabbed dialog. The constructor binds
 * each control to one settings property through m_mediator; each binding pairs a lambda that fills
 * the control from an IBeldazaSettingsVersion with one that writes the control back.
 * m_valueInheritanceMediator copies folder paths from one text control to another. The Load
 * handler clones the stored settings into CurrentSettings and makes that clone the mediator's
 * current item. OK or Apply passes the clone to Settings.Apply. The raster data source decides
 * which tabs, animation modes and duration choices appear, and the animation-mode combobox and the
 * selected tab are kept in step with each other.
 */
using System;
using System.Windows.Forms;
using FenteLio;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using System.Collections.Generic;
using Beldaza.Core.Animation;
using MelvoMex.Controls;
using MelvoMex.Utils;
using MelvoMex.Gui;
using ESRI.ArcGIS.Framework;
using Beldaza.Core.Utils;
using MelvoMex;
using Beldaza.Core.Help;
using Beldaza.Core.Settings.Cryptography;

namespace Beldaza.Core.Settings
{
    /// <summary>
    /// A dialog for editing Beldaza Settings
    /// </summary>
    public partial class BeldazaSettingsEditingDialog : StandardApplicationDialog
    {
        #region Member Fields

        /// <summary>
        /// The mediator will synchronize data with items in the dialog, when BeldazaSettingsEditingDialog.OnApplyChanges() is called.
        /// The can access used DataItemControlMediators with assitant functions of BeldazaSettingsEditingDialog.
        /// </summary>
        readonly DataItemControlMediator<IBeldazaSettingsVersion> m_mediator = new DataItemControlMediator<IBeldazaSettingsVersion>();

        /// <summary>
        /// A value inheriation mediator which manages copying of folder paths.
        /// E.g. Manages the synchronization of:
        /// - the radolan directory with the historical and the realtime directory, if radolan is used.
        /// - the directory of cosmo directory with the forecast directory
        /// - etc ...
        /// </summary>
        private readonly ValueInheritanceMediator m_valueInheritanceMediator = new ValueInheritanceMediator();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new BeldazaSettingsEditingDialog
        /// </summary>
        /// <param name="settings">BeldazaSettings</param>
        public BeldazaSettingsEditingDialog(IBeldazaSettings settings)
        {
            // Settings must be assigned before any initializer runs, because RasterDataSource
            // reads Settings.StoredSettings and several initializers branch on it.
            Settings = settings;
            // Creates the controls that the following Initialize methods bind, so it has to come
            // before them.
            InitializeComponent();
            InitializeGeneralControls();
            InitializeProxyControls();
            InitializeHistoricControls();
            InitializeRealtimeControls();
            InitializeForecastControl();
            InitializeRaigaugeDataControls();
            InitializeRasterControls();
            InitializeRadolanControls();
            InitializeCosmoControls();
            // Fills the comboboxes after their bindings are registered; the binding lambdas only
            // select values by key, so they need these items to exist when they run.
            InitializeComboboxContents();
            // Adds or removes tab pages and disables panels according to the raster data source,
            // which stays fixed while the dialog is open.
            SetRasterDataSourceSettingControlsEnabledStatus();
            // When EvdaniaHelper.IxtevexIntern() is false, the SQL connection group is hidden here
            // and the database format is not offered in InitializePointMeasurementDataSettings, so
            // the two stay consistent.
            if (!EvdaniaHelper.IxtevexIntern())
            {
                grbSqlConnection.Visible = false; // Sql configuration is only visible for internal use
                // Shrinks the rain gauge group by the height of the hidden SQL group so that no
                // empty space is left where it was.
                gbRaingaugeSettings.Height -= grbSqlConnection.Height;
            }
        }

        /// <summary>
        /// When implemented in a inheriting class this property identifies the relevant help page.
        /// </summary>
        /// <returns>Help code identifying the help page which should be shown when the user presses the help button or F1</returns>
        protected override BeldazaHelpCode HelpCode { get { return BeldazaHelpCode.BeldazaSettings; } }

        /// <summary>
        /// Register general controls for mediator synchronisation
        /// </summary>
        private void InitializeGeneralControls()
        {
            // The read lambda selects the combobox item whose value equals the setting. The write
            // lambda casts the selected value back to the enum, so every item must carry a value
            // of that enum type.
            m_mediator.BindKeyValueComboboxToProperty(cmbAnimationMode, (combo,item) => combo.SelectItemByValue(item.General.AnimationMode), (combo,item) => item.General.AnimationMode = (AnimationMode)combo.GetSelectedValue());
            m_mediator.BindKeyValueComboboxToProperty(cmbDataPresentation, (combo, item) => combo.SelectItemByValue(item.General.Presentation), (combo, item) => item.General.Presentation = (DataPresentation)combo.GetSelectedValue());
        }
        private void InitializeRaigaugeDataControls()
        {
            // Source type and time zone are stored as enum values taken from the item values that
            // InitializePointMeasurementDataSettings adds.
            m_mediator.BindKeyValueComboboxToProperty(cmbRaigaugeDataFormat, (combo, item) => combo.SelectItemByValue(item.RaingaugeData.SourceType), (combo, item) => item.RaingaugeData.SourceType= (RaingaugeDataSourceType)combo.GetSelectedValue());
            m_mediator.BindKeyValueComboboxToProperty(cmbRaingaugeTimeZone, (combo, item) => combo.SelectItemByValue(item.RaingaugeData.TimeZone), (combo, item) => item.RaingaugeData.TimeZone = (RaingaugeDataTimeZone)combo.GetSelectedValue());
            // The SQL server fields are copied as plain text in both directions, with no
            // conversion.
            m_mediator.BindTextBoxToProperty(txtSqlServerUrl, (textbox,item) => textbox.Text = item.RaingaugeData.UrlSqlServer, (textbox,item) => item.RaingaugeData.UrlSqlServer = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtSqlUserName, (textbox, item) => textbox.Text = item.RaingaugeData.SqlUserName, (textbox, item) => item.RaingaugeData.SqlUserName = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtSqlPassword, (textbox, item) => textbox.Text = item.RaingaugeData.SqlPassword, (textbox, item) => item.RaingaugeData.SqlPassword = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtSqlInitialCatalog, (textbox, item) => textbox.Text = item.RaingaugeData.SqlInitialCatalog, (textbox, item) => item.RaingaugeData.SqlInitialCatalog = textbox.Text);
        }

        private void InitializeProxyControls()
        {
            // Each radio button reads as checked when ProxySetting equals its own enum value. Its
            // writer only assigns when the button is checked, so of the three buttons only the
            // checked one sets ProxySetting.
            m_mediator.BindRadioButtonToProperty(rdbProxy_NoProxy, (radio, item) => radio.Checked = item.Proxy.ProxySetting == E_ProxySettings.Disabled, (radio, item) => { if (radio.Checked) item.Proxy.ProxySetting = E_ProxySettings.Disabled; });
            m_mediator.BindRadioButtonToProperty(rdbProxy_UseSystemSettings, (radio, item) => radio.Checked = item.Proxy.ProxySetting == E_ProxySettings.UseSystemSettings, (radio, item) => { if (radio.Checked) item.Proxy.ProxySetting = E_ProxySettings.UseSystemSettings; });
            m_mediator.BindRadioButtonToProperty(rdbProxy_ManualConfiguration, (checkbox, item) => checkbox.Checked = item.Proxy.ProxySetting == E_ProxySettings.ManualConfiguration, (radio, item) => { if (radio.Checked) item.Proxy.ProxySetting = E_ProxySettings.ManualConfiguration; });
            // Host and port are kept as strings; the port text is not parsed here.
            m_mediator.BindTextBoxToProperty(txtProxy_Host, (textbox, item) => textbox.Text = item.Proxy.ProxyHost, (textbox, item) => item.Proxy.ProxyHost = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtProxy_Port, (textbox, item) => textbox.Text = item.Proxy.ProxyPort, (textbox, item) => item.Proxy.ProxyPort = textbox.Text);

            // One provider instance is captured by both lambdas below, so the user name and the
            // password go through the same provider.
            var textCryptoProvider = new BeldazaTextCryptographyProvider();
            // The settings hold the encrypted form: the field shows DecryptAES of the stored
            // value, and the write-back stores EncryptAES of the typed text.
            m_mediator.BindTextBoxToProperty(txtProxy_Username, (textbox, item) => textbox.Text = textCryptoProvider.DecryptAES(item.Proxy.ProxyUsername), (textbox, item) => item.Proxy.ProxyUsername = textCryptoProvider.EncryptAES(textbox.Text));
            m_mediator.BindTextBoxToProperty(txtProxy_Password, (textbox, item) => textbox.Text = textCryptoProvider.DecryptAES(item.Proxy.ProxyPassword), (textbox, item) => item.Proxy.ProxyPassword = textCryptoProvider.EncryptAES(textbox.Text));
        }

        void InitializeRadolanControls()
        {
            // The Radolan raster directory is also the source for the historic and realtime
            // directories when the data source is RadolanNetcdf (see the historic and realtime
            // initializers).
            m_mediator.BindTextBoxToProperty(txtRadolanRasterDirectory, (textbox, item) => textbox.Text = item.Radolan.RasterPath, (textbox, item) => item.Radolan.RasterPath = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtRadolanRawDirectory, (textbox, item) => textbox.Text = item.Radolan.RawDataPath, (textbox, item) => item.Radolan.RawDataPath = textbox.Text);
            // The URL text boxes start read-only; the two checkboxes handled at the end of the
            // class unlock them.
            m_mediator.BindTextBoxToProperty(txtRadolanURL_Recent, (textbox, item) => textbox.Text = item.Radolan.UrlRecent, (textbox, item) => item.Radolan.UrlRecent = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtRadolanURL_Historic, (textbox, item) => textbox.Text = item.Radolan.UrlHistoric, (textbox, item) => item.Radolan.UrlHistoric = textbox.Text);
        }

        private void InitializeRasterControls()
        {
            // X and Y are written back as DoubleValue into Xmin and Ymin.
            m_mediator.BindNumericControlToProperty(nmRasterX, (nm, item) => nm.Value = item.Raster.Xmin, (nm, item) => item.Raster.Xmin = nm.DoubleValue);
            m_mediator.BindNumericControlToProperty(nmRasterY, (nm, item) => nm.Value = item.Raster.Ymin, (nm, item) => item.Raster.Ymin = nm.DoubleValue);
            // The designer types the count controls as Short, limited to -32768..32767, but their
            // values are written back through IntValue.
            m_mediator.BindNumericControlToProperty(nmColCount, (nm, item) => nm.Value = item.Raster.ColCount, (nm, item) => item.Raster.ColCount = nm.IntValue);
            m_mediator.BindNumericControlToProperty(nmRowCount, (nm, item) => nm.Value = item.Raster.RowCount, (nm, item) => item.Raster.RowCount = nm.IntValue);
            // A single cell size control feeds only CellSizeX.
            m_mediator.BindNumericControlToProperty(nmRasterCellSize, (nm, item) => nm.Value = item.Raster.CellSizeX, (nm, item) => item.Raster.CellSizeX = nm.DoubleValue);
            m_mediator.BindNumericControlToProperty(nmRasterNoDataValue, (nm, item) => nm.Value = item.Raster.NoData, (nm, item) => item.Raster.NoData = nm.DoubleValue);
        }

        void InitializeCosmoControls()
        {
            // When the source is Cosmo, this directory is copied into the forecast directory (see
            // InitializeForecastControl).
            m_mediator.BindTextBoxToProperty(txtCosmoRasterDirectory, (textbox, item) => textbox.Text = item.Cosmo.RasterPath, (textbox, item) => item.Cosmo.RasterPath = textbox.Text);
        }
     
        private void InitializeHistoricControls()
        {
            // For Radolan, the historic directory is bound directly to Historic.RasterPath. For
            // RadolanNetcdf it is not bound at all; it only mirrors the Radolan raster directory,
            // and its panel is disabled. For any other source neither branch runs.
            switch (RasterDataSource)
            {
                    // The historic raster tab:
                case RasterDataSource.Radolan:
                    m_mediator.BindTextBoxToProperty(txtHistoricDirectory, (textbox, item) => textbox.Text = item.Historic.RasterPath, (textbox, item) => item.Historic.RasterPath = textbox.Text);
                    break;
                case RasterDataSource.RadolanNetcdf:
                    // AssingAlways overwrites the target on every update, so with RadolanNetcdf
                    // the historic directory always equals the Radolan raster directory.
                    m_valueInheritanceMediator.BindTextControl(txtRadolanRasterDirectory, txtHistoricDirectory, AssingAlways);
                    break;
            }

            m_mediator.BindTextBoxToProperty(txtPointMeasurementHistoricPath, (textbox, item) => textbox.Text = item.Historic.PointMeasurementsPath, (textbox, item) => item.Historic.PointMeasurementsPath = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtCummulativeSymbologyFilePath, (textbox, item) => textbox.Text = item.Historic.CummulativeSymbologySettingsFilePath, ((textbox, item) => item.Historic.CummulativeSymbologySettingsFilePath = textbox.Text));

            // These two links copy historic paths into the matching realtime fields only when
            // those fields are empty, so a realtime path the user already set is kept.
            m_valueInheritanceMediator.BindTextControl(txtPointMeasurementHistoricPath, txtPointMeasurementRealtimePath, AssingTextIfCurrentValueIsEmpty);
            m_valueInheritanceMediator.BindTextControl(txtHistoricDirectory, txtRealtimeDirectory, AssingTextIfCurrentValueIsEmpty);

            // If the stored start is undefined or earlier than the picker's MinDate, the picker
            // shows one day before BeldazaAnimationTimer.Default.Now. The matching end falls back
            // to Now itself, so the default range is the last 24 hours.
            m_mediator.BindDateTimeControlToProperty(dtHistoricStart, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker,item.Historic.RasterPeriodStart) ? BeldazaAnimationTimer.Default.Now.AddDays(-1) : item.Historic.RasterPeriodStart.Value, (picker, item) => {
                                                                                                                  item.Historic.RasterPeriodStart = picker.Value;
                                                                                                                  // Writing the raster start also recomputes the
                                                                                                                  // diagram start with CommonUtils.Max from the
                                                                                                                  // point-measurement start and the raster start. The
                                                                                                                  // point-start writer below does the same, so either
                                                                                                                  // change refreshes the diagram start.
                                                                                                                  item.Historic.DiagramPeriodStart = CommonUtils.Max(item.Historic.PointMeasurementsPeriodStart, item.Historic.RasterPeriodStart);
                                                                                                              });
            m_mediator.BindDateTimeControlToProperty(dtHistoricEnd, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker, item.Historic.RasterPeriodEnd) ? BeldazaAnimationTimer.Default.Now : item.Historic.RasterPeriodEnd.Value, (picker, item) =>
                                                                                                              {
                                                                                                                 item.Historic.RasterPeriodEnd = picker.Value;
                                                                                                                 // The end side mirrors the start side: the diagram
                                                                                                                 // end is recomputed with CommonUtils.Min from the
                                                                                                                 // point-measurement end and the raster end.
                                                                                                                 item.Historic.DiagramPeriodEnd = CommonUtils.Min(item.Historic.PointMeasurementsPeriodEnd, item.Historic.RasterPeriodEnd);
                                                                                                              });
            m_mediator.BindDateTimeControlToProperty(dtPointHistoricStart, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker, item.Historic.PointMeasurementsPeriodStart) ? BeldazaAnimationTimer.Default.Now.AddDays(-1) : item.Historic.PointMeasurementsPeriodStart.Value, (picker, item) =>
                                                                                                              {
                                                                                                                 item.Historic.PointMeasurementsPeriodStart = picker.Value;
                                                                                                                 item.Historic.DiagramPeriodStart = CommonUtils.Max(item.Historic.PointMeasurementsPeriodStart, item.Historic.RasterPeriodStart);
                                                                                                              });
            m_mediator.BindDateTimeControlToProperty(dtPointHistoricEnd, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker, item.Historic.PointMeasurementsPeriodEnd) ? BeldazaAnimationTimer.Default.Now : item.Historic.PointMeasurementsPeriodEnd.Value, (picker, item) =>
                                                                                                              {
                                                                                                                 item.Historic.PointMeasurementsPeriodEnd = picker.Value;
                                                                                                                 item.Historic.DiagramPeriodEnd = CommonUtils.Min(item.Historic.PointMeasurementsPeriodEnd, item.Historic.RasterPeriodEnd);
                                                                                                              });
            // The diagram pickers are also bound directly, while
            // UpdateAnimationSettingControlsEnabledStatus keeps their panel disabled. Their values
            // can still change through the take-from-raster buttons, which notify the mediator.
            m_mediator.BindDateTimeControlToProperty(dtDiagramHistoricStart, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker, item.Historic.DiagramPeriodStart) ? BeldazaAnimationTimer.Default.Now.AddDays(-1) : item.Historic.DiagramPeriodStart.Value, (picker, item) => item.Historic.DiagramPeriodStart = picker.Value);
            m_mediator.BindDateTimeControlToProperty(dtDiagramHistoricEnd, (picker, item) => picker.Value =  IsDateTooEarlyForControl(picker, item.Historic.DiagramPeriodEnd) ? BeldazaAnimationTimer.Default.Now : item.Historic.DiagramPeriodEnd.Value, (picker, item) => item.Historic.DiagramPeriodEnd = picker.Value);
        }

        private static bool IsDateTooEarlyForControl(DateTimePicker picker, DateTime? dateTime)
        {
            // Returns true for an undefined date per CommonUtils.IsUndefinedDate, or for a date
            // below the picker's MinDate. Assigning such a value to DateTimePicker.Value would
            // throw, so callers substitute a date near Now instead.
            return CommonUtils.IsUndefinedDate(dateTime) || picker.MinDate > dateTime;
        }


        private void InitializeRealtimeControls()
        {
            // Follows the same pattern as the historic tab: a direct binding for Radolan, and a
            // mirror of the Radolan raster directory for RadolanNetcdf.
            switch (RasterDataSource)
            {
                    // The realtime raster tab:
                case RasterDataSource.Radolan:
                    m_mediator.BindTextBoxToProperty(txtRealtimeDirectory, (textbox, item) => textbox.Text = item.Realtime.RasterPath, (textbox, item) => item.Realtime.RasterPath = textbox.Text);
                    break;
                case RasterDataSource.RadolanNetcdf:
                    m_valueInheritanceMediator.BindTextControl(txtRadolanRasterDirectory, txtRealtimeDirectory, AssingAlways);
                    break;
            }

            // The realtime point tab:
            m_mediator.BindTextBoxToProperty(txtPointMeasurementRealtimePath, (textbox, item) => textbox.Text = item.Realtime.PointMeasurementsPath, (textbox, item) => item.Realtime.PointMeasurementsPath = textbox.Text);
            // The realtime directory seeds the forecast tab's realtime directory, but only while
            // that field is empty.
            m_valueInheritanceMediator.BindTextControl(txtRealtimeDirectory, txtRealtimeDirectoryForForecast, AssingTextIfCurrentValueIsEmpty);



            // The realtime animation tab:
            m_mediator.BindKeyValueComboboxToProperty(cmbRealtimeDuration, (combo, item) => combo.SelectItemByValue(item.Realtime.RasterPeriodDuration), (combo, item) =>
            {
                // The item value is a TimeSpan created by FillComboBoxWithTimes, so it is cast to
                // TimeSpan?.
                item.Realtime.RasterPeriodDuration = (TimeSpan?)combo.GetSelectedValue();
                // The realtime diagram duration is recomputed with CommonUtils.Min from the point
                // and raster durations whenever either of them is written back.
                item.Realtime.DiagramPeriodDuration = CommonUtils.Min(item.Realtime.PointMeasurementsPeriodDuration, item.Realtime.RasterPeriodDuration);


            }


            
            
            
            
            
            
            
            );
            // The realtime point tab:
            m_mediator.BindKeyValueComboboxToProperty(cmbPointRealtimeDuration, (combo, item) => combo.SelectItemByValue(item.Realtime.PointMeasurementsPeriodDuration), (combo, item) =>
            {
                // Mirrors the raster-duration writer above, so changing the point duration
                // refreshes the diagram duration the same way.
                item.Realtime.PointMeasurementsPeriodDuration = (TimeSpan?)combo.GetSelectedValue();
                item.Realtime.DiagramPeriodDuration = CommonUtils.Min(item.Realtime.PointMeasurementsPeriodDuration, item.Realtime.RasterPeriodDuration);


            }



                ); // The realtime diagram tab:
            // Because the diagram panel is always disabled, this combobox only shows the value set
            // by the two writers above.
            m_mediator.BindKeyValueComboboxToProperty(cmbDiagramRealtimePeriod, (combo, item) => combo.SelectItemByValue(item.Realtime.DiagramPeriodDuration), (combo, item) => item.Realtime.DiagramPeriodDuration = (TimeSpan?)combo.GetSelectedValue());
        }

        private void InitializeForecastControl()
        {
            // With Cosmo, the forecast directory always copies the Cosmo raster directory, and its
            // panel is disabled in SetRasterDataSourceSettingControlsEnabledStatus.
            if (RasterDataSource == RasterDataSource.Cosmo) m_valueInheritanceMediator.BindTextControl(txtCosmoRasterDirectory, txtForecastDirectory, AssingAlways);

            m_mediator.BindTextBoxToProperty(txtForecastDirectory, (textbox, item) => textbox.Text = item.Forecast.ForecastRasterPath,(textbox, item) => item.Forecast.ForecastRasterPath = textbox.Text);
            m_mediator.BindTextBoxToProperty(txtRealtimeDirectoryForForecast, (textbox, item) => textbox.Text = item.Forecast.RealtimeRasterPath, (textbox, item) => item.Forecast.RealtimeRasterPath = textbox.Text);
            m_mediator.BindKeyValueComboboxToProperty(cmbForecastDuration, (combo, item) => combo.SelectItemByValue(item.Forecast.ForecastRasterPeriodDuration), (combo, item) =>
                                                                                                           {
                                                                                                                item.Forecast.ForecastRasterPeriodDuration = (TimeSpan?)combo.GetSelectedValue();
                                                                                                                // Unlike the realtime case, the forecast diagram
                                                                                                                // duration simply takes the forecast raster
                                                                                                                // duration. For example, choosing 6 h also sets the
                                                                                                                // diagram to 6 h.
                                                                                                                item.Forecast.DiagramPeriodDuration = item.Forecast.ForecastRasterPeriodDuration;
                                                                                                            });
            // This realtime duration belongs to the forecast tab; its panel is enabled only in
            // forecast mode with animated presentation and a source other than Cosmo.
            m_mediator.BindKeyValueComboboxToProperty(cmbRealtimeDurationForForecast, (combo, item) => combo.SelectItemByValue(item.Forecast.RealTimeRasterPeriodDuration), (combo, item) => item.Forecast.RealTimeRasterPeriodDuration = (TimeSpan?)combo.GetSelectedValue());
            // With a Cosmo forecast of, for example, 9 h, the derived diagram duration is a value
            // that the diagram list (1, 2, 3, 6 h) does not contain.
            m_mediator.BindKeyValueComboboxToProperty(cmbDiagramForecastPeriod, (combo, item) => combo.SelectItemByValue(item.Forecast.DiagramPeriodDuration), (combo, item) =>  item.Forecast.DiagramPeriodDuration = (TimeSpan?)combo.GetSelectedValue());
        }

        private void InitializeComboboxContents()
        {
            // Each fill method clears its combobox first, so the list is rebuilt from scratch
            // rather than appended to.
            InitializePointMeasurementDataSettings();
            InitializeAnimationModes();
            InitializePresentations();
            InitializeRealTimeLength();
            InitializeRealTimeForForecastLength();
            InitializePointRealtimeTimeLength();
            InitializeDiagramRealtimeTimeLength();
            InitializeForecastTimeLength();
            InitializeDiagramForecastTimeLength();
        }
        
        private static void AssingTextIfCurrentValueIsEmpty(Control sourceControl, Control targetControl)
        {
            // Copies the source text only into an empty target, so text already in the target is
            // never overwritten. A null or empty target counts as empty.
            if (string.IsNullOrEmpty(targetControl.Text)) targetControl.Text = sourceControl.Text;
        }

        private static void AssingAlways(Control sourceControl, Control targetControl)
        {
            // Unconditional copy, used where the target must always mirror the source.
            targetControl.Text = sourceControl.Text;
        }

        private static void AssingDateTime(DateTimePicker sourceControl, DateTimePicker targetControl)
        {
            targetControl.Value = sourceControl.Value;
        }

        #region FillComboboxes

        private void FillComboBoxWithTimes(KeyValueCombobox keyValueCombobox, IEnumerable<int> times)
        {
            // Clears existing items so a second call does not create duplicate entries.
            keyValueCombobox.Items.Clear();
            foreach (int time in times)
            {
                // Each entry shows the hour count formatted with REALTIME_LENGTH_HOUR and carries
                // TimeSpan.FromHours(time) as its value. For example, 12 becomes an item whose
                // value is 12 hours; the duration bindings select and read items by this value.
                keyValueCombobox.AddNamedItem(String.Format(Beldaza.Core.Properties.Resources.REALTIME_LENGTH_HOUR, time), TimeSpan.FromHours(time));
            }
        }

        private void InitializeRealTimeLength()
        {
            // Seven choices from 1 to 48 hours. The realtime raster, point and diagram lists and
            // the realtime-for-forecast list share this set.
            int[] realtimeLenthValues = { 1, 2, 3, 6, 12, 24, 48 };
            FillComboBoxWithTimes(cmbRealtimeDuration, realtimeLenthValues);
        }

        private void InitializeRealTimeForForecastLength()
        {
            int[] realtimeLenthValues = { 1, 2, 3, 6, 12, 24, 48 };
            FillComboBoxWithTimes(cmbRealtimeDurationForForecast, realtimeLenthValues);
        }

        private void InitializeForecastTimeLength()
        {
            // Cosmo offers 3 to 27 hours in steps of 3 (nine entries); every other source offers
            // 1, 2, 3 and 6 hours.
            int[] forecastLenthValues = RasterDataSource == RasterDataSource.Cosmo ? new[] { 3, 6, 9, 12, 15, 18, 21, 24, 27 } : new[] { 1, 2, 3, 6 };
            FillComboBoxWithTimes(cmbForecastDuration, forecastLenthValues);
        }

        private void InitializePointRealtimeTimeLength()
        {
            int[] pointRealtimeLenthValues = { 1, 2, 3, 6, 12, 24, 48 };
            FillComboBoxWithTimes(cmbPointRealtimeDuration, pointRealtimeLenthValues);
        }

        private void InitializeDiagramRealtimeTimeLength()
        {
            int[] diagramRealtimeLenthValues = { 1, 2, 3, 6, 12, 24, 48 };
            FillComboBoxWithTimes(cmbDiagramRealtimePeriod, diagramRealtimeLenthValues);
        }

        private void InitializeDiagramForecastTimeLength()
        {
            // The forecast diagram list always holds 1, 2, 3 and 6 hours, whatever the data
            // source.
            int[] diagramForecastLenthValues = {  1, 2, 3, 6 };
            FillComboBoxWithTimes(cmbDiagramForecastPeriod, diagramForecastLenthValues);
        }

        private void InitializePointMeasurementDataSettings()
        {
            // The file formats are added first; UpdateRaingaugeSourceTypeDependentControls enables
            // the dependent controls based on the selected item's value.
            cmbRaigaugeDataFormat.Items.Clear();
            cmbRaigaugeDataFormat.AddNamedItem(Beldaza.Core.Properties.Resources.FORMAT_DAD, RaingaugeDataSourceType.Dad);
            cmbRaigaugeDataFormat.AddNamedItem(Beldaza.Core.Properties.Resources.FORMAT_MD, RaingaugeDataSourceType.Md);
            cmbRaigaugeDataFormat.AddNamedItem(Beldaza.Core.Properties.Resources.FORMAT_UVF, RaingaugeDataSourceType.Uvf);
            cmbRaigaugeDataFormat.AddNamedItem(Beldaza.Core.Properties.Resources.FORMAT_UVF_SUM, RaingaugeDataSourceType.ReducedUvf);
            // The SQL database format is offered only when EvdaniaHelper.IxtevexIntern() is
            // true, matching the visibility of the SQL group box.
            if (EvdaniaHelper.IxtevexIntern()) cmbRaigaugeDataFormat.AddNamedItem(Beldaza.Core.Properties.Resources.SQL_DATABASE, RaingaugeDataSourceType.DatabaseCrwWebservice);

            // Three time zone entries: UTC, and MEZ without and with daylight saving.
            cmbRaingaugeTimeZone.Items.Clear();
            cmbRaingaugeTimeZone.AddNamedItem(Beldaza.Core.Properties.Resources.TIME_ZONE_UTC, RaingaugeDataTimeZone.Utc);
            cmbRaingaugeTimeZone.AddNamedItem(Beldaza.Core.Properties.Resources.TIME_ZONE_MEZ_NO_DAYLIGHT_SAVING, RaingaugeDataTimeZone.MezNoDaylightSaving);
            cmbRaingaugeTimeZone.AddNamedItem(Beldaza.Core.Properties.Resources.TIME_ZONE_MEZ_WITH_DAYLIGHT_SAVING, RaingaugeDataTimeZone.MezWithDaylightSaving);
        }

        private void InitializeAnimationModes()
        {
            cmbAnimationMode.Items.Clear();
            // Cosmo offers only Forecast, RadolanNetcdf offers Realtime and Historical, and
            // Radolan or Undefined offer all three. This matches the tabs that
            // SetRasterDataSourceSettingControlsEnabledStatus shows.
            if (RasterDataSource != RasterDataSource.Cosmo)  cmbAnimationMode.AddNamedItem(Beldaza.Core.Properties.Resources.ANIMATION_MODE_REALTIME, AnimationMode.Realtime);
            if (RasterDataSource != RasterDataSource.RadolanNetcdf) cmbAnimationMode.AddNamedItem(Beldaza.Core.Properties.Resources.ANIMATION_MODE_FORECAST, AnimationMode.Forecast);
            if (RasterDataSource != RasterDataSource.Cosmo)  cmbAnimationMode.AddNamedItem(Beldaza.Core.Properties.Resources.ANIMATION_MODE_HISTORICAL, AnimationMode.Historical);
        }

        private void InitializePresentations()
        {
            // Two presentations, animated and cumulated; the chosen one feeds the enabled state of
            // the realtime-for-forecast panels.
            cmbDataPresentation.Items.Clear();
            cmbDataPresentation.AddNamedItem(Beldaza.Core.Properties.Resources.DATA_PRESENTATION_ANIMATED_VIEW, DataPresentation.Animated);
            cmbDataPresentation.AddNamedItem(Beldaza.Core.Properties.Resources.DATA_PRESENTATION_CUMULATED_VIEW, DataPresentation.Cumulated);
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// The settings which settings are edited in the dialog.
        /// </summary>
        public IBeldazaSettings Settings { get; private set; }

        /// <summary>
        /// The settings which are crrently edited in the form
        /// </summary>
        private IBeldazaSettingsVersion CurrentSettings { get; set; }

        /// <summary>
        /// Retrieves the raster data source. The raster data source indicates the meterological model.
        /// </summary>
        private RasterDataSource RasterDataSource { get { return (Settings != null) ? Settings.StoredSettings.General.RasterDataSource : default(RasterDataSource); } }
        #endregion

        #region Control Events

        /// <summary>
        /// Routine to perform when the dialog is loaded.
        /// </summary>
        /// <param name="sender">Object that triggered form load event</param>
        /// <param name="e">Form load event args</param>
        private void BeldazaSettingsEditingDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // Works on a clone, so edits do not touch the stored settings until ApplyChanges
                // passes the clone to Settings.Apply.
                CurrentSettings = Settings.StoredSettings.Clone();

                // The mediator is initialized before the clone is handed to it as CurrentItem, and
                // only after that are the inheritance links activated.
                m_mediator.Initialize();
                m_mediator.CurrentItem = CurrentSettings;

                m_valueInheritanceMediator.Initialize();
                // Text copied by the inheritance mediator is reported to m_mediator as a control
                // update, the same call the take-from-raster buttons make through
                // OnControlUpdatedFromCode.
                m_valueInheritanceMediator.ControlUpdated+= (o, args) => m_mediator.OnControlUpdated((Control)o);

                // Runs after CurrentItem is set, so it reads the combobox selections that come
                // from the loaded settings.
                UpdateAnimationSettingControlsEnabledStatus();
                UpdateRaingaugeSourceTypeDependentControls();
                // Switches to the tab that matches the loaded animation mode.
                OpenAppropriateTab();
                // The names are set by hand because the spatial reference and transformation are
                // not bound to the mediator; the select buttons write them straight into
                // CurrentSettings.
                txtCoordinateSystemName.Text = (CurrentSettings.General.SpatialReference != null)
                    ? CurrentSettings.General.SpatialReference.Name
                    : string.Empty;
                txtTransformationName.Text = (CurrentSettings.General.TransformationToWgsDwd != null)
                    ? CurrentSettings.General.TransformationToWgsDwd.Name
                    : string.Empty;
                // Appends the raster data source's enum name to the window title.
                Text = Text + @" " + RasterDataSource;
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown as an error with the full exception text, and
                // the dialog stays open.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void btnSelectCoordinateSystem_Click(object sender, EventArgs e)
        {
            // The current reference is passed in, and the result goes to SetSpatialReference,
            // which ignores a null result.
            ISpatialReference spatialReference = GeometryUtils.SelectSpatialReference(CurrentSettings.General.SpatialReference, false, false, false, true, Handle.ToInt32());
            SetSpatialReference(spatialReference);
        }

        private void SetSpatialReference(ISpatialReference spatialReference)
        {
            // A null reference leaves both the settings and the transformation unchanged.
            if (spatialReference == null) return;

            // Stores an IClone copy rather than the object the selection dialog returned.
            CurrentSettings.General.SpatialReference = (ISpatialReference)((IClone)spatialReference).Clone();
            txtCoordinateSystemName.Text = spatialReference.Name;
            // Setting a new reference always clears the transformation, so a transformation has to
            // be picked again after changing the coordinate system.
            SetTransformation(null);
        }

        private void SetTransformation(IGeoTransformation transformation)
        {
            // A null transformation clears both the setting and its name box; this handles the
            // "<null>" choice and a cancelled list dialog alike.
            if (transformation == null)
            {
                CurrentSettings.General.TransformationToWgsDwd = null;
                txtTransformationName.Text = string.Empty;
                return;
            }
            // Stores an IClone copy of the chosen transformation and shows its name.
            CurrentSettings.General.TransformationToWgsDwd = (IGeoTransformation)((IClone)transformation).Clone();
            txtTransformationName.Text = transformation.Name;
        }

        private IGeoTransformation SeletectGeotransformation(int hWnd)
        {
            IList<IGeoTransformation> geotransformations = GetTransformations();
            // A leading null makes list index 0 the "<null>" entry, so listDialog.Choice indexes
            // this list directly. For example, choice 3 returns geotransformations[3], which is
            // the third predefined transformation.
            geotransformations.Insert(0, null); // First item: "none"
            if (geotransformations.Count == 0) return null;

            IListDialog listDialog = new ListDialog();
            foreach (IGeoTransformation geotransformation in geotransformations)
            {
                string name = geotransformation != null ? geotransformation.Name : "<null>";
                listDialog.AddString(name);
            }
            // If DoModal returns false, the method returns null, and the caller passes that to
            // SetTransformation, which clears the transformation.
            if (!listDialog.DoModal(Beldaza.Core.Properties.Resources.CHOOSE_A_GEOTRANSFORMATION, 0, hWnd)) return null;
            return geotransformations[listDialog.Choice];
        }

        private IList<IGeoTransformation> GetTransformations()
        {
            IList<IGeoTransformation> transformations = new List<IGeoTransformation>();
            ISpatialReferenceFactory2 spatialReferenceFactory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();
            ESRI.ArcGIS.esriSystem.ISet geoTransformations = spatialReferenceFactory.CreatePredefinedGeographicTransformations();
            geoTransformations.Reset();
            // Reset positions the ESRI set before Next is called Count times, copying each
            // predefined geographic transformation into an ordinary list.
            for (int i = 0; i < geoTransformations.Count; i++)
            {
                IGeoTransformation transformation = (IGeoTransformation)geoTransformations.Next();
                transformations.Add(transformation);
            }
            return transformations;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Chooses between applying and discarding by DialogResult; any result other than OK
            // discards the edits.
            base.OnFormClosing(e);
            // OK stores the working copy. Cancel or any other close only re-clones the stored
            // settings, so values already stored with Apply remain.
            if (DialogResult == DialogResult.OK)
                ApplyChanges();
            else
                AbortChanges();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Stores the current edits without closing the dialog.
            ApplyChanges();
        }

        private void ApplyChanges()
        {
            try
            {
                // Failures in Settings.Apply are shown as an error with the full exception text
                // instead of being thrown.
                Settings.Apply(CurrentSettings);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void AbortChanges()
        {
            try
            {
                // Discards edits by replacing CurrentSettings with a fresh clone of the stored
                // settings; the stored settings are not changed.
                CurrentSettings = Settings.StoredSettings.Clone();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void ShowTabPage(TabPage page)
        {
            // The designer adds all five pages, so ShowTabPage is a no-op unless the page was
            // removed; the Contains checks keep both methods from adding or removing a page twice.
            if (!tabCtrlSettings.TabPages.Contains(page)) tabCtrlSettings.TabPages.Add(page);
        }

        private void HideTabPage(TabPage page)
        {
            if (tabCtrlSettings.TabPages.Contains(page)) tabCtrlSettings.TabPages.Remove(page);
        }

        private void SetRasterDataSourceSettingControlsEnabledStatus()
        {
            switch (RasterDataSource)
            {
                // Undefined changes nothing, so all five tabs stay visible.
                case RasterDataSource.Undefined:
                    break;
                case RasterDataSource.Radolan:
                    ShowTabPage(pageHistoric);
                    ShowTabPage(pageRealtime);
                    ShowTabPage(pageForecast);
                    // Radolan shows the historic, realtime and forecast pages and removes the
                    // raster page.
                    HideTabPage(pageRaster);
                    break;
                case RasterDataSource.RadolanNetcdf:
                    ShowTabPage(pageHistoric);
                    ShowTabPage(pageRealtime);
                    ShowTabPage(pageRaster);
                    HideTabPage(pageForecast);

                    // For RadolanNetcdf these directories only mirror the Radolan raster
                    // directory, so their panels are locked.
                    pnlHistoricDirectory.Enabled = false;
                    pnlRealtimeDirectory.Enabled = false;
                    break;
                case RasterDataSource.Cosmo:
                    ShowTabPage(pageRaster);
                    ShowTabPage(pageForecast);
                    HideTabPage(pageHistoric);
                    HideTabPage(pageRealtime);

                    // For Cosmo the forecast directory mirrors the Cosmo raster directory, and the
                    // realtime-for-forecast panels are disabled here as well as in
                    // UpdateAnimationSettingControlsEnabledStatus.
                    pnlForecastDirectory.Enabled = false;

                    pnlRealtimeDataForForecast.Enabled = false;
                    pnlRealtimeAnimationForForecast.Enabled = false;
                    break;
            }
        }

        private void cmbAnimationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes the enabled pages first, then moves to the matching tab.
            UpdateAnimationSettingControlsEnabledStatus();
            OpenAppropriateTab();
        }

        private void tabCtrlSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a historic, realtime or forecast tab switches the animation mode combobox
            // to match.
            SetAnimationModeByTabSelected();
        }

        private void SetAnimationModeByTabSelected()
        {
            AnimationMode? animationModeOfTab = GetAnimationModeImpliedByCurrentTab();
            AnimationMode? selectedAnimationMode = (AnimationMode?)cmbAnimationMode.GetSelectedValue();
            // Only a tab that implies a mode, and only one that differs from the current
            // selection, changes the combobox. The resulting SelectedIndexChanged calls
            // OpenAppropriateTab, which returns at once because the tab already matches, so the
            // two handlers do not trigger each other endlessly.
            if (animationModeOfTab.HasValue && selectedAnimationMode != animationModeOfTab)
                cmbAnimationMode.SelectItemByValue(animationModeOfTab);
        }

        private AnimationMode? GetAnimationModeImpliedByCurrentTab()
        {
            // Maps the selected tab to a mode; the general and raster tabs map to null.
            if (tabCtrlSettings.SelectedTab == pageForecast) return AnimationMode.Forecast;
            if (tabCtrlSettings.SelectedTab == pageHistoric) return AnimationMode.Historical;
            if (tabCtrlSettings.SelectedTab == pageRealtime) return AnimationMode.Realtime;
            return null;
        }

        private void cmbDataPresentation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The presentation only affects which panels are enabled, not which tab is shown.
            UpdateAnimationSettingControlsEnabledStatus();
        }

        private void UpdateAnimationSettingControlsEnabledStatus()
        {
            // Determine user settings of animation mode and data presentation:
            var animationMode = (AnimationMode?)cmbAnimationMode.GetSelectedValue();
            // Either value is null when its combobox has no selection; in that case none of the
            // mode comparisons below match.
            var dataPresentation = (DataPresentation?)cmbDataPresentation.GetSelectedValue();

            // Each animation controls depends on the animation mode of the meterological animation:
            pageHistoric.Enabled = animationMode == AnimationMode.Historical;
            // Exactly one of the three pages is enabled, the one for the selected mode; with no
            // mode selected, all three are disabled.
            pageForecast.Enabled = animationMode == AnimationMode.Forecast;
            pageRealtime.Enabled = animationMode == AnimationMode.Realtime;

            // Each animation controls depends on the animation mode and the data presentation of the animation view:
            pnlRealtimeAnimationForForecast.Enabled = pnlRealtimeDataForForecast.Enabled = animationMode == AnimationMode.Forecast && dataPresentation == DataPresentation.Animated && RasterDataSource != RasterDataSource.Cosmo;
            // The diagram panels stay disabled in every state, so diagram periods are only set
            // through derived values or the take-from-raster buttons.
            pnlDiagramHistoric.Enabled = pnlDiagramForecast.Enabled = pnlDiagramRealtime.Enabled = false;
        }

        /// <summary>
        /// Opens the tab which refers to the choosen animation mode.
        /// </summary>
        private void OpenAppropriateTab()
        {
            var selectedMode = (AnimationMode?)cmbAnimationMode.GetSelectedValue();
            var currentMode = GetAnimationModeImpliedByCurrentTab();
            // Returns early when the open tab already implies the selected mode; this is what ends
            // the round trip started in SetAnimationModeByTabSelected.
            if (selectedMode == currentMode) return;

            if (selectedMode == AnimationMode.Forecast)
            {
                tabCtrlSettings.SelectTab(pageForecast);
            }
            else if (selectedMode == AnimationMode.Historical)
            {
                tabCtrlSettings.SelectTab(pageHistoric);
            }
            else if (selectedMode == AnimationMode.Realtime)
            {
                tabCtrlSettings.SelectTab(pageRealtime);
            }
        }

        #endregion

        private void cmbRaigaugeDataFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRaingaugeSourceTypeDependentControls();
        }

        private void UpdateRaingaugeSourceTypeDependentControls()
        {
            // The selected value is cast straight to the enum, as each item in this combobox
            // carries a RaingaugeDataSourceType.
            RaingaugeDataSourceType sourceType = (RaingaugeDataSourceType)cmbRaigaugeDataFormat.GetSelectedValue();
            // The time zone applies to the MD, UVF and reduced UVF formats only; DAD and the
            // database source disable it.
            cmbRaingaugeTimeZone.Enabled = sourceType == RaingaugeDataSourceType.Md || sourceType == RaingaugeDataSourceType.Uvf || sourceType == RaingaugeDataSourceType.ReducedUvf;
            // The SQL fields are editable only for the database source.
            grbSqlConnection.Enabled = sourceType == RaingaugeDataSourceType.DatabaseCrwWebservice;
        }

        private void btnSelectTransformation_Click_1(object sender, EventArgs e)
        {
            // A transformation needs a spatial reference to exist first, so without one the user
            // gets an error and no list is shown.
            if (CurrentSettings == null || CurrentSettings.General.SpatialReference == null)
            {
                CommonUtils.ShowErrorMessage(this, Core.Properties.Resources.NO_SPATIAL_REFERENCE_EXISTS_IN_SETTINGS);
                return;
            }
            try
            {
                var selectedGeotransformation = SeletectGeotransformation(Handle.ToInt32());
                SetTransformation(selectedGeotransformation);
            }
            catch (ValidationException ex)
            {
                // A ValidationException is shown as a warning with only its message; any other
                // exception is shown as an error with the full text.
                CommonUtils.ShowWarningMessage(this, ex.Message);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void btnTakeHistoricPointMeasurementStartFromRaster_Click(object sender, EventArgs e)
        {
            // Copies the raster start into the point start, then tells the mediator, so the point
            // start and the diagram start derived from it are written back.
            dtPointHistoricStart.Value = dtHistoricStart.Value;
            OnControlUpdatedFromCode(dtPointHistoricStart);
        }

        private void btnTakeHistoricPointMeasurementEndFromRaster_Click(object sender, EventArgs e)
        {
            dtPointHistoricEnd.Value = dtHistoricEnd.Value;
            OnControlUpdatedFromCode(dtPointHistoricEnd);
        }

        private void btnTakeHistoricDiagramStartFromRaster_Click(object sender, EventArgs e)
        {
            dtDiagramHistoricStart.Value = dtHistoricStart.Value;
            OnControlUpdatedFromCode(dtDiagramHistoricStart);
        }

        private void btnTakeHistoricDiagramEndFromRaster_Click(object sender, EventArgs e)
        {
            dtDiagramHistoricEnd.Value = dtHistoricEnd.Value;
            OnControlUpdatedFromCode(dtDiagramHistoricEnd);
        }

        private void OnControlUpdatedFromCode(Control control)
        {
            // Reports the control to m_mediator as updated; this is the same call used for
            // inheritance updates in the Load handler.
            if (m_mediator != null) m_mediator.OnControlUpdated(control);
        }

        private void chbEnableURL_RadolanRecent_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking makes the URL read-only again but keeps the text that was typed.
            txtRadolanURL_Recent.ReadOnly = !chbEnableURL_RadolanRecent.Checked;
        }

        private void chbEnableURL_RadolanHistoric_CheckedChanged(object sender, EventArgs e)
        {
            txtRadolanURL_Historic.ReadOnly = !chbEnableURL_RadolanHistoric.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void rdbProxy_ManualConfiguration_CheckedChanged(object sender, EventArgs e)
        {
            // Only this radio button has a handler. Because checking another button in the group
            // unchecks it, this handler also runs when the user picks "no proxy" or "system
            // settings", and then disables the login fields.
            gpbProxySettings_LoginData.Enabled = rdbProxy_ManualConfiguration.Checked;
        }
    }
}
