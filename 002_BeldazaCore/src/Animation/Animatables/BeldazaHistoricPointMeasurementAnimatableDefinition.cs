/*
 * Supplies the time window and validation for historic point measurement animation. Start and end
 * come from the historic settings period, and a missing bound falls back to the animation timer's
 * current time. Validation uses the historic rules.
 */
using System;

namespace Beldaza.Core.Animation.Animatables
{
    /// <summary>
    /// Defines input parameters for historic point measurement animation.
    /// </summary>
    public class BeldazaHistoricPointMeasurementAnimatableDefinition : BeldazaPointMeasurementsAnimatableDefinition
    {

        #region Public methods

        public override DateTime GetAnimatableStart()
        {
            return Settings.Historic.PointMeasurementsPeriodStart ?? BeldazaAnimationTimer.Default.Now;
        }

        public override DateTime GetAnimatableEnd()
        {
            return Settings.Historic.PointMeasurementsPeriodEnd ?? BeldazaAnimationTimer.Default.Now;
        }

        public override void ValidateAnimatable()
        {
            SettingsValidator.ValidateForHistoricAnimation(Settings);
        }

        #endregion
    }
}
