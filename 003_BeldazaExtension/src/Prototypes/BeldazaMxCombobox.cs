using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FenteLio.License;
using MelvoMex.Controls;
using System;
using System.Windows.Forms;

namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// Class defining command line combobox 
    /// </summary>
    public abstract class BeldazaMxCombobox : BeldazaProtectedMxCommand, IToolControl
    {
        /// <summary>
        /// The smart combobox component as a member variable. 
        /// </summary>
        protected KeyValueCombobox m_combobox;

        /// <summary>
        /// Encapsulates methods that ArcMap supplies when a tool control triggers completion of an action.
        /// </summary>
        private ICompletionNotify m_completionNotify;

        #region IToolControl Members

        /// <summary>
        /// Nothing to refresh; the combobox keeps its own state.
        /// </summary>
        public void ReloadControlView() { }

        protected override void OnCreated()
        {
            base.OnCreated();

            // create the visible control
            m_combobox = new KeyValueCombobox();
            // Drop-down list style restricts the user to the listed entries; the box is 150 by 20
            // pixels.
            m_combobox.SetMainAttributes("cmbCombobox", 0, 0, 150, 20, ComboBoxStyle.DropDownList, true);
            m_combobox.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        public bool OnDrop(esriCmdBarType barType)
        {
            // The control can only be placed on toolbars; menus and other bar types are refused.
            return (barType == esriCmdBarType.esriCmdBarTypeToolbar);
        }

        public void OnFocus(ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        /// <summary>
        /// The window handle for the associated win32 command user interface (UI) element.
        /// </summary>
        public int hWnd => m_combobox.Handle.ToInt32();

        /// <summary>
        /// Event notification that the index has changed.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic changes flagged as internal neither complete the host's pending action
            // nor switch tools.
            if (m_completionNotify != null && !m_combobox.IsInternalChange)
            {
                m_completionNotify.SetComplete();
                // The notifier is used once, then cleared until the host calls OnFocus again.
                m_completionNotify = null;
            }

            // The current command item for this command
            var commandItemUnderControl = OnControlSelectToolToActivate;
            if (commandItemUnderControl != null && !m_combobox.IsInternalChange)
            {
                // A demo-mode validation failure is swallowed, so the current tool simply stays
                // unchanged.
                var usage = GetAccessForDemoMode();
                try
                {
                    ValidateDemoMode(usage);
                    Context.CurrentTool = commandItemUnderControl;
                }
                catch { }
            }
        }

        /// <summary>
        /// Gets a value indicating the command that indicates the control will select. This should be overridden by derived classes.
        /// </summary>
        protected virtual ICommandItem OnControlSelectToolToActivate => null;

        /// <summary>
        /// Clicking does nothing; the work happens when the selection changes.
        /// </summary>
        protected override void OnClicked()
        {
        }
        #endregion
    }
}
