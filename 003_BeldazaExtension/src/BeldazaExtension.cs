using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.ArcMapUI;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Xml.Serialization;
using Beldaza.Core;
using Beldaza.Core.Framework;
using Beldaza.Core.License;
using Beldaza.Extension.Prototypes;
using FenteLio;
using FenteLio.License;
using MelvoMex.Utils;

namespace Beldaza.Extension
{
/// <summary>
/// Summary description for BeldazaExtension.
/// </summary>
[ComVisible(true)]
[Guid("EFFD6C34-C356-4333-9482-1BCDC5894C4B"),
ClassInterfaceAttribute(ClassInterfaceType.None)]
[ProgId("Beldaza.Extension.BeldazaExtension")]
public partial class BeldazaExtension : ArcGisExtension, IExtension, IExtensionConfig, IBeldazaExtension
{
    /// <summary>
    /// This has the same value as the Guid attribute on the class, and PROG_ID matches the ProgId
    /// attribute. Keep each pair in step.
    /// </summary>
    public const string GUID = "EFFD6C34-C356-4333-9482-1BCDC5894C4B";
    public const string PROG_ID = "Beldaza.Extension.BeldazaExtension";

    #region Constants

    private const string BELDAZA_EXTENSION_NAME = "BELDAZA Extension";

    #endregion

    #region Class Members

    private FenteLio.MelvoMex.ISmartDocumentEvents m_documentEvents;


    #endregion

    #region Constructor, Destructor

    /// <summary>
    /// Constructor for the extension. Perform your initialization here.
    /// </summary>
    public BeldazaExtension()
    {
        ApplicationDescription = new BeldazaApplicationDescription();
        // The reject proxy keeps License non-null before Startup and after Shutdown. Application
        // stays null until Startup creates it.
        License = new LicenseRejectProxy();
    }


    #endregion

    #region IExtension

    /// <summary>
    /// Application description
    /// </summary>
    private IBeldazaApplicationDescription ApplicationDescription { get; set; }

    /// <summary>
    /// Core-module functionality
    /// </summary>
    public IBeldazaApplication Application { get; private set; }

    /// <summary>
    /// ArcGIS license handler
    /// </summary>
    public FenteLio.License.ILicenseProxy License { get; private set; }

    /// <summary>
    /// Identifier, whether the extension has been enabled
    /// </summary>
    public bool IsEnabled { get; private set; }

    /// <summary>
    /// Identifier, whether the extension has been intialized successfully
    /// </summary>
    private bool IsInitialized { get; set; }

    /// <summary>
    /// Name of the extension. This will show up in the Extensions dialog.
    /// </summary>
    public string Name
    {
        get { return BELDAZA_EXTENSION_NAME; }
    }

    /// <summary>
    /// This is the first event called after the extension is created. Put your startup code here.
    /// </summary>
    /// <param name="initializationData">A pointer to the ArcMap application object.</param>
    public void Startup(ref object initializationData)
    {
        // Startup leaves IsEnabled as it was on entry. It is forced true only while startup runs
        // and is restored in the finally block, whether or not startup succeeds.
        bool wasEnabled = IsEnabled;

        // Set the status of the extension to ready so it will show up in Tools->Customize
        IsEnabled = true;

        try
        {
            CultureProvider.Default = new BeldazaCultureProvider();
            // This is set before the application object is created, so later resource lookups on
            // this thread use the provider's UI culture.
            Thread.CurrentThread.CurrentUICulture = CultureProvider.Default.GetUiCulture();


            BeldazaApplicationContext appContext = new BeldazaApplicationContext((IApplication)initializationData);

            Application = CreateApplication(appContext);
            SetUpDocumentEvent();
            License = new LicenseProxy(this);

            // Check for application updates
            Application.CheckForUpdates();

            IsInitialized = true;
        }
        catch (System.Exception ex)
        {
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogError(ex);
            // A failed startup leaves IsInitialized false, so State reports esriESDisabled. If the
            // failure came before the LicenseProxy was built, License stays the reject proxy and
            // every licence check returns false.
            IsInitialized = false;
        }
        finally
        {
            IsEnabled = wasEnabled;
        }
    }

    /// <summary>
    /// This is the last event called after the extension is destroyed.
    /// </summary>
    public void Shutdown()
    {
        BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogInfo("Extension has been shut down");

        // One try covers every release step, so an exception in one step skips the steps after it
        // and is only logged.
        try
        {
            if (License is IDisposable)
            {
                ((IDisposable)License).Dispose();
            }
            // The reject proxy replaces the disposed one, so later licence queries answer "not
            // licensed" instead of reaching released tokens.
            License = new LicenseRejectProxy();

            // Dispose all custom elements
            if (m_documentEvents != null)
            {
                m_documentEvents.Release();
            }

            if (Application != null)
            {
                (Application as IDisposable).Dispose();
            }
            Application = null;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex);
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogError(ex);
        }
    }

    /// <summary>
    /// Shows about box of the application
    /// </summary>
    public void ShowAbout()
    {
        Application.ShowAbout(this);
    }

    /// <summary>
    /// Creates new instance of application object
    /// </summary>
    /// <param name="mxApplicationContext">Context of the application</param>
    /// <returns>New instance of BeldazaApplication</returns>
    private static Beldaza.Core.BeldazaApplication CreateApplication(BeldazaApplicationContext mxApplicationContext)
    {
        BeldazaApplication result = new BeldazaApplication { ApplicationContext = mxApplicationContext };

        result.LoadSettings();

        return result;
    }

    /// <summary>
    /// Assembly resolve handler; resolves no assembly
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="args">Arguments of the evnt</param>
    /// <returns>Always null</returns>
    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
        return null;
    }



    /// <summary>
    /// Description that will be given for each dll.
    /// </summary>
    public string Description
    {
        get { return ApplicationDescription.ApplicationDescription; }
    }

    /// <summary>
    /// Product name thet will be given for each dll.
    /// </summary>
    public string ProductName
    {
        get { return ApplicationDescription.ProductName; }
    }

    /// <summary>
    /// Application state represents, whether or not command item has been enabled
    /// </summary>
    private esriExtensionState ExtensionState { get; set; }

    /// <summary>
    /// Extension state. 
    /// </summary>
    [XmlIgnore]
    public esriExtensionState State
    {
        get
        {
            // Until startup succeeds, the host always sees esriESDisabled, whatever state it last
            // set.
            return IsInitialized ? ExtensionState : esriExtensionState.esriESDisabled;
        }
        set
        {
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogInfo(string.Format("Extension state has been attempted to be set to {0}", value));
            try
            {
                // Check license status, and set the status of the extension to ready
                bool isLicensed = License.IsLicensed();

                // The requested state is stored only when the core licence is allowed; otherwise
                // esriESNotLicensed is stored. This also happens before initialization, but
                // IsEnabled is left untouched then.
                this.ExtensionState = isLicensed ? value : esriExtensionState.esriESNotLicensed;

                if (!IsInitialized)
                {
                    return;
                }

                // IsEnabled becomes true only for a licensed request to enable. Every other
                // request disables.
                if (value == esriExtensionState.esriESEnabled && isLicensed)
                {
                    IsEnabled = true;
                }
                else
                {
                    IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // If the licence query throws, ExtensionState and IsEnabled keep their previous
                // values.
                BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogError(ex);
            }
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogInfo(string.Format("Extension state has been to {0}", ExtensionState));
        }
    }

    /// <summary>
    /// Determines, whether the core part is licensed. If not, the extension state is set to not licensed.
    /// </summary>
    /// <returns>True if so, otherwise false</returns>
    public bool IsLicensed()
    {
        bool licensed = false;
        try
        {
            // A licence check that throws counts as unlicensed.
            licensed = License.IsLicensed();
        }
        catch (Exception ex)
        {
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogWarning(ex.ToString());
            Trace.WriteLine(ex);
        }

        if (!licensed)
        {
            // This goes through the State setter, which queries the licence again and stores
            // esriESNotLicensed.
            State = esriExtensionState.esriESNotLicensed;
            return false;
        }
        return true;
    }

    #region Private inner class - LicenseStatus

    /// <summary>
    /// Plain holder for the values returned by GetLicenseStatus.
    /// </summary>
    private class LicenseStatus : ILicenseStatus
    {
        /// <summary>
        /// Type of emitted license
        /// </summary>
        public BeldazaLicenseType LicenseType { get; set; }

        /// <summary>
        /// Textual description of license
        /// </summary>
        public string LicenseDescription { get; set; }

        /// <summary>
        /// Looked up module type
        /// </summary>
        public LicenseModuleType Module { get; set; }
    }

    #endregion

    #region License part

    /// <summary>
    /// Holds one disposable token each for the Core and Cosmo modules. The licence checker is
    /// initialized before any token is requested.
    /// </summary>
    private class LicenseProxy : ILicenseProxy, IDisposable
    {
        #region Instance Members

        /// <summary>
        /// Current owner of this proxy
        /// </summary>
        readonly BeldazaExtension m_extension;

        /// <summary>
        /// License checker
        /// </summary>
        readonly IMainLicenseChecker m_licenseChecker;

        /// <summary>
        /// Core's license token
        /// </summary>
        ILicenseToken m_coreToken;

        /// <summary>
        /// Cosmo's license token
        /// </summary>
        ILicenseToken m_cosmoToken;

        #endregion

        #region Constructor, destructor

        /// <summary>
        /// Instantiates license proxy assigned to given extension
        /// </summary>
        /// <param name="extension">Extension to be managed</param>
        public LicenseProxy(BeldazaExtension extension)
        {
            m_extension = extension;


            m_licenseChecker = new MainLicenseChecker();
            m_licenseChecker.Initialize();
            InitializeTokens();
        }

        private void InitializeTokens()
        {
            m_coreToken = m_licenseChecker.RequestDisposableLicense(LicenseModuleType.Core);
            m_cosmoToken = m_licenseChecker.RequestDisposableLicense(LicenseModuleType.Cosmo);
        }

        private void FreeTokens()
        {
            FreeToken(ref m_coreToken);
            FreeToken(ref m_cosmoToken);
        }

        /// <summary>
        /// The field is nulled through ref, so freeing twice (Dispose after a refresh, say)
        /// disposes each token only once.
        /// </summary>
        private void FreeToken(ref ILicenseToken token)
        {
            if (token != null) token.Dispose();
            token = null;
        }
        #endregion

        #region Implementation of ILicenseProxy

        /// <summary>
        /// Retrieves information about loaded license including textual description and other information
        /// </summary>
        /// <returns>Object holding the license description</returns>
        public ILicenseStatus GetLicenseStatus()
        {
            LicenseStatus result = new LicenseStatus { Module = LicenseModuleType.Core };

            bool isProduction = !IsDemoLicense();
            bool isCore = IsLicensed();
            // Core allowed and not demo gives Production. Core allowed in demo mode gives Demo.
            // Core not allowed gives Unlicensed, whatever the demo flag says.
            if (isProduction && isCore)
            {
                result.LicenseType = BeldazaLicenseType.Production;
            }
            else if (!isProduction && isCore)
            {
                result.LicenseType = BeldazaLicenseType.Demo;
            }
            else
            {
                result.LicenseType = BeldazaLicenseType.Unlicensed;
            }
            // The description stays null when there is no core token.
            if (m_coreToken != null)
            {
                result.LicenseDescription = m_coreToken.LicenseDescription;
            }
            return result;
        }

        /// <summary>
        /// Indicates, whether the current license allows the core part
        /// </summary>
        /// <returns>True if so, otherwise false</returns>
        public bool IsLicensed()
        {
            return m_coreToken.Allowed;
        }

        /// <summary>
        /// Indicates, whether the current license allows the COSMO-Chart part
        /// </summary>
        /// <returns>True if so, otherwise false</returns>
        public bool IsCosmoLicensed()
        {
            return m_cosmoToken.Allowed;
        }

        /// <summary>
        /// Shows dialog asking for new license
        /// </summary>
        public void ShowLicenseDialog()
        {
            ExecuteLicenseChangingAction(DoShowLicenseDialog);
        }

        /// <summary>
        /// Do shows license dialog. Called directly or through ExexuteLicenseChancingAction
        /// </summary>
        private void DoShowLicenseDialog()
        {
            m_licenseChecker.ShowLicenseFileActivationDialog(m_extension.Application.ApplicationContext.ApplicationWnd);
            RefreshTokens();
        }


        /// <summary>
        /// Shows license properties
        /// </summary>
        public void ShowLicenseInfoDialog()
        {
            ExecuteLicenseChangingAction(DoShowLicenseInfoDialog);
        }

        /// <summary>
        /// Do shows license info dialog. Called directly or through ExexuteLicenseChancingAction
        /// </summary>
        private void DoShowLicenseInfoDialog()
        {
            m_licenseChecker.ShowLicenseViewer(m_extension.Application.ApplicationContext.ApplicationWnd);
            RefreshTokens();
        }

        private void ExecuteLicenseChangingAction(Action action)
        {
            // The project is read before the action runs, so the check reflects whether a project
            // was open when the licence changed.
            IBeldazaProject currentProject = null;
            if (m_extension.Application.ProjectRepository != null)
            {
                currentProject = m_extension.Application.ProjectRepository.CurrentProject;
            }
            ILicenseStatus before = GetLicenseStatus();

            action.Invoke();
            ILicenseStatus after = GetLicenseStatus();

            if (currentProject == null)
            {
                return; //just suppress license changing information when there is no opened project
            }

            // Messages appear only when the licence type or description changed. Demo shows the
            // demo notice, followed by a blank line and the description when there is one.
            // Unlicensed shows only a non-empty description. Production shows nothing.
            if (after.LicenseType != before.LicenseType || after.LicenseDescription != before.LicenseDescription)
            {
                if (after.LicenseType == BeldazaLicenseType.Demo)
                {
                    if (string.IsNullOrEmpty(after.LicenseDescription))
                    {
                        m_extension.Application.ApplicationContext.ShowInfoMessage(Beldaza.Core.Properties.Resources.PROJECT_IS_OPENED_AS_DEMO);
                    }
                    else
                    {
                        m_extension.Application.ApplicationContext.ShowInfoMessage(Beldaza.Core.Properties.Resources.PROJECT_IS_OPENED_AS_DEMO + Environment.NewLine + Environment.NewLine + after.LicenseDescription);
                    }
                }
                else if (after.LicenseType == BeldazaLicenseType.Unlicensed && !string.IsNullOrEmpty(after.LicenseDescription))
                {
                    m_extension.Application.ApplicationContext.ShowInfoMessage(after.LicenseDescription);
                }
            }
        }

        /// <summary>
        /// Gets license version as string value
        /// </summary>
        public string LicenseVersion
        {
            get
            {
                return m_licenseChecker.GetLicenseVersion();
            }
        }

        private void RefreshTokens()
        {
            // Tokens are released before the licence file is updated and requested again
            // afterwards, so the new tokens come from the updated file. In between, both fields
            // are null.
            FreeTokens();
            m_licenseChecker.UpdateLicenseFile();
            InitializeTokens();
        }
        #endregion

        public bool IsDemoLicense()
        {
            return m_coreToken.IsDemoMode;
        }

        public void Dispose()
        {
            // Tokens are freed before the licence sessions are terminated.
            FreeTokens();

            if (m_licenseChecker != null) m_licenseChecker.TerminateAllLicenseSession();
        }
    }

    /// <summary>
    /// Null-object proxy that reports no licence, demo mode and an empty version. Its dialog
    /// methods do nothing.
    /// </summary>
    private class LicenseRejectProxy : ILicenseProxy
    {
        public bool IsLicensed()
        {
            return false;
        }
        public bool IsCosmoLicensed()
        {
            return false;
        }

        /// <summary>
        /// Retrieves information about loaded license including textual description and other information
        /// </summary>
        /// <returns>Object holding the license description</returns>
        public ILicenseStatus GetLicenseStatus()
        {
            return new LicenseStatus { LicenseType = BeldazaLicenseType.Unlicensed, LicenseDescription = String.Empty };
        }

        public void ShowLicenseDialog()
        {
        }

        public void ShowLicenseInfoDialog()
        {
        }

        public bool IsDemoLicense()
        {
            return true;
        }

        public string LicenseVersion
        {
            get
            {
                return String.Empty;
            }
        }
    }
    #endregion

    /// <summary>
    /// Determines the state of the extension dependent from rasterDataSource.
    /// </summary>
    /// <param name="rasterDataSource">RasterDataSource, which has to be checked.</param>
    /// <returns>True, if necessary licensing has been granted. Otherwise, false.</returns>
    public bool IsRasterDataSourceLincensed(RasterDataSource rasterDataSource)
    {
        // This check is outside the try, so an exception from it reaches the caller. The reject
        // proxy reports demo, so before startup completes every source is refused.
        if (License.IsDemoLicense())
        {
            return false;//Licence Demo not used for extension.
        }

        bool lincenseGranted = false;
        try
        {
            // Only Cosmo needs its own module token. Every other source is granted once a non-demo
            // licence is present.
            if (rasterDataSource == RasterDataSource.Cosmo)
                lincenseGranted = License.IsCosmoLicensed();//is cosmo module licensed?
            else
                lincenseGranted = true; // default: granted by the production licence
        }
        catch (Exception ex)
        {
            // A failing Cosmo check is logged and treated as not granted.
            BeldazaLogManager.Current.GetLogger(typeof(BeldazaExtension)).LogWarning(ex.ToString());
            Trace.WriteLine(ex);
        }
        return lincenseGranted;
    }

    /// <summary>
    /// Hooks the handlers below to the host's document events
    /// </summary>
    private void SetUpDocumentEvent()
    {
        m_documentEvents = Application.ApplicationContext.CreateDocumentEvents();
        m_documentEvents.NewDocument += OnNewDocument;
        m_documentEvents.OpenDocument += OnOpenDocument;
        m_documentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
    }

    /// <summary>
    /// Application new project request handler
    /// </summary>
    private void OnNewDocument()
    {
        // When unlicensed, this check also sets State to esriESNotLicensed before returning.
        if (!IsLicensed())
        {
            return;
        }

        Application.ProjectRepository.OnNewDocument();
        // The Help menu entries are added only after the repository has handled the document.
        UpdateExistingToolbars();
    }

    /// <summary>
    /// Application project opening handler
    /// </summary>
    private void OnOpenDocument()
    {
        if (!IsLicensed())
        {
            return;
        }
        Application.ProjectRepository.OnOpenDocument();
        UpdateExistingToolbars();
    }

    /// <summary>
    /// Application pre-project-closing handler
    /// </summary>
    /// <returns>True if cancel the request, otherwise false</returns>
    private bool OnBeforeCloseDocument()
    {
        // There is no licence check here. It returns true to cancel closing, and it requires
        // Application to exist.
        return Application.ProjectRepository.OnBeforeCloseDocument();
    }

    /// <summary>
    /// Reload command bars to actualize ArcMap content
    /// </summary>
    private void UpdateExistingToolbars()
    {
        ICommandBar mainBar = Application.ApplicationContext.GetCommandItem("esriArcMapUI.MxMenuBar", noRecurse: true, noCreate: true, subtype: -1) as ICommandBar;
        if (mainBar != null)
        {
            UID helpSearchUid = new UIDClass { Value = "esriArcMapUI.MxHelpMenu" };
            ICommandBar helpBar = mainBar.Find(helpSearchUid, true) as ICommandBar;
            if (helpBar != null)
            {
                AddCommandToCommandBar(helpBar, "Beldaza.Extension.Controls.AboutCommand");
                AddCommandToCommandBar(helpBar, "Beldaza.Extension.Controls.HelpCommand");
            }
        }
    }

    /// <summary>
    /// Adds command of the given type to the given command bar
    /// </summary>
    /// <param name="commandBar">Command bar to be updated</param>
    /// <param name="className">Command class name</param>
    private void AddCommandToCommandBar(ICommandBar commandBar, string className)
    {
        UID uid = new UIDClass { Value = className };
        // Adding only when the command is missing keeps repeated document events from duplicating
        // the About and Help entries.
        if (commandBar.Find(uid) == null)
        {
            commandBar.Add(uid, CommonUtils.Missing);
        }
    }


    #endregion
}
}
