using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetTextArea : WidgetItem {
        public WidgetTextArea(OverlayWindow wnd, TextBox com)
            : base(wnd, com) {
        }
        /// <summary>
        /// value must not be null; ToString is called on it.
        /// </summary>
        public override void setText(Object value) {
            base.setText(value);
            TextBox t = (TextBox)control;
            t.Text = value.ToString();
        }
        /// <summary>
        /// Puts the shared in-place editor over the text area, moved back to parent Y (the reverse
        /// of the overlay offset), fills it with the current text, brings it above the overlay and
        /// focuses it; does nothing while locked.
        /// </summary>
        public override void mouseDoubleClick(MouseEventArgs e) {
            if (!overWnd.Locked) {
                Rectangle rct = getClientRect();
                rct.Y = rct.Y + overWnd.Bounds.Y;
                KDMultiLangBox inplaceEdit = overWnd.getInplaceEdit();
                inplaceEdit.Bounds = rct;
                inplaceEdit.Text = control.Text;
                inplaceEdit.Visible = true;
                inplaceEdit.BringToFront();
                inplaceEdit.Focus();
                overWnd.EditItem = control;
            }
        }
    }
}
