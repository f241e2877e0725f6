namespace Beldaza.Core.Export
{
    partial class BeldazaRainSeriesExportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaRainSeriesExportForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbDataSource = new System.Windows.Forms.ComboBox();
            this.grbFormat = new System.Windows.Forms.GroupBox();
            this.rbUVFCummulative = new System.Windows.Forms.RadioButton();
            this.rbUvf = new System.Windows.Forms.RadioButton();
            this.rbMd = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.lbBegin = new System.Windows.Forms.Label();
            this.lbEnd = new System.Windows.Forms.Label();
            this.folderPathControl = new MelvoMex.Controls.FolderPathControl();
            this.txtFilePathWithoutExtenstion = new System.Windows.Forms.TextBox();
            this.lblFileNameWithoutExtension = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grbFormat.SuspendLayout();
            this.SuspendLayout();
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
            // cmbDataSource
            // 
            resources.ApplyResources(this.cmbDataSource, "cmbDataSource");
            this.cmbDataSource.FormattingEnabled = true;
            this.cmbDataSource.Name = "cmbDataSource";
            this.cmbDataSource.SelectedIndexChanged += new System.EventHandler(this.cmbDataSource_SelectedIndexChanged);
            // 
            // grbFormat
            // 
            resources.ApplyResources(this.grbFormat, "grbFormat");
            this.grbFormat.Controls.Add(this.rbUVFCummulative);
            this.grbFormat.Controls.Add(this.rbUvf);
            this.grbFormat.Controls.Add(this.rbMd);
            this.grbFormat.Name = "grbFormat";
            this.grbFormat.TabStop = false;
            // 
            // rbUVFCummulative
            // 
            resources.ApplyResources(this.rbUVFCummulative, "rbUVFCummulative");
            this.rbUVFCummulative.Name = "rbUVFCummulative";
            this.rbUVFCummulative.UseVisualStyleBackColor = true;
            // 
            // rbUvf
            // 
            resources.ApplyResources(this.rbUvf, "rbUvf");
            this.rbUvf.Name = "rbUvf";
            this.rbUvf.UseVisualStyleBackColor = true;
            // 
            // rbMd
            // 
            resources.ApplyResources(this.rbMd, "rbMd");
            this.rbMd.Checked = true;
            this.rbMd.Name = "rbMd";
            this.rbMd.TabStop = true;
            this.rbMd.UseVisualStyleBackColor = true;
            this.rbMd.CheckedChanged += new System.EventHandler(this.rbMd_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // dtpBegin
            // 
            resources.ApplyResources(this.dtpBegin, "dtpBegin");
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Name = "dtpBegin";
            // 
            // dtpEnd
            // 
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Name = "dtpEnd";
            // 
            // lbBegin
            // 
            resources.ApplyResources(this.lbBegin, "lbBegin");
            this.lbBegin.Name = "lbBegin";
            // 
            // lbEnd
            // 
            resources.ApplyResources(this.lbEnd, "lbEnd");
            this.lbEnd.Name = "lbEnd";
            // 
            // folderPathControl
            // 
            resources.ApplyResources(this.folderPathControl, "folderPathControl");
            this.folderPathControl.Description = null;
            this.folderPathControl.Name = "folderPathControl";
            this.folderPathControl.ShowNewFolderButton = false;
            this.folderPathControl.UseLabelAsPathStorage = false;
            // 
            // txtFilePathWithoutExtenstion
            // 
            resources.ApplyResources(this.txtFilePathWithoutExtenstion, "txtFilePathWithoutExtenstion");
            this.txtFilePathWithoutExtenstion.Name = "txtFilePathWithoutExtenstion";
            // 
            // lblFileNameWithoutExtension
            // 
            resources.ApplyResources(this.lblFileNameWithoutExtension, "lblFileNameWithoutExtension");
            this.lblFileNameWithoutExtension.Name = "lblFileNameWithoutExtension";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BeldazaRainSeriesExportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblFileNameWithoutExtension);
            this.Controls.Add(this.txtFilePathWithoutExtenstion);
            this.Controls.Add(this.folderPathControl);
            this.Controls.Add(this.lbEnd);
            this.Controls.Add(this.lbBegin);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpBegin);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grbFormat);
            this.Controls.Add(this.cmbDataSource);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "BeldazaRainSeriesExportForm";
            this.grbFormat.ResumeLayout(false);
            this.grbFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbDataSource;
        private System.Windows.Forms.GroupBox grbFormat;
        private System.Windows.Forms.RadioButton rbUvf;
        private System.Windows.Forms.RadioButton rbMd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label lbBegin;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.RadioButton rbUVFCummulative;
        private MelvoMex.Controls.FolderPathControl folderPathControl;
        private System.Windows.Forms.TextBox txtFilePathWithoutExtenstion;
        private System.Windows.Forms.Label lblFileNameWithoutExtension;
        private System.Windows.Forms.Button btnHelp;
    }
}
