/*
 * Historic point measurement animatable. Its default definition is the historic one tied to the
 * application's settings engine, so uploads take their window from the configured historic period.
 * The animation start, end and file service event hooks do nothing.
 */
using Beldaza.Core.Animation;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements.Animation
{
    public class BeldazaHistoricPointMeasurementsAnimatable : BeldazaPointMeasurementsAnimatable
    {
        #region Protected methods

        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaHistoricPointMeasurementAnimatableDefinition { SettingsEngine = Application.Settings };
        }

        #endregion

        #region IRainGaugeCompatible Members
        public override void OnAnimationStart()
        {
        }

        public override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs eventArgs)
        {
        }
        #endregion

        internal void ValidateContentsForTest()
        {
        }

        public override void OnAnimationEnd()
        {
        }
    }
}
