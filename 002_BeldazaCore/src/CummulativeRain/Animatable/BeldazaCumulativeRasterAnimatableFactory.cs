/*
 * Chooses the cumulative raster animatable that matches the stored settings' animation mode.
 * Historic, Realtime and Prediction each map to their own class, and each instance receives the
 * same application. Settings are read through Application on every call, so Application must be
 * set before the first call. Any other mode value throws ArgumentOutOfRangeException.
 */
using System;
using Beldaza.Core.Animation.Animatables;
using FenteLio;
using Beldaza.Core.Raster.Cumulative;
using MelvoMex.ProgressBar;
using MelvoMex.Utils;


namespace Beldaza.Core.CummulativeRain.Animatable
{
    public class BeldazaCumulativeRasterAnimatableFactory : IBeldazaCumulativeRasterAnimatableFactory
    {
        public IBeldazaApplication Application { get; set; }

        IBeldazaSettingsVersion Settings
        {
            get { return Application.Settings.StoredSettings; }
        }

        public IBeldazaCumulativeRasterAnimatable CreateCummulativeRasterAnimatable()
        {
            // Prediction maps to the forecast variant, which accepts forecast files only up to the
            // definition's end.
            switch (Settings.General.AnimationMode)
            {
                case AnimationMode.Historic:
                    {
                        return new BeldazaHistoricCumulativeRasterAnimatable
                        {
                            Application = Application
                        };
                    }
                case AnimationMode.Realtime:
                    {
                        return new BeldazaRealtimeCumulativeRasterAnimatable
                        {
                            Application = Application
                        };
                    }
                case AnimationMode.Prediction:
                    {
                        return new BeldazaForecastCumulativeRasterAnimatable
                        {
                            Application = Application
                        };
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
