/*
 * Test designer that hosts one design panel, exposes a ToolStrip bar and its buttons, and answers
 * the designer's add, copy, model and default-size events. Tests drive it by name through Click
 * and SetItemsEnabled, and read the control made by the last add through Created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.Tests
{
    /// <summary>
    /// A host's AbstractFormDesigner subclass: its bar is a ToolStrip, and it creates and copies
    /// controls as the events ask.
    /// </summary>
    public class TestDesigner : AbstractFormDesigner
    {
        /// <summary>
        /// Carries the buttons that GetBOSBarManagerData hands to the designer; Item looks buttons
        /// up here by name.
        /// </summary>
        public readonly ToolStrip Bar = new ToolStrip();
        private readonly Designer designer;
        public Control Created;

        public TestDesigner(Control panel)
        {
            // Each button's Name is what Item and Bar.Items use to find it.
            foreach (string name in new[] { "mnuUndo", "mnuRedo", "mnuFmtAligLeft", "mnuFmtEquLabelWidth", "mnuFmtBringToFront", "mnuEditDel", "mnuFmtLock", "mnuFmtHide", "mnuFmtTabIndex" })
            {
                Bar.Items.Add(new ToolStripButton(name) { Name = name });
            }
            AddDesignPanel(panel, null);
            // AddDesignPanel registers the panel in designerMap, so the Designer it created can be
            // read back from there.
            designer = (Designer)designerMap[panel];
        }

        public override Designer Designer
        {
            get { return designer; }
        }

        public override BOSBarManagerData GetBOSBarManagerData()
        {
            return new BOSBarManagerData(Bar);
        }

        public ToolStripButton Item(string name)
        {
            return (ToolStripButton)Bar.Items[name];
        }

        public void Click(string name)
        {
            // Goes through the same item-click handler the bar uses, picking the command by name.
            OnBarItemClick(this, new BarItemClickEventArgs(name));
        }

        public void SetItemsEnabled()
        {
            DoFormatToolItemsEnable();
        }

        public PopupMenu Menu
        {
            get { return popupMenu; }
        }

        protected override void PrepareAddControl(object sender, PrepareAddControlEventArgs e)
        {
            // Uses the requested bounds and the create data as label text, and keeps the control
            // in Created so a test can inspect what was added.
            Created = new KDLabel { Name = "new" + e.CreateType, Bounds = e.Bounds, Text = Convert.ToString(e.CreateData) };
            Designer.add(Created, e.Parent, e.Para);
        }

        protected override void PrepareCopyControl(object sender, PrepareCopyControlEventArgs e)
        {
            // Makes the copy with the component type's parameterless constructor, so only such
            // types can be copied here.
            Control copy = (Control)Activator.CreateInstance(e.Component.GetType());
            copy.Name = e.Component.Name + "Copy";
            copy.Text = e.Component.Text;
            copy.Bounds = e.Bounds;
            Designer.add(copy, e.Parent, null);
            // Setting NewComponent passes the copy back to the designer.
            e.NewComponent = copy;
        }

        protected override void GetModelInfo(object sender, ModelInfoArgs e)
        {
            e.Model = "model";
        }

        protected override void RequestTypeDefaultSize(object sender, RequestTypeDefaultSizeEventArgs e)
        {
            // Every control type gets the same 50 by 20 default size.
            e.Size = new Size(50, 20);
        }
    }
}
