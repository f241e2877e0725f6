using System;
using System.Diagnostics;
using System.IO;
using FenteLio;
using MelvoMex.FileSystem;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// A class that monitors the file change events in one directory.
    /// It registers only once on a specified directory, but 
    /// this file system watcher must handle all of the subdirectories within the registered one.
    /// </summary>
    public abstract class BeldazaDirectoryFileChangesTracker : BeldazaFileSystemChangesTracker,
                                                            IBeldazaSingleDirectoryFileChangesTracker
    {
        /// <summary>
        /// Serialises the created and changed handlers so only one file is copied, handled and
        /// cleaned up at a time.
        /// </summary>
        private readonly object m_lock = new object();

        #region IBeldazaFileSystemChangesTracker Members

        /// <summary>
        /// Gets or sets the file change event processor.
        /// In the case of shared access to the files, the given implementations 
        /// ensures that the application that uses this file system watcher will not be blocked.
        /// </summary>
        /// <value>The file change event processor.</value>
        public IBeldazaFileChangeEventProcessor FileChangeEventProcessor { get; set; }

        /// <summary>
        /// Starts the changes tracking.
        /// </summary>
        public override void StartChangesTracking()
        {
            // A new tracker is built on every start, so StartChangesTracking should follow
            // StopChangesTracking to keep a single set of handlers attached.
            ChangesTracker = CreateChangesTracker();

            ChangesTracker.Created += OnAggregatedTrackerReportsCreated;
            ChangesTracker.Changed += OnAggregatedTrackerReportsChanged;

            ChangesTracker.StartTrack();
        }

        #endregion

        /// <summary>
        /// Called when the file monitoring aggregator has detected a file that is created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
        private void OnAggregatedTrackerReportsCreated(object sender, FileSystemEventArgs e)
        {
            // Holding the lock across the copy, the OnCreated handlers and the clean-up keeps a
            // changed event from working on the same temporary file meanwhile.
            lock (m_lock)
            {
                try
                {
                    // The file may already be gone by the time the event is handled; in that case
                    // nothing is raised.
                    if (!FileSystemContext.Default.FileExists(e.FullPath))
                    {
                        return;
                    }

                    var fileName = FileNameParser.GetFileName(e.FullPath);
                    // Subscribers receive the name returned here, which may point at a temporary
                    // copy instead of the watched file.
                    fileName = FileChangeEventProcessor.ProcessCreated(fileName);

                    var eventArgs = new BeldazaFileSystemEventArgs {ChangeType = WatcherChangeTypes.Created, FileName = fileName};
                    try
                    {
                        OnCreated(eventArgs);
                    }
                    finally
                    {
                        // Clean-up runs even when a subscriber throws, so the temporary copy does
                        // not outlive the event.
                        FileChangeEventProcessor.CleanUpCreated(fileName);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including clean-up failures, is only traced; an exception
                    // must not escape into the tracker's event thread.
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Called when the file monitoring aggregator has detected a file that is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
        private void OnAggregatedTrackerReportsChanged(object sender, FileSystemEventArgs e)
        {
            // Same lock as the created handler, for the same reason.
            lock (m_lock)
            {
                try
                {
                    if (!FileSystemContext.Default.FileExists(e.FullPath))
                    {
                        return;
                    }

                    var fileName = FileNameParser.GetFileName(e.FullPath);
                    fileName = FileChangeEventProcessor.ProcessChanged(fileName);

                    var eventArgs = new BeldazaFileSystemEventArgs { ChangeType = WatcherChangeTypes.Changed, FileName = fileName };
                    try
                    {
                        OnChanged(eventArgs);
                    }
                    finally
                    {
                        // Clean-up runs even when a subscriber throws, so the temporary copy does
                        // not outlive the event.
                        FileChangeEventProcessor.CleanUpChanged(fileName);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        #region IBeldazaFileSystemChangesTracker Members

        /// <summary>
        /// Stops the changes tracking.
        /// </summary>
        public override void StopChangesTracking()
        {
            if (ChangesTracker != null)
            {
                // Tracking is stopped before the handlers are detached, so no event arrives after
                // the lock-protected handlers are gone.
                ChangesTracker.StopTrack();
                ChangesTracker.Created -= OnAggregatedTrackerReportsCreated;
                ChangesTracker.Changed -= OnAggregatedTrackerReportsChanged;
                ((IDisposable)ChangesTracker).Dispose();
            }

            // Cleared even when it was already null, so calling stop twice is harmless.
            ChangesTracker = null;
        }

        /// <summary>
        /// Gets or sets the directory path to monitor for changes in the file system.
        /// </summary>
        /// <value>The directory path.</value>
        public string DirectoryPath { get; set; }

        #endregion

        #region Helper methods

        /// <summary>
        /// === Helper ===
        /// Creates the changes tracker to be used in this wrapper.
        /// </summary>
        /// <returns>An instance of the aggregated tracker.</returns>
        protected abstract FenteLio.MelvoMex.IFileCreationTracker CreateChangesTracker();

        private FenteLio.MelvoMex.IFileCreationTracker ChangesTracker { get; set; }
        #endregion
    }
}
