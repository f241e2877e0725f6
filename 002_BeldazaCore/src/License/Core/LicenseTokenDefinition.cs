/*
 * Describes a token before the factory creates it. It defaults to the Default location, no
 * tracking, an empty description and an optional null module name.
 */
using FenteLio.License;

namespace Beldaza.Core.License.Core
{
    internal class LicenseTokenDefinition
    {
        
        /// <summary>
        /// Leaves InternalModuleName null, so tokens built from it have nothing to release when
        /// stopped.
        /// </summary>
        public LicenseTokenDefinition(LicenseModuleType licenseType) : this(licenseType,null)
        {            
        }

        public LicenseTokenDefinition(LicenseModuleType licenseType, string  internalModuleName)
        {
            LicenseType = licenseType;
            InternalModuleName = internalModuleName;
            Description = string.Empty;
            KeepTrackOfThisLicense = false;
            LicenseLocation = LicenseLocation.Default;
        }

        public LicenseModuleType LicenseType { get; private set; }
        public string InternalModuleName { get; private set; }
        public LicenseLocation LicenseLocation { get; set; }
        public bool KeepTrackOfThisLicense { get; set; }
        public string Description { get; set; }
    }
}
