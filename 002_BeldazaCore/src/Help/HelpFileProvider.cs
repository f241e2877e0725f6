using System.IO;
using System.Reflection;

namespace Beldaza.Core.Help
{
    /// <summary>
    /// This class provides access to help related
    /// information and resources.
    /// </summary>
    public class HelpFileProvider
    {
        /// <summary>
        /// Expected in the same directory as the executing assembly.
        /// </summary>
        private const string HELP_FILE_NAME = "beldaza.chm";

        private static HelpFileProvider m_instance;

        /// <summary>
        /// Creates a new instance of <see cref="HelpFileProvider" />
        /// </summary>
        private HelpFileProvider()
        {
            HelpFilePath = GetHelpFileLocation();
        }

        /// <summary>
        /// The instance of <see cref="HelpFileProvider" />.
        /// </summary>
        public static HelpFileProvider Instance
        {
            get
            {
                // Lazy singleton without locking; the path is computed once and kept for the
                // process lifetime.
                if (m_instance != null)
                {
                    return m_instance;
                }
                m_instance = new HelpFileProvider();
                return m_instance;
            }
        }

        /// <summary>
        /// The path to the BELDAZA help file location.
        /// </summary>
        public string HelpFilePath { get; private set; }

        /// <summary>
        /// Computes the help file location.
        /// </summary>
        /// <returns>The path of the help file next to the executing assembly.</returns>
        private string GetHelpFileLocation()
        {
            // Location is the full path of the loaded assembly file, so its directory is where the
            // help file is looked up, e.g. "<dir>\beldaza.chm".
            string codeBase = Assembly.GetExecutingAssembly().Location;
            string path = Path.GetDirectoryName(codeBase);
            return Path.Combine(path, HELP_FILE_NAME);
        }
    }
}
