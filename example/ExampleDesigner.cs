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
        public static readonly string[] Kinds = { "Label", "Text field", "Button", "Panel", "Group", "Separator", "Rectangle" };

        private readonly Designer designer;
        private readonly ToolStrip bar;
        private int created;

        public ExampleDesigner(Control designedForm, ToolStrip bar)
        {
            this.bar = bar;
            AddDesignPanel(designedForm, null);
            designer = (Designer)designerMap[designedForm];
            designer.registControlType(typeof(SimpleButton), typeof(WidgetButton));
            designer.setSize(designedForm.ClientSize);
            DoFormatToolItemsEnable();
        }

        public override Designer Designer
        {
            get { return designer; }
        }

        public void BarItemClick(string name)
        {
            if (name == "mnuEditDel")
            {
                designer.Toolbar.DeleteSelect();
                return;
            }
            OnBarItemClick(this, new BarItemClickEventArgs(name));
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
            Control copy = Create(Array.Find(Kinds, kind => Create(kind).GetType() == e.Component.GetType()) ?? Kinds[0]);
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
            Control control = Create(Kinds[e.CreateType]);
            e.Size = control.Size;
        }

        protected override void SmartTagClicked(object sender, SmartTagClickArg e)
        {
            e.SmartFormCaption = "Tasks";
            e.UserControl = new Label { Text = "Name: " + ((Control)sender).Name, Size = new Size(160, 30), BackColor = Color.LightYellow };
        }

        /// <summary>A new control of the kind, with a new name and a size of its own.</summary>
        private Control Create(string kind)
        {
            string name = "ctl" + (++created);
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
                case "Separator":
                    return new KDSeparator { Name = name, Size = new Size(150, 6) };
                case "Rectangle":
                    return new KDRect { Name = name, Size = new Size(100, 60) };
                default:
                    return new KDLabel { Name = name, Size = new Size(80, 20), Text = "Label" };
            }
        }
    }
}
