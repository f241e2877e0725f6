/*
 * Relays an ArcMap document's events through its own events of the same kinds. The constructor
 * subscribes to the document's NewDocument, OpenDocument, CloseDocument, BeforeCloseDocument and
 * ActiveViewChanged events. Each private handler forwards to this class's event. Release removes
 * those same handlers and forgets the document, so it should be called once the wrapper is no
 * longer needed. Before-close handlers are called one by one, so their boolean answers can be
 * combined.
 */
#region Using

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using FenteLio.MelvoMex;

#endregion



namespace MelvoMex.Utils
{
    /// <summary>
    /// Класс предоставляет доступ к событиям и статусам документа ArcMap.
    /// При этом есть возможность изменять статус документов
    /// при обработке событий закрытия документа.
    /// </summary>
    public sealed class SmartDocumentEvents : ISmartDocumentEvents
    {
        #region Private fields

        /// <summary>
        /// The document whose events are routed to the On methods until Release.
        /// </summary>
        private IDocument m_document;

        #endregion

        public SmartDocumentEvents(IDocument document)
        {
            m_document = document;
            // A document that does not expose IDocumentEvents_Event is kept, but no events are
            // connected and none are ever raised.
            var documentEvents = m_document as IDocumentEvents_Event;
            if (documentEvents != null)
            {
                documentEvents.NewDocument += OnNewDocument;
                documentEvents.OpenDocument += OnOpenDocument;
                documentEvents.CloseDocument += OnCloseDocument;
                documentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
                documentEvents.ActiveViewChanged += OnActiveViewChanged;
            }
        }

        public void Release()
        {
            // Handlers are removed through the same method groups that were added, so the document
            // no longer calls into this instance.
            var documentEvents = m_document as IDocumentEvents_Event;
            if (documentEvents != null)
            {
                documentEvents.NewDocument -= OnNewDocument;
                documentEvents.OpenDocument -= OnOpenDocument;
                documentEvents.CloseDocument -= OnCloseDocument;
                documentEvents.BeforeCloseDocument -= OnBeforeCloseDocument;
                documentEvents.ActiveViewChanged -= OnActiveViewChanged;
            }
            m_document = null;
        }

        #region Private methods
        
        private void OnOpenDocument()
        {
            if (OpenDocument != null)
            {
                OpenDocument();
            }
        }

        private void OnNewDocument()
        {
            if (NewDocument != null)
            {
                NewDocument();
            }
        }

        private void OnCloseDocument()
        {
            if (CloseDocument != null)
            {
                CloseDocument();
            }
        }

        /// <summary>
        /// Returns false when nobody subscribes. Otherwise each subscriber is called in turn and
        /// the result is true if any of them returned true.
        /// </summary>
        private bool OnBeforeCloseDocument()
        {
            if (BeforeCloseDocument != null)
            {
                try
                {
                    bool ret = false;

                    foreach (IDocumentEvents_BeforeCloseDocumentEventHandler delH in BeforeCloseDocument.GetInvocationList())
                    {
                        try
                        {
                            // The handler is called before the OR, so every subscriber still runs
                            // after one has returned true. For example, answers false, true and
                            // false give true, and all three handlers run.
                            ret = delH() || ret;
                        }
                        catch
                        {
                        }
                    }

                    return ret;
                }
                catch
                {
                    // If walking the invocation list fails, the multicast delegate is invoked
                    // directly, so only the last handler's answer is returned.
                    return BeforeCloseDocument();
                }
            }
            else
            {
                return false;
            }
        }

        private void OnActiveViewChanged()
        {
            if (ActiveViewChanged != null)
            {
                ActiveViewChanged();
            }
        }

        #endregion

        #region ISmartDocumentEvents Members

        public event IDocumentEvents_NewDocumentEventHandler NewDocument;

        public event IDocumentEvents_OpenDocumentEventHandler OpenDocument;

        public event IDocumentEvents_CloseDocumentEventHandler CloseDocument;

        public event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;

        public event IDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        #endregion
    }
}
