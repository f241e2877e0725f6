/*
 * Common base for diagram definitions: they set no file event processor and share one diagram
 * settings validator, which subclasses call from ValidateAnimatable.
 */
using Beldaza.Core.Diagrams.Data;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaDiagramAnimatableDefinition : BeldazaAnimatableDefinition
    {
        protected BeldazaDiagramAnimatableDefinition()
        {
            EventProcessor = null; 
            SettingsValidator = new BeldazaDiagramSettingsValidator();
        }

        protected BeldazaDiagramSettingsValidator SettingsValidator { get; private set; }
    }
}
