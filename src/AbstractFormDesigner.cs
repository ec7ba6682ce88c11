/*
 * Base for a form designer: it puts a Designer on each design panel, sends that designer's proxy
 * events to protected virtual hooks, and turns bar item clicks into designer toolbar actions.
 * AddDesignPanel builds the designer and syncs it to the panel's existing controls. It then
 * subscribes the hooks and stores the designer in designerMap under the panel. A right mouse click
 * rebuilds a two-item context menu and shows it at the pointer, and each bar item click reaches
 * OnBarItemClick by item name. Check and enable states are written through GetBOSBarManagerData,
 * which subclasses supply together with Designer and the hook overrides.
 */
using Kingdee.BOS.WinForm.Ctrl;
using System;

namespace Kingdee.BOS.FormDesigner
{
	public abstract class AbstractFormDesigner
	{
        /// <summary>
        /// The designer that menu actions and the right-click menu work on. Every toolbar action
        /// and the popup position read it, so a subclass must return a live designer before any
        /// menu item or right click arrives.
        /// </summary>
        public abstract Designer Designer
        {
            get;
        }

		/// <summary>
		/// The gap handed to Toolbar.SetVerticalSpacing, and the only value that action ever gets.
		/// </summary>
		private const int VerticalSpacing = 4;

		/// <summary>
		/// Created on the first call to InitilizeContextMenu and reused after that, while its items
		/// are rebuilt on every call. ItemClick is wired only when the manager is created, so the
		/// click handler is attached once.
		/// </summary>
		protected DevExpress.XtraBars.BarManager barManager1;

		/// <summary>
		/// The right-click menu. Each right click disposes the previous instance and replaces it
		/// with a new one bound to barManager1.
		/// </summary>
		protected DevExpress.XtraBars.PopupMenu popupMenu;

		public AbstractFormDesigner()
		{
			this.designerMap = new System.Collections.Generic.Dictionary<object,object>();
		}

		/// <summary>
		/// Registers a design panel. It builds a designer for the panel and its top control,
		/// subscribes every hook below to the designer's events, and maps the panel to the
		/// designer. Calling it again for the same panel overwrites that panel's entry in the map.
		/// </summary>
		public void AddDesignPanel(System.Windows.Forms.Control designPanel, System.Windows.Forms.Control topControl)
		{
			Kingdee.BOS.FormDesigner.Designer designer = new Kingdee.BOS.FormDesigner.Designer(designPanel, topControl);
			// Syncing runs before any handler is attached, so nothing raised while the designer
			// reads the panel's existing controls reaches these hooks.
			designer.syncByControls();
			Kingdee.BOS.FormDesigner.DesignerEventsProxy eventsProxy = designer.getEventsProxy();
			eventsProxy.CommandAddExecute += new Kingdee.BOS.FormDesigner.CommandAddExecuteHandle(this.CommandAddExecute);
			eventsProxy.CommandAddUnExecute += new Kingdee.BOS.FormDesigner.CommandAddUnExecuteHandle(this.CommandAddUnExecute);
			eventsProxy.CommandRemoveExecute += new Kingdee.BOS.FormDesigner.CommandRemoveExecuteHandle(this.CommandRemoveExecute);
			eventsProxy.CommandRemoveUnExecute += new Kingdee.BOS.FormDesigner.CommandRemoveUnExecuteHandle(this.CommandRemoveUnExecute);
			eventsProxy.ControlBeforeRemove += new Kingdee.BOS.FormDesigner.ControlBeforeRemoveHandle(this.ControlBeforeRemove);
			eventsProxy.ControlPositionChanged += new Kingdee.BOS.FormDesigner.ControlPositionChangedHandle(this.ControlPositionChanged);
			eventsProxy.ControlTabIndexChanged += new Kingdee.BOS.FormDesigner.ControlTabIndexChangedHandle(this.ControlTabIndexChanged);
			eventsProxy.ControlTextChanged += new Kingdee.BOS.FormDesigner.ControlTextChangedHandle(this.ControlTextChanged);
			eventsProxy.GridActiveToDesign += new Kingdee.BOS.FormDesigner.GridActiveToDesignHandle(this.GridActiveToDesign);
			eventsProxy.ItemContainerLabelWidthChanged += new Kingdee.BOS.FormDesigner.ItemContainerLabelWidthChangedHandle(this.ItemContainerLabelWidthChanged);
			eventsProxy.PrepareAddControl += new Kingdee.BOS.FormDesigner.PrepareAddControlHandle(this.PrepareAddControl);
			eventsProxy.PrepareCopyControl += new Kingdee.BOS.FormDesigner.PrepareCopyControlHandle(this.PrepareCopyControl);
			eventsProxy.PrepareCreateItemOnGrid += new Kingdee.BOS.FormDesigner.PrepareCreateItemOnGridHandle(this.PrepareCreateItemOnGrid);
			eventsProxy.PrepareCreateItemOnPropertyGrid += new Kingdee.BOS.FormDesigner.PrepareCreateItemOnPropertyGridHandle(this.PrepareCreateItemOnPropertyGrid);
			eventsProxy.QueryCanAdded += new Kingdee.BOS.FormDesigner.QueryCanAddedHandle(this.QueryCanAdded);
			eventsProxy.RequestTypeDefaultSize += new Kingdee.BOS.FormDesigner.RequestTypeDefaultSizeHandle(this.RequestTypeDefaultSize);
			eventsProxy.SelectionChanged += new Kingdee.BOS.FormDesigner.SelectionChangedHandle(this.SelectionChanged);
			eventsProxy.SmartTagClicked += new Kingdee.BOS.FormDesigner.SmartTagClickedHandle(this.SmartTagClicked);
			eventsProxy.UndoRedoStateChanged += new Kingdee.BOS.FormDesigner.UndoRedoStateChangedHandle(this.UndoRedoStateChanged);
			eventsProxy.VGridActiveToDesign += new Kingdee.BOS.FormDesigner.VGridActiveToDesignHandle(this.VGridActiveToDesign);
			eventsProxy.SplitPositionChanged += new Kingdee.BOS.FormDesigner.SplitPositionChangedHandel(this.SplitPositionChanged);
			eventsProxy.TableLayoutPanelChanged += new Kingdee.BOS.FormDesigner.TableLayoutPanelChangedHandel(this.TableLayoutPanelChanged);
			eventsProxy.GetModelInfo += new Kingdee.BOS.FormDesigner.GetModelInfoHandel(this.GetModelInfo);
			eventsProxy.BeginMultiCommand += new Kingdee.BOS.FormDesigner.BeginMultiCommandHandle(this.BeginMultiCommand);
			eventsProxy.EndMultiCommand += new Kingdee.BOS.FormDesigner.EndMultiCommandHandle(this.EndMultiCommand);
			eventsProxy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			eventsProxy.MouseDouble += new System.Windows.Forms.MouseEventHandler(this.OnMouseDouble);
			eventsProxy.CanParent += new System.EventHandler<CanParentArgs>(this.CanParent);
			// The key is the panel object itself, so lookups must use the same control instance.
			this.designerMap[designPanel] = designer;
		}

		/// <summary>
		/// The event hooks in this class do nothing. AddDesignPanel already subscribes them for
		/// every panel, so a subclass only overrides the ones it needs.
		/// </summary>
		protected virtual void CanParent(object sender, CanParentArgs e)
		{
		}

		protected virtual void OnMouseDouble(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Rebuilds the context menu from scratch. It clears the bar manager's items, adds the
		/// bring-to-front and send-to-back buttons, and creates a popup bound to the manager that
		/// holds those two buttons. Once upper-cased, their names are the first two keys
		/// OnBarItemClick looks up.
		/// </summary>
		protected virtual void InitilizeContextMenu()
		{
			if (this.barManager1 == null)
			{
				this.barManager1 = new DevExpress.XtraBars.BarManager();
				this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
			}
			// The items are cleared first because this runs on every right click, and AddRange
			// would otherwise stack the two buttons again.
			this.barManager1.Items.Clear();
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[]
			{
				new DevExpress.XtraBars.BarButtonItem
				{
					Name = "mnuBringToFront",
					Caption = "&Bring to Front"
				},
				new DevExpress.XtraBars.BarButtonItem
				{
					Name = "mnuSendToBack",
					Caption = "&Send to Back"
				}
			});
			if (this.popupMenu != null)
			{
				this.popupMenu.Dispose();
			}
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();
			this.popupMenu.ClearLinks();
			this.popupMenu.Dispose();
			// Binding the popup to barManager1 makes clicks on its items raise the manager's
			// ItemClick, which routes them to barManager1_ItemClick.
			this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.barManager1);
			this.popupMenu.AddItems(new DevExpress.XtraBars.BarItem[]
			{
				this.barManager1.Items["mnuBringToFront"],
				this.barManager1.Items["mnuSendToBack"]
			});
		}

		protected virtual void EndMultiCommand(object sender, System.EventArgs e)
		{
		}

		protected virtual void BeginMultiCommand(object sender, System.EventArgs e)
		{
		}

		protected virtual void GetModelInfo(object sender, ModelInfoArgs e)
		{
		}

		protected virtual void TableLayoutPanelChanged(object sender, TableLayoutPanelChangedArgs e)
		{
		}

		protected virtual void SplitPositionChanged(object sender, SplitPositionChangedArgs e)
		{
		}

		/// <summary>
		/// Builds a key for a slot in a container: the parent's name alone, or the name, column and
		/// row joined by commas for a table layout cell. Example: parent tableLayout1 with cell
		/// column 2, row 1 gives "tableLayout1,2,1". Any other para, null included, gives just
		/// "tableLayout1".
		/// </summary>
		protected virtual string GetContainerKey(System.Windows.Forms.Control ctlParent, object para)
		{
			string key = ctlParent.Name;
			if (para is System.Windows.Forms.TableLayoutPanelCellPosition)
			{
				System.Windows.Forms.TableLayoutPanelCellPosition cell = (System.Windows.Forms.TableLayoutPanelCellPosition)para;
				key = string.Concat(new object[]
				{
					key,
					",",
					cell.Column,
					",",
					cell.Row
				});
			}
			return key;
		}

        /// <summary>
        /// Holds each panel passed to AddDesignPanel and the designer built for it. The values are
        /// typed object, so readers must cast them back to Designer.
        /// </summary>
        protected System.Collections.Generic.Dictionary<object, object> designerMap; 

		/// <summary>
		/// Disposes the current popup on every mouse down. Only for the right button does it
		/// rebuild the menu and show it, at the click point converted to screen coordinates through
		/// the Designer's overlay window.
		/// </summary>
		protected virtual void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.popupMenu != null)
			{
				this.popupMenu.Dispose();
			}
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.InitilizeContextMenu();
                this.popupMenu.ShowPopup(this.Designer.overWnd.PointToScreen(e.Location));
			}
		}

		/// <summary>
		/// Passes on only the clicked item's name, so OnBarItemClick tells items apart by name
		/// alone.
		/// </summary>
		private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.OnBarItemClick(sender, new Kingdee.BOS.WinForm.Ctrl.BarItemClickEventArgs(e.Item.Name));
		}

		/// <summary>
		/// Dispatches a bar item by name. The name is upper-cased and mapped to an action number
		/// through the table below, and the number picks the toolbar or designer call. Example:
		/// "mnuBringToFront" becomes "MNUBRINGTOFRONT", which maps to 0 and brings the selection to
		/// the front. Names not in the table do nothing.
		/// </summary>
		protected virtual void OnBarItemClick(object sender, Kingdee.BOS.WinForm.Ctrl.BarItemClickEventArgs e)
		{
			string name = e.BarItemName.ToUpper();
			if (name != null)
			{
				// The table is rebuilt on every click. Keys are upper-case names and values are
				// the case numbers in the switch, so a new action needs both a key here and a
				// matching case.
				System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(34);
				dictionary.Add("MNUBRINGTOFRONT", 0);
				dictionary.Add("MNUSENDTOBACK", 1);
				dictionary.Add("MNUREDO", 2);
				dictionary.Add("MNUUNDO", 3);
				dictionary.Add("MNUFMTALIGLEFT", 4);
				dictionary.Add("MNUFMTALIGRIGHT", 5);
				dictionary.Add("MNUFMTADDHORIZONTALSPACING", 6);
				dictionary.Add("MNUFMTREMOVEHORIZONTALSPACING", 7);
				dictionary.Add("MNUFMTALIGTOP", 8);
				dictionary.Add("MNUFMTALIGBOTTOM", 9);
				dictionary.Add("MNUFMTALIGCENTERH", 10);
				dictionary.Add("MNUFMTADDVERTICALSPACING", 11);
				dictionary.Add("MNUFORMATY", 12);
				dictionary.Add("MNUFMTREMOVEVERTICALSPACING", 13);
				dictionary.Add("MNUFMTEQUHORI", 14);
				dictionary.Add("MNUFMTEQUWIDTH", 15);
				dictionary.Add("MNUFMTEQUVERTI", 16);
				dictionary.Add("MNUFMTEQUHEIGHT", 17);
				dictionary.Add("MNUFMTEQUBOTH", 18);
				dictionary.Add("MNUFMTEQULABELWIDTH", 19);
				dictionary.Add("MNUFMTLOCK", 20);
				dictionary.Add("MNUFMTHIDE", 21);
				dictionary.Add("MNUFMTTABINDEX", 22);
				dictionary.Add("MNUFMTBRINGTOFRONT", 23);
				dictionary.Add("MNUFMTSENDTOBACK", 24);
				dictionary.Add("MNUFILETESTBILL", 25);
				dictionary.Add("MNUFILETESTLIST", 26);
				dictionary.Add("MNUPUBLISH", 27);
				dictionary.Add("MNUOUTPUTSQL", 28);
				dictionary.Add("MNUFILEOUTSQL", 29);
				dictionary.Add("MNUSETORDER", 30);
				dictionary.Add("MNUSETLISTINDEX", 31);
				dictionary.Add("MNUNETCONTROL", 32);
				dictionary.Add("MNUPERMISSIONCTRLSET", 33);
				dictionary.Add("MNUMAKEPACK", 34);
				dictionary.Add("MNUFMTALIGCENTERV", 35);
				int action;
				if (dictionary.TryGetValue(name, out action))
				{
					switch (action)
					{
					// The context menu item and the format menu item run the same toolbar call: 0
					// and 23 for bring to front, 1 and 24 for send to back.
					case 0:
                        this.Designer.Toolbar.BringToFront();
						break;
					case 1:
                        this.Designer.Toolbar.SendToBack();
						break;
					case 2:
                        this.Designer.Toolbar.Redo();
						break;
					case 3:
                        this.Designer.Toolbar.Undo();
						break;
					case 4:
                        this.Designer.Toolbar.AlignLefts();
						break;
					case 5:
                        this.Designer.Toolbar.AlignRights();
						break;
					case 6:
                        this.Designer.Toolbar.IncreaseHorizontalSpacing();
						break;
					case 7:
                        this.Designer.Toolbar.DecreaseHorizontalSpacing();
						break;
					case 8:
                        this.Designer.Toolbar.AlignTops();
						break;
					case 9:
                        this.Designer.Toolbar.AlignBottoms();
						break;
					case 10:
                        this.Designer.Toolbar.AlignMiddles();
						break;
					case 11:
                        this.Designer.Toolbar.IncreaseVerticalSpacing();
						break;
					// MNUFORMATY sets vertical spacing to a fixed VerticalSpacing.
					case 12:
                        this.Designer.Toolbar.SetVerticalSpacing(VerticalSpacing);
						break;
					case 13:
                        this.Designer.Toolbar.DecreaseVerticalSpacing();
						break;
					case 14:
                        this.Designer.Toolbar.MakeHorizontalSpacingEqual();
						break;
					case 15:
                        this.Designer.Toolbar.MakeSameWidth();
						break;
					case 16:
                        this.Designer.Toolbar.MakeVerticalSpacingEqual();
						break;
					case 17:
                        this.Designer.Toolbar.MakeSameHeight();
						break;
					case 18:
                        this.Designer.Toolbar.MakeSameSize();
						break;
					case 19:
                        this.Designer.Toolbar.ItemContainerSameLabelWidth();
						break;
					case 20:
                        // Lock, hide and tab index mode are toggles. Each flips a designer flag
                        // and then sets the matching menu item's check state to the new value.
                        // Example: Locked goes from false to true and mnuFmtLock is shown checked.
                        this.Designer.Locked = !this.Designer.Locked;
						this.GetBOSBarManagerData().SetBarItemProperty("mnuFmtLock", Enu_BarItemProperty.IsCheck, this.Designer.Locked);
						break;
					case 21:
                        this.Designer.IsHideMode = !this.Designer.IsHideMode;
						this.GetBOSBarManagerData().SetBarItemProperty("mnuFmtHide", Enu_BarItemProperty.IsCheck, this.Designer.IsHideMode);
						break;
					case 22:
                        this.Designer.IsDesignTabIndexMode = !this.Designer.IsDesignTabIndexMode;
						this.GetBOSBarManagerData().SetBarItemProperty("mnuFmtTabIndex", Enu_BarItemProperty.IsCheck, this.Designer.IsDesignTabIndexMode);
						break;
					case 23:
                        this.Designer.Toolbar.BringToFront();
						break;
					case 24:
                        this.Designer.Toolbar.SendToBack();
						break;
					case 25:
						// Actions 25 to 34 call protected virtual methods that are empty in this
						// class, so they only take effect in a subclass that overrides them.
						this.TestBill();
						break;
					case 26:
						this.TestList();
						break;
					case 27:
						this.PublishForm();
						break;
					case 28:
						this.OutPutSQL();
						break;
					case 30:
						this.SetInputIndex();
						break;
					case 31:
						this.SetListIndex();
						break;
					case 32:
						this.NetworkCtrlDefine();
						break;
					case 33:
						this.PermissionCtrlSet();
						break;
					case 34:
						this.MakePack();
						break;
					case 35:
                        this.Designer.Toolbar.AlignCenters();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns null here. Subclasses return the bar data that menu toggles and enable states
		/// are written to, and only ResetRedoUndoState checks the result for null.
		/// </summary>
		public virtual Kingdee.BOS.WinForm.Ctrl.BOSBarManagerData GetBOSBarManagerData()
		{
			return null;
		}

		/// <summary>
		/// Sets enable states from the current selection and the lock. Alignment, spacing and
		/// sizing items need at least two selected controls and no lock, while bring to front, send
		/// to back and delete need only one. Example: one control selected while unlocked disables
		/// the format items and enables the other three; while locked, all of them are disabled.
		/// </summary>
		protected virtual void DoFormatToolItemsEnable()
		{
			bool locked = this.Designer.Locked;
			int count = this.Designer.getSelection().getCount();
			// Example: a count of 1 gives severalSelected false and anySelected true.
			bool severalSelected = count >= 2;
			bool anySelected = count >= 1;
			Kingdee.BOS.WinForm.Ctrl.BOSBarManagerData barData = this.GetBOSBarManagerData();
			string[] formatItemNames = new string[]
			{
				"mnuFmtAligLeft",
				"mnuFmtAligRight",
				"mnuFmtAligCenterH",
				"mnuFmtEquHori",
				"mnuFmtAddHorizontalSpacing",
				"mnuFmtRemoveHorizontalSpacing",
				"mnuFmtAligTop",
				"mnuFmtAligBottom",
				"mnuFmtAligCenterV",
				"mnuFmtEquVerti",
				"mnuFmtAddVerticalSpacing",
				"mnuFmtRemoveVerticalSpacing",
				"mnuFmtEquWidth",
				"mnuFmtEquHeight",
				"mnuFmtEquBoth",
				"mnuFmtEquLabelWidth",
				"mnuFormatY"
			};
			// One flag covers all seventeen alignment and sizing items. It is true only when two
			// or more controls are selected and the designer is unlocked.
			bool editValue = severalSelected && !locked;
			foreach (string barItemName in formatItemNames)
			{
				barData.SetBarItemProperty(barItemName, Enu_BarItemProperty.IsEnable, editValue);
			}
            // This overwrites the value the loop set. Equal label width also needs the primary
            // selected control to be a KDItemContainer, so with two plain controls selected it
            // stays disabled.
            barData.SetBarItemProperty("mnuFmtEquLabelWidth", Enu_BarItemProperty.IsEnable, editValue && this.Designer.getSelection().getPrimaryControl() is KDItemContainer);
            barData.SetBarItemProperty("mnuFmtBringToFront", Enu_BarItemProperty.IsEnable, anySelected && !locked);
            barData.SetBarItemProperty("mnuFmtSendToBack", Enu_BarItemProperty.IsEnable, anySelected && !locked);
            barData.SetBarItemProperty("mnuEditDel", Enu_BarItemProperty.IsEnable, anySelected && !locked);
		}

		/// <summary>
		/// Turns the undo and redo menu items on or off, and does nothing when there is no bar
		/// data.
		/// </summary>
		protected virtual void ResetRedoUndoState(bool canUndo, bool canRedo)
		{
			Kingdee.BOS.WinForm.Ctrl.BOSBarManagerData barData = this.GetBOSBarManagerData();
			if (barData != null)
			{
				barData.SetBarItemProperty("mnuUndo", Enu_BarItemProperty.IsEnable, canUndo);
				barData.SetBarItemProperty("mnuRedo", Enu_BarItemProperty.IsEnable, canRedo);
			}
		}

		protected virtual void VGridActiveToDesign(object sender, VGridActiveToDesignArgs e)
		{
		}

		/// <summary>
		/// Copies the undo history's new state onto the undo and redo menu items through
		/// ResetRedoUndoState.
		/// </summary>
		protected virtual void UndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e)
		{
			this.ResetRedoUndoState(e.CanUndo, e.CanRedo);
		}

		protected virtual void SmartTagClicked(object sender, SmartTagClickArg e)
		{
		}

		protected virtual void SelectionChanged(object sender, System.EventArgs e)
		{
		}

		protected virtual void RequestTypeDefaultSize(object sender, RequestTypeDefaultSizeEventArgs e)
		{
		}

		protected virtual void QueryCanAdded(object sender, QueryAddedArgs e)
		{
		}

		protected virtual void PrepareCreateItemOnPropertyGrid(object sender, PrepareCreateItemOnPropertyGridArgs e)
		{
		}

		protected virtual void PrepareCreateItemOnGrid(object sender, PrepareCreateItemOnGridArgs e)
		{
		}

		protected virtual void PrepareCopyControl(object sender, PrepareCopyControlEventArgs e)
		{
		}

		protected virtual void PrepareAddControl(object sender, PrepareAddControlEventArgs e)
		{
		}

		protected virtual void ItemContainerLabelWidthChanged(object sender, ItemContainerLabelWidthChangedArgs e)
		{
		}

		protected virtual void GridActiveToDesign(object sender, GridActiveToDesignArgs e)
		{
		}

		protected virtual void ControlTextChanged(object sender, System.EventArgs e)
		{
		}

		protected virtual void ControlTabIndexChanged(object sender, ControlTabIndexChangedArgs e)
		{
		}

		protected virtual void ControlPositionChanged(object sender, ControlPositionChangedArgs e)
		{
		}

		protected virtual void ControlBeforeRemove(object sender, ControlBeforeRemoveArgs e)
		{
		}

		protected virtual void CommandRemoveUnExecute(object sender, CommandRemoveArgs e)
		{
		}

		protected virtual void CommandRemoveExecute(object sender, CommandRemoveArgs e)
		{
		}

		protected virtual void CommandAddUnExecute(object sender, CommandAddArgs e)
		{
		}

		protected virtual void CommandAddExecute(object sender, CommandAddArgs e)
		{
		}

		/// <summary>
		/// These action methods are empty here. All of them except EditFieldProperty are reached
		/// from OnBarItemClick, and subclasses supply the work.
		/// </summary>
		protected virtual void OutPutSQL()
		{
		}

		protected virtual void PublishForm()
		{
		}

		protected virtual void TestBill()
		{
		}

		protected virtual void TestList()
		{
		}

		protected virtual void SetListIndex()
		{
		}

		protected virtual void SetInputIndex()
		{
		}

		protected virtual void EditFieldProperty()
		{
		}

		protected virtual void NetworkCtrlDefine()
		{
		}

		protected virtual void PermissionCtrlSet()
		{
		}

		protected virtual void MakePack()
		{
		}
	}
}
