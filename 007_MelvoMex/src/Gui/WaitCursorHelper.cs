/*
 * Shows the wait cursor for the span of a using block begun with Start. On disposal it restores
 * the previous cursor, and also the application-wide UseWaitCursor flag when that was requested.
 */
using System;
using System.Windows.Forms;

namespace MelvoMex.Gui
{
    public class WaitCursorHelper : IDisposable
    {
        private Cursor m_previousCursorState;
        private Boolean m_applicationPreviousWaitCursorState;
        private Boolean m_useApplicationCursor;

        /// <summary>
        /// Saved state belongs to the instance, so calling Start again on the same instance
        /// overwrites the first saved cursor.
        /// </summary>
        public IDisposable Start(bool applicationCursor = false)
        {
            m_useApplicationCursor = applicationCursor;
            m_previousCursorState = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (applicationCursor)
            {
                m_applicationPreviousWaitCursorState = Application.UseWaitCursor;
                Application.UseWaitCursor = true;
            }
            return this;
        }

        void IDisposable.Dispose()
        {
            Cursor.Current = m_previousCursorState;
            if (m_useApplicationCursor)
            {
                Application.UseWaitCursor = m_applicationPreviousWaitCursorState;
            }
        }
    }
}
