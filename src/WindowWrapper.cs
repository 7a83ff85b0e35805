/*
 * Wraps a raw window handle as an IWin32Window, so ShowDialog can own the file dialog by OneNote's
 * main window.
 */
using System;
using System.Windows.Forms;

namespace Top2OneNoteAddIn
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
