// Stand-in for the Windows user32 calls the designer makes (GetWindow, SetWindowPos, MoveWindow,
// SendMessage): user32.c, built beside this assembly, hands each call here, and this part does the
// work on the Windows Forms control behind the handle. Index 0 of Parent.Controls is the top.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Stubs.User32
{
    public static class User32Stub
    {
        private const uint GW_HWNDPREV = 3;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;

        /// <summary>GW_HWNDPREV: the sibling just above; none gives IntPtr.Zero.</summary>
        public static IntPtr GetWindow(IntPtr hWnd, uint cmd)
        {
            Control control = Control.FromHandle(hWnd);
            if (cmd != GW_HWNDPREV || control == null || control.Parent == null)
            {
                return IntPtr.Zero;
            }
            int index = control.Parent.Controls.GetChildIndex(control);
            return index > 0 ? control.Parent.Controls[index - 1].Handle : IntPtr.Zero;
        }

        /// <summary>
        /// Puts the control just below insertAfter among their siblings; IntPtr.Zero (HWND_TOP) puts
        /// it on top.
        /// </summary>
        public static int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
        {
            Control control = Control.FromHandle(hWnd);
            Control after = Control.FromHandle(hWndInsertAfter);
            if (control == null)
            {
                return 0;
            }
            if (hWndInsertAfter == IntPtr.Zero && control.Parent != null)
            {
                control.Parent.Controls.SetChildIndex(control, 0);
            }
            else if (after != null && after.Parent == control.Parent && control.Parent != null)
            {
                Control.ControlCollection siblings = control.Parent.Controls;
                int afterIndex = siblings.GetChildIndex(after);
                siblings.SetChildIndex(control, siblings.GetChildIndex(control) < afterIndex ? afterIndex : afterIndex + 1);
            }
            if ((flags & SWP_NOMOVE) == 0)
            {
                control.Location = new Point(x, y);
            }
            if ((flags & SWP_NOSIZE) == 0)
            {
                control.Size = new Size(cx, cy);
            }
            return 1;
        }

        public static int MoveWindow(IntPtr hWnd, int x, int y, int width, int height, int repaint)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return 0;
            }
            control.Bounds = new Rectangle(x, y, width, height);
            return 1;
        }

        /// <summary>Delivers the message to the control's own window procedure.</summary>
        public static int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return 0;
            }
            object[] args = { Message.Create(hWnd, (int)msg, new IntPtr(wParam), new IntPtr(lParam)) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
            return ((Message)args[0]).Result.ToInt32();
        }
    }
}
