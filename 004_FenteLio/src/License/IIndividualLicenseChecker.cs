using Beldaza.LicenseProtector;

namespace FenteLio.License
{
    /// <summary>
    /// A licence checker over a single licence file.
    /// </summary>
    public interface IIndividualLicenseChecker : ILicenseChecker
    {
        string LicenseFilePath { get; }
        void Initialize(LicenseLanguage language, string licenseFilePath);
        void ChangeLicenseFile(string licenseFilePath);
        bool HandlesLicenseLocation(LicenseLocation location);
    }
}
