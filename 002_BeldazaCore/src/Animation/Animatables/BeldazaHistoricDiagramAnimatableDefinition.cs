/*
 * Historic diagram period comes from the configured start and end, validated by the historic
 * rules; either one left unset falls back to the animation timer's current time, so with both
 * unset the period collapses to about now.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    public class BeldazaHistoricDiagramAnimatableDefinition : BeldazaDiagramAnimatableDefinition
    {
        public override DateTime GetAnimatableStart()
        {
            return Settings.Historic.DiagramPeriodStart ?? BeldazaAnimationTimer.Default.Now;
        }

        public override DateTime GetAnimatableEnd()
        {
            return Settings.Historic.DiagramPeriodEnd ?? BeldazaAnimationTimer.Default.Now;
        }

        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForHistoricAnimation(Settings);
        }
    }
}
