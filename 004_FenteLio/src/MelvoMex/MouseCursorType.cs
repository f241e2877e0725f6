using System.Linq;
using System.Windows.Forms;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Cursor types the application context can set on the map view; each comment names the
    /// matching Windows Forms cursor.
    /// </summary>
    public enum MouseCursorType
    {
        /// <summary>
        /// Keep members in this order and append new ones at the end if their numeric values are
        /// persisted or mapped.
        /// </summary>
        Default, // System.Windows.Forms.Cursors.Default
        TextEdit, // System.Windows.Forms.Cursors.IBeam
        Wait, // System.Windows.Forms.Cursors.WaitCursor,
        Cross, // System.Windows.Forms.Cursors.Cross
        UpArrow, // System.Windows.Forms.Cursors.UpArrow
        SizeAll, // System.Windows.Forms.Cursors.SizeAll
        SizeNWSE, // System.Windows.Forms.Cursors.SizeNWSE
        SizeNESW, // System.Windows.Forms.Cursors.SizeNESW
        SizeWE, // System.Windows.Forms.Cursors.SizeWE
        SizeNS, // System.Windows.Forms.Cursors.SizeNS
        NoCursor, // in case we want to hide it from the screen
    }
}
