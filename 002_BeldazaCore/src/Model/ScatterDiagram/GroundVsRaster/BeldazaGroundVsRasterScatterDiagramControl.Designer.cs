namespace Beldaza.Core.Model.ScatterDiagram.GroundVsRaster
{
    partial class BeldazaGroundVsRasterScatterDiagramControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaGroundVsRasterScatterDiagramControl));
            this.txtDiagramTitle = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtDiagramId = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.cmbGroundSensor = new MelvoMex.Controls.TableContentCombobox(this.components);
            this.cmbRasterSensor = new MelvoMex.Controls.TableContentCombobox(this.components);
            this.cmbCatchement = new MelvoMex.Controls.TableContentCombobox(this.components);
            this.lblGroundSensor = new System.Windows.Forms.Label();
            this.rbCatchement = new System.Windows.Forms.RadioButton();
            this.rbRasterSensor = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // txtDiagramTitle
            // 
            resources.ApplyResources(this.txtDiagramTitle, "txtDiagramTitle");
            this.txtDiagramTitle.Name = "txtDiagramTitle";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // txtDiagramId
            // 
            resources.ApplyResources(this.txtDiagramId, "txtDiagramId");
            this.txtDiagramId.Name = "txtDiagramId";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // cmbGroundSensor
            // 
            resources.ApplyResources(this.cmbGroundSensor, "cmbGroundSensor");
            this.cmbGroundSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroundSensor.FormattingEnabled = true;
            this.cmbGroundSensor.Name = "cmbGroundSensor";
            this.cmbGroundSensor.UniqueValues = false;
            // 
            // cmbRasterSensor
            // 
            resources.ApplyResources(this.cmbRasterSensor, "cmbRasterSensor");
            this.cmbRasterSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRasterSensor.FormattingEnabled = true;
            this.cmbRasterSensor.Name = "cmbRasterSensor";
            this.cmbRasterSensor.UniqueValues = false;
            // 
            // cmbCatchement
            // 
            resources.ApplyResources(this.cmbCatchement, "cmbCatchement");
            this.cmbCatchement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCatchement.FormattingEnabled = true;
            this.cmbCatchement.Name = "cmbCatchement";
            this.cmbCatchement.UniqueValues = false;
            // 
            // lblGroundSensor
            // 
            resources.ApplyResources(this.lblGroundSensor, "lblGroundSensor");
            this.lblGroundSensor.Name = "lblGroundSensor";
            // 
            // rbCatchement
            // 
            resources.ApplyResources(this.rbCatchement, "rbCatchement");
            this.rbCatchement.Name = "rbCatchement";
            this.rbCatchement.TabStop = true;
            this.rbCatchement.UseVisualStyleBackColor = true;
            this.rbCatchement.CheckedChanged += new System.EventHandler(this.OnRasterSourceCheckChanged);
            // 
            // rbRasterSensor
            // 
            resources.ApplyResources(this.rbRasterSensor, "rbRasterSensor");
            this.rbRasterSensor.Name = "rbRasterSensor";
            this.rbRasterSensor.TabStop = true;
            this.rbRasterSensor.UseVisualStyleBackColor = true;
            this.rbRasterSensor.CheckedChanged += new System.EventHandler(this.OnRasterSourceCheckChanged);
            // 
            // BeldazaGroundVsRasterScatterDiagramControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbRasterSensor);
            this.Controls.Add(this.rbCatchement);
            this.Controls.Add(this.lblGroundSensor);
            this.Controls.Add(this.cmbRasterSensor);
            this.Controls.Add(this.cmbCatchement);
            this.Controls.Add(this.cmbGroundSensor);
            this.Controls.Add(this.txtDiagramTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtDiagramId);
            this.Controls.Add(this.lblName);
            this.Name = "BeldazaGroundVsRasterScatterDiagramControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtDiagramTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtDiagramId;
        private System.Windows.Forms.Label lblName;
        private MelvoMex.Controls.TableContentCombobox cmbGroundSensor;
        private MelvoMex.Controls.TableContentCombobox cmbRasterSensor;
        private MelvoMex.Controls.TableContentCombobox cmbCatchement;
        private System.Windows.Forms.Label lblGroundSensor;
        private System.Windows.Forms.RadioButton rbCatchement;
        private System.Windows.Forms.RadioButton rbRasterSensor;
    }
}
