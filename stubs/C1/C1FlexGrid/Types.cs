// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): the enums, event arguments, delegates,
// cell styles, cell ranges, filters and print settings that the grid's callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None }
    public enum AllowMergingEnum { None, FixedOnly, Spill }
    public enum AllowSortingEnum { None, SingleColumn }
    public enum CheckEnum { None, Checked, Unchecked }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { None, Light, Heavy }
    public enum HighLightEnum { Never, Always }
    public enum ImageAlignEnum { CenterCenter }
    public enum KeyActionEnum { None, MoveDown, MoveAcross }
    public enum TextAlignEnum { GeneralCenter, LeftCenter, CenterCenter }
    public enum FileFormatEnum { TextComma, Excel }
    public enum ConditionOperator { Contains }
    [Flags] public enum EditFlags { None = 0, EditOnRequest = 1, All = 0xFF }
    [Flags] public enum FileFlags { None = 0, AsDisplayed = 1, IncludeFixedCells = 2 }
    [Flags] public enum PrintGridFlags { None = 0, FitToPage = 1, ShowPreviewDialog = 2 }
    [Flags] public enum SortFlags { None = 0, Ascending = 1, Descending = 2 }
    [Flags] public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, Simple = 3, Leaf = 4 }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public class ValidateEditEventArgs : RowColEventArgs
    {
        public ValidateEditEventArgs(int row, int col) : base(row, col) { }
    }

    public class KeyEditEventArgs : KeyEventArgs
    {
        public KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
    }

    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col) { Col = col; }
        public int Col { get; }
    }

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange newRange) { NewRange = newRange; }
        public CellRange NewRange { get; }
    }

    public class OwnerDrawCellEventArgs : EventArgs
    {
        public OwnerDrawCellEventArgs(Graphics g, int row, int col, Rectangle bounds) { Graphics = g; Row = row; Col = col; Bounds = bounds; }
        public Graphics Graphics { get; }
        public int Row { get; }
        public int Col { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);
    public delegate void SortColEventHandler(object sender, SortColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    /// <summary>A named set of colours and font; unset parts fall back to the grid's defaults.</summary>
    public class CellStyle
    {
        internal CellStyle(string name) { Name = name; }
        public string Name { get; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    public class CellStyleCollection
    {
        readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);
        internal readonly CellStyle Normal, Fixed;

        internal CellStyleCollection()
        {
            Normal = Add("Normal");
            Normal.BackColor = SystemColors.Window;
            Normal.ForeColor = SystemColors.WindowText;
            Fixed = Add("Fixed");
            Fixed.BackColor = SystemColors.Control;
            Fixed.ForeColor = SystemColors.ControlText;
        }

        /// <summary>Returns the style of that name, made on first use, so names round-trip.</summary>
        public CellStyle Add(string name)
        {
            if (!_styles.TryGetValue(name, out CellStyle s))
                _styles[name] = s = new CellStyle(name);
            return s;
        }

        public CellStyle Add(string name, CellStyle basedOn)
        {
            CellStyle s = Add(name);
            s.BackColor = basedOn.BackColor;
            s.ForeColor = basedOn.ForeColor;
            s.Font = basedOn.Font;
            return s;
        }
    }

    /// <summary>A block of cells of one grid.</summary>
    public struct CellRange
    {
        readonly C1FlexGridBase _grid;
        public int r1, c1, r2, c2;

        internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid; r1 = row1; c1 = col1; r2 = row2; c2 = col2;
        }

        /// <summary>Reads the top-left cell; a write fills every cell of the range.</summary>
        public object Data
        {
            get { return _grid[r1, c1]; }
            set { C1FlexGridBase g = _grid; ForEach((r, c) => g[r, c] = value); }
        }

        public CellStyle Style { set { C1FlexGridBase g = _grid; ForEach((r, c) => g.SetCellStyle(r, c, value)); } }

        void ForEach(Action<int, int> a)
        {
            for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                    a(r, c);
        }
    }

    public class Condition
    {
        public ConditionOperator Operator { get; set; }
        public object Parameter { get; set; }
    }

    /// <summary>A column filter: keeps rows whose shown text contains the parameter.</summary>
    public class ConditionFilter
    {
        public Condition Condition1 { get; } = new Condition();

        internal bool Keeps(string text)
        {
            string p = Convert.ToString(Condition1.Parameter) ?? "";
            return text.IndexOf(p, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }

    /// <summary>Print settings of a grid; its PrintDocument prints the grid's rows page by page.</summary>
    public class GridPrinter
    {
        PrintPreviewDialog _preview;

        internal GridPrinter(PrintDocument doc) { PrintDocument = doc; }
        public PrintDocument PrintDocument { get; }
        public Font HeaderFont { get; set; } = new Font("Arial", 12, FontStyle.Bold);
        public Font FooterFont { get; set; } = new Font("Arial", 8);
        public PrintPreviewDialog PrintPreviewDialog => _preview ?? (_preview = new PrintPreviewDialog { Document = PrintDocument });
    }

    /// <summary>A row's detail: a grid of the row's child rows through its table's relation.</summary>
    public class C1FlexGridRowDetail : C1FlexGrid
    {
        /// <summary>Binds to the child rows of the parent grid's row and is as tall as they are.</summary>
        internal void Setup(C1FlexGridBase parent, int row)
        {
            System.Data.DataRowView item = (System.Data.DataRowView)parent.Rows[row]._item;
            DataSource = item.CreateChildView(item.Row.Table.ChildRelations[0]);
            AutoSizeCols();
            Height = Rows.Count * Rows.DefaultSize + 2;
        }
    }

    /// <summary>Outline settings: the column that shows the tree and the level shown open.</summary>
    public class GridTree
    {
        readonly C1FlexGridBase _grid;
        internal GridTree(C1FlexGridBase grid) { _grid = grid; }
        public int Column { get; set; } = -1;
        public TreeStyleFlags Style { get; set; }

        /// <summary>Opens the nodes above the level and closes those at or below it.</summary>
        public void Show(int level)
        {
            foreach (Row r in _grid.Rows)
                if (r.IsNode)
                    r.Node.Collapsed = r.Node.Level >= level;
            _grid.Changed();
        }
    }

    public class Node
    {
        internal Node(Row row) { Row = row; }
        internal Row Row { get; }
        internal bool Collapsed;
        public int Level { get; set; }
    }
}
