using ESRI.ArcGIS.esriSystem;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Its implementator provides an access to Track Cancel instance
    /// </summary>
    public interface ITrackCancelProvider
    {
        /// <summary>
        /// Cancel tracker to pass to geoprocessing and other long-running calls.
        /// </summary>
        ITrackCancel GetCancelTracker();
    }
}
