namespace Beldaza.Core.FileSystem.Tracking
{
    /// <summary>
    /// A dummy class that implements the some interface, but actually does nothing
    /// </summary>
    public class BeldazaDummyChangesTracker : BeldazaFileSystemChangesTracker
    {
        /// <summary>
        /// Starts the changes tracking.
        /// </summary>
        public override void StartChangesTracking()
        {
            //do nothing
        }

        /// <summary>
        /// Stops the changes tracking.
        /// </summary>
        public override void StopChangesTracking()
        {
            //do nothing
        }
    }
}
