/*
 * Lets the user pick a database for a new project. The browse button runs
 * SelectNewProjectDatabaseStrategy and, if that returns a location, stores it in ProjectLocation
 * and shows its path. Closing with OK is refused with a warning until a defined location exists;
 * Cancel closes without that check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Dialogs;
using MelvoMex.Utils;

namespace Beldaza.Core.Project
{
    public partial class NewProjectDialog : LocalizableDialog
    {
        public NewProjectDialog()
        {
            InitializeComponent();
        }

        public IBeldazaProjectLocation ProjectLocation { get; private set; }

        private void BtnOpenFromDialogClick(object sender, EventArgs e)
        {
            var strategy = new SelectNewProjectDatabaseStrategy();
            strategy.ShowDialog(this);
            // Cancelling the picker leaves any earlier choice and the shown path unchanged.
            if (strategy.ProjectLocation == null)
            {
                return;
            }

            ProjectLocation = strategy.ProjectLocation;
            txtDatabaseFilePath.Text = ProjectLocation.DatabasePath;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            // A location that reports IsUndefined is refused just like none at all.
            if (ProjectLocation == null || ProjectLocation.IsUndefined)
            {
                CommonUtils.ShowWarningMessage(this, Resources.NO_DATABASE_IS_SELECTED);
                e.Cancel = true;
            }
        }
    }
}
