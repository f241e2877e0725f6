/*
 * Runs the licence wizard from tests. Most tests set up the Program statics as a real start would,
 * open FrmMain and press Next or Abort. They then check the current page, the message boxes that
 * ModalAnswers records, the files under the licence folder and Program.retCode. The constructor
 * and Dispose delete the same fixed file list, so one test's files never reach another. Starten
 * must run before any form or answer access. The last test starts the built assembly as a separate
 * process instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenbeFen;
using FenbeFen.Properties;
using Xunit;

namespace Beldaza.Tests.Wizard
{
    /// <summary>
    /// Drives the licence wizard as its buttons do, with the always refusing licence engine. A
    /// message box is noted and closed with the next queued answer (No when none is queued).
    /// </summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Read from a fresh CheckStatus once per test instance. File names are appended to it by
        /// plain concatenation throughout the class.
        /// </summary>
        private readonly string lizenzpfad = new CheckStatus().Lizenzpfad;
        /// <summary>
        /// Set only by Starten, so it stays null in tests that never open the wizard.
        /// </summary>
        private ModalAnswers antworten;
        private FrmMain form;

        public WizardTests()
        {
            // Clearing before the test as well removes files left behind by a run that stopped
            // before its Dispose.
            Aufraeumen();
        }

        public void Dispose()
        {
            // The null checks cover tests, such as the process launch, that never call Starten.
            if (antworten != null) antworten.Dispose();
            if (form != null) form.Dispose();
            Aufraeumen();
        }

        private void Aufraeumen()
        {
            // File.Delete does not throw for a missing file, so the list can name files that a
            // given test never created.
            foreach (string datei in new[] { "liclocation", "anforderung", "Lizenznummer.txt", "Beldaza.lic", "Beldaza.lic.bak" })
                File.Delete(lizenzpfad + datei);
        }

        /// <summary>
        /// Starts as Program.Main does with a key (args[0]) or stand-alone (null).
        /// </summary>
        private void Starten(string key)
        {
            // With No as the default, any prompt a test did not expect is declined. Tests enqueue
            // Yes right before the click that should be confirmed.
            antworten = new ModalAnswers(DialogResult.No);

            // The Program members are static and shared by all tests, so each one is reassigned
            // here. Setting retCode to -1 lets a test tell "no code was set" apart from 0.
            Program.retCode = -1;
            Program.StandAlone = key == null;
            Program.State = new CheckStatus();
            Program.Lizenz = new Lizenz();
            // A stand-alone start still gives the licence a non-null key.
            Program.Lizenz.SetKey(key ?? "Invalid");
            Program.configreader = new ConfigReader();
            form = new FrmMain();
            // Show rather than ShowDialog keeps the test thread in control, so the buttons can be
            // clicked from code.
            form.Show();
        }

        private void Weiter()
        {
            // PerformClick runs the Next handler on this thread before returning, so the asserts
            // that follow see the page it moved to.
            form.btnNext.PerformClick();
        }

        private string LizenzdateiAnlegen()
        {
            // The file holds content, not the empty file GetTempFileName creates; the engine still
            // refuses it.
            string datei = Path.GetTempFileName();
            File.WriteAllText(datei, "Lizenz");
            return datei;
        }

        [Fact]
        public void StandAloneStartOffersResetAndAbortLeavesMinusOne()
        {
            Starten(null);

            // A stand-alone start leaves reset as the only choice, with requesting and activation
            // disabled.
            Assert.Equal(Resources.StartDirekt, form.lblHeader.Text);
            Assert.Equal(Resources.StatusLizenzUngueltig, form.lblStatus.Text);
            Assert.True(form.pageStart.rbReset.Checked);
            Assert.False(form.pageStart.rbAnfordern.Enabled);
            Assert.False(form.pageStart.rbActivation.Enabled);

            // Abort disposes the form without setting a code, so the -1 from Starten remains.
            form.btnAbort.PerformClick();
            Assert.True(form.IsDisposed);
            Assert.Equal(-1, Program.retCode);
        }

        [Fact]
        public void RequestIsCopiedToTheClipboardAndMarkedAsRequested()
        {
            Starten("key");
            form.pageStart.rbAnfordern.Checked = true;
            Weiter();
            Assert.Same(form.pageLizenzAnfordern, form.currentPage);
            // Two more clicks move through the pages between the request page and the contact
            // page.
            Weiter();
            Weiter();
            Assert.Same(form.pageKontaktangaben, form.currentPage);
            form.pageKontaktangaben.txtLizenz.Text = "AB-1234";
            form.pageKontaktangaben.txtKundennummer.Text = "K-4711";
            form.pageKontaktangaben.txtEmail.Text = "kunde@example.org";
            form.pageKontaktangaben.txtTelefon.Text = "030 123456";
            Weiter();
            Assert.Same(form.pageDatenSenden, form.currentPage);
            ((RadioButton)form.pageDatenSenden.Controls["rbZwischenablage"]).Checked = true;
            // The queued Yes answers the prompt raised by the final click; the default No would
            // decline it.
            antworten.Queued.Enqueue(DialogResult.Yes);
            Weiter();

            Assert.Same(form.pageEnde, form.currentPage);
            Assert.Equal(0, Program.retCode);
            string anforderung = Clipboard.GetText();
            // The clipboard text must hold both the generated code and the licence number. A fresh
            // CheckStatus then reads the requested state back from the files.
            Assert.Contains(form.pageCodeFestlegen.Code, anforderung);
            Assert.Contains("AB-1234", anforderung);
            Assert.Contains("AB-1234", File.ReadAllText(lizenzpfad + "Lizenznummer.txt"));
            Assert.Equal(CheckStatus.EStatus.EinzelLizenzAngefordert, new CheckStatus().Status);
        }

        [Fact]
        public void LocalLicenceFileIsRefused()
        {
            string datei = LizenzdateiAnlegen();
            Starten("key");
            form.pageStart.rbVerwenden.Checked = true;
            Weiter();
            form.pageLizenzVerwenden.Controls["txtDatei"].Text = datei;
            Weiter();

            // Exactly one message box is recorded. The wizard stays on the page and copies no
            // Beldaza.lic.
            Assert.Equal(new[] { string.Format(Resources.LizenzdateiUngueltig, datei) }, antworten.Messages);
            Assert.Same(form.pageLizenzVerwenden, form.currentPage);
            Assert.False(File.Exists(lizenzpfad + "Beldaza.lic"));
            File.Delete(datei);
        }

        [Fact]
        public void NetworkLicenceFileIsRecordedAndEndsTheRequest()
        {
            string datei = LizenzdateiAnlegen();
            // With an empty request file in place, the start page preselects the option to use a
            // licence file, as the next assert checks.
            File.WriteAllText(lizenzpfad + "anforderung", "");
            Starten("key");
            Assert.True(form.pageStart.rbVerwenden.Checked);
            Weiter();
            ((RadioButton)form.pageLizenzVerwenden.Controls["rbNetzlizenz"]).Checked = true;
            form.pageLizenzVerwenden.Controls["txtDatei"].Text = datei;
            Weiter();

            Assert.Same(form.pageEnde, form.currentPage);
            Assert.Equal(Resources.FertigVerwenden, form.pageEnde.txtSummary.Text);
            // The network choice records only the path in liclocation and removes the pending
            // request.
            Assert.Equal(datei, File.ReadAllText(lizenzpfad + "liclocation"));
            Assert.False(File.Exists(lizenzpfad + "anforderung"));
            File.Delete(datei);
        }

        [Fact]
        public void InformationShowsTheLicenceFileAndCloseEndsWithZero()
        {
            Starten("key");
            form.pageStart.rbLizenzinformation.Checked = true;
            Weiter();

            TreeNode system = form.pageLizenzinformation.treeview.Nodes["NodeSystem"];
            // The system node lists the expected licence file path among its direct children.
            Assert.Contains(string.Format(Resources.MeldungLizenzdatei, lizenzpfad + "Beldaza.lic"), Texte(system));
            Assert.Empty(form.pageLizenzinformation.treeview.Nodes["NodeModule"].Nodes);
            Assert.True(form.btnRemove.Visible);
            Assert.False(form.btnRemove.Enabled);

            // On the information page, Next closes the wizard with code 0.
            Weiter();
            Assert.True(form.IsDisposed);
            Assert.Equal(0, Program.retCode);
        }

        /// <summary>
        /// Collects only the texts of direct children; deeper nodes are ignored.
        /// </summary>
        private static List<string> Texte(TreeNode knoten)
        {
            var texte = new List<string>();
            foreach (TreeNode kind in knoten.Nodes) texte.Add(kind.Text);
            return texte;
        }

        [Fact]
        public void ResetMovesTheRefusedLicenceFileAside()
        {
            // A licence file the engine refuses makes reset the preselected start choice.
            File.WriteAllText(lizenzpfad + "Beldaza.lic", "Lizenz");
            Starten("key");
            Assert.True(form.pageStart.rbReset.Checked);
            Weiter();
            Assert.Same(form.pageReset, form.currentPage);
            antworten.Queued.Enqueue(DialogResult.Yes);
            Weiter();

            // Reset asks once for confirmation, then renames the licence file to Beldaza.lic.bak
            // rather than deleting it.
            Assert.Equal(new[] { Resources.NachfrageReset }, antworten.Messages);
            Assert.Same(form.pageEnde, form.currentPage);
            Assert.False(File.Exists(lizenzpfad + "Beldaza.lic"));
            Assert.True(File.Exists(lizenzpfad + "Beldaza.lic.bak"));
            Assert.Equal(0, Program.retCode);
        }

        [Fact]
        public void MissingNetworkLicenceLocationIsOfferedForResetAndDeleted()
        {
            // A Guid name in the temp folder ensures the recorded network location does not exist.
            string fehlt = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            File.WriteAllText(lizenzpfad + "liclocation", fehlt);
            Starten("key");
            Assert.True(form.pageStart.rbReset.Enabled);
            Assert.True(form.pageStart.rbReset.Checked);
            Weiter();
            Assert.Same(form.pageReset, form.currentPage);
            // The reset page names the missing file so the user can see why reset is offered.
            Assert.Contains(string.Format(Resources.LizenzdateiNichtGefunden, fehlt), form.pageReset.Controls["txtMeldung"].Text);
            antworten.Queued.Enqueue(DialogResult.Yes);
            Weiter();

            Assert.Same(form.pageEnde, form.currentPage);
            Assert.False(File.Exists(lizenzpfad + "liclocation"));
            Assert.Equal(0, Program.retCode);
        }

        [Fact]
        public void ActivationKeyIsRefused()
        {
            File.WriteAllText(lizenzpfad + "anforderung", "");
            Starten("key");
            form.pageStart.rbActivation.Checked = true;
            Weiter();
            Assert.Same(form.pageAktivierung, form.currentPage);
            // The key matches the grouped layout but is still refused with KeyFalsch, and the
            // wizard stays on the activation page.
            form.pageAktivierung.Controls["txtActivation"].Text = "ABCDE-12345-ABCDE-12345-ABCDE-12345";
            Weiter();

            Assert.Equal(new[] { Resources.KeyFalsch }, antworten.Messages);
            Assert.Same(form.pageAktivierung, form.currentPage);
        }

        [Fact]
        public void CrashIsShownAndLogged()
        {
            Starten("key");
            string meldung = "Absturz " + Guid.NewGuid();
            // Reflection calls the private crash handler directly, as an unhandled UI thread
            // exception would. The Guid makes the message unique, so older log entries cannot
            // satisfy the check.
            typeof(Program).GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { this, new ThreadExceptionEventArgs(new InvalidOperationException(meldung)) });

            Assert.Equal(new[] { meldung }, antworten.Messages);
            Assert.Contains(meldung, File.ReadAllText(Path.Combine(Application.UserAppDataPath, "Logging.txt")));
        }

        [Fact]
        public void MissingConfigFileEndsWithElevenBeforeTheWizardShows()
        {
            string exe = typeof(FrmMain).Assembly.Location;
            // Starts the assembly under mono with a key and a config path that does not exist. The
            // process must exit with code 11 by itself.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" key \"" + lizenzpfad + "fehlt.config\"") { UseShellExecute = false };
            using (Process wizard = Process.Start(start))
            {
                // WaitForExit returns false after 60 seconds, so a wizard that opened and waits
                // for input fails here instead of hanging the run.
                Assert.True(wizard.WaitForExit(60000));
                Assert.Equal(11, wizard.ExitCode);
            }
        }
    }
}
