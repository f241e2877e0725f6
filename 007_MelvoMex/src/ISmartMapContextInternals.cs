/*
 * Exposes a map and its active view internally, and lets callers replace the map.
 */
using ESRI.ArcGIS.Carto;

namespace MelvoMex
{
    interface ISmartMapContextInternals
    {
        IMap Map { get; }
        IActiveView ActiveView { get; }

        void UpdateMap(IMap map);
    }
}
