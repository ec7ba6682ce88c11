using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kingdee.BOS.FormDesigner;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;

namespace Example
{
    /// <summary>
    /// The host's designer: it creates and copies the controls the designer asks for, sizes them
    /// per kind, keeps the bar in step with the selection and fills the smart tag.
    /// </summary>
    public class ExampleDesigner : AbstractFormDesigner
    {
        public static readonly string[] Kinds = { "Label", "Text field", "Button", "Panel", "Group", "Table layout", "Flow", "Split", "Tabs", "Table", "Separator", "Rectangle", "Text area" };

        private static int created;

        private readonly Designer designer;
        private readonly ToolStrip bar;

        /// <summary>
        /// The overlay goes on the surface over the designed form, which sits at X = 0 on it, since
        /// the designer offsets its in-place editors by the overlay's Y alone.
        /// </summary>
        public ExampleDesigner(Control surface, Control designedForm, ToolStrip bar)
        {
            this.bar = bar;
            AddDesignPanel(surface, designedForm);
            designer = (Designer)designerMap[surface];
            designer.registControlType(typeof(SimpleButton), typeof(WidgetButton));
            designer.registControlType(typeof(TextBox), typeof(WidgetTextArea));
            // AddDesignPanel made the widgets before the button's and text area's widget types
            // were known.
            designer.syncByControls();
            DoFormatToolItemsEnable();
            designer.Toolbar.getCommandList().initUndoRedoAction();
        }

        public override Designer Designer
        {
            get { return designer; }
        }

        /// <summary>
        /// Runs a bar item, then brings the items' states up to date, as a lock changes them. Mono's
        /// tab control takes the focus when its selected page changes, as a delete, undo or redo
        /// can make it do, so the overlay gets back the focus it had.
        /// </summary>
        public void BarItemClick(string name)
        {
            bool focused = designer.overWnd.Focused;
            if (name == "mnuEditDel")
            {
                designer.Toolbar.DeleteSelect();
            }
            else
            {
                OnBarItemClick(this, new BarItemClickEventArgs(name));
            }
            DoFormatToolItemsEnable();
            if (focused)
            {
                designer.overWnd.Focus();
            }
        }

        /// <summary>The Delete key and Ctrl+X delete only while the bar's Delete is enabled.</summary>
        public bool CanDelete
        {
            get { return bar.Items["mnuEditDel"].Enabled; }
        }

        public override BOSBarManagerData GetBOSBarManagerData()
        {
            return new BOSBarManagerData(bar);
        }

        protected override void SelectionChanged(object sender, EventArgs e)
        {
            DoFormatToolItemsEnable();
        }

        protected override void PrepareAddControl(object sender, PrepareAddControlEventArgs e)
        {
            Control control = Create(Kinds[e.CreateType]);
            control.Bounds = e.Bounds;
            designer.add(control, e.Parent, e.Para);
        }

        protected override void PrepareCopyControl(object sender, PrepareCopyControlEventArgs e)
        {
            Control copy = Create(Kinds[e.Component.Tag is int ? (int)e.Component.Tag : 0]);
            copy.Text = e.Component.Text;
            copy.Bounds = e.Bounds;
            designer.add(copy, e.Parent, null);
            e.NewComponent = copy;
        }

        protected override void GetModelInfo(object sender, ModelInfoArgs e)
        {
            e.Model = designer;
        }

        protected override void RequestTypeDefaultSize(object sender, RequestTypeDefaultSizeEventArgs e)
        {
            using (Control control = Create(Kinds[e.CreateType]))
            {
                e.Size = control.Size;
            }
        }

        protected override void SmartTagClicked(object sender, SmartTagClickArg e)
        {
            e.SmartFormCaption = "Tasks";
            e.UserControl = new Label { Text = "Name: " + ((Control)sender).Name, Size = new Size(160, 30), BackColor = Color.LightYellow };
        }

        /// <summary>
        /// A new control of the kind, with a new name and a size of its own; its Tag keeps the kind.
        /// </summary>
        public static Control Create(string kind)
        {
            Control control = NewControl(kind, "ctl" + (++created));
            control.Tag = Array.IndexOf(Kinds, kind);
            return control;
        }

        private static Control NewControl(string kind, string name)
        {
            switch (kind)
            {
                case "Text field":
                    return new KDItemContainer { Name = name, Size = new Size(200, 22), LabelText = "Field", Control = new TextBox() };
                case "Button":
                    return new SimpleButton { Name = name, Size = new Size(80, 25), Text = "Button" };
                case "Panel":
                    return new KDPanel { Name = name, Size = new Size(150, 100), BorderStyle = BorderStyle.FixedSingle };
                case "Group":
                    return new KDContainer { Name = name, Size = new Size(150, 100), Text = "Group" };
                case "Table layout":
                    KDTableLayoutPanel table = new KDTableLayoutPanel { Name = name, Size = new Size(180, 100), ColumnCount = 2, RowCount = 2 };
                    table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
                    table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
                    table.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
                    table.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
                    return table;
                case "Flow":
                    return new KDFlowLayoutPanel { Name = name, Size = new Size(180, 100), BorderStyle = BorderStyle.FixedSingle };
                case "Split":
                    KDSplitContainer split = new KDSplitContainer { Name = name, Size = new Size(180, 100), SplitterPosition = 80, BorderStyle = BorderStyle.FixedSingle };
                    split.Panel1.Name = name + "~Panel1";
                    split.Panel2.Name = name + "~Panel2";
                    return split;
                case "Tabs":
                    KDTabbedPane tabs = new KDTabbedPane { Name = name, Size = new Size(180, 100) };
                    tabs.TabPages.Add(new KDTabPage { Name = name + "Page1", Text = "First" });
                    tabs.TabPages.Add(new KDTabPage { Name = name + "Page2", Text = "Second" });
                    return tabs;
                case "Table":
                    KDTable grid = new KDTable { Name = name, Size = new Size(190, 100) };
                    grid.Columns.Add("colCode", "Code");
                    grid.Columns.Add("colName", "Name");
                    return grid;
                case "Separator":
                    return new KDSeparator { Name = name, Size = new Size(150, 6) };
                case "Rectangle":
                    return new KDRect { Name = name, Size = new Size(100, 60) };
                case "Text area":
                    return new TextBox { Name = name, Size = new Size(150, 40), Multiline = true, Text = "Text" };
                default:
                    return new KDLabel { Name = name, Size = new Size(80, 20), Text = "Label" };
            }
        }
    }
}
