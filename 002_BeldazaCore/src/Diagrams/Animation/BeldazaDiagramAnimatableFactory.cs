/*
 * Creates the animation object and its definition for whichever animation mode is stored in the
 * general settings, passing the animatable the application and the definition the settings engine.
 * Both methods read the mode again from Application.Settings.StoredSettings on every call.
 * Application must therefore be set before either method runs. The animatable and its definition
 * match only if the mode does not change between the two calls.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.Diagrams.Animation
{
    internal class BeldazaDiagramAnimatableFactory : IBeldazaDiagramAnimatableFactory
    {
        public IBeldazaApplication Application { get; set; }

        /// <summary>
        /// A read-through property with no caching, so a null Application fails here on first use.
        /// </summary>
        private IBeldazaSettingsVersion Settings
        {
            get
            {
                return Application.Settings.StoredSettings;
            }
        }

        public IBeldazaPointAndRasterAnimatable CreateAnimatable()
        {
            // Any mode other than Historic, Realtime or Forecast falls to default and throws
            // ArgumentOutOfRangeException.
            switch ( Settings.General.AnimationMode )
            {
                case AnimationMode.Historic:
                    return new BeldazaHistoricDiagramAnimatable() { Application = Application };

                case AnimationMode.Realtime:
                    return new BeldazaRealtimeDiagramAnimatable() { Application = Application };

                case AnimationMode.Forecast:
                    return new BeldazaForecastDiagramAnimatable() { Application = Application };

                default: 
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IBeldazaAnimatableDefinition CreateAnimatableDefinition()
        {
            switch ( Settings.General.AnimationMode )
            {
                case AnimationMode.Historic:
                    // Definitions receive the settings engine (Application.Settings), not the
                    // application itself as the animatables do.
                    return new BeldazaHistoricDiagramAnimatableDefinition() { SettingsEngine = Application.Settings };

                case AnimationMode.Realtime:
                    return new BeldazaRealtimeDiagramAnimatableDefinition() { SettingsEngine = Application.Settings };

                case AnimationMode.Forecast:
                    return new BeldazaForecastDiagramAnimatableDefinition() { SettingsEngine = Application.Settings };

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
