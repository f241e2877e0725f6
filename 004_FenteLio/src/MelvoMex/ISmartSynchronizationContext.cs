using System.Threading;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Context object that allows invoking delegates synchronously or asynchronously in the specific context (typically on UI Thread)
    /// </summary>
    public interface ISmartSynchronizationContext
    {
        /// <summary>
        /// Returns true if the context requires synchronization (e.g. application window thread)
        /// </summary>
        bool IsSynchronizationRequired { get; }

        /// <summary>
        /// Calls the synchronuous callback on the synchronized context
        /// </summary>
        void CallSync(SendOrPostCallback callback, object state);

        /// <summary>
        /// Calls the callback asynchronuosly (Post) on the synchronuzed context
        /// </summary>
        void CallAsync(SendOrPostCallback callback, object state);
    }
}
