/*
 * Wizard page that collects a licence number, a customer number, an e-mail address and a phone
 * number. On Next the four fields are checked in that order. At the first invalid field it shows
 * that field's message, focuses its box and returns false, so nothing is written until all four
 * pass. After that it writes the values to two text files and moves on to the data-sending page.
 * Previous goes back to the code page without checking or saving anything.
 */
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using FenbeFen.Properties;

namespace FenbeFen
{
    public partial class PageKontaktdaten : BasisSeite
    {
        public PageKontaktdaten()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();

            txtLizenz.Focus();
        }

        public override bool Next()
        {
            // Matches two letters, any single character (the dot is unescaped), then exactly four
            // digits, e.g. "AB-1234" or "ab 0042"; "AB-123" fails.
            Regex rx = new Regex("^[a-zA-Z]{2,2}.[0-9]{4,4}$");
            if (!rx.IsMatch(txtLizenz.Text))
            {
                MessageBox.Show(Resources.IllegaleLizenznummer, Resources.UeberschriftMeldungen);
                txtLizenz.Focus();
                return false;
            }

            // Only emptiness is checked, so a customer number made of spaces passes.
            if (txtKundennummer.Text.Length == 0)
            {
                MessageBox.Show(Resources.KundennummerFehlt, Resources.UeberschriftMeldungen);
                txtKundennummer.Focus();
                return false;
            }

            rx = new Regex("^([\\w\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w\\-]+\\.)+))([\\w]{2,4}|[0-9]{1,3})(\\]?)$");
            if (!rx.IsMatch(txtEmail.Text))
            {
                MessageBox.Show(Resources.IllegaleEmail, Resources.UeberschriftMeldungen);
                txtEmail.Focus();
                return false;
            }

            // Needs at least one digit, bracket, hyphen, plus, dot, whitespace or slash, so "+49
            // (0)30/123-45" passes and an empty box fails.
            rx = new Regex("^[0-9\\(\\)\\-\\+\\.\\s\\/]+$");
            if (!rx.IsMatch(txtTelefon.Text))
            {
                MessageBox.Show(Resources.IllegaleTelefonnummer, Resources.UeberschriftMeldungen);
                txtTelefon.Focus();
                return false;
            }

            // The path is built by plain concatenation, so Lizenzpfad has to end with a directory
            // separator for the file to land inside it; an existing file is overwritten.
            using (StreamWriter sw = new StreamWriter(Program.State.Lizenzpfad + "Lizenznummer.txt"))
            {
                sw.WriteLine("EVDANIA Lizenznummer");
                sw.WriteLine(txtLizenz.Text);
            }

            using (StreamWriter sw = new StreamWriter(Path.Combine(Application.UserAppDataPath, "KundenInfo.txt")))
            {
                sw.WriteLine("EVDANIA Kundeninformation");
                sw.WriteLine(txtKundennummer.Text);
                sw.WriteLine(txtEmail.Text);
                sw.WriteLine(txtTelefon.Text);
            }

            ShowPage(BasisSeite.form.pageDatenSenden);
            return true;
        }

        public override bool Previous()
        {
            ShowPage(BasisSeite.form.pageCodeFestlegen);
            return true;
        }
    }
}
