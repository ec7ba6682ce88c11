/*
 * Relays designer actions to outside subscribers through events, so outside code can react, veto
 * an action or supply data without the designer referencing it. Each Fire method raises its event
 * only when it has subscribers and lockEvent is false. Most events pass the Designer given to the
 * constructor as sender, but position, smart tag, tab index and text events pass the affected
 * control instead. Several Fire methods build an argument object, raise the event, then read a
 * value back from it and return it (cancel flag, permission, bind data, size, new control, bind
 * info, model). When nothing is raised they return a default, so callers always get a usable
 * answer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Kingdee.BOS.WinForm.Ctrl;
using DevExpress.XtraVerticalGrid;

namespace Kingdee.BOS.FormDesigner
{
    /// <summary> 
    /// 设计器事件代理，所有对设计器快捷方式调用的事件都在这里来触发
    /// 
    /// 通过事件机制保证和外部的弱耦合，以避免修改设计器内部代码
    /// </summary>
    public class DesignerEventsProxy
    {
        /// <summary>
        /// 与开始命令有关的事件。多个相关命令连续执行之前执行
        /// </summary>
        public event BeginMultiCommandHandle BeginMultiCommand;
        /// <summary>
        /// 与开始命令有关的事件。多个相关命令连续执行之后执行
        /// </summary>
        public event EndMultiCommandHandle EndMultiCommand;
        /// <summary> 
        /// 添加控件前请求的事件
        /// </summary>
        public event PrepareAddControlHandle PrepareAddControl;
        /// <summary> 
        /// 拷贝控件前的事件
        /// </summary>
        public event PrepareCopyControlHandle PrepareCopyControl;
        /// <summary> 
        /// 设计器选中改变事件
        /// </summary>
        public event SelectionChangedHandle SelectionChanged;
        /// <summary> 
        /// 设计器Undo，Redo状态改变事件
        /// </summary>
        public event UndoRedoStateChangedHandle UndoRedoStateChanged;
        /// <summary> 
        /// 用于控件在拉出来后的大小状态
        /// </summary>
        public event RequestTypeDefaultSizeHandle RequestTypeDefaultSize;
        /// <summary> 
        /// 点击了Smart Tag
        /// </summary>
        public event SmartTagClickedHandle SmartTagClicked;
        /// <summary> 
        /// 视图停靠后添加了列
        /// </summary>
        public event PrepareCreateItemOnGridHandle PrepareCreateItemOnGrid;
        /// <summary> 
        /// 属性表停靠后添加了列
        /// </summary>
        public event PrepareCreateItemOnPropertyGridHandle PrepareCreateItemOnPropertyGrid;
        /// <summary> 
        /// 控件位置改变后的事件
        /// </summary>
        public event ControlPositionChangedHandle ControlPositionChanged;
        /// <summary> 
        /// 标签长度发生变化
        /// </summary>
        public event ItemContainerLabelWidthChangedHandle ItemContainerLabelWidthChanged;
        /// <summary> 
        /// 控件Text发生改变
        /// </summary>
        public event ControlTextChangedHandle ControlTextChanged;
        /// <summary> 
        /// 控件删除前触发。如果不想删除，可以在响应函数中执行e.Cancel=true
        /// </summary>
        public event ControlBeforeRemoveHandle ControlBeforeRemove;
        /// <summary> 
        /// Tab子控件发生改变
        /// </summary>
        public event ControlTabIndexChangedHandle ControlTabIndexChanged;
        /// <summary> 
        /// GridControl被激活为可设计状态
        /// </summary>
        public event GridActiveToDesignHandle GridActiveToDesign;
        /// <summary> 
        /// VGridControl被激活为可设计状态
        /// </summary>
        public event VGridActiveToDesignHandle VGridActiveToDesign;
        /// <summary>
        /// 当控件拉出来后触发
        /// </summary>
        public event CommandAddExecuteHandle CommandAddExecute;
        /// <summary>
        /// 控件添加命令撤销时触发
        /// </summary>
        public event CommandAddUnExecuteHandle CommandAddUnExecute;
        /// <summary>
        /// 控件删除命令执行时触发
        /// </summary>
        public event CommandRemoveExecuteHandle CommandRemoveExecute;
        /// <summary>
        /// 控件删除命令撤销时触发
        /// </summary> 
        public event CommandRemoveUnExecuteHandle CommandRemoveUnExecute;
        /// <summary> 
        /// 外部请求能否添加的事件
        /// </summary>
        public event QueryCanAddedHandle QueryCanAdded;
        /// <summary> 
        /// 外部请求子控件能否被拖拽到父控件上
        /// </summary>
        public event EventHandler<CanParentArgs> CanParent;
        /// <summary> 
        /// 获得绑定信息的方法
        /// </summary>
        public event GetControlBindInfoHandle GetControlBindInfo;
        /// <summary> 
        ///拆分容器拖拽事件处理程序
        /// </summary>
        public event SplitPositionChangedHandel SplitPositionChanged;
        /// <summary>
        /// 自由面板容器改变
        /// </summary>
        public event TableLayoutPanelChangedHandel TableLayoutPanelChanged;
        /// <summary> 
        ///获取模型信息的方法
        /// </summary>
        public event GetModelInfoHandel GetModelInfo;
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        public event MouseEventHandler MouseDown;
        /// <summary>
        /// Raised by FireMouseDoubleClick; the name differs from the method, so search for both
        /// when tracing double-click handling.
        /// </summary>
        public event MouseEventHandler MouseDouble;

        /// <summary>
        /// Set once in the constructor and used as the sender for most events, so handlers can cast
        /// sender back to the owning designer.
        /// </summary>
        private Designer designer;

        /// <summary>
        /// Shared by every Fire method: while true, no event is raised and every method that
        /// returns a value returns its default (false cancel, true permission, null bind data,
        /// Size.Empty and so on).
        /// </summary>
        bool lockEvent = false;
        /// <summary>
        /// Reports whether events are currently suppressed, letting a caller read the flag before
        /// changing it.
        /// </summary>
        public bool isLockEvent()
        {
            return lockEvent;
        }
        /// <summary>
        /// Plain assignment with no nesting count, so a single call with false re-enables all
        /// events however many times true was set before.
        /// </summary>
        public void setLockEvent(bool lockEvent)
        {
            this.lockEvent = lockEvent;
        }


        #region Handle of the Events for Runtime
        /// <summary>
        /// The designer reference is stored without a null check; a null here would reach every
        /// handler that uses the designer as sender.
        /// </summary>
        public DesignerEventsProxy(Designer designer)
        {
            this.designer = designer;
        }

        #region Fire = RaiseEvent
        /// <summary> 
        /// 触发鼠标双击事件
        /// </summary>
        public void FireMouseDoubleClick(MouseEventArgs e)
        {
            // The MouseEventArgs from the caller is forwarded unchanged, so handlers see the
            // original button, location and click count.
            if (MouseDouble != null && !lockEvent)
                MouseDouble(designer, e);
        }

        /// <summary> 
        /// 触发鼠标按下事件
        /// </summary>
        public void FireMouseDown(MouseEventArgs e)
        {
            // Same pattern as the double-click relay, with the designer as sender instead of the
            // control under the mouse.
            if (MouseDown != null && !lockEvent)
                MouseDown(designer, e);
        }

        /// <summary> 
        /// 开始多步操作了
        /// </summary>
        public void FireBeginMultiCommand()
        {
            // Meant to bracket a run of related commands together with FireEndMultiCommand; the
            // proxy keeps no count of open brackets, so each call is raised as made.
            if (BeginMultiCommand != null && !lockEvent)
                BeginMultiCommand(designer, new EventArgs());
        }
        /// <summary> 
        /// 结束多步操作了
        /// </summary>
        public void FireEndMultiCommand()
        {
            // Carries only an empty EventArgs; handlers learn which run ended only from their own
            // state.
            if (EndMultiCommand != null && !lockEvent)
                EndMultiCommand(designer, new EventArgs());
        }
        /// <summary> 
        /// 开始拷贝Control，由调用者创建新的Control
        /// </summary>
        /// <param name="rect">将被拷贝大小的矩形</param>
        /// <param name="comp">将被拷贝的控件</param>
        /// <param name="parent">将被拷贝所在的父控件</param>
        public Control FirePrepareCopyControl(Rectangle rect, Control comp, Control parent, object model)
        {
            // The argument object is built before the subscriber check, so the return below reads
            // NewComponent even when no handler runs; in that case it holds whatever
            // PrepareCopyControlEventArgs has before any handler sets it.
            var evtargs = new PrepareCopyControlEventArgs(rect, comp, parent, model);
            if (PrepareCopyControl != null && !lockEvent)
                PrepareCopyControl(designer, evtargs);
            // Returns the copy a handler assigned to NewComponent; the proxy itself never creates
            // a control.
            return evtargs.NewComponent;
        }

        /// <summary> 
        /// 开始拖物创建，由调用者创建新的Control
        /// </summary>
        /// <param name="data">存储对象</param>
        /// <param name="rect">确定位置和大小的矩形</param>
        /// <param name="createType">创建类型</param>
        /// <param name="parent">将被添加的父控件</param>
        public void FirePrepareAddControl(object data, Rectangle rect, int createType, Control parent, Object para)
        {
            // Returns nothing, so whatever a handler decides about the dragged item must travel
            // through the argument object or through the handler's own changes to the parent.
            if (PrepareAddControl != null && !lockEvent)
                PrepareAddControl(designer, new PrepareAddControlEventArgs(data, rect, createType, parent, para));
        }

        /// <summary> 
        /// 设计器选中发生改变
        /// </summary>
        public void FireSelectionChanged()
        {
            // Handlers get empty EventArgs and must ask the designer for the current selection.
            if (SelectionChanged != null && !lockEvent)
                SelectionChanged(designer, new EventArgs());
        }


        /// <summary> 
        /// 可以进行undo和redo的状态改变了
        /// </summary>
        /// <param name="undo">能否进行undo</param>
        /// <param name="redo">能否进行redo</param>
        public void FireUndoRedoStateChanged(bool undo, bool redo)
        {
            // Both flags travel together; for example FireUndoRedoStateChanged(true, false) tells
            // handlers to enable undo and disable redo.
            if (UndoRedoStateChanged != null && !lockEvent)
                UndoRedoStateChanged(designer, new UndoRedoStateChangedEventArgs(undo, redo));
        }
        /// <summary> 
        /// 停靠视图后可以添加列
        /// </summary>
        /// <param name="data">存储对象</param>
        /// <param name="grid">grid</param>
        public void FirePrepareCreateItemOnGrid(Object data, int createType, KDTable grid)
        {
            // Note the argument order change: the method takes data, createType, grid, but the
            // args constructor receives grid, createType, data.
            if (PrepareCreateItemOnGrid != null && !lockEvent)
                PrepareCreateItemOnGrid(designer, new PrepareCreateItemOnGridArgs(grid, createType, data));
        }

        /// <summary> 
        /// 停靠属性表后可以添加列
        /// </summary>
        /// <param name="data">存储对象</param>
        /// <param name="grid">grid</param>
        public void FirePrepareCreateItemOnPropertyGrid(Object data, int createType, KDPropertyGridExt grid)
        {
            // Same reordering as the grid version, for a property grid target.
            if (PrepareCreateItemOnPropertyGrid != null && !lockEvent)
                PrepareCreateItemOnPropertyGrid(designer, new PrepareCreateItemOnPropertyGridArgs(grid, createType, data));
        }

        /// <summary> 
        /// 控件位置改变后的事件
        /// </summary>
        /// <param name="control"></param>
        /// <param name="oldParent">旧的父控件</param>
        /// <param name="oldPosition">旧的位置和大小</param>
        public void FireControlPositionChanged(Object control, Control oldParent, Rectangle oldPosition, object para)
        {
            // Only the old parent and old bounds are packed into the args; handlers read the new
            // position from the control itself.
            if (ControlPositionChanged != null && !lockEvent)
            {
                ControlPositionChangedArgs ce = new ControlPositionChangedArgs(oldParent, oldPosition, para);
                // Unlike most events the sender is the moved object, not the designer.
                ControlPositionChanged(control, ce);
            }
        }

        /// <summary> 
        /// 点击了Smart Tag
        /// </summary>
        /// <param name="location">鼠标位置</param>
        public SmartTagClickArg FireSmartTagClicked(Control com, Point location)
        {
            // Created before the check so the caller always receives an object; when nothing is
            // raised it holds only the click location.
            SmartTagClickArg ce = new SmartTagClickArg(location);
             // The sender is the control whose smart tag was clicked.
             if (SmartTagClicked != null && !lockEvent)
                 SmartTagClicked(com, ce);
            return ce;
        }

        /// <summary> 
        /// 修改标签长度
        /// </summary>
        public void FireItemContainerLabelWidthChanged(KDItemContainer item, int oldWidth)
        {
            if (ItemContainerLabelWidthChanged != null && !lockEvent)
            {
                // The new width is read from item.LabelWidth at raise time, so call this after the
                // width is applied; e.g. oldWidth 80 with LabelWidth now 120 reports 80 to 120.
                ItemContainerLabelWidthChangedArgs e = new ItemContainerLabelWidthChangedArgs(item, oldWidth, item.LabelWidth);
                ItemContainerLabelWidthChanged(designer, e);
            }
        }

        /// <summary> 
        /// 控件删除前触发。如果不想删除，可以在响应函数中执行e.Cancel=true
        /// </summary>
        public bool FireControlBeforeRemove(Control control)
        {
            // Defaults to false, so removal goes ahead when there is no handler or events are
            // locked.
            bool cancel = false;
            if (ControlBeforeRemove != null && !lockEvent)
            {
                ControlBeforeRemoveArgs e = new ControlBeforeRemoveArgs(control);
                ControlBeforeRemove(designer, e);
                // Read after all subscribers have run; they share one args object, so a later
                // handler can clear a Cancel set by an earlier one.
                cancel = e.Cancel;
            }
            return cancel;
        }

        /// <summary> 
        /// TabPage属性改变
        /// </summary>
        public void FireControlTabIndexChanged(Control control, int oldIndex, int newIndex)
        {
            // Sender is the control itself; the args carry both indexes, e.g. a move from 2 to 0.
            if (ControlTabIndexChanged != null && !lockEvent)
                ControlTabIndexChanged(control, new ControlTabIndexChangedArgs(oldIndex, newIndex));
        }

        /// <summary> 
        /// GridControl被激活为可设计状态
        /// </summary>
        public void FireGridActiveToDesign(KDTable grid, Control parent)
        {
            // Raised when a KDTable enters design mode; the parent lets handlers locate the grid's
            // container.
            if (GridActiveToDesign != null && !lockEvent)
                GridActiveToDesign(designer, new GridActiveToDesignArgs(grid, parent));
        }
        /// <summary> 
        /// VGridControl被激活为可设计状态
        /// </summary>
        public void FireVGridActiveToDesign(VGridControl grid, Control parent)
        {
            // Counterpart of the KDTable version for a VGridControl.
            if (VGridActiveToDesign != null && !lockEvent)
                VGridActiveToDesign(designer, new VGridActiveToDesignArgs(grid, parent));
        }

        /// <summary>
        /// 当控件拉出来后触发
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public object FireCommandAddExecute(Control control)
        {
            // Stays null when nothing is raised; the caller keeps the returned value to pass back
            // to FireCommandAddUnExecute on undo.
            object bindData = null;
            if (CommandAddExecute != null && !lockEvent)
            {
                CommandAddArgs de = new CommandAddArgs(control);
                CommandAddExecute(designer, de);
                // The handler may fill BindData with whatever it needs to reverse the add later.
                bindData = de.BindData;
            }
            return bindData;
        }

        /// <summary>
        /// 外部请求能否添加
        /// </summary>
        /// <param name="createData">创建参数</param>
        /// <param name="rect">范围</param>
        /// <param name="creatType">类型</param>
        /// <param name="parent">父控件</param>
        /// <returns></returns>
        public bool FireQueryCanAdded(Object createData, Rectangle rect, int creatType, Control parent)
        {
            // Defaults to true, so adding is allowed when no handler answers or events are locked.
            bool allowed = true;
            if (QueryCanAdded != null && !lockEvent)
            {
                QueryAddedArgs de = new QueryAddedArgs(rect, createData, creatType, parent);
                QueryCanAdded(designer, de);
                // A handler refuses by setting AllowAdded to false; the last value written wins.
                allowed = de.AllowAdded;
            }
            return allowed;
        }

        /// <summary>
        /// 控件添加命令撤销时触发
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bindData"></param>
        public void FireCommandAddUnExecute(Control control, object bindData)
        {
            if (CommandAddUnExecute != null && !lockEvent)
            {
                // The bind data captured by FireCommandAddExecute goes back into the args, letting
                // handlers undo what they did on execute.
                CommandAddArgs de = new CommandAddArgs(control, bindData);
                CommandAddUnExecute(designer, de);
            }
        }

        /// <summary>
        /// 控件删除命令执行时触发
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public object FireCommandRemoveExecute(Control control)
        {
            // Null when nothing is raised; kept by the caller for FireCommandRemoveUnExecute.
            object bindData = null;
            if (CommandRemoveExecute != null && !lockEvent)
            {
                CommandRemoveArgs de = new CommandRemoveArgs(control);
                CommandRemoveExecute(designer, de);
                // Whatever the handler stored while the control was being removed, returned so
                // undo can restore it.
                bindData = de.BindData;
            }
            return bindData;
        }

        /// <summary>
        /// 拆分容器拖拽事件处理程序
        /// </summary>
        /// <param name="con"></param>
        /// <param name="oldPositon"></param>
        public void FireSplitPositionChanged(KDSplitContainer con, int oldPositon)
        {
            if (SplitPositionChanged != null && !lockEvent)
            {
                // Only the container and its previous splitter position are passed; handlers read
                // the current position from the container.
                SplitPositionChangedArgs sp = new SplitPositionChangedArgs(con, oldPositon);
                SplitPositionChanged(designer, sp);
            }
        }
        /// <summary>
        /// 控件删除命令撤销时触发
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bindData"></param>
        public void FireCommandRemoveUnExecute(Control control, object bindData)
        {
            if (CommandRemoveUnExecute != null && !lockEvent)
            {
                // Mirrors the add undo path: the bind data returned on remove is handed back so
                // the control's binding can be restored.
                CommandRemoveArgs de = new CommandRemoveArgs(control, bindData);
                CommandRemoveUnExecute(designer, de);
            }
        }

        /// <summary> 
        /// 控件Text发生改变
        /// </summary>
        public void FireControlTextChanged(Control control)
        {
            // Sender is the control whose text changed; the new text is read from the control.
            if (ControlTextChanged != null && !lockEvent)
                ControlTextChanged(control, new EventArgs());
        }

        /// <summary> 
        /// 用于控件在拉出来后的大小状态
        /// </summary>
        /// <param name="createType">控件类型</param>
        /// <param name="data">附加数据</param>
        /// <returns></returns>
        public Size FireRequestTypeDefaultSize(int createType, Object data)
        {
            // Size.Empty, width and height zero, is returned when nothing is raised.
            Size size = Size.Empty;

            if (RequestTypeDefaultSize != null && !lockEvent)
            {
                RequestTypeDefaultSizeEventArgs e = new RequestTypeDefaultSizeEventArgs(createType, data);
                RequestTypeDefaultSize(designer, e);
                // A handler supplies the size for the given createType through e.Size.
                size = e.Size;
            }

            return size;
        }

        /// <summary> 
        /// 外部请求子控件能否被拖拽到父控件上(或者切换父控件)
        /// </summary>
        internal void FireCanParent(CanParentArgs canParentArgs)
        {
            // Returns nothing: handlers write their answer into the caller's canParentArgs, and
            // the caller reads it after this returns; when locked the args come back unchanged.
            if (CanParent != null && !lockEvent)
                CanParent(designer, canParentArgs);
        }

        /// <summary> 
        /// 获得绑定信息的方法
        /// </summary>
        public string FireGetControlBindinfo(Control control)
        {
            // Built before the check, so the return reads BindInfo even when no handler runs.
            ControlBindInfoArgs args = new ControlBindInfoArgs(control);
            if (GetControlBindInfo != null && !lockEvent)
                GetControlBindInfo(designer, args);
            return args.BindInfo;
        }
        /// <summary>
        /// Raised when a TableLayoutPanel in the design surface changes; only the panel itself is
        /// passed.
        /// </summary>
        public void FireTableLayoutPanelChanged(TableLayoutPanel tableLayoutPanel)
        {
            if (TableLayoutPanelChanged != null && !lockEvent)
            {
                TableLayoutPanelChangedArgs sp = new TableLayoutPanelChangedArgs(tableLayoutPanel);
                TableLayoutPanelChanged(designer, sp);
            }
        }
        internal object FireGetModelInfo()
        {
            // A fresh args object per call; if nothing is raised the return is whatever
            // ModelInfoArgs.Model holds before any handler sets it.
            ModelInfoArgs args = new ModelInfoArgs();
            if (GetModelInfo!= null && !lockEvent)
                GetModelInfo(designer, args);
            // Returns the model object a handler placed in the args, typed as object.
            return args.Model;
        }
        #endregion

        #endregion
    }
}
