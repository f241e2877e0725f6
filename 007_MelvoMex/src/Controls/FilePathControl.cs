/*
 * Combines a text box and a button into a file path picker, forwarding its settings
 * (DefaultExtension, FileTypeName, AllowNotExistingFiles) to one SmartFileOpener instance. The
 * text box is the only place the path is stored: FilePath and Text both read and write it.
 * Clicking the button passes the current text to the opener and writes the opener's path back only
 * when OpenFile returns true. Each change of the text box contents, whether typed or set in code,
 * raises OnFilePathChanged with the new text.
 */
using System;
using System.Windows.Forms;
using MelvoMex.Utils;

namespace MelvoMex.Controls
{
    public delegate void FilePathChanged(string newPath);
    public partial class FilePathControl : UserControl
    {
        readonly SmartFileOpener m_fileOpener = new SmartFileOpener();
        public FilePathControl()
        {
            InitializeComponent();
        }

        public string DefaultExtension
        {
            get
            {
                return m_fileOpener.DefaultExtension;
            }
            set
            {
                m_fileOpener.DefaultExtension = value;
            }
        }

        public string FileTypeName
        {
            get
            {
                return m_fileOpener.FileTypeName;
            }
            set
            {
                m_fileOpener.FileTypeName = value;
            }
        }

        public bool AllowNotExistingFiles
        {
            get
            {
                return m_fileOpener.AllowNotExistingFiles;
            }
            set
            {
                m_fileOpener.AllowNotExistingFiles = value;
            }
        }

        public string FilePath
        {
            get
            {
                return txtFileName.Text;
            }
            set
            {
                txtFileName.Text = value;
            }
        }

        /// <summary>
        /// Redirects the UserControl's own Text to the path, so setting Text from code or the
        /// designer fills the text box.
        /// </summary>
        public override string Text
        {
            get
            {
                return FilePath;
            }
            set
            {
                FilePath = value;
            }
        }

        private void btnOpenFromDialog_Click(object sender, EventArgs e)
        {
            OpenFilePathFromDialog();
        }

        private void OpenFilePathFromDialog()
        {
            // The typed text goes to the opener before OpenFile is called; a false result leaves
            // the text box as it was.
            m_fileOpener.FilePath = txtFileName.Text;
            if (m_fileOpener.OpenFile(this))
            {
                txtFileName.Text = m_fileOpener.FilePath;
            }
        }

        /// <summary>
        /// Also fires when the path is set through FilePath, Text or the opener, because those all
        /// assign txtFileName.Text; with no subscribers the call is skipped.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            if (OnFilePathChanged != null)
            {
                OnFilePathChanged(txtFileName.Text);
            }
        }

        public event FilePathChanged OnFilePathChanged;
    }
}
