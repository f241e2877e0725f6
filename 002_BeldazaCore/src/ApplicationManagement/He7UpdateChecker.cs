/*
 * Wraps the Itwh.Updater UpdateChecker. The URL is either passed in directly or built from the
 * settings template, using the running assembly's file major and minor version and an empty
 * suffix. Each check passes the file version major.minor.build to the library, and forced and
 * normal checks differ only in the flag they pass. Any failure is rethrown as a new exception that
 * carries the URL and the original message.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Itwh.Updater;

namespace Beldaza.Core.ApplicationManagement
{
    /// <summary>
    /// uses the update checker control to check for Beldaza updates
    /// </summary>
    internal class He7UpdateChecker
    {
        /// <summary>
        /// Placeholders are major version, minor version and a suffix, e.g. 2, 3 and empty give
        /// beldaza23.xml.
        /// </summary>
        private static readonly string UrlTemplate = Properties.Settings.Default.UpdateUrlTemplate;

        private readonly string m_url;

        public He7UpdateChecker(string url)
        {
            m_url = url;
        }

        public He7UpdateChecker()
        {
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            int versionMajor = myFileVersionInfo.FileMajorPart;
            int versionMinor = myFileVersionInfo.FileMinorPart;
            string suffix = string.Empty;
            // The build part is not in the URL, so all builds that share a major.minor version
            // query the same update file.
            m_url = string.Format(UrlTemplate, versionMajor, versionMinor, suffix);
        }

        public void ForceCheckForUpdates()
        {
            DoCheckForUpdates(true);
        }

        public void CheckForUpdates()
        {
            DoCheckForUpdates(false);
        }

        private void DoCheckForUpdates(bool force)
        {
            try
            {
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                int versionMajor = myFileVersionInfo.FileMajorPart;
                int versionMinor = myFileVersionInfo.FileMinorPart;
                int versionPatch = myFileVersionInfo.FileBuildPart; //the update checker uses a three-parted version number
                Itwh.Updater.UpdateChecker updateChecker = new Itwh.Updater.UpdateChecker(m_url, 0,
                                                                                          new System.Version(versionMajor, versionMinor, versionPatch));
                updateChecker.CheckForUpdates(force);
            }
            catch (Exception ex)
            {
                const string txtTemplate1 = "Could not find url template {0}";
                // Whatever failed, the new message names the URL. The original exception is not
                // kept as InnerException, so only its message survives.
                throw new Exception(string.Format(txtTemplate1, m_url) + Environment.NewLine + ex.Message);
            }
        }
    }
}
