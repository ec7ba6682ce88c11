/*
 * Sits between a host and an OverlayWindow laid over the design surface. It forwards adding,
 * removing, selecting, sizing, locking, command registration and control-type mappings to that
 * overlay. The two-argument constructor places the overlay over the panel or topControl, keeps its
 * bounds in step with that control's size changes, and starts in-place editing. Designer also
 * stores a pending creation type, creation data and a lock-event flag for callers to read back.
 * The rest of the file defines the argument classes that carry the details of designer events such
 * as adding, copying, moving and removing controls, and tab-order, label and binding changes.
 */
using System;
using Kingdee.BOS.WinForm.Ctrl;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;
using System.Drawing;
using DevExpress.XtraVerticalGrid;
using Kingdee.BOS.FormDesigner.Command;
using Kingdee.BOS.FormDesigner.Component;

namespace Kingdee.BOS.FormDesigner
{
    public class Designer : IDesigner
    {
        /// <summary>
        /// Created in both constructors; public, so callers can also use it directly.
        /// </summary>
        public OverlayWindow overWnd;
        private DesignerEventsProxy eventsProxy;
        private ToolBarOperation toolbar;
        /// <summary>
        /// Kind of control to create next, an int that callers set and read; this class only stores
        /// it, like createData.
        /// </summary>
        private int createType;
        private Object createData;
        /// <summary>
        /// Stored for callers through isLockEvent and setLockEvent; nothing in this class reads it.
        /// </summary>
        private bool lockEvent;

        public Designer()
        {
            // Here the overlay is not added to any parent, not shown and gets no size tracking, so
            // it has to be placed by the caller.
            overWnd = new OverlayWindow(this);
            eventsProxy = new DesignerEventsProxy(this);
            toolbar = new ToolBarOperation(overWnd);
        }


        public Designer(Control panel, Control topControl)
        {
            // When topControl is given, the overlay covers and follows it; otherwise it follows
            // the panel itself.
            Control scroll = topControl == null ? panel : topControl;
            overWnd = new OverlayWindow(this, scroll);
            eventsProxy = new DesignerEventsProxy(this);
            toolbar = new ToolBarOperation(overWnd);
            // The overlay becomes a child of panel and is brought to the front so it lies above
            // the panel's other children in z-order.
            panel.Controls.Add(overWnd);
            overWnd.BringToFront();
            if (topControl != null)
            {
                // With a top control, the overlay takes that control's Bounds, which are its
                // position in its parent. The panel case uses ClientRectangle, which starts at
                // (0,0), and so suits a child that fills its parent.
                overWnd.Bounds = scroll.Bounds;
                scroll.SizeChanged += new EventHandler(designform_SizeChanged);
            }
            else
            {
                scroll.SizeChanged += new EventHandler(designPanel_SizeChanged);
            }
            // The largest possible TabIndex puts the overlay last in tab order among its siblings.
            overWnd.TabIndex = int.MaxValue;
            overWnd.iniInplaceEdit();
            overWnd.Show();
        }

        void designPanel_SizeChanged(object sender, EventArgs e)
        {
            overWnd.Bounds = ((Control)sender).ClientRectangle;
        }

        void designform_SizeChanged(object sender, EventArgs e)
        {
            overWnd.Bounds = ((Control)sender).Bounds;
        }

        public void setSize(System.Drawing.Size d)
        {
            // Only the overlay's size changes; its location stays as it was.
            this.overWnd.Size = d;
        }

        public void clear()
        {
            this.overWnd.clear();
        }

        public void repaint()
        {
            this.overWnd.Invalidate();
        }

        public void syncByControls()
        {
            this.overWnd.syncItemsWithControls();
        }

        public DesignerEventsProxy getEventsProxy()
        {
            return eventsProxy;
        }

        void addItem(WidgetItemBase item, Control parent)
        {

        }

        public void add(Control comp, Control parent, object para)
        {
            this.overWnd.add(comp, parent, para);
        }

        public void DeleteItem(Control item, Control parent)
        {
            this.overWnd.RemoveControl(item, parent);
        }

        public SelectionManage getSelection()
        {
            return overWnd.getSelection();
        }

        /// <summary>
        /// Returns true only when the control maps to an item that was not already selected, and
        /// that item becomes the sole selection. An unknown control or an already selected item
        /// leaves the selection as it was and returns false.
        /// </summary>
        public bool selectControl(Control c)
        {
            bool ret = false;

            WidgetItemBase item = overWnd.getItemFromControl(c);
            SelectionManage select = overWnd.getSelection();

            if (item != null)
            {
                if (!select.isItemSelected(item))
                {
                    // The selection is cleared first so the item ends up alone, and endSelect is
                    // called only after it has been selected.
                    select.clear();
                    select.selectItem(item);
                    ret = true;
                    select.endSelect();
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取工具栏封装
        /// </summary>
        public ToolBarOperation Toolbar
        {
            get { return toolbar; }
        }

        public bool Locked
        {
            // Lock state lives in the overlay; the property just reads and writes it there.
            get { return overWnd.Locked; }
            set { overWnd.Locked = value; }
        }

        public void registControlType(System.Type control, System.Type widgetItem)
        {
            // The mapping from a control type to the widget item type that represents it is kept
            // by the overlay.
            this.overWnd.registControlType(control, widgetItem);
        }

        public int getCreateType()
        {
            return createType;
        }

        public void setCreateType(int createType)
        {
            this.createType = createType;
        }

        public object getCreateData()
        {
            return createData;
        }

        public void setCreateData(Object createData)
        {
            this.createData = createData;
        }

        public bool isLockEvent()
        {
            return lockEvent;
        }

        public void setLockEvent(bool lockEvent)
        {
            this.lockEvent = lockEvent;
        }

        public void addCommand(ICommand cmd)
        {
            // The command is only appended to the overlay's command list; Designer does not call
            // execute on it.
            this.overWnd.getCommandList().addCommand(cmd);
        }

        /// <summary>
        /// Hide mode, toggled by the host's mnuFmtHide bar item.
        /// </summary>
        public bool IsHideMode { get; set; }

        /// <summary>
        /// Tab-index design mode is held by the overlay and read and written through it.
        /// </summary>
        public bool IsDesignTabIndexMode
        {
            get
            {
                return overWnd.isDesignTabIndex();
            }
            set
            {
                overWnd.setDesignTabIndex(value);
            }
        }
    }

    /// <summary>
    /// Names the table layout panel an event is about; the panel is fixed at construction.
    /// </summary>
    public class TableLayoutPanelChangedArgs : EventArgs
    {
        public TableLayoutPanelChangedArgs(TableLayoutPanel panel)
        {
            TableLayoutPanel = panel;
        }
        public TableLayoutPanel TableLayoutPanel { get; private set; }
    }

    public class SplitPositionChangedArgs : EventArgs
    {
        /// <summary>
        /// Keeps the splitter position from before the change, so a handler can compare it with the
        /// current one or put it back.
        /// </summary>
        public SplitPositionChangedArgs(KDSplitContainer con, int oldPosition)
        {
            KDSplitContainer = con;
            OldPosition = oldPosition;
        }
        public KDSplitContainer KDSplitContainer { get; private set; }
        public int OldPosition { get; private set; }
    }

    /// <summary>
    /// Location is fixed at construction and read through getLocation, while UserControl starts
    /// null and SmartFormCaption starts unset, both settable by handlers.
    /// </summary>
    public class SmartTagClickArg:EventArgs
    {
        private Control userControl;
        private string smartFormCaption;
        private Point location;

        public Point getLocation()
        {
            return location;
        }

        public Control UserControl
        {
            get { return userControl; }
            set { userControl = value; }
        }
        public string SmartFormCaption
        {
            get { return smartFormCaption; }
            set { smartFormCaption = value; }
        }

        public SmartTagClickArg(Point location)
        {
            this.location = location;
            this.UserControl = null;
        }
    }

    /// <summary>
    /// Not an EventArgs; it reports whether undo and redo are currently possible, both fixed at
    /// construction.
    /// </summary>
    public class UndoRedoStateChangedEventArgs
    {
        bool canUndo;
        bool canRedo;
        public UndoRedoStateChangedEventArgs(bool undo, bool redo)
        {
            this.canUndo = undo;
            this.canRedo = redo;
        }

        public bool CanUndo
        {
            get { return canUndo; }
        }
        public bool CanRedo
        {
            get { return canRedo; }
        }
    }

    public class PrepareAddControlEventArgs : EventArgs
    {
        int createType;
        object createData;
        Rectangle bounds;
        Control parent;

        object para;

        public Control Parent
        {
            get { return this.parent; }
        }
        public int CreateType
        {
            get { return this.createType; }
        }
        public object CreateData
        {
            get
            {
                return this.createData;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        public object Para
        {
            get { return this.para; }
        }

        /// <summary>
        /// All values are read-only after construction. The argument order (data, rect, createType,
        /// parent, para) differs from QueryAddedArgs, whose constructor takes bounds before data.
        /// </summary>
        public PrepareAddControlEventArgs(object data, Rectangle rect, int createType, Control parent, object para)
        {
            this.createData = data;
            this.bounds = rect;
            this.createType = createType;
            this.parent = parent;
            this.para = para;
        }
    }

    /// <summary>
    /// Component and Bounds describe the control being copied, while NewComponent starts null and
    /// Model is settable, so a handler can supply the copy and its model.
    /// </summary>
    public class PrepareCopyControlEventArgs : EventArgs
    {
        Rectangle bounds;
        Control comp;
        Control parent;
        Control newComp;

        public Control Parent
        {
            get { return this.parent; }
        }

        public Control Component
        {
            get { return this.comp; }
        }

        public Rectangle Bounds
        {
            get { return this.bounds; }
        }

        public Control NewComponent
        {
            get { return this.newComp; }
            set { this.newComp = value; }
        }

        public object Model { get; set; }

        public PrepareCopyControlEventArgs(Rectangle rect, Control comp, Control parent, object model)
        {
            this.bounds = rect;
            this.comp = comp;
            this.parent = parent;
            this.Model = model;
        }
 
    }

    /// <summary>
    /// Size is settable, so a handler answers the request by overwriting it; a handler that leaves
    /// it alone gets the 100 by 100 default.
    /// </summary>
    public class RequestTypeDefaultSizeEventArgs
    {
        Size size;
        int createType;
        object createData;

        public Size Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public int CreateType
        {
            get { return this.createType; }
        }

        public object CreateData
        {
            get { return this.createData; }
        }

        public RequestTypeDefaultSizeEventArgs(int createType, object data)
        {
            this.createType = createType;
            this.createData = data;
            //default width=100,height=100
            this.size.Width = 100;
            this.size.Height = 100;
        }
    }

    /// <summary>
    /// Grid, creation type and creation data for an item about to be created on a table grid; all
    /// are read-only.
    /// </summary>
    public class PrepareCreateItemOnGridArgs : EventArgs
    {
        KDTable grid;
        int createType;
        object createData;

        public PrepareCreateItemOnGridArgs(KDTable grid, int createType, object createData)
        {
            this.grid = grid;
            this.createType = createType;
            this.createData = createData;
        }

        public KDTable Grid
        {
            get { return this.grid; }
        }

        public int CreateType
        {
            get { return this.createType; }
        }

        public Object CreateData
        {
            get { return this.createData; }
        }
    }

    /// <summary>
    /// Same shape as the table-grid arguments above, but for a property grid.
    /// </summary>
    public class PrepareCreateItemOnPropertyGridArgs : EventArgs
    {
        KDPropertyGridExt grid;
        int createType;
        object createData;

        public PrepareCreateItemOnPropertyGridArgs(KDPropertyGridExt grid, int createType, object createData)
        {
            this.grid = grid;
            this.createType = createType;
            this.createData = createData;
        }

        public KDPropertyGridExt Grid
        {
            get { return this.grid; }
        }

        public int CreateType
        {
            get { return this.createType; }
        }

        public Object CreateData
        {
            get { return this.createData; }
        }
    }

    /// <summary>
    ///选中控件改变位置,
    /// </summary>
    public class ControlPositionChangedArgs : EventArgs
    {
        Control oldParent;
        Rectangle oldPosition;

        public Control OldParent
        {
            get { return this.oldParent; }
        }
        public Rectangle OldPosition
        {
            get { return this.oldPosition; }
        }

        /// <summary>
        /// Records where the control was before the move, its old parent and rectangle, plus a para
        /// value passed through unchanged.
        /// </summary>
        public ControlPositionChangedArgs(Control oldParent, Rectangle oldPosition, object para)
        {
            this.oldParent = oldParent;
            this.oldPosition = oldPosition;
            this.Para = para;
        }
        public Object Para { get; private set; }
    }

    //ITEM标签宽度改变
    public class ItemContainerLabelWidthChangedArgs : EventArgs
    {
        int oldLabelWidth;
        int labelWidth;
        KDItemContainer item;

        public int OldLabelWidth
        {
            get { return this.oldLabelWidth; }
        }

        public int LabelWidth
        {
            get { return this.labelWidth; }
        }

        public KDItemContainer ItemContainer
        {
            get { return this.item; }
        }

        /// <summary>
        /// Both widths are kept, for example 80 old and 120 new, so a handler can apply the change
        /// or revert it.
        /// </summary>
        public ItemContainerLabelWidthChangedArgs(KDItemContainer item, int oldWidth, int width)
        {
            this.item = item;
            this.oldLabelWidth = oldWidth;
            this.labelWidth = width;
        }
    }

    //控件即将被移除清除绑定属性
    public class ControlBeforeRemoveArgs : EventArgs
    {
        Control control;
        bool cancel;

        public Control Control
        {
            get { return this.control; }
        }

        public bool Cancel
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        /// <summary>
        /// Cancel starts false, so removal proceeds unless a handler sets it to true.
        /// </summary>
        public ControlBeforeRemoveArgs(Control control)
        {
            this.control = control;
            this.cancel = false;
        }
    }

    //控件位置顺序值改变
    public class ControlTabIndexChangedArgs : EventArgs
    {
        int oldIndex;
        int newIndex;

        public int OldIndex
        {
            get { return this.oldIndex; }
        }

        public int NewIndex
        {
            get { return this.newIndex; }
        }

        /// <summary>
        /// Carries both tab-order values, for example 3 moved to 5.
        /// </summary>
        public ControlTabIndexChangedArgs(int oldIndex, int newIndex)
        {
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
        }
    }

    //ITEM标签文本改变
    public class ItemContainerTextChangedArgs : EventArgs
    {
        string oldText;
        KDItemContainer item;

        public string OldText
        {
            get { return this.oldText; }
        }

        public KDItemContainer ItemContainer
        {
            get { return this.item; }
        }

        /// <summary>
        /// Only the previous text is stored; the current text has to be read from the container
        /// itself.
        /// </summary>
        public ItemContainerTextChangedArgs(KDItemContainer item, string oldText)
        {
            this.item = item;
            this.oldText = oldText;
        }
    }

    public class GridActiveToDesignArgs : EventArgs
    {
        KDTable grid;
        Control parent;

        public KDTable Grid
        {
            get { return this.grid; }
        }

        public Control GridParent
        {
            get { return this.parent; }
        }

        public GridActiveToDesignArgs(KDTable grid, Control parent)
        {
            this.parent = parent;
            this.grid = grid;
        }
    }

    public class VGridActiveToDesignArgs : EventArgs
    {
        VGridControl grid;
        Control parent;

        public VGridControl VertivalGrid
        {
            get { return this.grid; }
        }

        public Control GridParent
        {
            get { return this.parent; }
        }

        /// <summary>
        /// Vertical-grid counterpart of GridActiveToDesignArgs, carrying the grid and its parent
        /// control.
        /// </summary>
        public VGridActiveToDesignArgs(VGridControl grid, Control parent)
        {
            this.grid = grid;
            this.parent = parent;
        }
    }

    public class CanParentArgs : EventArgs
    {
        public Control Parent { get; private set; }
        public Control Control { get; private set; }
        public bool Allow { get; set; }

        /// <summary>
        /// Allow starts true, so the parent is accepted unless a handler sets it to false.
        /// </summary>
        public CanParentArgs(Control parent, Control control)
        {
            this.Parent = parent;
            this.Control = control;
            this.Allow = true;
        }
    }

    public class QueryAddedArgs : EventArgs
    {
        int createType;
        object createData;
        Rectangle bounds;
        Control parent;

        public int getCreateType()
        {
            return this.createType;
        }

        public object getCreateData()
        {
            return this.createData;
        }

        public Rectangle getBounds()
        {
            return this.bounds;
        }

        public Control getParent()
        {
            return this.parent;
        }

        /// <summary>
        /// The field initializer makes the default true, so adding proceeds unless a handler clears
        /// AllowAdded.
        /// </summary>
        private bool _AllowAdded = true;

        public QueryAddedArgs(Rectangle bounds, object createData, int createType, Control parent)
        {
            this.bounds = bounds;
            this.createData = createData;
            this.createType = createType;
            this.parent = parent;
        }
        public bool AllowAdded
        {
            get { return this._AllowAdded; }
            set { _AllowAdded = value; }
        }
    }

    public class CommandAddArgs : EventArgs
    {
        public object BindData { get; set; }
        Control control;
        public Control Control { get { return this.control; } }

        public CommandAddArgs(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// BindData is optional: the one-argument constructor leaves it null.
        /// </summary>
        public CommandAddArgs(Control control, object bindData)
        {
            this.control = control;
            this.BindData = bindData;
        }
    }

    public class CommandRemoveArgs : EventArgs
    {
        public object BindData { get; set; }
        Control control;
        public Control Control { get { return this.control; } }

        public CommandRemoveArgs(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// As with CommandAddArgs, the one-argument constructor leaves BindData null.
        /// </summary>
        public CommandRemoveArgs(Control control, object bindData)
        {
            this.control = control;
            this.BindData = bindData;
        }
    }

    public class ItemContainerControl2WidthChangedArgs: EventArgs
    {
        KDItemContainer item;
        int oldWidth;

        public KDItemContainer ItemContainer
        {
            get { return this.item; }
        }

        public int OldWidth
        {
            get { return this.oldWidth; }
        }

        /// <summary>
        /// Only the old width is kept; the current width is read from the container.
        /// </summary>
        public ItemContainerControl2WidthChangedArgs(KDItemContainer item, int oldWidth)
        {
            this.item =item;
            this.oldWidth = oldWidth;
        }
    }

    public class ModelInfoArgs : EventArgs
    {
        public object Model { get; set; }
    }

    public class ControlBindInfoArgs : EventArgs
    {
        Control control;
        string bindInfo;

        public string BindInfo
        {
            get { return this.bindInfo; }
            set { this.bindInfo = value;}
        }

        public Control Control
        {
            get { return this.control; }
        }

        /// <summary>
        /// BindInfo starts as an empty string, not null, and a handler may replace it.
        /// </summary>
        public ControlBindInfoArgs(Control control)
        {
            this.control = control;
            this.bindInfo = "";
        }
    }
}
