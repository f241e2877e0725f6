/*
 * Implements the host's ICommand contract on top of BeldazaMxGuiEntity. The host calls OnCreate
 * with its application hook, which connects the item to the Beldaza extension. After that the host
 * polls Enabled and Checked, and both fall back to false when the extension is absent or anything
 * throws. Subclasses set the caption, message, tooltip, category and BitmapName.
 * GetAccessForDemoMode and ValidateDemoMode let subclasses decide whether a click may run under a
 * demo license.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using Beldaza.Core.Framework;
using FenteLio;
using FenteLio.License;
using MelvoMex.Utils;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Prototypes
{
    /// <summary>
    /// A BeldazaMxCommand implements an ArcMap.Command such as 
    /// 'SelectEditFeatures', 'Zoom In', or 'Export Map'.
    /// </summary>
    /// <example>
    /// 
    /// These commands are used via the ArcMap Customize Dialog:
    /// 
    /// reference: 'ArcGIS 9.1 Documentation/Extending ArcGIS/Nested Topics/ArcGIS Runtime Sample: ArcGIS Development Kit Help'
    /// URL: 'mk:@MSITStore:C:/Program%20Files/ArcGIS/Developer%20Kit%20Desktop10.0/DeveloperKit/Documentation/ArcGIS%20Runtime%20SDK%20for%20.NET/Documentation/DocSections/AlgCAExtensionCommandSample.htm'
    /// </example>
    public abstract class BeldazaMxCommandItem : BeldazaMxGuiEntity, ICommand
    {
        /// <summary>
        /// Setting the name loads the embedded bitmap at once. The name is a manifest resource
        /// name, e.g. "Beldaza.Extension.Controls.res.BeldazaHelpCommand.bmp".
        /// </summary>
        [XmlIgnore]
        public string BitmapName
        {
            get { return m_bitmapName; }

            // The name is stored before loading, so the getter returns it even when loading fails.
            // Errors are traced and logged rather than thrown, so subclass constructors keep
            // running. Because subclasses set this in their constructors, ButtonProgID is still
            // empty at that point and the log shows Invalid Bitmap: ''.
            protected set
            {
                m_bitmapName = value;
                try
                {
                    // GetType() is the concrete subclass, so the bitmap must be embedded in that
                    // class's assembly. A null stream means no resource has that name.
                    var assemblyResourceFilePath = GetType().Assembly.GetManifestResourceStream(m_bitmapName);
                    if (assemblyResourceFilePath == null)
                    {
                        throw
                            new Exception(string.Format("Can't get resource stream for path '{0}'", m_bitmapName));
                    }
                    m_iconBitmap.Bitmap = new System.Drawing.Bitmap(assemblyResourceFilePath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message, String.Format("Invalid Bitmap: '{0}'", ButtonProgID));
                    BeldazaLogManager.Current.GetLogger(typeof(BeldazaMxCommandItem)).
                        LogError(string.Format("Invalid Bitmap: '{0}'", ButtonProgID) + Environment.NewLine + ex);
                }
            }
        }

        public abstract void ResetCaptionMessageTooltip();

        public string Caption { get; protected set; }

        public string Category { get { return m_category; } protected set { m_category = value; } }

        public string Message { get; protected set; }

        public string Tooltip { get; protected set; }

        #region ICommand Members

        int ICommand.Bitmap
        {
            get
            {
                return m_iconBitmap.Hbitmap;
            }
        }

        int ICommand.HelpContextID
        {
            get { return 0; }
        }

        string ICommand.HelpFile
        {
            get { return string.Empty; }
        }

        protected virtual bool IsChecked { get; set; }

        bool ICommand.Checked
        {
            get
            {
                try
                {
                    // A disabled or not yet connected extension shows the item as unchecked,
                    // whatever IsChecked says.
                    if (Extension == null || !Extension.IsEnabled)
                    {
                        return false;
                    }

                    return IsChecked;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        bool ICommand.Enabled
        {
            get
            {
                try
                {
                    // Extension stays null until OnCreate has connected the item, so the item is
                    // disabled until then.
                    if (Extension == null)
                    {
                        return false;
                    }

                    return IsEnabled();
                }
                catch (Exception) // Since a command item might become invalid (as a com-object - for instance IMxApplication referenbce is lost)
                {
                    return false;
                }
            }
        }

        public abstract void OnClick();

        void ICommand.OnCreate(object hook)
        {
            // The as-cast turns a hook that is not an IMxApplication into null, and
            // OnMxEntityCreate then returns without connecting.
            OnMxEntityCreate(hook as ESRI.ArcGIS.ArcMapUI.IMxApplication);
        }

        #endregion

        protected FenteLio.License.DemoModeUsage GetAccessForDemoMode()
        {
            bool isDemoLicense;
            // If the license query throws, for example because Extension is null, the license is
            // treated as a demo license. With Extension null, CurrentProject is null too, so the
            // result is still NoDemoModeUsage.
            try
            {
                isDemoLicense = Extension.License.IsDemoLicense();
            }
            catch
            {
                isDemoLicense = true;
            }

            return ((isDemoLicense && CurrentProject != null) 
                ? CurrentProject.GetAccessForDemoMode() 
                : DemoModeUsage.NoDemoModeUsage);
        }

        protected virtual void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // DemoModeFull and DemoModeProhibited each throw DemoLicenseException with a different
            // message. Every other value passes. About and Help override this to let DemoModeFull
            // through.
            if (demoMode == DemoModeUsage.DemoModeFull)
            {
                throw new Core.License.Core.DemoLicenseException(Resources.DEMO_VERSION_LIMIT_EXCEEDED);
            }

            if (demoMode == DemoModeUsage.DemoModeProhibited)
            {
                throw new Core.License.Core.DemoLicenseException(Resources.DEMO_VERSION_FULL_PROHIBITION);
            }
        }

        protected virtual bool IsEnabled()
        {
            return Extension.IsEnabled;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so the bitmap holder already exists
        /// when a subclass constructor assigns BitmapName.
        /// </summary>
        private readonly SafeBitmap m_iconBitmap = new SafeBitmap(){ IsTransparentBackground = true };
        private string m_bitmapName = string.Empty;
    }
}
