using System.IO;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Watches a directory and reports new and changed files once they have settled.
    /// </summary>
    public interface IFileCreationTracker
    {
        void StartTrack();
        void StopTrack();
        event FileSystemEventHandler Created;
        event FileSystemEventHandler Changed;
    }
}
