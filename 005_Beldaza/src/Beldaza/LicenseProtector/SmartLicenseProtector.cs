using System;
using System.Globalization;

namespace Beldaza.LicenseProtector
{
    /// <summary>
    /// Provides access to native licensing.
    /// </summary>
    public class SmartLicenseProtector : ISmartLicenseProtector
    {
        /// <summary>
        /// Numeric language ids are passed to the native SetLanguage as invariant-culture strings,
        /// so English is sent as "2".
        /// </summary>
        private const int ENGLISH_LANGUAGE = 2;

        private const int NORWEGIAN_LANGUAGE = 10;

        private const int GERMAN_LANGUAGE = 1;

        /// <summary>
        /// Value tokens read or written through GetVal and SetVal.
        /// </summary>
        private const string MODULE_TYPE_VALUE_TOKEN = "LTY";

        private const string MODULE_TOTAL_LICENSES_VALUE_TOKEN = "TLI";

        private const string MODULE_USER_NAME_VALUE_TOKEN = "CST";

        private const string MODULE_KEYS_VALUE_TOKEN = "KYS";

        private readonly LicProtector.ILicProtectorEXE500 m_licenseProtector;

        /// <summary>
        /// stores whether to stop execution or not when native licensing detects tampering
        /// </summary>
        private bool m_keepTrackOfTampering;

        /// <summary>
        /// Initialize an instance of a protector.
        /// </summary>
        public SmartLicenseProtector()
        {
            m_licenseProtector = new LicProtector.LicProtectorEXE500();
        }

        /// <summary>
        /// Tells if Tracking is tampering.
        /// </summary>
        public bool KeepTrackOfTampering
        {
            get { return m_keepTrackOfTampering; }
            // Setting this pushes the change to the native protector at once, so the native flags
            // match without waiting for the next Validate.
            set
            {
                m_keepTrackOfTampering = value;
                SetTamperDetectionToNativeProtector(value);
            }
        }

        /// <summary>
        ///  Enables or disables tampering detection to native protector.
        /// </summary>
        /// <param name="allow">Flag tells either to enable or disable tamper detection. True for enable, false for not.</param>
        private void SetTamperDetectionToNativeProtector(bool allow)
        {
            // All three native checks are switched together: system date change, general tampering
            // and licence file change.
            m_licenseProtector.CheckSysdateChanged = allow;
            m_licenseProtector.TamperDetection = allow;
            m_licenseProtector.CheckLicChanged = allow;
        }

        /// <summary>
        /// Enables tampering tracking for native protector.
        /// </summary>
        private void EnforceTamperingTracking()
        {
            // Only TamperDetection is compared. It stands in for all three flags, because
            // SetTamperDetectionToNativeProtector always sets them together.
            if (KeepTrackOfTampering != m_licenseProtector.TamperDetection)
            {
                SetTamperDetectionToNativeProtector(KeepTrackOfTampering);
            }
        }

        /// <summary>
        /// Validates the module name using native DLL license file.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public ISmartLicenseProtectorStatus Validate(string moduleName)
        {
            // Tamper flags are resynced first so the native validation runs with the requested
            // tracking mode.
            EnforceTamperingTracking();

            // The init code is passed by ref because the native call needs it, and whatever it
            // writes back is discarded.
            var tmpInitCode = string.Empty;
            var licenseStatus = m_licenseProtector.ValidateEx(moduleName, string.Empty, true, ref tmpInitCode);

            return CreatePublicStatus(licenseStatus);
        }

        /// <summary>
        /// Prepares the license.
        /// </summary>
        /// <param name="filePath">The file path where license file is stored.</param>
        /// <param name="readKey">The read key.</param>
        /// <returns>Status of changing license protection.</returns>
        public ISmartLicenseProtectorStatus Prepare(string filePath, string readKey)
        {
            // Security level and share mode are set before Prepare so they apply while the licence
            // file is opened.
            m_licenseProtector.SecurityLevel = 1;
            m_licenseProtector.SetOpenShareMode(1);

            var licenseStatus = m_licenseProtector.Prepare(filePath, readKey);
            // Tamper flags are reapplied after the file is prepared so the requested tracking mode
            // is in force for later validation.
            EnforceTamperingTracking();

            return CreatePublicStatus(licenseStatus);
        }

        /// <summary>
        /// Same as Prepare, but calls the native PrepareAdvanced and leaves the open share mode as
        /// it was.
        /// </summary>
        public ISmartLicenseProtectorStatus PrepareAdvanced(string filePath, string readKey)
        {
            m_licenseProtector.SecurityLevel = 1;

            var licenseStatus = m_licenseProtector.PrepareAdvanced(filePath, readKey);
            EnforceTamperingTracking();

            return CreatePublicStatus(licenseStatus);
        }

        public string GetErrorMessage(ISmartLicenseProtectorStatus errorCode)
        {
            return errorCode.Message;
        }

        /// <summary>
        /// ends the concurrent license usage for the specified module name
        /// </summary>
        public void StopConcurrentUsage(string moduleName)
        {
            // The empty string and true are passed straight to the native call, the same arguments
            // Validate passes to ValidateEx.
            m_licenseProtector.StopConcurrentUsage(moduleName, string.Empty, true);
        }

        /// <summary>
        /// Ends all license sessions for all modules.
        /// </summary>
        public void TerminateAllLicenseSession()
        {
            // Quit ends sessions for every module at once, not just one.
            m_licenseProtector.Quit();
        }

        /// <summary>
        /// Opens the default licensing user GUI.
        /// </summary>
        /// <returns>Result of opening licence viewer call.</returns>
        public ISmartLicenseProtectorStatus ShowLicenseViewer()
        {
            var result = m_licenseProtector.ShowLicViewer();
            return CreatePublicStatus(result);
        }

        /// <summary>
        /// Determines whether the specified activation key is valid.
        /// </summary>
        /// <param name="activationKey"></param>
        /// <returns>
        /// 	<c>true</c> if the specified activation key is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsKeyValid(string activationKey)
        {
            return m_licenseProtector.IsKeyValid(activationKey);
        }

        /// <summary>
        /// This is false whenever the key carries an installation code. With no installation code,
        /// it is true unless the key has copy protection type -1, key type 0 and activation mode 1
        /// all at once.
        /// </summary>
        public bool IsKeyMustBeHidden(string activationKey)
        {
            var copyProtectType = m_licenseProtector.GetKeyCopyProtectionType(activationKey);
            var keyType = m_licenseProtector.GetKeyType(activationKey);
            var keyActivationMode = m_licenseProtector.GetKeyActivation(activationKey);
            var instcode = m_licenseProtector.GetKeyInstcode(activationKey);
            var hasInstcode = !string.IsNullOrEmpty(instcode);
            // The string.IsNullOrEmpty(instcode) inside the negation is always true whenever the
            // outer !hasInstcode is true, so only the three key attributes decide the result in
            // that case.
            var ret = !(copyProtectType == -1 && keyType == 0 && keyActivationMode == 1 && string.IsNullOrEmpty(instcode))
                && !hasInstcode;
            return ret;
        }

        /// <summary>
        /// Applies the invisible key.
        /// </summary>
        /// <param name="activationKey">The activation key.</param>
        /// <returns>Result of applying the key.</returns>
        public ISmartLicenseProtectorStatus ApplyInvisibleKey(string activationKey)
        {
            var licenseStatus = m_licenseProtector.ApplyInvisibleKey(activationKey);
            return CreatePublicStatus(licenseStatus);
        }

        /// <summary>
        /// Applies the activation key to license file.
        /// </summary>
        /// <param name="activationKey"></param>
        /// <returns>Result of applying the key.</returns>
        public ISmartLicenseProtectorStatus ApplyActivationKey(string activationKey)
        {
            var licenseStatus = m_licenseProtector.ApplyActivationKey(activationKey);
            return CreatePublicStatus(licenseStatus);
        }

        /// <summary>
        /// Get type of the activation key.
        /// </summary>
        /// <param name="activationKey"></param>
        /// <returns>Third character of a key, "-1" for no lic, "0" for trial, "1" for permanent, "2" for upgrade.</returns>
        public int GetKeyType(string activationKey)
        {
            return m_licenseProtector.GetKeyType(activationKey);
        }

        public string GetInstallationCode(int index)
        {
            // The caller's index is cast directly to the native copy protection enum, so it must
            // be a value defined by that enum.
            return m_licenseProtector.GetInstCode((LicProtector.LPCopyProtectEXE500) index);
        }

        public string GetMailActivatorBlock(IActivationParameters activationParameters, string projectName,
                                            string moduleId)
        {
            // Only serial number, project, user, e-mail, module and company/name fields are taken
            // from the parameters. Every other native argument is fixed: empty strings, four false
            // flags, and true as the last one.
            return m_licenseProtector.GetMailActivatorBlock(activationParameters.SerialNumber, projectName,
                                                            activationParameters.UserID,
                                                            activationParameters.UserEmail,
                                                            moduleId, activationParameters.CompanyID,
                                                            activationParameters.CompanyName,
                                                            activationParameters.FirstName,
                                                            activationParameters.LastName, string.Empty, string.Empty,
                                                            string.Empty, string.Empty, string.Empty,
                                                            string.Empty, string.Empty, string.Empty, string.Empty,
                                                            string.Empty, string.Empty, string.Empty, string.Empty,
                                                            false, false, false, false, string.Empty,
                                                            string.Empty,
                                                            true);
        }

        /// <summary>
        /// Any language without its own case, including future enum values, falls back to English.
        /// </summary>
        public void SetLicensingGuiLanguage(LicenseLanguage language)
        {
            switch (language)
            {
                case LicenseLanguage.English:
                    m_licenseProtector.SetLanguage(ENGLISH_LANGUAGE.ToString(CultureInfo.InvariantCulture));
                    break;

                case LicenseLanguage.German:
                    m_licenseProtector.SetLanguage(GERMAN_LANGUAGE.ToString(CultureInfo.InvariantCulture));
                    break;

                case LicenseLanguage.Norwegian:
                    m_licenseProtector.SetLanguage(NORWEGIAN_LANGUAGE.ToString(CultureInfo.InvariantCulture));
                    break;

                default:
                    m_licenseProtector.SetLanguage(ENGLISH_LANGUAGE.ToString(CultureInfo.InvariantCulture));
                    break;
            }
        }

        public string UserName
        {
            // Reading uses GetCustomer, but writing goes through the CST token on the empty module
            // name, so the two sides are different native calls.
            get { return m_licenseProtector.GetCustomer(); }
            set
            {
                var result = m_licenseProtector.SetVal(string.Empty, MODULE_USER_NAME_VALUE_TOKEN, value);
                // Any status other than lpLicencePassed, including demo mode, makes the setter
                // throw.
                if (result != LicProtector.LPStatusEXE500.lpLicencePassed)
                {
                    throw new LicenseException(CreatePublicStatus(result)
                        .ToErrorString());
                }
            }
        }

        public string DecodeStandardReturnCode(ISmartLicenseProtectorStatus resultCode)
        {
            return resultCode.ToErrorString();
        }

        public string GetModuleTypeValue(string moduleName)
        {
            return m_licenseProtector.GetVal(moduleName, MODULE_TYPE_VALUE_TOKEN);
        }

        public string GetModuleValue(string moduleName)
        {
            return m_licenseProtector.GetVal(moduleName, MODULE_TOTAL_LICENSES_VALUE_TOKEN);
        }

        public string GetSerialNumber(string moduleName)
        {
            // The KYS value can hold several serials separated by ';'. Only the first non-empty
            // one is returned, so "A;;B" gives "A".
            string serialNumbers = m_licenseProtector.GetVal(moduleName, MODULE_KEYS_VALUE_TOKEN);
            if (string.IsNullOrEmpty(serialNumbers))
            {
                return "";
            }
            var serials = serialNumbers.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // This catches values made only of separators, such as ";;", which leave no entries
            // after splitting.
            if (serials.Length == 0)
            {
                return "";
            }
            return serials[0];
        }

        public void SetDefaultHelpBinding()
        {
            // All seven help binding values are empty strings.
            m_licenseProtector.SetRegisterHelp(string.Empty, string.Empty, string.Empty, string.Empty,
                                               string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Sets the product settings for copy protection user GUI.
        /// </summary>
        /// <param name="activationSettings">The settings.</param>
        /// <param name="copyProtectionKey">Uniwue for each product key for copy protection.</param>
        public void SetMainGuiSettings(IProductActivationSettings activationSettings, string copyProtectionKey)
        {
            // Fixed arguments are passed in the native parameter order: true, true after the logo
            // path; false, "", false, "" before the additional text; and 1, 1, "", false at the
            // end. These are positional, so their order must not change.
            m_licenseProtector.SetRegisterSettings(activationSettings.CompanyLogoFilePath, true,
                                                   true, activationSettings.ManufacturerName,
                                                   activationSettings.ProductName,
                                                   activationSettings.CanUseOnlineActivation,
                                                   activationSettings.CanUseEmailActivation,
                                                   activationSettings.ActivationEmailAddress,
                                                   activationSettings.ActivationEmailSubject, false, string.Empty, false,
                                                   string.Empty, activationSettings.ActivationEmailAdditionalText,
                                                   activationSettings.GetDefaultActivationCode(),
                                                   activationSettings.WebShopUrl, activationSettings.WebHelpUrl,
                                                   string.Empty,
                                                   1, 1, string.Empty, false);
        }

        /// <summary>
        /// Determines whether license exists for given module.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns>
        /// 	<c>true</c> if [is module exist] [the specified module name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModuleExist(string moduleName)
        {
            // A module counts as existing when the native ModuleName returns a non-empty string
            // for it.
            return !String.IsNullOrEmpty(m_licenseProtector.ModuleName(moduleName));
        }

        /// <summary>
        /// Determines whether this instance is licence tampered.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is licence tampered; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLicenceTampered
        {
            // A changed system date is reported the same as a tampered licence file.
            get { return m_licenseProtector.LicenceTampered || m_licenseProtector.SysdateChanged; }
        }

        /// <summary>
        /// Determines whether the specified module name is time limited.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <returns>
        /// 	<c>true</c> if the specified module name is time limited; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTimeLimited(string moduleName)
        {
            // A module is treated as time limited when it has a positive day count or any expiry
            // date later than 1 January 2000. Dates on or before that are not counted as an
            // expiry.
            return m_licenseProtector.NoOfDays(moduleName) > 0 ||
                   (m_licenseProtector.ExpiredOn(moduleName) > new DateTime(2000, 1, 1));
        }

        /// <summary>
        /// Gets the last licence tampering status.
        /// </summary>
        /// <returns>Status of tampering.</returns>
        public ISmartLicenseProtectorStatus ValidateLicenseTampering()
        {
            // Tampering maps to lpAllModFail, which has no case in GetPublicCode, so the public
            // code becomes OtherError and IsEntirelyPassed is false.
            var res = IsLicenceTampered ? LicProtector.LPStatusEXE500.lpAllModFail : LicProtector.LPStatusEXE500.lpLicencePassed;
            return CreatePublicStatus(res);
        }

        private ISmartLicenseProtectorStatus CreatePublicStatus(LicProtector.LPStatusEXE500 internalStatus)
        {
            return new SmartLicenseProtectorStatus(internalStatus, GetErrorMessageByCode(internalStatus));
        }

        private string GetErrorMessageByCode(LicProtector.LPStatusEXE500 errorCode)
        {
            return m_licenseProtector.GetErrorMessage(errorCode);
        }
    }
}
