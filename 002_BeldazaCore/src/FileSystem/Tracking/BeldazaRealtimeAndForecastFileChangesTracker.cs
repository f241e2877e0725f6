using FenteLio;

namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// Together, allows tracking of changes in one real-time and one forecast directory.
    /// </summary>
    public class BeldazaRealtimeAndForecastFileChangesTracker : BeldazaFileSystemChangesTracker
    {
        public IBeldazaFileSystemChangesTracker RealtimeChangesTracker
        {
            get; set;
        }

        public IBeldazaFileSystemChangesTracker ForecastChangesTracker
        {
            get; set;
        }

        /// <summary>
        /// The wait period is copied into both inner trackers before they start, so they take this
        /// tracker's value. The casts assume both are BeldazaFileSystemChangesTracker instances.
        /// </summary>
        public override void StartChangesTracking()
        {
            ((BeldazaFileSystemChangesTracker)RealtimeChangesTracker).WaitPeriodInMilliseconds = WaitPeriodInMilliseconds;
            ((BeldazaFileSystemChangesTracker)ForecastChangesTracker).WaitPeriodInMilliseconds = WaitPeriodInMilliseconds;
            // Both inner trackers feed the same handlers, so subscribers cannot tell from the
            // sender which directory raised the event; the sender is always this tracker.
            RealtimeChangesTracker.Changed += OnTrackerRaisedChanged;
            ForecastChangesTracker.Changed += OnTrackerRaisedChanged;
            RealtimeChangesTracker.Created += OnTrackerRaisedCreated;
            ForecastChangesTracker.Created += OnTrackerRaisedCreated;
            RealtimeChangesTracker.StartChangesTracking();
            ForecastChangesTracker.StartChangesTracking();
        }

        private void OnTrackerRaisedChanged(object sender, BeldazaFileSystemEventArgs e)
        {
            OnChanged(e);
        }

        private void OnTrackerRaisedCreated(object sender, BeldazaFileSystemEventArgs e)
        {
            OnCreated(e);
        }

        public override void StopChangesTracking()
        {
            // Inner trackers are stopped before the handlers are detached, so no event arrives
            // after unsubscribing.
            RealtimeChangesTracker.StopChangesTracking();
            ForecastChangesTracker.StopChangesTracking();
            RealtimeChangesTracker.Changed -= OnTrackerRaisedChanged;
            ForecastChangesTracker.Changed -= OnTrackerRaisedChanged;
            RealtimeChangesTracker.Created -= OnTrackerRaisedCreated;
            ForecastChangesTracker.Created -= OnTrackerRaisedCreated;
        }
    }
}
