/*
 * Wraps a native licensing status and its message in a result that cannot be changed after
 * construction. The constructor stores both and maps the native code onto the public status-code
 * set, so Code is fixed once the object is built. Native statuses without a specific mapping
 * become OtherError. ToErrorString combines the raw numeric native code with the message.
 */
using System.Globalization;
using Beldaza.LicenseProtector.Properties;

namespace Beldaza.LicenseProtector
{
    public class SmartLicenseProtectorStatus : ISmartLicenseProtectorStatus
    {
        /// <summary>
        /// Internal, so only this assembly creates statuses; the protector passes the message it
        /// looked up from the native library for the same code.
        /// </summary>
        internal SmartLicenseProtectorStatus(LicProtector.LPStatusEXE500 internalStatus, string statusMessage)
        {
            InternalStatus = internalStatus;
            Message = statusMessage;
            // Must run after InternalStatus is assigned, because GetPublicCode reads it.
            Code = GetPublicCode();
        }

        private LicProtector.LPStatusEXE500 InternalStatus { get; set; }

        public SmartLicenseProtectorStatusCode Code { get; private set; }

        public string Message { get; private set; }

        public string ToErrorString()
        {
            // The template comes from resources, and the raw native integer is formatted with the
            // invariant culture so the code looks the same in any locale.
            return string.Format(ENGINE_ERROR_FORMAT, ResultCode.ToString(CultureInfo.InvariantCulture), Message);
        }

        public bool IsEntirelyPassed
        {
            // Only an exact Passed counts, so Demo is a separate state that does not pass.
            get { return Code == SmartLicenseProtectorStatusCode.Passed; }
        }

        public bool IsDemo
        {
            get { return Code == SmartLicenseProtectorStatusCode.Demo; }
        }

        /// <summary>
        /// Raw numeric value of the native enum, shown in error strings instead of the mapped
        /// public code.
        /// </summary>
        private int ResultCode
        {
            get { return (int) InternalStatus; }
        }

        private static string ENGINE_ERROR_FORMAT
        {
            get { return Resources.ENGINE_ERROR_TEMPLATE; }
        }

        private SmartLicenseProtectorStatusCode GetPublicCode()
        {
            switch (InternalStatus)
            {
                case LicProtector.LPStatusEXE500.lpLicencePassed:
                    return SmartLicenseProtectorStatusCode.Passed;
                case LicProtector.LPStatusEXE500.lpLicenceDemoMode:
                    return SmartLicenseProtectorStatusCode.Demo;
                case LicProtector.LPStatusEXE500.lpKeyAlreadyUsed:
                    return SmartLicenseProtectorStatusCode.KeyAlreadyUsed;
                case LicProtector.LPStatusEXE500.lpUserIsDeactivated:
                    return SmartLicenseProtectorStatusCode.UserDeactivated;
                case LicProtector.LPStatusEXE500.lpLicenceExpired:
                    return SmartLicenseProtectorStatusCode.LicenseExpired;
                case LicProtector.LPStatusEXE500.lpLicTampered:
                    return SmartLicenseProtectorStatusCode.LicenseTampered;
                case LicProtector.LPStatusEXE500.lpModuleIsNo:
                    return SmartLicenseProtectorStatusCode.ModuleIsNo;
                case LicProtector.LPStatusEXE500.lpNoLicFileAccess:
                    return SmartLicenseProtectorStatusCode.NoLicenseFileAccess;
                case LicProtector.LPStatusEXE500.lpTooManyModuleUser:
                    return SmartLicenseProtectorStatusCode.TooManyModelUsers;
                case LicProtector.LPStatusEXE500.lpDemoLicenceExpired:
                    return SmartLicenseProtectorStatusCode.DemoLicenseExpired;
            }
            // Any native status not listed above falls through to here. For example, lpAllModFail,
            // which ValidateLicenseTampering produces, becomes OtherError.
            return SmartLicenseProtectorStatusCode.OtherError;
        }
    }
}
