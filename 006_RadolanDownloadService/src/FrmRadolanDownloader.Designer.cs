using System;

namespace RadolanDownloadService
{
    partial class FrmRadolanDownloader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRadolanDownloader));
            this.btnStart = new System.Windows.Forms.Button();
            this.pgbDownload_Total = new System.Windows.Forms.ProgressBar();
            this.lblCurrentFile = new System.Windows.Forms.Label();
            this.gpbDownload = new System.Windows.Forms.GroupBox();
            this.lblDownload_Current = new System.Windows.Forms.Label();
            this.lblDownload_Total = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pgbDownload_Current = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDownloadProgress_Header = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblUnzip_Current = new System.Windows.Forms.Label();
            this.lblUnzip_Total = new System.Windows.Forms.Label();
            this.lblDecompressingProgress_Header = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pgbUnzip_Current = new System.Windows.Forms.ProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.pgbUnzip_Total = new System.Windows.Forms.ProgressBar();
            this.lblLastStep_Header = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblLastStep_Current = new System.Windows.Forms.Label();
            this.lblLastStep_Total = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pgbLastStep_Current = new System.Windows.Forms.ProgressBar();
            this.label9 = new System.Windows.Forms.Label();
            this.pgbLastStep_Total = new System.Windows.Forms.ProgressBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pgbTotal = new System.Windows.Forms.ProgressBar();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblLastStep_SuccessfullyProcessedFiles = new System.Windows.Forms.Label();
            this.lblConvertedToLastStep_Header = new System.Windows.Forms.Label();
            this.lblUnzippedFiles = new System.Windows.Forms.Label();
            this.lblDecompressedFiles_Header = new System.Windows.Forms.Label();
            this.lblDownloadedFiles = new System.Windows.Forms.Label();
            this.lblDateOfCurrentlyProcessedFile = new System.Windows.Forms.Label();
            this.lblCurrentDate = new System.Windows.Forms.Label();
            this.lblCurrentFile_Header = new System.Windows.Forms.Label();
            this.lblDownloadedFiles_Header = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.chbOutputSensorDataEvenIfRainIsMissing = new System.Windows.Forms.CheckBox();
            this.chbCloseIfTaskEnded = new System.Windows.Forms.CheckBox();
            this.lblFurtherOptions = new System.Windows.Forms.Label();
            this.lblElapsedTime = new System.Windows.Forms.Label();
            this.lblElapsedTimeHeader = new System.Windows.Forms.Label();
            this.lblElapsedSeconds = new System.Windows.Forms.Label();
            this.lblElapsedMinutes = new System.Windows.Forms.Label();
            this.lblElapsedHours = new System.Windows.Forms.Label();
            this.lblElapsedDays = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.lblElapsedMonths = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.lblElapsedYears = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.label22 = new System.Windows.Forms.Label();
            this.rdbDownloadService = new System.Windows.Forms.RadioButton();
            this.rdbDownloadOnce = new System.Windows.Forms.RadioButton();
            this.menu = new System.Windows.Forms.MenuStrip();
            this.menu_file = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_file_close = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTest = new System.Windows.Forms.Button();
            this.Timer_ElapsedTime = new System.Windows.Forms.Timer(this.components);
            this.lblStatus = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.timer_DownloadService = new System.Windows.Forms.Timer(this.components);
            this.btnShowResultReport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.pbLogoDWD = new System.Windows.Forms.PictureBox();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.lblDWD = new System.Windows.Forms.Label();
            this.lblLinkLabel_RadolanSource = new System.Windows.Forms.LinkLabel();
            this.TT_37408_ZeitangabeInRadolanDialog = new System.Windows.Forms.ToolTip(this.components);
            this.optDownloadRadolanData_NO_OnlyGridConversion = new System.Windows.Forms.RadioButton();
            this.optDownloadRadolanData_YES = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.gpbDownload.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.menu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoDWD)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.Location = new System.Drawing.Point(9, 141);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(182, 23);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // pgbDownload_Total
            // 
            this.pgbDownload_Total.Location = new System.Drawing.Point(9, 33);
            this.pgbDownload_Total.Name = "pgbDownload_Total";
            this.pgbDownload_Total.Size = new System.Drawing.Size(245, 16);
            this.pgbDownload_Total.TabIndex = 1;
            // 
            // lblCurrentFile
            // 
            this.lblCurrentFile.AutoSize = true;
            this.lblCurrentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentFile.ForeColor = System.Drawing.Color.Maroon;
            this.lblCurrentFile.Location = new System.Drawing.Point(6, 40);
            this.lblCurrentFile.Name = "lblCurrentFile";
            this.lblCurrentFile.Size = new System.Drawing.Size(27, 13);
            this.lblCurrentFile.TabIndex = 4;
            this.lblCurrentFile.Text = "[...]";
            // 
            // gpbDownload
            // 
            this.gpbDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gpbDownload.Controls.Add(this.lblDownload_Current);
            this.gpbDownload.Controls.Add(this.lblDownload_Total);
            this.gpbDownload.Controls.Add(this.label2);
            this.gpbDownload.Controls.Add(this.pgbDownload_Current);
            this.gpbDownload.Controls.Add(this.label1);
            this.gpbDownload.Controls.Add(this.pgbDownload_Total);
            this.gpbDownload.Controls.Add(this.lblDownloadProgress_Header);
            this.gpbDownload.Location = new System.Drawing.Point(12, 443);
            this.gpbDownload.Name = "gpbDownload";
            this.gpbDownload.Size = new System.Drawing.Size(260, 100);
            this.gpbDownload.TabIndex = 5;
            this.gpbDownload.TabStop = false;
            // 
            // lblDownload_Current
            // 
            this.lblDownload_Current.AutoSize = true;
            this.lblDownload_Current.ForeColor = System.Drawing.Color.Teal;
            this.lblDownload_Current.Location = new System.Drawing.Point(195, 55);
            this.lblDownload_Current.Name = "lblDownload_Current";
            this.lblDownload_Current.Size = new System.Drawing.Size(36, 13);
            this.lblDownload_Current.TabIndex = 17;
            this.lblDownload_Current.Text = "0,00%";
            // 
            // lblDownload_Total
            // 
            this.lblDownload_Total.AutoSize = true;
            this.lblDownload_Total.ForeColor = System.Drawing.Color.Teal;
            this.lblDownload_Total.Location = new System.Drawing.Point(195, 17);
            this.lblDownload_Total.Name = "lblDownload_Total";
            this.lblDownload_Total.Size = new System.Drawing.Size(36, 13);
            this.lblDownload_Total.TabIndex = 16;
            this.lblDownload_Total.Text = "0,00%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Aktuell";
            // 
            // pgbDownload_Current
            // 
            this.pgbDownload_Current.Location = new System.Drawing.Point(9, 71);
            this.pgbDownload_Current.Name = "pgbDownload_Current";
            this.pgbDownload_Current.Size = new System.Drawing.Size(245, 16);
            this.pgbDownload_Current.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Gesamt";
            // 
            // lblDownloadProgress_Header
            // 
            this.lblDownloadProgress_Header.AutoSize = true;
            this.lblDownloadProgress_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadProgress_Header.Location = new System.Drawing.Point(5, 0);
            this.lblDownloadProgress_Header.Name = "lblDownloadProgress_Header";
            this.lblDownloadProgress_Header.Size = new System.Drawing.Size(63, 13);
            this.lblDownloadProgress_Header.TabIndex = 5;
            this.lblDownloadProgress_Header.Text = "Download";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.lblUnzip_Current);
            this.groupBox1.Controls.Add(this.lblUnzip_Total);
            this.groupBox1.Controls.Add(this.lblDecompressingProgress_Header);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.pgbUnzip_Current);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.pgbUnzip_Total);
            this.groupBox1.Location = new System.Drawing.Point(282, 443);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 100);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // lblUnzip_Current
            // 
            this.lblUnzip_Current.AutoSize = true;
            this.lblUnzip_Current.ForeColor = System.Drawing.Color.Teal;
            this.lblUnzip_Current.Location = new System.Drawing.Point(198, 55);
            this.lblUnzip_Current.Name = "lblUnzip_Current";
            this.lblUnzip_Current.Size = new System.Drawing.Size(36, 13);
            this.lblUnzip_Current.TabIndex = 17;
            this.lblUnzip_Current.Text = "0,00%";
            // 
            // lblUnzip_Total
            // 
            this.lblUnzip_Total.AutoSize = true;
            this.lblUnzip_Total.ForeColor = System.Drawing.Color.Teal;
            this.lblUnzip_Total.Location = new System.Drawing.Point(198, 17);
            this.lblUnzip_Total.Name = "lblUnzip_Total";
            this.lblUnzip_Total.Size = new System.Drawing.Size(36, 13);
            this.lblUnzip_Total.TabIndex = 16;
            this.lblUnzip_Total.Text = "0,00%";
            // 
            // lblDecompressingProgress_Header
            // 
            this.lblDecompressingProgress_Header.AutoSize = true;
            this.lblDecompressingProgress_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecompressingProgress_Header.Location = new System.Drawing.Point(6, -1);
            this.lblDecompressingProgress_Header.Name = "lblDecompressingProgress_Header";
            this.lblDecompressingProgress_Header.Size = new System.Drawing.Size(104, 13);
            this.lblDecompressingProgress_Header.TabIndex = 7;
            this.lblDecompressingProgress_Header.Text = "Dekomprimierung";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Aktuell";
            // 
            // pgbUnzip_Current
            // 
            this.pgbUnzip_Current.Location = new System.Drawing.Point(9, 71);
            this.pgbUnzip_Current.Name = "pgbUnzip_Current";
            this.pgbUnzip_Current.Size = new System.Drawing.Size(245, 16);
            this.pgbUnzip_Current.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Gesamt";
            // 
            // pgbUnzip_Total
            // 
            this.pgbUnzip_Total.Location = new System.Drawing.Point(9, 33);
            this.pgbUnzip_Total.Name = "pgbUnzip_Total";
            this.pgbUnzip_Total.Size = new System.Drawing.Size(245, 16);
            this.pgbUnzip_Total.TabIndex = 1;
            // 
            // lblLastStep_Header
            // 
            this.lblLastStep_Header.AutoSize = true;
            this.lblLastStep_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastStep_Header.Location = new System.Drawing.Point(6, -1);
            this.lblLastStep_Header.Name = "lblLastStep_Header";
            this.lblLastStep_Header.Size = new System.Drawing.Size(174, 13);
            this.lblLastStep_Header.TabIndex = 7;
            this.lblLastStep_Header.Text = "Konvertierung in BELDAZA Raster";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.lblLastStep_Current);
            this.groupBox2.Controls.Add(this.lblLastStep_Total);
            this.groupBox2.Controls.Add(this.lblLastStep_Header);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.pgbLastStep_Current);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.pgbLastStep_Total);
            this.groupBox2.Location = new System.Drawing.Point(552, 443);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(260, 100);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            // 
            // lblLastStep_Current
            // 
            this.lblLastStep_Current.AutoSize = true;
            this.lblLastStep_Current.ForeColor = System.Drawing.Color.Teal;
            this.lblLastStep_Current.Location = new System.Drawing.Point(198, 55);
            this.lblLastStep_Current.Name = "lblLastStep_Current";
            this.lblLastStep_Current.Size = new System.Drawing.Size(36, 13);
            this.lblLastStep_Current.TabIndex = 17;
            this.lblLastStep_Current.Text = "0,00%";
            // 
            // lblLastStep_Total
            // 
            this.lblLastStep_Total.AutoSize = true;
            this.lblLastStep_Total.ForeColor = System.Drawing.Color.Teal;
            this.lblLastStep_Total.Location = new System.Drawing.Point(198, 17);
            this.lblLastStep_Total.Name = "lblLastStep_Total";
            this.lblLastStep_Total.Size = new System.Drawing.Size(36, 13);
            this.lblLastStep_Total.TabIndex = 16;
            this.lblLastStep_Total.Text = "0,00%";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 55);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Aktuell";
            // 
            // pgbLastStep_Current
            // 
            this.pgbLastStep_Current.Location = new System.Drawing.Point(9, 71);
            this.pgbLastStep_Current.Name = "pgbLastStep_Current";
            this.pgbLastStep_Current.Size = new System.Drawing.Size(245, 16);
            this.pgbLastStep_Current.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 17);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Gesamt";
            // 
            // pgbLastStep_Total
            // 
            this.pgbLastStep_Total.Location = new System.Drawing.Point(9, 33);
            this.pgbLastStep_Total.Name = "pgbLastStep_Total";
            this.pgbLastStep_Total.Size = new System.Drawing.Size(245, 16);
            this.pgbLastStep_Total.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.lblTotal);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.pgbTotal);
            this.groupBox3.Location = new System.Drawing.Point(12, 367);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(801, 59);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = System.Drawing.Color.Teal;
            this.lblTotal.Location = new System.Drawing.Point(76, 0);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(41, 13);
            this.lblTotal.TabIndex = 16;
            this.lblTotal.Text = "0,00%";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(6, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Insgesamt";
            // 
            // pgbTotal
            // 
            this.pgbTotal.Location = new System.Drawing.Point(9, 19);
            this.pgbTotal.Name = "pgbTotal";
            this.pgbTotal.Size = new System.Drawing.Size(786, 30);
            this.pgbTotal.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(8, 30);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(213, 20);
            this.label10.TabIndex = 9;
            this.label10.Text = "Radolan FTP Downloader";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.lblLastStep_SuccessfullyProcessedFiles);
            this.groupBox4.Controls.Add(this.lblConvertedToLastStep_Header);
            this.groupBox4.Controls.Add(this.lblUnzippedFiles);
            this.groupBox4.Controls.Add(this.lblDecompressedFiles_Header);
            this.groupBox4.Controls.Add(this.lblDownloadedFiles);
            this.groupBox4.Controls.Add(this.lblDateOfCurrentlyProcessedFile);
            this.groupBox4.Controls.Add(this.lblCurrentDate);
            this.groupBox4.Controls.Add(this.lblCurrentFile_Header);
            this.groupBox4.Controls.Add(this.lblDownloadedFiles_Header);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.lblCurrentFile);
            this.groupBox4.Location = new System.Drawing.Point(236, 138);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(292, 205);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            // 
            // lblLastStep_SuccessfullyProcessedFiles
            // 
            this.lblLastStep_SuccessfullyProcessedFiles.AutoSize = true;
            this.lblLastStep_SuccessfullyProcessedFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastStep_SuccessfullyProcessedFiles.ForeColor = System.Drawing.Color.Green;
            this.lblLastStep_SuccessfullyProcessedFiles.Location = new System.Drawing.Point(141, 168);
            this.lblLastStep_SuccessfullyProcessedFiles.Name = "lblLastStep_SuccessfullyProcessedFiles";
            this.lblLastStep_SuccessfullyProcessedFiles.Size = new System.Drawing.Size(14, 13);
            this.lblLastStep_SuccessfullyProcessedFiles.TabIndex = 20;
            this.lblLastStep_SuccessfullyProcessedFiles.Text = "0";
            // 
            // lblConvertedToLastStep_Header
            // 
            this.lblConvertedToLastStep_Header.AutoSize = true;
            this.lblConvertedToLastStep_Header.Location = new System.Drawing.Point(6, 167);
            this.lblConvertedToLastStep_Header.Name = "lblConvertedToLastStep_Header";
            this.lblConvertedToLastStep_Header.Size = new System.Drawing.Size(126, 13);
            this.lblConvertedToLastStep_Header.TabIndex = 19;
            this.lblConvertedToLastStep_Header.Text = "In Esri Raster konvertiert:";
            // 
            // lblUnzippedFiles
            // 
            this.lblUnzippedFiles.AutoSize = true;
            this.lblUnzippedFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnzippedFiles.ForeColor = System.Drawing.Color.Green;
            this.lblUnzippedFiles.Location = new System.Drawing.Point(141, 146);
            this.lblUnzippedFiles.Name = "lblUnzippedFiles";
            this.lblUnzippedFiles.Size = new System.Drawing.Size(14, 13);
            this.lblUnzippedFiles.TabIndex = 18;
            this.lblUnzippedFiles.Text = "0";
            // 
            // lblDecompressedFiles_Header
            // 
            this.lblDecompressedFiles_Header.AutoSize = true;
            this.lblDecompressedFiles_Header.Location = new System.Drawing.Point(6, 146);
            this.lblDecompressedFiles_Header.Name = "lblDecompressedFiles_Header";
            this.lblDecompressedFiles_Header.Size = new System.Drawing.Size(123, 13);
            this.lblDecompressedFiles_Header.TabIndex = 17;
            this.lblDecompressedFiles_Header.Text = "Dekomprimierte Dateien:";
            // 
            // lblDownloadedFiles
            // 
            this.lblDownloadedFiles.AutoSize = true;
            this.lblDownloadedFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadedFiles.ForeColor = System.Drawing.Color.Green;
            this.lblDownloadedFiles.Location = new System.Drawing.Point(141, 125);
            this.lblDownloadedFiles.Name = "lblDownloadedFiles";
            this.lblDownloadedFiles.Size = new System.Drawing.Size(14, 13);
            this.lblDownloadedFiles.TabIndex = 16;
            this.lblDownloadedFiles.Text = "0";
            // 
            // lblDateOfCurrentlyProcessedFile
            // 
            this.lblDateOfCurrentlyProcessedFile.AutoSize = true;
            this.lblDateOfCurrentlyProcessedFile.Location = new System.Drawing.Point(6, 74);
            this.lblDateOfCurrentlyProcessedFile.Name = "lblDateOfCurrentlyProcessedFile";
            this.lblDateOfCurrentlyProcessedFile.Size = new System.Drawing.Size(186, 13);
            this.lblDateOfCurrentlyProcessedFile.TabIndex = 15;
            this.lblDateOfCurrentlyProcessedFile.Text = "Datum der aktuell prozessierten Datei:";
            // 
            // lblCurrentDate
            // 
            this.lblCurrentDate.AutoSize = true;
            this.lblCurrentDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentDate.ForeColor = System.Drawing.Color.Maroon;
            this.lblCurrentDate.Location = new System.Drawing.Point(6, 91);
            this.lblCurrentDate.Name = "lblCurrentDate";
            this.lblCurrentDate.Size = new System.Drawing.Size(27, 13);
            this.lblCurrentDate.TabIndex = 14;
            this.lblCurrentDate.Text = "[...]";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.lblCurrentDate, resources.GetString("lblCurrentDate.ToolTip"));
            // 
            // lblCurrentFile_Header
            // 
            this.lblCurrentFile_Header.AutoSize = true;
            this.lblCurrentFile_Header.Location = new System.Drawing.Point(6, 23);
            this.lblCurrentFile_Header.Name = "lblCurrentFile_Header";
            this.lblCurrentFile_Header.Size = new System.Drawing.Size(76, 13);
            this.lblCurrentFile_Header.TabIndex = 13;
            this.lblCurrentFile_Header.Text = "Aktuelle Datei:";
            // 
            // lblDownloadedFiles_Header
            // 
            this.lblDownloadedFiles_Header.AutoSize = true;
            this.lblDownloadedFiles_Header.Location = new System.Drawing.Point(6, 125);
            this.lblDownloadedFiles_Header.Name = "lblDownloadedFiles_Header";
            this.lblDownloadedFiles_Header.Size = new System.Drawing.Size(135, 13);
            this.lblDownloadedFiles_Header.TabIndex = 12;
            this.lblDownloadedFiles_Header.Text = "Heruntergeladene Dateien:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(6, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 11;
            this.label12.Text = "Statistik";
            // 
            // chbOutputSensorDataEvenIfRainIsMissing
            // 
            this.chbOutputSensorDataEvenIfRainIsMissing.AutoSize = true;
            this.chbOutputSensorDataEvenIfRainIsMissing.Location = new System.Drawing.Point(6, 74);
            this.chbOutputSensorDataEvenIfRainIsMissing.Name = "chbOutputSensorDataEvenIfRainIsMissing";
            this.chbOutputSensorDataEvenIfRainIsMissing.Size = new System.Drawing.Size(134, 17);
            this.chbOutputSensorDataEvenIfRainIsMissing.TabIndex = 38;
            this.chbOutputSensorDataEvenIfRainIsMissing.Text = "Sensorfehler ignorieren";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.chbOutputSensorDataEvenIfRainIsMissing, resources.GetString("chbOutputSensorDataEvenIfRainIsMissing.ToolTip"));
            this.chbOutputSensorDataEvenIfRainIsMissing.UseVisualStyleBackColor = true;
            this.chbOutputSensorDataEvenIfRainIsMissing.Visible = false;
            // 
            // chbCloseIfTaskEnded
            // 
            this.chbCloseIfTaskEnded.AutoSize = true;
            this.chbCloseIfTaskEnded.Location = new System.Drawing.Point(6, 53);
            this.chbCloseIfTaskEnded.Name = "chbCloseIfTaskEnded";
            this.chbCloseIfTaskEnded.Size = new System.Drawing.Size(124, 17);
            this.chbCloseIfTaskEnded.TabIndex = 37;
            this.chbCloseIfTaskEnded.Text = "Beenden wenn fertig";
            this.chbCloseIfTaskEnded.UseVisualStyleBackColor = true;
            // 
            // lblFurtherOptions
            // 
            this.lblFurtherOptions.AutoSize = true;
            this.lblFurtherOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFurtherOptions.Location = new System.Drawing.Point(6, -2);
            this.lblFurtherOptions.Name = "lblFurtherOptions";
            this.lblFurtherOptions.Size = new System.Drawing.Size(56, 13);
            this.lblFurtherOptions.TabIndex = 36;
            this.lblFurtherOptions.Text = "Diverses";
            // 
            // lblElapsedTime
            // 
            this.lblElapsedTime.AutoSize = true;
            this.lblElapsedTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedTime.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedTime.Location = new System.Drawing.Point(6, 32);
            this.lblElapsedTime.Name = "lblElapsedTime";
            this.lblElapsedTime.Size = new System.Drawing.Size(113, 13);
            this.lblElapsedTime.TabIndex = 35;
            this.lblElapsedTime.Text = "00h : 00 min : 00 s";
            // 
            // lblElapsedTimeHeader
            // 
            this.lblElapsedTimeHeader.AutoSize = true;
            this.lblElapsedTimeHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedTimeHeader.Location = new System.Drawing.Point(6, 14);
            this.lblElapsedTimeHeader.Name = "lblElapsedTimeHeader";
            this.lblElapsedTimeHeader.Size = new System.Drawing.Size(89, 13);
            this.lblElapsedTimeHeader.TabIndex = 21;
            this.lblElapsedTimeHeader.Text = "Vergangene Zeit:";
            // 
            // lblElapsedSeconds
            // 
            this.lblElapsedSeconds.AutoSize = true;
            this.lblElapsedSeconds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedSeconds.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedSeconds.Location = new System.Drawing.Point(1038, 143);
            this.lblElapsedSeconds.Name = "lblElapsedSeconds";
            this.lblElapsedSeconds.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedSeconds.TabIndex = 33;
            this.lblElapsedSeconds.Text = "0";
            // 
            // lblElapsedMinutes
            // 
            this.lblElapsedMinutes.AutoSize = true;
            this.lblElapsedMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedMinutes.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedMinutes.Location = new System.Drawing.Point(1038, 164);
            this.lblElapsedMinutes.Name = "lblElapsedMinutes";
            this.lblElapsedMinutes.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedMinutes.TabIndex = 32;
            this.lblElapsedMinutes.Text = "0";
            // 
            // lblElapsedHours
            // 
            this.lblElapsedHours.AutoSize = true;
            this.lblElapsedHours.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedHours.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedHours.Location = new System.Drawing.Point(1038, 185);
            this.lblElapsedHours.Name = "lblElapsedHours";
            this.lblElapsedHours.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedHours.TabIndex = 31;
            this.lblElapsedHours.Text = "0";
            // 
            // lblElapsedDays
            // 
            this.lblElapsedDays.AutoSize = true;
            this.lblElapsedDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedDays.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedDays.Location = new System.Drawing.Point(1008, 118);
            this.lblElapsedDays.Name = "lblElapsedDays";
            this.lblElapsedDays.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedDays.TabIndex = 30;
            this.lblElapsedDays.Text = "0";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(973, 143);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(59, 13);
            this.label39.TabIndex = 29;
            this.label39.Text = "Sekunden:";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(984, 164);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(48, 13);
            this.label38.TabIndex = 28;
            this.label38.Text = "Minuten:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(982, 185);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(50, 13);
            this.label37.TabIndex = 27;
            this.label37.Text = "Stunden:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(973, 118);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(35, 13);
            this.label36.TabIndex = 26;
            this.label36.Text = "Tage:";
            // 
            // lblElapsedMonths
            // 
            this.lblElapsedMonths.AutoSize = true;
            this.lblElapsedMonths.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedMonths.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedMonths.Location = new System.Drawing.Point(1025, 219);
            this.lblElapsedMonths.Name = "lblElapsedMonths";
            this.lblElapsedMonths.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedMonths.TabIndex = 25;
            this.lblElapsedMonths.Text = "0";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(973, 219);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(46, 13);
            this.label34.TabIndex = 24;
            this.label34.Text = "Monate:";
            // 
            // lblElapsedYears
            // 
            this.lblElapsedYears.AutoSize = true;
            this.lblElapsedYears.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsedYears.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblElapsedYears.Location = new System.Drawing.Point(1015, 238);
            this.lblElapsedYears.Name = "lblElapsedYears";
            this.lblElapsedYears.Size = new System.Drawing.Size(14, 13);
            this.lblElapsedYears.TabIndex = 23;
            this.lblElapsedYears.Text = "0";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(973, 238);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(36, 13);
            this.label33.TabIndex = 22;
            this.label33.Text = "Jahre:";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.btnContinue);
            this.groupBox5.Controls.Add(this.btnPause);
            this.groupBox5.Controls.Add(this.label30);
            this.groupBox5.Controls.Add(this.label29);
            this.groupBox5.Controls.Add(this.dtEnd);
            this.groupBox5.Controls.Add(this.dtStart);
            this.groupBox5.Controls.Add(this.label22);
            this.groupBox5.Controls.Add(this.rdbDownloadService);
            this.groupBox5.Controls.Add(this.rdbDownloadOnce);
            this.groupBox5.Controls.Add(this.btnStart);
            this.groupBox5.Location = new System.Drawing.Point(10, 138);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(219, 205);
            this.groupBox5.TabIndex = 11;
            this.groupBox5.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(38, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "(UTC)";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(47, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "(UTC)";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // btnContinue
            // 
            this.btnContinue.Enabled = false;
            this.btnContinue.Location = new System.Drawing.Point(100, 170);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(91, 23);
            this.btnContinue.TabIndex = 18;
            this.btnContinue.Text = "Fortsetzen";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Visible = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnPause
            // 
            this.btnPause.Enabled = false;
            this.btnPause.Location = new System.Drawing.Point(9, 170);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(85, 23);
            this.btnPause.TabIndex = 17;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Visible = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(7, 93);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(35, 13);
            this.label30.TabIndex = 16;
            this.label30.Text = "Ende ";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.label30, resources.GetString("label30.ToolTip"));
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(7, 48);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(41, 13);
            this.label29.TabIndex = 15;
            this.label29.Text = "Anfang";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.label29, resources.GetString("label29.ToolTip"));
            // 
            // dtEnd
            // 
            this.dtEnd.CustomFormat = "dd.MM.yyyy, HH \'Uhr\'";
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Location = new System.Drawing.Point(10, 109);
            this.dtEnd.MinDate = new System.DateTime(2005, 7, 1, 0, 0, 0, 0);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.ShowUpDown = true;
            this.dtEnd.Size = new System.Drawing.Size(181, 20);
            this.dtEnd.TabIndex = 14;
            this.dtEnd.Value = new System.DateTime(2005, 7, 1, 0, 50, 0, 0);
            // 
            // dtStart
            // 
            this.dtStart.CustomFormat = "dd.MM.yyyy, HH \'Uhr\'";
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Location = new System.Drawing.Point(10, 64);
            this.dtStart.MinDate = new System.DateTime(2005, 7, 1, 0, 0, 0, 0);
            this.dtStart.Name = "dtStart";
            this.dtStart.ShowUpDown = true;
            this.dtStart.Size = new System.Drawing.Size(181, 20);
            this.dtStart.TabIndex = 13;
            this.dtStart.Value = new System.DateTime(2005, 7, 1, 0, 50, 0, 0);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(6, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(58, 13);
            this.label22.TabIndex = 12;
            this.label22.Text = "Optionen";
            // 
            // rdbDownloadService
            // 
            this.rdbDownloadService.AutoSize = true;
            this.rdbDownloadService.Location = new System.Drawing.Point(138, 19);
            this.rdbDownloadService.Name = "rdbDownloadService";
            this.rdbDownloadService.Size = new System.Drawing.Size(61, 17);
            this.rdbDownloadService.TabIndex = 1;
            this.rdbDownloadService.Text = "Service";
            this.rdbDownloadService.UseVisualStyleBackColor = true;
            // 
            // rdbDownloadOnce
            // 
            this.rdbDownloadOnce.AutoSize = true;
            this.rdbDownloadOnce.Checked = true;
            this.rdbDownloadOnce.Location = new System.Drawing.Point(8, 19);
            this.rdbDownloadOnce.Name = "rdbDownloadOnce";
            this.rdbDownloadOnce.Size = new System.Drawing.Size(124, 17);
            this.rdbDownloadOnce.TabIndex = 0;
            this.rdbDownloadOnce.TabStop = true;
            this.rdbDownloadOnce.Text = "Einmaliger Download";
            this.rdbDownloadOnce.UseVisualStyleBackColor = true;
            this.rdbDownloadOnce.CheckedChanged += new System.EventHandler(this.rdbDownloadOnce_CheckedChanged);
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_file});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(825, 24);
            this.menu.TabIndex = 12;
            this.menu.Text = "menuStrip1";
            // 
            // menu_file
            // 
            this.menu_file.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_file_close});
            this.menu_file.Name = "menu_file";
            this.menu_file.Size = new System.Drawing.Size(46, 20);
            this.menu_file.Text = "Datei";
            // 
            // menu_file_close
            // 
            this.menu_file_close.Name = "menu_file_close";
            this.menu_file_close.Size = new System.Drawing.Size(120, 22);
            this.menu_file_close.Text = "Beenden";
            this.menu_file_close.Click += new System.EventHandler(this.menu_file_close_Click);
            // 
            // btnTest
            // 
            this.btnTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTest.Location = new System.Drawing.Point(454, 32);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(122, 20);
            this.btnTest.TabIndex = 13;
            this.btnTest.Text = "TEST";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // Timer_ElapsedTime
            // 
            this.Timer_ElapsedTime.Interval = 1000;
            this.Timer_ElapsedTime.Tick += new System.EventHandler(this.Timer_ElapsedTime_Tick);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Maroon;
            this.lblStatus.Location = new System.Drawing.Point(6, 569);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(44, 13);
            this.lblStatus.TabIndex = 34;
            this.lblStatus.Text = "Bereit.";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 564);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(825, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // timer_DownloadService
            // 
            this.timer_DownloadService.Interval = 60000;
            this.timer_DownloadService.Tick += new System.EventHandler(this.timer_DownloadService_Tick);
            // 
            // btnShowResultReport
            // 
            this.btnShowResultReport.Enabled = false;
            this.btnShowResultReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowResultReport.Location = new System.Drawing.Point(582, 32);
            this.btnShowResultReport.Name = "btnShowResultReport";
            this.btnShowResultReport.Size = new System.Drawing.Size(129, 20);
            this.btnShowResultReport.TabIndex = 35;
            this.btnShowResultReport.Text = "Ergebnis Bericht anzeigen";
            this.btnShowResultReport.UseVisualStyleBackColor = false;
            this.btnShowResultReport.Click += new System.EventHandler(this.btnShowResultReport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(717, 32);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 20);
            this.btnClose.TabIndex = 36;
            this.btnClose.Text = "Beenden";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // trayIcon
            // 
            this.trayIcon.BalloonTipText = "operiert nun vom Infobereich aus.\r\nDoppelklicken zum wiederherstellen des Fenster" +
    "s.\r\n";
            this.trayIcon.BalloonTipTitle = "Radolan Download Service";
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "Radolan Download Service Wiederherstellen";
            this.trayIcon.Visible = true;
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseDoubleClick);
            // 
            // pbLogoDWD
            // 
            this.pbLogoDWD.Image = global::RadolanDownloadService.Properties.Resources.dwd_logo;
            this.pbLogoDWD.Location = new System.Drawing.Point(9, 62);
            this.pbLogoDWD.Name = "pbLogoDWD";
            this.pbLogoDWD.Size = new System.Drawing.Size(258, 69);
            this.pbLogoDWD.TabIndex = 37;
            this.pbLogoDWD.TabStop = false;
            // 
            // lblDataSource
            // 
            this.lblDataSource.AutoSize = true;
            this.lblDataSource.BackColor = System.Drawing.Color.Transparent;
            this.lblDataSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataSource.Location = new System.Drawing.Point(273, 73);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(79, 13);
            this.lblDataSource.TabIndex = 38;
            this.lblDataSource.Text = "Datenquelle:";
            // 
            // lblDWD
            // 
            this.lblDWD.AutoSize = true;
            this.lblDWD.Location = new System.Drawing.Point(273, 91);
            this.lblDWD.Name = "lblDWD";
            this.lblDWD.Size = new System.Drawing.Size(155, 13);
            this.lblDWD.TabIndex = 39;
            this.lblDWD.Text = "Deutscher Wetterdienst (DWD)";
            // 
            // lblLinkLabel_RadolanSource
            // 
            this.lblLinkLabel_RadolanSource.AutoSize = true;
            this.lblLinkLabel_RadolanSource.Location = new System.Drawing.Point(273, 109);
            this.lblLinkLabel_RadolanSource.Name = "lblLinkLabel_RadolanSource";
            this.lblLinkLabel_RadolanSource.Size = new System.Drawing.Size(275, 13);
            this.lblLinkLabel_RadolanSource.TabIndex = 40;
            this.lblLinkLabel_RadolanSource.TabStop = true;
            this.lblLinkLabel_RadolanSource.Text = "http://www.dwd.de/DE/leistungen/radolan/radolan.html";
            this.lblLinkLabel_RadolanSource.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLinkLabel_RadolanSource_LinkClicked);
            // 
            // TT_37408_ZeitangabeInRadolanDialog
            // 
            this.TT_37408_ZeitangabeInRadolanDialog.ToolTipTitle = "Information:";
            // 
            // optDownloadRadolanData_NO_OnlyGridConversion
            // 
            this.optDownloadRadolanData_NO_OnlyGridConversion.AutoSize = true;
            this.optDownloadRadolanData_NO_OnlyGridConversion.Location = new System.Drawing.Point(6, 47);
            this.optDownloadRadolanData_NO_OnlyGridConversion.Name = "optDownloadRadolanData_NO_OnlyGridConversion";
            this.optDownloadRadolanData_NO_OnlyGridConversion.Size = new System.Drawing.Size(210, 17);
            this.optDownloadRadolanData_NO_OnlyGridConversion.TabIndex = 41;
            this.optDownloadRadolanData_NO_OnlyGridConversion.Text = "Nein, nur Konvertierung in BELDAZA Raster";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.optDownloadRadolanData_NO_OnlyGridConversion, resources.GetString("optDownloadRadolanData_NO_OnlyGridConversion.ToolTip"));
            this.optDownloadRadolanData_NO_OnlyGridConversion.UseVisualStyleBackColor = true;
            // 
            // optDownloadRadolanData_YES
            // 
            this.optDownloadRadolanData_YES.AutoSize = true;
            this.optDownloadRadolanData_YES.Checked = true;
            this.optDownloadRadolanData_YES.Location = new System.Drawing.Point(6, 24);
            this.optDownloadRadolanData_YES.Name = "optDownloadRadolanData_YES";
            this.optDownloadRadolanData_YES.Size = new System.Drawing.Size(240, 17);
            this.optDownloadRadolanData_YES.TabIndex = 42;
            this.optDownloadRadolanData_YES.TabStop = true;
            this.optDownloadRadolanData_YES.Text = "Ja (Inkl. Dekomprimierung und Konvertierung)";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this.optDownloadRadolanData_YES, resources.GetString("optDownloadRadolanData_YES.ToolTip"));
            this.optDownloadRadolanData_YES.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new System.Drawing.Point(717, 58);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(96, 20);
            this.btnHelp.TabIndex = 41;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.optDownloadRadolanData_YES);
            this.groupBox6.Controls.Add(this.optDownloadRadolanData_NO_OnlyGridConversion);
            this.groupBox6.Location = new System.Drawing.Point(550, 243);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(263, 100);
            this.groupBox6.TabIndex = 42;
            this.groupBox6.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(181, 13);
            this.label7.TabIndex = 38;
            this.label7.Text = "Radolan Daten herunterladen?";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chbOutputSensorDataEvenIfRainIsMissing);
            this.groupBox7.Controls.Add(this.chbCloseIfTaskEnded);
            this.groupBox7.Controls.Add(this.lblFurtherOptions);
            this.groupBox7.Controls.Add(this.lblElapsedTime);
            this.groupBox7.Controls.Add(this.lblElapsedTimeHeader);
            this.groupBox7.Location = new System.Drawing.Point(550, 138);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(263, 94);
            this.groupBox7.TabIndex = 43;
            this.groupBox7.TabStop = false;
            // 
            // FrmRadolanDownloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 586);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblLinkLabel_RadolanSource);
            this.Controls.Add(this.lblDWD);
            this.Controls.Add(this.lblDataSource);
            this.Controls.Add(this.pbLogoDWD);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnShowResultReport);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblElapsedSeconds);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lblElapsedDays);
            this.Controls.Add(this.lblElapsedMonths);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.lblElapsedMinutes);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.lblElapsedYears);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.lblElapsedHours);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.label38);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gpbDownload);
            this.Controls.Add(this.menu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menu;
            this.Name = "FrmRadolanDownloader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Radolan Service";
            this.TT_37408_ZeitangabeInRadolanDialog.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FrmRadolanDownloader_Load);
            this.Resize += new System.EventHandler(this.FrmRadolanDownloader_Resize);
            this.gpbDownload.ResumeLayout(false);
            this.gpbDownload.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoDWD)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ProgressBar pgbDownload_Total;
        private System.Windows.Forms.Label lblCurrentFile;
        private System.Windows.Forms.GroupBox gpbDownload;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar pgbDownload_Current;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblDecompressingProgress_Header;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar pgbUnzip_Current;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar pgbUnzip_Total;
        private System.Windows.Forms.Label lblDownloadProgress_Header;
        private System.Windows.Forms.Label lblLastStep_Header;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ProgressBar pgbLastStep_Current;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ProgressBar pgbLastStep_Total;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ProgressBar pgbTotal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblCurrentFile_Header;
        private System.Windows.Forms.Label lblDownloadedFiles_Header;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblLastStep_SuccessfullyProcessedFiles;
        private System.Windows.Forms.Label lblConvertedToLastStep_Header;
        private System.Windows.Forms.Label lblUnzippedFiles;
        private System.Windows.Forms.Label lblDecompressedFiles_Header;
        private System.Windows.Forms.Label lblDownloadedFiles;
        private System.Windows.Forms.Label lblDateOfCurrentlyProcessedFile;
        private System.Windows.Forms.Label lblCurrentDate;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton rdbDownloadService;
        private System.Windows.Forms.RadioButton rdbDownloadOnce;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label lblDownload_Current;
        private System.Windows.Forms.Label lblDownload_Total;
        private System.Windows.Forms.Label lblUnzip_Current;
        private System.Windows.Forms.Label lblUnzip_Total;
        private System.Windows.Forms.Label lblLastStep_Current;
        private System.Windows.Forms.Label lblLastStep_Total;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.MenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem menu_file;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.ToolStripMenuItem menu_file_close;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Timer Timer_ElapsedTime;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label lblElapsedSeconds;
        private System.Windows.Forms.Label lblElapsedMinutes;
        private System.Windows.Forms.Label lblElapsedHours;
        private System.Windows.Forms.Label lblElapsedDays;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label lblElapsedMonths;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label lblElapsedYears;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label lblElapsedTimeHeader;
        private System.Windows.Forms.Button btnShowResultReport;
        private System.Windows.Forms.CheckBox chbCloseIfTaskEnded;
        private System.Windows.Forms.Label lblFurtherOptions;
        private System.Windows.Forms.Label lblElapsedTime;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.PictureBox pbLogoDWD;
        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.Label lblDWD;
        private System.Windows.Forms.LinkLabel lblLinkLabel_RadolanSource;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer timer_DownloadService;
        private System.Windows.Forms.ToolTip TT_37408_ZeitangabeInRadolanDialog;
        private System.Windows.Forms.CheckBox chbOutputSensorDataEvenIfRainIsMissing;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.RadioButton optDownloadRadolanData_NO_OnlyGridConversion;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton optDownloadRadolanData_YES;
        private System.Windows.Forms.GroupBox groupBox7;
    }
}
