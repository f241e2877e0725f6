/*
 * Supplies a sliding window for realtime point measurement animation: it ends at the animation
 * timer's current time and starts the configured realtime duration earlier.
 */
using System;

namespace Beldaza.Core.Animation.Animatables
{
    /// <summary>
    /// Defines input parameters for realtime point measurement animation.
    /// </summary>
    public class BeldazaRealtimePointMeasurementAnimatableDefinition : BeldazaPointMeasurementsAnimatableDefinition
    {

        #region Public methods

        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForRealtimeAnimation(Settings);
        }

        public override DateTime GetAnimatableStart()
        {
            TimeSpan? duration = Settings.Realtime.PointMeasurementsPeriodDuration;
            if (!duration.HasValue)
            {
                throw new Exception("real time duration period is not specified");
            }

            // For example, with a two-hour duration and Now at 12:00 the window starts at 10:00.
            // Now is read again in GetAnimatableEnd, so start and end come from separate timer
            // reads.
            return BeldazaAnimationTimer.Default.Now.Subtract(duration.Value);
        }

        public override DateTime GetAnimatableEnd()
        {
            return BeldazaAnimationTimer.Default.Now;
        }

        #endregion
    }
}
