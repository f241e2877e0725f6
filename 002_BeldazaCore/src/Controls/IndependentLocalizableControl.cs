/*
 * Base user control that sets the current thread's UI culture to German before it loads its
 * localized resources. It also offers helpers that hook F1 handling into a tree of controls. A
 * subclass calls SubscribeOnKeyDown on a control to attach the handler to that control and all its
 * descendants, recursively. F1 then calls ShowHelp, which does nothing here, and marks the key as
 * handled. Dispose detaches the handler again, starting from the control itself.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using MelvoMex.Utils;

namespace Beldaza.Core.Controls
{
    /// <summary>
    /// This is a copy of LocalizableControl from GALROVEL, adapted to meet the need of Galrovel applications independent of the GALROVEL core
    /// </summary>
    [SuppressMessage("ReSharper", "VirtualMemberCallInContructor")]
    public class IndependentLocalizableControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        public IndependentLocalizableControl()
        {
            try
            {
                // The culture is set before InitializeComponent so ApplyResources loads the German
                // resources. The change applies to the whole thread, not only to this control, and
                // it lasts after the constructor ends.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("de");
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // A failure is shown as an error message, so the constructor does not throw.
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
        }

        protected void ShowHelp()
        {
        }

        private void TryHandleKeyLocal(KeyEventArgs e)
        {
            // manage F1 - Help for the current form / control
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Virtual so subclasses can handle other keys as well. Calling the base method keeps F1
        /// handling.
        /// </summary>
        protected virtual void OnKeyDownForControls(object sender, KeyEventArgs e)
        {
            TryHandleKeyLocal(e);
        }

        protected void SubscribeOnKeyDown(Control subscribedControl)
        {
            // Only controls present at call time are hooked, and children added later are not.
            // Subscribing the same tree twice attaches the handler twice, so one F1 press calls
            // ShowHelp twice.
            subscribedControl.KeyDown += OnKeyDownForControls;
            if (subscribedControl.HasChildren)
            {
                foreach (Control control in subscribedControl.Controls)
                {
                    SubscribeOnKeyDown(control);
                }
            }
        }

        protected void UnsubscribeOnKeyDown(Control subscribedControl)
        {
            subscribedControl.KeyDown -= OnKeyDownForControls;
            if (subscribedControl.HasChildren)
            {
                foreach (Control control in subscribedControl.Controls)
                {
                    UnsubscribeOnKeyDown(control);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                UnsubscribeOnKeyDown(this);
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (IndependentLocalizableControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IndependentLocalizableControl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
