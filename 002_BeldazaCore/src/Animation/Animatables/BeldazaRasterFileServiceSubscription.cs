/*
 * Raster variant that installs a raster event processor and, in hybrid or real mode, feeds created
 * file events into the base subscription.
 */
using Beldaza.Core.FileSystem.Raster;
using FenteLio;

namespace Beldaza.Core.Animation.Animatables
{
    class BeldazaRasterFileServiceSubscription : BeldazaFileServiceSubscription
    {
        public BeldazaRasterFileServiceSubscription()
        {
            EventProcessor = new BeldazaRasterFileChangeEventProcessor();
        }

        protected override void SubscribeToFileServiceEvents()
        {
            // Unlike the point subscription, only Created is attached here, not Changed.
            if (Settings.General.AnimationMode == AnimationMode.Hybrid ||
                Settings.General.AnimationMode == AnimationMode.Real)
            {
                FileService.ChangesTracker.Created += OnFileSystemChanged;
                FileService.ChangesTracker.StartChangesTracking();
            }
        }

        protected override void UnsubscribeFromFileServiceEvents()
        {
            FileService.ChangesTracker.Created -= OnFileSystemChanged;
            FileService.ChangesTracker.StopChangesTracking();
        }
    }
}
