/*
 * Turns a command item into an interactive host tool. Clicking sets IsChecked to true. When the
 * host deactivates the tool and OnDeactivate agrees, IsChecked goes back to false, which also
 * clears Context.CurrentTool. The host reads the cursor handle from CurrentCursor, which
 * CursorName fills from an embedded resource. The mouse, key and refresh callbacks are empty
 * virtual hooks for subclasses.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.SystemUI;
using FenteLio.MelvoMex;
using Cursor = System.Windows.Forms.Cursor;

namespace Beldaza.Extension.Prototypes
{
    public abstract class BeldazaMxTool : BeldazaMxCommandItem, ITool
    {
        [XmlIgnore]
        public string CursorName
        {
            get { return m_cursorName; }

            set
            {
                m_cursorName = value;
                // A null or empty name is only stored, and the previous CurrentCursor is kept.
                if (!string.IsNullOrEmpty(m_cursorName))
                {
                    try
                    {
                        var assemblyResourceFilePath = GetType().Assembly.GetManifestResourceStream(m_cursorName);
                        if (assemblyResourceFilePath == null)
                        {
                            throw new InvalidOperationException("Not found resource at " + m_cursorName);
                        }

                        // A missing or unreadable resource is reported through
                        // Context.ShowErrorMessage instead of being thrown.
                        CurrentCursor = new Cursor(assemblyResourceFilePath);
                    }
                    catch (Exception ex)
                    {
                        Context.ShowErrorMessage(ex.ToString());
                    }
                }
            }
        }

        [XmlIgnore]
        public Cursor CurrentCursor { get; set; }

        /// <summary>
        /// Sealed so that every tool shares this state handling.
        /// </summary>
        protected sealed override bool IsChecked
        {
            get
            {
                return base.IsChecked;
            }

            set
            {
                // Setting the current value does nothing, so a repeated false does not clear
                // CurrentTool again.
                if (base.IsChecked == value)
                {
                    return;
                }

                try
                {
                    base.IsChecked = value;

                    // Only unchecking clears Context.CurrentTool. Checking sets no tool here.
                    if ((Extension != null) && (!value))
                    {
                        Context.CurrentTool = null;
                    }
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.ToString());
                }
            }
        }

        #region ITool Members

        #region COM Registration Function(s)
        /// <summary>
        /// BeldazaMxTool derives from BeldazaMxCommandItem, not BeldazaMxCommand, so it needs its own
        /// registration. The keys and categories match those of BeldazaMxCommand.
        /// </summary>
        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            //Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            //Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
            ControlsCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
            ControlsCommands.Unregister(regKey);
        }


        #endregion
        #endregion

        int ITool.Cursor
        {
            get
            {
                // Falls back to the default system cursor when no cursor was loaded. The IntPtr
                // handle is narrowed with ToInt32 for the COM interface.
                return (CurrentCursor == null) 
                    ? Cursors.Default.Handle.ToInt32() 
                    : CurrentCursor.Handle.ToInt32();
            }
        }

        bool ITool.Deactivate()
        {
            // Starts as true, so an exception from OnDeactivate still lets the tool deactivate.
            // For example, a throwing override yields true and IsChecked becomes false. Returning
            // false leaves the tool checked.
            bool actionResult = true;
            try
            {
                actionResult = OnDeactivate();
            }
            catch (Exception)
            {
            }

            if (actionResult)
            {
                IsChecked = false;
            }

            return actionResult;
        }

        public sealed override void OnClick()
        {
            // m_clicking drops a click that arrives while the previous one is still setting
            // IsChecked.
            if (!m_clicking)
            {
                m_clicking = true;
                try
                {
                    IsChecked = true;
                }
                catch (Exception e)
                {
                    // On failure the tool is also removed as the current tool.
                    Context.ShowErrorMessage(e.Message);
                    Context.CurrentTool = null;
                }
                m_clicking = false;
            }
        }

        /// <summary>
        /// The default accepts every deactivation. Override it and return false to keep the tool
        /// active.
        /// </summary>
        public virtual bool OnDeactivate()
        {
            return true;
        }

        /// <summary>
        /// Returning true tells the host the context menu event was handled.
        /// </summary>
        public virtual bool OnContextMenu(int x, int y)
        {
            return true;
        }

        public virtual void OnDblClick()
        {
        }

        public virtual void OnKeyDown(int keyCode, int shift)
        {
        }

        public virtual void OnKeyUp(int keyCode, int shift)
        {
        }

        public virtual void OnMouseDown(int button, int shift, int x, int y)
        {
        }

        public virtual void OnMouseMove(int button, int shift, int x, int y)
        {
        }

        public virtual void OnMouseUp(int button, int shift, int x, int y)
        {
        }

        public virtual void Refresh(int hdc)
        {
        }

        private string m_cursorName = string.Empty;
        private bool m_clicking = false;
    }
}
