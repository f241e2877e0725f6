using System;
using System.Threading;
using System.Windows.Forms;
using MelvoMex.Utils;

namespace MelvoMex.Dialogs
{
    /// <summary>
    /// Base class that provide basic stuff for implementing own forms. 
    /// </summary>
    /// See also <see cref="Form"/>.
    public class LocalizableDialog : Form
    {
        public LocalizableDialog()
        {
            try
            {
                // The UI culture is set before InitializeComponent so localized resources load in
                // that culture; it stays set on the calling thread afterward.
                Thread.CurrentThread.CurrentUICulture = CultureProvider.Default.GetUiCulture();
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Failures are shown to the user instead of thrown, so the dialog is still
                // constructed.
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalizableDialog));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalizableDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
