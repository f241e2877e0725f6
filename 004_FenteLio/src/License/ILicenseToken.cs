using System;

namespace FenteLio.License
{
    /// <summary>
    /// The answer to one licence request; disposing it gives the licence back.
    /// </summary>
    public interface ILicenseToken : IDisposable
    {
        bool Allowed { get; }
        bool IsDemoMode { get; }

        /// <summary>
        /// Tells the user about the licence, or why it was refused.
        /// </summary>
        string LicenseDescription { get; }
        string InternalModuleName { get; }
    }
}
