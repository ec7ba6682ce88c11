/*
 * Lays a transparent control over a design form and drives the form designer through it. Each
 * control on the form gets a widget item: controlMap finds an item from its control, and itemList
 * keeps every item in an order where descendants come before their containers, so forward scans
 * hit the innermost item first. Mouse down calls HitTest, which sets hitResult and, as a side
 * effect, optObject. The first real move picks a MouseState. Later moves redraw reversible drag
 * frames, and mouse up commits the drag through SelectionManage and clears the state. Adding and
 * removing go through undoable commands while addToUndo is set, and painting refreshes registered
 * container controls by hand. iniInplaceEdit must run once the overlay has a Parent, because
 * several handlers read inplaceEdit.Visible.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.FormDesigner.Command;
using Kingdee.BOS.WinForm.Ctrl;
using System.Reflection;
using Kingdee.BOS.FormDesigner.compare;
using System.Linq;


namespace Kingdee.BOS.FormDesigner
{
    /// <summary>
    /// Sits above designForm as a sibling or as the form itself. It owns the selection, smart tag,
    /// command list and tab-order helpers, and each of them is built with a reference back to it.
    /// </summary>
    public class OverlayWindow : Control
    {
        private const long serialVersionUID = 1; //serialVersionUID

        /// <summary>
        /// While true, HitTest ignores the smart tag, hovering shows only the default cursor and
        /// drawDragRect draws nothing, though selection clicks still work.
        /// </summary>
        private bool bLocked;
        /// <summary>
        /// The root form being designed. Parent walks in getTopSelectedParent, isChild,
        /// isItemParentVisible and the coordinate converters stop when they reach it, and it is the
        /// fallback parent for creation and range selection.
        /// </summary>
        private Control designForm;
        private IDesigner designer;
        /// <summary>
        /// When true, add and RemoveControl record a CommandAdd or CommandRemove in the command
        /// list before running it; when false they change the items directly.
        /// </summary>
        private bool addToUndo = true;
        private SmartTag smartTag;

        /// <summary>
        /// Maps a control's exact runtime Type to the widget item Type built for it. Lookup uses
        /// GetType with no base-class search, so a subclass of a mapped control falls back to
        /// WidgetItem unless it is registered itself.
        /// </summary>
        private Hashtable controlTypeMap;

        //Control->WidgetItem
        private Hashtable controlMap;

        //用来保存widget顺序
        private LinkedList<WidgetItemBase> itemList;

        //需要重画的容器
        private List<Control> containers;

        private Point lastPt = Point.Empty;
        /// <summary>
        /// Set on every mouse down and cleared after the first left-button move that gets past the
        /// 4-pixel dead zone; until then OnMouseMove ignores tiny jitters.
        /// </summary>
        private bool mouseDownFirstMove = false;
        /// <summary>
        /// Mouse-down position in overlay client coordinates; every drag offset is measured from
        /// it.
        /// </summary>
        private Point downPoint;
        /// <summary>
        /// Position of the previous handled move, so the frame drawn at the old offset can be drawn
        /// again to erase it before the new one is drawn.
        /// </summary>
        private Point movePoint;

        /// <summary>
        /// While true, pointer-tool handling in the mouse handlers is skipped entirely.
        /// </summary>
        private bool isCreateType;
        /// <summary>
        /// Tab-order mode: mouse down goes to TabIndexManage instead of the selection, moves are
        /// ignored, and drawComponent draws the tab order instead of handles.
        /// </summary>
        private bool designTabIndex;
        /// <summary>
        /// Last hit-test result. Mouse down sets it, hovering updates it, pointerToolFirstMove uses
        /// it to choose the drag kind and drag frames are drawn for it.
        /// </summary>
        private HitResult hitResult;
        private SelectionManage selection;
        /// <summary>
        /// Item under the pointer, written by HitTest as a side effect and reset to null on mouse
        /// up; the mouse handlers read it right after calling HitTest.
        /// </summary>
        public WidgetItemBase optObject;
        /// <summary>
        /// Chosen on the first real move by pointerToolFirstMove and reset to None on mouse up; it
        /// decides how moves and mouse up are handled.
        /// </summary>
        private MouseState mouseState;
        private CommandList commandList;

        /// <summary>
        /// Offset of the frame drawn on the previous move, recomputed from movePoint and downPoint
        /// each time.
        /// </summary>
        private Point oldOffset;
        /// <summary>
        /// Offset from downPoint to the current pointer, handed to the selection when a drag ends.
        /// </summary>
        private Point curOffset;
        private Point curPoint;

        /// <summary>
        /// Rubber-band rectangle in client coordinates. It is drawn with reversible frames, so
        /// drawing the same rectangle twice erases it; Empty means nothing is on screen.
        /// </summary>
        private Rectangle focusRect;

        /// <summary>
        /// Created only by iniInplaceEdit; until then every read of Visible in the mouse and
        /// comeBackControl paths fails on a null field.
        /// </summary>
        private KDMultiLangBox inplaceEdit;
        /// <summary>
        /// The control whose text the in-place editor is editing; ReSetInplaceEditValue writes the
        /// edited text back to it.
        /// </summary>
        private Control editItem;
        private int moveStep = 1;

        private TabIndexManage tabIndex;

        //需要重画的容器
        private SortedArray<Control> refreshList;

        /// <summary>
        /// Set while a control is lifted out of its container by bringControlToTop; the next three
        /// fields hold what comeBackControl needs to put it back.
        /// </summary>
        private bool bControlBringTop;
        private Control bringTopControl;
        private Control controlParent;
        private int oldIndex;

        /// <summary>
        /// Uses the overlay itself as the design form.
        /// </summary>
        public OverlayWindow(IDesigner designer)
        {
            init(designer, this);
        }

        public OverlayWindow(IDesigner designer, Control form)
        {
            init(designer, form);
        }

        /// <summary>
        /// WS_EX_TRANSPARENT makes Windows paint the windows beneath the overlay first, so the form
        /// stays visible and the overlay draws handles over it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= Win32Api.WS_EX_TRANSPARENT;

                return cp;
            }
        }

        #region Init

        /// <summary>
        /// Builds the helper objects, each with this overlay passed in, so they exist before any
        /// input arrives; the control-type map is filled last.
        /// </summary>
        private void init(IDesigner designer, Control form)
        {
            designForm = form;
            this.designer = designer;
            this.bLocked = false;
            isCreateType = false;
            designTabIndex = false;
            mouseDownFirstMove = false;

            this.controlMap = new Hashtable();
            this.itemList = new LinkedList<WidgetItemBase>();
            this.containers = new List<Control>();

            selection = new SelectionManage(this);
            smartTag = new SmartTag(this);
            commandList = new CommandList(this);
            tabIndex = new TabIndexManage(this);

            hitResult = HitResult.None_Value;
            mouseState = MouseState.None;
            editItem = null;

            //* enable drag
            this.DragEnter += new DragEventHandler(OverlayWindow_DragEnter);
            this.DragDrop += new DragEventHandler(OverlayWindow_DragDrop);
            this.AllowDrop = true;
            // Keeps Tab from stopping on the overlay; mouse handlers still call Focus so key
            // events such as Escape reach OnKeyDown.
            TabStop = false; //不获取焦点

            focusRect = Rectangle.Empty;

            refreshList = new SortedArray<Control>();
            refreshList.Comparer = new ControlCompare();
            initControlTypeMap();
        }

        /// <summary>
        /// Reads the editor created by iniInplaceEdit, so it is only valid after that call.
        /// </summary>
        public bool IsInplaceEditVisible
        {
            get { return inplaceEdit.Visible; }
        }

        /// <summary>
        /// Adds the editor to the overlay's Parent rather than to the overlay, so it becomes a
        /// sibling that can show over the form; the overlay must already have a Parent when this is
        /// called.
        /// </summary>
        public void iniInplaceEdit()
        {
            this.inplaceEdit = new KDMultiLangBox();
            inplaceEdit.Visible = false;
            inplaceEdit.KeyDown += new KeyEventHandler(inplaceEdit_KeyDown);
            
            this.Parent.Controls.Add(inplaceEdit);
        }                

        /// <summary>
        /// Return commits the edited text to the item and control before hiding the editor; other
        /// keys go to the editor unchanged.
        /// </summary>
        private void inplaceEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                ReSetInplaceEditValue();
                inplaceEdit.Hide();
            }
        }

        #region Drag Object
        
        /// <summary>
        /// The designer's pending create data takes precedence over the dragged data. e.X and e.Y
        /// are screen coordinates, so the default-sized rectangle is converted to client
        /// coordinates; for example a drag at screen (500,300) over an overlay whose client origin
        /// is at screen (100,100), with a default size of 80x20, gives (400,200,80,20). Only its
        /// location is tested by queryCanAdded.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            object createData = this.getDesigner().getCreateData();
            createData = (createData == null) ? e.Data : createData;

            Size s = this.getEventsProxy().FireRequestTypeDefaultSize(this.getDesigner().getCreateType(), createData);
            Rectangle rect = this.RectangleToClient(new Rectangle(pt, s));
            if (queryCanAdded(rect, createData))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void OverlayWindow_DragEnter(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Clears the selection, builds the same client rectangle as OnDragOver and lets the items
        /// under the drop point, or else the designer, create the object.
        /// </summary>
        private void OverlayWindow_DragDrop(object sender, DragEventArgs e)
        {
            this.Focus();
            selection.clear();
            Point pt = new Point(e.X, e.Y);

            object createData = this.getDesigner().getCreateData();
            createData = (createData == null) ? e.Data : createData;

            Size s = designer.getEventsProxy().FireRequestTypeDefaultSize(designer.getCreateType(), createData);
            Rectangle rect = this.RectangleToClient(new Rectangle(pt, s));
            this.createObjectOnItems(rect, createData);
        }
        #endregion

        public void autoIndex()
        {
            tabIndex.autoIndex(designForm);
        }

        public bool isDesignTabIndex()
        {
            return this.designTabIndex;
        }

        /// <summary>
        /// Invalidates so drawComponent switches between drawing tab order and drawing selection
        /// handles.
        /// </summary>
        public void setDesignTabIndex(bool designTabIndex)
        {
            this.designTabIndex = designTabIndex;
            this.Invalidate();
        }

        /// <summary>
        /// Setting it invalidates, so handles and the smart tag appear or disappear at once.
        /// </summary>
        public bool Locked
        {
            get
            {
                return bLocked;
            }
            set
            {
                this.bLocked = value;
                this.Invalidate();
            }
        }

        #endregion

        #region Public Method

        public DesignerEventsProxy getEventsProxy()
        {
            return designer.getEventsProxy();
        }

        public IDesigner getDesigner()
        {
            return this.designer;
        }

        public SmartTag getSmartTag()
        {
            return smartTag;
        }

        public LinkedList<WidgetItemBase> getItemContainer()
        {
            return itemList;
        }

        /// <summary>
        /// Returns null for a control that has no registered item, since a Hashtable indexer yields
        /// null for a missing key.
        /// </summary>
        public WidgetItemBase getItemFromControl(Control control)
        {
            return (WidgetItemBase)controlMap[control];
        }

        /// <summary>
        /// When createWidgetItem finds no way to build an item, the control is ignored. On the undo
        /// path the command is added to the list before it executes.
        /// </summary>
        public void add(Control comp, Control parent, object para)
        {
            WidgetItemBase item = createWidgetItem(comp);
            if (item != null)
            {
                if (isAddToUndo())
                {
                    CommandAdd cmdAdd = new CommandAdd(this, item, parent, para);
                    this.getCommandList().addCommand(cmdAdd);
                    cmdAdd.execute();
                }
                else
                {
                    addItem(item, parent, para);
                }
            }
        }

        /// <summary>
        /// Rebuilds the item tree from designForm's direct children. Only those are filtered by
        /// Name; their descendants are all added through the recursion in addItemByControl.
        /// </summary>
        public void syncItemsWithControls()
        {
            this.clearControlsMap();
            this.itemList.Clear();
            this.clearRegistedContainers();
            for (int i = 0; i < designForm.Controls.Count; i++)
            {
                //控件字段名为空则不做处理
                if (!string.IsNullOrWhiteSpace(this.designForm.Controls[i].Name))
                {
                    addItemByControl(designForm.Controls[i], null);
                }
            }
        }

        public void clear()
        {
            this.clearControlsMap();
            this.itemList.Clear();
            this.clearRegistedContainers();
        }

        public Hashtable getControlsMap()
        {
            return controlMap;
        }

        #endregion

        #region Private Method

        private void clearControlsMap()
        {
            this.controlMap.Clear();
        }

        private void clearRegistedContainers()
        {
            this.containers.Clear();
        }

        /// <summary>
        /// Several control types share one item type, for example KDDoublePanel and KDTabbedPane
        /// both map to WidgetTabbedPane. Each assignment replaces an earlier value for the same
        /// key.
        /// </summary>
        private void initControlTypeMap()
        {
            if (controlTypeMap == null)
            {
                controlTypeMap = new Hashtable();
            }

            controlTypeMap[typeof(KDPanel)] = typeof(WidgetPanel);
            controlTypeMap[typeof(KDContainer)] = typeof(WidgetContainer);
            controlTypeMap[typeof(KDDoublePanel)] = typeof(WidgetTabbedPane);
            controlTypeMap[typeof(KDTabbedPane)] = typeof(WidgetTabbedPane);
            controlTypeMap[typeof(KDTabPage)] = typeof(WidgetTabPage);
            controlTypeMap[typeof(KDTable)] = typeof(WidgetTable);
            controlTypeMap[typeof(KDPropertyGridExt)] = typeof(WidgetPropertyGrid);
            controlTypeMap[typeof(KDLabel)] = typeof(WidgetLabel);
            controlTypeMap[typeof(KDRect)] = typeof(WidgetRect);
            controlTypeMap[typeof(KDSeparator)] = typeof(WidgetSeparator);
            controlTypeMap[typeof(KDItemContainer)] = typeof(WidgetLabelContainer);
            controlTypeMap[typeof(KDFlowLayoutPanel)] = typeof(WidgetFlowLayoutPanel);
            controlTypeMap[typeof(KDMobileEntry)] = typeof(WidgetFlowLayoutPanel);
            controlTypeMap[typeof(KDTableLayoutPanel)] = typeof(WidgetTableLayoutPanel);
            controlTypeMap[typeof(Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid)] = typeof(WidgetDataGrid);
            controlTypeMap[typeof(KDSplitContainer)] = typeof(WidgetSplitContainer);
            controlTypeMap[typeof(DevExpress.XtraEditors.SplitGroupPanel)] = typeof(WidgetSplitGroupPanel);
            controlTypeMap[typeof(Kingdee.BOS.WinForm.CommonFilter.ConditionPanel)] = typeof(WidgetConditionPanel);
            controlTypeMap[typeof(KDMobileListview)] = typeof(WidgetMobileListview);
            controlTypeMap[typeof(Kingdee.BOS.WinForm.Ctrl.MobileCtrl.KDMobileExpandableListView)] = typeof(WidgetSplitContainer);
        }

        /// <summary>
        /// Adds or overrides a mapping after construction; a later call for the same control type
        /// replaces the earlier item type.
        /// </summary>
        public void registControlType(Type control, Type widgetItem)
        {
            if (controlTypeMap == null)
            {
                controlTypeMap = new Hashtable();
            }
            controlTypeMap[control] = widgetItem;
        }

        /// <summary>
        /// Control types with no entry get a plain WidgetItem.
        /// </summary>
        private Type getItemType(Control c)
        {
            Type controlType = c.GetType();
            Type itemType = null;
            if (controlTypeMap.ContainsKey(controlType))
            {
                itemType = (Type)controlTypeMap[controlType];
            }
            else
            {
                itemType = typeof(WidgetItem);//缺省的按无附加功能的控件处理
            }
            return itemType;
        }

        /// <summary>
        /// Registers the item, then inserts it before its container's node, or at the end for a
        /// top-level control, and recurses into its children. Tracing container P with children A
        /// and B: A goes before P, giving [A,P]; B goes before P, giving [A,B,P]; A's child a1 goes
        /// before A, giving [a1,A,B,P]. So every descendant precedes its ancestors.
        /// </summary>
        private void addItemByControl(Control c, LinkedListNode<WidgetItemBase> parentNode)
        {
            WidgetItemBase item = createWidgetItem(c);
            if (item != null)
            {
                LinkedListNode<WidgetItemBase> node = null;
                registerItem(item);
                if (parentNode == null)
                {
                    node = itemList.AddLast(item);
                }
                else
                {
                    node = itemList.AddBefore(parentNode, item);
                }
                foreach (Control child in item.getChildrenControls())
                {
                    addItemByControl(child, node);
                }

                // Only containers that ask for it are repainted by hand in OnPaintBackground.
                if (item is WidgetContainerBase && ((WidgetContainerBase)item).IsNeedRefresh)
                {
                    containers.Add(c);
                }
            }
        }

        /// <summary>
        /// WidgetItem and WidgetTableExt are built directly. Any other type is built through
        /// reflection from a public constructor found for the runtime types of this overlay and the
        /// control; when none is found the result is null and every caller skips the control.
        /// </summary>
        private WidgetItemBase createWidgetItem(Control c)
        {
            Type type = getItemType(c); //对象跟WidgetItem的对应类型

            WidgetItemBase item = null;

            if (type == typeof(WidgetItem))
            {
                item = new WidgetItem(this, c);
            }
            else if (type == typeof(WidgetTableExt))
            {
                item = new WidgetTableExt(this, (KDTable)c);
            }
            else
            {
                Type[] argType = new Type[]{this.GetType(), c.GetType()};

                ConstructorInfo constructor = type.GetConstructor(argType);

                if (constructor != null)
                {
                    object[] param = new object[] { this, c };

                    item = (WidgetItemBase)constructor.Invoke(param);
                }
            }

            return item;
        }

        /// <summary>
        /// Keyed by the item's own control, which is what getItemFromControl looks up later.
        /// </summary>
        private void registerItem(WidgetItemBase item)
        {
            this.controlMap[item.getControl()] = item;
        }

        /// <summary>
        /// Puts the item at the front, attaches its control to parent with para, adds its children
        /// before it, then lets resetItemLayer move it to its proper place in the list.
        /// </summary>
        public void addItem(WidgetItemBase item, Control parent, Object para)
        {
            LinkedListNode<WidgetItemBase> node = itemList.AddFirst(item);
            item.addControl(parent, para);
            foreach (Control child in item.getChildrenControls())
            {
                addItemByControl(child, node);
            }
            this.resetItemLayer(item);
        }

        /// <summary>
        /// Before removing, records where the control sat in a layout parent: its cell for a
        /// TableLayoutPanel, or its child index for a FlowLayoutPanel. These are the shapes
        /// setComponentParent reads back for those parent types. Unregistered controls are ignored.
        /// </summary>
        public void RemoveControl(Control ctrl, Control parent)
        {
            WidgetItemBase item = getItemFromControl(ctrl);
            if (item != null)
            {
                if (isAddToUndo())
                {
                    object para = null;
                    if (parent is TableLayoutPanel)
                    {
                        para = ((TableLayoutPanel)parent).GetCellPosition(item.getControl());
                    }
                    if (parent is FlowLayoutPanel)
                    {
                        para = ((FlowLayoutPanel)parent).Controls.GetChildIndex(item.getControl(), false);
                    }
                    CommandRemove cmdRemove = new CommandRemove(this, item, parent, para);
                    this.getCommandList().addCommand(cmdRemove);
                    cmdRemove.execute();
                }
                else
                {
                    removeItem(item, parent);
                }
            }
        }

        /// <summary>
        /// Unselects the item first, so the selection never holds an item that is no longer in
        /// itemList.
        /// </summary>
        public void removeItem(WidgetItemBase item, Control parent)
        {
            selection.unSelectItem(item);
            this.itemList.Remove(item);
            item.removeControl(parent);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Keys key = e.KeyCode;
            switch (key)
            {
                // Escape moves the selection up one level, to the parent of the first selected
                // item; for a top-level item the selection is left empty.
                case Keys.Escape:
                    SelectionManage sm = this.getSelection();
                    if (sm != null)
                    {
                        WidgetItemBase wItemBase = sm.getSelectList().FirstOrDefault();
                        if (wItemBase != null)
                        {
                            WidgetItemBase parent = wItemBase.getParent();
                            sm.clear();
                            if (parent != null)
                            {
                                sm.selectItem(parent);
                            }
                            sm.endSelect();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts any lifted control back, then lets the item under the pointer handle the double
        /// click. In tab-order mode the item is skipped, but the designer's double-click event is
        /// still raised.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            this.Focus();
            smartTag.setExpand(false);
            this.comeBackControl();
            if (!designTabIndex)
            {
                HitResult hr = this.HitTest(e.Location);
                if (hr == HitResult.InObject_Value || hr == HitResult.InDragMoveHandle_Value)
                {
                    // HitTest has just set optObject to the item that was hit, so it is not null
                    // here.
                    optObject.mouseDoubleClick(e);
                    if (inplaceEdit.Visible)
                        Cursor = Cursors.Default;
                }
            }
            getSelection().getOverWnd().getDesigner().getEventsProxy().FireMouseDoubleClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Makes OnMouseMove drop exactly one following move event, the one that can follow a
            // click without any real movement.
            isMouseDowning = true;
            base.OnMouseDown(e);
            this.comeBackControl();
            this.Focus();
            mouseDownFirstMove = true;
            if (!designTabIndex)
            {
                downPoint = e.Location;
                movePoint = downPoint;
                if (!isCreateType)
                {
                    this.pointerToolMouseDown(true, e);
                }
            }
            else
            {
                // In tab-order mode the first visible item under the click, which is the innermost
                // one given itemList's order, receives it.
                foreach (WidgetItemBase itemBase in itemList)
                {
                    if (itemBase.isVisible())
                    {
                        if (itemBase.getClientRect().Contains(e.Location))
                        {
                            this.tabIndex.ClickInItem(itemBase);
                            break;
                        }
                    }
                }
            }
            selection.endSelect();
            getEventsProxy().FireMouseDown(e);
        }

        /// <summary>
        /// One-shot flag set by OnMouseDown and cleared by the next OnMouseMove.
        /// </summary>
        private Boolean isMouseDowning;
        /// <summary>
        /// Without a left button this only tracks hovering: cursor shape and smart-tag highlight.
        /// With a left button it drives the drag, once the pointer has left a 4-pixel dead zone
        /// around the down point.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isMouseDowning)
            {
                isMouseDowning = false;
                return;
            }
            base.OnMouseMove(e);
            //不允许编辑状态下进行操作。
            if (designTabIndex || this.inplaceEdit.Visible)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                if (!isCreateType)
                {
                    HitResult ht = this.HitTest(e.Location);
                    WidgetItemBase optItem = this.optObject;
                    // A hit here means HitTest has set optObject to the item that was hit, so
                    // getCursor can be called on it.
                    if ((ht != HitResult.None_Value) && !this.Locked)
                    {
                        this.Cursor = optItem.getCursor(ht);
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }
                    //刷新智能标志
                    if (ht == HitResult.SmartTag_Value || hitResult == HitResult.SmartTag_Value)
                    {
                        if (hitResult != ht)
                        {
                            WidgetItemBase so = this.smartTag.getBindObject();
                            if (so != null)
                            {
                                this.smartTag.getBindObject().invalidate();
                            }
                        }
                    }
                    this.hitResult = ht;
                }
            }
            else
            {
                if (this.mouseDownFirstMove)
                {
                    #region
                    Point a = e.Location;

                    // Dead zone: from a down point of (100,100), a move to (103,98) is ignored,
                    // while (105,100) starts the drag. The check applies only before the first
                    // accepted move.
                    if(Math.Abs(a.X - this.downPoint.X) <= 4)
                    {
                        if(Math.Abs(e.Location.Y - this.downPoint.Y) <= 4)
                            return;
                    }
                #endregion
                }
                if (!isCreateType)
                {
                    if (optObject != null)
                    {
                        // Holding Ctrl shows the copy cursor, because releasing with Ctrl after a
                        // body drag copies rather than moves.
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            Cursor = getDragCopyCursor();
                        }
                        else
                        {
                            this.Cursor = optObject.getCursor(this.hitResult);
                        }
                    }
                    this.pointerToolMouseMove(e.Location);
                }
                // Updated after pointerToolMouseMove, which still needs the previous position to
                // erase the old frame.
                this.movePoint = e.Location;
                this.mouseDownFirstMove = false;
            }
        }

        /// <summary>
        /// Erases any rubber band still on screen, finishes the pointer action, then resets all
        /// per-gesture state. A Ctrl click that is not a move-handle drag is handled here through
        /// pointerToolMouseDown with down false, which toggles the item. That call returned early
        /// on the press.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!designTabIndex)
            {
                if (this.focusRect != Rectangle.Empty)
                {
                    ControlPaint.DrawReversibleFrame(this.RectangleToScreen(focusRect), Color.White, FrameStyle.Dashed);
                }
                if (!isCreateType)
                {
                    if (Control.ModifierKeys == Keys.Control && mouseState != MouseState.DragObject)
                    {
                        this.pointerToolMouseDown(false, e);
                    }
                    else
                    {
                        this.pointerToolMouseUp(e);
                    }
                }
                this.focusRect = Rectangle.Empty;
                this.mouseState = MouseState.None;
                this.hitResult = HitResult.None_Value;
                this.optObject = null;
                this.Invalidate();
            }
            selection.endSelect();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Runs a fresh HitTest. An item hit in its body may take the press itself through
        /// mouseDown, for example a table dragging a cell divider; the hit is then cleared so no
        /// drag starts. With Ctrl held, selection changes wait for mouse up.
        /// </summary>
        private void pointerToolMouseDown(bool down, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            hitResult = this.HitTest(pt);
            if (hitResult == HitResult.InObject_Value)
            {
                if (optObject.getClientRect().Contains(pt) && optObject.mouseDown(e))//修复widgetTable的合并单元格分割线在选择时仍然不能拖动问题
                {
                    hitResult = HitResult.None_Value;
                    return;
                }
            }

           if(Control.ModifierKeys == Keys.Control)
            {
                if(down)
                {
                    return;
                }
            }

            switch (hitResult)
            {
                case HitResult.SmartTag_Value:
                    this.smartTag.click();
                    break;
                case HitResult.None_Value:
                    selection.clear();
                    break;
                case HitResult.InObject_Value:
                case HitResult.InDragMoveHandle_Value:
                    // A plain click keeps an existing multi-selection when it lands on an item
                    // already selected, so the whole group can be dragged; clicking an unselected
                    // item replaces the selection.
                    if (Control.ModifierKeys != Keys.Control)
                    {
                        if (!selection.isItemSelected(optObject))
                        {
                            selection.clear();
                        }
                        selection.selectItem(optObject);
                    }
                    else
                    {
                        if (!selection.isItemSelected(optObject))
                        {
                            selection.selectItem(optObject);
                        }
                        else
                        {
                            selection.unSelectItem(optObject);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Walks up the control parents and returns the first registered ancestor that is selected,
        /// stopping with null at designForm or at a control with no parent.
        /// </summary>
        private WidgetItemBase getTopSelectedParent(Control parent)
        {
            if (parent == designForm || parent == null)
            {
                return null;
            }
            else
            {
                WidgetItemBase item = this.getItemFromControl(parent);
                if (item == null)
                {
                    return getTopSelectedParent(parent.Parent);
                }
                else
                {
                    if (item.isSelected())
                    {
                        return item;
                    }
                    else
                    {
                        return getTopSelectedParent(parent.Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Every handle-like result, including the move handle, but neither the plain body hit nor
        /// the smart tag.
        /// </summary>
        private bool isHandle(HitResult ht)
        {
            if (ht == HitResult.BottomHandle_Value || ht == HitResult.BottomLeftHandle_Value || ht == HitResult.BottomRightHandle_Value || ht == HitResult.Control2Width_Value || ht == HitResult.GridHLine_Value || ht == HitResult.GridVLine_Value || ht == HitResult.InDragMoveHandle_Value || ht == HitResult.LabelWidth_Value || ht == HitResult.LeftHandle_Value || ht == HitResult.RightHandle_Value || ht == HitResult.TopHandle_Value || ht == HitResult.TopLeftHandle_Value || ht == HitResult.TopRightHandle_Value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks in a fixed priority: the smart tag of its bound item, then handles of selected
        /// items, then every item in itemList order, so the innermost item wins. When the hit item
        /// sits inside a selected ancestor whose grid line is under the point, the ancestor wins so
        /// its lines can be dragged. optObject is set to the winning item, or null when nothing is
        /// hit.
        /// </summary>
        private HitResult HitTest(Point pt)
        {
            HitResult hr = HitResult.None_Value;

            if (smartTag.getBindObject() != null && smartTag.getBindObject().isVisible() && !this.Locked)
            {
                Rectangle smartRect = this.smartTag.getBounds();
                if (smartRect.Contains(pt))
                {
                    optObject = smartTag.getBindObject();
                    return HitResult.SmartTag_Value;
                }
            }

            foreach (WidgetItemBase item in getSelection().getSelectList())
            {
                if (item.isVisible())
                {
                    hr = item.hitTest(pt);
                }
                if (isHandle(hr))
                {
                    this.optObject = item;
                    return hr;
                }
            }

            foreach (WidgetItemBase item in itemList)
            {
                if (item.isVisible())
                {
                    hr = item.hitTest(pt);
                    if (hr != 0)
                    {
                        WidgetItemBase parent = getTopSelectedParent(item.getControl().Parent);
                        if (parent != null)
                        {
                            HitResult hr1 = parent.hitTest(pt);
                            if (hr1 == HitResult.GridHLine_Value || hr1 == HitResult.GridVLine_Value)
                            {
                                this.optObject = parent;
                                return hr1;
                            }
                        }
                        this.optObject = item;
                        return hr;
                    }
                }
            }
            this.optObject = null;
            return hr;
        }

        /// <summary>
        /// Range selection picks items inside the container of the item under the down point, or
        /// inside designForm. If that container itself ends up selected together with other items,
        /// it is unselected. A drag erases its last frame and commits only when released inside the
        /// overlay; a Ctrl body drag longer than 5 pixels on either axis copies, so from (50,50) to
        /// (58,52) the offset (8,2) copies.
        /// </summary>
        private void pointerToolMouseUp(MouseEventArgs e)
        {
            Point pt = e.Location;
            switch (mouseState)
            {
                case MouseState.SelectRange:
                    selection.selectRange(this.downPoint, pt, optObject == null ? designForm : optObject.getContainerControl());
                    if (optObject != null && this.selection.isItemSelected(optObject) && this.selection.getCount() > 1)
                    {
                        this.selection.unSelectItem(optObject);
                    }
                    break;
                case MouseState.DragHandle:
                case MouseState.DragObject:
                    oldOffset = new Point(movePoint.X - downPoint.X, movePoint.Y - downPoint.Y);
                    curOffset = new Point(pt.X - downPoint.X, pt.Y - downPoint.Y);
                    this.drawDragRect(this.hitResult, oldOffset);
                    if ((this.ClientRectangle.Contains(pt)))
                    {
                        if (mouseState == MouseState.DragObject && Control.ModifierKeys == Keys.Control && (Math.Abs(curOffset.X) > 5 || Math.Abs(curOffset.Y) > 5))
                        {
                            this.selection.endDragCopy(hitResult, curOffset);
                        }
                        else
                        {
                            this.selection.endDrag(hitResult, curOffset);
                        }                        
                    }
                    this.Cursor = Cursors.Default;
                    break;
                case MouseState.DragWholeItem:
                    // A body drag of a container moves nothing; the frame its first move drew is
                    // drawn once more to erase it.
                    this.drawDragRect(this.hitResult, Point.Empty);
                    break;
            }
        }

        public SelectionManage getSelection()
        {
            return selection;
        }

        public Control getDesignForm()
        {
            return designForm;
        }

        /// <summary>
        /// Created lazily by getDragCopyCursor and reused afterwards.
        /// </summary>
        private Cursor dragCopyCursor;

        /// <summary>
        /// Made once and kept, since it is asked for on every move of a Ctrl drag.
        /// </summary>
        private Cursor getDragCopyCursor()
        {
            return dragCopyCursor ?? (dragCopyCursor = new Cursor(Kingdee.BOS.FormDesigner.Properties.Resources.DragCopy.GetHicon()));
        }

        /// <summary>
        /// The first accepted move passes downPoint to pointerToolFirstMove, so the first frame is
        /// drawn at offset zero. Each later move draws the old frame again to erase it and then
        /// draws the new one. From a down point of (100,100), with the previous move at (110,105)
        /// and the pointer at (120,100), offset (10,5) is erased and (20,0) is drawn.
        /// </summary>
        private void pointerToolMouseMove(Point pt)
        {
            if (this.mouseDownFirstMove)
            {
                pointerToolFirstMove(downPoint);
            }
            switch (this.mouseState)
            {
                case MouseState.DragHandle:
                case MouseState.DragObject:
                    oldOffset = new Point(movePoint.X - downPoint.X, movePoint.Y - downPoint.Y);
                    curOffset = new Point(pt.X - downPoint.X, pt.Y - downPoint.Y);
                    curPoint = Point.Empty;
                    this.drawDragRect(this.hitResult, oldOffset);
                    this.drawDragRect(this.hitResult, curOffset);
                    if (!(ClientRectangle.Contains(pt)))
                    {
                        this.Cursor = Cursors.No;
                    }
                    break;
                case MouseState.SelectRange:
                    curPoint = pt;
                    InvalidateMoveFocusRect(pt);
                    break;
            }
        }

        /// <summary>
        /// Erases the previous rectangle and draws the new one as reversible frames, normalising it
        /// for any drag direction. From (200,150) to a pointer at (120,180) the rectangle is X 120,
        /// Y 150, width 80, height 30.
        /// </summary>
        private void InvalidateMoveFocusRect(Point e)
        {
            Rectangle rect = focusRect;
            focusRect.X = Math.Min(downPoint.X, e.X);
            focusRect.Y = Math.Min(downPoint.Y, e.Y);
            focusRect.Width = Math.Abs(e.X - downPoint.X);
            focusRect.Height = Math.Abs(e.Y - downPoint.Y);
            ControlPaint.DrawReversibleFrame(this.RectangleToScreen(rect), Color.White, FrameStyle.Dashed);
            ControlPaint.DrawReversibleFrame(this.RectangleToScreen(focusRect), Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// Turns the pressed hit into a drag kind: empty space starts a rubber band, the move
        /// handle moves the selection, a body hit on an item becomes DragWholeItem, and any other
        /// handle resizes. A smart-tag hit leaves the state unchanged.
        /// </summary>
        private void pointerToolFirstMove(Point pt)
        {
            downPoint = pt;
            movePoint = downPoint;
            switch (hitResult)
            {
                case HitResult.None_Value:
                    mouseState = MouseState.SelectRange;
                    break;
                case HitResult.InObject_Value:
                case HitResult.InDragMoveHandle_Value:
                    mouseState = hitResult == HitResult.InDragMoveHandle_Value ? MouseState.DragObject : MouseState.DragWholeItem;
                    curOffset = new Point(pt.X - downPoint.X, pt.Y - downPoint.Y);
                    this.drawDragRect(this.hitResult, curOffset);
                    break;
                case HitResult.SmartTag_Value:
                    //no nothing
                    break;
                default:
                    mouseState = MouseState.DragHandle;
                    curOffset = new Point(pt.X - downPoint.X, pt.Y - downPoint.Y);
                    this.drawDragRect(this.hitResult, curOffset);
                    break;
            }
        }

        /// <summary>
        /// Sorts the items with LeftCompare and returns the screen top of the first item whose
        /// screen left or right edge equals x, or 0 when none does; x is in screen coordinates.
        /// </summary>
        internal int GetXAlginY(int x)
        {
            //按相对位置(FormLocation)排序
            SortedArray<WidgetItemBase> items = new SortedArray<WidgetItemBase>(itemList.Count);
            items.AllowMulti = true;
            items.Comparer = new LeftCompare();
            items.AddRange(itemList);

            foreach (WidgetItemBase item in items)
            {
                Rectangle rect = this.RectangleToScreen(item.getClientRect());
                if (rect.X == x || rect.X + rect.Width == x)
                {
                    return rect.Y;
                }
            }

            return 0;
        }

        /// <summary>
        /// Each selected item draws its own frame for the given hit kind and offset; because the
        /// frames are reversible, a second call with the same arguments erases them.
        /// </summary>
        public void drawDragRect(HitResult hr, Point offset)
        {
            if (!this.Locked)
            {
                foreach (WidgetItemBase item in this.selection.getSelectList())
                {
                    item.drawDragHandleRect(hr, offset);
                }
            }
        }

        #region Draw Component
        /// <summary>
        /// Items draw after the selection and smart tag, in itemList order.
        /// </summary>
        protected void draw(Graphics g)
        {
            foreach (WidgetItemBase item in itemList)
            {
                item.draw(g);
            }
        }

        /// <summary>
        /// Returns the container of the first visible container item whose rectangle holds pt,
        /// which is the innermost one given itemList's order, or designForm.
        /// </summary>
        protected Control getContainerFromPoint(Point pt)
        {
            foreach (WidgetItemBase item in itemList)
            {
                if (item.isVisible() && item.getContainerControl() != null)
                {
                    if (item.getClientRect().Contains(pt))
                    {
                        return item.getContainerControl();
                    }
                }
            }
            return designForm;
        }

        /// <summary>
        /// Like the overload above, but tabbed panes and split containers are skipped, and so are
        /// the moved control itself and any container inside it, so a control is never offered as
        /// its own drop target.
        /// </summary>
        public Control getContainerFromPoint(Control control, Point pt)
        {
            foreach (WidgetItemBase item in this.itemList)
            {
                if (!(item is WidgetTabbedPane) && !(item is WidgetSplitContainer) && item.isVisible() && item.getContainerControl() != null)
                {
                    if (item.getClientRect().Contains(pt) && (control != item.getContainerControl()) && !isChild(control, item.getContainerControl()))
                    {
                        return item.getContainerControl();
                    }
                }
            }
            return this.designForm;
        }

        /// <summary>
        /// True when parent is some ancestor above child, stopping before designForm. With C inside
        /// Q inside P, isChild(P, C) checks C.Parent Q, then Q.Parent P, and returns true. A
        /// control is not treated as its own child.
        /// </summary>
        protected bool isChild(Control parent, Control child)
        {
            for (Control ancestor = child; ((ancestor.Parent != designForm) && (ancestor.Parent != null)); ancestor = ancestor.Parent)
            {
                if (parent == ancestor.Parent)
                {
                    return true;
                }
            }
            return false;

        }


        public bool isAddToUndo()
        {
            return addToUndo;
        }

        public void setAddToUndo(bool addToUndo)
        {
            this.addToUndo = addToUndo;
        }

        /// <summary>
        /// Walks upward and returns false at the first hidden ancestor. It returns true on reaching
        /// designForm or a null parent. designForm's own Visible is checked before the stop.
        /// </summary>
        public bool isItemParentVisible(Control parent)
        {
            if (parent == null)
            {
                return true;
            }
            else if (!parent.Visible)
            {
                return false;
            }
            if (parent == designForm)
            {
                return true;
            }
            return this.isItemParentVisible(parent.Parent);
        }

        /// <summary>
        /// Moves a rectangle from designForm coordinates into parent's client coordinates by
        /// subtracting each ancestor's location up to designForm. With a rect at (100,80), a parent
        /// at (30,20) inside a panel at (10,10), the result is (60,50).
        /// </summary>
        public Rectangle DesignFormToParent(Control parent, Rectangle rect)
        {
            Rectangle r = rect;

            if (parent == this.designForm || parent == null)
            {
                return r;
            }

                r.X -= parent.Bounds.X;
                r.Y -= parent.Bounds.Y;

            return DesignFormToParent(parent.Parent, r);
        }

        /// <summary>
        /// Inverse of DesignFormToParent: adds each ancestor's location until designForm is
        /// reached.
        /// </summary>
        public Rectangle ParentToDesignForm(Control parent, Rectangle rect)
        {
            Rectangle r = rect;

            if (parent == this.designForm || parent == null)
            {
                return r;
            }

                r.X += parent.Bounds.X;
                r.Y += parent.Bounds.Y;

            return ParentToDesignForm(parent.Parent, r);
        }

        public CommandList getCommandList()
        {
            return commandList;
        }

        public List<Control> getContainers()
        {
            return containers;
        }

        /// <summary>
        /// Moves the item to directly after its previous item, or, when it has none, directly
        /// before its parent item, or to the front for a top-level item. Then it repeats for each
        /// child, so a re-parented subtree ends up in order again. Children with no registered item
        /// stop at the null check.
        /// </summary>
        public void resetItemLayer(WidgetItemBase item)
        {
            if (item == null)
            {
                return;
            }
            WidgetItemBase prevItem = item.getPrevItem();
            if (prevItem == null)
            {
                WidgetItemBase parentItem = item.getParent();
                if (parentItem == null)
                {
                    itemList.Remove(item);
                    itemList.AddFirst(item);
                }
                else
                {
                    itemList.Remove(item);
                    LinkedListNode<WidgetItemBase> node = itemList.Find(parentItem);
                    itemList.AddBefore(node, item);
                }
            }
            else
            {
                itemList.Remove(item);
                LinkedListNode<WidgetItemBase> node = itemList.Find(prevItem);
                itemList.AddAfter(node, item);
            }
            foreach (Control child in item.getChildrenControls())
            {
                resetItemLayer(getItemFromControl(child));
            }
        }

        /// <summary>
        /// Re-parents comp. For a table or flow parent this runs even when the parent has not
        /// changed, so the cell or index is applied again. An XtraTabControl parent takes only its
        /// pages, into its TabPages; the item is still re-layered and the position-changed event is
        /// always raised.
        /// </summary>
        public void setComponentParent(Control comp, Control parent, Object para, Rectangle oldPosition)
        {
            Control oldParent = comp.Parent;
            if (comp.Parent != parent || parent is TableLayoutPanel || parent is FlowLayoutPanel)
            {
                if (!(parent is DevExpress.XtraTab.XtraTabControl))
                {
                    // A table parent with no cell given falls back to placing the control on
                    // designForm at its current bounds. That nested call raises its own position
                    // event before the one at the end of this method.
                    if (parent is TableLayoutPanel)
                    {
                        if (para != null)
                        {
                            TableLayoutPanelCellPosition cell = (TableLayoutPanelCellPosition)para;
                            ((TableLayoutPanel)parent).Controls.Add(comp, cell.Column, cell.Row);
                        }
                        else
                        {
                            this.setComponentParent(comp, designForm, null, comp.Bounds);
                        }
                    }
                    else if (parent is FlowLayoutPanel)
                    {
                        // Adding again to the same flow panel is skipped; only the index is
                        // reapplied.
                        if (comp.Parent != parent)
                        {
                            ((FlowLayoutPanel)parent).Controls.Add(comp);
                        }
                        if (para != null)
                        {
                            int index = Convert.ToInt32(para);
                            ((FlowLayoutPanel)parent).Controls.SetChildIndex(comp, index);
                        }

                    }
                    else
                    {
                        parent.Controls.Add(comp);
                    }
                }
                else if (comp is DevExpress.XtraTab.XtraTabPage)
                {
                    // A page goes back into the tab strip, at the index recorded when it was
                    // removed, or last when none was.
                    DevExpress.XtraTab.XtraTabPageCollection pages = ((DevExpress.XtraTab.XtraTabControl)parent).TabPages;
                    pages.Insert(para == null ? pages.Count : Convert.ToInt32(para), (DevExpress.XtraTab.XtraTabPage)comp);
                }
                // Runs whenever the control was re-placed, so its item moves to match its new
                // parent in itemList.
                WidgetItemBase item = getItemFromControl(comp);
                resetItemLayer(item);
            }
            this.getEventsProxy().FireControlPositionChanged(comp, oldParent, oldPosition, para);
        }

        /// <summary>
        /// pt is in the table's own coordinates. Cells are found by adding up column widths and row
        /// heights. With widths [50,70], heights [20,30] and pt (60,25), row 1 covers Y 20 to 50
        /// and column 1 covers X 50 to 120, giving (1,1). Rectangle.Contains excludes right and
        /// bottom edges, so a point on a border belongs to the next cell, and (-1,-1) means outside
        /// every cell.
        /// </summary>
        public TableLayoutPanelCellPosition GetTableLaoutCellPosition(TableLayoutPanel tb, Point pt)
        {
            int[] colwidths = tb.GetColumnWidths();
            int[] rowheights = tb.GetRowHeights();
            int startY = 0;
            for (int y = 0; y < rowheights.Length; y++)
            {
                int startX = 0;
                for (int x = 0; x < colwidths.Length; x++)
                {
                    Rectangle rect = new Rectangle(startX, startY, colwidths[x], rowheights[y]);
                    startX = startX + colwidths[x];
                    if (rect.Contains(pt))
                    {
                        return new TableLayoutPanelCellPosition(x, y);
                    }
                }
                startY = startY + rowheights[y];
            }

            return new TableLayoutPanelCellPosition(-1, -1);
        }

        public KDMultiLangBox getInplaceEdit()
        {
            return inplaceEdit;
        }

        public Control EditItem
        {
            set
            {
                this.editItem = value;
            }
        }

        #endregion

        #region Bring Control
        public bool isControlBringTop()
        {
            return this.bControlBringTop;
        }

        //判断类型，是否允许添加
        public bool queryCanAdded(Rectangle rect, Object data)
        {
            Control parent = null;
            foreach (WidgetItemBase item in itemList)
            {
                if (item.isVisible())
                {
                    if (item.getClientRect().Contains(rect.Location))
                    {
                        parent = item.getCreateParent();
                        if (parent != null)
                        {
                            if (item is WidgetTableExt || item is WidgetSplitContainer)
                            {
                                return false;
                            }
                            break;
                        }
                    }
                }
            }
            if (parent == null)
            {
                parent = this.designForm;
            }
            return this.designer.getEventsProxy().FireQueryCanAdded(data, rect, designer.getCreateType(), parent);//其他控件。
        }


        /// <summary>
        /// Each visible item under the drop location, innermost first, may handle the creation
        /// itself; the first that does ends the search. Otherwise the designer is asked to add the
        /// control directly to designForm.
        /// </summary>
        public void createObjectOnItems(Rectangle rect, Object data)
        {
            foreach (WidgetItemBase item in itemList)
            {
                if (item.isVisible())
                {
                    if (item.getClientRect().Contains(rect.Location))
                    {
                        if (item.handleCreateOnItem(data, designer.getCreateType(), rect))
                        {
                            return;
                        }
                    }
                }
            }

            this.designer.getEventsProxy().FirePrepareAddControl(data, rect, designer.getCreateType(), this.designForm, null);
        }

        /// <summary>
        /// Lifts a control out of its container onto the overlay's Parent, keeping its on-screen
        /// position by going through screen coordinates. It remembers the old parent and child
        /// index for comeBackControl and hides the control while it is re-parented. The smart tag
        /// is unbound, and a KDTable also raises the grid-activation event.
        /// </summary>
        public void bringControlToTop(Control control)
        {
            this.bControlBringTop = true;
            control.Visible = false;
            this.bringTopControl = control;
            this.controlParent = control.Parent;
            this.oldIndex = this.controlParent.Controls.IndexOf(control);

            Rectangle r = this.controlParent.RectangleToScreen(control.Bounds);
            r = this.Parent.RectangleToClient(r);
            control.Bounds = r;
            control.Parent = this.Parent;
            control.Visible = true;
            control.BringToFront();

            KDTable grid = control as KDTable;
            if (grid != null)
            {
                this.designer.getEventsProxy().FireGridActiveToDesign(grid, controlParent);
            }
            this.smartTag.setBindObject(null);
        }


        //当选中控件移出自己parent的范围时，提升到OverWindow层级.
        //这个函数将选中控件放回自己的容器
        public void comeBackControl()
        {
            if (this.bControlBringTop)
            {
                this.bringTopControl.Visible = false;
                Rectangle r = this.Parent.RectangleToScreen(this.bringTopControl.Bounds);
                r = this.controlParent.RectangleToClient(r);
                this.bringTopControl.Bounds = r;
                this.bringTopControl.Parent = this.controlParent;
                this.controlParent.Controls.SetChildIndex(this.bringTopControl, this.oldIndex);
                this.bringTopControl.Visible = true;
                this.bControlBringTop = false;
                WidgetItemBase item = getItemFromControl(bringTopControl);
                if (item != null)
                {
                    item.invalidate();
                }
            }
            if (this.inplaceEdit.Visible)
            {
                ReSetInplaceEditValue();
                this.inplaceEdit.Hide();
            }
        }

        /// <summary>
        /// Writes back only when the text changed. The item gets the editor's EditValue while the
        /// control gets its displayed Text.
        /// </summary>
        private void ReSetInplaceEditValue()
        {
            if (editItem != null && editItem.Text != this.inplaceEdit.Text)
            {
                WidgetItemBase item = getItemFromControl(editItem);
                if (item != null)
                {
                    item.setText(this.inplaceEdit.EditValue);
                }

                editItem.Text = this.inplaceEdit.Text;
            }
        }

        public Control getBringTopControl()
        {
            return bringTopControl;
        }

        public int getMoveStep()
        {
            return moveStep;
        }

        public void setMoveStep(int moveStep)
        {
            this.moveStep = moveStep;
        }

        #endregion

        #region OverWindow Processing of Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            drawComponent(e.Graphics);
        }

        /// <summary>
        /// Does not call the base method, so no background is painted and the overlay stays
        /// transparent. It works in two passes: when nothing is queued, it collects the containers
        /// hit by the clip area and invalidates once more; the next pass refreshes them and empties
        /// the queue.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            bool doInvalidate = true;
            
            //刷新OverlayWindow下的容器
            if (refreshList.Count == 0)
            {
                ContainerRefresh(pevent.ClipRectangle);
                if (refreshList.Count > 0)
                {
                    //重回背景，容器控件列表将已经比较稳定，只需Invalidate一次
                    Invalidate();
                    doInvalidate = false;
                }
            }
            //双缓冲下不会触发Invalidate(故用OnPaintBackground替代OnPaint)，手动刷新此窗口容器类控件
            if (doInvalidate)
            {
                foreach (Control control in refreshList)
                {
                    control.Refresh();
                }
                refreshList.Clear();
            }            
        }

        /// <summary>
        /// Hides the base Invalidate, so this runs only through an OverlayWindow reference. It also
        /// invalidates designForm with its children and queues every registered container that
        /// overlaps the form.
        /// </summary>
        internal new void Invalidate()
        {
            base.Invalidate();
            this.designForm.Invalidate(true);//包括其子控件（开启双缓冲）

            //Surface容器
            Rectangle rect = designForm.RectangleToScreen(designForm.ClientRectangle);
            ContainerRefresh(rect);
        }

        /// <summary>
        /// Queues containers that overlap the area, then adds the overlay's Top to Y before
        /// invalidating designForm with its children.
        /// </summary>
        internal new void Invalidate(Rectangle rect)
        {
            base.Invalidate(rect);
            this.ContainerRefresh(designForm.RectangleToScreen(rect));
            rect.Y = rect.Y + this.Bounds.Top;
            this.designForm.Invalidate(rect, true);//包括其子控件（开启双缓冲）
        }

        // 刷新容器类控件
        private void ContainerRefresh(Rectangle rect)
        {
            RefreshContainer(refreshList, rect);
        }

        // 刷新容器类控件
        private void RefreshContainer(SortedArray<Control> list, Rectangle rect)
        {
            foreach (Control container in containers)
            {
                Rectangle rectContainer = container.RectangleToScreen(container.ClientRectangle);
                if (rectContainer.IntersectsWith(rect))
                {
                    list.Add(container);
                }
            }
        }

        /// <summary>
        /// Tab-order mode draws only the tab order, otherwise the selection and a smart tag that is
        /// highlighted while hovered; items draw last in both modes.
        /// </summary>
        private void drawComponent(Graphics g)
        {
            if (this.designTabIndex)
            {
                tabIndex.Draw(g, Bounds);
            }
            else
            {
                selection.Draw(g);
                if (smartTag.getBindObject() != null && smartTag.getBindObject().isVisible() && !this.Locked)
                {
                    smartTag.Draw(g, this.hitResult == HitResult.SmartTag_Value);
                }
            }
            this.draw(g);
        }
#endregion

        /// <summary>
        /// Index of com in parent's Controls, where index 0 is the front of the z-order, or -1 when
        /// com is not a direct child.
        /// </summary>
        public int getComponentZOrder(Control parent, Control com)
        {
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                if (parent.Controls[i] == com)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion
        /// <summary>
        /// Orders controls by hash code using comparisons rather than subtraction, so extreme
        /// values cannot overflow. Two different controls with equal hash codes compare as equal.
        /// </summary>
        public struct ControlCompare : IComparer<Control>
        {
            public int Compare(Control x, Control y)
            {
                int hashX = x.GetHashCode();
                int hashY = y.GetHashCode();
                if (hashX == hashY)
                {
                    return 0;
                }
                return hashX < hashY ? -1 : 1;
            }
        }
    }
}
