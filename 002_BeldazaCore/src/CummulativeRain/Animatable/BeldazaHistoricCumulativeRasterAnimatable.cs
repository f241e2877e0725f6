/*
 * Historic variant of the static cumulative raster animatable; it only supplies a historic rain
 * raster definition bound to the application's settings and inherits all accumulation behaviour.
 */
using Beldaza.Core.Animation.Animatables;
using Beldaza.Core.FileSystem.Raster;
using Beldaza.Core.Raster.Cumulative;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex;
using MelvoMex.Utils;
using AnimationMode = FenteLio.AnimationMode;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal class BeldazaHistoricCumulativeRasterAnimatable : BeldazaStaticCumulativeRasterAnimatable
    {
        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaHistoricRainRasterAnimatableDefinition
            {
                SettingsEngine = Application.Settings,
            };
        }
    }
}
