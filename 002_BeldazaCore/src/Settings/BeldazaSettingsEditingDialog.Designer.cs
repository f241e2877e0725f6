namespace Beldaza.Core.Settings
{
    partial class BeldazaSettingsEditingDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblRowCount;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaSettingsEditingDialog));
            System.Windows.Forms.Label lblColCount;
            System.Windows.Forms.Label lblNoData;
            System.Windows.Forms.Label lblCellSize;
            System.Windows.Forms.Label lblYPosition;
            System.Windows.Forms.Label lblXPosition;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label7;
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabCtrlSettings = new System.Windows.Forms.TabControl();
            this.pageGeneral = new System.Windows.Forms.TabPage();
            this.gpbProxySettings = new System.Windows.Forms.GroupBox();
            this.gpbProxySettings_LoginData = new System.Windows.Forms.GroupBox();
            this.txtProxy_Password = new System.Windows.Forms.TextBox();
            this.lblProxy_Password = new System.Windows.Forms.Label();
            this.txtProxy_Host = new System.Windows.Forms.TextBox();
            this.lblProxy_Host = new System.Windows.Forms.Label();
            this.lblProxy_Port = new System.Windows.Forms.Label();
            this.txtProxy_Username = new System.Windows.Forms.TextBox();
            this.txtProxy_Port = new System.Windows.Forms.TextBox();
            this.lblProxy_Username = new System.Windows.Forms.Label();
            this.gpbProxySettings_ProxyActivation = new System.Windows.Forms.GroupBox();
            this.rdbProxy_ManualConfiguration = new System.Windows.Forms.RadioButton();
            this.rdbProxy_UseSystemSettings = new System.Windows.Forms.RadioButton();
            this.rdbProxy_NoProxy = new System.Windows.Forms.RadioButton();
            this.gbRaingaugeSettings = new System.Windows.Forms.GroupBox();
            this.grbSqlConnection = new System.Windows.Forms.GroupBox();
            this.txtSqlInitialCatalog = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSqlPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSqlUserName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtSqlServerUrl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lbTimeZone = new System.Windows.Forms.Label();
            this.lbFormat = new System.Windows.Forms.Label();
            this.cmbRaingaugeTimeZone = new MelvoMex.Controls.KeyValueCombobox();
            this.cmbRaigaugeDataFormat = new MelvoMex.Controls.KeyValueCombobox();
            this.btnSelectCoordinateSystem = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtCoordinateSystemName = new System.Windows.Forms.TextBox();
            this.lblSpatialReference = new System.Windows.Forms.Label();
            this.pageRaster = new System.Windows.Forms.TabPage();
            this.grpCosmo = new System.Windows.Forms.GroupBox();
            this.txtCosmoRasterDirectory = new MelvoMex.Controls.FolderPathControl();
            this.lblCosmoRasterDirectory = new System.Windows.Forms.Label();
            this.grpRadolan = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.chbEnableURL_RadolanHistoric = new System.Windows.Forms.CheckBox();
            this.chbEnableURL_RadolanRecent = new System.Windows.Forms.CheckBox();
            this.lblRadolanURL_Historic = new System.Windows.Forms.Label();
            this.txtRadolanURL_Historic = new System.Windows.Forms.TextBox();
            this.lblRadolanURL_Recent = new System.Windows.Forms.Label();
            this.txtRadolanURL_Recent = new System.Windows.Forms.TextBox();
            this.txtRadolanRasterDirectory = new MelvoMex.Controls.FolderPathControl();
            this.btnSelectTransformation = new System.Windows.Forms.Button();
            this.lblRadolanRasterDirectory = new System.Windows.Forms.Label();
            this.txtTransformationName = new System.Windows.Forms.TextBox();
            this.lblTransformation = new System.Windows.Forms.Label();
            this.lblRadolanRawDirectory = new System.Windows.Forms.Label();
            this.txtRadolanRawDirectory = new MelvoMex.Controls.FolderPathControl();
            this.grpRasterExtent = new System.Windows.Forms.GroupBox();
            this.nmRowCount = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmColCount = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmRasterNoDataValue = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmRasterCellSize = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmRasterX = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.nmRasterY = new MelvoMex.Controls.SmartNumericControl(this.components);
            this.pageHistoric = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtCummulativeSymbologyFilePath = new MelvoMex.Controls.FilePathControl();
            this.lblCummulativeSymbologySettingsFilePath = new System.Windows.Forms.Label();
            this.gbHistoricPeriod = new System.Windows.Forms.GroupBox();
            this.gbHistoricDiagramPeriod = new System.Windows.Forms.GroupBox();
            this.pnlDiagramHistoric = new System.Windows.Forms.Panel();
            this.btnTakeHistoricDiagramEndFromRadar = new System.Windows.Forms.Button();
            this.btnTakeHistoricDiagramStartFromRadar = new System.Windows.Forms.Button();
            this.dtDiagramHistoricEnd = new System.Windows.Forms.DateTimePicker();
            this.dtDiagramHistoricStart = new System.Windows.Forms.DateTimePicker();
            this.lblDiagramHistoricEnd = new System.Windows.Forms.Label();
            this.lblDiagramHistoricStart = new System.Windows.Forms.Label();
            this.gbHistoricPointPeriod = new System.Windows.Forms.GroupBox();
            this.pnlPointHistoric = new System.Windows.Forms.Panel();
            this.btnTakeHistoricPointMeasurementEndFromRadar = new System.Windows.Forms.Button();
            this.btnTakeHistoricPointMeasurementStartFromRadar = new System.Windows.Forms.Button();
            this.dtPointHistoricEnd = new System.Windows.Forms.DateTimePicker();
            this.dtPointHistoricStart = new System.Windows.Forms.DateTimePicker();
            this.lblPointHistoricEnd = new System.Windows.Forms.Label();
            this.lblPointHistoricStart = new System.Windows.Forms.Label();
            this.gbHistoricRasterPeriod = new System.Windows.Forms.GroupBox();
            this.pnlHistoricAnimation = new System.Windows.Forms.Panel();
            this.dtHistoricEnd = new System.Windows.Forms.DateTimePicker();
            this.dtHistoricStart = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHistoricStart = new System.Windows.Forms.Label();
            this.gbHistoricData = new System.Windows.Forms.GroupBox();
            this.pnlPointMeasurementHistoricPath = new System.Windows.Forms.Panel();
            this.txtPointMeasurementHistoricPath = new MelvoMex.Controls.FolderPathControl();
            this.lblPointMeasurementHistoricPath = new System.Windows.Forms.Label();
            this.pnlHistoricDirectory = new System.Windows.Forms.Panel();
            this.txtHistoricDirectory = new MelvoMex.Controls.FolderPathControl();
            this.lblHistoricDirectory = new System.Windows.Forms.Label();
            this.pageRealtime = new System.Windows.Forms.TabPage();
            this.gbRealtimePeriod = new System.Windows.Forms.GroupBox();
            this.gbRealtimeDiagramPeriod = new System.Windows.Forms.GroupBox();
            this.pnlDiagramRealtime = new System.Windows.Forms.Panel();
            this.cmbDiagramRealtimePeriod = new MelvoMex.Controls.KeyValueCombobox();
            this.lblDiagramRealtimePeriod = new System.Windows.Forms.Label();
            this.gbRealtimePointPeriod = new System.Windows.Forms.GroupBox();
            this.pnlPointRealtime = new System.Windows.Forms.Panel();
            this.cmbPointRealtimeDuration = new MelvoMex.Controls.KeyValueCombobox();
            this.lblPointRealtimeDuration = new System.Windows.Forms.Label();
            this.gbRealtimeRasterPeriod = new System.Windows.Forms.GroupBox();
            this.pnlRealtimeAnimation = new System.Windows.Forms.Panel();
            this.cmbRealtimeDuration = new MelvoMex.Controls.KeyValueCombobox();
            this.lblRealtimeDuration = new System.Windows.Forms.Label();
            this.gbRealtimeData = new System.Windows.Forms.GroupBox();
            this.pnlPointMeasurementRealtimePath = new System.Windows.Forms.Panel();
            this.txtPointMeasurementRealtimePath = new MelvoMex.Controls.FolderPathControl();
            this.lblPointMeasurementsRealtimePath = new System.Windows.Forms.Label();
            this.pnlRealtimeDirectory = new System.Windows.Forms.Panel();
            this.txtRealtimeDirectory = new MelvoMex.Controls.FolderPathControl();
            this.lblRealtimeDirectory = new System.Windows.Forms.Label();
            this.pageForecast = new System.Windows.Forms.TabPage();
            this.gbForecastPeriod = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlDiagramForecast = new System.Windows.Forms.Panel();
            this.cmbDiagramForecastPeriod = new MelvoMex.Controls.KeyValueCombobox();
            this.label3 = new System.Windows.Forms.Label();
            this.gbForecastRasterDuration = new System.Windows.Forms.GroupBox();
            this.pnlForecast = new System.Windows.Forms.Panel();
            this.cmbForecastDuration = new MelvoMex.Controls.KeyValueCombobox();
            this.lblForecastDuration = new System.Windows.Forms.Label();
            this.pnlRealtimeAnimationForForecast = new System.Windows.Forms.Panel();
            this.cmbRealtimeDurationForForecast = new MelvoMex.Controls.KeyValueCombobox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbForecastData = new System.Windows.Forms.GroupBox();
            this.pnlForecastDirectory = new System.Windows.Forms.Panel();
            this.txtForecastDirectory = new MelvoMex.Controls.FolderPathControl();
            this.lblForecastDirectory = new System.Windows.Forms.Label();
            this.pnlRealtimeDataForForecast = new System.Windows.Forms.Panel();
            this.lblRealtimeDirectoryForForecast = new System.Windows.Forms.Label();
            this.txtRealtimeDirectoryForForecast = new MelvoMex.Controls.FolderPathControl();
            this.cmbAnimationMode = new MelvoMex.Controls.KeyValueCombobox();
            this.lblAnimationMode = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.cmbDataPresentation = new MelvoMex.Controls.KeyValueCombobox();
            this.lblDataPresentation = new System.Windows.Forms.Label();
            this.settingsTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            lblRowCount = new System.Windows.Forms.Label();
            lblColCount = new System.Windows.Forms.Label();
            lblNoData = new System.Windows.Forms.Label();
            lblCellSize = new System.Windows.Forms.Label();
            lblYPosition = new System.Windows.Forms.Label();
            lblXPosition = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            this.tabCtrlSettings.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            this.gpbProxySettings.SuspendLayout();
            this.gpbProxySettings_LoginData.SuspendLayout();
            this.gpbProxySettings_ProxyActivation.SuspendLayout();
            this.gbRaingaugeSettings.SuspendLayout();
            this.grbSqlConnection.SuspendLayout();
            this.pageRaster.SuspendLayout();
            this.grpCosmo.SuspendLayout();
            this.grpRadolan.SuspendLayout();
            this.grpRasterExtent.SuspendLayout();
            this.pageHistoric.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbHistoricPeriod.SuspendLayout();
            this.gbHistoricDiagramPeriod.SuspendLayout();
            this.pnlDiagramHistoric.SuspendLayout();
            this.gbHistoricPointPeriod.SuspendLayout();
            this.pnlPointHistoric.SuspendLayout();
            this.gbHistoricRasterPeriod.SuspendLayout();
            this.pnlHistoricAnimation.SuspendLayout();
            this.gbHistoricData.SuspendLayout();
            this.pnlPointMeasurementHistoricPath.SuspendLayout();
            this.pnlHistoricDirectory.SuspendLayout();
            this.pageRealtime.SuspendLayout();
            this.gbRealtimePeriod.SuspendLayout();
            this.gbRealtimeDiagramPeriod.SuspendLayout();
            this.pnlDiagramRealtime.SuspendLayout();
            this.gbRealtimePointPeriod.SuspendLayout();
            this.pnlPointRealtime.SuspendLayout();
            this.gbRealtimeRasterPeriod.SuspendLayout();
            this.pnlRealtimeAnimation.SuspendLayout();
            this.gbRealtimeData.SuspendLayout();
            this.pnlPointMeasurementRealtimePath.SuspendLayout();
            this.pnlRealtimeDirectory.SuspendLayout();
            this.pageForecast.SuspendLayout();
            this.gbForecastPeriod.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlDiagramForecast.SuspendLayout();
            this.gbForecastRasterDuration.SuspendLayout();
            this.pnlForecast.SuspendLayout();
            this.pnlRealtimeAnimationForForecast.SuspendLayout();
            this.gbForecastData.SuspendLayout();
            this.pnlForecastDirectory.SuspendLayout();
            this.pnlRealtimeDataForForecast.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRowCount
            // 
            resources.ApplyResources(lblRowCount, "lblRowCount");
            lblRowCount.Name = "lblRowCount";
            // 
            // lblColCount
            // 
            resources.ApplyResources(lblColCount, "lblColCount");
            lblColCount.Name = "lblColCount";
            // 
            // lblNoData
            // 
            resources.ApplyResources(lblNoData, "lblNoData");
            lblNoData.Name = "lblNoData";
            // 
            // lblCellSize
            // 
            resources.ApplyResources(lblCellSize, "lblCellSize");
            lblCellSize.Name = "lblCellSize";
            // 
            // lblYPosition
            // 
            resources.ApplyResources(lblYPosition, "lblYPosition");
            lblYPosition.Name = "lblYPosition";
            // 
            // lblXPosition
            // 
            resources.ApplyResources(lblXPosition, "lblXPosition");
            lblXPosition.Name = "lblXPosition";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabCtrlSettings
            // 
            resources.ApplyResources(this.tabCtrlSettings, "tabCtrlSettings");
            this.tabCtrlSettings.Controls.Add(this.pageGeneral);
            this.tabCtrlSettings.Controls.Add(this.pageRaster);
            this.tabCtrlSettings.Controls.Add(this.pageHistoric);
            this.tabCtrlSettings.Controls.Add(this.pageRealtime);
            this.tabCtrlSettings.Controls.Add(this.pageForecast);
            this.tabCtrlSettings.Name = "tabCtrlSettings";
            this.tabCtrlSettings.SelectedIndex = 0;
            this.tabCtrlSettings.SelectedIndexChanged += new System.EventHandler(this.tabCtrlSettings_SelectedIndexChanged);
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.gpbProxySettings);
            this.pageGeneral.Controls.Add(this.gbRaingaugeSettings);
            this.pageGeneral.Controls.Add(this.btnSelectCoordinateSystem);
            this.pageGeneral.Controls.Add(this.txtCoordinateSystemName);
            this.pageGeneral.Controls.Add(this.lblSpatialReference);
            resources.ApplyResources(this.pageGeneral, "pageGeneral");
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.UseVisualStyleBackColor = true;
            // 
            // gpbProxySettings
            // 
            this.gpbProxySettings.Controls.Add(this.gpbProxySettings_LoginData);
            this.gpbProxySettings.Controls.Add(this.gpbProxySettings_ProxyActivation);
            resources.ApplyResources(this.gpbProxySettings, "gpbProxySettings");
            this.gpbProxySettings.Name = "gpbProxySettings";
            this.gpbProxySettings.TabStop = false;
            // 
            // gpbProxySettings_LoginData
            // 
            this.gpbProxySettings_LoginData.Controls.Add(this.txtProxy_Password);
            this.gpbProxySettings_LoginData.Controls.Add(this.lblProxy_Password);
            this.gpbProxySettings_LoginData.Controls.Add(this.txtProxy_Host);
            this.gpbProxySettings_LoginData.Controls.Add(this.lblProxy_Host);
            this.gpbProxySettings_LoginData.Controls.Add(this.lblProxy_Port);
            this.gpbProxySettings_LoginData.Controls.Add(this.txtProxy_Username);
            this.gpbProxySettings_LoginData.Controls.Add(this.txtProxy_Port);
            this.gpbProxySettings_LoginData.Controls.Add(this.lblProxy_Username);
            resources.ApplyResources(this.gpbProxySettings_LoginData, "gpbProxySettings_LoginData");
            this.gpbProxySettings_LoginData.Name = "gpbProxySettings_LoginData";
            this.gpbProxySettings_LoginData.TabStop = false;
            // 
            // txtProxy_Password
            // 
            resources.ApplyResources(this.txtProxy_Password, "txtProxy_Password");
            this.txtProxy_Password.Name = "txtProxy_Password";
            this.txtProxy_Password.UseSystemPasswordChar = true;
            // 
            // lblProxy_Password
            // 
            resources.ApplyResources(this.lblProxy_Password, "lblProxy_Password");
            this.lblProxy_Password.Name = "lblProxy_Password";
            // 
            // txtProxy_Host
            // 
            resources.ApplyResources(this.txtProxy_Host, "txtProxy_Host");
            this.txtProxy_Host.Name = "txtProxy_Host";
            // 
            // lblProxy_Host
            // 
            resources.ApplyResources(this.lblProxy_Host, "lblProxy_Host");
            this.lblProxy_Host.Name = "lblProxy_Host";
            // 
            // lblProxy_Port
            // 
            resources.ApplyResources(this.lblProxy_Port, "lblProxy_Port");
            this.lblProxy_Port.Name = "lblProxy_Port";
            // 
            // txtProxy_Username
            // 
            resources.ApplyResources(this.txtProxy_Username, "txtProxy_Username");
            this.txtProxy_Username.Name = "txtProxy_Username";
            // 
            // txtProxy_Port
            // 
            resources.ApplyResources(this.txtProxy_Port, "txtProxy_Port");
            this.txtProxy_Port.Name = "txtProxy_Port";
            // 
            // lblProxy_Username
            // 
            resources.ApplyResources(this.lblProxy_Username, "lblProxy_Username");
            this.lblProxy_Username.Name = "lblProxy_Username";
            // 
            // gpbProxySettings_ProxyActivation
            // 
            this.gpbProxySettings_ProxyActivation.Controls.Add(this.rdbProxy_ManualConfiguration);
            this.gpbProxySettings_ProxyActivation.Controls.Add(this.rdbProxy_UseSystemSettings);
            this.gpbProxySettings_ProxyActivation.Controls.Add(this.rdbProxy_NoProxy);
            resources.ApplyResources(this.gpbProxySettings_ProxyActivation, "gpbProxySettings_ProxyActivation");
            this.gpbProxySettings_ProxyActivation.Name = "gpbProxySettings_ProxyActivation";
            this.gpbProxySettings_ProxyActivation.TabStop = false;
            // 
            // rdbProxy_ManualConfiguration
            // 
            resources.ApplyResources(this.rdbProxy_ManualConfiguration, "rdbProxy_ManualConfiguration");
            this.rdbProxy_ManualConfiguration.Name = "rdbProxy_ManualConfiguration";
            this.rdbProxy_ManualConfiguration.UseVisualStyleBackColor = true;
            this.rdbProxy_ManualConfiguration.CheckedChanged += new System.EventHandler(this.rdbProxy_ManualConfiguration_CheckedChanged);
            // 
            // rdbProxy_UseSystemSettings
            // 
            resources.ApplyResources(this.rdbProxy_UseSystemSettings, "rdbProxy_UseSystemSettings");
            this.rdbProxy_UseSystemSettings.Name = "rdbProxy_UseSystemSettings";
            this.rdbProxy_UseSystemSettings.UseVisualStyleBackColor = true;
            // 
            // rdbProxy_NoProxy
            // 
            resources.ApplyResources(this.rdbProxy_NoProxy, "rdbProxy_NoProxy");
            this.rdbProxy_NoProxy.Checked = true;
            this.rdbProxy_NoProxy.Name = "rdbProxy_NoProxy";
            this.rdbProxy_NoProxy.TabStop = true;
            this.rdbProxy_NoProxy.UseVisualStyleBackColor = true;
            // 
            // gbRaingaugeSettings
            // 
            this.gbRaingaugeSettings.Controls.Add(this.grbSqlConnection);
            this.gbRaingaugeSettings.Controls.Add(this.lbTimeZone);
            this.gbRaingaugeSettings.Controls.Add(this.lbFormat);
            this.gbRaingaugeSettings.Controls.Add(this.cmbRaingaugeTimeZone);
            this.gbRaingaugeSettings.Controls.Add(this.cmbRaigaugeDataFormat);
            resources.ApplyResources(this.gbRaingaugeSettings, "gbRaingaugeSettings");
            this.gbRaingaugeSettings.Name = "gbRaingaugeSettings";
            this.gbRaingaugeSettings.TabStop = false;
            // 
            // grbSqlConnection
            // 
            this.grbSqlConnection.Controls.Add(this.txtSqlInitialCatalog);
            this.grbSqlConnection.Controls.Add(this.label13);
            this.grbSqlConnection.Controls.Add(this.txtSqlPassword);
            this.grbSqlConnection.Controls.Add(this.label12);
            this.grbSqlConnection.Controls.Add(this.txtSqlUserName);
            this.grbSqlConnection.Controls.Add(this.label11);
            this.grbSqlConnection.Controls.Add(this.txtSqlServerUrl);
            this.grbSqlConnection.Controls.Add(this.label4);
            resources.ApplyResources(this.grbSqlConnection, "grbSqlConnection");
            this.grbSqlConnection.Name = "grbSqlConnection";
            this.grbSqlConnection.TabStop = false;
            // 
            // txtSqlInitialCatalog
            // 
            resources.ApplyResources(this.txtSqlInitialCatalog, "txtSqlInitialCatalog");
            this.txtSqlInitialCatalog.Name = "txtSqlInitialCatalog";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // txtSqlPassword
            // 
            resources.ApplyResources(this.txtSqlPassword, "txtSqlPassword");
            this.txtSqlPassword.Name = "txtSqlPassword";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtSqlUserName
            // 
            resources.ApplyResources(this.txtSqlUserName, "txtSqlUserName");
            this.txtSqlUserName.Name = "txtSqlUserName";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // txtSqlServerUrl
            // 
            resources.ApplyResources(this.txtSqlServerUrl, "txtSqlServerUrl");
            this.txtSqlServerUrl.Name = "txtSqlServerUrl";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lbTimeZone
            // 
            resources.ApplyResources(this.lbTimeZone, "lbTimeZone");
            this.lbTimeZone.Name = "lbTimeZone";
            // 
            // lbFormat
            // 
            resources.ApplyResources(this.lbFormat, "lbFormat");
            this.lbFormat.Name = "lbFormat";
            // 
            // cmbRaingaugeTimeZone
            // 
            this.cmbRaingaugeTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRaingaugeTimeZone.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRaingaugeTimeZone, "cmbRaingaugeTimeZone");
            this.cmbRaingaugeTimeZone.Name = "cmbRaingaugeTimeZone";
            // 
            // cmbRaigaugeDataFormat
            // 
            this.cmbRaigaugeDataFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRaigaugeDataFormat.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRaigaugeDataFormat, "cmbRaigaugeDataFormat");
            this.cmbRaigaugeDataFormat.Name = "cmbRaigaugeDataFormat";
            this.cmbRaigaugeDataFormat.SelectedIndexChanged += new System.EventHandler(this.cmbRaigaugeDataFormat_SelectedIndexChanged);
            // 
            // btnSelectCoordinateSystem
            // 
            resources.ApplyResources(this.btnSelectCoordinateSystem, "btnSelectCoordinateSystem");
            this.btnSelectCoordinateSystem.ImageList = this.imageList1;
            this.btnSelectCoordinateSystem.Name = "btnSelectCoordinateSystem";
            this.btnSelectCoordinateSystem.Click += new System.EventHandler(this.btnSelectCoordinateSystem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder_add.png");
            this.imageList1.Images.SetKeyName(1, "folder_explore.png");
            this.imageList1.Images.SetKeyName(2, "folder.png");
            this.imageList1.Images.SetKeyName(3, "plus.png");
            this.imageList1.Images.SetKeyName(4, "globe.png");
            this.imageList1.Images.SetKeyName(5, "plus.bmp");
            this.imageList1.Images.SetKeyName(6, "Folder_1.png");
            // 
            // txtCoordinateSystemName
            // 
            resources.ApplyResources(this.txtCoordinateSystemName, "txtCoordinateSystemName");
            this.txtCoordinateSystemName.Name = "txtCoordinateSystemName";
            this.txtCoordinateSystemName.ReadOnly = true;
            // 
            // lblSpatialReference
            // 
            resources.ApplyResources(this.lblSpatialReference, "lblSpatialReference");
            this.lblSpatialReference.Name = "lblSpatialReference";
            // 
            // pageRaster
            // 
            this.pageRaster.Controls.Add(this.grpCosmo);
            this.pageRaster.Controls.Add(this.grpRadolan);
            this.pageRaster.Controls.Add(this.grpRasterExtent);
            resources.ApplyResources(this.pageRaster, "pageRaster");
            this.pageRaster.Name = "pageRaster";
            this.pageRaster.UseVisualStyleBackColor = true;
            // 
            // grpCosmo
            // 
            this.grpCosmo.Controls.Add(this.txtCosmoRasterDirectory);
            this.grpCosmo.Controls.Add(this.lblCosmoRasterDirectory);
            resources.ApplyResources(this.grpCosmo, "grpCosmo");
            this.grpCosmo.Name = "grpCosmo";
            this.grpCosmo.TabStop = false;
            // 
            // txtCosmoRasterDirectory
            // 
            this.txtCosmoRasterDirectory.Description = null;
            resources.ApplyResources(this.txtCosmoRasterDirectory, "txtCosmoRasterDirectory");
            this.txtCosmoRasterDirectory.Name = "txtCosmoRasterDirectory";
            this.txtCosmoRasterDirectory.ShowNewFolderButton = false;
            this.txtCosmoRasterDirectory.UseLabelAsPathStorage = false;
            // 
            // lblCosmoRasterDirectory
            // 
            resources.ApplyResources(this.lblCosmoRasterDirectory, "lblCosmoRasterDirectory");
            this.lblCosmoRasterDirectory.Name = "lblCosmoRasterDirectory";
            // 
            // grpRadolan
            // 
            this.grpRadolan.Controls.Add(this.label10);
            this.grpRadolan.Controls.Add(this.label9);
            this.grpRadolan.Controls.Add(this.label8);
            this.grpRadolan.Controls.Add(this.chbEnableURL_RadolanHistoric);
            this.grpRadolan.Controls.Add(this.chbEnableURL_RadolanRecent);
            this.grpRadolan.Controls.Add(this.lblRadolanURL_Historic);
            this.grpRadolan.Controls.Add(this.txtRadolanURL_Historic);
            this.grpRadolan.Controls.Add(this.lblRadolanURL_Recent);
            this.grpRadolan.Controls.Add(this.txtRadolanURL_Recent);
            this.grpRadolan.Controls.Add(this.txtRadolanRasterDirectory);
            this.grpRadolan.Controls.Add(this.btnSelectTransformation);
            this.grpRadolan.Controls.Add(this.lblRadolanRasterDirectory);
            this.grpRadolan.Controls.Add(this.txtTransformationName);
            this.grpRadolan.Controls.Add(this.lblTransformation);
            this.grpRadolan.Controls.Add(this.lblRadolanRawDirectory);
            this.grpRadolan.Controls.Add(this.txtRadolanRawDirectory);
            resources.ApplyResources(this.grpRadolan, "grpRadolan");
            this.grpRadolan.Name = "grpRadolan";
            this.grpRadolan.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label8.Name = "label8";
            this.settingsTooltip.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // chbEnableURL_RadolanHistoric
            // 
            resources.ApplyResources(this.chbEnableURL_RadolanHistoric, "chbEnableURL_RadolanHistoric");
            this.chbEnableURL_RadolanHistoric.Name = "chbEnableURL_RadolanHistoric";
            this.settingsTooltip.SetToolTip(this.chbEnableURL_RadolanHistoric, resources.GetString("chbEnableURL_RadolanHistoric.ToolTip"));
            this.chbEnableURL_RadolanHistoric.UseVisualStyleBackColor = true;
            this.chbEnableURL_RadolanHistoric.CheckedChanged += new System.EventHandler(this.chbEnableURL_RadolanHistoric_CheckedChanged);
            // 
            // chbEnableURL_RadolanRecent
            // 
            resources.ApplyResources(this.chbEnableURL_RadolanRecent, "chbEnableURL_RadolanRecent");
            this.chbEnableURL_RadolanRecent.Name = "chbEnableURL_RadolanRecent";
            this.settingsTooltip.SetToolTip(this.chbEnableURL_RadolanRecent, resources.GetString("chbEnableURL_RadolanRecent.ToolTip"));
            this.chbEnableURL_RadolanRecent.UseVisualStyleBackColor = true;
            this.chbEnableURL_RadolanRecent.CheckedChanged += new System.EventHandler(this.chbEnableURL_RadolanRecent_CheckedChanged);
            // 
            // lblRadolanURL_Historic
            // 
            resources.ApplyResources(this.lblRadolanURL_Historic, "lblRadolanURL_Historic");
            this.lblRadolanURL_Historic.Name = "lblRadolanURL_Historic";
            this.settingsTooltip.SetToolTip(this.lblRadolanURL_Historic, resources.GetString("lblRadolanURL_Historic.ToolTip"));
            // 
            // txtRadolanURL_Historic
            // 
            resources.ApplyResources(this.txtRadolanURL_Historic, "txtRadolanURL_Historic");
            this.txtRadolanURL_Historic.Name = "txtRadolanURL_Historic";
            this.txtRadolanURL_Historic.ReadOnly = true;
            this.settingsTooltip.SetToolTip(this.txtRadolanURL_Historic, resources.GetString("txtRadolanURL_Historic.ToolTip"));
            // 
            // lblRadolanURL_Recent
            // 
            resources.ApplyResources(this.lblRadolanURL_Recent, "lblRadolanURL_Recent");
            this.lblRadolanURL_Recent.Name = "lblRadolanURL_Recent";
            this.settingsTooltip.SetToolTip(this.lblRadolanURL_Recent, resources.GetString("lblRadolanURL_Recent.ToolTip"));
            // 
            // txtRadolanURL_Recent
            // 
            resources.ApplyResources(this.txtRadolanURL_Recent, "txtRadolanURL_Recent");
            this.txtRadolanURL_Recent.Name = "txtRadolanURL_Recent";
            this.txtRadolanURL_Recent.ReadOnly = true;
            this.settingsTooltip.SetToolTip(this.txtRadolanURL_Recent, resources.GetString("txtRadolanURL_Recent.ToolTip"));
            // 
            // txtRadolanRasterDirectory
            // 
            this.txtRadolanRasterDirectory.Description = null;
            resources.ApplyResources(this.txtRadolanRasterDirectory, "txtRadolanRasterDirectory");
            this.txtRadolanRasterDirectory.Name = "txtRadolanRasterDirectory";
            this.txtRadolanRasterDirectory.ShowNewFolderButton = false;
            this.txtRadolanRasterDirectory.UseLabelAsPathStorage = false;
            // 
            // btnSelectTransformation
            // 
            resources.ApplyResources(this.btnSelectTransformation, "btnSelectTransformation");
            this.btnSelectTransformation.Name = "btnSelectTransformation";
            this.btnSelectTransformation.UseVisualStyleBackColor = true;
            this.btnSelectTransformation.Click += new System.EventHandler(this.btnSelectTransformation_Click_1);
            // 
            // lblRadolanRasterDirectory
            // 
            resources.ApplyResources(this.lblRadolanRasterDirectory, "lblRadolanRasterDirectory");
            this.lblRadolanRasterDirectory.Name = "lblRadolanRasterDirectory";
            // 
            // txtTransformationName
            // 
            resources.ApplyResources(this.txtTransformationName, "txtTransformationName");
            this.txtTransformationName.Name = "txtTransformationName";
            this.txtTransformationName.ReadOnly = true;
            // 
            // lblTransformation
            // 
            resources.ApplyResources(this.lblTransformation, "lblTransformation");
            this.lblTransformation.Name = "lblTransformation";
            // 
            // lblRadolanRawDirectory
            // 
            resources.ApplyResources(this.lblRadolanRawDirectory, "lblRadolanRawDirectory");
            this.lblRadolanRawDirectory.Name = "lblRadolanRawDirectory";
            // 
            // txtRadolanRawDirectory
            // 
            this.txtRadolanRawDirectory.Description = null;
            resources.ApplyResources(this.txtRadolanRawDirectory, "txtRadolanRawDirectory");
            this.txtRadolanRawDirectory.Name = "txtRadolanRawDirectory";
            this.txtRadolanRawDirectory.ShowNewFolderButton = false;
            this.txtRadolanRawDirectory.UseLabelAsPathStorage = false;
            // 
            // grpRasterExtent
            // 
            this.grpRasterExtent.Controls.Add(label7);
            this.grpRasterExtent.Controls.Add(label6);
            this.grpRasterExtent.Controls.Add(label5);
            this.grpRasterExtent.Controls.Add(lblRowCount);
            this.grpRasterExtent.Controls.Add(lblColCount);
            this.grpRasterExtent.Controls.Add(lblNoData);
            this.grpRasterExtent.Controls.Add(lblCellSize);
            this.grpRasterExtent.Controls.Add(this.nmRowCount);
            this.grpRasterExtent.Controls.Add(this.nmColCount);
            this.grpRasterExtent.Controls.Add(this.nmRasterNoDataValue);
            this.grpRasterExtent.Controls.Add(this.nmRasterCellSize);
            this.grpRasterExtent.Controls.Add(lblYPosition);
            this.grpRasterExtent.Controls.Add(lblXPosition);
            this.grpRasterExtent.Controls.Add(this.nmRasterX);
            this.grpRasterExtent.Controls.Add(this.nmRasterY);
            resources.ApplyResources(this.grpRasterExtent, "grpRasterExtent");
            this.grpRasterExtent.Name = "grpRasterExtent";
            this.grpRasterExtent.TabStop = false;
            // 
            // nmRowCount
            // 
            this.nmRowCount.DataType = MelvoMex.Controls.SmartNumericControl.NumericType.Short;
            resources.ApplyResources(this.nmRowCount, "nmRowCount");
            this.nmRowCount.Max = ((short)(32767));
            this.nmRowCount.Min = ((short)(-32768));
            this.nmRowCount.Name = "nmRowCount";
            this.nmRowCount.Precision = -1;
            this.nmRowCount.Value = null;
            // 
            // nmColCount
            // 
            this.nmColCount.DataType = MelvoMex.Controls.SmartNumericControl.NumericType.Short;
            resources.ApplyResources(this.nmColCount, "nmColCount");
            this.nmColCount.Max = ((short)(32767));
            this.nmColCount.Min = ((short)(-32768));
            this.nmColCount.Name = "nmColCount";
            this.nmColCount.Precision = -1;
            this.nmColCount.Value = null;
            // 
            // nmRasterNoDataValue
            // 
            resources.ApplyResources(this.nmRasterNoDataValue, "nmRasterNoDataValue");
            this.nmRasterNoDataValue.Max = double.MaxValue;
            this.nmRasterNoDataValue.Min = double.MinValue;
            this.nmRasterNoDataValue.Name = "nmRasterNoDataValue";
            this.nmRasterNoDataValue.Precision = -1;
            this.nmRasterNoDataValue.Value = null;
            // 
            // nmRasterCellSize
            // 
            resources.ApplyResources(this.nmRasterCellSize, "nmRasterCellSize");
            this.nmRasterCellSize.Max = double.MaxValue;
            this.nmRasterCellSize.Min = double.MinValue;
            this.nmRasterCellSize.Name = "nmRasterCellSize";
            this.nmRasterCellSize.Precision = -1;
            this.nmRasterCellSize.Value = null;
            // 
            // nmRasterX
            // 
            resources.ApplyResources(this.nmRasterX, "nmRasterX");
            this.nmRasterX.Max = double.MaxValue;
            this.nmRasterX.Min = double.MinValue;
            this.nmRasterX.Name = "nmRasterX";
            this.nmRasterX.Precision = -1;
            this.nmRasterX.Value = null;
            // 
            // nmRasterY
            // 
            resources.ApplyResources(this.nmRasterY, "nmRasterY");
            this.nmRasterY.Max = double.MaxValue;
            this.nmRasterY.Min = double.MinValue;
            this.nmRasterY.Name = "nmRasterY";
            this.nmRasterY.Precision = -1;
            this.nmRasterY.Value = null;
            // 
            // pageHistoric
            // 
            this.pageHistoric.Controls.Add(this.groupBox2);
            this.pageHistoric.Controls.Add(this.gbHistoricPeriod);
            this.pageHistoric.Controls.Add(this.gbHistoricData);
            resources.ApplyResources(this.pageHistoric, "pageHistoric");
            this.pageHistoric.Name = "pageHistoric";
            this.pageHistoric.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtCummulativeSymbologyFilePath);
            this.groupBox2.Controls.Add(this.lblCummulativeSymbologySettingsFilePath);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // txtCummulativeSymbologyFilePath
            // 
            this.txtCummulativeSymbologyFilePath.AllowNotExistingFiles = false;
            this.txtCummulativeSymbologyFilePath.DefaultExtension = ".xml";
            this.txtCummulativeSymbologyFilePath.FilePath = "";
            this.txtCummulativeSymbologyFilePath.FileTypeName = "xml Files";
            resources.ApplyResources(this.txtCummulativeSymbologyFilePath, "txtCummulativeSymbologyFilePath");
            this.txtCummulativeSymbologyFilePath.Name = "txtCummulativeSymbologyFilePath";
            // 
            // lblCummulativeSymbologySettingsFilePath
            // 
            resources.ApplyResources(this.lblCummulativeSymbologySettingsFilePath, "lblCummulativeSymbologySettingsFilePath");
            this.lblCummulativeSymbologySettingsFilePath.Name = "lblCummulativeSymbologySettingsFilePath";
            // 
            // gbHistoricPeriod
            // 
            this.gbHistoricPeriod.Controls.Add(this.gbHistoricDiagramPeriod);
            this.gbHistoricPeriod.Controls.Add(this.gbHistoricPointPeriod);
            this.gbHistoricPeriod.Controls.Add(this.gbHistoricRasterPeriod);
            resources.ApplyResources(this.gbHistoricPeriod, "gbHistoricPeriod");
            this.gbHistoricPeriod.Name = "gbHistoricPeriod";
            this.gbHistoricPeriod.TabStop = false;
            // 
            // gbHistoricDiagramPeriod
            // 
            this.gbHistoricDiagramPeriod.Controls.Add(this.pnlDiagramHistoric);
            resources.ApplyResources(this.gbHistoricDiagramPeriod, "gbHistoricDiagramPeriod");
            this.gbHistoricDiagramPeriod.Name = "gbHistoricDiagramPeriod";
            this.gbHistoricDiagramPeriod.TabStop = false;
            // 
            // pnlDiagramHistoric
            // 
            resources.ApplyResources(this.pnlDiagramHistoric, "pnlDiagramHistoric");
            this.pnlDiagramHistoric.Controls.Add(this.btnTakeHistoricDiagramEndFromRadar);
            this.pnlDiagramHistoric.Controls.Add(this.btnTakeHistoricDiagramStartFromRadar);
            this.pnlDiagramHistoric.Controls.Add(this.dtDiagramHistoricEnd);
            this.pnlDiagramHistoric.Controls.Add(this.dtDiagramHistoricStart);
            this.pnlDiagramHistoric.Controls.Add(this.lblDiagramHistoricEnd);
            this.pnlDiagramHistoric.Controls.Add(this.lblDiagramHistoricStart);
            this.pnlDiagramHistoric.Name = "pnlDiagramHistoric";
            // 
            // btnTakeHistoricDiagramEndFromRadar
            // 
            resources.ApplyResources(this.btnTakeHistoricDiagramEndFromRadar, "btnTakeHistoricDiagramEndFromRadar");
            this.btnTakeHistoricDiagramEndFromRadar.Name = "btnTakeHistoricDiagramEndFromRadar";
            this.btnTakeHistoricDiagramEndFromRadar.UseVisualStyleBackColor = true;
            this.btnTakeHistoricDiagramEndFromRadar.Click += new System.EventHandler(this.btnTakeHistoricDiagramEndFromRaster_Click);
            // 
            // btnTakeHistoricDiagramStartFromRadar
            // 
            resources.ApplyResources(this.btnTakeHistoricDiagramStartFromRadar, "btnTakeHistoricDiagramStartFromRadar");
            this.btnTakeHistoricDiagramStartFromRadar.Name = "btnTakeHistoricDiagramStartFromRadar";
            this.btnTakeHistoricDiagramStartFromRadar.UseVisualStyleBackColor = true;
            this.btnTakeHistoricDiagramStartFromRadar.Click += new System.EventHandler(this.btnTakeHistoricDiagramStartFromRaster_Click);
            // 
            // dtDiagramHistoricEnd
            // 
            resources.ApplyResources(this.dtDiagramHistoricEnd, "dtDiagramHistoricEnd");
            this.dtDiagramHistoricEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDiagramHistoricEnd.Name = "dtDiagramHistoricEnd";
            // 
            // dtDiagramHistoricStart
            // 
            resources.ApplyResources(this.dtDiagramHistoricStart, "dtDiagramHistoricStart");
            this.dtDiagramHistoricStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDiagramHistoricStart.Name = "dtDiagramHistoricStart";
            // 
            // lblDiagramHistoricEnd
            // 
            resources.ApplyResources(this.lblDiagramHistoricEnd, "lblDiagramHistoricEnd");
            this.lblDiagramHistoricEnd.Name = "lblDiagramHistoricEnd";
            // 
            // lblDiagramHistoricStart
            // 
            resources.ApplyResources(this.lblDiagramHistoricStart, "lblDiagramHistoricStart");
            this.lblDiagramHistoricStart.Name = "lblDiagramHistoricStart";
            // 
            // gbHistoricPointPeriod
            // 
            this.gbHistoricPointPeriod.Controls.Add(this.pnlPointHistoric);
            resources.ApplyResources(this.gbHistoricPointPeriod, "gbHistoricPointPeriod");
            this.gbHistoricPointPeriod.Name = "gbHistoricPointPeriod";
            this.gbHistoricPointPeriod.TabStop = false;
            // 
            // pnlPointHistoric
            // 
            resources.ApplyResources(this.pnlPointHistoric, "pnlPointHistoric");
            this.pnlPointHistoric.Controls.Add(this.btnTakeHistoricPointMeasurementEndFromRadar);
            this.pnlPointHistoric.Controls.Add(this.btnTakeHistoricPointMeasurementStartFromRadar);
            this.pnlPointHistoric.Controls.Add(this.dtPointHistoricEnd);
            this.pnlPointHistoric.Controls.Add(this.dtPointHistoricStart);
            this.pnlPointHistoric.Controls.Add(this.lblPointHistoricEnd);
            this.pnlPointHistoric.Controls.Add(this.lblPointHistoricStart);
            this.pnlPointHistoric.Name = "pnlPointHistoric";
            // 
            // btnTakeHistoricPointMeasurementEndFromRadar
            // 
            resources.ApplyResources(this.btnTakeHistoricPointMeasurementEndFromRadar, "btnTakeHistoricPointMeasurementEndFromRadar");
            this.btnTakeHistoricPointMeasurementEndFromRadar.Name = "btnTakeHistoricPointMeasurementEndFromRadar";
            this.btnTakeHistoricPointMeasurementEndFromRadar.UseVisualStyleBackColor = true;
            this.btnTakeHistoricPointMeasurementEndFromRadar.Click += new System.EventHandler(this.btnTakeHistoricPointMeasurementEndFromRaster_Click);
            // 
            // btnTakeHistoricPointMeasurementStartFromRadar
            // 
            resources.ApplyResources(this.btnTakeHistoricPointMeasurementStartFromRadar, "btnTakeHistoricPointMeasurementStartFromRadar");
            this.btnTakeHistoricPointMeasurementStartFromRadar.Name = "btnTakeHistoricPointMeasurementStartFromRadar";
            this.btnTakeHistoricPointMeasurementStartFromRadar.UseVisualStyleBackColor = true;
            this.btnTakeHistoricPointMeasurementStartFromRadar.Click += new System.EventHandler(this.btnTakeHistoricPointMeasurementStartFromRaster_Click);
            // 
            // dtPointHistoricEnd
            // 
            resources.ApplyResources(this.dtPointHistoricEnd, "dtPointHistoricEnd");
            this.dtPointHistoricEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPointHistoricEnd.Name = "dtPointHistoricEnd";
            // 
            // dtPointHistoricStart
            // 
            resources.ApplyResources(this.dtPointHistoricStart, "dtPointHistoricStart");
            this.dtPointHistoricStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPointHistoricStart.Name = "dtPointHistoricStart";
            // 
            // lblPointHistoricEnd
            // 
            resources.ApplyResources(this.lblPointHistoricEnd, "lblPointHistoricEnd");
            this.lblPointHistoricEnd.Name = "lblPointHistoricEnd";
            // 
            // lblPointHistoricStart
            // 
            resources.ApplyResources(this.lblPointHistoricStart, "lblPointHistoricStart");
            this.lblPointHistoricStart.Name = "lblPointHistoricStart";
            // 
            // gbHistoricRasterPeriod
            // 
            this.gbHistoricRasterPeriod.Controls.Add(this.pnlHistoricAnimation);
            resources.ApplyResources(this.gbHistoricRasterPeriod, "gbHistoricRasterPeriod");
            this.gbHistoricRasterPeriod.Name = "gbHistoricRasterPeriod";
            this.gbHistoricRasterPeriod.TabStop = false;
            // 
            // pnlHistoricAnimation
            // 
            resources.ApplyResources(this.pnlHistoricAnimation, "pnlHistoricAnimation");
            this.pnlHistoricAnimation.Controls.Add(this.dtHistoricEnd);
            this.pnlHistoricAnimation.Controls.Add(this.dtHistoricStart);
            this.pnlHistoricAnimation.Controls.Add(this.label1);
            this.pnlHistoricAnimation.Controls.Add(this.lblHistoricStart);
            this.pnlHistoricAnimation.Name = "pnlHistoricAnimation";
            // 
            // dtHistoricEnd
            // 
            resources.ApplyResources(this.dtHistoricEnd, "dtHistoricEnd");
            this.dtHistoricEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtHistoricEnd.Name = "dtHistoricEnd";
            // 
            // dtHistoricStart
            // 
            resources.ApplyResources(this.dtHistoricStart, "dtHistoricStart");
            this.dtHistoricStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtHistoricStart.Name = "dtHistoricStart";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblHistoricStart
            // 
            resources.ApplyResources(this.lblHistoricStart, "lblHistoricStart");
            this.lblHistoricStart.Name = "lblHistoricStart";
            // 
            // gbHistoricData
            // 
            this.gbHistoricData.Controls.Add(this.pnlPointMeasurementHistoricPath);
            this.gbHistoricData.Controls.Add(this.pnlHistoricDirectory);
            resources.ApplyResources(this.gbHistoricData, "gbHistoricData");
            this.gbHistoricData.Name = "gbHistoricData";
            this.gbHistoricData.TabStop = false;
            // 
            // pnlPointMeasurementHistoricPath
            // 
            this.pnlPointMeasurementHistoricPath.Controls.Add(this.txtPointMeasurementHistoricPath);
            this.pnlPointMeasurementHistoricPath.Controls.Add(this.lblPointMeasurementHistoricPath);
            resources.ApplyResources(this.pnlPointMeasurementHistoricPath, "pnlPointMeasurementHistoricPath");
            this.pnlPointMeasurementHistoricPath.Name = "pnlPointMeasurementHistoricPath";
            // 
            // txtPointMeasurementHistoricPath
            // 
            this.txtPointMeasurementHistoricPath.Description = null;
            resources.ApplyResources(this.txtPointMeasurementHistoricPath, "txtPointMeasurementHistoricPath");
            this.txtPointMeasurementHistoricPath.Name = "txtPointMeasurementHistoricPath";
            this.txtPointMeasurementHistoricPath.ShowNewFolderButton = false;
            this.txtPointMeasurementHistoricPath.UseLabelAsPathStorage = false;
            // 
            // lblPointMeasurementHistoricPath
            // 
            resources.ApplyResources(this.lblPointMeasurementHistoricPath, "lblPointMeasurementHistoricPath");
            this.lblPointMeasurementHistoricPath.Name = "lblPointMeasurementHistoricPath";
            // 
            // pnlHistoricDirectory
            // 
            this.pnlHistoricDirectory.Controls.Add(this.txtHistoricDirectory);
            this.pnlHistoricDirectory.Controls.Add(this.lblHistoricDirectory);
            resources.ApplyResources(this.pnlHistoricDirectory, "pnlHistoricDirectory");
            this.pnlHistoricDirectory.Name = "pnlHistoricDirectory";
            // 
            // txtHistoricDirectory
            // 
            this.txtHistoricDirectory.Description = null;
            resources.ApplyResources(this.txtHistoricDirectory, "txtHistoricDirectory");
            this.txtHistoricDirectory.Name = "txtHistoricDirectory";
            this.txtHistoricDirectory.ShowNewFolderButton = false;
            this.txtHistoricDirectory.UseLabelAsPathStorage = false;
            // 
            // lblHistoricDirectory
            // 
            resources.ApplyResources(this.lblHistoricDirectory, "lblHistoricDirectory");
            this.lblHistoricDirectory.Name = "lblHistoricDirectory";
            // 
            // pageRealtime
            // 
            this.pageRealtime.Controls.Add(this.gbRealtimePeriod);
            this.pageRealtime.Controls.Add(this.gbRealtimeData);
            resources.ApplyResources(this.pageRealtime, "pageRealtime");
            this.pageRealtime.Name = "pageRealtime";
            this.pageRealtime.UseVisualStyleBackColor = true;
            // 
            // gbRealtimePeriod
            // 
            this.gbRealtimePeriod.Controls.Add(this.gbRealtimeDiagramPeriod);
            this.gbRealtimePeriod.Controls.Add(this.gbRealtimePointPeriod);
            this.gbRealtimePeriod.Controls.Add(this.gbRealtimeRasterPeriod);
            resources.ApplyResources(this.gbRealtimePeriod, "gbRealtimePeriod");
            this.gbRealtimePeriod.Name = "gbRealtimePeriod";
            this.gbRealtimePeriod.TabStop = false;
            // 
            // gbRealtimeDiagramPeriod
            // 
            this.gbRealtimeDiagramPeriod.Controls.Add(this.pnlDiagramRealtime);
            resources.ApplyResources(this.gbRealtimeDiagramPeriod, "gbRealtimeDiagramPeriod");
            this.gbRealtimeDiagramPeriod.Name = "gbRealtimeDiagramPeriod";
            this.gbRealtimeDiagramPeriod.TabStop = false;
            // 
            // pnlDiagramRealtime
            // 
            resources.ApplyResources(this.pnlDiagramRealtime, "pnlDiagramRealtime");
            this.pnlDiagramRealtime.Controls.Add(this.cmbDiagramRealtimePeriod);
            this.pnlDiagramRealtime.Controls.Add(this.lblDiagramRealtimePeriod);
            this.pnlDiagramRealtime.Name = "pnlDiagramRealtime";
            // 
            // cmbDiagramRealtimePeriod
            // 
            resources.ApplyResources(this.cmbDiagramRealtimePeriod, "cmbDiagramRealtimePeriod");
            this.cmbDiagramRealtimePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDiagramRealtimePeriod.FormattingEnabled = true;
            this.cmbDiagramRealtimePeriod.Name = "cmbDiagramRealtimePeriod";
            // 
            // lblDiagramRealtimePeriod
            // 
            resources.ApplyResources(this.lblDiagramRealtimePeriod, "lblDiagramRealtimePeriod");
            this.lblDiagramRealtimePeriod.Name = "lblDiagramRealtimePeriod";
            // 
            // gbRealtimePointPeriod
            // 
            this.gbRealtimePointPeriod.Controls.Add(this.pnlPointRealtime);
            resources.ApplyResources(this.gbRealtimePointPeriod, "gbRealtimePointPeriod");
            this.gbRealtimePointPeriod.Name = "gbRealtimePointPeriod";
            this.gbRealtimePointPeriod.TabStop = false;
            // 
            // pnlPointRealtime
            // 
            resources.ApplyResources(this.pnlPointRealtime, "pnlPointRealtime");
            this.pnlPointRealtime.Controls.Add(this.cmbPointRealtimeDuration);
            this.pnlPointRealtime.Controls.Add(this.lblPointRealtimeDuration);
            this.pnlPointRealtime.Name = "pnlPointRealtime";
            // 
            // cmbPointRealtimeDuration
            // 
            resources.ApplyResources(this.cmbPointRealtimeDuration, "cmbPointRealtimeDuration");
            this.cmbPointRealtimeDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPointRealtimeDuration.FormattingEnabled = true;
            this.cmbPointRealtimeDuration.Name = "cmbPointRealtimeDuration";
            // 
            // lblPointRealtimeDuration
            // 
            resources.ApplyResources(this.lblPointRealtimeDuration, "lblPointRealtimeDuration");
            this.lblPointRealtimeDuration.Name = "lblPointRealtimeDuration";
            // 
            // gbRealtimeRasterPeriod
            // 
            this.gbRealtimeRasterPeriod.Controls.Add(this.pnlRealtimeAnimation);
            resources.ApplyResources(this.gbRealtimeRasterPeriod, "gbRealtimeRasterPeriod");
            this.gbRealtimeRasterPeriod.Name = "gbRealtimeRasterPeriod";
            this.gbRealtimeRasterPeriod.TabStop = false;
            // 
            // pnlRealtimeAnimation
            // 
            resources.ApplyResources(this.pnlRealtimeAnimation, "pnlRealtimeAnimation");
            this.pnlRealtimeAnimation.Controls.Add(this.cmbRealtimeDuration);
            this.pnlRealtimeAnimation.Controls.Add(this.lblRealtimeDuration);
            this.pnlRealtimeAnimation.Name = "pnlRealtimeAnimation";
            // 
            // cmbRealtimeDuration
            // 
            resources.ApplyResources(this.cmbRealtimeDuration, "cmbRealtimeDuration");
            this.cmbRealtimeDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRealtimeDuration.FormattingEnabled = true;
            this.cmbRealtimeDuration.Name = "cmbRealtimeDuration";
            // 
            // lblRealtimeDuration
            // 
            resources.ApplyResources(this.lblRealtimeDuration, "lblRealtimeDuration");
            this.lblRealtimeDuration.Name = "lblRealtimeDuration";
            // 
            // gbRealtimeData
            // 
            this.gbRealtimeData.Controls.Add(this.pnlPointMeasurementRealtimePath);
            this.gbRealtimeData.Controls.Add(this.pnlRealtimeDirectory);
            resources.ApplyResources(this.gbRealtimeData, "gbRealtimeData");
            this.gbRealtimeData.Name = "gbRealtimeData";
            this.gbRealtimeData.TabStop = false;
            // 
            // pnlPointMeasurementRealtimePath
            // 
            this.pnlPointMeasurementRealtimePath.Controls.Add(this.txtPointMeasurementRealtimePath);
            this.pnlPointMeasurementRealtimePath.Controls.Add(this.lblPointMeasurementsRealtimePath);
            resources.ApplyResources(this.pnlPointMeasurementRealtimePath, "pnlPointMeasurementRealtimePath");
            this.pnlPointMeasurementRealtimePath.Name = "pnlPointMeasurementRealtimePath";
            // 
            // txtPointMeasurementRealtimePath
            // 
            this.txtPointMeasurementRealtimePath.Description = null;
            resources.ApplyResources(this.txtPointMeasurementRealtimePath, "txtPointMeasurementRealtimePath");
            this.txtPointMeasurementRealtimePath.Name = "txtPointMeasurementRealtimePath";
            this.txtPointMeasurementRealtimePath.ShowNewFolderButton = false;
            this.txtPointMeasurementRealtimePath.UseLabelAsPathStorage = false;
            // 
            // lblPointMeasurementsRealtimePath
            // 
            resources.ApplyResources(this.lblPointMeasurementsRealtimePath, "lblPointMeasurementsRealtimePath");
            this.lblPointMeasurementsRealtimePath.Name = "lblPointMeasurementsRealtimePath";
            // 
            // pnlRealtimeDirectory
            // 
            this.pnlRealtimeDirectory.Controls.Add(this.txtRealtimeDirectory);
            this.pnlRealtimeDirectory.Controls.Add(this.lblRealtimeDirectory);
            resources.ApplyResources(this.pnlRealtimeDirectory, "pnlRealtimeDirectory");
            this.pnlRealtimeDirectory.Name = "pnlRealtimeDirectory";
            // 
            // txtRealtimeDirectory
            // 
            this.txtRealtimeDirectory.Description = null;
            resources.ApplyResources(this.txtRealtimeDirectory, "txtRealtimeDirectory");
            this.txtRealtimeDirectory.Name = "txtRealtimeDirectory";
            this.txtRealtimeDirectory.ShowNewFolderButton = false;
            this.txtRealtimeDirectory.UseLabelAsPathStorage = false;
            // 
            // lblRealtimeDirectory
            // 
            resources.ApplyResources(this.lblRealtimeDirectory, "lblRealtimeDirectory");
            this.lblRealtimeDirectory.Name = "lblRealtimeDirectory";
            // 
            // pageForecast
            // 
            this.pageForecast.Controls.Add(this.gbForecastPeriod);
            this.pageForecast.Controls.Add(this.gbForecastData);
            resources.ApplyResources(this.pageForecast, "pageForecast");
            this.pageForecast.Name = "pageForecast";
            this.pageForecast.UseVisualStyleBackColor = true;
            // 
            // gbForecastPeriod
            // 
            this.gbForecastPeriod.Controls.Add(this.groupBox1);
            this.gbForecastPeriod.Controls.Add(this.gbForecastRasterDuration);
            resources.ApplyResources(this.gbForecastPeriod, "gbForecastPeriod");
            this.gbForecastPeriod.Name = "gbForecastPeriod";
            this.gbForecastPeriod.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlDiagramForecast);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pnlDiagramForecast
            // 
            resources.ApplyResources(this.pnlDiagramForecast, "pnlDiagramForecast");
            this.pnlDiagramForecast.Controls.Add(this.cmbDiagramForecastPeriod);
            this.pnlDiagramForecast.Controls.Add(this.label3);
            this.pnlDiagramForecast.Name = "pnlDiagramForecast";
            // 
            // cmbDiagramForecastPeriod
            // 
            resources.ApplyResources(this.cmbDiagramForecastPeriod, "cmbDiagramForecastPeriod");
            this.cmbDiagramForecastPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDiagramForecastPeriod.FormattingEnabled = true;
            this.cmbDiagramForecastPeriod.Name = "cmbDiagramForecastPeriod";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // gbForecastRasterDuration
            // 
            this.gbForecastRasterDuration.Controls.Add(this.pnlForecast);
            this.gbForecastRasterDuration.Controls.Add(this.pnlRealtimeAnimationForForecast);
            resources.ApplyResources(this.gbForecastRasterDuration, "gbForecastRasterDuration");
            this.gbForecastRasterDuration.Name = "gbForecastRasterDuration";
            this.gbForecastRasterDuration.TabStop = false;
            // 
            // pnlForecast
            // 
            resources.ApplyResources(this.pnlForecast, "pnlForecast");
            this.pnlForecast.Controls.Add(this.cmbForecastDuration);
            this.pnlForecast.Controls.Add(this.lblForecastDuration);
            this.pnlForecast.Name = "pnlForecast";
            // 
            // cmbForecastDuration
            // 
            resources.ApplyResources(this.cmbForecastDuration, "cmbForecastDuration");
            this.cmbForecastDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbForecastDuration.FormattingEnabled = true;
            this.cmbForecastDuration.Name = "cmbForecastDuration";
            // 
            // lblForecastDuration
            // 
            resources.ApplyResources(this.lblForecastDuration, "lblForecastDuration");
            this.lblForecastDuration.Name = "lblForecastDuration";
            // 
            // pnlRealtimeAnimationForForecast
            // 
            resources.ApplyResources(this.pnlRealtimeAnimationForForecast, "pnlRealtimeAnimationForForecast");
            this.pnlRealtimeAnimationForForecast.Controls.Add(this.cmbRealtimeDurationForForecast);
            this.pnlRealtimeAnimationForForecast.Controls.Add(this.label2);
            this.pnlRealtimeAnimationForForecast.Name = "pnlRealtimeAnimationForForecast";
            // 
            // cmbRealtimeDurationForForecast
            // 
            resources.ApplyResources(this.cmbRealtimeDurationForForecast, "cmbRealtimeDurationForForecast");
            this.cmbRealtimeDurationForForecast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRealtimeDurationForForecast.FormattingEnabled = true;
            this.cmbRealtimeDurationForForecast.Name = "cmbRealtimeDurationForForecast";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // gbForecastData
            // 
            this.gbForecastData.Controls.Add(this.pnlForecastDirectory);
            this.gbForecastData.Controls.Add(this.pnlRealtimeDataForForecast);
            resources.ApplyResources(this.gbForecastData, "gbForecastData");
            this.gbForecastData.Name = "gbForecastData";
            this.gbForecastData.TabStop = false;
            // 
            // pnlForecastDirectory
            // 
            this.pnlForecastDirectory.Controls.Add(this.txtForecastDirectory);
            this.pnlForecastDirectory.Controls.Add(this.lblForecastDirectory);
            resources.ApplyResources(this.pnlForecastDirectory, "pnlForecastDirectory");
            this.pnlForecastDirectory.Name = "pnlForecastDirectory";
            // 
            // txtForecastDirectory
            // 
            this.txtForecastDirectory.Description = null;
            resources.ApplyResources(this.txtForecastDirectory, "txtForecastDirectory");
            this.txtForecastDirectory.Name = "txtForecastDirectory";
            this.txtForecastDirectory.ShowNewFolderButton = false;
            this.txtForecastDirectory.UseLabelAsPathStorage = false;
            // 
            // lblForecastDirectory
            // 
            resources.ApplyResources(this.lblForecastDirectory, "lblForecastDirectory");
            this.lblForecastDirectory.Name = "lblForecastDirectory";
            // 
            // pnlRealtimeDataForForecast
            // 
            this.pnlRealtimeDataForForecast.Controls.Add(this.lblRealtimeDirectoryForForecast);
            this.pnlRealtimeDataForForecast.Controls.Add(this.txtRealtimeDirectoryForForecast);
            resources.ApplyResources(this.pnlRealtimeDataForForecast, "pnlRealtimeDataForForecast");
            this.pnlRealtimeDataForForecast.Name = "pnlRealtimeDataForForecast";
            // 
            // lblRealtimeDirectoryForForecast
            // 
            resources.ApplyResources(this.lblRealtimeDirectoryForForecast, "lblRealtimeDirectoryForForecast");
            this.lblRealtimeDirectoryForForecast.Name = "lblRealtimeDirectoryForForecast";
            // 
            // txtRealtimeDirectoryForForecast
            // 
            this.txtRealtimeDirectoryForForecast.Description = null;
            resources.ApplyResources(this.txtRealtimeDirectoryForForecast, "txtRealtimeDirectoryForForecast");
            this.txtRealtimeDirectoryForForecast.Name = "txtRealtimeDirectoryForForecast";
            this.txtRealtimeDirectoryForForecast.ShowNewFolderButton = false;
            this.txtRealtimeDirectoryForForecast.UseLabelAsPathStorage = false;
            // 
            // cmbAnimationMode
            // 
            this.cmbAnimationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnimationMode.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAnimationMode, "cmbAnimationMode");
            this.cmbAnimationMode.Name = "cmbAnimationMode";
            this.cmbAnimationMode.SelectedIndexChanged += new System.EventHandler(this.cmbAnimationMode_SelectedIndexChanged);
            // 
            // lblAnimationMode
            // 
            resources.ApplyResources(this.lblAnimationMode, "lblAnimationMode");
            this.lblAnimationMode.Name = "lblAnimationMode";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cmbDataPresentation
            // 
            this.cmbDataPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataPresentation.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDataPresentation, "cmbDataPresentation");
            this.cmbDataPresentation.Name = "cmbDataPresentation";
            this.cmbDataPresentation.SelectedIndexChanged += new System.EventHandler(this.cmbDataPresentation_SelectedIndexChanged);
            // 
            // lblDataPresentation
            // 
            resources.ApplyResources(this.lblDataPresentation, "lblDataPresentation");
            this.lblDataPresentation.Name = "lblDataPresentation";
            // 
            // settingsTooltip
            // 
            this.settingsTooltip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BeldazaSettingsEditingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.cmbDataPresentation);
            this.Controls.Add(this.lblDataPresentation);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tabCtrlSettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cmbAnimationMode);
            this.Controls.Add(this.lblAnimationMode);
            this.Name = "BeldazaSettingsEditingDialog";
            this.Load += new System.EventHandler(this.BeldazaSettingsEditingDialog_Load);
            this.tabCtrlSettings.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.pageGeneral.PerformLayout();
            this.gpbProxySettings.ResumeLayout(false);
            this.gpbProxySettings_LoginData.ResumeLayout(false);
            this.gpbProxySettings_LoginData.PerformLayout();
            this.gpbProxySettings_ProxyActivation.ResumeLayout(false);
            this.gpbProxySettings_ProxyActivation.PerformLayout();
            this.gbRaingaugeSettings.ResumeLayout(false);
            this.gbRaingaugeSettings.PerformLayout();
            this.grbSqlConnection.ResumeLayout(false);
            this.grbSqlConnection.PerformLayout();
            this.pageRaster.ResumeLayout(false);
            this.grpCosmo.ResumeLayout(false);
            this.grpCosmo.PerformLayout();
            this.grpRadolan.ResumeLayout(false);
            this.grpRadolan.PerformLayout();
            this.grpRasterExtent.ResumeLayout(false);
            this.grpRasterExtent.PerformLayout();
            this.pageHistoric.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbHistoricPeriod.ResumeLayout(false);
            this.gbHistoricDiagramPeriod.ResumeLayout(false);
            this.pnlDiagramHistoric.ResumeLayout(false);
            this.pnlDiagramHistoric.PerformLayout();
            this.gbHistoricPointPeriod.ResumeLayout(false);
            this.pnlPointHistoric.ResumeLayout(false);
            this.pnlPointHistoric.PerformLayout();
            this.gbHistoricRasterPeriod.ResumeLayout(false);
            this.pnlHistoricAnimation.ResumeLayout(false);
            this.pnlHistoricAnimation.PerformLayout();
            this.gbHistoricData.ResumeLayout(false);
            this.pnlPointMeasurementHistoricPath.ResumeLayout(false);
            this.pnlPointMeasurementHistoricPath.PerformLayout();
            this.pnlHistoricDirectory.ResumeLayout(false);
            this.pnlHistoricDirectory.PerformLayout();
            this.pageRealtime.ResumeLayout(false);
            this.gbRealtimePeriod.ResumeLayout(false);
            this.gbRealtimeDiagramPeriod.ResumeLayout(false);
            this.pnlDiagramRealtime.ResumeLayout(false);
            this.pnlDiagramRealtime.PerformLayout();
            this.gbRealtimePointPeriod.ResumeLayout(false);
            this.pnlPointRealtime.ResumeLayout(false);
            this.pnlPointRealtime.PerformLayout();
            this.gbRealtimeRasterPeriod.ResumeLayout(false);
            this.pnlRealtimeAnimation.ResumeLayout(false);
            this.pnlRealtimeAnimation.PerformLayout();
            this.gbRealtimeData.ResumeLayout(false);
            this.pnlPointMeasurementRealtimePath.ResumeLayout(false);
            this.pnlPointMeasurementRealtimePath.PerformLayout();
            this.pnlRealtimeDirectory.ResumeLayout(false);
            this.pnlRealtimeDirectory.PerformLayout();
            this.pageForecast.ResumeLayout(false);
            this.gbForecastPeriod.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnlDiagramForecast.ResumeLayout(false);
            this.pnlDiagramForecast.PerformLayout();
            this.gbForecastRasterDuration.ResumeLayout(false);
            this.pnlForecast.ResumeLayout(false);
            this.pnlForecast.PerformLayout();
            this.pnlRealtimeAnimationForForecast.ResumeLayout(false);
            this.pnlRealtimeAnimationForForecast.PerformLayout();
            this.gbForecastData.ResumeLayout(false);
            this.pnlForecastDirectory.ResumeLayout(false);
            this.pnlForecastDirectory.PerformLayout();
            this.pnlRealtimeDataForForecast.ResumeLayout(false);
            this.pnlRealtimeDataForForecast.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabCtrlSettings;
        private System.Windows.Forms.TabPage pageGeneral;
        private System.Windows.Forms.Button btnSelectCoordinateSystem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox txtCoordinateSystemName;
        private System.Windows.Forms.Label lblSpatialReference;
        private System.Windows.Forms.Button btnApply;
        private MelvoMex.Controls.KeyValueCombobox cmbAnimationMode;
        private System.Windows.Forms.Label lblAnimationMode;
        private MelvoMex.Controls.KeyValueCombobox cmbDataPresentation;
        private System.Windows.Forms.Label lblDataPresentation;
        private System.Windows.Forms.TabPage pageHistoric;
        private System.Windows.Forms.TabPage pageRealtime;
        private System.Windows.Forms.TabPage pageForecast;
        private System.Windows.Forms.GroupBox gbHistoricData;
        private System.Windows.Forms.GroupBox gbRealtimeData;
        private System.Windows.Forms.GroupBox gbForecastData;
        private System.Windows.Forms.Label lblRealtimeDirectoryForForecast;
        private MelvoMex.Controls.FolderPathControl txtRealtimeDirectoryForForecast;
        private System.Windows.Forms.GroupBox gbHistoricPeriod;
        private System.Windows.Forms.GroupBox gbHistoricRasterPeriod;
        private System.Windows.Forms.GroupBox gbHistoricPointPeriod;
        private System.Windows.Forms.GroupBox gbHistoricDiagramPeriod;
        private System.Windows.Forms.Panel pnlDiagramHistoric;
        private System.Windows.Forms.DateTimePicker dtDiagramHistoricEnd;
        private System.Windows.Forms.DateTimePicker dtDiagramHistoricStart;
        private System.Windows.Forms.Label lblDiagramHistoricEnd;
        private System.Windows.Forms.Label lblDiagramHistoricStart;
        private System.Windows.Forms.Panel pnlPointHistoric;
        private System.Windows.Forms.DateTimePicker dtPointHistoricEnd;
        private System.Windows.Forms.DateTimePicker dtPointHistoricStart;
        private System.Windows.Forms.Label lblPointHistoricEnd;
        private System.Windows.Forms.Label lblPointHistoricStart;
        private System.Windows.Forms.Panel pnlHistoricAnimation;
        private System.Windows.Forms.DateTimePicker dtHistoricEnd;
        private System.Windows.Forms.DateTimePicker dtHistoricStart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblHistoricStart;
        private System.Windows.Forms.GroupBox gbRealtimePeriod;
        private System.Windows.Forms.GroupBox gbForecastPeriod;
        private System.Windows.Forms.GroupBox gbRealtimeDiagramPeriod;
        private System.Windows.Forms.GroupBox gbRealtimePointPeriod;
        private System.Windows.Forms.GroupBox gbRealtimeRasterPeriod;
        private System.Windows.Forms.GroupBox gbForecastRasterDuration;
        private System.Windows.Forms.Panel pnlDiagramRealtime;
        private MelvoMex.Controls.KeyValueCombobox cmbDiagramRealtimePeriod;
        private System.Windows.Forms.Label lblDiagramRealtimePeriod;
        private System.Windows.Forms.Panel pnlPointRealtime;
        private MelvoMex.Controls.KeyValueCombobox cmbPointRealtimeDuration;
        private System.Windows.Forms.Label lblPointRealtimeDuration;
        private System.Windows.Forms.Panel pnlRealtimeAnimation;
        private MelvoMex.Controls.KeyValueCombobox cmbRealtimeDuration;
        private System.Windows.Forms.Label lblRealtimeDuration;
        private System.Windows.Forms.Panel pnlRealtimeAnimationForForecast;
        private MelvoMex.Controls.KeyValueCombobox cmbRealtimeDurationForForecast;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlForecast;
        private MelvoMex.Controls.KeyValueCombobox cmbForecastDuration;
        private System.Windows.Forms.Label lblForecastDuration;
        private System.Windows.Forms.Panel pnlRealtimeDataForForecast;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlDiagramForecast;
        private MelvoMex.Controls.KeyValueCombobox cmbDiagramForecastPeriod;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblCummulativeSymbologySettingsFilePath;
        private MelvoMex.Controls.FilePathControl txtCummulativeSymbologyFilePath;
        private System.Windows.Forms.Panel pnlPointMeasurementHistoricPath;
        private MelvoMex.Controls.FolderPathControl txtPointMeasurementHistoricPath;
        private System.Windows.Forms.Label lblPointMeasurementHistoricPath;
        private System.Windows.Forms.Panel pnlHistoricDirectory;
        private MelvoMex.Controls.FolderPathControl txtHistoricDirectory;
        private System.Windows.Forms.Label lblHistoricDirectory;
        private System.Windows.Forms.Panel pnlPointMeasurementRealtimePath;
        private MelvoMex.Controls.FolderPathControl txtPointMeasurementRealtimePath;
        private System.Windows.Forms.Label lblPointMeasurementsRealtimePath;
        private System.Windows.Forms.Panel pnlRealtimeDirectory;
        private MelvoMex.Controls.FolderPathControl txtRealtimeDirectory;
        private System.Windows.Forms.Label lblRealtimeDirectory;
        private System.Windows.Forms.Panel pnlForecastDirectory;
        private MelvoMex.Controls.FolderPathControl txtForecastDirectory;
        private System.Windows.Forms.Label lblForecastDirectory;
        private System.Windows.Forms.GroupBox gbRaingaugeSettings;
        private System.Windows.Forms.Label lbTimeZone;
        private System.Windows.Forms.Label lbFormat;
        private MelvoMex.Controls.KeyValueCombobox cmbRaingaugeTimeZone;
        private MelvoMex.Controls.KeyValueCombobox cmbRaigaugeDataFormat;
        private System.Windows.Forms.TabPage pageRaster;
        private System.Windows.Forms.GroupBox grpRasterExtent;
        private System.Windows.Forms.GroupBox grpCosmo;
        private MelvoMex.Controls.FolderPathControl txtCosmoRasterDirectory;
        private System.Windows.Forms.Label lblCosmoRasterDirectory;
        private System.Windows.Forms.GroupBox grpRadolan;
        private MelvoMex.Controls.FolderPathControl txtRadolanRasterDirectory;
        private System.Windows.Forms.Button btnSelectTransformation;
        private System.Windows.Forms.Label lblRadolanRasterDirectory;
        private System.Windows.Forms.TextBox txtTransformationName;
        private System.Windows.Forms.Label lblTransformation;
        private System.Windows.Forms.Label lblRadolanRawDirectory;
        private MelvoMex.Controls.FolderPathControl txtRadolanRawDirectory;
        private MelvoMex.Controls.SmartNumericControl nmRowCount;
        private MelvoMex.Controls.SmartNumericControl nmColCount;
        private MelvoMex.Controls.SmartNumericControl nmRasterNoDataValue;
        private MelvoMex.Controls.SmartNumericControl nmRasterCellSize;
        private MelvoMex.Controls.SmartNumericControl nmRasterX;
        private MelvoMex.Controls.SmartNumericControl nmRasterY;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSqlServerUrl;
        private System.Windows.Forms.Button btnTakeHistoricDiagramEndFromRadar;
        private System.Windows.Forms.Button btnTakeHistoricDiagramStartFromRadar;
        private System.Windows.Forms.Button btnTakeHistoricPointMeasurementEndFromRadar;
        private System.Windows.Forms.Button btnTakeHistoricPointMeasurementStartFromRadar;
        private System.Windows.Forms.Label lblRadolanURL_Historic;
        private System.Windows.Forms.TextBox txtRadolanURL_Historic;
        private System.Windows.Forms.Label lblRadolanURL_Recent;
        private System.Windows.Forms.TextBox txtRadolanURL_Recent;
        private System.Windows.Forms.CheckBox chbEnableURL_RadolanHistoric;
        private System.Windows.Forms.CheckBox chbEnableURL_RadolanRecent;
        private System.Windows.Forms.ToolTip settingsTooltip;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox grbSqlConnection;
        private System.Windows.Forms.TextBox txtSqlInitialCatalog;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSqlPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSqlUserName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox gpbProxySettings;
        private System.Windows.Forms.GroupBox gpbProxySettings_LoginData;
        private System.Windows.Forms.TextBox txtProxy_Password;
        private System.Windows.Forms.Label lblProxy_Password;
        private System.Windows.Forms.TextBox txtProxy_Host;
        private System.Windows.Forms.Label lblProxy_Host;
        private System.Windows.Forms.Label lblProxy_Port;
        private System.Windows.Forms.TextBox txtProxy_Username;
        private System.Windows.Forms.TextBox txtProxy_Port;
        private System.Windows.Forms.Label lblProxy_Username;
        private System.Windows.Forms.GroupBox gpbProxySettings_ProxyActivation;
        private System.Windows.Forms.RadioButton rdbProxy_ManualConfiguration;
        private System.Windows.Forms.RadioButton rdbProxy_UseSystemSettings;
        private System.Windows.Forms.RadioButton rdbProxy_NoProxy;
    }
}
