namespace Beldaza.Core.Model.PointSensors
{
    partial class ImportPointSensorsDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPointSensorsDialog));
            this.filePathControl = new MelvoMex.Controls.FilePathControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.chkGroundSensors = new System.Windows.Forms.CheckBox();
            this.chkRemoteSensors = new System.Windows.Forms.CheckBox();
            this.cmbGroundMeasurementVariable = new System.Windows.Forms.ComboBox();
            this.cmbGroundMeasurementDevice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbGroundSensorInformations = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.gbGroundSensorInformations.SuspendLayout();
            this.SuspendLayout();
            // 
            // filePathControl
            // 
            resources.ApplyResources(this.filePathControl, "filePathControl");
            this.filePathControl.AllowNotExistingFiles = false;
            this.filePathControl.DefaultExtension = ".csv";
            this.filePathControl.FilePath = "";
            this.filePathControl.FileTypeName = "CSV Format";
            this.filePathControl.Name = "filePathControl";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkGroundSensors
            // 
            resources.ApplyResources(this.chkGroundSensors, "chkGroundSensors");
            this.chkGroundSensors.Checked = true;
            this.chkGroundSensors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGroundSensors.Name = "chkGroundSensors";
            this.chkGroundSensors.UseVisualStyleBackColor = true;
            this.chkGroundSensors.CheckedChanged += new System.EventHandler(this.chkGroundSensors_CheckedChanged);
            // 
            // chkRemoteSensors
            // 
            resources.ApplyResources(this.chkRemoteSensors, "chkRemoteSensors");
            this.chkRemoteSensors.Checked = true;
            this.chkRemoteSensors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRemoteSensors.Name = "chkRemoteSensors";
            this.chkRemoteSensors.UseVisualStyleBackColor = true;
            // 
            // cmbGroundMeasurementVariable
            // 
            resources.ApplyResources(this.cmbGroundMeasurementVariable, "cmbGroundMeasurementVariable");
            this.cmbGroundMeasurementVariable.FormattingEnabled = true;
            this.cmbGroundMeasurementVariable.Name = "cmbGroundMeasurementVariable";
            // 
            // cmbGroundMeasurementDevice
            // 
            resources.ApplyResources(this.cmbGroundMeasurementDevice, "cmbGroundMeasurementDevice");
            this.cmbGroundMeasurementDevice.FormattingEnabled = true;
            this.cmbGroundMeasurementDevice.Name = "cmbGroundMeasurementDevice";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // gbGroundSensorInformations
            // 
            resources.ApplyResources(this.gbGroundSensorInformations, "gbGroundSensorInformations");
            this.gbGroundSensorInformations.Controls.Add(this.cmbGroundMeasurementVariable);
            this.gbGroundSensorInformations.Controls.Add(this.cmbGroundMeasurementDevice);
            this.gbGroundSensorInformations.Controls.Add(this.label2);
            this.gbGroundSensorInformations.Controls.Add(this.label1);
            this.gbGroundSensorInformations.Name = "gbGroundSensorInformations";
            this.gbGroundSensorInformations.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ImportPointSensorsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gbGroundSensorInformations);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkRemoteSensors);
            this.Controls.Add(this.chkGroundSensors);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.filePathControl);
            this.Name = "ImportPointSensorsDialog";
            this.gbGroundSensorInformations.ResumeLayout(false);
            this.gbGroundSensorInformations.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MelvoMex.Controls.FilePathControl filePathControl;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkGroundSensors;
        private System.Windows.Forms.CheckBox chkRemoteSensors;
        private System.Windows.Forms.ComboBox cmbGroundMeasurementVariable;
        private System.Windows.Forms.ComboBox cmbGroundMeasurementDevice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbGroundSensorInformations;
        private System.Windows.Forms.Button btnHelp;
    }
}
