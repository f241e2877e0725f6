/*
 * Realtime diagram period ends one day after the timer's current time and starts the configured
 * realtime duration before it; a missing duration throws. For example, 12:00 with a 3-hour
 * duration starts at 09:00.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    public class BeldazaRealtimeDiagramAnimatableDefinition : BeldazaDiagramAnimatableDefinition
    {
        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForRealtimeAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            if (!Settings.Realtime.DiagramPeriodDuration.HasValue)
                throw new Exception("real time duration period is not specified");

            return BeldazaAnimationTimer.Default.Now.Subtract(Settings.Realtime.DiagramPeriodDuration.Value);
        }

        public override DateTime GetAnimatableEnd()
        {
            return BeldazaAnimationTimer.Default.Now.AddDays(1);
        }
    }
}
