/*
 * Base class for cumulative rain animations over fixed data. File service events are ignored, and
 * sealing the handler stops subclasses from reacting to them.
 */
using FenteLio;

namespace Beldaza.Core.CummulativeRain.Animatable
{
    internal abstract class BeldazaStaticCumulativeRasterAnimatable : BeldazaCumulativeRasterAnimatable
    {
        public sealed override void OnFileServiceEvent(IBeldazaFileServiceSubscription sender, BeldazaFileSystemEventArgs e)
        {
            // Ignored because it is static
        }
    }
}
