/*
 * Draws and drives the small square tag placed just above the right end of the single selected
 * widget, together with its popup panel. SelectionManage binds the tag to a widget through
 * setBindObject, and getBounds, Draw and click all need a bound widget. Clicking the collapsed tag
 * asks the host, through FireSmartTagClicked, for a control and caption and shows them in a
 * frmSmartTag beside the tag. Clicking again, or the popup losing activation, hides it. State
 * changes invalidate the bound widget so the tag is redrawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
    public class SmartTag
    {
        /// <summary>
        /// Side length of the square tag in pixels. getBounds also uses twice this value as the
        /// inset from the widget's right edge.
        /// </summary>
        private const int SmartTagWidth = 8;
        private bool _expand;
        private OverlayWindow _overWnd;
        private WidgetItemBase _bindObject;
        private frmSmartTag _smartForm;


        public SmartTag(OverlayWindow overWnd)
        {
            _expand = false;
            _overWnd = overWnd;
            _smartForm = new frmSmartTag();
            _smartForm.Deactivate += new EventHandler(SmartForm_Deactivate);
        }

        /// <summary>
        /// When the popup loses activation, for example because the user clicks elsewhere, it is
        /// hidden and the tag is collapsed.
        /// </summary>
        void SmartForm_Deactivate(object sender, EventArgs e)
        {
            setExpand(false);
            if (_bindObject != null)
            {
                _bindObject.invalidate();
            }
        }

        public OverlayWindow getOverWnd()
        {
            return _overWnd;
        }

        public void setOverWnd(OverlayWindow overWnd)
        {
            _overWnd = overWnd;
        }

        public WidgetItemBase getBindObject()
        {
            return _bindObject;
        }

        /// <summary>
        /// Both the old and the new widget are invalidated, so the tag disappears from one and
        /// appears on the other. Passing the already bound widget does nothing.
        /// </summary>
        public void setBindObject(WidgetItemBase value)
        {
            if (_bindObject == value)
            {
                return;
            }
            if (_bindObject != null)
            {
                _bindObject.invalidate();
            }            
            _bindObject = value;
            if (_bindObject != null)
            {
                _bindObject.invalidate();
            }
        }

        public bool isExpand()
        {
            return _expand;
        }

        public void setExpand(bool expand)
        {
            _expand = expand;
            if (!_expand)
            {
                _smartForm.Hide();
            }
        }

        /// <summary>
        /// Requires a bound widget. Example: client rect (100, 50, 80, 20) gives left 100 + 80 - 16
        /// = 164 and top 50 - 7 = 43, so the tag is an 8x8 square there.
        /// </summary>
        public Rectangle getBounds()
        {
            int top = _bindObject.getClientRect().Y - 5 - 2;
            int left = _bindObject.getClientRect().X + _bindObject.getClientRect().Width - SmartTagWidth * 2;
            return new Rectangle(left, top, SmartTagWidth, SmartTagWidth);
        }

        public void Draw(Graphics gis,bool active)
        {
            Rectangle tagRect = getBounds();
            Brush brush = active ? Brushes.Orange : Brushes.White;
            Pen pen = Pens.Black;
            gis.FillRectangle(brush, tagRect);
            gis.DrawRectangle(pen, tagRect);
            // A collapsed tag shows a chevron pointing right, and an expanded tag shows one
            // pointing left.
            if (!_expand)
            {
                gis.DrawLine(pen, tagRect.X + 3, tagRect.Y + 1, tagRect.X + 6, tagRect.Y + 4);
                gis.DrawLine(pen, tagRect.X + 3, tagRect.Y + 7, tagRect.X + 6, tagRect.Y + 4);
            }
            else
            {
                gis.DrawLine(pen, tagRect.X + 5, tagRect.Y + 1, tagRect.X + 2, tagRect.Y + 4);
                gis.DrawLine(pen, tagRect.X + 5, tagRect.Y + 7, tagRect.X + 2, tagRect.Y + 4);
            }

           
        }

        public void click()
        {

            if (!_expand)
            {
                if (_smartForm == null)
                {
                    _smartForm = new frmSmartTag();
                    _smartForm.Deactivate += new EventHandler(SmartForm_Deactivate);
                }
                Rectangle tagRect = getBounds();
                // The host supplies the popup content. A null UserControl means no popup is shown.
                SmartTagClickArg arg = _overWnd.getEventsProxy().FireSmartTagClicked(_bindObject.getControl(), tagRect.Location); 
                Control userCtrl =  arg.UserControl;
                if (userCtrl != null)
                {
                    // The popup opens one pixel right of the tag, converted to screen coordinates.
                    // It is sized to the control plus the caption strip, with the control placed
                    // just below the strip.
                    Point formLocation = new Point(tagRect.Right + 1,tagRect.Top);
                    _smartForm.Controls.Clear();
                    _smartForm.Title = arg.SmartFormCaption;
                    formLocation = _overWnd.PointToScreen(formLocation);
                    Rectangle showRct = new Rectangle(formLocation, new Size(userCtrl.Width, userCtrl.Height + _smartForm.TitleHeight));
                    
                    userCtrl.Location = new Point(0, _smartForm.TitleHeight);
                    Win32Api.MoveWindow(_smartForm.Handle, showRct.X, showRct.Y, showRct.Width, showRct.Height, 1);
                    _smartForm.Controls.Add(userCtrl);
                    _smartForm.Show();
                }
               
                
            }
            else
            {
                _smartForm.Hide();
            }
            // The flag toggles whether or not a popup was shown, and the bound widget is
            // invalidated so the tag is drawn in its new state.
            _expand = !_expand;
            _bindObject.invalidate();
        }
    }

    /// <summary>
    /// The smart tag's popup: a borderless tool window that draws its Title in a caption strip of
    /// TitleHeight above the handler's control.
    /// </summary>
    public class frmSmartTag : Form
    {
        public frmSmartTag()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80; //WS_EX_TOOLWINDOW
                return cp;
            }
        }

        public string Title
        {
            get { return Text; }
            set
            {
                Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Example: a font height of 13 gives a caption strip 17 pixels high.
        /// </summary>
        public int TitleHeight
        {
            get { return Font.Height + 4; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, Width, TitleHeight);
            TextRenderer.DrawText(e.Graphics, Title, Font, new Point(2, 2), SystemColors.ActiveCaptionText);
        }
    }
}
