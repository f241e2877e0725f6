/*
 * Gathers ArcMap's document events (new, open, before close, close and active view change) on one
 * object, with Release declared for letting that object go once its handlers are no longer needed.
 */
using ESRI.ArcGIS.ArcMapUI;

namespace FenteLio.MelvoMex
{
    public interface ISmartDocumentEvents
    {
        event IDocumentEvents_NewDocumentEventHandler NewDocument;

        event IDocumentEvents_OpenDocumentEventHandler OpenDocument;

        event IDocumentEvents_CloseDocumentEventHandler CloseDocument;

        event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;

        event IDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        void Release();
    }
}
