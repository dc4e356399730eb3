// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid.C1FlexGridBase): drawing, scrolling, the
// cursor cell and its events, mouse and keys, check boxes, the outline tree and cell editing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GridRow = C1.Win.C1FlexGrid.Row;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        const int Indent = 14;
        readonly VScrollBar _vs = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        readonly HScrollBar _hs = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        readonly List<GridRow> _scroll = new List<GridRow>();
        readonly HashSet<Control> _hooked = new HashSet<Control>();
        int _row = -1, _col = -1, _mouseRow = -1, _mouseCol = -1, _top, _left;
        bool _dirty = true, _finishing;
        Control _editor;
        int _er = -1, _ec = -1, _sortCol = -1;
        bool _sortDescending;
        TextBox _textBox;
        ComboBox _comboBox;
        C1FlexGridRowDetail _detail;
        GridRow _detailOf;

        public event RowColEventHandler BeforeEdit, StartEdit, SetupEditor, AfterEdit, CellChanged, CellChecked;
        public event RowColEventHandler MouseEnterCell, RowValidating, BeforeDeleteRow;
        public event ValidateEditEventHandler ValidateEdit;
        public event KeyEditEventHandler KeyDownEdit, KeyUpEdit;
        public event SortColEventHandler AfterSort;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event RangeEventHandler AfterScroll;
        public event EventHandler EnterCell, LeaveCell, RowColChange, AfterFilter;

        void InitView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = SystemColors.Window;
            Controls.Add(_vs);
            Controls.Add(_hs);
            _vs.Scroll += (s, e) => ScrollTo(e.NewValue, _left);
            _hs.Scroll += (s, e) => ScrollTo(_top, e.NewValue);
        }

        public int Row { get { return _row; } set { Select(value, _col); } }
        public int Col { get { return _col; } set { Select(_row, value); } }
        public int MouseRow => _mouseRow;
        public int MouseCol => _mouseCol;

        /// <summary>The control editing the cell now (null when no cell is being edited).</summary>
        public Control Editor { get { return _editor; } set { _editor = value; } }

        /// <summary>Marks the layout stale and repaints.</summary>
        internal void Changed()
        {
            _dirty = true;
            Invalidate();
        }

        internal void ClampCursor()
        {
            if (_row >= _rows.Count || _col >= _cols.Count || _row < 0 && _rows.Count > _rows.Fixed)
            {
                _row = _rows.Count > _rows.Fixed ? Math.Min(Math.Max(_row, _rows.Fixed), _rows.Count - 1) : -1;
                _col = _cols.Count > _cols.Fixed ? Math.Min(Math.Max(_col, _cols.Fixed), _cols.Count - 1) : -1;
            }
            Changed();
        }

        bool Shows(GridRow r) => r.Visible && !r._filtered && !r._hidden;
        int RowHeight(GridRow r) => r._size > 0 ? r._size : _rows.DefaultSize > 0 ? _rows.DefaultSize : Font.Height + 4;
        IEnumerable<Column> FixedCols => _cols._list.Take(_cols.Fixed).Where(c => c.Visible);
        IEnumerable<Column> ScrollCols => _cols._list.Skip(_cols.Fixed).Where(c => c.Visible);
        IEnumerable<GridRow> FixedRows => _rows._list.Take(_rows.Fixed).Where(Shows);
        int FixedHeight => FixedRows.Sum(r => RowHeight(r));
        int FixedWidth => FixedCols.Sum(c => c.Width);
        Size View => new Size(ClientSize.Width - (_vs.Visible ? _vs.Width : 0), ClientSize.Height - (_hs.Visible ? _hs.Height : 0));

        /// <summary>Works out which rows show (filters, closed tree nodes) and the scroll bars.</summary>
        void UpdateLayout()
        {
            if (!_dirty)
                return;
            _dirty = false;
            _scroll.Clear();
            int hideBelow = int.MaxValue, level = 0;
            foreach (GridRow r in _rows._list.Skip(_rows.Fixed))
            {
                if (r.IsNode)
                {
                    if (r.Node.Level <= hideBelow)
                        hideBelow = int.MaxValue;
                    r._hidden = hideBelow != int.MaxValue;
                    if (!r._hidden && r.Node.Collapsed)
                        hideBelow = r.Node.Level;
                    r._level = level = r.Node.Level;
                    level++;
                }
                else
                {
                    r._hidden = hideBelow != int.MaxValue;
                    r._level = level;
                }
                if (Shows(r))
                    _scroll.Add(r);
            }
            int rowsHeight = _scroll.Sum(r => RowHeight(r)), colsWidth = ScrollCols.Sum(c => c.Width);
            for (int pass = 0; pass < 2; pass++)
            {
                _vs.Visible = _scroll.Count > 0 && FixedHeight + rowsHeight > View.Height;
                _hs.Visible = FixedWidth + colsWidth > View.Width;
            }
            int page = Math.Max(1, (View.Height - FixedHeight) / Math.Max(1, _rows.DefaultSize));
            _vs.Maximum = Math.Max(0, _scroll.Count - 1);
            _vs.LargeChange = page;
            _hs.Maximum = Math.Max(0, colsWidth - 1);
            _hs.LargeChange = Math.Max(1, View.Width - FixedWidth);
            _top = Math.Max(0, Math.Min(_top, _scroll.Count - page));
            _left = _hs.Visible ? Math.Max(0, Math.Min(_left, colsWidth - _hs.LargeChange)) : 0;
            _vs.Value = Math.Min(_top, _vs.Maximum);
            _hs.Value = Math.Min(_left, _hs.Maximum);
        }

        void ScrollTo(int top, int left)
        {
            if (top == _top && left == _left)
                return;
            FinishEditing();
            _top = top;
            _left = left;
            _dirty = true;
            Invalidate();
            if (AfterScroll != null)
            {
                UpdateLayout();
                List<Cell> rows = ViewRows(), cols = ViewCols();
                AfterScroll(this, new RangeEventArgs(new CellRange(this, rows.Count > 0 ? rows[0].Index : -1, cols.Count > 0 ? cols[0].Index : -1,
                    rows.Count > 0 ? rows[rows.Count - 1].Index : -1, cols.Count > 0 ? cols[cols.Count - 1].Index : -1)));
            }
        }

        /// <summary>A row or column as placed on screen: its index, start and size in pixels.</summary>
        struct Cell
        {
            public int Index, Pos, Size;
            public Cell(int index, int pos, int size) { Index = index; Pos = pos; Size = size; }
        }

        List<Cell> ViewRows()
        {
            List<Cell> list = new List<Cell>();
            int y = 0, h = View.Height;
            foreach (GridRow r in FixedRows)
            {
                list.Add(new Cell(r._index, y, RowHeight(r)));
                y += RowHeight(r);
            }
            for (int i = _top; i < _scroll.Count && y < h; i++)
            {
                list.Add(new Cell(_scroll[i]._index, y, RowHeight(_scroll[i])));
                y += RowHeight(_scroll[i]) + (_scroll[i] == _detailOf ? _detail.Height : 0);
            }
            return list;
        }

        List<Cell> ViewCols()
        {
            List<Cell> list = new List<Cell>();
            int x = 0, fw = FixedWidth, w = View.Width;
            foreach (Column c in FixedCols)
            {
                list.Add(new Cell(c._index, x, c.Width));
                x += c.Width;
            }
            x = fw - _left;
            Column last = ScrollCols.LastOrDefault();
            foreach (Column c in ScrollCols)
            {
                int cw = c == last && ExtendLastCol ? Math.Max(c.Width, w - x) : c.Width;
                if (x + cw > fw && x < w)
                    list.Add(new Cell(c._index, x, cw));
                x += cw;
            }
            return list;
        }

        internal int RowTop(int row)
        {
            UpdateLayout();
            int y = 0;
            foreach (GridRow r in FixedRows)
            {
                if (r._index == row)
                    return y;
                y += RowHeight(r);
            }
            int i = _scroll.FindIndex(r => r._index == row);
            for (int k = i < 0 ? _top : Math.Min(i, _top); k < Math.Max(i, _top); k++)
                y += RowHeight(_scroll[k]) * (i < _top ? -1 : 1);
            return y;
        }

        internal int ColLeft(int col)
        {
            int x = 0;
            foreach (Column c in FixedCols.Concat(ScrollCols))
            {
                if (c._index == col)
                    return c._index < _cols.Fixed ? x : x - _left;
                x += c.Width;
            }
            return x;
        }

        Rectangle CellRect(int row, int col)
        {
            UpdateLayout();
            Cell r = ViewRows().FirstOrDefault(c => c.Index == row), c2 = ViewCols().FirstOrDefault(c => c.Index == col);
            return new Rectangle(c2.Pos, r.Pos, c2.Size, r.Size);
        }

        void HitTest(Point p, out int row, out int col)
        {
            UpdateLayout();
            row = col = -1;
            foreach (Cell r in ViewRows())
                if (p.Y >= r.Pos && p.Y < r.Pos + r.Size)
                    row = r.Index;
            foreach (Cell c in ViewCols())
                if (p.X >= c.Pos && p.X < c.Pos + c.Size && (c.Index < _cols.Fixed || p.X >= FixedWidth))
                    col = c.Index;
        }

        // ---- drawing ----

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_redraw)
                return;
            if (RowDetailProvider != null)
                ShowDetail();
            UpdateLayout();
            List<Cell> rows = ViewRows(), cols = ViewCols();
            int fw = FixedWidth;
            e.Graphics.SetClip(new Rectangle(fw, 0, View.Width - fw, View.Height));
            DrawCells(e.Graphics, rows, cols.Where(c => c.Index >= _cols.Fixed).ToList(), true);
            e.Graphics.SetClip(new Rectangle(0, 0, fw, View.Height));
            DrawCells(e.Graphics, rows, cols.Where(c => c.Index < _cols.Fixed).ToList(), true);
            e.Graphics.ResetClip();
            if (_detail != null)
            {
                int i = rows.FindIndex(c => _rows[c.Index] == _detailOf);
                _detail.Visible = i >= 0;
                if (i >= 0)
                    _detail.SetBounds(fw, rows[i].Pos + rows[i].Size, View.Width - fw, _detail.Height);
            }
            if (Focused && FocusRect != FocusRectEnum.None && _editor == null && _row >= _rows.Fixed && _col >= _cols.Fixed)
            {
                Rectangle rc = CellRect(_row, _col);
                rc.Width--;
                rc.Height--;
                using (Pen pen = new Pen(Color.Black, FocusRect == FocusRectEnum.Heavy ? 2 : 1))
                    e.Graphics.DrawRectangle(pen, rc);
            }
        }

        /// <summary>Draws rows by columns; equal (or, for Spill, empty) neighbours merge where the grid allows it.</summary>
        void DrawCells(Graphics g, List<Cell> rows, List<Cell> cols, bool screen)
        {
            foreach (Cell r in rows)
            {
                GridRow row = _rows[r.Index];
                // Merging here only joins neighbouring cells along one row. Only the Spill and
                // FixedOnly modes ever merge, and never down a column, unlike C1FlexGrid, where
                // other AllowMerging modes such as Free also merge and equal cells merge
                // vertically in columns whose AllowMerging is set.
                bool merge = AllowMerging == AllowMergingEnum.Spill || AllowMerging == AllowMergingEnum.FixedOnly && r.Index < _rows.Fixed && row.AllowMerging;
                for (int i = 0; i < cols.Count; i++)
                {
                    int j = i;
                    object v = this[r.Index, cols[i].Index];
                    while (merge && j + 1 < cols.Count && v != null && !(v is DBNull) && !"".Equals(v)
                        && (Equals(this[r.Index, cols[j + 1].Index], v) || AllowMerging == AllowMergingEnum.Spill && this[r.Index, cols[j + 1].Index] == null))
                        j++;
                    Rectangle rc = new Rectangle(cols[i].Pos, r.Pos, cols[j].Pos + cols[j].Size - cols[i].Pos, r.Size);
                    DrawCell(g, r.Index, cols[i].Index, rc, screen);
                    i = j;
                }
            }
        }

        void DrawCell(Graphics g, int row, int col, Rectangle rc, bool screen)
        {
            GridRow r = _rows[row];
            Column c = _cols[col];
            bool isFixed = row < _rows.Fixed || col < _cols.Fixed;
            CellStyle basic = isFixed ? _styles.Fixed : _styles.Normal;
            CellStyle s = GetCellStyle(row, col) ?? r.Style ?? c._style ?? basic;
            Color back = s.BackColor.IsEmpty ? basic.BackColor : s.BackColor, fore = s.ForeColor.IsEmpty ? basic.ForeColor : s.ForeColor;
            Font font = s.Font ?? c._style?.Font ?? basic.Font ?? Font;
            using (Brush b = new SolidBrush(back))
                g.FillRectangle(b, rc);
            g.DrawRectangle(isFixed ? SystemPens.ControlDark : SystemPens.ControlLight, rc.X - 1, rc.Y - 1, rc.Width, rc.Height);
            if (screen && DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                OwnerDrawCellEventArgs e = new OwnerDrawCellEventArgs(g, row, col, rc);
                OwnerDrawCell(this, e);
                if (e.Handled)
                    return;
            }
            Rectangle text = Rectangle.Inflate(rc, -2, 0);
            if (_tree != null && col == _tree.Column && row >= _rows.Fixed)
            {
                text.X += r._level * Indent;
                text.Width -= r._level * Indent;
                if (r.IsNode && (_tree.Style & TreeStyleFlags.Symbols) != 0)
                {
                    Rectangle box = new Rectangle(text.X, rc.Y + (rc.Height - 9) / 2, 8, 8);
                    g.DrawRectangle(SystemPens.ControlDarkDark, box);
                    g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
                    if (r.Node.Collapsed)
                        g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
                }
                text.X += Indent;
                text.Width -= Indent;
            }
            bool check = !isFixed && c.IsCheck;
            CheckEnum state = isFixed ? CheckEnum.None : GetCellCheck(row, col);
            if (state != CheckEnum.None || check)
            {
                int size = Math.Min(13, rc.Height - 2);
                int x = check ? rc.X + (rc.Width - size) / 2 : text.X;
                ControlPaint.DrawCheckBox(g, x, rc.Y + (rc.Height - size) / 2, size, size,
                    state == CheckEnum.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                if (check)
                    return;
                text.X += size + 3;
                text.Width -= size + 3;
            }
            TextAlignEnum align = c.TextAlign;
            object v = this[row, col];
            using (StringFormat f = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            using (Brush b = new SolidBrush(fore))
            {
                f.Alignment = align == TextAlignEnum.CenterCenter ? StringAlignment.Center
                    : align == TextAlignEnum.GeneralCenter && !isFixed && (v is decimal || v is double || v is float || v is int || v is long || v is short)
                    ? StringAlignment.Far : align == TextAlignEnum.GeneralCenter && row < _rows.Fixed ? StringAlignment.Center : StringAlignment.Near;
                if (rc.Height < font.Height * 2)
                    f.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(GetDataDisplay(row, col), font, b, text, f);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Changed();
        }

        // ---- sizing ----

        /// <summary>Fits each visible column to its widest shown text.</summary>
        public void AutoSizeCols()
        {
            UpdateLayout();
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                foreach (Column c in _cols._list.Where(x => x.Visible))
                {
                    int w = 10;
                    foreach (GridRow r in FixedRows.Concat(_scroll))
                    {
                        Font font = (GetCellStyle(r._index, c._index) ?? r.Style)?.Font ?? c._style?.Font ?? Font;
                        int extra = c.IsCheck || GetCellCheck(r._index, c._index) != CheckEnum.None ? 18 : 0;
                        if (_tree != null && c._index == _tree.Column)
                            extra += (r._level + 1) * Indent;
                        w = Math.Max(w, (int)Math.Ceiling(g.MeasureString(GetDataDisplay(r._index, c._index), font).Width) + 6 + extra);
                    }
                    c._size = w;
                }
            Changed();
        }

        /// <summary>Makes each row tall enough for its wrapped text.</summary>
        public void AutoSizeRows()
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                foreach (GridRow r in _rows._list)
                {
                    int h = _rows.DefaultSize;
                    foreach (Column c in _cols._list.Where(x => x.Visible))
                        h = Math.Max(h, (int)Math.Ceiling(g.MeasureString(GetDataDisplay(r._index, c._index), r.Style?.Font ?? Font, c.Width).Height) + 4);
                    r._size = h;
                }
            Changed();
        }

        // ---- cursor ----

        public void Select(int row, int col) => Select(row, col, true);

        /// <summary>Moves the cursor cell, raising RowValidating (may cancel), LeaveCell, RowColChange and EnterCell.</summary>
        public void Select(int row, int col, bool show)
        {
            if (row == _row && col == _col)
                return;
            if (!FinishEdit(false))
                return;
            if (row != _row && _row >= _rows.Fixed && _row < _rows.Count && RowValidating != null)
            {
                RowColEventArgs e = new RowColEventArgs(_row, _col);
                RowValidating(this, e);
                if (e.Cancel)
                    return;
            }
            if (_row >= 0)
                LeaveCell?.Invoke(this, EventArgs.Empty);
            _row = row;
            _col = col;
            if (show)
                ShowCell(row, col);
            Invalidate();
            RowColChange?.Invoke(this, EventArgs.Empty);
            EnterCell?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Puts the detail that RowDetailProvider gives for the cursor's data row under that row.</summary>
        void ShowDetail()
        {
            if (_row < _rows.Fixed || _rows[_row] == _detailOf)
                return;
            _detail?.Dispose();
            _detailOf = _rows[_row];
            _detail = RowDetailProvider(this, _row);
            _detail.Setup(this, _row);
            Controls.Add(_detail);
        }

        void ShowCell(int row, int col)
        {
            UpdateLayout();
            int i = _scroll.FindIndex(r => r._index == row);
            int top = _top;
            if (i >= 0 && i < _top)
                top = i;
            else
                while (i >= 0 && top < i && RowsHeight(top, i) > View.Height - FixedHeight)
                    top++;
            int left = _left;
            if (col >= _cols.Fixed && col < _cols.Count)
            {
                int x = ColLeft(col) + _left - FixedWidth, w = _cols[col].Width, room = View.Width - FixedWidth;
                if (x < left)
                    left = x;
                else if (x + w > left + room)
                    left = Math.Min(x, x + w - room);
            }
            ScrollTo(top, _hs.Visible ? left : 0);
        }

        int RowsHeight(int from, int to)
        {
            int h = 0;
            for (int k = from; k <= to; k++)
                h += RowHeight(_scroll[k]);
            return h;
        }

        // ---- mouse ----

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitTest(e.Location, out int r, out int c);
            bool entered = r != _mouseRow || c != _mouseCol;
            _mouseRow = r;
            _mouseCol = c;
            if (entered && r >= 0 && c >= 0)
                MouseEnterCell?.Invoke(this, new RowColEventArgs(r, c));
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTest(e.Location, out _mouseRow, out _mouseCol);
            int r = _mouseRow, c = _mouseCol;
            if (!Focused)
                Focus();
            if (e.Button == MouseButtons.Left && r >= 0 && c >= 0)
            {
                if (r < _rows.Fixed && c >= _cols.Fixed)
                {
                    if (FinishEdit(false) && AllowSorting != AllowSortingEnum.None && _cols[c].AllowSorting)
                    {
                        _sortDescending = _sortCol == c && !_sortDescending;
                        _sortCol = c;
                        Sort(_sortDescending ? SortFlags.Descending : SortFlags.Ascending, c);
                        AfterSort?.Invoke(this, new SortColEventArgs(c));
                    }
                }
                else if (r >= _rows.Fixed && c >= _cols.Fixed)
                {
                    Select(r, c);
                    if (_row == r && _col == c)
                    {
                        GridRow row = _rows[r];
                        Rectangle rc = CellRect(r, c);
                        if (row.IsNode && _tree != null && c == _tree.Column && e.X < rc.X + 2 + (row._level + 1) * Indent)
                        {
                            row.Node.Collapsed = !row.Node.Collapsed;
                            Changed();
                        }
                        else if (_cols[c].IsCheck || GetCellCheck(r, c) != CheckEnum.None)
                            ToggleCheck(r, c);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_mouseRow == _row && _mouseCol == _col)
                StartEditing(_row, _col, null);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UpdateLayout();
            if (_vs.Visible)
                ScrollTo(Math.Max(0, Math.Min(_top - e.Delta / 40, _vs.Maximum - _vs.LargeChange + 1)), _left);
        }

        // ---- keys ----

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || k == Keys.Enter
                || k == Keys.Tab && KeyActionTab != KeyActionEnum.None || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            int r = _row, c = _col;
            switch (e.KeyCode)
            {
                case Keys.Up: MoveCursor(-1, 0); break;
                case Keys.Down: MoveCursor(1, 0); break;
                case Keys.Left: MoveCursor(0, -1); break;
                case Keys.Right: MoveCursor(0, 1); break;
                case Keys.PageUp: MoveCursor(-_vs.LargeChange, 0); break;
                case Keys.PageDown: MoveCursor(_vs.LargeChange, 0); break;
                case Keys.Enter: Act(KeyActionEnter, e.Shift); break;
                case Keys.Tab: Act(KeyActionTab, e.Shift); break;
                case Keys.F2: StartEditing(r, c, null); break;
                case Keys.Space:
                    if (r < _rows.Fixed || c < _cols.Fixed || !_cols[c].IsCheck && GetCellCheck(r, c) == CheckEnum.None)
                        return;
                    ToggleCheck(r, c);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Delete:
                    if (AllowDelete && r >= _rows.Fixed && _rows[r] != _newRow)
                    {
                        RowColEventArgs d = new RowColEventArgs(r, c);
                        BeforeDeleteRow?.Invoke(this, d);
                        if (!d.Cancel)
                            _rows.Remove(r);
                    }
                    break;
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && _editor == null && _row >= _rows.Fixed && _col >= _cols.Fixed && !_cols[_col].IsCheck)
            {
                StartEditing(_row, _col, e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        void Act(KeyActionEnum action, bool back)
        {
            if (action == KeyActionEnum.MoveDown)
                MoveCursor(back ? -1 : 1, 0);
            else if (action == KeyActionEnum.MoveAcross)
            {
                List<int> cols = ScrollCols.Select(x => x._index).ToList();
                int i = cols.IndexOf(_col) + (back ? -1 : 1);
                if (i >= cols.Count || i < 0)
                {
                    int before = _row;
                    MoveCursor(back ? -1 : 1, 0);
                    if (_row != before && cols.Count > 0)
                        Select(_row, back ? cols[cols.Count - 1] : cols[0]);
                }
                else
                    Select(_row, cols[i]);
            }
        }

        /// <summary>Moves the cursor by rows among the shown rows and by columns among the visible ones.</summary>
        void MoveCursor(int dRow, int dCol)
        {
            UpdateLayout();
            int row = _row, col = _col;
            if (dRow != 0 && _scroll.Count > 0)
            {
                int i = _scroll.FindIndex(r => r._index == _row);
                row = _scroll[Math.Max(0, Math.Min(_scroll.Count - 1, i < 0 ? 0 : i + dRow))]._index;
            }
            if (dCol != 0)
            {
                List<int> cols = ScrollCols.Select(x => x._index).ToList();
                int i = cols.IndexOf(_col);
                if (cols.Count > 0)
                    col = cols[Math.Max(0, Math.Min(cols.Count - 1, i < 0 ? 0 : i + dCol))];
            }
            Select(row, col);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_editor != null)
            {
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Escape:
                        FinishEdit(true);
                        return true;
                    case Keys.Enter:
                        if (FinishEdit(false))
                            Act(KeyActionEnter, false);
                        return true;
                    case Keys.Tab:
                        if (KeyActionTab != KeyActionEnum.None && FinishEdit(false))
                            Act(KeyActionTab, (keyData & Keys.Shift) != 0);
                        return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        // ---- editing ----

        bool CanEdit(int row, int col) => AllowEditing && row >= _rows.Fixed && col >= _cols.Fixed && row < _rows.Count && col < _cols.Count && _cols[col].AllowEditing;

        /// <summary>Flips a check box cell: BeforeEdit (may cancel), the new state, CellChecked, AfterEdit.</summary>
        void ToggleCheck(int row, int col)
        {
            if (!CanEdit(row, col))
                return;
            RowColEventArgs before = new RowColEventArgs(row, col);
            BeforeEdit?.Invoke(this, before);
            if (before.Cancel)
                return;
            SetCellCheck(row, col, GetCellCheck(row, col) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            CellChecked?.Invoke(this, new RowColEventArgs(row, col));
            AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
        }

        /// <summary>Opens an editor on the cell: BeforeEdit (may cancel), StartEdit (may set Editor),
        /// SetupEditor; the column's Editor, a combo for a ComboList, else a text box.</summary>
        void StartEditing(int row, int col, string typed)
        {
            if (!CanEdit(row, col) || _cols[col].IsCheck || _editor != null)
                return;
            RowColEventArgs before = new RowColEventArgs(row, col);
            BeforeEdit?.Invoke(this, before);
            if (before.Cancel)
                return;
            ShowCell(row, col);
            Column c = _cols[col];
            if (c.Editor != null)
                _editor = c.Editor;
            else if (!string.IsNullOrEmpty(c.ComboList))
            {
                _editor = _comboBox ?? (_comboBox = new ComboBox());
                // In this stub, a ComboList that starts with "..." becomes a drop-down list with
                // "..." as an item, unlike C1FlexGrid, which shows an ellipsis button for that
                // prefix.
                _comboBox.DropDownStyle = c.ComboList.StartsWith("|") ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                _comboBox.Items.Clear();
                _comboBox.Items.AddRange(c.ComboList.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            }
            else
                _editor = _textBox ?? (_textBox = new TextBox { BorderStyle = BorderStyle.None });
            _er = row;
            _ec = col;
            StartEdit?.Invoke(this, new RowColEventArgs(row, col));
            SetupEditor?.Invoke(this, new RowColEventArgs(row, col));
            Control ed = _editor;
            if (ed.Parent != this)
                Controls.Add(ed);
            if (_hooked.Add(ed))
            {
                ed.KeyDown += (s, e) => { if (_editor == s) KeyDownEdit?.Invoke(this, new KeyEditEventArgs(_er, _ec, e.KeyData)); };
                ed.KeyUp += (s, e) => { if (_editor == s) KeyUpEdit?.Invoke(this, new KeyEditEventArgs(_er, _ec, e.KeyData)); };
                ed.Leave += (s, e) => { if (_editor == s) FinishEdit(false, false); };
            }
            ed.Bounds = CellRect(row, col);
            string text = typed ?? Convert.ToString(this[row, col] is DBNull ? null : this[row, col]);
            if (ed is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList)
                cb.SelectedIndex = cb.Items.IndexOf(text);
            else
                ed.Text = text;
            ed.Visible = true;
            ed.BringToFront();
            ed.Focus();
            if (ed is TextBoxBase tb)
                tb.Select(tb.Text.Length, 0);
        }

        public void FinishEditing() => FinishEdit(false);

        bool FinishEdit(bool cancel) => FinishEdit(cancel, _editor != null && _editor.ContainsFocus);

        /// <summary>Closes the editor: ValidateEdit (may cancel, keeping the editor open), the value into
        /// the cell, AfterEdit. Returns false when validation kept the editor open.</summary>
        bool FinishEdit(bool cancel, bool refocus)
        {
            if (_editor == null || _finishing)
                return true;
            _finishing = true;
            try
            {
                int row = _er, col = _ec;
                if (!cancel)
                {
                    ValidateEditEventArgs v = new ValidateEditEventArgs(row, col);
                    ValidateEdit?.Invoke(this, v);
                    if (v.Cancel)
                    {
                        _editor.Focus();
                        return false;
                    }
                    try { SetData(row, col, _editor.Text); }
                    catch (Exception e) { MessageBox.Show(e.Message); }
                }
                Control ed = _editor;
                _editor = null;
                _er = _ec = -1;
                ed.Visible = false;
                if (refocus)
                    Focus();
                Invalidate();
                if (!cancel)
                    AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
                return true;
            }
            finally
            {
                _finishing = false;
            }
        }
    }
}
