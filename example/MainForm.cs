/*
 * Builds the host window and routes input into the designer. The constructor fills a non-top-level
 * FormContainer with one control of each kind and puts it on a FormDesignerPanel. It then adds a
 * toolbox list and a ToolStrip with one button per bar item name, and only after that creates the
 * ExampleDesigner over them. Toolbox drags start creation of the picked kind. While the designer's
 * overlay has the focus, ProcessCmdKey turns keys into selection moves, clipboard calls and bar
 * item clicks.
 */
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
        /// <summary>
        /// Each pair is a bar item name and its caption. The name becomes the button's Name, so the
        /// bar can be searched by name, as CanDelete and BOSBarManagerData do.
        /// </summary>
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
            Size = new Size(900, 750);

            // X is 0 because the designer offsets its in-place editors by the overlay's Y alone.
            FormContainer designed = new FormContainer { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Bounds = new Rectangle(0, 10, 620, 520), BackColor = SystemColors.Control };
            FillDesignedForm(designed);
            FormDesignerPanel surface = new FormDesignerPanel { Dock = DockStyle.Fill };
            surface.Add(designed);
            // A form with TopLevel false stays hidden inside its parent until Show is called.
            designed.Show();
            surface.SetSelected(true);

            ListBox toolbox = new ListBox { Dock = DockStyle.Left, Width = 120 };
            toolbox.Items.AddRange(ExampleDesigner.Kinds);

            ToolStrip bar = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
            foreach (string[] item in Items)
            {
                ToolStripButton button = new ToolStripButton(item[1]) { Name = item[0] };
                // The handler reads the designer field when clicked. That field is only set
                // further down, after all the buttons exist.
                button.Click += delegate { designer.BarItemClick(button.Name); };
                bar.Items.Add(button);
            }

            // Docking runs from the last added control back to the first. The bar (ToolStrip docks
            // Top by default) and the toolbox therefore take their edges first, and the Fill
            // surface gets what is left.
            Controls.Add(surface);
            Controls.Add(toolbox);
            Controls.Add(bar);

            // Created last because it is handed the finished surface, the designed form and the
            // bar, and CanDelete reads bar.Items["mnuEditDel"].
            designer = new ExampleDesigner(surface, designed, bar);
            toolbox.MouseDown += (s, e) =>
            {
                // IndexFromPoint gives -1 over the empty area below the items, and then no drag
                // starts.
                int index = toolbox.IndexFromPoint(e.Location);
                if (index >= 0)
                {
                    // The index is the kind's position in Kinds, the same array ExampleDesigner
                    // indexes with e.CreateType.
                    designer.Designer.setCreateType(index);
                    designer.Designer.setCreateData(ExampleDesigner.Kinds[index]);
                    // DoDragDrop runs a modal loop on the UI thread, which needs the STA thread
                    // set up on Main.
                    toolbox.DoDragDrop(ExampleDesigner.Kinds[index], DragDropEffects.Copy);
                }
            };
        }

        /// <summary>Puts one control of each kind on the designed form, a label inside the containers.</summary>
        private static void FillDesignedForm(Control form)
        {
            for (int i = 0; i < ExampleDesigner.Kinds.Length; i++)
            {
                Control control = ExampleDesigner.Create(ExampleDesigner.Kinds[i]);
                // Three controls per row, 205 pixels apart, with rows 110 pixels apart. For
                // example, i = 4 gives (215, 130), and the thirteenth kind (i = 12) gives (10,
                // 460).
                control.Location = new Point(10 + (i % 3) * 205, 20 + (i / 3) * 110);
                form.Controls.Add(control);
                // A Group keeps its children in ContentPanel, so its label goes there; the other
                // kinds take the label directly.
                Control container = control is KDContainer ? ((KDContainer)control).ContentPanel : control;
                if (control is KDPanel || control is KDContainer || control is KDFlowLayoutPanel)
                {
                    container.Controls.Add(ExampleDesigner.Create("Label"));
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys are taken only while the overlay has the focus, so typing in other controls
            // goes on as usual. A true result stops WinForms from handling the key further.
            if (designer.Designer.overWnd.Focused && DesignerKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool DesignerKey(Keys keyData)
        {
            // The selection is fetched once, before the key is matched.
            Kingdee.BOS.FormDesigner.SelectionManage selection = designer.Designer.getSelection();
            switch (keyData)
            {
                case Keys.Delete:
                    if (designer.CanDelete)
                    {
                        designer.BarItemClick("mnuEditDel");
                    }
                    // Delete is consumed even while the bar's Delete is disabled, so it does
                    // nothing instead of reaching other handlers.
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
                // keyData must match exactly, so Ctrl+Shift+C or Ctrl+Alt+C falls through to the
                // base handling.
                case Keys.Control | Keys.C:
                    selection.Copy();
                    return true;
                case Keys.Control | Keys.V:
                    selection.Paste();
                    return true;
                case Keys.Control | Keys.X:
                    // Cut keeps the controls, so the host deletes them after it.
                    if (designer.CanDelete)
                    {
                        selection.Cut();
                        designer.BarItemClick("mnuEditDel");
                    }
                    return true;
                // Undo and Redo use the same bar item names as their buttons, so they take the
                // same path as a button click.
                case Keys.Control | Keys.Z:
                    designer.BarItemClick("mnuUndo");
                    return true;
                case Keys.Control | Keys.Y:
                    designer.BarItemClick("mnuRedo");
                    return true;
            }
            // Any other key goes back to ProcessCmdKey, which passes it to the base class.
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
