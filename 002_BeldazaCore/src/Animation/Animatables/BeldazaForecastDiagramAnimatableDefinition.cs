/*
 * Forecast diagram period: starts at the animation timer's current time, validated by the forecast
 * rules; a missing duration throws when the end is requested.
 */
using System;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    public class BeldazaForecastDiagramAnimatableDefinition : BeldazaDiagramAnimatableDefinition
    {
        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForForecastAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            return BeldazaAnimationTimer.Default.Now;
        }

        public override DateTime GetAnimatableEnd()
        {
            if (!Settings.Forecast.DiagramPeriodDuration.HasValue)
                throw new Exception("forecast duration period is not specified");

            // For example, a current time of 12:00 with a 6-hour duration gives an end of 18:00.
            return BeldazaAnimationTimer.Default.Now.Add(Settings.Forecast.DiagramPeriodDuration.Value);
        }
    }
}
