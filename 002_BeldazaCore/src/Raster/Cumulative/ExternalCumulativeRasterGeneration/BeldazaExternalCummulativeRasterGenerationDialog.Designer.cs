using System.ComponentModel;
using System.Windows.Forms;

namespace Beldaza.Core.Raster.Cumulative.ExternalCumulativeRasterGeneration
{
    partial class BeldazaExternalCummulativeRasterGenerationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BeldazaExternalCummulativeRasterGenerationDialog));
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.lblPeriodStart = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblOutputRasterFile = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDayValues = new System.Windows.Forms.RadioButton();
            this.rbMonthValues = new System.Windows.Forms.RadioButton();
            this.rbYearValues = new System.Windows.Forms.RadioButton();
            this.rbOneFile = new System.Windows.Forms.RadioButton();
            this.txtCummulativeRasterFilePath = new MelvoMex.Controls.FilePathControl();
            this.dtTimeShift = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtStart
            // 
            resources.ApplyResources(this.dtStart, "dtStart");
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Name = "dtStart";
            // 
            // dtEnd
            // 
            resources.ApplyResources(this.dtEnd, "dtEnd");
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Name = "dtEnd";
            // 
            // lblPeriodStart
            // 
            resources.ApplyResources(this.lblPeriodStart, "lblPeriodStart");
            this.lblPeriodStart.Name = "lblPeriodStart";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblOutputRasterFile
            // 
            resources.ApplyResources(this.lblOutputRasterFile, "lblOutputRasterFile");
            this.lblOutputRasterFile.Name = "lblOutputRasterFile";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rbDayValues);
            this.groupBox1.Controls.Add(this.rbMonthValues);
            this.groupBox1.Controls.Add(this.rbYearValues);
            this.groupBox1.Controls.Add(this.rbOneFile);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbDayValues
            // 
            resources.ApplyResources(this.rbDayValues, "rbDayValues");
            this.rbDayValues.Name = "rbDayValues";
            this.rbDayValues.TabStop = true;
            this.rbDayValues.UseVisualStyleBackColor = true;
            // 
            // rbMonthValues
            // 
            resources.ApplyResources(this.rbMonthValues, "rbMonthValues");
            this.rbMonthValues.Name = "rbMonthValues";
            this.rbMonthValues.TabStop = true;
            this.rbMonthValues.UseVisualStyleBackColor = true;
            // 
            // rbYearValues
            // 
            resources.ApplyResources(this.rbYearValues, "rbYearValues");
            this.rbYearValues.Name = "rbYearValues";
            this.rbYearValues.TabStop = true;
            this.rbYearValues.UseVisualStyleBackColor = true;
            // 
            // rbOneFile
            // 
            resources.ApplyResources(this.rbOneFile, "rbOneFile");
            this.rbOneFile.Checked = true;
            this.rbOneFile.Name = "rbOneFile";
            this.rbOneFile.TabStop = true;
            this.rbOneFile.UseVisualStyleBackColor = true;
            this.rbOneFile.CheckedChanged += new System.EventHandler(this.rbOneFile_CheckedChanged);
            // 
            // txtCummulativeRasterFilePath
            // 
            resources.ApplyResources(this.txtCummulativeRasterFilePath, "txtCummulativeRasterFilePath");
            this.txtCummulativeRasterFilePath.AllowNotExistingFiles = true;
            this.txtCummulativeRasterFilePath.DefaultExtension = ".asc";
            this.txtCummulativeRasterFilePath.FilePath = "";
            this.txtCummulativeRasterFilePath.FileTypeName = "asc Ascii Raster Files";
            this.txtCummulativeRasterFilePath.Name = "txtCummulativeRasterFilePath";
            // 
            // dtTimeShift
            // 
            resources.ApplyResources(this.dtTimeShift, "dtTimeShift");
            this.dtTimeShift.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeShift.Name = "dtTimeShift";
            this.dtTimeShift.ShowUpDown = true;
            this.dtTimeShift.Value = new System.DateTime(1970, 1, 1, 6, 30, 0, 0);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BeldazaExternalCummulativeRasterGenerationDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtTimeShift);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblOutputRasterFile);
            this.Controls.Add(this.txtCummulativeRasterFilePath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPeriodStart);
            this.Controls.Add(this.dtEnd);
            this.Controls.Add(this.dtStart);
            this.Name = "BeldazaExternalCummulativeRasterGenerationDialog";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DateTimePicker dtStart;
        private DateTimePicker dtEnd;
        private Label lblPeriodStart;
        private Label label1;
        private Button btnOk;
        private Button btnCancel;
        private MelvoMex.Controls.FilePathControl txtCummulativeRasterFilePath;
        private Label lblOutputRasterFile;
        private GroupBox groupBox1;
        private RadioButton rbOneFile;
        private RadioButton rbYearValues;
        private RadioButton rbMonthValues;
        private RadioButton rbDayValues;
        private DateTimePicker dtTimeShift;
        private Label label2;
        private Button btnHelp;
    }
}
