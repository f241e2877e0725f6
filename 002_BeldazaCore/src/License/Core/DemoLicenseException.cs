using System;

namespace Beldaza.Core.License.Core
{
    /// <summary>
    /// The exception that is thrown when the limits of a demo licence block a command; its message
    /// is shown to the user as information.
    /// </summary>
    public class DemoLicenseException : Exception
    {
        public DemoLicenseException(string message)
            : base(message)
        {
        }
    }
}
