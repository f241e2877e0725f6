/*
 * Chooses the rain animatable and definition classes from the stored general AnimationMode,
 * reading the mode afresh on each call so later settings changes take effect. Application must be
 * set first, since both methods reach the settings through it. Every product receives Application
 * or Application.Settings. A mode other than Historic, Realtime or Forecast throws
 * ArgumentOutOfRangeException.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.Rain.Animatable
{
    /// <summary>
    /// Concrete-Factory-Class for the Rain-Animatable.
    /// </summary>
    public class BeldazaRainAnimatableFactory : IBeldazaRainAnimatableFactory
    {
        #region Implementation of IBeldazaRainAnimatableFactory

        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// Evaluated on every access; a null Application gives a NullReferenceException here.
        /// </summary>
        private IBeldazaSettingsVersion Settings {get { return Application.Settings.StoredSettings; }}
        /// <summary>
        /// Instantiates the right BeldazaRainAnimatable depending on the Application-Settings.
        /// </summary>
        /// <returns></returns>
        public IBeldazaRainAnimatable CreateRainAnimatable()
        {
            // Historic yields a static animatable that ignores file events, while Realtime and
            // Forecast yield dynamic ones.
            switch (Settings.General.AnimationMode)
            {
                case AnimationMode.Historic:
                    return new BeldazaHistoricRainAnimatable { Application = Application };
                case AnimationMode.Realtime:
                    return new BeldazaRealtimeRainAnimatable { Application = Application };
                case AnimationMode.Forecast:
                    return new BeldazaForecastRainAnimatable { Application = Application };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// For Forecast, the definition also depends on the Presentation setting; the cumulative
        /// definition differs from the one the forecast animatable creates as its default.
        /// </summary>
        public IBeldazaAnimatableDefinition CreateRainAnimatableDefinition()
        {
            var animationMode = Settings.General.AnimationMode;
            switch (animationMode)
            {
                case AnimationMode.Historic:
                    return new BeldazaHistoricRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
                case AnimationMode.Realtime:
                    return new BeldazaRealtimeRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
                // The cast to the interface lets the conditional operator give its two branches
                // one common type.
                case AnimationMode.Forecast:
                    // The cumulative presentation covers the forecast rasters alone; the animated
                    // view reaches back into the realtime rasters too.
                    return Settings.General.Presentation == DataPresentation.Cumulative
                               ? (IBeldazaAnimatableDefinition)
                                 new BeldazaForecastCumulativeRainRasterAnimatableDefinition { SettingsEngine = Application.Settings }
                               : new BeldazaForecastRainRasterAnimatableDefinition { SettingsEngine = Application.Settings };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
