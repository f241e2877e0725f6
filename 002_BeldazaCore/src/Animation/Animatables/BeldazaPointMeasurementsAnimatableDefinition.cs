/*
 * Base for point measurement animatable definitions. The constructor installs a point measurement
 * file change event processor, which the batch uploader uses per file, and a settings validator
 * that the historic and realtime subclasses call when validating.
 */
using Beldaza.Core.Measurements.PointMeasurements.Animation;

namespace Beldaza.Core.Animation.Animatables
{
    public abstract class BeldazaPointMeasurementsAnimatableDefinition : BeldazaAnimatableDefinition
    {
        #region Constructor

        protected BeldazaPointMeasurementsAnimatableDefinition()
        {
            EventProcessor = new Beldaza.Core.FileSystem.PointMeasurement.BeldazaPointMeasurementFileChangeEventProcessor();
            SettingsValidator = new BeldazaPointMeasurementSettingsValidator();
        }
        #endregion

        protected BeldazaPointMeasurementSettingsValidator SettingsValidator { get; private set; }
    }
}
