/*
 * Lets the designer drag the splitter of a KDSplitContainer. hitTest on a selected container finds
 * a 4-pixel band at SplitterPosition, drawDragHandleRect previews the move with a reversible
 * screen line, and endDrag adds the drag offset to the position through setSplitPosition. A
 * vertical band is used when the container is Horizontal and a horizontal band otherwise. Split
 * position changes travel as the LabelWidth property type, both out to the undo path and back in
 * through setProperty.
 */
using System;
using Kingdee.BOS.WinForm.Ctrl;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetSplitContainer : WidgetContainerBase {
        public WidgetSplitContainer(OverlayWindow wnd, KDSplitContainer com)
            : base(wnd, com) {
            control = com;
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("分割线", "002430030008272", Kingdee.BOS.Resource.SubSystemType.FORM);
        }
        #region OverrideMethods
        public override void drawDragHandleRect(HitResult hr, Point offset) {
            // DrawReversibleLine takes screen coordinates and inverts pixels, so drawing the same
            // line a second time erases it.
            if (hr == HitResult.GridVLine_Value) {

                Rectangle rectBound = getClientRect();
                KDSplitContainer c = (KDSplitContainer)control;
                // Example: client X 50, SplitterPosition 120 and drag offset 15 put the line at x
                // 185 before the conversion to screen.
                rectBound.X += (c.SplitterPosition + offset.X);
                rectBound = overWnd.RectangleToScreen(rectBound);
                ControlPaint.DrawReversibleLine(rectBound.Location, new Point(rectBound.X, rectBound.Y + rectBound.Height), Color.Gray);
            } else if (hr == HitResult.GridHLine_Value) {

                Rectangle rectBound = getClientRect();
                KDSplitContainer c = (KDSplitContainer)control;
                rectBound.Y += (c.SplitterPosition + offset.Y);

                rectBound = overWnd.RectangleToScreen(rectBound);
                ControlPaint.DrawReversibleLine(rectBound.Location, new Point(rectBound.X + rectBound.Width, rectBound.Y), Color.Gray);

            } else {
                base.drawDragHandleRect(hr, offset);
            }
        }

        public override void endDrag(HitResult hr, Point offset) {
            if (hr == HitResult.GridVLine_Value) {
                KDSplitContainer c = (KDSplitContainer)control;
                setSplitPosition(c.SplitterPosition + offset.X);
            } else if (hr == HitResult.GridHLine_Value) {
                KDSplitContainer c = (KDSplitContainer)control;
                setSplitPosition(c.SplitterPosition + offset.Y);
            } else {
                base.endDrag(hr, offset);
            }

        }
        /// <summary>
        /// Equal values return at once, so a no-op raises neither an undo entry nor an event.
        /// </summary>
        public void setSplitPosition(int value) {
            KDSplitContainer c = (KDSplitContainer)control;
            if (value == c.SplitterPosition) {
                return;
            }
            // While undo recording is on, the old and new positions go to onPropertyChanged and
            // the splitter is not moved here.
            if (overWnd.isAddToUndo()) {
                onPropertyChanged(PropertyType.LabelWidth_Value, c.SplitterPosition, value);
                return;
            }
            // The old value is captured before assignment so FireSplitPositionChanged receives it.
            int old = c.SplitterPosition;
            c.SplitterPosition = value;
            overWnd.getEventsProxy().FireSplitPositionChanged(c, old);

        }
        public override void setProperty(PropertyType pt, object value) {
            if (pt == PropertyType.LabelWidth_Value) {
                setSplitPosition((int)value);
                return; // handled
            }
            base.setProperty(pt, value);
        }
        public override HitResult hitTest(Point pt) {
            HitResult hr = base.hitTest(pt);
            // Only a selected container looks for its splitter; a miss is reported as InObject.
            if (hr == HitResult.InObject_Value) {
                if (isSelected()) {
                
                    hr = hitTestGridLine(pt);

                    if (hr == HitResult.None_Value || hr == HitResult.InObject_Value) {
                        return HitResult.InObject_Value;
                    }
                }

            }
            return hr;
        }
        #endregion
        HitResult hitTestGridLine(Point pt) {
            KDSplitContainer c = (KDSplitContainer)control;
            
            Rectangle rectBound = getContainerClientRect();

            // When Horizontal, the band is vertical: 4 pixels wide starting at the container's
            // left plus SplitterPosition. Example: container X 10 and position 120 cover x 130 to
            // 133.
            if (c.Horizontal) {
                rectBound.X +=c.SplitterPosition;
                Rectangle rectCandidate = new Rectangle(rectBound.X, rectBound.Y, 4, rectBound.Height);
                if (rectCandidate.Contains(pt)) {
                    return HitResult.GridVLine_Value;
                }
            } else {
                rectBound.Y += c.SplitterPosition;
                Rectangle rect = new Rectangle(rectBound.X, rectBound.Y, rectBound.Width, 4);
                if (rect.Contains(pt)) {
                    return HitResult.GridHLine_Value;
                }
            }

            return HitResult.None_Value;
        }
    }
}
