namespace Beldaza.Core.Model.Diagram
{
    partial class CreateDiagramDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (CreateDiagramDialog));
            btnOk = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            pnlPresentationView = new System.Windows.Forms.Panel();
            ctrlGroundVsRasterScatterDiagram = new ScatterDiagram.GroundVsRaster.BeldazaGroundVsRasterScatterDiagramControl();
            ctrlDisdrometerScatterDiagram = new ScatterDiagram.Disdrometer.BeldazaDisdrometerScatterDiagramControl();
            ctrlTimeDiagram = new TimeDiagram.BeldazaTimeDiagramControl();
            rbScatterDisdrometerDiagram = new System.Windows.Forms.RadioButton();
            rbTimeDiagram = new System.Windows.Forms.RadioButton();
            rbScatterGroundVsRasterDiagram = new System.Windows.Forms.RadioButton();
            btnHelp = new System.Windows.Forms.Button();
            pnlPresentationView.SuspendLayout();
            SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlPresentationView
            // 
            resources.ApplyResources(pnlPresentationView, "pnlPresentationView");
            pnlPresentationView.Controls.Add(ctrlGroundVsRasterScatterDiagram);
            pnlPresentationView.Controls.Add(ctrlDisdrometerScatterDiagram);
            pnlPresentationView.Controls.Add(ctrlTimeDiagram);
            pnlPresentationView.Name = "pnlPresentationView";
            // 
            // ctrlGroundVsRasterScatterDiagram
            // 
            resources.ApplyResources(ctrlGroundVsRasterScatterDiagram, "ctrlGroundVsRasterScatterDiagram");
            ctrlGroundVsRasterScatterDiagram.CurrentItem = null;
            ctrlGroundVsRasterScatterDiagram.Diagrams = null;
            ctrlGroundVsRasterScatterDiagram.Name = "ctrlGroundVsRasterScatterDiagram";
            ctrlGroundVsRasterScatterDiagram.Structure = null;
            // 
            // ctrlDisdrometerScatterDiagram
            // 
            resources.ApplyResources(ctrlDisdrometerScatterDiagram, "ctrlDisdrometerScatterDiagram");
            ctrlDisdrometerScatterDiagram.CurrentItem = null;
            ctrlDisdrometerScatterDiagram.Diagrams = null;
            ctrlDisdrometerScatterDiagram.Name = "ctrlDisdrometerScatterDiagram";
            ctrlDisdrometerScatterDiagram.Structure = null;
            // 
            // ctrlTimeDiagram
            // 
            resources.ApplyResources(ctrlTimeDiagram, "ctrlTimeDiagram");
            ctrlTimeDiagram.CurrentItem = null;
            ctrlTimeDiagram.Diagrams = null;
            ctrlTimeDiagram.Name = "ctrlTimeDiagram";
            ctrlTimeDiagram.Structure = null;
            // 
            // rbScatterDisdrometerDiagram
            // 
            resources.ApplyResources(rbScatterDisdrometerDiagram, "rbScatterDisdrometerDiagram");
            rbScatterDisdrometerDiagram.Name = "rbScatterDisdrometerDiagram";
            rbScatterDisdrometerDiagram.TabStop = true;
            rbScatterDisdrometerDiagram.UseVisualStyleBackColor = true;
            rbScatterDisdrometerDiagram.CheckedChanged += OnDiagramTypeChanged;
            // 
            // rbTimeDiagram
            // 
            resources.ApplyResources(rbTimeDiagram, "rbTimeDiagram");
            rbTimeDiagram.Name = "rbTimeDiagram";
            rbTimeDiagram.TabStop = true;
            rbTimeDiagram.UseVisualStyleBackColor = true;
            rbTimeDiagram.CheckedChanged += OnDiagramTypeChanged;
            // 
            // rbScatterGroundVsRasterDiagram
            // 
            resources.ApplyResources(rbScatterGroundVsRasterDiagram, "rbScatterGroundVsRasterDiagram");
            rbScatterGroundVsRasterDiagram.Name = "rbScatterGroundVsRasterDiagram";
            rbScatterGroundVsRasterDiagram.TabStop = true;
            rbScatterGroundVsRasterDiagram.UseVisualStyleBackColor = true;
            rbScatterGroundVsRasterDiagram.CheckedChanged += OnDiagramTypeChanged;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // CreateDiagramDialog
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(btnHelp);
            Controls.Add(rbScatterGroundVsRasterDiagram);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(pnlPresentationView);
            Controls.Add(rbScatterDisdrometerDiagram);
            Controls.Add(rbTimeDiagram);
            Name = "CreateDiagramDialog";
            pnlPresentationView.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rbTimeDiagram;
        private System.Windows.Forms.RadioButton rbScatterDisdrometerDiagram;
        private System.Windows.Forms.Panel pnlPresentationView;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private TimeDiagram.BeldazaTimeDiagramControl ctrlTimeDiagram;
        private System.Windows.Forms.RadioButton rbScatterGroundVsRasterDiagram;
        private ScatterDiagram.GroundVsRaster.BeldazaGroundVsRasterScatterDiagramControl ctrlGroundVsRasterScatterDiagram;
        private ScatterDiagram.Disdrometer.BeldazaDisdrometerScatterDiagramControl ctrlDisdrometerScatterDiagram;
        private System.Windows.Forms.Button btnHelp;

    }
}
