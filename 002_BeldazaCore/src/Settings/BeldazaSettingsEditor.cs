/*
 * Shows a modal dialog for a settings object over the Owner window and calls Save on that object
 * only when the dialog ends with OK; any other result skips saving.
 */
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.Settings
{
    public class BeldazaSettingsEditor
    {
        public IWin32Window Owner { get; set; }

        public void EditSettings(IBeldazaSettings settings)
        {
            using (BeldazaSettingsEditingDialog dialog = new BeldazaSettingsEditingDialog(settings))
            {
                dialog.ShowDialog(Owner);
                if (dialog.DialogResult == DialogResult.OK)
                {
                    settings.Save();
                }
            }
        }
    }
}
