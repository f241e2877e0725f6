/*
 * Declares a tracker with start and stop calls and Created and Changed events of type
 * BeldazaFileSystemEventHandler.
 */
namespace FenteLio
{
    public interface IBeldazaFileSystemChangesTracker
    {
        void StartChangesTracking();
        void StopChangesTracking();
        event BeldazaFileSystemEventHandler Created;
        event BeldazaFileSystemEventHandler Changed;
    }
}
