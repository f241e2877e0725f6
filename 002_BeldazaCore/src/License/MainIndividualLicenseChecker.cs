/*
 * Describes the extension's licence for the base checker: one local licence file, a module
 * collection with the core module D1000, the product names for activation, and the MainKeyholder
 * that supplies the read key. Module requests go through RequestValidModuleLicenseUnsafe, which
 * maps a module type to an internal module name and passes both to
 * ValidateModuleForLicensedApplication.
 */
using Beldaza.Core.License.Core;
using Beldaza.Core.Properties;
using Beldaza.LicenseProtector;
using FenteLio.License;

namespace Beldaza.Core.License
{
    /// <summary>
    /// Checks the extension's modules in its local licence file.
    /// </summary>
    internal class MainIndividualLicenseChecker : IndividualLicenseChecker
    {
        /// <summary>
        /// The main module, which the licence assistant validates as well.
        /// </summary>
        private const string CORE_MODULE_NAME = "D1000";

        public MainIndividualLicenseChecker()
            : base(LicenseLocation.LocalFile)
        {
            // m_modules gets a collection holding only the Core type paired with D1000.
            m_modules = new LicenseModuleCollection();
            m_modules.Add(new LicenseModule(LicenseModuleType.Core, CORE_MODULE_NAME));
        }

        protected override string MainModuleName
        {
            get { return CORE_MODULE_NAME; }
        }

        protected override string ProjectName
        {
            get { return Resources.MODULE_BELDAZA_PRODUCT_NAME; }
        }

        /// <summary>
        /// Each call returns a new MainKeyholder, which applies the fixed read key.
        /// </summary>
        protected override IKeyholder CreateKeyholder()
        {
            return new MainKeyholder();
        }

        protected override ProductActivationSettings ConstructActivationSettings()
        {
            // Activation offers email and online registration, with email preselected.
            return new ProductActivationSettings
                       {
                           ProductName = Resources.MODULE_BELDAZA_PRODUCT_NAME,
                           ManufacturerName = Resources.MODULE_BELDAZA_PRODUCT_MANUFACTURER,
                           ActivationEmailSubject = Resources.MODULE_BELDAZA_ACTIVATION_E_MAIL_SUBJECT,
                           DefaultRegistrationType = RegistrationType.Email,
                           SupportedRegistrationTypes = new[] {RegistrationType.Email, RegistrationType.Online}
                       };
        }

        /// <summary>
        /// FullClient asks for the licence as a whole, that is for the main module.
        /// </summary>
        protected override ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType)
        {
            // FullClient yields D1000 without any module lookup. Any other type takes the
            // InternalModuleName of the description that LocateAndValidateModuleDescription
            // returns for it.
            string moduleName = moduleType == LicenseModuleType.FullClient
                                    ? MainModuleName
                                    : LocateAndValidateModuleDescription(moduleType).InternalModuleName;
            return ValidateModuleForLicensedApplication(moduleType, moduleName);
        }
    }
}
