using System;
using FenteLio;

namespace Beldaza.Core.Project
{
    /// <summary>
    /// Creates and opens projects and holds the current one. Changing the current project raises
    /// ProjectClosing for the old one and ProjectChanged for the new one, and shows the new one's
    /// data in the map instead of the old one's.
    /// </summary>
    public class BeldazaProjectRepository : IBeldazaProjectRepository
    {
        private IBeldazaProject m_currentProject;

        public event EventHandler ProjectChanged;
        public event EventHandler ProjectClosing;

        public IBeldazaApplication Application { get; set; }

        public IBeldazaProject CurrentProject
        {
            get { return m_currentProject; }
            set
            {
                if (ReferenceEquals(m_currentProject, value))
                {
                    return;
                }

                if (m_currentProject != null)
                {
                    OnProjectClosing();
                    m_currentProject.MapRepresentation.RemoveAllDataFromMap();
                }

                m_currentProject = value;

                if (m_currentProject != null)
                {
                    m_currentProject.MapRepresentation.AddToMap();
                }
                OnProjectChanged();
            }
        }

        /// <summary>
        /// Creates the project database at the location; the project does not become current.
        /// </summary>
        public IBeldazaProject CreateNewProject(IBeldazaProjectLocation projectLocation)
        {
            var project = new BeldazaProject {Application = Application, Location = projectLocation};
            project.DeployProject();
            return project;
        }

        /// <summary>
        /// Opens the project database at the location; the project does not become current.
        /// </summary>
        public IBeldazaProject OpenProject(IBeldazaProjectLocation projectLocation)
        {
            var project = new BeldazaProject {Application = Application, Location = projectLocation};
            project.Load();
            return project;
        }

        /// <summary>
        /// A new map document holds no project.
        /// </summary>
        public void OnNewDocument()
        {
            CurrentProject = null;
        }

        /// <summary>
        /// An opened map document holds no project.
        /// </summary>
        public void OnOpenDocument()
        {
            CurrentProject = null;
        }

        /// <summary>
        /// Closes the current project; the document may close (false: nothing cancels it).
        /// </summary>
        public bool OnBeforeCloseDocument()
        {
            CurrentProject = null;
            return false;
        }

        public void Dispose()
        {
            CurrentProject = null;
        }

        private void OnProjectChanged()
        {
            var handler = ProjectChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnProjectClosing()
        {
            var handler = ProjectClosing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
