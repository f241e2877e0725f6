/*
 * Wraps a single IIndividualLicenseChecker set by the subclass, together with a LicenseFileLocator
 * assigned internally. Initialize prepares the locator and then opens the checker with the
 * locator's current path. Most other members forward to that same checker, since the default and
 * active checkers are one field. Location changes reopen the file when the locator reports a new
 * location.
 */
using System.Xml.Serialization;
using FenteLio.License;
using Beldaza.LicenseProtector;
using System.Windows.Forms;

namespace Beldaza.Core.License.Core
{
    public abstract class MultilocationLicenseChecker : IMultilocationLicenseChecker, IManagingLicenseChecker
    {
        /// <summary>
        /// Default and active checker both return this field, so there is exactly one checker.
        /// </summary>
        private IIndividualLicenseChecker m_licenseChecker;

        #region ILicenseLocationProtector Members

        public bool HandlesLicenseLocation(LicenseLocation location)
        {
            // Returns false instead of throwing when no checker has been set yet.
            return m_licenseChecker != null && m_licenseChecker.HandlesLicenseLocation(location);
        }   
        #endregion


        internal LicenseFileLocator LicenseFileLocator{ get; set; }

        public void Initialize(LicenseLanguage language)
        {
            // The locator and checker must both be assigned before this call. The locator is
            // initialized first so its defaults exist.
            LicenseFileLocator.Initialize();
            DefaultLicenseChecker.Initialize(language, LicenseFileLocator.LicenseFilePath);         
        }

        public void UpdateLicenseFile(LicenseLanguage language)
        {
            var currentFilePath = LicenseFileLocator.LicenseFilePath;
            
            // An unchanged path returns early. Otherwise sessions are ended and the checker is
            // fully reinitialized, rebuilding its GUI settings as well.
            if(currentFilePath == DefaultLicenseChecker.LicenseFilePath)
            {
                return;
            }

            DefaultLicenseChecker.TerminateAllLicenseSession();
            DefaultLicenseChecker.Initialize(language, currentFilePath);
        }


        [XmlIgnore]
        public LicenseLocation ActiveLicenseLocation { get; protected set;}


        [XmlIgnore]
        public string Caption { get; protected set; }

        public void UpdateToNewLicenseLocation()
        {
            // Unlike UpdateLicenseFile, this reopens even when the path is unchanged and does not
            // rebuild the activation settings.
            DefaultLicenseChecker.ChangeLicenseFile(LicenseFileLocator.LicenseFilePath);
        }

        protected void SetLicenseChecker(IIndividualLicenseChecker licenseChecker)
        {
            m_licenseChecker = licenseChecker;
        }

        public IIndividualLicenseChecker this[LicenseLocation location]
        {
            get 
            {
                // Returns null for locations the checker does not handle.
                return HandlesLicenseLocation(location) ? m_licenseChecker : null;
            }
        }

        protected IIndividualLicenseChecker DefaultLicenseChecker
        {
            get
            {
                return m_licenseChecker;
            }
        }

        public IIndividualLicenseChecker ActiveLicenseChecker
        {
            get { return m_licenseChecker; }
        }

        protected void HandleLicenseLocationChanges()
        {
            // The file is reopened only when the locator reports that the location changed.
            if(LicenseFileLocator.UpdateCurrentLicenseLocation())
            {
                UpdateToNewLicenseLocation();
            }   
        }

        #region Easyly Forwarded methods

        public string GetLicenseVersion()
        {
            return DefaultLicenseChecker.GetLicenseVersion();
        }


        public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType)
        {
            return ActiveLicenseChecker.RequestDisposableLicense(moduleType);
        }

        public void TerminateAllLicenseSession()
        {
            ActiveLicenseChecker.TerminateAllLicenseSession();
        }

        public virtual void ShowLicenseViewer(IWin32Window parentWindow)
        {
            ActiveLicenseChecker.ShowLicenseViewer(parentWindow);
        }

        public virtual void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        {
        }

        public bool HandlesModuleType(LicenseModuleType moduleType)
        {
            return ActiveLicenseChecker.HandlesModuleType(moduleType);
        }

        public string DefaultLocalLicenseFileName
        {
            get { return LicenseFileLocator.LicenseFileName; }
        }

        #endregion
    }
}
