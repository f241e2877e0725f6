/*
 * Collects the settings needed for an installation code and then obtains it. Init reads the
 * network choice from pageLizenzAnfordern and enables either the directory controls or the two
 * code radio buttons. In network mode it also loads the stored directory and runs the TextChanged
 * logic. That logic converts the path to its universal form, enables the radio buttons once the
 * directory exists, and shows lblVorhanden when a non-demo license file is already there. Next
 * validates the input, maps the choice to a numeric CodeArt, writes the license location in
 * network mode, asks before replacing an existing license and fetches Code from Program.Lizenz
 * before moving on to pageKontaktangaben.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace FenbeFen
{
    public class PageCodeFestlegen : BasisSeite
    {
        /// <summary>
        /// Copy of the network choice from pageLizenzAnfordern, refreshed on each Init; Next and
        /// the UI state rely on it rather than reading the other page again.
        /// </summary>
        private bool netzwerklizenz;
        /// <summary>
        /// Code type passed to GetInstallationCode, set only in Next; it is internal, so other
        /// classes in the assembly can read it together with Code.
        /// </summary>
        internal int CodeArt;
        /// <summary>
        /// Installation code from the last Next that reached GetInstallationCode; it is empty when
        /// that call produced no code.
        /// </summary>
        internal string Code;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblNetzwerklizenz;
        internal System.Windows.Forms.TextBox txtNetzwerklizenz;
        private System.Windows.Forms.Button btnNetzwerklizenz;
        internal System.Windows.Forms.RadioButton rbStandardCode;
        internal System.Windows.Forms.RadioButton rbAlternativCode;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblVorhanden;

        public PageCodeFestlegen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning false keeps the wizard on this page; each false return follows a message or a
        /// prompt answered with No.
        /// </summary>
        public override bool Next()
        {
            // The directory checks run only in network mode; for a single-workstation license the
            // text box is disabled and its content is not validated.
            if (netzwerklizenz)
            {
                if (txtNetzwerklizenz.Text.Length==0)
                {
                    MessageBox.Show(Properties.Resources.NetzwerkpfadEingeben, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                DirectoryInfo diNetz = new DirectoryInfo(txtNetzwerklizenz.Text);
                if (!diNetz.Exists)
                {
                    MessageBox.Show(String.Format(Properties.Resources.VerzeichnisExistiertNicht,txtNetzwerklizenz.Text), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            // The four combinations map to CodeArt as follows: standard with network gives 5,
            // standard alone gives 2, alternative with network gives 6, alternative alone gives 1.
            if (rbStandardCode.Checked)
            {
                if (netzwerklizenz)
                {
                    CodeArt = 5;
                }
                else
                {
                    CodeArt = 2;
                }
            }
            else
            {
                if (netzwerklizenz)
                {
                    CodeArt = 6;
                }
                else
                {
                    CodeArt = 1;
                }
            }
            //Neuen Lizenzspeicherort berechnen und speichern
            string newLizenzdatei = Path.Combine(txtNetzwerklizenz.Text, Program.configreader.NameLizenzdatei);
            // The location is written before the replace prompt below, so it has already been
            // updated if the user then declines.
            if (netzwerklizenz)
            {
                try
                {
                    Program.State.WriteLicLocation(newLizenzdatei, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format(Properties.Resources.FehlerLicLocation,ex.Message), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
			
            // The visibility of lblVorhanden is maintained by txtNetzwerklizenz_TextChanged; when
            // the label is visible, the user must confirm replacing the license at the combined
            // path.
            if (lblVorhanden.Visible && MessageBox.Show(String.Format(Properties.Resources.Lizenzwechsel, newLizenzdatei), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }
            // Prepare is called before GetInstallationCode. An empty code counts as failure, and
            // the CodeArt value is shown in the message.
            Program.Lizenz.Prepare();
            Code = Program.Lizenz.GetInstallationCode(CodeArt);
            if (Code.Length == 0)
            {
                MessageBox.Show(String.Format(Properties.Resources.CodeBestimmungFehlerhaft, CodeArt), Properties.Resources.UeberschriftMeldungen);
                return false;
            }
            Program.Lizenz.Quit();
            // The next page is reached only after Quit, and only when a code was obtained.
            ShowPage(form.pageKontaktangaben);
            return true;
        }

        /// <summary>
        /// Going back leads to pageLizenzAnfordern, unless the configuration allows only
        /// single-workstation licenses; in that case it leads to pageStart.
        /// </summary>
        public override bool Previous()
        {
            if (!Program.configreader.NurEinzelplatz)
            {
                ShowPage(form.pageLizenzAnfordern);
            }
            else
            {
                ShowPage(form.pageStart);
            }
            return true;
        }

        public override void Init()
        {
            base.Init();
            // Because this reads another page's radio button, this page must be initialised after
            // that choice has been made.
            netzwerklizenz = form.pageLizenzAnfordern.rbNetzwerk.Checked;

            lblNetzwerklizenz.Enabled = netzwerklizenz;
            txtNetzwerklizenz.Enabled = netzwerklizenz;
            btnNetzwerklizenz.Enabled = netzwerklizenz;
            // In network mode the code radio buttons start disabled; TextChanged enables them once
            // an existing directory is entered.
            rbStandardCode.Enabled = !netzwerklizenz;
            rbAlternativCode.Enabled = !netzwerklizenz;
			if (netzwerklizenz)
			{
				rbStandardCode.Text = Properties.Resources.CodeNetzwerkStandard;
				rbAlternativCode.Text = Properties.Resources.CodeNetzwerkAlternativ;
			}
			else
			{
				rbStandardCode.Text = Properties.Resources.CodeEinzelplatzStandard;
				rbAlternativCode.Text = Properties.Resources.CodeEinzelplatzAlternativ;
			}
            if (netzwerklizenz)
            {
                // The handler is called directly so the radio buttons and lblVorhanden match the
                // loaded directory without any edit by the user.
                txtNetzwerklizenz.Text = Program.State.ReadNetzwerkDirectory();
                txtNetzwerklizenz_TextChanged(this, null);
            }
       }

        /// <summary>
        /// Enables the radio buttons only for an existing directory; an empty or missing path
        /// disables them and hides lblVorhanden.
        /// </summary>
        private void txtNetzwerklizenz_TextChanged(object sender, EventArgs e)
        {
            if (txtNetzwerklizenz.Text.Length > 0 && Directory.Exists(txtNetzwerklizenz.Text))
            {
                rbAlternativCode.Enabled = true;
                rbStandardCode.Enabled = true;
                try
                {
                    // Assigning the universal name re-enters this handler through TextChanged when
                    // the text differs; on failure a message is shown and the typed path is kept.
                    txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(txtNetzwerklizenz.Text, true);
                }
                catch (Exception)
                {
                    MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, txtNetzwerklizenz.Text), Properties.Resources.UeberschriftMeldungen);
                }
                string lizenz = Path.Combine(txtNetzwerklizenz.Text, Program.configreader.NameLizenzdatei);
                // A license counts as present only if the file exists and CheckLizenzstatus
                // reports it as non-demo; a demo file leaves lblVorhanden hidden.
                if (File.Exists(lizenz))
                {
                    if (Program.Lizenz.CheckLizenzstatus(lizenz).Demo)
                    {
                        lblVorhanden.Visible = false;
                    }
                    else
                    {
                        lblVorhanden.Visible = true;
                    }
                }
                else
                {
                    lblVorhanden.Visible = false;
                }
            }
            else
            {
                rbAlternativCode.Enabled = false;
                rbStandardCode.Enabled = false;
                lblVorhanden.Visible = false;
            }
        }
        /// <summary>
        /// If GetUniversalName throws, the message is shown and the text box keeps its previous
        /// value; cancelling the dialog changes nothing.
        /// </summary>
        private void btnNetzwerklizenz_Click(object sender, System.EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(folderBrowserDialog1.SelectedPath, true);
                }
                catch (Exception)
                {
                    MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, folderBrowserDialog1.SelectedPath), Properties.Resources.UeberschriftMeldungen);
                }
            }
        }

        /// <summary>
        /// A drop is offered only for file drops, only while the text box is enabled (network
        /// mode), and only when the source permits Move.
        /// </summary>
        private void txtNetzwerklizenz_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && txtNetzwerklizenz.Enabled &&
                (e.AllowedEffect & DragDropEffects.Move) != 0)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Only the first dropped entry is used, and only if it is a directory; a dropped file is
        /// ignored without a message.
        /// </summary>
        private void txtNetzwerklizenz_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                try
                {
                    if (Directory.Exists(files[0]))
                    {
                        txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(files[0], true);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, files[0]), Properties.Resources.UeberschriftMeldungen);
                };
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageCodeFestlegen));
            this.lblNetzwerklizenz = new System.Windows.Forms.Label();
            this.txtNetzwerklizenz = new System.Windows.Forms.TextBox();
            this.btnNetzwerklizenz = new System.Windows.Forms.Button();
            this.rbStandardCode = new System.Windows.Forms.RadioButton();
            this.rbAlternativCode = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblVorhanden = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNetzwerklizenz
            // 
            this.lblNetzwerklizenz.AccessibleDescription = null;
            this.lblNetzwerklizenz.AccessibleName = null;
            resources.ApplyResources(this.lblNetzwerklizenz, "lblNetzwerklizenz");
            this.lblNetzwerklizenz.Font = null;
            this.lblNetzwerklizenz.Name = "lblNetzwerklizenz";
            this.toolTip1.SetToolTip(this.lblNetzwerklizenz, resources.GetString("lblNetzwerklizenz.ToolTip"));
            // 
            // txtNetzwerklizenz
            // 
            this.txtNetzwerklizenz.AccessibleDescription = null;
            this.txtNetzwerklizenz.AccessibleName = null;
            this.txtNetzwerklizenz.AllowDrop = true;
            resources.ApplyResources(this.txtNetzwerklizenz, "txtNetzwerklizenz");
            this.txtNetzwerklizenz.BackgroundImage = null;
            this.txtNetzwerklizenz.Font = null;
            this.txtNetzwerklizenz.Name = "txtNetzwerklizenz";
            this.toolTip1.SetToolTip(this.txtNetzwerklizenz, resources.GetString("txtNetzwerklizenz.ToolTip"));
            this.txtNetzwerklizenz.TextChanged += new System.EventHandler(this.txtNetzwerklizenz_TextChanged);
            this.txtNetzwerklizenz.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtNetzwerklizenz_DragDrop);
            this.txtNetzwerklizenz.DragOver += new System.Windows.Forms.DragEventHandler(this.txtNetzwerklizenz_DragOver);
            // 
            // btnNetzwerklizenz
            // 
            this.btnNetzwerklizenz.AccessibleDescription = null;
            this.btnNetzwerklizenz.AccessibleName = null;
            resources.ApplyResources(this.btnNetzwerklizenz, "btnNetzwerklizenz");
            this.btnNetzwerklizenz.BackgroundImage = null;
            this.btnNetzwerklizenz.Font = null;
            this.btnNetzwerklizenz.Name = "btnNetzwerklizenz";
            this.toolTip1.SetToolTip(this.btnNetzwerklizenz, resources.GetString("btnNetzwerklizenz.ToolTip"));
            this.btnNetzwerklizenz.UseVisualStyleBackColor = true;
            this.btnNetzwerklizenz.Click += new System.EventHandler(this.btnNetzwerklizenz_Click);
            // 
            // rbStandardCode
            // 
            this.rbStandardCode.AccessibleDescription = null;
            this.rbStandardCode.AccessibleName = null;
            resources.ApplyResources(this.rbStandardCode, "rbStandardCode");
            this.rbStandardCode.BackgroundImage = null;
            this.rbStandardCode.Checked = true;
            this.rbStandardCode.Font = null;
            this.rbStandardCode.Name = "rbStandardCode";
            this.rbStandardCode.TabStop = true;
            this.toolTip1.SetToolTip(this.rbStandardCode, resources.GetString("rbStandardCode.ToolTip"));
            this.rbStandardCode.UseVisualStyleBackColor = true;
            // 
            // rbAlternativCode
            // 
            this.rbAlternativCode.AccessibleDescription = null;
            this.rbAlternativCode.AccessibleName = null;
            resources.ApplyResources(this.rbAlternativCode, "rbAlternativCode");
            this.rbAlternativCode.BackgroundImage = null;
            this.rbAlternativCode.Font = null;
            this.rbAlternativCode.Name = "rbAlternativCode";
            this.rbAlternativCode.TabStop = true;
            this.toolTip1.SetToolTip(this.rbAlternativCode, resources.GetString("rbAlternativCode.ToolTip"));
            this.rbAlternativCode.UseVisualStyleBackColor = true;
            // 
            // folderBrowserDialog1
            // 
            resources.ApplyResources(this.folderBrowserDialog1, "folderBrowserDialog1");
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // lblVorhanden
            // 
            this.lblVorhanden.AccessibleDescription = null;
            this.lblVorhanden.AccessibleName = null;
            resources.ApplyResources(this.lblVorhanden, "lblVorhanden");
            this.lblVorhanden.Name = "lblVorhanden";
            this.toolTip1.SetToolTip(this.lblVorhanden, resources.GetString("lblVorhanden.ToolTip"));
            // 
            // PageCodeFestlegen
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.lblVorhanden);
            this.Controls.Add(this.rbAlternativCode);
            this.Controls.Add(this.rbStandardCode);
            this.Controls.Add(this.btnNetzwerklizenz);
            this.Controls.Add(this.txtNetzwerklizenz);
            this.Controls.Add(this.lblNetzwerklizenz);
            this.Font = null;
            this.HelpId = 1012;
            this.Name = "PageCodeFestlegen";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
