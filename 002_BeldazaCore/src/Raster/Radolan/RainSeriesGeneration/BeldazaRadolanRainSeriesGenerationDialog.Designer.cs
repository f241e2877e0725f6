namespace Beldaza.Core.Raster.Radolan.RainSeriesGeneration
{
    partial class BeldazaRadolanRainSeriesGenerationDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaRadolanRainSeriesGenerationDialog));
            this.label2 = new System.Windows.Forms.Label();
            this.dtTimeShift = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPeriodStart = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.rbPoint = new System.Windows.Forms.RadioButton();
            this.rbCatchment = new System.Windows.Forms.RadioButton();
            this.cmbCatchement = new MelvoMex.Controls.TableContentCombobox(this.components);
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dtTimeShift
            // 
            resources.ApplyResources(this.dtTimeShift, "dtTimeShift");
            this.dtTimeShift.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeShift.Name = "dtTimeShift";
            this.dtTimeShift.ShowUpDown = true;
            this.dtTimeShift.Value = new System.DateTime(1970, 1, 1, 6, 30, 0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblPeriodStart
            // 
            resources.ApplyResources(this.lblPeriodStart, "lblPeriodStart");
            this.lblPeriodStart.Name = "lblPeriodStart";
            // 
            // dtEnd
            // 
            resources.ApplyResources(this.dtEnd, "dtEnd");
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Name = "dtEnd";
            // 
            // dtStart
            // 
            resources.ApplyResources(this.dtStart, "dtStart");
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Name = "dtStart";
            // 
            // rbPoint
            // 
            resources.ApplyResources(this.rbPoint, "rbPoint");
            this.rbPoint.Name = "rbPoint";
            this.rbPoint.UseVisualStyleBackColor = true;
            this.rbPoint.CheckedChanged += new System.EventHandler(this.rbCatchment_CheckedChanged);
            // 
            // rbCatchment
            // 
            resources.ApplyResources(this.rbCatchment, "rbCatchment");
            this.rbCatchment.Name = "rbCatchment";
            this.rbCatchment.TabStop = true;
            this.rbCatchment.UseVisualStyleBackColor = true;
            this.rbCatchment.CheckedChanged += new System.EventHandler(this.rbCatchment_CheckedChanged);
            this.rbCatchment.Checked = true;
            // 
            // cmbCatchement
            // 
            this.cmbCatchement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCatchement.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCatchement, "cmbCatchement");
            this.cmbCatchement.Name = "cmbCatchement";
            this.cmbCatchement.UniqueValues = false;
            this.cmbCatchement.SelectedIndexChanged += new System.EventHandler(this.cmbCatchement_SelectedIndexChanged);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BeldazaRadolanRainSeriesGenerationDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.cmbCatchement);
            this.Controls.Add(this.rbCatchment);
            this.Controls.Add(this.rbPoint);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtTimeShift);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPeriodStart);
            this.Controls.Add(this.dtEnd);
            this.Controls.Add(this.dtStart);
            this.Name = "BeldazaRadolanRainSeriesGenerationDialog";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtTimeShift;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPeriodStart;
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.RadioButton rbPoint;
        private System.Windows.Forms.RadioButton rbCatchment;
        private MelvoMex.Controls.TableContentCombobox cmbCatchement;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
