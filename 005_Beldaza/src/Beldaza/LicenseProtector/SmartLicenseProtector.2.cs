namespace Beldaza.LicenseProtector
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Security;

    /// <summary>
    /// Provides simplified and enhanced access to licensing.
    /// </summary>
    public interface ISmartLicenseProtector
    {
        /// <summary>
        /// Gets a value indicating if licence was tampered.
        /// </summary>
        /// <value>True if licence was tampered, false otherwise.</value>
        bool IsLicenceTampered { get; }

        /// <summary>
        /// Gets or sets a value indicating whether LicenseProtector will keep track of tampering.
        /// </summary>
        /// <value>True if LicenseProtector keeps track of tampering, false otherwise.</value>
        bool KeepTrackOfTampering { get; set; }

        /// <summary>
        /// Gets or sets the name of a user.
        /// </summary>
        /// <value>A name of a user.</value>
        string UserName { get; set; }

        /// <summary>
        /// Validates a license.
        /// </summary>
        /// <param name="moduleName">A name of the module to validate license for.</param>
        /// <returns>License validation result.</returns>
        ISmartLicenseProtectorStatus Validate(string moduleName);

        /// <summary>
        /// Prepares previously imported license for use. 
        /// This method has to be called prior using <see cref="Validate"/> method.
        /// </summary>
        /// <param name="filePath">A path to license file.</param>
        /// <param name="readKey">A key needed to access license.</param>
        /// <returns>License preparation result.</returns>
        ISmartLicenseProtectorStatus Prepare(string filePath, string readKey);

        /// <summary>
        /// Prepares previously imported license for use. Provides better result flags evaluation than <see cref="Prepare"/> method.
        /// This method has to be called prior using <see cref="Validate"/> method.
        /// </summary>
        /// <param name="filePath">A path to license file.</param>
        /// <param name="readKey">A key needed to access license.</param>
        /// <returns>License preparation result.</returns>
        ISmartLicenseProtectorStatus PrepareAdvanced(string filePath, string readKey);

        /// <summary>
        /// Gets an error message related to an error code.
        /// </summary>
        /// <param name="errorCode">An error code to retrieve related message.</param>
        /// <returns>A message related to an error denoted by an error code.</returns>
        string GetErrorMessage(ISmartLicenseProtectorStatus errorCode);

        /// <summary>
        /// Stops a higher level software to reference current module.
        /// </summary>
        /// <param name="moduleName">A name of the module.</param>
        void StopConcurrentUsage(string moduleName);

        /// <summary>
        /// Terminates all license sessions of the current higher level software.
        /// </summary>
        void TerminateAllLicenseSession();

        /// <summary>
        /// Shows license viewer.
        /// </summary>
        /// <returns>Result of execution.</returns>
        ISmartLicenseProtectorStatus ShowLicenseViewer();

        /// <summary>
        /// Validates activation key.
        /// </summary>
        /// <param name="activationKey">An activation key to validate.</param>
        /// <returns>True if key is valid, false otherwise.</returns>
        bool IsKeyValid(string activationKey);

        /// <summary>
        /// Determines whether activation key should be encoded into the binary.
        /// </summary>
        /// <param name="activationKey">An activation key to check.</param>
        /// <returns>True if activation key must be hidden, false otherwise.</returns>
        bool IsKeyMustBeHidden(string activationKey);

        /// <summary>
        /// Stores activation key as invisible into the license file.
        /// </summary>
        /// <param name="activationKey">An activation key to store.</param>
        /// <returns>Result of execution.</returns>
        ISmartLicenseProtectorStatus ApplyInvisibleKey(string activationKey);

        /// <summary>
        /// Stores activation key into the license file.
        /// </summary>
        /// <param name="activationKey">An activation key to store.</param>
        /// <returns>Result of execution.</returns>
        ISmartLicenseProtectorStatus ApplyActivationKey(string activationKey);

        /// <summary>
        /// Gets a numerical value that denoted activation key type.
        /// </summary>
        /// <param name="activationKey">An activation key to check.</param>
        /// <returns>A numerical value that correlates with activation key type.</returns>
        int GetKeyType(string activationKey);

        /// <summary>
        /// Gets the installation code.
        /// </summary>
        /// <param name="index">A copy protection type used to create the installation code (starts with 0).</param>
        /// <returns>The installation code based on specified parameters.</returns>
        string GetInstallationCode(int index);

        /// <summary>
        /// Gets a string to send as a body of the mail, to activate an adjusted license.
        /// </summary>
        /// <param name="activationParameters">An instance of the <see cref="IActivationParameters"/> interface.</param>
        /// <param name="projectName">The name of the project.</param>
        /// <param name="moduleId">The ID of the module.</param>
        /// <returns>A string containing the mail body.</returns>
        string GetMailActivatorBlock(IActivationParameters activationParameters, string projectName, string moduleId);

        /// <summary>
        /// Sets the language.
        /// </summary>
        /// <param name="language">A value that determines the language to be set.</param>
        void SetLicensingGuiLanguage(LicenseLanguage language);

        /// <summary>
        /// Converts a numerical return code to user friendly message.
        /// </summary>
        /// <param name="resultCode">A numerical value, usually represents return code from various functions. Use <see cref="Validate"/>, <see cref="Prepare"/> or <see cref="ShowLicenseViewer"/> method to get this code.</param>
        /// <returns>A message that corresponds to a return code.</returns>
        string DecodeStandardReturnCode(ISmartLicenseProtectorStatus resultCode);

        /// <summary>
        /// Gets a module type.
        /// </summary>
        /// <param name="moduleName">A name of the module to get information for.</param>
        /// <returns>A module type.</returns>
        string GetModuleTypeValue(string moduleName);

        /// <summary>
        /// Gets a module.
        /// </summary>
        /// <param name="moduleName">A name of the module to get information for.</param>
        /// <returns>A module.</returns>
        string GetModuleValue(string moduleName);

        /// <summary>
        /// Gets a serial number.
        /// </summary>
        /// <param name="moduleName">A name of the module to get information for.</param>
        /// <returns>A serial number.</returns>
        string GetSerialNumber(string moduleName);

        /// <summary>
        /// Sets a default helpfile path and links it with this instance of the License Protector.
        /// </summary>
        void SetDefaultHelpBinding();

        /// <summary>
        /// Sets the user defined settings.
        /// </summary>
        /// <param name="activationSettings">An instance that contains <see cref="IProductActivationSettings"/> settings interface.</param>
        /// <param name="copyProtectionKey">A copy protection key.</param>
        void SetMainGuiSettings(IProductActivationSettings activationSettings, string copyProtectionKey);

        /// <summary>
        /// Checks if module is exist in a license.
        /// </summary>
        /// <param name="moduleName">A name of the module to check for.</param>
        /// <returns>True if module exist, false otherwise.</returns>
        bool IsModuleExist(string moduleName);

        /// <summary>
        /// Determines if a specific module is time limited.
        /// </summary>
        /// <param name="moduleName">The module name.</param>
        /// <returns>True if module is time limited, false otherwise.</returns>
        bool IsTimeLimited(string moduleName);

        /// <summary>
        /// Validates if licence was tampered.
        /// </summary>
        /// <returns>Validation status.</returns>
        ISmartLicenseProtectorStatus ValidateLicenseTampering();
    }

    /// <summary>
    /// Provides products activation settings.
    /// </summary>
    public interface IProductActivationSettings
    {
        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>A name of the product.</value>
        string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>A name of the manufacturer.</value>
        string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets the activation email address.
        /// </summary>
        /// <value>An activation email address.</value>
        string ActivationEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the activation email subject.
        /// </summary>
        /// <value>An activation email subject.</value>
        string ActivationEmailSubject { get; set; }

        /// <summary>
        /// Gets or sets the additional text indluded in activation email message.
        /// </summary>
        /// <value>An additional text to be included in activation email message.</value>
        string ActivationEmailAdditionalText { get; set; }

        /// <summary>
        /// Gets or sets the default type of the registration.
        /// </summary>
        /// <value>A <see cref="RegistrationType"/> value.</value>
        RegistrationType DefaultRegistrationType { get; set; }

        /// <summary>
        /// Gets or sets the supported registration types.
        /// </summary>
        /// <value>An array of supported <see cref="RegistrationType"/>s.</value>
        RegistrationType[] SupportedRegistrationTypes { get; set; }

        /// <summary>
        /// Gets or sets the web shop URL.
        /// </summary>
        /// <value>A web shop URL.</value>
        string WebShopUrl { get; set; }

        /// <summary>
        /// Gets or sets the help URL.
        /// </summary>
        /// <value>A help URL.</value>
        string WebHelpUrl { get; set; }

        /// <summary>
        /// Gets or sets the path to company logo.
        /// </summary>
        /// <value>A path to company logo.</value>
        string CompanyLogoFilePath { get; set; }

        /// <summary>
        /// Gets or sets the copy protection switch on key.
        /// </summary>
        /// <value>A copy protection switch on key.</value>
        SecureString CopyProtectionSwitchOnKey { get; set; }

        /// <summary>
        /// Gets a value indicating if copy protection would be switched on.
        /// </summary>
        /// <value>True if copy protection would be switched on, false otherwise.</value>
        bool HasCopyProtectionOnKey { get; }

        /// <summary>
        /// Gets a value indicating if user can use online activation.
        /// </summary>
        /// <value>True if user can use online activation, false otherwise.</value>
        bool CanUseOnlineActivation { get; }

        /// <summary>
        /// Gets a value indicating if user can use email activation.
        /// </summary>
        /// <value>True if user can use email activation, false otherwise.</value>
        bool CanUseEmailActivation { get; }

        /// <summary>
        /// Gets the default activation code needed to create activation key.
        /// </summary>
        /// <returns>An activation code.</returns>
        int GetDefaultActivationCode();

        /// <summary>
        /// Applies an activation key to activation settings.
        /// </summary>
        /// <param name="key">An activation key.</param>
        void ApplyKey(string key);
    }

    /// <summary>
    /// Represents a status of the license protection.
    /// </summary>
    public interface ISmartLicenseProtectorStatus
    {
        /// <summary>
        /// Gets a description of a status.
        /// </summary>
        /// <value>A description of a status.</value>
        string Message { get; }

        /// <summary>
        /// Returns a string representation of the status.
        /// </summary>
        /// <returns>A string representation of the  status.</returns>
        string ToErrorString();

        /// <summary>
        /// Gets the aggregated status code.
        /// </summary>
        /// <value>
        /// The aggregated status code.
        /// </value>
        SmartLicenseProtectorStatusCode Code { get; }

        /// <summary>
        /// Gets a value indicating if the request entirely passed.
        /// </summary>
        /// <value>True if the request entirely passed, false otherwise.</value>
        bool IsEntirelyPassed { get; }

        /// <summary>
        /// Gets a value indicating if module is demo.
        /// </summary>
        /// <value>True if module is demo, false otherwise.</value>
        bool IsDemo { get; }
    }

    /// <summary>
    /// Represents a language of the licensing GUI.
    /// </summary>
    public enum LicenseLanguage
    {
        /// <summary>
        /// English.
        /// </summary>
        English = 1,

        /// <summary>
        /// German.
        /// </summary>
        German = 2,

        /// <summary>
        /// Norwegian.
        /// </summary>
        Norwegian = 3
    }

    /// <summary>
    /// Determines registration types.
    /// </summary>
    public enum RegistrationType : short
    {
        /// <summary>
        /// An undefined registration type.
        /// </summary>
        Undefined,
        /// <summary>
        /// Email registration type.
        /// </summary>
        Email,
        /// <summary>
        /// Online registration type.
        /// </summary>
        Online
    }

    /// <summary>
    /// Represents status code of Smart License Protectors tasks.
    /// </summary>
    public enum SmartLicenseProtectorStatusCode
    {
        /// <summary>
        /// Request successfully passed.
        /// </summary>
        Passed = 1,

        /// <summary>
        /// Request passed, but license permits demo run only.
        /// </summary>
        Demo = 2,

        /// <summary>
        /// Other problem.
        /// </summary>
        OtherError = 3,

        /// <summary>
        /// The key is already used.
        /// </summary>
        KeyAlreadyUsed = 4,

        /// <summary>
        /// The license was deactivated.
        /// </summary>
        UserDeactivated = 5,

        /// <summary>
        /// License has expired.
        /// </summary>
        LicenseExpired = 6,

        /// <summary>
        /// License was tampered.
        /// </summary>
        LicenseTampered = 7,

        /// <summary>
        /// Module does not exist.
        /// </summary>
        ModuleIsNo = 8,

        /// <summary>
        /// License has no access.
        /// </summary>
        NoLicenseFileAccess = 9,

        /// <summary>
        /// Demo has expired.
        /// </summary>
        DemoLicenseExpired = 10,

        /// <summary>
        /// To many model users.
        /// </summary>
        TooManyModelUsers = 11,

        /// <summary>
        /// Applying a key removed the serial number; the key counts as applied. No engine status
        /// maps to it.
        /// </summary>
        SerialNumberRemoved = 12
    }
}
