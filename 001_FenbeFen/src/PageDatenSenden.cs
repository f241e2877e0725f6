/*
 * Wizard page that gathers the license request entered on earlier pages into one read-only
 * summary. It then hands that summary on by the channel chosen with four radio buttons: posting to
 * a web form, copying to the clipboard, saving to a file or printing. The Next button's label
 * follows the chosen channel. A confirmed or successful action ends the wizard through ShowEnde,
 * while cancelling or failing returns false so the page stays open. It reads controls on other
 * pages through form and program data through Program.configreader, so those pages must already
 * hold their values.
 */
using System;
using System.Text;
using System.Windows.Forms;
using FenbeFen.Properties;
using System.IO;

namespace FenbeFen
{
    public partial class PageDatenSenden : BasisSeite
    {
        public PageDatenSenden()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the summary on every entry. The license kind comes from whichever option is
        /// checked on the request page.
        /// </summary>
        public override void Init()
        {
            base.Init();
            SetButton();
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format(Resources.MeldungProgramm, Program.configreader.ProgrammBezeichnung));
            sb.AppendLine(string.Format(Resources.MeldungVersion, Program.configreader.ProgrammVersion));
            sb.AppendLine(string.Format(Resources.MeldungLizenzart, form.pageLizenzAnfordern.rbEinzelplatz.Checked ? form.pageLizenzAnfordern.rbEinzelplatz.Text : form.pageLizenzAnfordern.rbNetzwerk.Text));
            sb.AppendLine(string.Format(Resources.MeldungLizenzcode, form.pageCodeFestlegen.CodeArt, form.pageCodeFestlegen.Code));
            sb.AppendLine(string.Format(Resources.MeldungKunde, form.pageKontaktangaben.txtKundennummer.Text));
            sb.AppendLine(string.Format(Resources.MeldungLizenznummer, form.pageKontaktangaben.txtLizenz.Text));
            sb.AppendLine(string.Format(Resources.MeldungTelefon, form.pageKontaktangaben.txtTelefon.Text));
            sb.AppendLine(string.Format(Resources.MeldungEmail, form.pageKontaktangaben.txtEmail.Text));

            txtZusammenfassung.Text = sb.ToString();
        }

        /// <summary>
        /// The radio buttons share this page as container, so only one is checked at a time and
        /// only one of the following blocks does any work.
        /// </summary>
        public override bool Next()
        {
            if (rbInternet.Checked)
            {
                // Sends only after the user confirms the summary. The fields are posted to the web
                // form address taken from settings.
                if (MessageBox.Show(Resources.InternetSenden + "\n" + txtZusammenfassung.Text, Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    PostSubmitter post = new PostSubmitter(Settings.Default.WebformularUrl);
                    post.Add("I_mailto", "lizenz@vendor.example");
                    post.Add("I_redirectURL", "../private/confirm-lizenz.htm");
                    post.Add("I_subject", "Lizenzanforderung");
                    post.Add("VTI-GROUP", "0");
                    post.Add("Produktwahl", Program.configreader.ProgrammBezeichnung + Program.configreader.ProgrammVersion);
                    post.Add("Lizenznummer", form.pageKontaktangaben.txtLizenz.Text);
                    post.Add("Installationscode", form.pageCodeFestlegen.Code);
                    post.Add("TypDesCodes", "Code" + form.pageCodeFestlegen.CodeArt.ToString());
                    post.Add("Name", form.pageKontaktangaben.txtKundennummer.Text);
                    post.Add("E_Mail", form.pageKontaktangaben.txtEmail.Text);
                    post.Add("Telefon", form.pageKontaktangaben.txtTelefon.Text);
                    post.Add("I_submit", "E-Mail abschicken");

                    bool success = false;
                    // Post reports the outcome through success and returns the text to show.
                    string message = post.Post(ref success);

                    // Both outcomes return here, so WriteAnforderung and the final ShowEnde follow
                    // only the clipboard, file and print choices.
                    if (success)
                    {
                        ShowEnde(message, true);
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(message, Resources.UeberschriftMeldungen);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            if (rbZwischenablage.Checked)
            {
                try
                {
                    if (MessageBox.Show(Resources.ZwischenablageSpeichern + "\n" + txtZusammenfassung.Text, Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Clipboard errors are caught below and shown as a message instead of
                        // leaving the page.
                        Clipboard.Clear();
                        Clipboard.SetText(txtZusammenfassung.Text, TextDataFormat.Text);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.UeberschriftMeldungen);
                    return false;
                }
            }

            if (rbDatei.Checked)
            {
                // Uses the page header as the dialog title and writes the summary into the stream
                // the chosen file opens.
                saveFileDialog1.Title = m_Header;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    using (StreamWriter file = new StreamWriter((saveFileDialog1.OpenFile())))
                    {
                        file.WriteLine(txtZusammenfassung.Text);
                    }
                }
                else
                {
                    return false;
                }
            }

            if (rbDrucken.Checked)
            {
                printDialog1.Document = printDocument1;
                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Print raises PrintPage, which draws the summary.
                        printDocument1.Print();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Resources.UeberschriftMeldungen);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Records the request, then ends with a message built from the Next button's text,
            // which SetButton set to the action just done, e.g. "Kopieren".
            Program.State.WriteAnforderung();
            ShowEnde(string.Format(Resources.AktionErledigt, form.btnNext.Text));
            return true;
        }

        public override bool Previous()
        {
            ResetButtonNext();
            ShowPage(form.pageKontaktangaben);
            return true;
        }

        /// <summary>
        /// Relabels Next to the selected action. Init and each CheckedChanged handler call it, so
        /// the label follows the selection.
        /// </summary>
        private void SetButton()
        {
            if (rbInternet.Checked)
            {
                SetButtonNext(Resources.Senden, Resources.TooltipSenden);
            }

            if (rbZwischenablage.Checked)
            {
                SetButtonNext(Resources.Kopieren, Resources.TooltipKopieren);
            }

            if (rbDatei.Checked)
            {
                SetButtonNext(Resources.Speichern, Resources.TooltipSpeichern);
            }

            if (rbDrucken.Checked)
            {
                SetButtonNext(Resources.Drucken, Resources.TooltipDrucken);
            }
        }

        private void rbInternet_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        private void rbZwischenablage_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        private void rbDatei_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        private void rbDrucken_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        /// <summary>
        /// Draws one page: a 16-point header at (60, 60), a 10-point line with phone and fax from
        /// settings at (60, 90), then each summary line in 12 points from y = 120 down in steps of
        /// 25, so lines sit at 120, 145, 170 and so on. HasMorePages is never set, so only one page
        /// prints.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Font dataFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);
            string[] lines = txtZusammenfassung.Text.Split('\n');

            System.Drawing.Font headerFont = new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Regular);
            System.Drawing.Font strichZeileFont = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            e.Graphics.DrawString(Resources.DruckenUeberschrift, headerFont, System.Drawing.Brushes.Black, 60, 60);
            e.Graphics.DrawString(string.Format(Resources.DruckenEvdania, Settings.Default.EvdaniaTelefon, Settings.Default.EvdaniaFax), strichZeileFont, System.Drawing.Brushes.Black, 60, 90);
            float y = 120;
            foreach (string s in lines)
            {
                e.Graphics.DrawString(s, dataFont, System.Drawing.Brushes.Black, 60, y);
                y = y + 25;
            }
        }
    }
}
