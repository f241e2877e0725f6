/*
 * Realtime variant of the dynamic cumulative raster animatable, using a realtime rain definition
 * bound to the application settings.
 */
using Beldaza.Core.Animation.Animatables;
using FenteLio;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal class BeldazaRealtimeCumulativeRasterAnimatable : BeldazaDynamicCumulativeRasterAnimatable
    {

        protected override IBeldazaAnimatableDefinition CreateDefaultDefinition()
        {
            return new BeldazaRealtimeRainRasterAnimatableDefinition
                       {
                           SettingsEngine = Application.Settings,
                       };
        }

        /// <summary>
        /// Beyond the base checks, only files from the real-time source are accepted. Unlike the
        /// forecast variant, there is no upper timestamp bound.
        /// </summary>
        protected override bool IsCreatedFileAcceptable(BeldazaFileSystemEventArgs e)
        {
            return (base.IsCreatedFileAcceptable(e)) && (e.FileName.DynamicSource == DynamicDataSource.RealTime);
        }
    }
}
