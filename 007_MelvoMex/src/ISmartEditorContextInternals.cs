/*
 * Gives assembly-internal code access to the ArcGIS editor object.
 */
using ESRI.ArcGIS.Editor;

namespace MelvoMex
{
    interface ISmartEditorContextInternals
    {
        IEditor Editor { get; }
    }
}
