// Stand-in for the outside Kingdee.BOS.NotePrinting report controls, which can't be had: a ruled
// grid of cells with only the members the designer calls and what a host needs to fill it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.NotePrinting.ReportOne.Common.Utils
{
    public static class Util
    {
        /// <summary>Pixels to 0.1 mm at the screen's 96 dpi.</summary>
        public static int pixel2Lom(int pixel)
        {
            return (int)Math.Round(pixel * 254.0 / 96.0);
        }
    }
}

namespace Kingdee.BOS.NotePrinting.ReportOne.Form
{
    /// <summary>The grid's model: its size in 0.1 mm.</summary>
    public class DataGrid
    {
        private int widthLom;
        private int heightLom;

        public int getWidthLom()
        {
            return widthLom;
        }

        public void setWidthLom(int value)
        {
            widthLom = value;
        }

        public int getHeightLom()
        {
            return heightLom;
        }

        public void setHeightLom(int value)
        {
            heightLom = value;
        }
    }

    /// <summary>
    /// A ruled grid of cells. Points are taken in its parent's coordinates, as its Bounds are.
    /// </summary>
    public class KDDataGrid : Control
    {
        private const int BorderTolerance = 2;
        private readonly DataGrid dataGrid = new DataGrid();

        public KDDataGrid()
        {
            ColumnWidths = new int[] { 60, 60 };
            RowHeights = new int[] { 20, 20 };
            SelectedCell = new Point(-1, -1);
        }

        public DataGrid DataGrid
        {
            get { return dataGrid; }
        }

        public int[] ColumnWidths { get; set; }

        public int[] RowHeights { get; set; }

        /// <summary>Column and row of the selected cell; (-1,-1) when none is.</summary>
        public Point SelectedCell { get; private set; }

        public void SelectObject(MouseEventArgs e)
        {
            Point pt = new Point(e.X - Left, e.Y - Top);
            SelectedCell = new Point(IndexAt(ColumnWidths, pt.X), IndexAt(RowHeights, pt.Y));
            Invalidate();
        }

        /// <summary>
        /// Which border of the cell under the point lies under it: 1 left, 2 right, 4 top, 8
        /// bottom, 0 none.
        /// </summary>
        public int getDirectionByPoint(Point pt)
        {
            pt.Offset(-Left, -Top);
            int col = IndexAt(ColumnWidths, pt.X);
            int row = IndexAt(RowHeights, pt.Y);
            if (col < 0 || row < 0)
            {
                return 0;
            }
            int left = Start(ColumnWidths, col);
            int top = Start(RowHeights, row);
            if (pt.X - left <= BorderTolerance)
            {
                return 1;
            }
            if (left + ColumnWidths[col] - pt.X <= BorderTolerance)
            {
                return 2;
            }
            if (pt.Y - top <= BorderTolerance)
            {
                return 4;
            }
            if (top + RowHeights[row] - pt.Y <= BorderTolerance)
            {
                return 8;
            }
            return 0;
        }

        private static int Start(int[] sizes, int index)
        {
            int start = 0;
            for (int i = 0; i < index; i++)
            {
                start += sizes[i];
            }
            return start;
        }

        private static int IndexAt(int[] sizes, int offset)
        {
            int start = 0;
            for (int i = 0; i < sizes.Length; i++)
            {
                if (offset >= start && offset < start + sizes[i])
                {
                    return i;
                }
                start += sizes[i];
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SelectedCell.X >= 0 && SelectedCell.Y >= 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, Start(ColumnWidths, SelectedCell.X), Start(RowHeights, SelectedCell.Y), ColumnWidths[SelectedCell.X], RowHeights[SelectedCell.Y]);
            }
            int width = Start(ColumnWidths, ColumnWidths.Length);
            int height = Start(RowHeights, RowHeights.Length);
            for (int i = 0; i <= ColumnWidths.Length; i++)
            {
                e.Graphics.DrawLine(Pens.Black, Start(ColumnWidths, i), 0, Start(ColumnWidths, i), height);
            }
            for (int i = 0; i <= RowHeights.Length; i++)
            {
                e.Graphics.DrawLine(Pens.Black, 0, Start(RowHeights, i), width, Start(RowHeights, i));
            }
        }
    }
}
