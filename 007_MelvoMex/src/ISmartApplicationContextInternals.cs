/*
 * Gives assembly-internal code the ArcMap document, its active view, focus map and page layout.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;

namespace MelvoMex
{
    interface ISmartApplicationContextInternals
    {
        IMxDocument MxDocument { get; }
    	IActiveView ActiveView { get; }
    	IMap FocusMap { get; }
        IPageLayout PageLayout { get; }
    }
}
