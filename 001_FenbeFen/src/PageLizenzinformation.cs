/*
 * Final wizard page that reads the licence through Program.Lizenz and shows it in a tree with
 * three fixed branches: customer data, modules with their users, and system details. Init fills
 * the tree between Prepare(true) and Quit, turns Next into a close button and shows a disabled
 * remove button. Selecting a user node enables removal, and Entfernen asks for confirmation before
 * asking Program.Lizenz to drop that user. Previous undoes the button changes before going back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenbeFen.Properties;

namespace FenbeFen
{
    public partial class PageLizenzinformation : BasisSeite
    {
        public PageLizenzinformation()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            BasisSeite.form.Cursor = Cursors.WaitCursor;

            base.Init();

            BasisSeite.form.btnRemove.Visible = true;
            BasisSeite.form.btnRemove.Enabled = false;
            SetButtonNext(Resources.Schliessen, Resources.TooltipBeenden);

            Program.Lizenz.Prepare( true );

            // Branches are looked up by the Name set in InitializeComponent, and each is cleared
            // first so a repeated Init does not duplicate entries.
            TreeNode tn = treeview.Nodes["NodeKunde"];
            tn.Nodes.Clear();
            tn.Nodes.Add(String.Format(Resources.MeldungHersteller, Program.Lizenz.Hersteller));
            tn.Nodes.Add(String.Format(Resources.MeldungProgramm, Program.Lizenz.Projekt));
            tn.Nodes.Add(String.Format(Resources.MeldungKunde, Program.Lizenz.Kunde));

            List<ModulInfo> tModule = Program.Lizenz.Module;

            tn = treeview.Nodes["NodeModule"];
            tn.Nodes.Clear();
            foreach (ModulInfo modulInfo in tModule)
            {
                string txt = modulInfo.Name;

                // For Total 5, Demo true and Days -1, the line is the name plus "  (5, ", the demo
                // text and ")", with no validity suffix. With Total 0 it is just the name plus the
                // not-available text.
                if (modulInfo.Total == 0)
                {
                    txt += Resources.NichtVorhanden;
                }
                else
                {
                    txt += "  (" + modulInfo.Total;
                    if (modulInfo.Demo) txt += ", " + Resources.DemoVersion;
                    txt += ")";
                    if (modulInfo.Days != -1) txt += String.Format(Resources.GueltigBis, modulInfo.Days);
                }

                TreeNode tnModule = tn.Nodes.Add(txt);
                foreach (string tBenutzer in modulInfo.Benutzer)
                {
                    // User nodes sit at level 2 and carry the module ID in Tag, which Entfernen
                    // passes to Program.Lizenz.Remove.
                    TreeNode tnBenutzer = tnModule.Nodes.Add(tBenutzer);
                    tnBenutzer.Tag = modulInfo.ID;
                }
            }

            tn = treeview.Nodes["NodeSystem"];
            tn.Nodes.Clear();
            tn.Nodes.Add(String.Format( Resources.MeldungLizenzcode, Program.Lizenz.CopyProtectionCode, Program.Lizenz.GetInstallationCode(Program.Lizenz.CopyProtectionCode) ));
            tn.Nodes.Add(String.Format( Resources.MeldungLizenzdatei, Program.Lizenz.Lizenzdatei));
            tn.Nodes.Add(String.Format( Resources.MeldungLizenzdateiID, Program.Lizenz.LizenzdateiID));
            tn.Nodes.Add(String.Format( Resources.MeldungLizenzdateiVersion, Program.Lizenz.LizenzdateiVersion));
            tn.Nodes.Add(String.Format( Resources.MeldungLizenzdateiDatum, Program.Lizenz.LizenzdateiDatum.ToString()));

            Program.Lizenz.Quit();

            treeview.Nodes["NodeModule"].Expand();

            BasisSeite.form.Cursor = Cursors.Default;

            // Only in the activation path does Previous get the new-key label, and Previous resets
            // it again.
            if (BasisSeite.form.pageStart.rbActivation.Checked)
            {
                SetButtonPrevious(Resources.NeuerSchluessel, Resources.TooltipNeuerSchluessel);
            }
        }

        public override bool Next()
        {
            // Return code 0 is set before the form closes, and returning false means no next page
            // is shown.
            Program.retCode = 0;
            BasisSeite.form.Close();
            return false;
        }

        public override bool Previous()
        {
            BasisSeite.form.btnRemove.Visible = false;
            ResetButtonNext();
            if (BasisSeite.form.pageStart.rbActivation.Checked)
            {
                ResetButtonPrevious();
                ShowPage(BasisSeite.form.pageAktivierung);
            }
            else
            {
                ShowPage(BasisSeite.form.pageStart);
            }
            return true;
        }

        private void treeview_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selection events caused by expanding or collapsing are ignored. Level 2 holds only
            // the users under a module, so only those enable the remove button.
            if (e.Action == TreeViewAction.Collapse || e.Action == TreeViewAction.Expand) return;
            if (!e.Node.IsSelected) return;

            if (e.Node.Level == 2)
            {
                BasisSeite.form.btnRemove.Enabled = true;
            }
            else
            {
                BasisSeite.form.btnRemove.Enabled = false;
            }
        }

        public override bool Entfernen()
        {
            TreeNode tn = treeview.SelectedNode;

            if (tn != null)
            {
                if (MessageBox.Show(String.Format(Resources.BenutzerEntfernen, tn.Text), Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Remove returns an error text. An empty string means success and the node
                    // leaves the tree; otherwise the text is shown and the tree stays as it was.
                    string s = Program.Lizenz.Remove(tn.Tag as string, tn.Text);
                    if (s.Length > 0)
                    {
                        MessageBox.Show(s, Resources.UeberschriftMeldungen);
                    }
                    else
                    {
                        tn.Remove();
                    }
                }
            }

            return true;
        }
    }
}
