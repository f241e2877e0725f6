/*
 * Declares two COM interop enums, each with a Guid and a TypeIdentifier so the runtime can treat
 * them as embedded, equivalent interop types. LPStatusEXE500 holds the licensing engine's result
 * codes and LPCopyProtectEXE500 its copy protection methods.
 */
namespace LicProtector
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These codes differ from SmartLicenseProtectorStatusCode, so a plain cast between the two
    /// enums misreads values: lpLicencePassed is 0 while Passed is 1, and lpLicTampered is 16383
    /// while LicenseTampered is 7.
    /// </summary>
    [Guid("BD752499-0F39-45D0-AD62-924BAF54038B")]
    [TypeIdentifier("3b02c119-bb53-44cb-91c0-7e6ae3eb2a62", "LicProtector.LPStatusEXE500")]
    public enum LPStatusEXE500
    {
        lpLicencePassed = 0,
        /// <summary>
        /// lpLicenceDemoMode and lpSignalIsAlreadySet share the value 1, so a switch can hold only
        /// one of them as a case label, and ToString on 1 may print either name.
        /// </summary>
        lpLicenceDemoMode = 1,
        lpSignalIsAlreadySet = 1,
        lpLicFileNotRegistered = 2,
        lpModuleIsNo = 3,
        lpDoNotContinue = 4,
        lpResultPending = 5,
        lpLicenceExpired = 16,
        lpDemoLicenceExpired = 17,
        lpTooManyModuleUser = 32,
        lpUserIsDeactivated = 64,
        lpNoLicFileAccess = 128,
        lpNoRegistryAccess = 129,
        lpModuleNotFound = 256,
        lpKeyAlreadyUsed = 257,
        lpKeyNotReadable = 258,
        lpModuleIsLocked = 300,
        lpInvalidLicence = 512,
        /// <summary>
        /// The same shared-value rule applies here: lpInvalidVolumeId and lpInvalidInstCode are
        /// both 1024.
        /// </summary>
        lpInvalidVolumeId = 1024,
        lpInvalidInstCode = 1024,
        lpInvalidLicFile = 2048,
        lpEmptyInstcode = 2049,
        lpWebserviceError = 3001,
        lpNoUser = 4096,
        lpNoItem = 4097,
        lpEntryNotFound = 4098,
        lpInvalidType = 4099,
        lpModuleExists = 4100,
        lpInvalidParameter = 4101,
        lpInsufficientLicence = 4102,
        lpNoSerial = 4103,
        lpSerialIsNotAllowedHere = 4104,
        lpUserCancel = 5000,
        lpDataExtractionFailed = 6001,
        lpDecodingFailed = 6002,
        lpInvalidMDataName = 6101,
        lpNoMDataSet = 6102,
        lpSignalStateIsOff = 6050,
        lpSendingSignalFailed = 6051,
        lpSignalnameIsNotSet = 6052,
        lpSystemSignalUnknown = 6060,
        lpServerResultUnreadable = 7001,
        lpUnsupportedVersion = 8192,
        lpUnknownLanguage = 8193,
        lpNotImplemented = 8194,
        lpObjectNotReachable = 8295,
        lpSysdateChanged = 16382,
        lpLicTampered = 16383,
        lpUnhandledError = 16384,
        lpAllModFail = 16385,
    }

    [Guid("D139350E-DAEE-4DFD-A26D-8D866F8012FB")]
    [TypeIdentifier("3b02c119-bb53-44cb-91c0-7e6ae3eb2a62", "LicProtector.LPCopyProtectEXE500")]
    public enum LPCopyProtectEXE500
    {
        lpCPNone = 0,
        lpCPVolumeId = 1,
        lpCPMACAddress = 2,
        lpCPHostname = 3,
        /// <summary>
        /// Declaration order is not numeric order, and Enum.GetValues returns 4 before 5.
        /// </summary>
        lpCPVolumeId_Path = 5,
        lpCPNetBIOSName = 4,
        lpCPMACAddress_Path = 6,
        lpCPIPAddress = 7,
        lpCPVolMacHost_Path = 8,
        lpCPVolMacHost = 9,
        lpCPHostname_Path = 10,
        lpCPUSBStick = 11,
        lpCPWindowsDomain = 12,
        lpCPWindowsID = 13,
    }
}
