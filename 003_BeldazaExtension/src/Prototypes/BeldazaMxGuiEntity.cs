/*
 * Base for every host GUI item. It holds the link to the Beldaza extension and derives the
 * application, its context and the current project from it. OnMxEntityCreate must run first: it
 * records the ProgID from the class's ProgId attribute, looks up the extension through a
 * BeldazaApplicationContext built from the hook, and then calls OnCreated. Until then, Extension
 * is null, Application and CurrentProject return null, and Context throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using Beldaza.Core.Framework;
using Beldaza.Extension.Properties;
using FenteLio;
using MelvoMex.Utils;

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
    public abstract class BeldazaMxGuiEntity
    {
        protected static string DEFAULT_CATEGORY
        {
            // Read from resources on each access, so it follows the current UI culture.
            get { return Resources.BELDAZA_CATEGORY; }
        }

        protected BeldazaMxGuiEntity()
        {
            Name = string.Empty;
            ButtonProgID = string.Empty;
            // Runs before any subclass constructor body, so captions and categories read from
            // resources there use this UI culture. It changes the culture of the whole calling
            // thread.
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureProvider.Default.GetUiCulture();
        }

        protected IBeldazaExtension Extension { get; private set; }

        protected IBeldazaApplication Application
        {
            get
            {
                if (Extension == null) 
                {
                    return null;
                }

                return Extension.Application;
            }
        }

        protected IBeldazaApplicationContext Context
        {
            get { return Extension.Application.ApplicationContext; }
        }

        public string Name { get; protected set; }

        [XmlIgnore]
        public string ButtonProgID { get; private set; }

        protected void OnMxEntityCreate(IMxApplication hook)
        {
            // A null hook leaves Extension null and ButtonProgID empty.
            if (hook == null)
            {
                return;
            }
            try
            {
                DeriveButtonProgIdFromClassAttributes();
                var context = new BeldazaApplicationContext(hook as IApplication);
                Extension = context.GetBeldazaExtension();
                // OnCreated runs only after Extension is set. A failure in any step is logged and
                // swallowed, so the host's OnCreate never throws.
                OnCreated();
            }
            catch (Exception exception)
            {
                BeldazaLogManager.Current.GetLogger(typeof (BeldazaMxGuiEntity)).LogError(exception);
                Trace.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// Reads the ProgId attribute of the concrete class, e.g.
        /// "Beldaza.Extension.Controls.HelpCommand".
        /// </summary>
        private void DeriveButtonProgIdFromClassAttributes()
        {
            // The lookup includes the concrete class's ProgId attribute. If no attribute is found,
            // reading Value throws, and OnMxEntityCreate stops before the extension lookup.
            var attributes = TypeDescriptor.GetAttributes(this);
            var progIdAttribute = (ProgIdAttribute) attributes[typeof(ProgIdAttribute)];
            ButtonProgID = progIdAttribute.Value;
        }

        protected virtual void OnCreated()
        {
        }

        public void CurrentProjectChanged()
        {
            try
            {
                // Project change notifications reach subclasses only while the extension is
                // connected and enabled. Exceptions from subclasses are logged, not rethrown.
                if (Extension != null && Extension.IsEnabled)
                {
                    OnCurrentProjectChanged();
                }
            }
            catch (Exception exception)
            {
                BeldazaLogManager.Current.GetLogger(typeof(BeldazaMxGuiEntity)).LogError(exception);
                Trace.WriteLine(exception.ToString());
            }
        }

        protected virtual void OnCurrentProjectChanged()
        {
        }

        protected IBeldazaProject CurrentProject
        {
            get
            {
                if (Extension == null || Application == null) 
                {
                    return null;
                }
                return Application.ProjectRepository.CurrentProject;
            }
        }

        public void ResetCategory()
        {
            m_category = DEFAULT_CATEGORY;
        }

        /// <summary>
        /// Backs Category in BeldazaMxCommandItem and is set by ResetCategory.
        /// </summary>
        protected string m_category = string.Empty;
    }
}
