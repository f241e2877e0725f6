/*
 * Point-measurement variant that installs a point-measurement event processor and, in real
 * animation mode only, feeds both created and changed file events into the base subscription.
 */
using Beldaza.Core.FileSystem.PointMeasurement;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    class BeldazaPointFileServiceSubscription : BeldazaFileServiceSubscription
    {
        public BeldazaPointFileServiceSubscription()
        {
            EventProcessor = new BeldazaPointMeasurementFileChangeEventProcessor();
        }

        protected override void SubscribeToFileServiceEvents()
        {
            // In any other mode no handler is attached and tracking is not started, so only the
            // postpone flag changes.
            if (Settings.General.AnimationMode == AnimationMode.Real)
            {
                FileService.ChangesTracker.Created += OnFileSystemChanged;
                FileService.ChangesTracker.Changed += OnFileSystemChanged;
                FileService.ChangesTracker.StartChangesTracking();
            }
            
        }

        /// <summary>
        /// Runs regardless of mode; removing a handler that was never added leaves the event
        /// unchanged.
        /// </summary>
        protected override void UnsubscribeFromFileServiceEvents()
        {
            FileService.ChangesTracker.Created -= OnFileSystemChanged;
            FileService.ChangesTracker.Changed -= OnFileSystemChanged;
            FileService.ChangesTracker.StopChangesTracking();
        }
    }
}
