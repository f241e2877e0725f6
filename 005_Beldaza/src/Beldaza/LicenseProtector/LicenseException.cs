/*
 * Exception for licensing failures; the protector throws it when the native library refuses to
 * store the user name.
 */
using System;

namespace Beldaza.LicenseProtector
{
    public class LicenseException : Exception
    {
        public LicenseException(string message, Exception innerException)
            : base(message, innerException)
        {
            
        }

        public LicenseException(string message)
            : base(message)
        {
        }
    }
}
