using Beldaza.Core.Properties;
using FenteLio;

namespace Beldaza.Core.Framework
{
    /// <summary>
    /// Product name, version and data-folder paths shared by the settings code and the host's
    /// extension information.
    /// </summary>
    public class BeldazaApplicationDescription : IBeldazaApplicationDescription
    {
        private const string APPLICATION_DATA_SUBPATH = @"contoso\BELDAZA\";

        /// <summary>
        /// XML namespace of the settings file beldaza.xml, the one that its readers name.
        /// </summary>
        public const string NAMESPACE = @"www.ixlavo.de/beldaza/2012/06";

        string IBeldazaApplicationDescription.ApplicationName
        {
            get { return ApplicationName; }
        }

        public static string ApplicationName
        {
            get { return Resources.BELDAZA_APPLICATION_NAME; }
        }

        public static string ApplicationVersion
        {
            get
            {
                var assembly = typeof(BeldazaApplicationDescription).Assembly;
                var version = assembly.GetName().Version;
                return version.Major + "." + version.Minor;
            }
        }

        public static string ApplicationDataSubpath
        {
            // The version is appended to the subpath, so every major.minor release reads and
            // writes its own settings folder. The separators are those of the system (Mono: '/').
            get { return (APPLICATION_DATA_SUBPATH + ApplicationVersion).Replace('\\', System.IO.Path.DirectorySeparatorChar); }
        }

        public string ApplicationDescription
        {
            get
            {
                var newline = System.Environment.NewLine;
                // The resource format string receives the version as {0} and a newline in each of
                // {1} to {4}.
                var versionInfo = string.Format(Resources.EXTENSION_BELDAZA_INFO_SUFFIX,
                    ApplicationVersion, newline, newline, newline, newline);
                return ApplicationName + " " + versionInfo;
            }
        }

        public string ProductName
        {
            get { return ApplicationName + " " + Resources.EXTENSION_NAME_SUFFIX; }
        }
    }
}
