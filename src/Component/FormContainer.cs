using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.FormDesigner;

namespace Kingdee.BOS.FormDesigner.Component
{
    /// <summary>
    /// Form shown on the design surface. Hit-test messages only reach the base form when the point
    /// lies right of and below its client origin, otherwise the message is swallowed.
    /// </summary>
    public class FormContainer : XtraForm
    {
        private const int WM_NCHITTEST = 0x84;
        private const int WM_KEYDOWN = 0x100;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    // The low word of LParam is X and the high word is Y in screen coordinates, so
                    // the point is converted to client space first and compared there.
                    Point pt = this.PointToClient(new Point((int)m.LParam));
                    Rectangle rect = this.ClientRectangle;
                    if (pt.X > rect.Left && pt.Y > rect.Top)
                    {
                        base.WndProc(ref m);
                    }
                    // Returning without calling base leaves the hit-test result unset for points
                    // outside the tested area.
                    return;
                case WM_KEYDOWN:
                    base.WndProc(ref m);
                    return;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
