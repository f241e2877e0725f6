namespace FenbeFen
{
    partial class FrmMain
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHeader = new System.Windows.Forms.Label();
            this.panelInhalt = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblSchritt = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(12, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(496, 28);
            this.lblHeader.TabIndex = 0;
            // 
            // panelInhalt
            // 
            this.panelInhalt.Location = new System.Drawing.Point(12, 42);
            this.panelInhalt.Name = "panelInhalt";
            this.panelInhalt.Size = new System.Drawing.Size(496, 270);
            this.panelInhalt.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 318);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(496, 18);
            this.lblStatus.TabIndex = 2;
            // 
            // lblSchritt
            // 
            this.lblSchritt.Location = new System.Drawing.Point(12, 340);
            this.lblSchritt.Name = "lblSchritt";
            this.lblSchritt.Size = new System.Drawing.Size(200, 18);
            this.lblSchritt.TabIndex = 3;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 365);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 25);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Hilfe";
            this.toolTip1.SetToolTip(this.btnHelp, "Hilfe zu dieser Seite");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(98, 365);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 25);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "Entfernen";
            this.toolTip1.SetToolTip(this.btnRemove, "Den gewählten Benutzer aus dem Modul entfernen");
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Visible = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(256, 365);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(80, 25);
            this.btnPrevious.TabIndex = 5;
            this.btnPrevious.Text = "< Zurück";
            this.toolTip1.SetToolTip(this.btnPrevious, "Zur vorigen Seite");
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(342, 365);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 25);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Weiter >";
            this.toolTip1.SetToolTip(this.btnNext, "Zur nächsten Seite");
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.Location = new System.Drawing.Point(428, 365);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(80, 25);
            this.btnAbort.TabIndex = 6;
            this.btnAbort.Text = "Abbrechen";
            this.toolTip1.SetToolTip(this.btnAbort, "Den Lizenzassistenten abbrechen");
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 402);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblSchritt);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.panelInhalt);
            this.Controls.Add(this.lblHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lizenzassistent";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmMain_HelpRequested);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Label lblHeader;
        internal System.Windows.Forms.Panel panelInhalt;
        internal System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblSchritt;
        private System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnRemove;
        internal System.Windows.Forms.Button btnPrevious;
        internal System.Windows.Forms.Button btnNext;
        internal System.Windows.Forms.Button btnAbort;
        internal System.Windows.Forms.ToolTip toolTip1;
    }
}
