using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.Component;
using Kingdee.BOS.WinForm.Ctrl;

namespace Example
{
    /// <summary>
    /// The host's main window: a toolbar of the designer's bar items, a toolbox, and the designed
    /// form on a FormDesignerPanel.
    /// </summary>
    public class MainForm : Form
    {
        private static readonly string[][] Items =
        {
            new[] { "mnuUndo", "Undo" }, new[] { "mnuRedo", "Redo" },
            new[] { "mnuFmtAligLeft", "Left" }, new[] { "mnuFmtAligRight", "Right" }, new[] { "mnuFmtAligTop", "Top" },
            new[] { "mnuFmtAligBottom", "Bottom" }, new[] { "mnuFmtAligCenterH", "Middle" }, new[] { "mnuFmtAligCenterV", "Center" },
            new[] { "mnuFmtEquWidth", "Width" }, new[] { "mnuFmtEquHeight", "Height" }, new[] { "mnuFmtEquBoth", "Size" },
            new[] { "mnuFmtEquHori", "H=" }, new[] { "mnuFmtEquVerti", "V=" },
            new[] { "mnuFmtAddHorizontalSpacing", "H+" }, new[] { "mnuFmtRemoveHorizontalSpacing", "H-" },
            new[] { "mnuFmtAddVerticalSpacing", "V+" }, new[] { "mnuFmtRemoveVerticalSpacing", "V-" },
            new[] { "mnuFormatY", "V4" }, new[] { "mnuFmtEquLabelWidth", "Label width" },
            new[] { "mnuFmtLock", "Lock" }, new[] { "mnuFmtHide", "Hide" }, new[] { "mnuFmtTabIndex", "Tab order" },
            new[] { "mnuFmtBringToFront", "Front" }, new[] { "mnuFmtSendToBack", "Back" }, new[] { "mnuEditDel", "Delete" },
        };

        private readonly ExampleDesigner designer;

        public MainForm()
        {
            Text = "Form designer example";
            Size = new Size(900, 640);

            FormContainer designed = new FormContainer { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Bounds = new Rectangle(10, 10, 620, 460), BackColor = SystemColors.Control };
            FillDesignedForm(designed);
            FormDesignerPanel surface = new FormDesignerPanel { Dock = DockStyle.Fill };
            surface.Add(designed);
            designed.Show();
            surface.SetSelected(true);

            ListBox toolbox = new ListBox { Dock = DockStyle.Left, Width = 120 };
            toolbox.Items.AddRange(ExampleDesigner.Kinds);

            ToolStrip bar = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
            foreach (string[] item in Items)
            {
                ToolStripButton button = new ToolStripButton(item[1]) { Name = item[0] };
                button.Click += delegate { designer.BarItemClick(button.Name); };
                bar.Items.Add(button);
            }

            Controls.Add(surface);
            Controls.Add(toolbox);
            Controls.Add(bar);

            designer = new ExampleDesigner(designed, bar);
            toolbox.MouseDown += (s, e) =>
            {
                int index = toolbox.IndexFromPoint(e.Location);
                if (index >= 0)
                {
                    designer.Designer.setCreateType(index);
                    designer.Designer.setCreateData(ExampleDesigner.Kinds[index]);
                    toolbox.DoDragDrop(ExampleDesigner.Kinds[index], DragDropEffects.Copy);
                }
            };
        }

        private static void FillDesignedForm(Control form)
        {
            KDItemContainer item = new KDItemContainer { Name = "txtName", Bounds = new Rectangle(20, 20, 220, 22), LabelText = "Name", Control = new TextBox() };
            KDLabel label = new KDLabel { Name = "lblTitle", Bounds = new Rectangle(270, 20, 100, 20), Text = "Title" };
            KDPanel panel = new KDPanel { Name = "pnlMain", Bounds = new Rectangle(20, 60, 180, 100), BorderStyle = BorderStyle.FixedSingle };
            panel.Controls.Add(new KDLabel { Name = "lblInPanel", Bounds = new Rectangle(10, 10, 100, 20), Text = "In panel" });
            KDContainer group = new KDContainer { Name = "grpInfo", Bounds = new Rectangle(220, 60, 180, 100), Text = "Info" };
            group.ContentPanel.Controls.Add(new KDLabel { Name = "lblInGroup", Bounds = new Rectangle(10, 10, 100, 20), Text = "In group" });
            KDTableLayoutPanel table = new KDTableLayoutPanel { Name = "tblLayout", Bounds = new Rectangle(420, 60, 180, 100), ColumnCount = 2, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            KDFlowLayoutPanel flow = new KDFlowLayoutPanel { Name = "flwItems", Bounds = new Rectangle(20, 180, 180, 100), BorderStyle = BorderStyle.FixedSingle };
            KDSplitContainer split = new KDSplitContainer { Name = "splMain", Bounds = new Rectangle(220, 180, 180, 100), SplitterPosition = 80, BorderStyle = BorderStyle.FixedSingle };
            split.Panel1.Name = "splMain~Panel1";
            split.Panel2.Name = "splMain~Panel2";
            KDTabbedPane tabs = new KDTabbedPane { Name = "tabMain", Bounds = new Rectangle(420, 180, 180, 100) };
            tabs.TabPages.Add(new KDTabPage { Name = "tabPage1", Text = "First" });
            tabs.TabPages.Add(new KDTabPage { Name = "tabPage2", Text = "Second" });
            KDTable grid = new KDTable { Name = "grdLines", Bounds = new Rectangle(20, 300, 380, 100) };
            grid.Columns.Add("colCode", "Code");
            grid.Columns.Add("colName", "Name");
            KDSeparator separator = new KDSeparator { Name = "sepBottom", Bounds = new Rectangle(20, 420, 580, 6) };
            KDRect rect = new KDRect { Name = "rctFrame", Bounds = new Rectangle(420, 300, 180, 100) };
            form.Controls.AddRange(new Control[] { item, label, panel, group, table, flow, split, tabs, grid, separator, rect });
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (designer.Designer.overWnd.Focused && DesignerKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool DesignerKey(Keys keyData)
        {
            Kingdee.BOS.FormDesigner.SelectionManage selection = designer.Designer.getSelection();
            switch (keyData)
            {
                case Keys.Delete:
                    designer.Designer.Toolbar.DeleteSelect();
                    return true;
                case Keys.Left:
                    selection.moveLeft();
                    return true;
                case Keys.Up:
                    selection.moveUp();
                    return true;
                case Keys.Right:
                    selection.moveRight();
                    return true;
                case Keys.Down:
                    selection.moveDown();
                    return true;
                case Keys.Control | Keys.C:
                    selection.Copy();
                    return true;
                case Keys.Control | Keys.V:
                    selection.Paste();
                    return true;
                case Keys.Control | Keys.X:
                    // Cut keeps the controls, so the host deletes them after it.
                    selection.Cut();
                    designer.Designer.Toolbar.DeleteSelect();
                    return true;
                case Keys.Control | Keys.Z:
                    designer.Designer.Toolbar.Undo();
                    return true;
                case Keys.Control | Keys.Y:
                    designer.Designer.Toolbar.Redo();
                    return true;
            }
            return false;
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
