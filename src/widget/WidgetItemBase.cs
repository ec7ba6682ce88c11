/*
 * Models one designer-side item that wraps a WinForms control on a design form, drawn and
 * hit-tested on an OverlayWindow in design-form coordinates. All geometry starts from
 * getClientRect, which maps the control's Bounds from its parent into design-form space; drag
 * math, handle drawing and hit testing build on it, and setClientRect maps back through
 * DesignFormToParent. The font, color, text and client-rect setters first check the overlay's
 * Locked flag, then either record a CommandModify through onPropertyChanged when isAddToUndo is on
 * or change the control in place. Creation, copy, tab-index and text changes are reported through
 * the overlay's events proxy, and the overlay's controls map links each control back to its item.
 */
using Kingdee.BOS.FormDesigner.Command;
using Kingdee.BOS.Resource;
using Kingdee.BOS.WinForm.Ctrl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget
{
	public abstract class WidgetItemBase
	{
		/// <summary>
		/// Pairs a design-form rectangle with the parent control it belongs to; setClientRect
		/// passes old and new ones as the values of a ClientRect change, and setProperty reads back
		/// only the rectangle.
		/// </summary>
		public class ItemPosition
		{
			private Rectangle rect;

			private Control parent;

			public ItemPosition(Rectangle rect, Control parent)
			{
				this.rect = rect;
				this.parent = parent;
			}

			public Rectangle getRect()
			{
				return this.rect;
			}

			public void setRect(Rectangle rect)
			{
				this.rect = rect;
			}

			public Control getParent()
			{
				return this.parent;
			}

			public void setParent(Control parent)
			{
				this.parent = parent;
			}
		}

		/// <summary>
		/// Size in pixels of a selection handle square; the resize math also uses it as the minimum
		/// width and height.
		/// </summary>
		public const int SelectFocusWidth = 5;

		/// <summary>
		/// Shared across all items: each constructor takes its current value as uniqueID and then
		/// increments it, so IDs follow creation order starting at 0.
		/// </summary>
		private static int currentObjectID;

		/// <summary>
		/// Owning overlay; methods reach the selection, undo list, controls map, in-place editor
		/// and events proxy through it.
		/// </summary>
		protected OverlayWindow overWnd;

		protected bool supportSmartTag;

		/// <summary>
		/// Per-item lock; isLocked ORs it with the overlay-wide Locked flag, while the setters
		/// check only the overlay flag.
		/// </summary>
		protected bool locked = false;

		private int uniqueID;

		/// <summary>
		/// The wrapped control; subclasses such as WidgetItem assign it, and the item's geometry,
		/// text, tab index and hash code all come from it.
		/// </summary>
		protected Control control;

		protected string typeName;

		/// <summary>
		/// Read by WidgetItem.drawHandles; nothing in this class sets it, so it stays false unless
		/// a subclass assigns it.
		/// </summary>
		protected bool autoHeight;

		/// <summary>
		/// Smart tag support starts on and the per-item lock off; the type name stays empty until a
		/// subclass sets its localized one.
		/// </summary>
		public WidgetItemBase(OverlayWindow wnd)
		{
			this.overWnd = wnd;
			this.supportSmartTag = true;
			this.locked = false;
			this.uniqueID = WidgetItemBase.currentObjectID++;
			this.typeName = "";
		}

		/// <summary>
		/// Hashes by the wrapped control, so two items over the same control hash alike; Equals is
		/// not overridden, so equality stays by reference.
		/// </summary>
		public override int GetHashCode()
		{
			return this.control.GetHashCode();
		}

		/// <summary>
		/// Null means the item is no container; handleCreateOnItem then declines the drop and
		/// getCreateParent returns null.
		/// </summary>
		public virtual Control getContainerControl()
		{
			return null;
		}

		public virtual string getTypeName()
		{
			return this.typeName;
		}

		public virtual Control getCreateParent()
		{
			return this.getContainerControl();
		}

		public virtual bool isSelected()
		{
			return this.overWnd.getSelection().isItemSelected(this);
		}

		/// <summary>
		/// Turns a drop onto this item into a prepare-add event: the rectangle goes from
		/// design-form to container coordinates, and for a TableLayoutPanel the target cell is
		/// looked up from its location. Returns false, firing nothing, when there is no container.
		/// </summary>
		public virtual bool handleCreateOnItem(object data, int createType, Rectangle rect)
		{
			bool result = false;
			Control containerControl = this.getContainerControl();
			if (containerControl != null)
			{
				rect = this.overWnd.DesignFormToParent(containerControl, rect);
				object pos = null;
				if (containerControl is TableLayoutPanel)
				{
					pos = this.overWnd.GetTableLaoutCellPosition((TableLayoutPanel)containerControl, rect.Location);
				}
				this.overWnd.getEventsProxy().FirePrepareAddControl(data, rect, createType, containerControl, pos);
				result = true;
			}
			return result;
		}

		public virtual int getTabIndex()
		{
			return this.control.TabIndex;
		}

		/// <summary>
		/// The change event, carrying old and new index, fires only when the value actually
		/// differs.
		/// </summary>
		public virtual void setTabIndex(int value)
		{
			int tabIndex = this.getTabIndex();
			if (this.getTabIndex() != value)
			{
				this.control.TabIndex = value;
				this.overWnd.getEventsProxy().FireControlTabIndexChanged(this.control, tabIndex, value);
			}
		}

		/// <summary>
		/// Builds a dotted path of tab indexes from the outermost parent below the design form down
		/// to this control, e.g. "2.0.3". The control is always added first, so tabIndexes[0]
		/// exists.
		/// </summary>
		public virtual string getTabPath()
		{
			List<int> tabIndexes = new List<int>();
			for (Control control = this.control; control != this.overWnd.getDesignForm() && control != null; control = control.Parent)
			{
				tabIndexes.Add(control.TabIndex);
			}
			StringBuilder stringBuilder = new StringBuilder();
			// Walking the list backwards puts the outermost index first; stopping before index 0
			// lets the control's own index close the path without a trailing dot, e.g. [3, 0, 2]
			// gives "2.0.3".
			for (int i = tabIndexes.Count - 1; i > 0; i--)
			{
				stringBuilder.Append(tabIndexes[i]);
				stringBuilder.Append('.');
			}
			stringBuilder.Append(tabIndexes[0]);
			return stringBuilder.ToString();
		}

		public virtual List<Control> getChildrenControls()
		{
			return new List<Control>();
		}

		/// <summary>
		/// Scans siblings with a lower child index, nearest first, and returns the first one that
		/// has an item; null when the control is first or no earlier sibling is registered. The
		/// control must have a Parent.
		/// </summary>
		public virtual WidgetItemBase getPrevItem()
		{
			WidgetItemBase widgetItemBase = null;
			for (int i = this.control.Parent.Controls.GetChildIndex(this.control); i > 0; i--)
			{
				widgetItemBase = this.overWnd.getItemFromControl(this.control.Parent.Controls[i - 1]);
				if (widgetItemBase != null)
				{
					break;
				}
			}
			return widgetItemBase;
		}

		/// <summary>
		/// Children are unregistered first so none of them keeps entries in the overlay after their
		/// container is unmapped and detached.
		/// </summary>
		public virtual void removeControl(Control parent)
		{
			this.removeChildren();
			this.overWnd.getControlsMap().Remove(this.control);
			parent.Controls.Remove(this.control);
		}

		/// <summary>
		/// Reparents the control to parent, where para carries the layout position such as a table
		/// cell, keeping its current Bounds; then registers it in the controls map and repaints.
		/// </summary>
		public virtual void addControl(Control parent, object para)
		{
			this.overWnd.setComponentParent(this.control, parent, para, this.control.Bounds);
			this.overWnd.getControlsMap().Add(this.control, this);
			this.invalidate();
		}

		/// <summary>
		/// Each child is removed through its own command so undo can put it back in the same table
		/// cell. With undo off, the children stay in the control and only their widgets leave the
		/// overlay; addItem gives them new ones when the control comes back.
		/// </summary>
		protected virtual void removeChildren()
		{
			foreach (Control current in this.getChildrenControls())
			{
				WidgetItemBase itemFromControl = this.overWnd.getItemFromControl(current);
				// Controls without an item are skipped on both paths.
				if (itemFromControl != null && this.overWnd.isAddToUndo())
				{
					object pos = null;
					// The cell is captured before the command runs, since removal detaches the
					// control from the table.
					if (current.Parent is TableLayoutPanel)
					{
						pos = ((TableLayoutPanel)current.Parent).GetCellPosition(current);
					}
					CommandRemove commandRemove = new CommandRemove(this.overWnd, itemFromControl, current.Parent, pos);
					commandRemove.execute();
					// A canceled removal is not pushed onto the undo list.
					if (!commandRemove.isCanceled())
					{
						this.overWnd.getCommandList().addCommand(commandRemove);
					}
				}
				else if (itemFromControl != null)
				{
					// Recursing first also takes grandchildren's items off the overlay; then this
					// child leaves the selection, item container, controls map and container list.
					itemFromControl.removeChildren();
					this.overWnd.getSelection().unSelectItem(itemFromControl);
					this.overWnd.getItemContainer().Remove(itemFromControl);
					this.overWnd.getControlsMap().Remove(current);
					this.overWnd.getContainers().Remove(current);
				}
			}
		}

		/// <summary>
		/// Walks up Parent links, stopping at the design form, and returns the nearest ancestor
		/// with a registered item; null for controls placed directly on the form.
		/// </summary>
		public virtual WidgetItemBase getParent()
		{
			WidgetItemBase widgetItemBase = null;
			for (Control control = this.control.Parent; control != this.overWnd.getDesignForm() && control != null; control = control.Parent)
			{
				widgetItemBase = this.overWnd.getItemFromControl(control);
				if (widgetItemBase != null)
				{
					break;
				}
			}
			return widgetItemBase;
		}

		public virtual bool mouseDown(MouseEventArgs e)
		{
			return false;
		}

		/// <summary>
		/// Opens the overlay's in-place editor over the item to edit its text; nothing happens when
		/// the overlay is locked or getText returns null.
		/// </summary>
		public virtual void mouseDoubleClick(MouseEventArgs e)
		{
			if (!this.overWnd.Locked && this.getText() != null)
			{
				Rectangle rectangle = this.getClientRect();
				// Shifts the rectangle down by the overlay's own top offset before sizing the
				// editor.
				rectangle.Y += this.overWnd.Bounds.Y;
				// Narrow items still get an editor at least 50 pixels wide.
				if (rectangle.Width < 50)
				{
					rectangle.Width = 50;
				}
				this.overWnd.getInplaceEdit().Bounds = rectangle;
				// Plain controls, whose getText is a string, get a LocaleValue built from their
				// Text.
				this.overWnd.getInplaceEdit().EditValue = this.getText() as LocaleValue ?? new LocaleValue(this.control.Text);
				this.overWnd.getInplaceEdit().Visible = true;
				this.overWnd.getInplaceEdit().BringToFront();
				this.overWnd.getInplaceEdit().Focus();
				this.overWnd.EditItem = this.control;
			}
		}

		/// <summary>
		/// Corners map to diagonal resize cursors and sides to horizontal or vertical ones; the
		/// smart tag gets a hand, the body a move cursor, anything else the default.
		/// </summary>
		public virtual Cursor getCursor(HitResult hr)
		{
			switch (hr)
			{
			case HitResult.TopLeftHandle_Value:
			case HitResult.BottomRightHandle_Value:
				return Cursors.SizeNWSE;
			case HitResult.TopHandle_Value:
			case HitResult.BottomHandle_Value:
				return Cursors.SizeNS;
			case HitResult.TopRightHandle_Value:
			case HitResult.BottomLeftHandle_Value:
				return Cursors.SizeNESW;
			case HitResult.RightHandle_Value:
			case HitResult.LeftHandle_Value:
				return Cursors.SizeWE;
			case HitResult.SmartTag_Value:
				return Cursors.Hand;
			case HitResult.InDragMoveHandle_Value:
				return Cursors.SizeAll;
			}
			return Cursors.Default;
		}

		public virtual void onPropertyChanged(PropertyType pt, object oldValue, object newValue)
		{
			// The command runs at once and is then added to the undo list; callers such as the
			// setters skip unchanged values before getting here.
			CommandModify commandModify = new CommandModify(this.overWnd, this);
			commandModify.setValue(pt, oldValue, newValue);
			commandModify.execute();
			this.overWnd.getCommandList().addCommand(commandModify);
		}

		/// <summary>
		/// Repaints the item's area on the overlay: 1 pixel of margin for the frame when
		/// unselected, 8 for the handles when selected, stretched a little further when the overlay
		/// is locked.
		/// </summary>
		public virtual void invalidate()
		{
			Rectangle rectangle = this.getClientRect();
			if (!this.overWnd.getSelection().isItemSelected(this))
			{
				rectangle.Inflate(1, 1);
			}
			else
			{
				rectangle.Inflate(8, 8);
				if (this.overWnd.Locked)
				{
					rectangle.X -= 2;
					rectangle.Height += 2;
				}
			}
			// For a nested control the parent's whole client area, mapped through screen
			// coordinates into overlay coordinates, is added so the parent redraws too.
			if (this.control.Parent != null && this.control.Parent != this.overWnd.getDesignForm())
			{
				Rectangle bounds = this.control.Parent.RectangleToScreen(this.control.Parent.ClientRectangle);
				bounds = this.overWnd.RectangleToClient(bounds);
				rectangle = Rectangle.Union(bounds, rectangle);
			}
			this.overWnd.Invalidate(rectangle);
		}

		public virtual Control getControl()
		{
			return this.control;
		}

		/// <summary>
		/// Draws reversible feedback in screen coordinates, so drawing it again with the same
		/// arguments erases it. Side handles also get a guide line through the moving edge,
		/// reaching 100 pixels past the item and clamped to the overlay by CalPoint.
		/// </summary>
		public virtual void drawDragHandleRect(HitResult hr, Point offset)
		{
			Rectangle rectangle = this.getDragHandleRect(hr, offset);
			rectangle = this.overWnd.RectangleToScreen(rectangle);
			ControlPaint.DrawReversibleFrame(rectangle, Color.Gray, FrameStyle.Dashed);
			if (hr == HitResult.RightHandle_Value)
			{
				// The right edge's guide is lengthened only when GetXAlginY returns non-zero for
				// that x; otherwise it spans just the item's height.
				if (this.overWnd.GetXAlginY(rectangle.X + rectangle.Width - 1) != 0)
				{
					ControlPaint.DrawReversibleLine(this.CalPoint(new Point(rectangle.X + rectangle.Width - 1, rectangle.Y - 100)), this.CalPoint(new Point(rectangle.X + rectangle.Width - 1, rectangle.Y + rectangle.Height + 100)), Color.Gray);
				}
				else
				{
					ControlPaint.DrawReversibleLine(this.CalPoint(new Point(rectangle.X + rectangle.Width - 1, rectangle.Y)), this.CalPoint(new Point(rectangle.X + rectangle.Width - 1, rectangle.Y + rectangle.Height)), Color.Gray);
				}
			}
			if (hr == HitResult.LeftHandle_Value)
			{
				ControlPaint.DrawReversibleLine(this.CalPoint(new Point(rectangle.X, rectangle.Y - 100)), this.CalPoint(new Point(rectangle.X, rectangle.Y + rectangle.Height + 100)), Color.Gray);
			}
			if (hr == HitResult.TopHandle_Value)
			{
				ControlPaint.DrawReversibleLine(this.CalPoint(new Point(rectangle.X - 100, rectangle.Y)), this.CalPoint(new Point(rectangle.X + rectangle.Width + 100, rectangle.Y)), Color.Gray);
			}
			if (hr == HitResult.BottomHandle_Value)
			{
				ControlPaint.DrawReversibleLine(this.CalPoint(new Point(rectangle.X - 100, rectangle.Y + rectangle.Height - 1)), this.CalPoint(new Point(rectangle.X + rectangle.Width + 100, rectangle.Y + rectangle.Height - 1)), Color.Gray);
			}
		}

		/// <summary>
		/// Clamps a screen point into the overlay's screen rectangle, e.g. with the overlay
		/// spanning x 100 to 500, a point at x 40 becomes 100.
		/// </summary>
		protected Point CalPoint(Point pt)
		{
			Rectangle rectangle = this.overWnd.Parent.RectangleToScreen(this.overWnd.Bounds);
			if (pt.X < rectangle.X)
			{
				pt.X = rectangle.X;
			}
			if (pt.X > rectangle.X + rectangle.Width)
			{
				pt.X = rectangle.X + rectangle.Width;
			}
			if (pt.Y < rectangle.Y)
			{
				pt.Y = rectangle.Y;
			}
			if (pt.Y > rectangle.Y + rectangle.Height)
			{
				pt.Y = rectangle.Y + rectangle.Height;
			}
			return pt;
		}

		/// <summary>
		/// Returns the rectangle the item would have after dragging handle hr by offset. Edges are
		/// clamped so width and height never drop below SelectFocusWidth; e.g. left 100, right 120
		/// and an X offset of +30 on the left handle gives left 115.
		/// </summary>
		public virtual Rectangle getDragHandleRect(HitResult hr, Point offset)
		{
			Rectangle result = default(Rectangle);
			Rectangle rectangle = this.getClientRect();
			// A body drag moves the rectangle without resizing it.
			if (hr == HitResult.InDragMoveHandle_Value)
			{
				result = rectangle;
				result.Offset(offset);
				return result;
			}
			int left = rectangle.Left;
			int top = rectangle.Top;
			int right = rectangle.Right;
			int bottom = rectangle.Bottom;
			switch (hr)
			{
			// Left and top edges may come no closer than SelectFocusWidth to the opposite edge;
			// right and bottom edges stay at least SelectFocusWidth past it.
			case HitResult.TopLeftHandle_Value:
				left = Math.Min(left + offset.X, right - SelectFocusWidth);
				top = Math.Min(top + offset.Y, bottom - SelectFocusWidth);
				break;
			case HitResult.TopHandle_Value:
				top = Math.Min(top + offset.Y, bottom - SelectFocusWidth);
				break;
			case HitResult.TopRightHandle_Value:
				right = Math.Max(left + SelectFocusWidth, right + offset.X);
				top = Math.Min(top + offset.Y, bottom - SelectFocusWidth);
				break;
			case HitResult.RightHandle_Value:
				right = Math.Max(left + SelectFocusWidth, right + offset.X);
				break;
			case HitResult.BottomRightHandle_Value:
				right = Math.Max(left + SelectFocusWidth, right + offset.X);
				bottom = Math.Max(top + SelectFocusWidth, bottom + offset.Y);
				break;
			case HitResult.BottomHandle_Value:
				bottom = Math.Max(top + SelectFocusWidth, bottom + offset.Y);
				break;
			case HitResult.BottomLeftHandle_Value:
				left = Math.Min(left + offset.X, right - SelectFocusWidth);
				bottom = Math.Max(top + SelectFocusWidth, bottom + offset.Y);
				break;
			case HitResult.LeftHandle_Value:
				left = Math.Min(left + offset.X, right - SelectFocusWidth);
				break;
			}
			result.X = left;
			result.Y = top;
			result.Width = right - left;
			result.Height = bottom - top;
			return result;
		}

		/// <summary>
		/// Commits a drag with the same rectangle the feedback showed; setClientRect then handles
		/// lock, undo and reparenting.
		/// </summary>
		public virtual void endDrag(HitResult hr, Point offset)
		{
			Rectangle rectangle = this.getDragHandleRect(hr, offset);
			this.setClientRect(rectangle);
		}

		/// <summary>
		/// Copy-drag: finds the container under the dropped rectangle's top-left, converts the
		/// rectangle into that container's coordinates and returns whatever control the
		/// prepare-copy handler creates.
		/// </summary>
		public virtual Control endDragCopy(HitResult hr, Point offset)
		{
			Rectangle rectangle = this.getDragHandleRect(hr, offset);
			Control containerFromPoint = this.overWnd.getContainerFromPoint(this.control, rectangle.Location);
			rectangle = this.overWnd.DesignFormToParent(containerFromPoint, rectangle);
			return this.overWnd.getEventsProxy().FirePrepareCopyControl(rectangle, this.control, containerFromPoint, null);
		}

		/// <summary>
		/// Pastes into tagetOverWnd just below the source, 5 pixels right and 5 below its bottom
		/// edge, e.g. a rect at (10, 20) with height 30 lands at (15, 55); model is handed on to
		/// the copy handler.
		/// </summary>
		public virtual Control Copy(OverlayWindow tagetOverWnd, object model)
		{
			Rectangle rectangle = this.getClientRect();
			rectangle.X += 5;
			rectangle.Y += rectangle.Height + 5;
			Control containerFromPoint = tagetOverWnd.getContainerFromPoint(this.control, rectangle.Location);
			rectangle = tagetOverWnd.DesignFormToParent(containerFromPoint, rectangle);
			return tagetOverWnd.getEventsProxy().FirePrepareCopyControl(rectangle, this.control, containerFromPoint, model);
		}

		/// <summary>
		/// Handle colours are swapped between the primary selected item and the others, so the
		/// primary one stands out in a multi-selection.
		/// </summary>
		public virtual void drawSelect(Graphics gis)
		{
			this.drawSelectFrame(gis);
			Color penColor = (this == this.overWnd.getSelection().getPrimaryItem()) ? Color.White : Color.Black;
			Color brushColor = (this == this.overWnd.getSelection().getPrimaryItem()) ? Color.Black : Color.White;
			this.drawHandles(gis, penColor, brushColor);
		}

		/// <summary>
		/// Subclasses return false to drop resize handles; hitTest then reports only body moves and
		/// drawHandles draws the small marker instead.
		/// </summary>
		public virtual bool hasDragHandle()
		{
			return true;
		}

		/// <summary>
		/// Returns None when the control is detached, its parent isn't visible, or the point lies
		/// outside the parent item's rectangle, so hidden or clipped parts of nested items can't be
		/// hit.
		/// </summary>
		public virtual HitResult hitTest(Point pt)
		{
			if (this.control.Parent == null || !this.overWnd.isItemParentVisible(this.control.Parent))
			{
				return HitResult.None_Value;
			}
			WidgetItemBase itemFromControl = this.overWnd.getItemFromControl(this.control.Parent);
			if (itemFromControl != null)
			{
				Rectangle clientRect = itemFromControl.getClientRect();
				if (!clientRect.Contains(pt))
				{
					return HitResult.None_Value;
				}
			}
			// Unselected items show no handles, so only their body counts.
			if (!this.overWnd.getSelection().isItemSelected(this))
			{
				if (this.getClientRect().Contains(pt))
				{
					return HitResult.InDragMoveHandle_Value;
				}
			}
			else
			{
				Rectangle clientRect = this.getClientRect();
				Rectangle rectangle = clientRect;
				// Handles sit outside the bounds, so the test area is the rectangle grown by 6 on
				// each side.
				rectangle.Inflate(6, 6);
				if (!rectangle.Contains(pt))
				{
					return HitResult.None_Value;
				}
				// One square is moved clockwise from top-left through each handle position and the
				// first hit wins; the body is tested only after all handles miss.
				Rectangle r = new Rectangle(clientRect.X - SelectFocusWidth, clientRect.Y - SelectFocusWidth, SelectFocusWidth, SelectFocusWidth);
				if (this.hasDragHandle())
				{
					if (r.Contains(pt))
					{
						return HitResult.TopLeftHandle_Value;
					}
					r.X = clientRect.X + clientRect.Width / 2 - 2;
					if (r.Contains(pt))
					{
						return HitResult.TopHandle_Value;
					}
					r.X = clientRect.X + clientRect.Width + 1;
					if (r.Contains(pt))
					{
						return HitResult.TopRightHandle_Value;
					}
					r.Y = clientRect.Y + clientRect.Height / 2 - 2;
					if (r.Contains(pt))
					{
						return HitResult.RightHandle_Value;
					}
					r.Y = clientRect.Y + clientRect.Height + 1;
					if (r.Contains(pt))
					{
						return HitResult.BottomRightHandle_Value;
					}
					r.X = clientRect.X + clientRect.Width / 2 - 2;
					if (r.Contains(pt))
					{
						return HitResult.BottomHandle_Value;
					}
					r.X = clientRect.X - SelectFocusWidth;
					if (r.Contains(pt))
					{
						return HitResult.BottomLeftHandle_Value;
					}
					r.Y = clientRect.Y + clientRect.Height / 2 - 2;
					if (r.Contains(pt))
					{
						return HitResult.LeftHandle_Value;
					}
				}
				if (clientRect.Contains(pt))
				{
					return HitResult.InDragMoveHandle_Value;
				}
			}
			return HitResult.None_Value;
		}

		public virtual void drawSelectFrame(Graphics g)
		{
			Rectangle clientRect = this.getClientRect();
			// Width and height shrink by 1 because DrawRectangle's outline reaches one pixel
			// beyond width and height.
			Rectangle rect = new Rectangle(clientRect.X, clientRect.Y, clientRect.Width - 1, clientRect.Height - 1);
			g.DrawRectangle(Pens.Gray, rect);
		}

		public virtual void drawHandles(Graphics gis, Color brushColor, Color penColor)
		{
			Rectangle clientRect = this.getClientRect();
			// On a locked overlay or a handle-less item, an arc with a small square under it is
			// drawn above the item's top-left instead of resize handles.
			if (this.overWnd.Locked || !this.hasDragHandle())
			{
				Pen pen = Pens.Black;
				Rectangle rectangle = new Rectangle(clientRect.X + 5, clientRect.Y - 7 - 1, 5, 5);
				gis.DrawArc(pen, rectangle, 180f, 360f);
				// The square moves 3 pixels down to sit beneath the arc.
				rectangle.Y += 3;
				this.drawHandle(gis, brushColor, Color.Black, rectangle);
			}
			else
			{
				// Otherwise handles go clockwise from top-left, each SelectFocusWidth square and
				// placed just outside the bounds, with middle ones centred at Width / 2 - 2 or
				// Height / 2 - 2.
				Rectangle handle = new Rectangle(clientRect.X - SelectFocusWidth - 1, clientRect.Y - SelectFocusWidth - 1, SelectFocusWidth, SelectFocusWidth);
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.X = clientRect.X + clientRect.Width / 2 - 2;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.X = clientRect.X + clientRect.Width + 1;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.Y = clientRect.Y + clientRect.Height / 2 - 2;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.Y = clientRect.Y + clientRect.Height + 1;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.X = clientRect.X + clientRect.Width / 2 - 2;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.X = clientRect.X - SelectFocusWidth - 1;
				this.drawHandle(gis, brushColor, penColor, handle);
				handle.Y = clientRect.Y + clientRect.Height / 2 - 2;
				this.drawHandle(gis, brushColor, penColor, handle);
			}
		}

		/// <summary>
		/// Brush and pen are created for each handle and disposed right after drawing.
		/// </summary>
		public virtual void drawHandle(Graphics gis, Color brushColor, Color penColor, Rectangle handle)
		{
			SolidBrush brush = new SolidBrush(brushColor);
			Pen pen = new Pen(penColor);
			gis.FillRectangle(brush, handle);
			gis.DrawRectangle(pen, handle);
			brush.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// Applies one PropertyType value to the item; ClientRect values arrive as ItemPosition,
		/// and only their rectangle is used because setClientRect works out the parent again. Other
		/// types are ignored.
		/// </summary>
		public virtual void setProperty(PropertyType pt, object value)
		{
			switch (pt)
			{
			case PropertyType.Font_Value:
				this.setFont((Font)value);
				break;
			case PropertyType.ForeColor_Value:
				this.setForeColor((Color)value);
				break;
			case PropertyType.BackColor_Value:
				this.setBackColor((Color)value);
				break;
			case PropertyType.ClientRect_Value:
				this.setClientRect(((WidgetItemBase.ItemPosition)value).getRect());
				break;
			case PropertyType.Text_Value:
				this.setText(value);
				break;
			}
		}

		public virtual bool isLocked()
		{
			return this.overWnd.Locked || this.locked;
		}

		public virtual void setLocked(bool value)
		{
			this.locked = value;
		}

		/// <summary>
		/// Checks only the control and its direct parent, not ancestors further up.
		/// </summary>
		public virtual bool isVisible()
		{
			return this.control.Visible && (this.control.Parent == null || this.control.Parent.Visible);
		}

		public virtual int getUniqueID()
		{
			return this.uniqueID;
		}

		public virtual bool isSupportSmartTag()
		{
			return this.supportSmartTag;
		}

		/// <summary>
		/// Item rectangle in design-form coordinates, the base for hit testing, drawing, dragging
		/// and invalidation.
		/// </summary>
		public virtual Rectangle getClientRect()
		{
			return this.overWnd.ParentToDesignForm(this.control.Parent, this.control.Bounds);
		}

		public virtual void setClientRect(Rectangle value)
		{
			if (this.overWnd.Locked)
			{
				return;
			}
			Control parent = this.control.Parent;
			// Only a move can change the container: the new parent is the one under the new
			// top-left, while a pure resize keeps the current parent.
			if (this.getClientRect().Location != value.Location)
			{
				parent = this.overWnd.getContainerFromPoint(this.control, value.Location);
			}
			if (this.overWnd.isAddToUndo())
			{
				// With undo on, an unchanged rectangle is dropped; otherwise old and new rectangle
				// with their parents are recorded as one command.
				if (this.getClientRect() == value)
				{
					return;
				}
				this.onPropertyChanged(PropertyType.ClientRect_Value, new WidgetItemBase.ItemPosition(this.getClientRect(), this.control.Parent), new WidgetItemBase.ItemPosition(value, parent));
			}
			else if (this.canMove(value, this.control, parent))
			{
				// Direct path: the rectangle goes into the target parent's coordinates, and the
				// old Bounds are kept to pass to setComponentParent.
				value = this.overWnd.DesignFormToParent(parent, value);
				Rectangle rect = this.control.Bounds;
				this.control.Location = value.Location;
				this.control.Size = value.Size;
				object pos = null;
				// For a table, the target cell comes from the new location.
				if (parent is TableLayoutPanel)
				{
					pos = this.overWnd.GetTableLaoutCellPosition((TableLayoutPanel)parent, value.Location);
				}
				// For a flow panel, the control under the drop point gives the insertion index,
				// and the row is every child whose top lies within that control's vertical span.
				if (parent is FlowLayoutPanel)
				{
					Control childAtPoint = parent.GetChildAtPoint(value.Location);
					List<Control> rowControls = new List<Control>();
					if (childAtPoint != null)
					{
						for (int i = 0; i < parent.Controls.Count; i++)
						{
							Point location = parent.Controls[i].Location;
							if (location.Y >= childAtPoint.Location.Y && location.Y <= childAtPoint.Location.Y + childAtPoint.Height)
							{
								rowControls.Add(parent.Controls[i]);
							}
						}
						pos = parent.Controls.GetChildIndex(childAtPoint, false);
					}
					// With a per-row cap, a full row makes the control as wide as the one under
					// it; otherwise the row and the new control share the panel width less 20,
					// e.g. width 620 with 2 in the row gives each (620 - 20) / 3 = 200.
					if (((KDFlowLayoutPanel)parent).MaxCountPerRow > 0 && rowControls.Count > 0)
					{
						if (rowControls.Count == ((KDFlowLayoutPanel)parent).MaxCountPerRow)
						{
							this.control.Width = childAtPoint.Width;
						}
						else
						{
							for (int j = 0; j < rowControls.Count; j++)
							{
								rowControls[j].Width = (parent.Width - 20) / (rowControls.Count + 1);
							}
							this.control.Width = rowControls[0].Width;
						}
					}
				}
				this.overWnd.setComponentParent(this.control, parent, pos, rect);
			}
		}

		/// <summary>
		/// A fill-docked control may not change parent; otherwise the CanParent handlers decide
		/// through args.Allow.
		/// </summary>
		private bool canMove(Rectangle rc, Control comp, Control parent)
		{
			if (comp.Dock == DockStyle.Fill && comp.Parent != parent)
			{
				return false;
			}
			CanParentArgs canParentArgs = new CanParentArgs(parent, comp);
			this.overWnd.getEventsProxy().FireCanParent(canParentArgs);
			return canParentArgs.Allow;
		}

		public virtual Font getFont()
		{
			return this.control.Font;
		}

		public virtual void setFont(Font value)
		{
			// Fonts are compared with Equals, so an equal Font instance is a no-op; the item
			// repaints on both the undo and the direct path.
			if (this.control.Font.Equals(value) || this.overWnd.Locked)
			{
				return;
			}
			if (this.overWnd.isAddToUndo())
			{
				this.onPropertyChanged(PropertyType.Font_Value, this.control.Font, value);
			}
			else
			{
				this.control.Font = value;
			}
			this.invalidate();
		}

		public virtual Color getBackColor()
		{
			return this.control.BackColor;
		}

		public virtual void setBackColor(Color value)
		{
			// Same pattern as setFont: skip when unchanged or locked, record or apply, then
			// repaint.
			if (this.control.BackColor == value || this.overWnd.Locked)
			{
				return;
			}
			if (this.overWnd.isAddToUndo())
			{
				this.onPropertyChanged(PropertyType.BackColor_Value, this.control.BackColor, value);
			}
			else
			{
				this.control.BackColor = value;
			}
			this.invalidate();
		}

		public virtual Color getForeColor()
		{
			return this.control.ForeColor;
		}

		public virtual void setForeColor(Color value)
		{
			if (this.control.ForeColor == value || this.overWnd.Locked)
			{
				return;
			}
			if (this.overWnd.isAddToUndo())
			{
				this.onPropertyChanged(PropertyType.ForeColor_Value, this.control.ForeColor, value);
			}
			else
			{
				this.control.ForeColor = value;
			}
			this.invalidate();
		}

		public virtual object getText()
		{
			// KD controls report a LocaleValue through LocalText and others a plain string, so
			// callers take the result as object.
			if (this.control is IKDControl)
			{
				return ((IKDControl)this.control).LocalText;
			}
			return this.control.Text;
		}

		public virtual void setText(object value)
		{
			// Compared with the control's Text through ToString, so a value whose string already
			// matches is ignored.
			if (this.overWnd.Locked || this.control.Text == value.ToString())
			{
				return;
			}
			// With undo on, the old value from getText is recorded; otherwise an IKDControl takes
			// the value as a LocaleValue through LocalText.
			if (this.overWnd.isAddToUndo())
			{
				this.onPropertyChanged(PropertyType.Text_Value, this.getText(), value);
			}
			else if (this.control is IKDControl)
			{
				((IKDControl)this.control).LocalText = (LocaleValue)value;
			}
			// The text-changed event fires and the item repaints on both paths.
			this.overWnd.getEventsProxy().FireControlTextChanged(this.control);
			this.invalidate();
		}

		/// <summary>
		/// The binding description comes from the events proxy's handler for this control.
		/// </summary>
		public virtual string getBindDataInfo()
		{
			return this.overWnd.getEventsProxy().FireGetControlBindinfo(this.control);
		}

		/// <summary>
		/// Draws nothing by default; subclasses can override to paint extra content.
		/// </summary>
		public virtual void draw(Graphics g)
		{
		}
	}
}
