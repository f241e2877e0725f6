/*
 * Wraps a raw window handle as a Windows Forms IWin32Window, so native windows can be passed as
 * dialog owners, for example to OpenFile's parent parameter. Both constructors and factory methods
 * only store the handle; nothing is checked or created.
 */
#region Using

using System;
using System.Windows.Forms;
using IWin32Window = System.Windows.Forms.IWin32Window;

#endregion



namespace MelvoMex.Utils
{
    /// <summary>
    /// Класс-обертка для окна библиотеки WinAPI
    /// </summary>
    public sealed class Win32Window : IWin32Window
    {
        #region Constructors
     
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="intPtr">Дескриптор объекта</param>
        public Win32Window(IntPtr intPtr)
        {
            Handle = intPtr;
        }
        
        public Win32Window(int hWnd)
        {
            // The int handle is widened into an IntPtr unchanged.
            Handle = new IntPtr(hWnd);
        }

        #endregion

        #region Public static methods

        public static IWin32Window GetIWin32Window(IntPtr intPtr)
        {
            return new Win32Window(intPtr);
        }

        public static IWin32Window GetIWin32Window(int hWnd)
        {
        	return new Win32Window(hWnd);
        }
        
        #endregion        

        #region IWin32Window Members

        /// <summary>
        /// Дескриптор объекта
        /// </summary>
        public IntPtr Handle { get; private set; }        

        #endregion
    }
}
