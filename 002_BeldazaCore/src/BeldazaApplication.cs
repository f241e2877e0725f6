/*
 * Root application object that builds and owns the project repository, the logics container and
 * the settings, and releases them through the dispose pattern. Both constructors hand this
 * instance to the repository and logics so they can reach back to the application. Neither
 * constructor sets ApplicationContext. It must be assigned before ShowAbout runs or LoadSettings
 * fails, since both use it.
 */
using System;
using Beldaza.Core.ApplicationManagement;
using Beldaza.Core.Project;
using Beldaza.Core.Settings;
using Beldaza.Core.Utils;
using Beldaza.Core.Utils.Xml;
using FenteLio;
using FenteLio.MelvoMex;

namespace Beldaza.Core
{
    public class BeldazaApplication : IBeldazaApplication
    {
        public BeldazaApplication()
        {
            ProjectRepository = new BeldazaProjectRepository {Application = this};
            Logics = new BeldazaApplicationLogics(this);
            try
            {
                // If building the settings throws, the error goes to the console and Settings
                // stays null; a later LoadSettings then ends in its catch and shows the read
                // error.
                Settings = new BeldazaSettings();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void LoadSettings()
        {
            try
            {
                Settings.Load();
            }
            catch (Exception)
            {
                ApplicationContext.ShowErrorMessage(Properties.Resources.SETTINGS_FILE_CANNOT_BE_READ);
            }
        }

        /// <summary>
        /// Uses the given settings as they are; nothing is loaded until LoadSettings is called.
        /// </summary>
        public BeldazaApplication(IBeldazaSettings settings)
        {
            ProjectRepository = new BeldazaProjectRepository { Application = this };
            Logics = new BeldazaApplicationLogics(this);
            try
            {
                Settings = settings;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        ~BeldazaApplication()
        {
            Dispose(false);
        }

        public void ShowAbout(IBeldazaExtension extension)
        {
            using (var dialog = new BeldazaAboutDialog(extension))
            {
                dialog.ShowDialog(ApplicationContext.ApplicationWnd);
            }
        }

        public void CheckForUpdates()
        {
            var checker = new He7UpdateChecker();
            checker.CheckForUpdates();
        }

        public IBeldazaApplicationContext ApplicationContext { get; set; }
        public IBeldazaProjectRepository ProjectRepository { get; set; }
        public IBeldazaApplicationLogics Logics { get; set; }
        public IBeldazaSettings Settings { get; protected set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing true, the repository is disposed before the logics and finalization is
        /// suppressed; from the finalizer only the references are dropped. A second Dispose finds
        /// every property null and does nothing more.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (ProjectRepository != null)
                {
                    ProjectRepository.Dispose();
                }

                if (Logics != null)
                {
                    Logics.Dispose();
                }

                GC.SuppressFinalize(this);
            }

            Settings = null;
            Logics = null;
            ProjectRepository = null;
            ApplicationContext = null;
        }
    }
}
