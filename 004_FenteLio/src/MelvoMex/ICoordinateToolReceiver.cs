using ESRI.ArcGIS.Geometry;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Receives the points that a coordinate tool picks on the map.
    /// </summary>
    public interface ICoordinateToolReceiver
    {
        void OnPointSelected(IPoint selectedPoint, string ownerName);

        /// <summary>
        /// Called when the tool stops being the current tool.
        /// </summary>
        void OnDeactiveTool(ICoordinateTool deactivatedTool);
    }
}
