/*
 * The project's wrapper of user32: the message, hit-test and window-style constants, RECT, and
 * the imports the library calls. Off Windows the imports are served by the user32 stand-in in
 * stubs/ (libuser32.dll.so beside the exe). LBClick hands a left click straight to the control
 * that owns the handle, so it works without the system's message queue.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    public static class Win32APIs
    {
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int MK_LBUTTON = 0x0001;

        public const int HTCAPTION = 2;
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;

        public const int GWL_STYLE = -16;
        public const long WS_MAXIMIZEBOX = 0x00010000;
        public const long WS_MINIMIZEBOX = 0x00020000;
        public const long WS_SYSMENU = 0x00080000;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32", EntryPoint = "GetWindowLong")]
        public static extern long GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32", EntryPoint = "SetWindowLong")]
        public static extern long SetWindowLong(IntPtr hWnd, int nIndex, long dwNewLong);

        [DllImport("user32", EntryPoint = "LoadCursorFromFile", CharSet = CharSet.Unicode)]
        public static extern IntPtr LoadCursorFromFile(string lpFileName);

        /// <summary>
        /// 在窗口左上角模拟鼠标左键单击（doubleClick为true时双击）
        /// </summary>
        public static void LBClick(IntPtr hWnd, bool doubleClick)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return;
            System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            int[] msgs = doubleClick
                ? new int[] { WM_LBUTTONDOWN, WM_LBUTTONUP, WM_LBUTTONDBLCLK, WM_LBUTTONUP }
                : new int[] { WM_LBUTTONDOWN, WM_LBUTTONUP };
            foreach (int msg in msgs)
                wndProc.Invoke(control, new object[] { Message.Create(hWnd, msg, (IntPtr)(msg == WM_LBUTTONUP ? 0 : MK_LBUTTON), IntPtr.Zero) });
        }
    }
}
