/*
 * Final wizard page. Init records a zero return code, relabels Next as Close and hides Previous,
 * Abort and the status label; Next closes the main form.
 */
using System.Windows.Forms;
using FenbeFen.Properties;

namespace FenbeFen
{
    public partial class PageEnde : BasisSeite
    {
        public PageEnde()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            // Kein Fehler
            Program.retCode = 0;

            base.Init();

            SetButtonNext(Resources.Schliessen, Resources.TooltipSchliessen);
            form.btnPrevious.Visible = false;
            form.btnAbort.Visible = false;
            form.lblStatus.Visible = false;
        }

        public override bool Next()
        {
            form.Close();
            return true;
        }
    }
}
