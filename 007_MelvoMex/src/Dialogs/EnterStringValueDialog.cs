/*
 * Dialog that shows a prompt and a text box for one string value. It is positioned relative to a
 * parent control and closed through its OK and Cancel buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelvoMex.Dialogs
{
    public partial class EnterStringValueDialog : LocalizableDialog
    {
        public EnterStringValueDialog(string prompt, Control parent)
        {
            InitializeComponent();
            // Centers the dialog on a point taken from the parent's screen coordinates minus its
            // Left and Top offsets.
            Location = new Point((parent.PointToScreen(parent.Location).X - parent.Left) - (Size.Width/2), (parent.PointToScreen(parent.Location).Y - parent.Top) - (Size.Height/2));
            promptLabel.Text = prompt;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape and Return are handled here only when the dialog is not shown modally and no
            // earlier handler has consumed the key.
            if (e.Handled || Modal)
            {
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                cancelButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                okButton.PerformClick();
            }
        }
    }
}
