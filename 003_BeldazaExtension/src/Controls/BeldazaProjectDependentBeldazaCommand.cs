/*
 * Base command that is enabled only while the repository holds a current project.
 */
using Beldaza.Extension.Prototypes;

namespace Beldaza.Extension.Controls
{
    public abstract class BeldazaProjectDependentBeldazaCommand : BeldazaProtectedMxCommand
    {
        protected override bool IsEnabled()
        {
            return base.IsEnabled() && Application.ProjectRepository.CurrentProject != null;
        }
    }
}
