/*
 * Design-time widget for a label: text changes are written to the label, and a double-click opens
 * the window's shared in-place editor over the label unless the designer is locked.
 */
using System.Windows.Forms;
using Kingdee.BOS;
using System.Drawing;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetLabel : WidgetItem
    {
        public WidgetLabel(OverlayWindow wnd, System.Windows.Forms.Label com)
            : base(wnd, com)
        {
        }

        public override void setText(object value)
        {
            base.setText(value);
            // value must not be null, since ToString is called on it.
            control.Text = value.ToString();
        }

        public override void mouseDoubleClick(MouseEventArgs e)
        {
            // 锁定设计器：不允许双击进入编辑状态
            if (!overWnd.Locked)
            {
                Rectangle rect = getClientRect();
                // The client rect's Y is shifted by the overlay window's Y before it positions the
                // editor.
                rect.Y = rect.Y + overWnd.Bounds.Y;
                Kingdee.BOS.WinForm.Ctrl.KDMultiLangBox edit = overWnd.getInplaceEdit();
                edit.Bounds = rect;
                // The cast needs control to be a KDLabel, although the constructor accepts any
                // Label.
                edit.EditValue = ((KDLabel)control).LocalText;
                edit.Visible = true;
                edit.BringToFront();
                edit.Focus();
                // Records the label as the control that the in-place editor is working on.
                overWnd.EditItem = control;
            }
        }
    }
}
