using System;
using System.Threading;
using System.Windows.Forms;

namespace FenbeFen
{
    /// <summary>
    /// The wizard's window. It holds the pages and shows the current one in panelInhalt; its buttons
    /// and help go to the current page, and the pages change to each other themselves.
    /// </summary>
    public partial class FrmMain : Form
    {
        internal PageStart pageStart = new PageStart();
        internal PageLizenzAnfordern pageLizenzAnfordern = new PageLizenzAnfordern();
        internal PageCodeFestlegen pageCodeFestlegen = new PageCodeFestlegen();
        internal PageKontaktdaten pageKontaktangaben = new PageKontaktdaten();
        internal PageDatenSenden pageDatenSenden = new PageDatenSenden();
        internal PageLizenzVerwenden pageLizenzVerwenden = new PageLizenzVerwenden();
        internal PageLizenzinformation pageLizenzinformation = new PageLizenzinformation();
        internal PageReset pageReset = new PageReset();
        internal PageAktivierung pageAktivierung = new PageAktivierung();
        internal PageEnde pageEnde = new PageEnde();

        /// <summary>
        /// Set by the page that shows itself (BasisSeite.Init).
        /// </summary>
        internal BasisSeite currentPage;

        internal bool resetMoeglich;

        private int anzahlSchritte;
        private int schritt = 1;

        public FrmMain()
        {
            InitializeComponent();
            // All pages share the one form.
            pageStart.Formular = this;
            resetMoeglich = Program.configreader.ResetImmerZulassen;
            Program.Lizenz.Init(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            Program.Lizenz.Status = Program.State;

            panelInhalt.Controls.Add(pageStart);
            pageStart.Init();
        }

        /// <summary>
        /// Steps of the action chosen on the start page, which is step 1.
        /// </summary>
        internal int AnzahlSchritte
        {
            get { return anzahlSchritte; }
            set
            {
                anzahlSchritte = value;
                SchrittAnzeigen();
            }
        }

        /// <summary>
        /// Each page goes one step forward or back; the end page lies past the counted steps.
        /// </summary>
        private void SchrittAnzeigen()
        {
            lblSchritt.Text = string.Format("Schritt {0} von {1}", schritt, anzahlSchritte);
            lblSchritt.Visible = schritt <= anzahlSchritte;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            BasisSeite seite = currentPage;
            currentPage.Next();
            if (currentPage != seite) schritt++;
            SchrittAnzeigen();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            BasisSeite seite = currentPage;
            currentPage.Previous();
            if (currentPage != seite) schritt--;
            SchrittAnzeigen();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            currentPage.Entfernen();
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            currentPage.Help();
        }

        private void FrmMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            currentPage.Help();
            hlpevent.Handled = true;
        }
    }
}
