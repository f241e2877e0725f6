using System.Drawing;
using System.Windows.Forms;
using MelvoMex.Dialogs;

namespace Beldaza.Core.Help
{
    /// <summary>
    /// The standard application dialog that provides standardized on-line help.
    /// </summary>
    public class StandardApplicationDialog : LocalizableDialog
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates a new instance of this dialog.
        /// </summary>
        public StandardApplicationDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A button helper method that loads the background image of given button from the internal
        /// assembly resources
        /// </summary>
        /// <param name="button">The button instance</param>
        /// <param name="resourceName">The resource name of the image within the assemby.</param>
        protected void SetButtonBackgroundImageFromResources(Button button, string resourceName)
        {
            // The old image is disposed before being replaced so the GDI+ bitmap is released;
            // errors during disposal are ignored.
            if (button.BackgroundImage != null)
            {
                try
                {
                    button.BackgroundImage.Dispose();
                }
                catch
                {
                }
                button.BackgroundImage = null;
            }

            // GetType() resolves the derived dialog's assembly, so the resource must live there
            // under its full manifest name; if it is not found, GetManifestResourceStream returns
            // null and the Bitmap constructor throws.
            button.BackgroundImage = new Bitmap(GetType().Assembly.GetManifestResourceStream(resourceName));
        }

        /// <summary>
        /// The help ID that should be opened when this form is displayed.
        /// </summary>
        protected virtual BeldazaHelpCode HelpCode
        {
            get
            {
                // Subclasses override this; without an override the welcome topic opens.
                return BeldazaHelpCode.Welcome;
            }
        }

        /// <summary>
        /// Displays the help topic for this dialog.
        /// </summary>
        protected void ShowHelp()
        {
            // The enum's numeric value is the help topic id.
            string helpTopic = ((int)HelpCode).ToString();
            System.Windows.Forms.Help.ShowHelp(this, HelpFileProvider.Instance.HelpFilePath, HelpNavigator.TopicId, helpTopic);
        }

        /// <summary>
        /// Releases the resources used by this dialog.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardApplicationDialog));
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StandardApplicationDialog";
            this.ResumeLayout(false);
        }
    }
}
