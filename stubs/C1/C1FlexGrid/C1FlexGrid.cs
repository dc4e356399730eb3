// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid.C1FlexGridBase / C1FlexGrid): a WinForms
// grid with fixed rows and columns, cells addressed by index or column name, binding to a
// DataTable/DataView/DataSet/BindingSource/list, named cell styles, check boxes, sorting, filters,
// an outline tree and the designer's ColumnInfo string. Drawing, mouse, keys and editing are in
// C1FlexGrid.View.cs; printing and saving in C1FlexGrid.Output.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GridRow = C1.Win.C1FlexGrid.Row;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1FlexGridBase
    {
    }

    public partial class C1FlexGridBase : Control, ISupportInitialize
    {
        readonly RowCollection _rows;
        readonly ColumnCollection _cols;
        readonly CellStyleCollection _styles = new CellStyleCollection();
        object _dataSource;
        string _dataMember, _columnInfo;
        IList _list;
        bool _initializing, _redraw = true, _allowEditing = true, _allowAddNew;
        GridRow _newRow;
        GridTree _tree;

        public C1FlexGridBase()
        {
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            _cols.Fixed = 1;
            _cols.Count = 10;
            _rows.Fixed = 1;
            _rows.Count = 50;
            InitView();
        }

        public RowCollection Rows => _rows;
        public ColumnCollection Cols => _cols;
        public CellStyleCollection Styles => _styles;
        public GridTree Tree => _tree ?? (_tree = new GridTree(this));

        public bool AllowEditing { get { return _allowEditing; } set { _allowEditing = value; if (_allowAddNew) ShowNewRow(); } }
        public bool AllowAddNew { get { return _allowAddNew; } set { _allowAddNew = value; if (value || _newRow != null) ShowNewRow(); } }
        public bool AllowDelete { get; set; }
        public bool AllowFiltering { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowMergingEnum AllowMerging { get; set; }
        public AllowSortingEnum AllowSorting { get; set; } = AllowSortingEnum.SingleColumn;
        public bool AutoResize { get; set; }
        public bool ExtendLastCol { get; set; }
        public FocusRectEnum FocusRect { get; set; } = FocusRectEnum.Light;
        public HighLightEnum HighLight { get; set; } = HighLightEnum.Always;
        public KeyActionEnum KeyActionTab { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; } = KeyActionEnum.MoveDown;
        public DrawModeEnum DrawMode { get; set; }
        public EditFlags EditOptions { get; set; } = EditFlags.All;
        public bool PreserveEditMode { get; set; }
        public bool AreRowDetailsFrozen { get; set; }
        public Func<C1FlexGridBase, int, C1FlexGridRowDetail> RowDetailProvider { get; set; }
        /// <summary>
        /// This property only stores the text and does not load it into Styles, unlike C1FlexGrid,
        /// where setting StyleInfo defines the grid's named cell styles.
        /// </summary>
        public string StyleInfo { get; set; }
        public bool Redraw { get { return _redraw; } set { _redraw = value; Changed(); } }

        public object this[int row, int col]
        {
            get { return _rows[row].Get(_cols[col]); }
            set { SetData(row, col, value); }
        }

        public object this[int row, string col]
        {
            get { return this[row, ColIndex(col)]; }
            set { this[row, ColIndex(col)] = value; }
        }

        int ColIndex(string name)
        {
            int c = _cols.IndexOf(name);
            if (c < 0)
                throw new ArgumentException("No column named '" + name + "'.");
            return c;
        }

        /// <summary>Stores a value, converted to the column's data type where it can be, and raises
        /// CellChanged when the value differs from the one held; a value for the new-row line adds a row.</summary>
        internal void SetData(int row, int col, object value)
        {
            if (_rows[row] == _newRow)
            {
                if (string.IsNullOrEmpty(Convert.ToString(value)))
                    return;
                row = AddNewRow();
            }
            Column c = _cols[col];
            Type t = c._prop != null ? Nullable.GetUnderlyingType(c._prop.PropertyType) ?? c._prop.PropertyType : c.DataType;
            if (t != null && value != null && !(value is DBNull) && !t.IsInstanceOfType(value) && typeof(IConvertible).IsAssignableFrom(t))
            {
                if (value is string s && s.Length == 0 && t != typeof(string))
                    value = null;
                else
                    try { value = Convert.ChangeType(value, t, CultureInfo.CurrentCulture); } catch (Exception) { }
            }
            object old = _rows[row].Get(c);
            _rows[row].Set(c, value);
            Invalidate();
            if (!Equals(old, value))
                CellChanged?.Invoke(this, new RowColEventArgs(row, col));
        }

        /// <summary>The cell's text as shown: the column's Format applied, "Yes;No" style for booleans.</summary>
        public string GetDataDisplay(int row, int col)
        {
            Column c = _cols[col];
            object v = this[row, col];
            if (v == null || v is DBNull)
                return "";
            if (!string.IsNullOrEmpty(c.Format))
            {
                string[] parts = c.Format.Split(';');
                if (v is bool b && parts.Length > 1)
                    return b ? parts[0] : parts[1];
                if (v is IFormattable f)
                    return f.ToString(c.Format, CultureInfo.CurrentCulture);
            }
            return v.ToString();
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            GridRow r = _rows[row];
            (r._styles ?? (r._styles = new Dictionary<Column, CellStyle>()))[_cols[col]] = style;
            Invalidate();
        }

        public void SetCellStyle(int row, string col, CellStyle style) => SetCellStyle(row, ColIndex(col), style);

        /// <summary>The style set on that very cell, or null.</summary>
        public CellStyle GetCellStyle(int row, int col) => GridRow.Lookup(_rows[row]._styles, _cols[col]);
        public CellStyle GetCellStyle(int row, string col) => GetCellStyle(row, ColIndex(col));

        public void SetUserData(int row, int col, object data)
        {
            GridRow r = _rows[row];
            (r._userData ?? (r._userData = new Dictionary<Column, object>()))[_cols[col]] = data;
        }

        public void SetUserData(int row, string col, object data) => SetUserData(row, ColIndex(col), data);
        public object GetUserData(int row, int col) => GridRow.Lookup(_rows[row]._userData, _cols[col]);
        public object GetUserData(int row, string col) => GetUserData(row, ColIndex(col));

        /// <summary>A check-box column (bool or CheckBox type) holds the state as true/false data;
        /// any other cell keeps a check mark beside its text.</summary>
        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            Column c = _cols[col];
            if (c.IsCheck)
            {
                SetData(row, col, check == CheckEnum.Checked);
                return;
            }
            GridRow r = _rows[row];
            CheckEnum old = GridRow.Lookup(r._checks, c);
            (r._checks ?? (r._checks = new Dictionary<Column, CheckEnum>()))[c] = check;
            Invalidate();
            if (old != check)
                CellChanged?.Invoke(this, new RowColEventArgs(row, col));
        }

        public CheckEnum GetCellCheck(int row, int col)
        {
            Column c = _cols[col];
            if (!c.IsCheck)
                return GridRow.Lookup(_rows[row]._checks, c);
            return this[row, col] is bool b ? b ? CheckEnum.Checked : CheckEnum.Unchecked : CheckEnum.None;
        }

        public CellRange GetCellRange(int row1, int col1, int row2, int col2) => new CellRange(this, row1, col1, row2, col2);

        /// <summary>Puts the items in a new row at index, from column colStart on.</summary>
        public void AddItem(object[] items, int index, int colStart)
        {
            _rows.Insert(index);
            for (int i = 0; i < items.Length && colStart + i < _cols.Count; i++)
                this[index, colStart + i] = items[i];
        }

        public void AddItem(object[] items) => AddItem(items, _rows.Count, _cols.Fixed);

        public void RemoveItem(int index) => _rows.Remove(index);

        /// <summary>The first row from rowStart whose cell in col equals key (as value or as text), or -1.</summary>
        public int FindRow(object key, int rowStart, int col, bool wrap = false)
        {
            string text = Convert.ToString(key);
            return FindRow(r => Equals(this[r, col], key) || Convert.ToString(this[r, col]) == text, rowStart, wrap);
        }

        public int FindRow(string key, int rowStart, int col, bool caseSensitive, bool fullMatch, bool wrap)
        {
            StringComparison cmp = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            return FindRow(r =>
            {
                string s = GetDataDisplay(r, col);
                return fullMatch ? string.Equals(s, key, cmp) : s.StartsWith(key ?? "", cmp);
            }, rowStart, wrap);
        }

        int FindRow(Func<int, bool> match, int rowStart, bool wrap)
        {
            for (int r = Math.Max(rowStart, 0); r < _rows.Count; r++)
                if (match(r))
                    return r;
            for (int r = _rows.Fixed; wrap && r < rowStart && r < _rows.Count; r++)
                if (match(r))
                    return r;
            return -1;
        }

        /// <summary>Sorts the data rows by one column (nulls first, numbers and dates by value).</summary>
        public void Sort(SortFlags order, int col)
        {
            Column c = _cols[col];
            List<GridRow> data = _rows._list.Skip(_rows.Fixed).Where(r => r != _newRow).ToList();
            int sign = (order & SortFlags.Descending) != 0 ? -1 : 1;
            Comparer<GridRow> cmp = Comparer<GridRow>.Create((a, b) => sign * Compare(a.Get(c), b.Get(c)));
            List<GridRow> sorted = data.Select((r, i) => new { r, i }).OrderBy(x => x.r, cmp).ThenBy(x => x.i).Select(x => x.r).ToList();
            _rows._list.RemoveRange(_rows.Fixed, data.Count);
            _rows._list.InsertRange(_rows.Fixed, sorted);
            _rows.Renumber();
        }

        static int Compare(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb)
                return na.CompareTo(nb) * -1;
            if (a.GetType() == b.GetType() && a is IComparable ca)
                return ca.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Hides the rows that a column filter does not keep, then raises AfterFilter.</summary>
        public void ApplyFilters()
        {
            foreach (GridRow r in _rows._list.Skip(_rows.Fixed))
                r._filtered = _cols._list.Any(c => c.Filter != null && !c.Filter.Keeps(GetDataDisplay(r._index, c._index)));
            Changed();
            AfterFilter?.Invoke(this, EventArgs.Empty);
        }

        // ---- data binding ----

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value; Bind(); }
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            _dataMember = dataMember;
            Bind();
        }

        static IList ResolveList(object source, string member)
        {
            if (source is DataViewManager dvm && !string.IsNullOrEmpty(member))
                return dvm.CreateDataView(dvm.DataSet.Tables[member]);
            if (source is DataSet ds)
                return !string.IsNullOrEmpty(member) ? ds.Tables[member].DefaultView : ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null;
            return source == null ? null : ListBindingHelper.GetList(source, member) as IList;
        }

        /// <summary>Makes one column per field (a relation's child rows are a row's detail, not a
        /// column) after the fixed columns and one row per item.</summary>
        void Bind()
        {
            if (_initializing)
                return;
            Unbind();
            if (_rows.Count < _rows.Fixed)
                _rows.Count = _rows.Fixed;
            _list = ResolveList(_dataSource, _dataMember);
            if (_list == null)
            {
                _rows.Count = _rows.Fixed;
                return;
            }
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(_list);
            _cols.Count = _cols.Fixed;
            foreach (PropertyDescriptor p in props.Cast<PropertyDescriptor>().Where(x => x.PropertyType != typeof(IBindingList)))
            {
                Column c = _cols.Add();
                c.Name = p.Name;
                c._prop = p;
                c.DataType = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (_rows.Fixed > 0)
                    _rows[0].Set(c, p.DisplayName);
            }
            LoadRows();
            if (_list is IBindingList bl)
                bl.ListChanged += OnListChanged;
            if (AutoResize)
                AutoSizeCols();
        }

        void LoadRows()
        {
            _rows._list.RemoveRange(_rows.Fixed, _rows._list.Count - _rows.Fixed);
            foreach (object item in _list)
                _rows._list.Add(new GridRow(this, item));
            ShowNewRow();
        }

        /// <summary>The new-row line: a blank last row while AllowAddNew and AllowEditing are on.</summary>
        void ShowNewRow()
        {
            _rows._list.Remove(_newRow);
            _newRow = _allowAddNew && _allowEditing ? new GridRow(this, null) : null;
            if (_newRow != null)
                _rows._list.Add(_newRow);
            _rows.Renumber();
            ClampCursor();
        }

        /// <summary>Makes the new-row line a row (a new item of a bound list) under a new line; returns its index.</summary>
        int AddNewRow()
        {
            object item = AddItemToList();
            if (item != null)
                return _rows._list.FindIndex(r => r._item == item);
            GridRow row = _newRow;
            _newRow = null;
            ShowNewRow();
            return row._index;
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
                Invalidate();
            else if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
                Bind();
            else
                LoadRows();
        }

        /// <summary>Lets go of the bound list: its rows stay as plain rows holding no data.</summary>
        internal void Unbind()
        {
            if (_list == null)
                return;
            if (_list is IBindingList bl)
                bl.ListChanged -= OnListChanged;
            _list = null;
            foreach (Column c in _cols._list)
                c._prop = null;
            foreach (GridRow r in _rows._list)
                r._item = null;
        }

        internal int ItemIndex(object item) => _list?.IndexOf(item) ?? -1;

        /// <summary>Adds a new item to a bound list that allows it and returns it, else null.</summary>
        internal object AddItemToList()
        {
            if (!(_list is IBindingList bl) || !bl.AllowNew)
                return null;
            object item = bl.AddNew();
            (bl as ICancelAddNew)?.EndNew(bl.IndexOf(item));
            (item as IEditableObject)?.EndEdit();
            return item;
        }

        internal bool RemoveItemFromList(GridRow r)
        {
            if (_list == null || r._item == null)
                return false;
            _list.Remove(r._item);
            return true;
        }

        // ---- designer ----

        public void BeginInit() { _initializing = true; }

        public void EndInit()
        {
            _initializing = false;
            if (_dataSource != null)
                Bind();
        }

        /// <summary>The designer's column string: "count,fixed,?,?,?,width,Columns:" then
        /// "index{Key:value;...}" entries split by tabs (Name, Caption, Width, Visible, Style).</summary>
        public string ColumnInfo
        {
            get { return _columnInfo; }
            set
            {
                _columnInfo = value;
                int at = value?.IndexOf("Columns:") ?? -1;
                if (at < 0)
                    return;
                string[] head = value.Substring(0, at).Split(',');
                _cols.Count = int.Parse(head[0]);
                _cols.Fixed = int.Parse(head[1]);
                if (head.Length > 5 && int.TryParse(head[5], out int w) && w > 0)
                    _cols.DefaultSize = w;
                foreach (string entry in value.Substring(at + 8).Split('\t'))
                {
                    int b = entry.IndexOf('{');
                    if (b < 0 || !int.TryParse(entry.Substring(0, b), out int ci) || ci >= _cols.Count)
                        continue;
                    Column c = _cols[ci];
                    foreach (KeyValuePair<string, string> kv in Pairs(entry.Substring(b + 1).TrimEnd('}')))
                    {
                        switch (kv.Key)
                        {
                            case "Name": c.Name = kv.Value; break;
                            case "Caption": c.Caption = kv.Value; break;
                            case "Width": c.Width = int.Parse(kv.Value); break;
                            case "Visible": c.Visible = bool.Parse(kv.Value); break;
                            case "Style": ApplyColumnStyle(c, kv.Value); break;
                        }
                    }
                }
            }
        }

        static void ApplyColumnStyle(Column c, string style)
        {
            foreach (KeyValuePair<string, string> kv in Pairs(style))
            {
                if (kv.Key == "TextAlign" && Enum.TryParse(kv.Value, out TextAlignEnum a))
                    c.TextAlign = a;
                else if (kv.Key == "DataType")
                    c.DataType = Type.GetType(kv.Value);
                else if (kv.Key == "Font")
                    (c._style ?? (c._style = new CellStyle(null))).Font = (Font)new FontConverter().ConvertFromInvariantString(kv.Value);
            }
        }

        /// <summary>Splits "Key:value;Key:\"quoted; value\";" into pairs.</summary>
        static IEnumerable<KeyValuePair<string, string>> Pairs(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                int colon = s.IndexOf(':', i);
                if (colon < 0)
                    yield break;
                string key = s.Substring(i, colon - i).Trim();
                int end;
                string val;
                if (colon + 1 < s.Length && s[colon + 1] == '"')
                {
                    end = s.IndexOf('"', colon + 2);
                    val = s.Substring(colon + 2, end - colon - 2);
                    end = s.IndexOf(';', end);
                }
                else
                {
                    end = s.IndexOf(';', colon);
                    val = s.Substring(colon + 1, (end < 0 ? s.Length : end) - colon - 1);
                }
                yield return new KeyValuePair<string, string>(key, val);
                i = end < 0 ? s.Length : end + 1;
            }
        }
    }
}
