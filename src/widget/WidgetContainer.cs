/*
 * Design-time wrappers for container controls on the overlay window. WidgetContainerBase adds a
 * drag-move handle drawn above the selection, sizing cursors for grid lines, recursive copying of
 * named children, and registration in the window's container list on add and remove. Selection
 * drawing and hit testing both use getDragMoveRect and HasDragMode, so the handle that is painted
 * is the one that gets hit. Copy and endDragCopy let the base copy the container first, then walk
 * the source children and fire a prepare-copy event for each one into the new container, recursing
 * into nested containers. WidgetContainer makes a KDContainer's ContentPanel act as the container
 * instead of the outer control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.Resource;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget
{

    /// <summary>
    /// Base for widgets whose control holds other design items; subclasses change which inner
    /// control acts as the container by overriding getContainerControl, getChildrenControls and
    /// getContainerClientRect.
    /// </summary>
    public class WidgetContainerBase : WidgetItemBase
    {
        public WidgetContainerBase(OverlayWindow wnd,
                Control com)
            : base(wnd)
        {
            control = com;
        }

        /// <summary>
        /// Always true in this class; being virtual, subclasses can report otherwise.
        /// </summary>
        public virtual bool IsNeedRefresh
        {
            get
            {
                return true;
            }
        }

        public override void draw(System.Drawing.Graphics gis)
        {
            // Paints only while the control is visible, attached to a parent, and accepted by the
            // overlay window's parent-visibility check; an item inside a hidden parent is skipped
            // entirely.
            if (this.control.Visible && this.control.Parent != null
                    && overWnd.isItemParentVisible(this.control.Parent)) {
                base.draw(gis);
                // The return value is not used; overrides such as WidgetContainer's copy the outer
                // control's Name onto the inner panel when called.
                getContainerControl();
            }
        }

        public override void drawDragHandleRect(HitResult hr, Point offset)
        {
            // Dragging a grid line draws no frame; the base frame drawing is skipped for both
            // grid-line hits.
            if (hr == HitResult.GridVLine_Value)
            {
                getContainerControl();
                return;
            }
            if (hr == HitResult.GridHLine_Value)
            {
                getContainerControl();
                return;
            }
            base.drawDragHandleRect(hr, offset);
        }

        public override System.Windows.Forms.Cursor getCursor(HitResult hr)
        {
            switch (hr)
            {
                // Vertical grid lines resize horizontally and horizontal ones vertically; every
                // other hit falls back to the base cursor.
                case HitResult.GridVLine_Value:
                    return Cursors.SizeWE;
                case HitResult.GridHLine_Value:
                    return Cursors.SizeNS;
                default:
                    return base.getCursor(hr);
            }
        }

        public override void drawSelect(System.Drawing.Graphics gis)
        {
            // 先画选择框
            base.drawSelect(gis);

            // 画DragMove按钮，重写HitTest也要修改此处
            if ((!overWnd.Locked) && HasDragMode() && (!overWnd.Locked))
            {
                // 画DragMove按钮
                Point pt = this.getDragMoveRect().Location;
                gis.DrawImage(Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle, pt);
            }
        }

        /// <summary>
        /// Containers placed directly on a DevExpress tab control get no drag-move handle;
        /// WidgetFlowLayoutPanel overrides this to always allow it.
        /// </summary>
        protected virtual bool HasDragMode()
        {
            return !(control.Parent is DevExpress.XtraTab.XtraTabControl);
        }

        public override HitResult hitTest(Point pt)
        {
            // The handle is live only while the item is selected, and it is tested before the
            // base, so a point on it wins over any base result.
            if (this.isSelected() && HasDragMode() )
            {
                Rectangle dragMoveRect = this.getDragMoveRect();
                if (dragMoveRect.Contains(pt))
                {
                    return HitResult.InDragMoveHandle_Value;
                }
            }
            HitResult result = base.hitTest(pt);
            // A plain interior hit from the base becomes InObject, so a move result comes only
            // from the handle checked above; every other base result passes through unchanged.
            if (result == HitResult.InDragMoveHandle_Value)
            {
                getContainerControl();
                if (result == HitResult.None_Value
                        || result == HitResult.InDragMoveHandle_Value)
                {
                    result = HitResult.InObject_Value;
                }
            }
            return result;
        }

        public override Control endDragCopy(HitResult hr, Point offset)
        {
            // The base makes the copy in this same window, then the children are copied into it.
            Control tagetControl = base.endDragCopy(hr, offset);
            copyChild(this, tagetControl, overWnd, null);
            return tagetControl;
        }

        public override Control Copy(OverlayWindow tagetOverWnd, object model)
        {
            // The target may be another overlay window, so children are recreated through
            // tagetOverWnd's event proxy.
            Control tagetControl = base.Copy(tagetOverWnd, model);
            copyChild(this, tagetControl, tagetOverWnd, model);
            return tagetControl;
        }

        /// <summary>
        /// Copies each child of conItem into con. con must be registered in tagetOverWnd as a
        /// WidgetContainerBase item or the cast throws. Each child is created by
        /// FirePrepareCopyControl with the source child's Bounds and the target's container control
        /// as parent. If the source child is itself a container, its own children go into the
        /// control that event returned. Example: a group holding a panel holding a label copies the
        /// panel into the new group, then the label into the new panel.
        /// </summary>
        protected virtual void copyChild(WidgetContainerBase conItem, Control con, OverlayWindow tagetOverWnd, object model)
        {
            foreach (Control childCon in conItem.getChildrenControls())
            {
                WidgetContainerBase tagetConItem = (WidgetContainerBase)tagetOverWnd.getItemFromControl(con);
                Control tagetCon = tagetOverWnd.getEventsProxy().FirePrepareCopyControl(childCon.Bounds,
                        childCon, tagetConItem.getContainerControl(), model);
                // The source child's item is looked up in this widget's own window, not in the
                // target one.
                WidgetItemBase childItem = overWnd.getItemFromControl(childCon);
                if (childItem is WidgetContainerBase)
                {
                    copyChild((WidgetContainerBase)childItem, tagetCon, tagetOverWnd, model);
                }
            }
        }

        /// <summary>
        /// Example: with the client rect at (100, 50) and SelectFocusWidth 5, the handle starts at
        /// (105, 45) and is sized to the DragHandle image, so it sits just right of the left edge
        /// and overlaps the top edge.
        /// </summary>
        private Rectangle getDragMoveRect()
        {
            Point pos = this.getClientRect().Location;
            pos.X += WidgetForm.SelectFocusWidth;
            pos.Y -= WidgetForm.SelectFocusWidth;
            int widdh = Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle.Width;
            int height = Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle.Height;
            return new Rectangle(pos.X, pos.Y, widdh, height);
        }

        //Beginning of WidgetContainerBase members

        public override Control getContainerControl()
        {
            // Here the outer control is itself the container; subclasses return an inner panel.
            return control;
        }

        //End of WidgetContainerBase members
        //Beginning of WidgetItemBase members
        public override void addControl(Control parent, object para)
        {
            base.addControl(parent, para);
            // The outer control, not the inner container control, is what goes into and out of the
            // window's container list, so add and remove stay symmetric.
            overWnd.getContainers().Add(control); 
        }

        public override void removeControl(Control parent)
        {
            base.removeControl(parent);
            overWnd.getContainers().Remove(control); 
        }

        /// <summary>
        /// Controls whose Name is null, empty or whitespace are left out, so only named controls
        /// count as children and get copied by copyChild.
        /// </summary>
        public override System.Collections.Generic.List<Control> getChildrenControls()
        {
            System.Collections.Generic.List<Control> children = new System.Collections.Generic.List<Control>();
            foreach (Control containercontrol in getContainerControl().Controls)
            {
                if (!string.IsNullOrWhiteSpace(containercontrol.Name))
                {
                    children.Add(containercontrol);
                }
            }
            return children;
        }
        /// <summary>
        /// Defaults to the item's own client rect; subclasses narrow it to their inner panel.
        /// </summary>
        public virtual System.Drawing.Rectangle getContainerClientRect()
        {
            return base.getClientRect();
        }
        public override void setClientRect(Rectangle value)
        {
            base.setClientRect(value);
            // Every bounds change is followed by doLayout, so subclasses can rearrange their
            // contents after a resize.
            doLayout();
        }

        public virtual void doLayout()
        {
            getContainerControl();
    }

        public override void endDrag(HitResult hr, Point offset)
        {
            // As in draw, this call is made for the override's side effect before the base applies
            // the drag.
            getContainerControl();
            base.endDrag(hr, offset);
        }
    }



    /// <summary>
    /// Container widget for a KDContainer: the ContentPanel holds the children, while the
    /// KDContainer itself is the item that is selected and moved.
    /// </summary>
    public class WidgetContainer : WidgetContainerBase
    {
        public WidgetContainer(OverlayWindow wnd, Control com) : base(wnd,com)
        {
            // The display type name is loaded by key from the resource table of the WinForm
            // subsystem.
            typeName = ResManager.LoadKDString("组", "002430030008284", SubSystemType.WinForm);
        }
        //Beginning of WidgetContainerBase members

        public override Control getContainerControl()
        {
            // The cast needs control to be a KDContainer. On each call the panel is given the
            // outer control's Name, so code working with the inner panel sees the same Name as the
            // item.
            Control con = ((KDContainer)control).ContentPanel;
            con.Name = control.Name;
            return con;
        }

        //End of WidgetContainerBase members
        //Beginning of WidgetItemBase members
        public override System.Collections.Generic.List<Control> getChildrenControls()
        {
            // Unlike the base, this lists every control in the ContentPanel, named or not.
            System.Collections.Generic.List<Control> children = new System.Collections.Generic.List<Control>();
            foreach (Control containercontrol in ((KDContainer)control).ContentPanel.Controls)
            {
                children.Add(containercontrol);
            }
            return children;
        }

        public override System.Drawing.Rectangle getContainerClientRect()
        {
            Control con = ((KDContainer)control).ContentPanel;
            Rectangle rect = con.Bounds;
            // The panel's Bounds are in its parent's coordinates. Y is shifted by the overlay
            // window's Y before ParentToDesignForm maps the rect from that parent into design-form
            // coordinates. Example: panel Y 40 with the window at Y 25 gives Y 15 before the
            // mapping.
            rect.Y = rect.Y - overWnd.Bounds.Y;
            return overWnd.ParentToDesignForm(con.Parent, rect);
        }

        public override void doLayout()
        {
            base.doLayout();
        }

    }
}
