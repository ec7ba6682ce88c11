/*
 * Tracks which designer widgets are selected on an overlay window and applies keyboard, drag,
 * clipboard and delete operations to them. The selection is a SortedArray ordered by
 * UniqueIDCompare, with one primary item and a smart tag that is bound only while exactly one
 * widget is selected. Mutators set selectionChanged instead of firing at once, so a caller can
 * make several changes and then call endSelect to raise a single SelectionChanged. Operations that
 * move, copy or delete first reduce the selection through getOperatorObject and group their work
 * between PrepareMultiCommand and EndMultiCommand on the overlay's command list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Kingdee.BOS.FormDesigner.widget;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.compare;
using Kingdee.BOS.FormDesigner.Command;
using System.Collections;

namespace Kingdee.BOS.FormDesigner
{
   public class SelectionManage
    {
       /// <summary>
       /// Direction codes used only by move. Left and right share one branch there, and up and down
       /// share the other.
       /// </summary>
       private const int MoveDirection_Left = 0;
       private const int MoveDirection_Up = 1;
       private const int MoveDirection_Right = 2;
       private const int MoveDirection_Down = 3;

       /// <summary>
       /// Kept sorted by UniqueIDCompare with duplicates rejected, so isItemSelected is a binary
       /// search.
       /// </summary>
       private SortedArray<WidgetItemBase> selectList;
       private WidgetItemBase primaryItem;
       private OverlayWindow overWnd;
       /// <summary>
       /// Set by selectItem, unSelectItem and clear, and consumed by endSelect, which is where
       /// SelectionChanged is raised.
       /// </summary>
       private bool selectionChanged;
       /// <summary>
       /// Static, so one copied or cut batch is shared by every SelectionManage instance. Paste
       /// uses it only when the system clipboard also holds the designer's format.
       /// </summary>
       static ClipboardData _clipboardData;

       public SelectionManage(OverlayWindow overWnd)
       {
           this.selectionChanged = false;
           this.selectList = new SortedArray<WidgetItemBase>();
           this.overWnd = overWnd;
           this.selectList.Comparer = new UniqueIDCompare();
       }

       public bool isLocked()
       {
           return overWnd.Locked;
       }

       public void setLocked(bool value)
       {
           overWnd.Locked = value;
       }

       public OverlayWindow getOverWnd()
       {
           return overWnd;
       }

       public void setOverWnd(OverlayWindow overWnd)
       {
           this.overWnd = overWnd;
       }

       /// <summary>
       /// Call after a batch of select, unselect or clear calls. At most one SelectionChanged fires
       /// per batch, however many changes were made.
       /// </summary>
       public void endSelect()
       {
           if (selectionChanged)
           {
               overWnd.getDesigner().getEventsProxy().FireSelectionChanged();
           }
           selectionChanged = false;
       }

       public WidgetItemBase getPrimaryItem()
       {
           return primaryItem;
       }

       public Control getPrimaryControl()
       {
           if (primaryItem == null)
           {
               return null;
           }
           return primaryItem.getControl();
       }

       public int getCount()
       {
           return selectList.Count;
       }

       public SortedArray<WidgetItemBase> getSelectList()
       {
           return selectList;
       }

       public List<Control> getSelectedControls()
       {
           List<Control> controls = new List<Control>(selectList.Count);
           foreach (WidgetItemBase item in selectList)
           {
               controls.Add(item.getControl());
           }
           return controls;
       }

       public bool isItemSelected(WidgetItemBase item)
       {
           return selectList.Find(item) >= 0;
       }

       public void unSelectItem(WidgetItemBase item)
       {
           if (!isItemSelected(item))
           {
               return;
           }
           item.invalidate();
           selectList.Remove(item);
           if (primaryItem == item)
           {
               if (selectList.Count == 0)
               {
                   primaryItem = null;
               }
               else
               {
                   // The new primary is the last item in UniqueIDCompare order, not the most
                   // recently selected one. It is invalidated so it is redrawn.
                   primaryItem = selectList[selectList.Count - 1];
                   primaryItem.invalidate();
               }
           }
           // The smart tag follows the selection: it is bound to the sole item when exactly one is
           // selected and unbound otherwise.
           overWnd.getSmartTag().setBindObject(selectList.Count == 1 ? selectList[0] : null);
           selectionChanged = true;
       }

       /// <summary>
       /// Three cases apply. An unselected item is added and becomes primary only if there is no
       /// primary yet. An already selected, non-primary item is promoted to primary, and the old
       /// primary is invalidated. Re-selecting the current primary changes nothing and leaves
       /// selectionChanged as it was.
       /// </summary>
       public void selectItem(WidgetItemBase item)
       {
           bool findedFlg = true;
           if (isItemSelected(item))
           {
               findedFlg = (primaryItem != item);
               if (findedFlg)
               {
                   primaryItem.invalidate();
                   primaryItem = item;
               }
           }
           else
           {
               if (primaryItem == null)
               {
                   primaryItem = item;
               }
           }
           // Add returns false for an item already present, so re-selecting an item does not
           // create a duplicate entry.
           selectList.Add(item);
           item.invalidate();
           overWnd.getSmartTag().setBindObject(selectList.Count == 1 ? selectList[0] : null);
           if (findedFlg)
           {
               selectionChanged = true;
           }
       }

       public void clear()
       {
           // Returning on an empty selection keeps selectionChanged from being flagged when
           // nothing was selected.
           if (selectList.Count == 0)
           {
               return;
           }
           foreach (WidgetItemBase item in selectList)
           {
               item.invalidate();
           }
           selectList.Clear();
           primaryItem = null;
           overWnd.getSmartTag().setBindObject(null);
           selectionChanged = true;
       }

       public void Draw(Graphics gis)
       {
           foreach (WidgetItemBase item in selectList)
           {
               if (item.isVisible())
               {
                   item.drawSelect(gis);
               }
           }
       }

       /// <summary>
       /// Adds to the current selection, without clearing it, every visible widget among the
       /// container's direct children whose client-rect centre lies in the rubber-band rectangle.
       /// Example: down (50,60) and up (0,0) give the rectangle (0,0,50,60). A widget at (10,20)
       /// sized 30x40 has centre (25,40) and is selected.
       /// </summary>
       public void selectRange(Point down, Point up, Control container)
       {
           if (container == null)
           {
               return;
           }
           Rectangle selectRct;
           selectRct = new Rectangle();
           selectRct.X = Math.Min(down.X, up.X);
           selectRct.Y = Math.Min(down.Y, up.Y);
           selectRct.Width = Math.Abs(down.X - up.X);
           selectRct.Height = Math.Abs(down.Y - up.Y);
           Control.ControlCollection ctrls = container.Controls;
           for (int i = 0; i < ctrls.Count; i++)
           {
               WidgetItemBase widget = overWnd.getItemFromControl(ctrls[i]);
               if (widget != null && widget.isVisible())
               {
                   Rectangle widgetRct = widget.getClientRect();
                   // Rectangle.Contains includes the left and top edges but excludes the right and
                   // bottom ones, so a centre exactly on the right or bottom edge is not selected.
                   if (selectRct.Contains(
                       (2*widgetRct.X+widget.getClientRect().Width)/2,
                       (2*widgetRct.Y+widget.getClientRect().Height)/2
                       ))
                   {
                       selectItem(widget);
                   }
               }
           }
       }

       /// <summary>
       /// Each operator widget applies the drag itself, and the whole batch shares one
       /// multi-command. When the overlay is locked, the bracket is still opened and closed, but no
       /// widget is changed.
       /// </summary>
       public void endDrag(HitResult hr, Point offset)
       {
           overWnd.getCommandList().PrepareMultiCommand();
           SortedArray<WidgetItemBase> opList = getOperatorObject();
           foreach (WidgetItemBase item in opList)
           {
               if (!overWnd.Locked)
               {
                   item.endDrag(hr, offset);
               }
           }
           overWnd.getCommandList().EndMultiCommand();
       }

       /// <summary>
       /// Same shape as endDrag, except that each widget performs a copy-drag.
       /// </summary>
       public void endDragCopy(HitResult hr, Point offset)
       {
           overWnd.getCommandList().PrepareMultiCommand();
           SortedArray<WidgetItemBase> opList = getOperatorObject();
           foreach (WidgetItemBase item in opList)
           {
               if (!overWnd.Locked)
               {
                   item.endDragCopy(hr, offset);
               }
           }
           overWnd.getCommandList().EndMultiCommand();
       }

       /// <summary>
       /// Stores the model from FireGetModelInfo and the operator widgets in the static clipboard
       /// data. The system clipboard receives only a marker string under the designer's format,
       /// which Paste checks for.
       /// </summary>
       public void  Copy()
       {
           Object model = overWnd.getEventsProxy().FireGetModelInfo();
           ClipboardData cpData = new ClipboardData();
           cpData.OverWnd = overWnd;
           cpData.Model = model;
           cpData.OperatorObjects=getOperatorObject();
           _clipboardData = cpData;
           Clipboard.SetData("KingdeeBOSFormDesigner", "Copy");
       }

       /// <summary>
       /// Replaces the selection with copies of the stored widgets, made by WidgetItemBase.Copy
       /// against the stored model, and then brings each copy to the top. Nothing is pasted unless
       /// the system clipboard holds the designer's format and stored data with a model exists. The
       /// default cursor is restored on both paths when they return normally.
       /// </summary>
       public  void Paste()
       {
           overWnd.Cursor = Cursors.WaitCursor;
           object obj = Clipboard.GetData("KingdeeBOSFormDesigner");
           if (obj != null && _clipboardData!=null && _clipboardData.Model != null)
           {
               overWnd.getCommandList().PrepareMultiCommand();
               SortedArray<WidgetItemBase> theList = _clipboardData.OperatorObjects;
               // The selection is cleared first so that only the new copies end up selected.
               clear();
               foreach (WidgetItemBase item in theList)
               {
                   // When the overlay is locked, every item is skipped and the selection stays
                   // empty.
                   if (overWnd.Locked)
                   {
                       continue;
                   }
                   Control ctrl=item.Copy(overWnd, _clipboardData.Model);
                   this.selectItem(overWnd.getItemFromControl(ctrl));
               }
               if (overWnd.getSelection().getCount()>0 && !overWnd.Locked)
               {
                   // The bring-to-top commands get their own multi-command nested inside the one
                   // opened for the paste. Each command is recorded before it executes.
                   overWnd.getCommandList().PrepareMultiCommand();
                   foreach (BOS.FormDesigner.widget.WidgetItemBase item in overWnd.getSelection().getSelectList())
                   {
                       CommandBringToTop command=new CommandBringToTop(item,overWnd);
                       overWnd.getCommandList().addCommand(command);
                       command.execute();
                   }
                   overWnd.getCommandList().EndMultiCommand();
               }
               overWnd.getCommandList().EndMultiCommand();
           }
           overWnd.Cursor = Cursors.Default;

       }

       /// <summary>
       /// Records the same model and operator widgets as Copy and marks the clipboard with the Cut
       /// marker. No widget is removed here, and the selection is unchanged.
       /// </summary>
       public void Cut()
       {
           Object model = overWnd.getEventsProxy().FireGetModelInfo();
           ClipboardData cpData = new ClipboardData();
           cpData.Model = model;
           cpData.OperatorObjects = getOperatorObject();
           _clipboardData = cpData;
           Clipboard.SetData("KingdeeBOSFormDesigner", "Cut");
       }

       /// <summary>
       /// Returns the selection minus every widget that has a selected ancestor below the design
       /// form, so only the outermost selected widgets are operated on. Example: if a panel and a
       /// button inside it are both selected, only the panel is returned. The result is ordered by
       /// ControlCompare, not by UniqueIDCompare.
       /// </summary>
       protected SortedArray<WidgetItemBase> getOperatorObject()
       {
           SortedArray<WidgetItemBase> opList = new SortedArray<WidgetItemBase>();
           opList.Comparer = new ControlCompare();
           opList.AddRange(selectList);
           Control parent=null;
           foreach (WidgetItemBase item in selectList)
           {
               parent = item.getControl();
               // Walks up the parent chain until it reaches the design form or a control with no
               // parent. Controls that have no widget are passed over, and the walk continues
               // above them.
               while (parent.Parent != overWnd.getDesignForm() && parent.Parent != null)
               {
                   WidgetItemBase parentItem = overWnd.getItemFromControl(parent.Parent);
                   if (parentItem != null && opList.Contains(parentItem))
                   {
                       // Removing the child, not the ancestor, is what keeps the outermost widget
                       // in the result.
                       opList.Remove(item);
                       break;
                   }
                   else
                   {
                       parent = parent.Parent;
                   }
               }
           }
           return opList;
       }

       /// <summary>
       /// Reuses the drag path as a right-handle drag. For example, changeWidth(5) becomes
       /// endDrag(RightHandle_Value, (5,0)).
       /// </summary>
       public void changeWidth(int offsetSize)
       {
           endDrag(HitResult.RightHandle_Value, new Point(offsetSize, 0));
       }

       /// <summary>
       /// The vertical counterpart: a bottom-handle drag by (0, offsetSize).
       /// </summary>
       public void changeHeight(int offsetSize)
       {
           endDrag(HitResult.BottomHandle_Value, new Point(0,offsetSize));
       }

       /// <summary>
       /// Nudges the operator widgets by the overlay's move step inside one multi-command, then
       /// repaints the overlay. Tab pages are skipped. Example with step 1 and X 10: left gives 10
       /// - 1 = 9, and right gives 10 - (-1) = 11.
       /// </summary>
       private void move(int direction)
       {
           int moveStep = overWnd.getMoveStep();

           SortedArray<WidgetItemBase> opList = getOperatorObject();
           // Returning before PrepareMultiCommand avoids opening an empty command group.
           if (opList.Count == 0)
           {
               return;
           }

           overWnd.getCommandList().PrepareMultiCommand();

           switch (direction)
           {
               case MoveDirection_Left:
               case MoveDirection_Right:
                   bool isLeft = direction == MoveDirection_Left;
                   foreach (WidgetItemBase item in opList)
                   {
                       if (item is WidgetTabPage)
                       {
                           continue;
                       }
                       Rectangle clientRect = item.getClientRect();
                       clientRect.X = clientRect.X-(isLeft ? moveStep : -moveStep);
                       item.setClientRect(clientRect);
                   }
                   break;
               case MoveDirection_Down:
               case MoveDirection_Up:
                   bool isUp = direction == MoveDirection_Up;
                   foreach (WidgetItemBase item in opList)
                   {
                       if (item is WidgetTabPage)
                       {
                           continue;
                       }
                       Rectangle clientRect = item.getClientRect();
                       clientRect.Y = clientRect.Y - (isUp ? moveStep : -moveStep);
                       item.setClientRect(clientRect);
                   }
                   break;
           }

           overWnd.getCommandList().EndMultiCommand();
           overWnd.Invalidate();
       }

       public void  moveLeft()
       {
           move(MoveDirection_Left);
       }

        public void moveUp()
       {
           move(MoveDirection_Up);
       }

        public void moveRight()
       {
           move(MoveDirection_Right);
       }

       public void moveDown()
       {
           move(MoveDirection_Down);
       }

       /// <summary>
       /// Runs the same ancestor walk as getOperatorObject but returns true at the first selected
       /// ancestor it finds. False means every selected widget is outermost, which includes the
       /// empty case.
       /// </summary>
       public bool isFatherAndChildSelected()
       {
           SortedArray<WidgetItemBase> opList = new SortedArray<WidgetItemBase>();
           opList.Comparer = new ControlCompare();
           opList.AddRange(selectList);
           Control parent = null;
           foreach (WidgetItemBase item in selectList)
           {
               parent = item.getControl();
               while (parent.Parent != overWnd.getDesignForm() && parent.Parent != null)
               {
                   WidgetItemBase parentItem = overWnd.getItemFromControl(parent.Parent);
                   if (parentItem != null && opList.Contains(parentItem))
                   {
                       return true;
                   }
                   else
                   {
                       parent = parent.Parent;
                   }
               }
           }
           return false;
       }

       /// <summary>
       /// Removes each operator widget through a CommandRemove inside one multi-command, then calls
       /// endSelect.
       /// </summary>
       public void deleteSelectItems()
       {
           if (this.selectList.Count <= 0)
           {
               return;
           }

           overWnd.getCommandList().PrepareMultiCommand();
           SortedArray<WidgetItemBase> opList = getOperatorObject();
           foreach (WidgetItemBase item in opList)
           {
               // Captures the widget's slot in a layout parent before removal: the cell position
               // for a TableLayoutPanel, the child index for a FlowLayoutPanel, and null for any
               // other parent.
               object index = null;
               if (item.getControl().Parent is TableLayoutPanel)
               {
                   index = ((TableLayoutPanel)item.getControl().Parent).GetCellPosition(item.getControl());
               }
               if (item.getControl().Parent is FlowLayoutPanel)
               {
                   index = ((FlowLayoutPanel)item.getControl().Parent).Controls.GetChildIndex(item.getControl(), false);
               }

               CommandRemove command = new CommandRemove(overWnd, item, item.getControl().Parent, index);
               // The command executes first, and a command that reports itself canceled is not
               // added to the command list.
               command.execute();
               
               if (!command.isCanceled())
               {
                   overWnd.getCommandList().addCommand(command);
               }
           }

           overWnd.getCommandList().EndMultiCommand();
           endSelect();
       }


    }
}
