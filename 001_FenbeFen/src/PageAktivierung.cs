/*
 * Wizard page that checks the format of an entered activation key, applies the key through
 * Program.Lizenz and then moves on to the license information page. Previous returns to the start
 * page.
 */
using System.Windows.Forms;
using FenbeFen.Properties;
using System.Text.RegularExpressions;

namespace FenbeFen
{
    public partial class PageAktivierung : BasisSeite
    {
        public PageAktivierung()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();
            SetButtonNext(Resources.Aktivieren, Resources.TooltipAktivieren);
        }

        public override bool Previous()
        {
            ResetButtonNext();
            ShowPage(form.pageStart);
            return true;
        }

        /// <summary>
        /// The pattern needs six groups of exactly five word characters joined by hyphens, such as
        /// "AB12C-DE34F-GH56I-JK78L-MN90P-QR12S". A mismatch or a rejected key shows a message and
        /// returns false, which keeps this page open.
        /// </summary>
        public override bool Next()
        {
            Regex aktivierungExpr = new Regex(@"^\w{5,5}\-\w{5,5}\-\w{5,5}\-\w{5,5}\-\w{5,5}\-\w{5,5}$");
            Match match = aktivierungExpr.Match(txtActivation.Text);
            if (!match.Success)
            {
                MessageBox.Show(Resources.IllegalerActivationKey, Resources.UeberschriftMeldungen);
                return false;
            }

            Program.Lizenz.Prepare();
            string ret = Program.Lizenz.ApplyActivation(txtActivation.Text);
            if (ret.Length > 0)
            {
                MessageBox.Show(ret, Resources.UeberschriftMeldungen);
                return false;
            }
            Program.Lizenz.Quit();

            txtActivation.Text = "";

            ResetButtonNext();
            ShowPage(form.pageLizenzinformation);
            return true;
        }
    }
}
