// Stand-in for the outside update checker library Itwh.Updater (not to be had here): only what
// 002_BeldazaCore's He7UpdateChecker calls. It reads the update feed at the address it is given
// (http, https or file) and tells the user in a message box of a newer version than the running one.
//
// Feed (plain XML; only <version> is required):
//   <update>
//     <version>2.4.1</version>                    newest version: major.minor.patch
//     <url>http://host/beldaza-2.4.1.exe</url>   where to get it (shown to the user)
//     <description>What is new</description>     (shown to the user)
//   </update>
// Versions are compared by major, minor and patch.
// A feed that can't be read or understood means no update: CheckForUpdates(false) (the check at
// start-up) returns quietly; CheckForUpdates(true) (asked for by the user) throws, and its caller
// shows the reason. Asked for, it also tells when the running version is the newest.
using System;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace Itwh.Updater
{
    public class UpdateChecker
    {
        private const int DEFAULT_TIMEOUT_MILLISECONDS = 10000;
        private const string CAPTION = "Update";

        private readonly string m_url;
        private readonly int m_timeoutMilliseconds;
        private readonly Version m_runningVersion;

        /// <param name="url">Address of the update feed.</param>
        /// <param name="timeoutMilliseconds">How long to wait for the feed; 0 for the default (10 s).</param>
        /// <param name="runningVersion">The running version (major, minor, patch).</param>
        public UpdateChecker(string url, int timeoutMilliseconds, Version runningVersion)
        {
            m_url = url;
            m_timeoutMilliseconds = timeoutMilliseconds > 0 ? timeoutMilliseconds : DEFAULT_TIMEOUT_MILLISECONDS;
            m_runningVersion = runningVersion;
        }

        /// <param name="force">True where the user asked for the check.</param>
        public void CheckForUpdates(bool force)
        {
            XmlDocument feed;
            Version newest;
            try
            {
                feed = ReadFeed();
                newest = Version.Parse(feed.SelectSingleNode("/update/version").InnerText.Trim());
            }
            catch (Exception ex)
            {
                if (force)
                {
                    throw new InvalidOperationException(string.Format("The update feed {0} can't be read: {1}", m_url, ex.Message), ex);
                }
                return;
            }

            if (ThreeParts(newest) > ThreeParts(m_runningVersion))
            {
                string text = string.Format("Version {0} is available; version {1} is installed.", newest, m_runningVersion);
                text += Line(feed, "description") + Line(feed, "url");
                MessageBox.Show(text, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (force)
            {
                MessageBox.Show(string.Format("Version {0} is the newest version.", m_runningVersion), CAPTION,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private XmlDocument ReadFeed()
        {
            var request = WebRequest.Create(m_url);
            request.Timeout = m_timeoutMilliseconds;
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                var feed = new XmlDocument();
                feed.Load(stream);
                return feed;
            }
        }

        private static Version ThreeParts(Version version)
        {
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0));
        }

        private static string Line(XmlDocument feed, string element)
        {
            var node = feed.SelectSingleNode("/update/" + element);
            return node == null || node.InnerText.Trim().Length == 0 ? string.Empty : Environment.NewLine + node.InnerText.Trim();
        }
    }
}
