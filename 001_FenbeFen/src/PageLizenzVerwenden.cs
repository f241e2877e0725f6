/*
 * Applies a license file chosen by the user in one of two modes. With rbNetzlizenz checked, the
 * path is turned into its universal network name and recorded through
 * Program.State.WriteLicLocation. With rbNeueLizenz checked, the file is checked by
 * Program.Lizenz.CheckLizenzstatus, the user confirms demo licenses and any replacement of the
 * current license, and Program.State.LizenzdateiVerwenden installs it. Init relabels the Next
 * button and Previous restores it. The browse button, drag and drop and the radio buttons all feed
 * txtDatei and lblArt, whose text serves as prompt, dialog title and empty-input message. Both
 * successful paths clear the pending request and show the final page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace FenbeFen
{
    public class PageLizenzVerwenden : BasisSeite
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rbNetzlizenz;
        private System.Windows.Forms.RadioButton rbNeueLizenz;
        private System.Windows.Forms.Label lblArt;
        private System.Windows.Forms.TextBox txtDatei;
        private System.Windows.Forms.Button btnDatei;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        public PageLizenzVerwenden()
        {
            //
            // Der Designer-Unterstützung erforderlicher Aufruf.
            //
            InitializeComponent();
        }

        /// <summary>
        /// The network option is disabled when the configuration allows only single-workstation
        /// licenses; InitLabel then refreshes the prompt for whichever mode is checked.
        /// </summary>
        public override void Init()
        {
            base.Init();
            SetButtonNext(Properties.Resources.Verwenden, Properties.Resources.TooltipLizenzdateiVerwenden);

            if (Program.configreader.NurEinzelplatz)
            {
                rbNetzlizenz.Enabled = false;
            }
            else
            {
                rbNetzlizenz.Enabled = true;
            }
            InitLabel();
        }

        /// <summary>
        /// Shared by Init and both CheckedChanged handlers; the lblArt text is also used as the
        /// file dialog title and as the message for empty input.
        /// </summary>
        private void InitLabel()
        {
            if (rbNetzlizenz.Checked)
            {
                lblArt.Text = Properties.Resources.AuswahlNetzdatei;
            }
            else
            {
                lblArt.Text = Properties.Resources.AuswahlLizenzdatei;
            }
        }

        /// <summary>
        /// ResetButtonNext undoes the Next relabelling done in Init before the page is left.
        /// </summary>
        public override bool Previous()
        {
            ResetButtonNext();
            ShowPage(form.pageStart);
            return true;
        }

        /// <summary>
        /// Returns false to stay on the page; each false return follows a message or a prompt
        /// answered with No.
        /// </summary>
        public override bool Next()
        {
            if (txtDatei.Text.Length == 0)
            {
                MessageBox.Show(lblArt.Text, Properties.Resources.UeberschriftMeldungen);
                return false;
            }

            FileInfo neueLizenz = new FileInfo(txtDatei.Text);
            // A zero-length file is rejected in the same way as a missing one.
            if (!neueLizenz.Exists || neueLizenz.Length == 0)
            {
                MessageBox.Show(String.Format(Properties.Resources.DateiExistiertNicht, txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                return false;
            }

            if (rbNetzlizenz.Checked)
            {
                string netzDatei = string.Empty;
                try
                {
                    // Converts a path on a mapped drive to its universal name; netzDatei stays
                    // empty if the call throws.
                    netzDatei = CheckStatus.GetUniversalName(txtDatei.Text, false);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // A Win32Exception is tolerated only when its native code is 0x4B0 and the
                    // path already starts with two backslashes. Any other code, or a path without
                    // that prefix, aborts with the KeinNetzwerk message; other exception types are
                    // not caught here.
                    if (ex.NativeErrorCode != 0x4B0 || !txtDatei.Text.StartsWith(@"\\"))
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                        return false;
                    }
                }
                // Falls back to the path as typed, which happens when the tolerated exception
                // occurred.
                if (netzDatei.Length == 0)
                {
                    netzDatei = txtDatei.Text;
                }
                // In this mode only the location is recorded; the file's content is not checked
                // with CheckLizenzstatus.
                Program.State.WriteLicLocation(netzDatei, false);
            }
            else
            {
                form.Cursor = Cursors.WaitCursor;
                LizenzStatus lsneu = Program.Lizenz.CheckLizenzstatus(txtDatei.Text);
                form.Cursor = Cursors.Default;
                // An invalid file stops here; a demo file can still be used after the user agrees.
                if (!lsneu.Ok)
                {
                    MessageBox.Show(String.Format(Properties.Resources.LizenzdateiUngueltig, txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                if (lsneu.Demo)
                {
                    if (MessageBox.Show(String.Format(Properties.Resources.LizenzIstDemo, txtDatei.Text), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
                // An existing single license always triggers LizenzUeberschreiben. An existing
                // network license triggers it only when the new file is not a network license;
                // otherwise the next check asks with Netzlizenzueberschreiben. Example: status
                // NetzLizenzvorhanden with a network file shows only the second prompt.
                if ((Program.State.Status == CheckStatus.EStatus.NetzLizenzvorhanden && !lsneu.Netzwerk) || Program.State.Status == CheckStatus.EStatus.EinzelLizenzVorhanden)
                {
                    if (MessageBox.Show(String.Format(Properties.Resources.LizenzUeberschreiben, Program.State.Lizenzdatei), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                }
                if (Program.State.Status == CheckStatus.EStatus.NetzLizenzvorhanden && lsneu.Netzwerk)
                {
                    if (MessageBox.Show(String.Format(Properties.Resources.Netzlizenzueberschreiben, Program.State.Lizenzdatei), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                }
                // For a network license the text is rewritten to its universal name, so that form
                // is passed to LizenzdateiVerwenden; if the conversion throws, the typed path is
                // kept without a message.
                if (lsneu.Netzwerk)
                {
                    try
                    {
                        txtDatei.Text = CheckStatus.GetUniversalName(neueLizenz.FullName, false);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Compares the local full path, not the converted text, with the current license
                // file; choosing the file already in use is refused.
                if (neueLizenz.FullName == Program.State.Lizenzdatei)
                {
                    MessageBox.Show(String.Format(Properties.Resources.LIzenzdateiBereitsBenutzt, neueLizenz.FullName), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                // A network license can be used only when a license location record already
                // exists.
                if (lsneu.Netzwerk && !Program.State.ExistLicLocation())
                {
                    MessageBox.Show(Properties.Resources.NoLicLocation, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                form.Cursor = Cursors.WaitCursor;
                // An empty string means success; any other text is the error shown to the user.
                String error = Program.State.LizenzdateiVerwenden(txtDatei.Text);
                form.Cursor = Cursors.Default;
                if (error.Length > 0)
                {
                    MessageBox.Show(error, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            // Both branches end here: the pending request is cleared before the final page is
            // shown.
            form.Cursor = Cursors.WaitCursor;
            Program.State.ClearAnforderung();
            form.Cursor = Cursors.Default;
            ShowEnde(Properties.Resources.FertigVerwenden);
            return true;
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged when the selection switches, so InitLabel runs
        /// twice; it only reads the current state, so repeating it is harmless.
        /// </summary>
        private void rbNeueLizenz_CheckedChanged(object sender, System.EventArgs e)
        {
            InitLabel();
        }

        private void rbNetzlizenz_CheckedChanged(object sender, System.EventArgs e)
        {
            InitLabel();
        }

        /// <summary>
        /// In network mode the chosen file is converted to its universal name; if that throws, the
        /// message appears and txtDatei keeps its previous value.
        /// </summary>
        private void btnDatei_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Title = lblArt.Text;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (rbNetzlizenz.Checked)
                {
                    //Netzlizenz soll gesetzt werden 
                    try
                    {
                        //Dateipfad auf Netzwerk umschreiben
                        txtDatei.Text = CheckStatus.GetUniversalName(openFileDialog1.FileName, false);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, openFileDialog1.FileName), Properties.Resources.UeberschriftMeldungen);
                    }
                }
                else
                {
                    //Die Datei soll als neue Lizenzdatei gesetzt werden
                    txtDatei.Text = openFileDialog1.FileName;
                }

            }
        }

        /// <summary>
        /// Accepts any file drop whose source permits Move, whichever mode is selected.
        /// </summary>
        private void txtDatei_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
                (e.AllowedEffect & DragDropEffects.Move) != 0)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Only the first dropped entry is used; it is treated like a file chosen in the dialog,
        /// including the universal-name conversion in network mode.
        /// </summary>
        private void txtDatei_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (rbNetzlizenz.Checked)
                {
                    //Netzlizenz soll gesetzt werden 
                    try
                    {
                        //Dateipfad auf Netzwerk umschreiben
                        txtDatei.Text = CheckStatus.GetUniversalName(files[0], false);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, files[0]), Properties.Resources.UeberschriftMeldungen);
                    }
                }
                else
                {
                    //Die Datei soll als neue Lizenzdatei gesetzt werden
                    txtDatei.Text = files[0];
                }

            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns toolTip1.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLizenzVerwenden));
            this.rbNetzlizenz = new System.Windows.Forms.RadioButton();
            this.rbNeueLizenz = new System.Windows.Forms.RadioButton();
            this.lblArt = new System.Windows.Forms.Label();
            this.txtDatei = new System.Windows.Forms.TextBox();
            this.btnDatei = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // rbNetzlizenz
            // 
            resources.ApplyResources(this.rbNetzlizenz, "rbNetzlizenz");
            this.rbNetzlizenz.Name = "rbNetzlizenz";
            this.rbNetzlizenz.UseVisualStyleBackColor = true;
            this.rbNetzlizenz.CheckedChanged += new System.EventHandler(this.rbNetzlizenz_CheckedChanged);
            // 
            // rbNeueLizenz
            // 
            resources.ApplyResources(this.rbNeueLizenz, "rbNeueLizenz");
            this.rbNeueLizenz.Checked = true;
            this.rbNeueLizenz.Name = "rbNeueLizenz";
            this.rbNeueLizenz.TabStop = true;
            this.rbNeueLizenz.UseVisualStyleBackColor = true;
            this.rbNeueLizenz.CheckedChanged += new System.EventHandler(this.rbNeueLizenz_CheckedChanged);
            // 
            // lblArt
            // 
            resources.ApplyResources(this.lblArt, "lblArt");
            this.lblArt.Name = "lblArt";
            // 
            // txtDatei
            // 
            this.txtDatei.AllowDrop = true;
            resources.ApplyResources(this.txtDatei, "txtDatei");
            this.txtDatei.Name = "txtDatei";
            this.txtDatei.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDatei_DragDrop);
            this.txtDatei.DragOver += new System.Windows.Forms.DragEventHandler(this.txtDatei_DragOver);
            // 
            // btnDatei
            // 
            resources.ApplyResources(this.btnDatei, "btnDatei");
            this.btnDatei.Name = "btnDatei";
            this.btnDatei.UseVisualStyleBackColor = true;
            this.btnDatei.Click += new System.EventHandler(this.btnDatei_Click);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // PageLizenzVerwenden
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDatei);
            this.Controls.Add(this.txtDatei);
            this.Controls.Add(this.lblArt);
            this.Controls.Add(this.rbNeueLizenz);
            this.Controls.Add(this.rbNetzlizenz);
            this.HelpId = 1020;
            this.Name = "PageLizenzVerwenden";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
