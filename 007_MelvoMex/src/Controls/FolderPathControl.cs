/*
 * Holds a folder path in either an editable text box or a label, chosen by UseLabelAsPathStorage;
 * Text, the browse button and the Load handler all go through PathStorageControl to reach the
 * active one. Visibility of the two controls is switched only in the Load handler, so the flag
 * must be set before the control loads. TextChanged is raised after a folder is picked in the
 * dialog and when the text box loses focus, not on each keystroke or when Text is set.
 */
using System;
using System.Windows.Forms;

namespace MelvoMex.Controls
{
    public partial class FolderPathControl : UserControl
    {
        public FolderPathControl()
        {
            InitializeComponent();
        }

        public bool UseLabelAsPathStorage
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public bool ShowNewFolderButton
        {
            get;
            set;
        }
        public override string Text
        {
            get
            {
                return PathStorageControl.Text;
            }
            set
            {
                PathStorageControl.Text = value;
            }
        }

        /// <summary>
        /// Raises the inherited TextChanged event with empty arguments.
        /// </summary>
        private void OnTextChanged()
        {
            OnTextChanged(EventArgs.Empty);
        }

        private Control PathStorageControl
        {
            get
            {
                return UseLabelAsPathStorage 
                    ? (Control)lblPath
                    : txtPath;
            }
        }

        private void FolderPathControl_Load(object sender, EventArgs e)
        {
            txtPath.Visible = txtPath.Enabled = !UseLabelAsPathStorage;
            lblPath.Visible = lblPath.Enabled = UseLabelAsPathStorage;
        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = Description;
            folderBrowserDialog.ShowNewFolderButton = ShowNewFolderButton;
            // Replaces the MyComputer root set by the designer with Desktop on every click.
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            // Starts the dialog at the currently stored folder.
            folderBrowserDialog.SelectedPath = PathStorageControl.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                PathStorageControl.Text = folderBrowserDialog.SelectedPath;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Reports an edit only once focus leaves the box, so listeners see the finished path.
        /// </summary>
        private void txtPath_Leave(object sender, EventArgs e)
        {
            OnTextChanged();
        }
    }
}
