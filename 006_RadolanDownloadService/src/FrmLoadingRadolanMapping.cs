/*
 * Shows a fixed dialog with a progress bar and a percent label while the Radolan mapping loads.
 * REFRESH_PROGRESS copies the mapping percent from a Progress object onto both controls through a
 * ControlUpdater, then repaints.
 */
namespace RadolanDownloadService
{
    using System;
    using System.Windows.Forms;

    public class FrmLoadingRadolanMapping : Form
    {
        #region Private fields

        private readonly ControlUpdater m_cUpdater;
        private System.ComponentModel.IContainer components = null;
        private ProgressBar pgbLoadMapping;
        private Label label1;
        private Label lblLoadMappingPercent;

        #endregion

        #region Construction

        public FrmLoadingRadolanMapping()
        {
            this.InitializeComponent();

            // Created after InitializeComponent, so REFRESH_PROGRESS finds both the updater and
            // the controls it targets.
            m_cUpdater = new ControlUpdater();
        }

        #endregion

        #region Public Methods

        public void REFRESH_PROGRESS(Progress progress)
        {
            // Convert.ToInt32 rounds ties to even: 42.5 gives 42 and 43.5 gives 44.
            m_cUpdater.Update_VALUE(this, pgbLoadMapping, Convert.ToInt32(progress.ReadingRadolanToEsriMappingPercent));
            // The current culture decides the decimal separator, so 7.5 shows as "7,50%" under
            // German settings.
            m_cUpdater.Update_TEXT(this, ref lblLoadMappingPercent, String.Format("{0:F2}", progress.ReadingRadolanToEsriMappingPercent) + "%");

            // Repaints at once instead of waiting for the message loop.
            Refresh();
        }

        #endregion

        #region Form Events

        /// <summary>Benutzte Ressourcen bereinigen.</summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generierter Code

        /// <summary>
        ///     Erforderliche Methode für die Designerunterstützung.
        ///     Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.pgbLoadMapping = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLoadMappingPercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pgbLoadMapping
            // 
            this.pgbLoadMapping.Location = new System.Drawing.Point(12, 40);
            this.pgbLoadMapping.Name = "pgbLoadMapping";
            this.pgbLoadMapping.Size = new System.Drawing.Size(231, 23);
            this.pgbLoadMapping.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Radolan Mapping wird geladen";
            // 
            // lblLoadMappingPercent
            // 
            this.lblLoadMappingPercent.AutoSize = true;
            this.lblLoadMappingPercent.Location = new System.Drawing.Point(195, 21);
            this.lblLoadMappingPercent.Name = "lblLoadMappingPercent";
            this.lblLoadMappingPercent.Size = new System.Drawing.Size(36, 13);
            this.lblLoadMappingPercent.TabIndex = 2;
            this.lblLoadMappingPercent.Text = "0,00%";
            // 
            // FrmLoadingRadolanMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 81);
            this.Controls.Add(this.lblLoadMappingPercent);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pgbLoadMapping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmLoadingRadolanMapping";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bitte warten...";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
