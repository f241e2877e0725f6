namespace Beldaza.Core.Model.ScatterDiagram.Disdrometer
{
    partial class BeldazaDisdrometerScatterDiagramControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (BeldazaDisdrometerScatterDiagramControl));
            lblReflectivitySensor = new System.Windows.Forms.Label();
            lblIntensitySensor = new System.Windows.Forms.Label();
            cmbIntensitySensor = new MelvoMex.Controls.TableContentCombobox(components);
            cmbReflectivitySensor = new MelvoMex.Controls.TableContentCombobox(components);
            txtDiagramTitle = new System.Windows.Forms.TextBox();
            lblTitle = new System.Windows.Forms.Label();
            txtDiagramId = new System.Windows.Forms.TextBox();
            lblName = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // lblReflectivitySensor
            // 
            resources.ApplyResources(lblReflectivitySensor, "lblReflectivitySensor");
            lblReflectivitySensor.Name = "lblReflectivitySensor";
            // 
            // lblIntensitySensor
            // 
            resources.ApplyResources(lblIntensitySensor, "lblIntensitySensor");
            lblIntensitySensor.Name = "lblIntensitySensor";
            // 
            // cmbIntensitySensor
            // 
            resources.ApplyResources(cmbIntensitySensor, "cmbIntensitySensor");
            cmbIntensitySensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbIntensitySensor.FormattingEnabled = true;
            cmbIntensitySensor.Name = "cmbIntensitySensor";
            cmbIntensitySensor.UniqueValues = false;
            // 
            // cmbReflectivitySensor
            // 
            resources.ApplyResources(cmbReflectivitySensor, "cmbReflectivitySensor");
            cmbReflectivitySensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbReflectivitySensor.FormattingEnabled = true;
            cmbReflectivitySensor.Name = "cmbReflectivitySensor";
            cmbReflectivitySensor.UniqueValues = false;
            // 
            // txtDiagramTitle
            // 
            resources.ApplyResources(txtDiagramTitle, "txtDiagramTitle");
            txtDiagramTitle.Name = "txtDiagramTitle";
            // 
            // lblTitle
            // 
            resources.ApplyResources(lblTitle, "lblTitle");
            lblTitle.Name = "lblTitle";
            // 
            // txtDiagramId
            // 
            resources.ApplyResources(txtDiagramId, "txtDiagramId");
            txtDiagramId.Name = "txtDiagramId";
            // 
            // lblName
            // 
            resources.ApplyResources(lblName, "lblName");
            lblName.Name = "lblName";
            // 
            // BeldazaDisdrometerScatterDiagramControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(txtDiagramTitle);
            Controls.Add(lblTitle);
            Controls.Add(txtDiagramId);
            Controls.Add(lblName);
            Controls.Add(cmbIntensitySensor);
            Controls.Add(cmbReflectivitySensor);
            Controls.Add(lblIntensitySensor);
            Controls.Add(lblReflectivitySensor);
            Name = "BeldazaDisdrometerScatterDiagramControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblReflectivitySensor;
        private System.Windows.Forms.Label lblIntensitySensor;
        private MelvoMex.Controls.TableContentCombobox cmbReflectivitySensor;
        private MelvoMex.Controls.TableContentCombobox cmbIntensitySensor;
        private System.Windows.Forms.TextBox txtDiagramTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtDiagramId;
        private System.Windows.Forms.Label lblName;
    }
}
