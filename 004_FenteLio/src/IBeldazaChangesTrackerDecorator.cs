/*
 * Declares a changes tracker that is itself a tracker and wraps a settable inner tracker.
 */
using FenteLio.MelvoMex;

namespace FenteLio
{
    public interface IBeldazaChangesTrackerDecorator : IBeldazaFileSystemChangesTracker
    {
        IBeldazaFileSystemChangesTracker InnerTracker { get; set; }
    }
}
