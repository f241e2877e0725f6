/*
 * Lets the user pick a project database in a modal dialog and makes the result the repository's
 * current project. Both methods follow the same steps: show the dialog owned by the application
 * window, read its ProjectLocation, and stop without changes if it is null. Otherwise the location
 * goes to the repository. Only opening catches COMException, which it reports as an invalid
 * geodatabase while leaving the current project in place; errors from creating a project
 * propagate.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.Catalog;

using Beldaza.Core.Utils;
using FenteLio;
using FenteLio.MelvoMex;

using MelvoMex.Gui;
using MelvoMex.Utils;

namespace Beldaza.Core.Project
{
    public class BeldazaProjectManager
    {
        #region Constructor

        public BeldazaProjectManager(IBeldazaApplication application)
        {
            Application = application;
        }

        #endregion Constructor

        #region Properties

        public IBeldazaApplication Application { get; private set; }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// allows the user to create a new project data base
        /// </summary>
        public void CreateNewProject()
        {
            var view = new SelectNewProjectDatabaseStrategy();
            // The cast requires ApplicationContext to implement ISmartApplicationContext,
            // otherwise InvalidCastException is thrown before any dialog appears.
            view.ShowDialog(((ISmartApplicationContext)Application.ApplicationContext).ApplicationWnd);
            var projectLocation = view.ProjectLocation;
            // A null location means the dialog was cancelled or rejected the choice, so the
            // current project stays unchanged.
            if (projectLocation == null) return;
            Application.ProjectRepository.CurrentProject = Application.ProjectRepository.CreateNewProject(projectLocation);
        }

        /// <summary>
        /// Allows the user to open an existing project
        /// </summary>
        public void OpenProject()
        {
            var view = new SelectProjectDatabaseToOpenStrategy();
            view.ShowDialog(((ISmartApplicationContext)Application.ApplicationContext).ApplicationWnd);
            var projectLocation = view.ProjectLocation;
            if (projectLocation == null) return;
            try
            {
                // CurrentProject is assigned only if OpenProject returns, so a COMException leaves
                // the previous project current.
                Application.ProjectRepository.CurrentProject = Application.ProjectRepository.OpenProject(projectLocation);
            }
            catch (COMException) 
            {
                ((ISmartApplicationContext)Application.ApplicationContext).ShowErrorMessage(Properties.Resources.INVALID_GEODATABASE);
            }
        }
        #endregion Public Methods
    }
}
