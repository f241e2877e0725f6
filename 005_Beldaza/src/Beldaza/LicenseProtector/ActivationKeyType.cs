namespace Beldaza.LicenseProtector
{
    /// <summary>
    /// Types of activation keys, as <see cref="ISmartLicenseProtector.GetKeyType"/> tells them:
    /// -1 no licence, 0 trial, 1 permanent, 2 upgrade. A permanent key authorizes the main module.
    /// </summary>
    public enum ActivationKeyType
    {
        NoLicense = -1,
        Trial = 0,
        AuthorizeMainModuleKey = 1,
        Upgrade = 2
    }
}
