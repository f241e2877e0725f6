/*
 * Carries file system events and settings change flags as EventArgs. A file event pairs a
 * WatcherChangeTypes value with an IBeldazaFileName and derives its path and bare name from it.
 * The settings args hold four independent flags.
 */
using System;
using System.IO;
using FenteLio.MelvoMex;

namespace FenteLio
{
    public class BeldazaFileSystemEventArgs : EventArgs
    {
        public BeldazaFileSystemEventArgs()
        {
        }

        /// <summary>
        /// Copies only ChangeType and FileName, so the copy shares the same IBeldazaFileName instance
        /// as the source; FilePath and Name follow from it.
        /// </summary>
        public BeldazaFileSystemEventArgs(BeldazaFileSystemEventArgs other)
        {
            // The other argument must not be null; a null here throws NullReferenceException.
            ChangeType = other.ChangeType;
            FileName = other.FileName;
        }

        public WatcherChangeTypes ChangeType { get; set; }
        public IBeldazaFileName FileName { get; set; }
        /// <summary>
        /// Reads through FileName on every call, so it throws NullReferenceException while FileName
        /// is null, as it is after the parameterless constructor.
        /// </summary>
        public string FilePath { get { return FileName.FilePath; } }

        public string Name
        {
            get
            {
                // A null or empty path yields an empty string; otherwise Path.GetFileName keeps
                // only the text after the last directory separator, e.g. "dir\x.asc" gives
                // "x.asc".
                if (string.IsNullOrEmpty(FilePath))
                {
                    return string.Empty;
                }
                return Path.GetFileName(FilePath);
            }
        }
    }

    public class BeldazaSettingsChangesArgs : EventArgs
    {
        /// <summary>
        /// Each flag is a plain bool, so all four start as false after the parameterless
        /// constructor.
        /// </summary>
        public bool ContainsDatabaseCompromisingChanges { get; set; }
        public bool ContainsProxyChanges { get; set; }
        public bool ContainsCosmoChanges { get; set; }
        public bool ContainsRadolanChanges { get; set; }

        public BeldazaSettingsChangesArgs()
        {
        }
    }
}
