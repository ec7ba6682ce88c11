using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner.Tests
{
    /// <summary>
    /// A shown form with a design panel, the way a host lays one out, and the overlay's own mouse
    /// and key handlers for gestures.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly Form Form = new Form { Size = new Size(700, 500) };
        public readonly Panel Panel = new Panel { Bounds = new Rectangle(0, 0, 600, 400) };
        public Designer Designer;

        public Host(params Control[] controls)
        {
            Form.Controls.Add(Panel);
            Panel.Controls.AddRange(controls);
            Form.Show();
        }

        /// <summary>Makes a designer as a host does without AbstractFormDesigner.</summary>
        public Designer Attach()
        {
            Designer = new Designer(Panel, null);
            Designer.syncByControls();
            Designer.setSize(Panel.ClientSize);
            return Designer;
        }

        /// <summary>Makes the designer through a host's AbstractFormDesigner subclass.</summary>
        public TestDesigner AttachHost()
        {
            TestDesigner host = new TestDesigner(Panel);
            Designer = host.Designer;
            Designer.setSize(Panel.ClientSize);
            return host;
        }

        public OverlayWindow Overlay
        {
            get { return Designer.overWnd; }
        }

        public WidgetItemBase Item(Control control)
        {
            return Overlay.getItemFromControl(control);
        }

        /// <summary>Adds the controls to the selection in turn; the first becomes the primary one.</summary>
        public void Select(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                Designer.getSelection().selectItem(Item(control));
            }
        }

        public void Call(string handler, EventArgs e)
        {
            Call(Overlay, handler, e);
        }

        /// <summary>Calls a control's protected event handler, such as OnMouseDown.</summary>
        public static void Call(Control control, string handler, EventArgs e)
        {
            for (Type type = control.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { e.GetType() }, null);
                if (method != null)
                {
                    method.Invoke(control, new object[] { e });
                    return;
                }
            }
            throw new MissingMethodException(handler);
        }

        public void Down(int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Call("OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>Press at (x,y), move past the dead zone to (x+dx,y+dy) and release there.</summary>
        public void Drag(int x, int y, int dx, int dy)
        {
            Down(x, y);
            Call("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            Call("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x + dx, y + dy, 0));
            Call("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x + dx, y + dy, 0));
        }

        public void Click(int x, int y)
        {
            Down(x, y);
            Call("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public void Key(Keys key)
        {
            Call("OnKeyDown", new KeyEventArgs(key));
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
