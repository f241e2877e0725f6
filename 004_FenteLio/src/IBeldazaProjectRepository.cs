/*
 * Declares a disposable project repository that creates or opens projects by location and holds
 * the current project. It handles new document, open document and before-close calls, and raises
 * ProjectChanged and ProjectClosing.
 */
using System;

namespace FenteLio
{
    public interface IBeldazaProjectRepository : IDisposable
    {
        IBeldazaApplication Application { get; }
        IBeldazaProject CurrentProject { get; set; }
        IBeldazaProject CreateNewProject(IBeldazaProjectLocation projectLocation);
        IBeldazaProject OpenProject(IBeldazaProjectLocation projectLocation);
        void OnNewDocument();
        void OnOpenDocument();
        bool OnBeforeCloseDocument();
        event EventHandler ProjectChanged;
        event EventHandler ProjectClosing;
    }
}
