/*
 * Wizard page for choosing single-seat or network licensing before moving on to the code page.
 * When a network licence directory is already recorded, network is preselected, and switching to
 * single-seat needs confirmation.
 */
using System.Windows.Forms;
using FenbeFen.Properties;

namespace FenbeFen
{
    public partial class PageLizenzAnfordern : BasisSeite
    {
        private bool hasLicLocation = false;

        public PageLizenzAnfordern()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();

            // Any non-empty directory string counts as an existing network location, and Next
            // reuses this flag.
            hasLicLocation = Program.State.ReadNetzwerkDirectory().Length > 0;
            if (hasLicLocation)
            {
                rbNetzwerk.Checked = true;
            }
        }

        public override bool Next()
        {
            if (!rbEinzelplatz.Checked && !rbNetzwerk.Checked)
            {
                MessageBox.Show(Resources.LizenzartAuswaehlen, Resources.UeberschriftMeldungen);
                return false;
            }

            // Yes deletes the stored location and continues; No reselects network and keeps the
            // page open.
            if (hasLicLocation && rbEinzelplatz.Checked)
            {
                if (MessageBox.Show(Resources.Wechsel2Einzelplatz, Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Program.State.DeleteLicLocation();
                }
                else
                {
                    rbNetzwerk.Checked = true;
                    return false;
                }
            }

            ShowPage(BasisSeite.form.pageCodeFestlegen);
            return true;
        }

        public override bool Previous()
        {
            ShowPage(BasisSeite.form.pageStart);
            return true;
        }
    }
}
