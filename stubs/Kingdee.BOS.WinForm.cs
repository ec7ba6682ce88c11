// Stand-in for the outside Kingdee.BOS.WinForm controls (Ctrl, Ctrl.MobileCtrl, CommonFilter),
// which can't be had: small working controls on System.Windows.Forms with only the members the
// designer calls and what a host needs to create and fill them.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;

namespace Kingdee.BOS.WinForm.Ctrl
{
    /// <summary>A control whose text is a LocaleValue; setting LocalText shows its text.</summary>
    public interface IKDControl
    {
        LocaleValue LocalText { get; set; }
    }

    public class KDLabel : Label, IKDControl
    {
        private LocaleValue localText = new LocaleValue();

        public LocaleValue LocalText
        {
            get
            {
                if (localText.ToString() != Text)
                {
                    localText = new LocaleValue(Text);
                }
                return localText;
            }
            set
            {
                localText = value ?? new LocaleValue();
                Text = localText.ToString();
            }
        }
    }

    /// <summary>
    /// A caption of LabelWidth on the left and its editor Control in the rest; it lays itself out
    /// again when the width, the editor or the caption changes.
    /// </summary>
    public class KDItemContainer : Panel, IKDControl
    {
        private readonly Label caption = new Label();
        private Control control;
        private int labelWidth = 80;
        private bool autoHeight;
        private LocaleValue localText = new LocaleValue();

        public KDItemContainer()
        {
            caption.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(caption);
        }

        public Control Control
        {
            get { return control; }
            set
            {
                if (control != null)
                {
                    Controls.Remove(control);
                }
                control = value;
                if (control != null)
                {
                    Controls.Add(control);
                }
                PerformLayout();
            }
        }

        public int LabelWidth
        {
            get { return labelWidth; }
            set
            {
                labelWidth = value;
                PerformLayout();
            }
        }

        /// <summary>The width the caption really has: LabelWidth, clipped to the container.</summary>
        public int RealLabelWidth
        {
            get { return caption.Width; }
        }

        public bool AutoHeight
        {
            get { return autoHeight; }
            set
            {
                autoHeight = value;
                PerformLayout();
            }
        }

        public string LabelText
        {
            get { return caption.Text; }
            set
            {
                caption.Text = value;
                Text = value;
                PerformLayout();
            }
        }

        public LocaleValue LocalText
        {
            get
            {
                if (localText.ToString() != LabelText)
                {
                    localText = new LocaleValue(LabelText);
                }
                return localText;
            }
            set
            {
                localText = value ?? new LocaleValue();
                LabelText = localText.ToString();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (autoHeight && control != null)
            {
                Height = control.Height;
            }
            caption.Bounds = new Rectangle(0, 0, Between(labelWidth, 0, Width), Height);
            if (control != null)
            {
                control.Bounds = new Rectangle(caption.Width, 0, Width - caption.Width, autoHeight ? control.Height : Height);
            }
            base.OnLayout(levent);
        }

        private static int Between(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }

    public class KDCheckBox : CheckBox
    {
    }

    public class KDRadioButton : RadioButton
    {
    }

    public class KDPanel : Panel
    {
        public bool IsDesign { get; set; }
    }

    /// <summary>A captioned group whose children live in its ContentPanel.</summary>
    public class KDContainer : Panel
    {
        private readonly Panel contentPanel = new Panel();

        public KDContainer()
        {
            contentPanel.Dock = DockStyle.Fill;
            Padding = new Padding(2, Font.Height + 2, 2, 2);
            Controls.Add(contentPanel);
        }

        public Panel ContentPanel
        {
            get { return contentPanel; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(2, 1), ForeColor);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    public class KDTabbedPane : XtraTabControl
    {
    }

    public class KDDoublePanel : XtraTabControl
    {
    }

    public class KDTabPage : XtraTabPage
    {
    }

    public class KDTable : GridControl
    {
    }

    public class KDPropertyGridExt : VGridControl
    {
    }

    /// <summary>A rectangle frame.</summary>
    public class KDRect : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }

    /// <summary>A horizontal line across the middle.</summary>
    public class KDSeparator : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
            }
        }
    }

    public class KDFlowLayoutPanel : FlowLayoutPanel
    {
        /// <summary>The most controls a row may hold; 0 for no limit.</summary>
        public int MaxCountPerRow { get; set; }
    }

    public class KDMobileEntry : KDFlowLayoutPanel
    {
    }

    public class KDTableLayoutPanel : TableLayoutPanel
    {
    }

    /// <summary>A list view whose items are laid out by its inner flow panel.</summary>
    public class KDMobileListview : Panel
    {
        private readonly KDFlowLayoutPanel listView = new KDFlowLayoutPanel();

        public KDMobileListview()
        {
            listView.Dock = DockStyle.Fill;
            Controls.Add(listView);
        }

        public KDFlowLayoutPanel ListView
        {
            get { return listView; }
        }
    }

    /// <summary>
    /// Two SplitGroupPanel halves with a 4-pixel splitter at SplitterPosition; side by side when
    /// Horizontal, one above the other otherwise.
    /// </summary>
    public class KDSplitContainer : Panel
    {
        private const int SplitterWidth = 4;
        private readonly SplitGroupPanel panel1 = new SplitGroupPanel();
        private readonly SplitGroupPanel panel2 = new SplitGroupPanel();
        private int splitterPosition = 100;
        private bool horizontal = true;

        public KDSplitContainer()
        {
            Controls.Add(panel1);
            Controls.Add(panel2);
        }

        public SplitGroupPanel Panel1
        {
            get { return panel1; }
        }

        public SplitGroupPanel Panel2
        {
            get { return panel2; }
        }

        public int SplitterPosition
        {
            get { return splitterPosition; }
            set
            {
                splitterPosition = value;
                PerformLayout();
            }
        }

        public bool Horizontal
        {
            get { return horizontal; }
            set
            {
                horizontal = value;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle r = ClientRectangle;
            if (horizontal)
            {
                panel1.Bounds = new Rectangle(0, 0, splitterPosition, r.Height);
                panel2.Bounds = new Rectangle(splitterPosition + SplitterWidth, 0, r.Width - splitterPosition - SplitterWidth, r.Height);
            }
            else
            {
                panel1.Bounds = new Rectangle(0, 0, r.Width, splitterPosition);
                panel2.Bounds = new Rectangle(0, splitterPosition + SplitterWidth, r.Width, r.Height - splitterPosition - SplitterWidth);
            }
            base.OnLayout(levent);
        }
    }

    /// <summary>A text box whose EditValue is a LocaleValue holding what is typed.</summary>
    public class KDMultiLangBox : TextBox
    {
        public LocaleValue EditValue
        {
            get { return new LocaleValue(Text); }
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    public enum Enu_BarItemProperty
    {
        IsEnable,
        IsCheck
    }

    /// <summary>The host's bar: enables or checks its items by name.</summary>
    public class BOSBarManagerData
    {
        private readonly ToolStrip bar;

        public BOSBarManagerData(ToolStrip bar)
        {
            this.bar = bar;
        }

        public void SetBarItemProperty(string barItemName, Enu_BarItemProperty property, object value)
        {
            ToolStripItem item = bar.Items[barItemName];
            if (item == null)
            {
                return;
            }
            if (property == Enu_BarItemProperty.IsEnable)
            {
                item.Enabled = (bool)value;
            }
            else if (item is ToolStripButton)
            {
                ((ToolStripButton)item).Checked = (bool)value;
            }
        }
    }

    public class BarItemClickEventArgs : System.EventArgs
    {
        public BarItemClickEventArgs(string barItemName)
        {
            BarItemName = barItemName;
        }

        public string BarItemName { get; private set; }
    }
}

namespace Kingdee.BOS.WinForm.Ctrl.MobileCtrl
{
    public class KDMobileExpandableListView : Kingdee.BOS.WinForm.Ctrl.KDSplitContainer
    {
    }
}

namespace Kingdee.BOS.WinForm.CommonFilter
{
    public class ConditionPanel : Panel
    {
    }
}
