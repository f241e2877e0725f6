/*
 * Implements license checking against a single license file by delegating every file, key and GUI
 * operation to an ISmartLicenseProtector. Initialize must run first: it sets the GUI language,
 * builds the activation settings through the subclass, configures the protector GUI, and opens the
 * file with a read key supplied by the subclass keyholder. The resulting status is kept in
 * m_licenseFileOpeningResult. Requests pass through RequestDisposableLicense, which turns every
 * failure into a forbidding token from TokenFactory. Tokens for concurrent modules keep a
 * reference to this checker, and their Dispose calls StopLicense to release the concurrent seat.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Beldaza.Core.Properties;
using FenteLio.License;
using Beldaza.LicenseProtector;

namespace Beldaza.Core.License.Core
{
    /// <summary>
    /// This class serves as a base class for an individual license check consisting of a single license file.
    /// </summary>
#pragma warning disable 659
    public abstract class IndividualLicenseChecker : IIndividualLicenseChecker, ILicenseChecker, ILicenseActivator
#pragma warning restore 659
    {
        #region Constants
        /// <summary>
        /// GetModuleTypeValue results are compared with these codes. YES_NO modules can report
        /// ModuleIsNo and so be refused, while CONCURRENT modules are tracked, counted and released
        /// on dispose.
        /// </summary>
        private const string YES_NO_MODULE_TYPE_STRING = "Y";
        private const string CONCURRENT_MODULE_TYPE_STRING = "R";
        #endregion

        #region Fields
        /// <summary>
        /// Every protector call in this class goes through this field, so swapping it with
        /// SetProtectorForTest redirects all of them.
        /// </summary>
        protected ISmartLicenseProtector m_licenseProtector = null;
        protected ProductActivationSettings m_activationSettings = null;
        /// <summary>
        /// Holds the status of the last file open. It is read by each non-full-client request and
        /// by ShowLicenseViewer, and stays null until Initialize or ChangeLicenseFile has run.
        /// </summary>
        protected ISmartLicenseProtectorStatus m_licenseFileOpeningResult;
        /// <summary>
        /// The base class never assigns this, so a subclass must fill it before any module lookup;
        /// otherwise LocateModuleDescription dereferences null.
        /// </summary>
        protected LicenseModuleCollection m_modules=null;
        #endregion

        #region Overridden Abstract methods

        /// <summary>
        /// Subclass hook called only after the base checks in RequestLicenseUnsafe. Exceptions
        /// thrown here are turned into forbidding tokens by RequestDisposableLicense.
        /// </summary>
        protected abstract ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType);
        protected abstract String MainModuleName { get; }
        protected abstract String ProjectName { get;  }
        protected abstract IKeyholder CreateKeyholder();
        protected abstract ProductActivationSettings ConstructActivationSettings();

        #endregion
        
        #region Constructor/Initialization

        /// <summary>
        /// Creates the protector and a token factory bound to this checker. No file is opened until
        /// Initialize runs.
        /// </summary>
        protected IndividualLicenseChecker(LicenseLocation location)
        {
            LicenseLocation = location;
            m_licenseProtector = new SmartLicenseProtector();
            TokenFactory = new LicenseTokenFactory(this);
        }

        protected IndividualLicenseChecker()
            :this(LicenseLocation.Default)
        {
        }

        internal void SetProtectorForTest(ISmartLicenseProtector licenseProtector)
        {
            m_licenseProtector = licenseProtector;
        }

        /// <summary>
        /// The order matters: InitializeDefaultGui needs the settings built just before it, and the
        /// file is opened last so the GUI is configured first. A missing read key throws from here
        /// rather than being stored as a status.
        /// </summary>
        public virtual void Initialize(LicenseLanguage language,string licenseFilePath)
        {
            SetLicensingGuiLanguage(language);

            m_licenseProtector.KeepTrackOfTampering = false;

            m_activationSettings = ConstructActivationSettings();
                       
            InitializeDefaultGui(m_activationSettings);

            SetAndOpenLicenseFile(licenseFilePath);      
        }

        /// <summary>
        /// Ends the sessions of the old file before reopening, so concurrent seats taken from it
        /// are not left open. Activation settings and GUI are not rebuilt.
        /// </summary>
        public void ChangeLicenseFile(string licenseFilePath)
        {
            TerminateAllLicenseSession();

            SetAndOpenLicenseFile(licenseFilePath);
        }

        #endregion

        #region Properties

        public LicenseLocation LicenseLocation { get; private set; }
        internal LicenseTokenFactory TokenFactory { get; private set; }
        protected bool AdvancedReading { get; set; }

        #endregion

        #region LicenseFile opening

        /// <summary>
        /// The path must be stored first, because PrepareLicenseReadingParameters reads
        /// LicenseFilePath. A failed open is stored as a status, not thrown.
        /// </summary>
        private void SetAndOpenLicenseFile(string licenseFilePath)
        {
            LicenseFilePath = licenseFilePath;
            m_licenseFileOpeningResult = OpenLicenseFile();   
        }

        #endregion
        
       
        #region License Request
        
        /// <summary>
        /// Never throws. A LicenseException message becomes the token description, and any other
        /// exception is prefixed with the general error text.
        /// </summary>
        public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType)
        {
            try 
            {
                return RequestLicenseUnsafe(moduleType);
            }
            catch(LicenseException licenseEx)
            {
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType) { Description = licenseEx.Message });
            }
            catch(Exception ex)
            {
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType) { Description = Resources.GENERAL_ERROR_REQUESTING_LICENSE + ex.Message});
            }
        }

        /// <summary>
        /// FullClient skips the file-status and module-table checks and goes straight to the
        /// subclass. Other types get a forbidding token carrying the opening status when the file
        /// did not fully open or the type is missing from m_modules.
        /// </summary>
        private ILicenseToken RequestLicenseUnsafe(LicenseModuleType moduleType)
        {
            if (moduleType != LicenseModuleType.FullClient)
            {
                bool invalidModuleType = IsInvalidModuleType(moduleType);

                if (!m_licenseFileOpeningResult.IsEntirelyPassed || invalidModuleType)
                {
                    return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), m_licenseFileOpeningResult);
                }
            }

            return RequestValidModuleLicenseUnsafe(moduleType);
        }

        /// <summary>
        /// Validates the module, lets demo results continue, and checks tampering for time-limited
        /// modules. The module type code then decides whether it is refused, tracked as concurrent,
        /// or allowed. Example: a module with code R that validates as demo gives a demo token with
        /// LocalFileConcurrent and tracking on, so disposing it releases the seat.
        /// </summary>
        protected ILicenseToken ValidateModuleForLicensedApplication(LicenseModuleType moduleType,string moduleName)
        {
            ISmartLicenseProtectorStatus result = m_licenseProtector.Validate(moduleName);
            var definition = new LicenseTokenDefinition(moduleType,moduleName) {LicenseLocation = LicenseLocation.LocalFile};

            //Special case for reading demo licenses.
            if (!result.IsEntirelyPassed && !result.IsDemo)
            {
                // This uses a fresh definition without a module name or LocalFile location, so the
                // refused token has nothing to release on dispose.
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), result);
            }

            bool isDemo = result.IsDemo;
            // Only time-limited modules need the extra tamper check.
            if (IsModuleTimeLimited(moduleName))
            {
                var tamperStatus = m_licenseProtector.ValidateLicenseTampering();
                if (!tamperStatus.IsEntirelyPassed)
                {
                    return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), tamperStatus);
                }
            }


            string typeString = GetModuleTypeValue(moduleName);

            if(typeString == YES_NO_MODULE_TYPE_STRING)
            {
                // Validates again and refuses only on the ModuleIsNo code, adding a readable
                // description to the definition.
                if (m_licenseProtector.Validate(moduleName).Code == SmartLicenseProtectorStatusCode.ModuleIsNo)
                {
                    definition.Description = Resources.MODULE_IS_NOT_ACCESSIBLE;
                    return TokenFactory.CreateForbiddingToken(definition);
                }
            }
            else if (typeString == CONCURRENT_MODULE_TYPE_STRING)
            {
                // Turning tracking on makes the factory give the token this checker as owner, so
                // Dispose reaches StopLicense.
                definition.LicenseLocation = LicenseLocation.LocalFileConcurrent;
                definition.KeepTrackOfThisLicense = true;
            }

            // Demo status takes precedence, so a demo license that passed the checks above still
            // yields a demo token rather than an allowed one.
            return isDemo ? TokenFactory.CreateDemoToken(definition) : TokenFactory.CreateAllowedToken(definition);
            
        }

        /// <summary>
        /// Throws for non-concurrent modules. The module value is parsed as an int, and TryParse
        /// leaves count at 0 when parsing fails. For example, "5" gives 5 and "" gives 0.
        /// </summary>
        protected int GetConcurrentLicensesCount(LicenseModuleType moduleType, string moduleName)
        {
            if (GetModuleTypeValue(moduleName) != CONCURRENT_MODULE_TYPE_STRING)
            {
                throw new LicenseException("This method is applicable to concurrent licenses only");                
            }

            int count;
            Int32.TryParse(GetModuleValue(moduleName),out count);
            return count;                        
        }

        protected bool IsLicenseTempered()
        {
            return m_licenseProtector.IsLicenceTampered;
        }

        protected bool IsModuleTimeLimited(string moduleName)
        {
            return m_licenseProtector.IsTimeLimited(moduleName);
        }

        #endregion

        #region LicenseFile Reading

        protected ISmartLicenseProtectorStatus OpenLicenseFile()
        {
            var readingParameters = PrepareLicenseReadingParameters();

            return PrepareLicenseFileForReading(readingParameters);
        }

        /// <summary>
        /// The SecureString read key is turned into a plain BSTR only for the Prepare call and then
        /// zeroed and freed. AdvancedReading selects PrepareAdvanced.
        /// </summary>
        private ISmartLicenseProtectorStatus PrepareLicenseFileForReading(LicenseFileReadingParameters readingParameters)
        {
            IntPtr ptrReadKey = readingParameters.CreatePointerToReadKey();

            var result = readingParameters.AdvancedReading
                             ? m_licenseProtector.PrepareAdvanced(readingParameters.FilePath,
                                                                  Marshal.PtrToStringBSTR(ptrReadKey))
                                                     
                             : m_licenseProtector.Prepare(readingParameters.FilePath,
                                                          Marshal.PtrToStringBSTR(ptrReadKey));

            readingParameters.ReleasePointerToReadKey(ptrReadKey);

            return result;
        }

        /// <summary>
        /// The subclass keyholder fills ReadKey through IKeyConcerned.ApplyKey. A null or empty key
        /// throws a LicenseException, which reaches the caller of Initialize or ChangeLicenseFile.
        /// </summary>
        internal LicenseFileReadingParameters PrepareLicenseReadingParameters()
        {
            var readingParameters = new LicenseFileReadingParameters
                                         {
                                             AdvancedReading = AdvancedReading,
                                             FilePath = LicenseFilePath
                                         };

            CreateKeyholder().ApplyKey(readingParameters);

            if (readingParameters.ReadKey == null || readingParameters.ReadKey.Length==0)
            {
                throw new LicenseException(Resources.READ_KEY_IS_NOT_AVAILABLE);
            }
            return readingParameters;
        }

        #endregion

        public string DecodeStandardReturnCode(ISmartLicenseProtectorStatus resultCode)
        {
            return resultCode.Message;
        }

        /// <summary>
        /// Unlike LocateModuleDescription, this throws MODULE_IS_NOT_SUPPORTED instead of returning
        /// null.
        /// </summary>
        protected LicenseModule LocateAndValidateModuleDescription(LicenseModuleType moduleType)
        {
            LicenseModule module = LocateModuleDescription(moduleType);

            if(module == null)
            {
                throw new LicenseException(Resources.MODULE_IS_NOT_SUPPORTED);
            }

            return module;

        }

        /// <summary>
        /// Locates the module assigned to the moduleType.
        /// </summary>
        /// <param name="moduleType">The module type.</param>
        /// <returns>An instance of a LicenseModule if the moduleType is found, NULL otherwise.</returns>
        protected virtual LicenseModule LocateModuleDescription(LicenseModuleType moduleType)
        {
            // The collection indexer uses TryGetValue, so unknown types return null rather than
            // throwing.
            return m_modules[moduleType];
        }

        protected bool IsInvalidModuleType(LicenseModuleType moduleType)
        {
            return LocateModuleDescription(moduleType) == null;
        }

        protected bool IsTokenValid(ILicenseToken token)
        {
            return token != null && token.Allowed;
        }

        public string LicenseFilePath { get; protected set; }
        
        /// <summary>
        /// Called from a token's Dispose. It releases the token's own module and any constituting
        /// modules that are concurrent, and swallows all exceptions so disposal never throws.
        /// </summary>
        internal virtual void StopLicense(ILicenseToken token)
        {
            try
            {
                ReleaseModuleIfConcurrent(token.InternalModuleName);
                ReleaseAdditionalDependencies(token);
            }
            catch(Exception)
            {
            }
        }

        private void ReleaseModuleIfConcurrent(string moduleName)
        {
            // Forbidding tokens built without a module name end here with nothing to release.
            if (string.IsNullOrEmpty(moduleName))
            {
                return;
            }

            if (GetModuleTypeValue(moduleName) == CONCURRENT_MODULE_TYPE_STRING)
            {
                m_licenseProtector.StopConcurrentUsage(moduleName);
            }
        }
        
        private void ReleaseAdditionalDependencies(ILicenseToken token)
        {
            // The factory's LicenseToken implements this interface. Tokens that do not are
            // released only by their own module name.
            var tokenDependencies = token as ILicenseTokenDependencies;
            if(tokenDependencies != null)
            {
                foreach (var constitutingModuleName in tokenDependencies.ConstitutingModuleNames)
                {
                    ReleaseModuleIfConcurrent(constitutingModuleName);
                }
            }
        }

        public void TerminateAllLicenseSession()
        {
            m_licenseProtector.TerminateAllLicenseSession();
        }

        public virtual void ShowLicenseViewer(IWin32Window parentWindow)
        {
            // The viewer is refused when the file did not fully open, and a failed viewer status
            // is also thrown as a LicenseException.
            if(!m_licenseFileOpeningResult.IsEntirelyPassed)
            {
                throw new LicenseException(DecodeStandardReturnCode(m_licenseFileOpeningResult));
            }
            
            ISmartLicenseProtectorStatus result = m_licenseProtector.ShowLicenseViewer();
            if(!result.IsEntirelyPassed)
            {
                throw new LicenseException(DecodeStandardReturnCode(result));
            }
        }

        #region Keysupport

        public bool IsKeyValid(string activationKey)
        {
            try
            {
                // Any protector exception is wrapped in a LicenseException with CANT_VALIDATE_KEY,
                // so callers only need to catch that type.
                return m_licenseProtector.IsKeyValid(activationKey);
            }
            catch (Exception ex)
            {
                throw new LicenseException(Resources.CANT_VALIDATE_KEY, ex);
            }
        }

        public void ApplyKey(string activationKey)
        {
            // Keys the protector marks as hidden are applied as invisible keys.
            // SerialNumberRemoved counts as success even though it is not a fully passed status.
            ISmartLicenseProtectorStatus result = m_licenseProtector.IsKeyMustBeHidden(activationKey) ?
                                                m_licenseProtector.ApplyInvisibleKey(activationKey) :
                                                m_licenseProtector.ApplyActivationKey(activationKey);

            if (!result.IsEntirelyPassed && result.Code!=SmartLicenseProtectorStatusCode.SerialNumberRemoved)
            {
                throw new LicenseException(DecodeStandardReturnCode(result));
            }

            
            // if this was a main key for copy protection switching we should add it as invisible key.
            if (m_licenseProtector.GetKeyType(activationKey) == (int) ActivationKeyType.AuthorizeMainModuleKey)
            {

                IntPtr strPtr = IntPtr.Zero;

                // With no switch-on key configured, strPtr stays zero and nothing extra is
                // applied. When one is applied, its BSTR is zeroed and freed afterwards.
                if (m_activationSettings.CopyProtectionSwitchOnKey != null && m_activationSettings.CopyProtectionSwitchOnKey.Length > 0)
                {
                    strPtr = Marshal.SecureStringToBSTR(m_activationSettings.CopyProtectionSwitchOnKey);
                }
                    if (strPtr != IntPtr.Zero)
                    {
                        m_licenseProtector.ApplyInvisibleKey(Marshal.PtrToStringBSTR(strPtr));
                    }


                    if (strPtr != IntPtr.Zero)
                    {
                        Marshal.ZeroFreeBSTR(strPtr);
                    }
            }
        }

        #endregion

        #region remote activation

        public void RequestActivation(IActivationParameters activationParameters) 
        {
        }

        public void RequestModuleActivation(LicenseModuleType moduleType, IActivationParameters activationParameters)
        {
        }

                        
        #endregion
        
        public bool HandlesModuleType(FenteLio.License.LicenseModuleType moduleType)
        {
            // True exactly when m_modules has an entry for the type.
            return LocateModuleDescription(moduleType) != null;
        }


        public virtual bool HandlesLicenseLocation(LicenseLocation location)
        {
            // The base accepts every location, and subclasses may narrow this.
            return true;
        }

        protected void SetLicensingGuiLanguage(LicenseLanguage language)
        {
            m_licenseProtector.SetLicensingGuiLanguage(language);
        }

        #region Back doors

        public string UserName
        {
            get { return m_licenseProtector.UserName; }
            set { m_licenseProtector.UserName = value; }
        }

        protected string GetModuleTypeValue(string moduleName)
        {
            return m_licenseProtector.GetModuleTypeValue(moduleName);
        }

        protected string GetModuleValue(string moduleName)
        {
            return m_licenseProtector.GetModuleValue(moduleName);
        }
        #endregion

        public string GetSerialNumber()
        {
            return m_licenseProtector.GetSerialNumber(MainModuleName);
        }

        /// <summary>
        /// The help binding is set before the main GUI settings. The copy-protection key is passed
        /// as plain text only for that call, or as an empty string when none is set, and its BSTR
        /// is zeroed and freed straight after.
        /// </summary>
        protected void InitializeDefaultGui(ProductActivationSettings activationSettings)
        {
            
            m_licenseProtector.SetDefaultHelpBinding();
            
            IntPtr strPtr = IntPtr.Zero;
            if(activationSettings.HasCopyProtectionOnKey)
            {
                strPtr = Marshal.SecureStringToBSTR(activationSettings.CopyProtectionSwitchOnKey);                
            }


            m_licenseProtector.SetMainGuiSettings(activationSettings, strPtr != IntPtr.Zero? Marshal.PtrToStringBSTR(strPtr):"");
            
            if( strPtr!= IntPtr.Zero)
            {
                Marshal.ZeroFreeBSTR(strPtr);
            }

        }


        protected bool IsModuleExist(string moduleName)
        {
            return m_licenseProtector.IsModuleExist(moduleName);
        }

        public virtual string GetLicenseVersion()
        {
            return m_licenseProtector.UserName;
        }

        /// <summary>
        /// This class should be a replacement for a base type "IProductActivationSettings"
        /// which should contain information used to display in dialog windows.
        /// </summary>
        protected class ProductActivationSettings : IKeyConcerned, IProductActivationSettings
        {

            #region IProductActivationSettings Members
            public string ProductName { get; set; }
            public string ManufacturerName { get; set; }
            public string ActivationEmailAddress { get; set; }
            public string ActivationEmailSubject { get; set; }
            public string ActivationEmailAdditionalText { get; set; }            
            public RegistrationType DefaultRegistrationType { get; set; }
            public RegistrationType[] SupportedRegistrationTypes { get; set; }
            public string WebShopUrl { get; set; }
            public string WebHelpUrl { get; set; }
            public string CompanyLogoFilePath { get; set; }
            /// <summary>
            /// Kept as a SecureString. HasCopyProtectionOnKey treats null and zero length alike as
            /// not configured.
            /// </summary>
            public SecureString CopyProtectionSwitchOnKey { get; set; }

            #endregion

            public bool HasCopyProtectionOnKey
            {
                get { return CopyProtectionSwitchOnKey != null && CopyProtectionSwitchOnKey.Length > 0; }
            }

            public bool CanUseOnlineActivation
            {
                // Both activation checks return false when SupportedRegistrationTypes is null,
                // instead of throwing.
                get { return SupportedRegistrationTypes!=null && SupportedRegistrationTypes.Contains(RegistrationType.Online); }
            }

            public bool CanUseEmailActivation
            {
                get { return SupportedRegistrationTypes != null && SupportedRegistrationTypes.Contains(RegistrationType.Email); }
            }


            /// <summary>
            /// Maps Email to 1 and Online to 0; any other default registration type throws.
            /// </summary>
            public int GetDefaultActivationCode()
            {
                if (DefaultRegistrationType == RegistrationType.Email)
                {
                    return 1;
                }
                if (DefaultRegistrationType == RegistrationType.Online)
                {
                    return 0;
                }

                throw new Exception(Resources.INVALID_ACTIVATION_TYPE);
            }

            #region IKeyConcerned Members

            public void ApplyKey(string key)
            {
                // A null or empty key clears the setting. Any other key is copied character by
                // character into a new SecureString.
                if (String.IsNullOrEmpty(key))
                {
                    CopyProtectionSwitchOnKey = null;
                    return;
                }

                CopyProtectionSwitchOnKey = new SecureString();
                foreach (var t in key)
                {
                    CopyProtectionSwitchOnKey.AppendChar(t);
                }

            }

            #endregion
        }


        /// <summary>
        /// Filled by the subclass keyholder and then consumed by PrepareLicenseFileForReading.
        /// </summary>
        internal class LicenseFileReadingParameters : IKeyConcerned
        {
            public String FilePath { get; set; }
            public SecureString ReadKey { get; set; }
            public bool AdvancedReading { get; set; }

            public IntPtr CreatePointerToReadKey()
            {
                // Every pointer returned here must go to ReleasePointerToReadKey, which zeroes the
                // plain-text key before freeing it.
                return Marshal.SecureStringToBSTR(ReadKey);
            }

            public void ReleasePointerToReadKey(IntPtr ptrReadKey)
            {
                Marshal.ZeroFreeBSTR(ptrReadKey);
            }

            #region IKeyConcerned Members

            public void ApplyKey(string key)
            {
                if (String.IsNullOrEmpty(key))
                {
                    ReadKey = null;
                    return;
                }

                ReadKey = new SecureString();
                foreach (var t in key)
                {
                    ReadKey.AppendChar(t);
                }

            }

            #endregion
        }
    }
}
