/*
 * Gathers Win32 message, style and hook constants from winuser.h together with P/Invoke
 * declarations for user32 and kernel32, so designer code can send mouse messages, reposition
 * windows, read and change window styles and install thread hooks. The structs mirror the native
 * layouts field for field in declaration order, which sequential marshalling of a C# struct relies
 * on. MakeLong packs two 16-bit values into a message lParam.
 */
using System;
using System.Runtime.InteropServices;  // for callbacks
using System.Drawing;

namespace Kingdee.BOS.FormDesigner {
    internal class Win32Api {
         internal const int WM_CLOSE = 0x0010;

        // constants from winuser.h
        internal const int MK_LBUTTON = 0x0001;
        internal const uint WM_LBUTTONDOWN = 0x0201;
        internal const uint SWP_NOMOVE = 0x0002;
        internal const uint SWP_NOSIZE = 0x0001;
        internal const uint GW_HWNDPREV = 3;
        internal const int WS_BORDER = 0x00800000;
        internal const int WS_DLGFRAME = 0x00400000;
        internal const int WS_THICKFRAME = 0x00040000;
        internal const int WS_CLIPSIBLINGS = 0x04000000;
        internal const int WS_CLIPCHILDREN = 0x02000000;
        internal const int WS_EX_TRANSPARENT = 0x00000020;
        internal const int WS_EX_DLGMODALFRAME = 0x00000001;
        internal const int SW_SHOWNA = 8;
        internal const int WM_MOUSEACTIVATE = 0x0021;
        internal const int MA_NOACTIVATE = 3;

        // constants from winuser.h
        internal const int WH_MOUSE = 7;
        internal const int WM_NCLBUTTONDOWN = 0x00A1;

        // constants from winuser.h
        internal const int WH_CALLWNDPROC = 4;
        internal const int WM_ACTIVATEAPP = 0x001C;
        internal const int WM_ACTIVATE = 0x0006;

        internal const int GWL_STYLE = -16;

        internal const int WM_SETFOCUS = 0x0007;

        internal const int WM_KEYDOWN = 0x0100;

        // structures for api and hooks
        internal struct POINT {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Native layout of the data a WH_MOUSE hook receives through lParam; the field order must
        /// not change.
        /// </summary>
        internal struct MOUSEHOOKSTRUCT {
            public POINT Pt;
            public IntPtr hwnd;
            public UInt32 wHitTestCode;
            public IntPtr dwExtraInfo;
        }

        // structure for WM_CALLWNDPROC hook
        internal struct CWPSTRUCT {
            /// <summary>
            /// lParam precedes wParam here, as in the Win32 CWPSTRUCT declaration; reordering the
            /// fields would misread every hooked message.
            /// </summary>
            public IntPtr lParam;
            public IntPtr wParam;
            public int message;
            public IntPtr hwnd;
        }
        /// <summary>
        /// The HookProc delegate passed in must stay referenced until UnhookWindowsHookEx, or the
        /// garbage collector can free the callback while Windows still calls it.
        /// </summary>
        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern IntPtr SetWindowsHookEx(
            int idHook,
            HookProc lpfn,
            int hMod,
            int dwThreadId
            );

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern int CallNextHookEx(
            IntPtr hhk,
            int nCode,
            IntPtr wParam,
            IntPtr lParam
            );

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern bool UnhookWindowsHookEx(
            IntPtr hhk
            );

        internal delegate int HookProc(
            int nCode,
            IntPtr wParam,
            IntPtr lParam
            );
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto)]
        internal static extern int GetCurrentThreadId();

        // API definitions
        [DllImport("User32.DLL")]
        internal static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("User32.DLL")]
        internal static extern int GetCursorPos(
            ref POINT lpPoint
            );
        [DllImport("User32.DLL")]
        internal static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// System.Drawing.Point holds two ints in X, Y order, so it marshals like the native POINT.
        /// </summary>
        [DllImport("User32.DLL")]
        internal static extern IntPtr RealChildWindowFromPoint(IntPtr hwndParent, Point pt);
        [DllImport("User32.DLL")]
        internal static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
        [DllImport("User32.DLL")]
        internal static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
        [DllImport("User32.DLL")]
        internal static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("User32.DLL")]
        internal static extern int MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);
        [DllImport("User32.DLL")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("User32.DLL")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The low word comes from a and the high word from b; the ushort cast keeps a negative a
        /// from sign-extending into the high word. Example: a=10, b=20 gives 0x0014000A; a=-1, b=0
        /// gives 0x0000FFFF.
        /// </summary>
        internal static int MakeLong(short a, short b) {
            return (int)(((ushort)a) | ((uint)b << 16));
        }
    }
}
