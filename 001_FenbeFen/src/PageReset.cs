/*
 * Resets the licensing state after the user confirms. Init inspects Program.State.Status and the
 * license file to choose the explanatory text. It also decides whether Next deletes the license
 * location record or resets the license file itself, and deleteLicLocation carries that decision
 * from Init to Next. After a successful action the pending request is cleared, and the final page
 * reports the action using the Next caption set in Init.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace FenbeFen
{
    public class PageReset : BasisSeite
    {
        /// <summary>
        /// True only when Init chose deleting the location record; it is set to false at the start
        /// of every Init.
        /// </summary>
        private bool deleteLicLocation;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtMeldung;

        public PageReset()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();
            string licFile;
            deleteLicLocation = false;
            // The Next caption set here is later embedded in the completion message; Previous
            // restores the original caption.
            SetButtonNext(Properties.Resources.Zuruecksetzen, Properties.Resources.TooltipReset);
            licFile = Program.State.Lizenzdatei;
            txtMeldung.Text = "";

            CheckStatus.EStatus status = Program.State.Status;
            switch (status)
            {
                // Location record missing: if the license file is also absent, the location is
                // deleted; if the file exists, it is reported as invalid and reset.
                case  CheckStatus.EStatus.LicLocationNichtVorhanden:
                    if (!File.Exists(licFile))
                    {
                        txtMeldung.Text = String.Format(Properties.Resources.LizenzdateiNichtGefunden, licFile);
                        txtMeldung.Text += Properties.Resources.LicLocationReset;
                        deleteLicLocation = true;
                    }
                    else
                    {
                        txtMeldung.Text = String.Format(Properties.Resources.LizenzdateiUngueltig, licFile);
                    }
                    break;
                // A faulty location record always leads to deleting it; the message names the
                // liclocation file under Lizenzpfad.
                case CheckStatus.EStatus.LicLocationFehlerhaft:
                    txtMeldung.Text = String.Format(Properties.Resources.LicLocationFehler, Program.State.Lizenzpfad + "liclocation");
                    txtMeldung.Text += Properties.Resources.LicLocationReset;
                    deleteLicLocation = true;
                    break;
                // A manipulated system date and every other status lead to a license file reset;
                // only the text differs.
                case CheckStatus.EStatus.SystemdatumManipuliert:
                    txtMeldung.Text = String.Format(Properties.Resources.SystemdatumManipuliert);
                    break;
                default:
                    txtMeldung.Text = String.Format(Properties.Resources.MeldungLizenzdatei, licFile);
                    break;
            }
        }

        public override bool Previous()
        {
            ResetButtonNext();
            ShowPage(form.pageStart);
            return true;
        }

        public override bool Next()
        {
            // Declining the confirmation leaves the page unchanged.
            if (MessageBox.Show(Properties.Resources.NachfrageReset, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==DialogResult.No)
            {
                return false;
            }
            // Both actions return an empty string on success; any other text is shown and the page
            // stays open.
            if (deleteLicLocation)
            {
                string error = Program.State.DeleteLicLocation(); 
                if (error.Length > 0)
                {
                    MessageBox.Show(error, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            else
            {
                string error = Program.State.ResetLizenzdatei();
                if (error.Length > 0)
                {
                    MessageBox.Show(error, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            Program.State.ClearAnforderung();
            // form.btnNext.Text still holds the caption set in Init, which supplies the action
            // name for the message.
            ShowEnde(String.Format(Properties.Resources.AktionErledigt, form.btnNext.Text));
            return false;
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageReset));
            this.txtMeldung = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtMeldung
            // 
            resources.ApplyResources(this.txtMeldung, "txtMeldung");
            this.txtMeldung.Name = "txtMeldung";
            this.txtMeldung.ReadOnly = true;
            // 
            // PageReset
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMeldung);
            this.HelpId = 1035;
            this.Name = "PageReset";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
