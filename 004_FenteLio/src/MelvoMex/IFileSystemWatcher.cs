using System;
using System.IO;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// The part of a file system watcher that the file creation trackers use.
    /// </summary>
    public interface IFileSystemWatcher
    {
        event FileSystemEventHandler Created;
        event FileSystemEventHandler Changed;
        Boolean EnableRaisingEvents { get; set; }
    }
}
