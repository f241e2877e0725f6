using Beldaza.Core.Framework;
using Beldaza.Core.License.Core;

namespace Beldaza.Core.License
{
    /// <summary>
    /// The licence file lies in the application data folder, beside the settings.
    /// </summary>
    internal class MainLicenseFileLocator : LicenseFileLocator
    {
        private const string LICENSE_FILE_NAME = "Beldaza.lic";

        public override void Initialize()
        {
            base.Initialize();
            LicenseFilePath = DefaultLocalFilePath;
        }

        /// <summary>
        /// There is one location only, so it changes when it was not set before.
        /// </summary>
        public override bool UpdateCurrentLicenseLocation()
        {
            bool changed = LicenseFilePath != DefaultLocalFilePath;
            LicenseFilePath = DefaultLocalFilePath;
            return changed;
        }

        protected override string DefaultLocalDataSubLocation
        {
            get { return BeldazaApplicationDescription.ApplicationDataSubpath; }
        }

        public override string LicenseFileName
        {
            get { return LICENSE_FILE_NAME; }
        }
    }
}
