/*
 * Works out where a license file lives on disk. Initialize builds the default path by combining
 * the common application data folder, a subclass sub-location and the subclass file name.
 * LicenseFilePath is set from outside to hold the current file. Subclasses report changes of
 * location through UpdateCurrentLicenseLocation.
 */
using System;
using System.IO;
using Beldaza.Core.Properties;
using Beldaza.LicenseProtector;

namespace Beldaza.Core.License.Core
{
    internal abstract class LicenseFileLocator
    {
        public virtual void Initialize()
        {
            // This must run before DefaultLicenseDirectoryPath or HasDefaultLicenseFile are used,
            // since both read DefaultLocalFilePath.
            DefaultLocalFilePath = Path.Combine(LocateDefaultLicenseFolderPath(), LicenseFileName);
        }

        public string LicenseFilePath { set; get; }
        protected string DefaultLocalFilePath { get; set; }

        public abstract bool UpdateCurrentLicenseLocation();
        protected abstract string DefaultLocalDataSubLocation { get; }
        public abstract string LicenseFileName { get; }

        public string DefaultLicenseDirectoryPath
        {
            get
            {
                return Path.GetDirectoryName(DefaultLocalFilePath);
            }
        }

        public bool HasLicenseFile()
        {
            return HasFile(LicenseFilePath);
        }

        public bool HasDefaultLicenseFile()
        {
            return HasFile(DefaultLocalFilePath);
        }

        protected bool HasFile(string filePath)
        {
            // A null or empty path returns false without touching the file system.
            return !String.IsNullOrEmpty(filePath) && File.Exists(filePath);
        }

        /// <summary>
        /// Locates a folder where a license file is usually stored.
        /// </summary>
        /// <returns>A directory path to a licenseFile.</returns>
        protected string LocateDefaultLicenseFolderPath()
        {
            try
            {
                string dataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(dataDirectory, DefaultLocalDataSubLocation);
            }
            catch (Exception exception)
            {
                // Any failure to resolve the folder is rethrown as a LicenseException that keeps
                // the original as its inner exception.
                throw new LicenseException(Resources.CANT_FIND_LICENSE_FILE_PATH, exception);
            }
        }
    }

}
