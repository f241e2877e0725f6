/*
 * Lets the user pick the database of an existing project to open. The browse button runs
 * SelectProjectDatabaseToOpenStrategy and, if that returns a location, stores it in
 * ProjectLocation and shows its path. Closing with OK is refused with a warning until a defined
 * location exists; Cancel skips the check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Beldaza.Core.Properties;
using FenteLio;
using MelvoMex.Dialogs;
using MelvoMex.Utils;

namespace Beldaza.Core.Project
{
    public partial class OpenProjectDialog : LocalizableDialog
    {
        public OpenProjectDialog()
        {
            InitializeComponent();
        }

        public IBeldazaProjectLocation ProjectLocation { get; private set; }

        private void BtnOpenFromDialogClick(object sender, EventArgs e)
        {
            var strategy = new SelectProjectDatabaseToOpenStrategy();
            strategy.ShowDialog(this);
            // Cancelling the picker keeps any earlier choice and the shown path.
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
