/*
 * Builds the point-measurement animatable and its definition to match the animation mode in the
 * stored settings. History and Realtime each get their own types, Forecast gets null from both
 * methods, and any other mode throws ArgumentOutOfRangeException. The two switches list the same
 * modes and have to stay in step.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.Measurements.PointMeasurements.Animation;
using FenteLio;

namespace Beldaza.Core.Measurements.PointMeasurements
{
    public class BeldazaPointSensorAnimatableFactory : IBeldazaPointMeasurementAnimatableFactory
    {
        /// <summary>
        /// Must be set before either Create method is called, since the mode is read through it.
        /// </summary>
        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// Read again on every access, so a mode change between calls is picked up.
        /// </summary>
        private IBeldazaSettingsVersion Settings
        {
            get
            {
                return Application.Settings.StoredSettings;
            }
        }

        public IBeldazaPointMeasurementsAnimatable CreateAnimatable()
        {
            switch (Settings.General.AnimationMode)
            {
                case AnimationMode.History:
                    return new BeldazaHistoricPointMeasurementsAnimatable
                               {
                                   Application = Application,
                               };

                case AnimationMode.Realtime:
                    // Only Application is set; this animatable builds its own definition in
                    // CreateDefaultDefinition.
                    return new BeldazaRealtimePointMeasurementsAnimatable
                               {
                                    Application = Application
                               };

                // Callers of either method receive null for Forecast and have to handle it.
                case AnimationMode.Forecast:
                    return null;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IBeldazaAnimatableDefinition CreateAnimatableDefinition()
        {
            switch (Settings.General.AnimationMode)
            {
                case AnimationMode.History:
                    return new BeldazaHistoricPointMeasurementAnimatableDefinition 
                                { 
                                    SettingsEngine = Application.Settings,
                                };

                case AnimationMode.Realtime:
                    return new BeldazaRealtimePointMeasurementAnimatableDefinition 
                                { 
                                    SettingsEngine = Application.Settings,
                                };

                case AnimationMode.Forecast:
                    return null;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
