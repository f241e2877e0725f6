/*
 * Common base for changes trackers. It holds the parser and wait period and raises Created and
 * Changed on behalf of subclasses, which implement start and stop.
 */
using FenteLio;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// Implements <see cref="IBeldazaFileSystemChangesTracker"/> as a base for all other trackers
    /// </summary>
    public abstract class BeldazaFileSystemChangesTracker: IBeldazaFileSystemChangesTracker
    {
        protected BeldazaFileSystemChangesTracker()
        {
            // The default delay is 3000 ms; the single-directory tracker passes it to its creation
            // tracker as the delay.
            WaitPeriodInMilliseconds = 3000;
        }

        public IBeldazaFileNameParser FileNameParser
        {
            get; set;
        }

        internal int WaitPeriodInMilliseconds
        {
            get; set;
        }

        public abstract void StartChangesTracking();

        public abstract void StopChangesTracking();

        public event BeldazaFileSystemEventHandler Created;

        /// <summary>
        /// The event is raised synchronously on the caller's thread and is skipped when nobody
        /// subscribes.
        /// </summary>
        protected void OnCreated(BeldazaFileSystemEventArgs e)
        {
            if (Created != null)
                Created(this, e);
        }

        public event BeldazaFileSystemEventHandler Changed;

        protected void OnChanged(BeldazaFileSystemEventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
    }
}
