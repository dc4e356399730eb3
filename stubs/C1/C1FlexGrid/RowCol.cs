// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): rows, columns and their collections.
// Cells live in the rows (or, for a bound row, in its list item); columns are found by index or name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public abstract class RowCol
    {
        internal readonly C1FlexGridBase _grid;
        internal int _index;
        internal int _size = -1;
        bool _visible = true;

        internal RowCol(C1FlexGridBase grid) { _grid = grid; }

        public int Index => _index;
        public object UserData { get; set; }
        public bool Visible { get { return _visible; } set { _visible = value; _grid.Changed(); } }
    }

    public class Row : RowCol
    {
        internal Dictionary<Column, object> _data;
        internal Dictionary<Column, CellStyle> _styles;
        internal Dictionary<Column, CheckEnum> _checks;
        internal Dictionary<Column, object> _userData;
        internal object _item;
        internal bool _filtered;
        internal bool _hidden;
        internal int _level;
        Node _node;
        CellStyle _style;

        internal Row(C1FlexGridBase grid, object item) : base(grid) { _item = item; }

        public object this[int col] { get { return _grid[_index, col]; } set { _grid[_index, col] = value; } }
        public object this[string col] { get { return _grid[_index, col]; } set { _grid[_index, col] = value; } }

        public CellStyle Style { get { return _style; } set { _style = value; _grid.Invalidate(); } }
        public CellStyle StyleDisplay => _style ?? (_index < _grid.Rows.Fixed ? _grid.Styles.Fixed : _grid.Styles.Normal);
        public bool AllowMerging { get; set; }
        public bool IsNode { get { return _node != null; } set { _node = value ? _node ?? new Node(this) : null; _grid.Changed(); } }
        public Node Node => _node;
        public int Top => _grid.RowTop(_index);

        /// <summary>The position of the row's item in the bound list (or among the data rows); -1 for a fixed row.</summary>
        public int DataIndex => _index < _grid.Rows.Fixed ? -1 : _item != null ? _grid.ItemIndex(_item) : _index - _grid.Rows.Fixed;

        internal object Get(Column c)
        {
            if (c._prop != null && _item != null)
                return c._prop.GetValue(_item);
            return _data != null && _data.TryGetValue(c, out object v) ? v : null;
        }

        internal void Set(Column c, object value)
        {
            if (c._prop != null && _item != null)
            {
                c._prop.SetValue(_item, value ?? (_item is System.Data.DataRowView ? DBNull.Value : null));
                (_item as IEditableObject)?.EndEdit();
                return;
            }
            (_data ?? (_data = new Dictionary<Column, object>()))[c] = value;
        }

        internal static V Lookup<V>(Dictionary<Column, V> d, Column c) => d != null && d.TryGetValue(c, out V v) ? v : default(V);
    }

    public class Column : RowCol
    {
        internal PropertyDescriptor _prop;
        internal CellStyle _style;
        string _caption;

        internal Column(C1FlexGridBase grid) : base(grid) { }

        public string Name { get; set; }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public string ComboList { get; set; }
        public Control Editor { get; set; }
        public TextAlignEnum TextAlign { get; set; }
        public ImageAlignEnum ImageAlign { get; set; }
        public bool AllowEditing { get; set; } = true;
        public bool AllowResizing { get; set; } = true;
        public bool AllowSorting { get; set; } = true;
        public ConditionFilter Filter { get; set; }
        public int Left => _grid.ColLeft(_index);

        public int Width
        {
            get { return _size >= 0 ? _size : _grid.Cols.DefaultSize; }
            set { _size = value; _grid.Changed(); }
        }

        /// <summary>The header text: the first fixed row's cell, where there is one.</summary>
        public string Caption
        {
            get { return HasHeader ? Convert.ToString(_grid[0, _index]) : _caption; }
            set { _caption = value; if (HasHeader) _grid[0, _index] = value; }
        }

        /// <summary>Moves the column to another position.</summary>
        public void Move(int index)
        {
            List<Column> l = _grid.Cols._list;
            l.Remove(this);
            l.Insert(index, this);
            _grid.Cols.Renumber();
        }

        bool HasHeader => _grid.Rows.Fixed > 0 && _grid.Rows.Count > 0;
        internal bool IsCheck => DataType == typeof(bool) || DataType == typeof(CheckBox);
    }

    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGridBase _grid;
        int _fixed, _defaultSize;

        internal RowColCollection(C1FlexGridBase grid, int defaultSize) { _grid = grid; _defaultSize = defaultSize; }

        public abstract int Count { get; set; }
        public int Fixed { get { return _fixed; } set { _fixed = value; _grid.Changed(); } }
        public int DefaultSize { get { return _defaultSize; } set { _defaultSize = value; _grid.Changed(); } }
        internal abstract IList Items { get; }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        internal void Renumber()
        {
            for (int i = 0; i < Items.Count; i++)
                ((RowCol)Items[i])._index = i;
            _grid.Changed();
        }
    }

    public class RowCollection : RowColCollection
    {
        internal readonly List<Row> _list = new List<Row>();

        internal RowCollection(C1FlexGridBase grid) : base(grid, 19) { }

        internal override IList Items => _list;
        public Row this[int index] => _list[index];

        /// <summary>Setting the count drops rows from the end or adds empty ones; a bound grid lets go of its list.</summary>
        public override int Count
        {
            get { return _list.Count; }
            set
            {
                _grid.Unbind();
                if (value < _list.Count)
                    _list.RemoveRange(value, _list.Count - value);
                while (_list.Count < value)
                    _list.Add(new Row(_grid, null));
                Renumber();
                _grid.ClampCursor();
            }
        }

        /// <summary>Adds a row at the end: a new item of a bound list, else an empty row.</summary>
        public Row Add()
        {
            if (_grid.AddItemToList() is object item)
                return _list.Find(r => r._item == item);
            return Insert(_list.Count);
        }

        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
                Add();
        }

        public void Remove(int index)
        {
            if (!_grid.RemoveItemFromList(_list[index]))
            {
                _list.RemoveAt(index);
                Renumber();
            }
            _grid.ClampCursor();
        }

        /// <summary>Inserts an outline node row of the given level.</summary>
        public Node InsertNode(int index, int level)
        {
            Row r = Insert(index);
            r.IsNode = true;
            r.Node.Level = level;
            return r.Node;
        }

        internal Row Insert(int index)
        {
            Row r = new Row(_grid, null);
            _list.Insert(index, r);
            if (index == _list.Count - 1)
            {
                r._index = index;
                _grid.Changed();
            }
            else
                Renumber();
            return r;
        }
    }

    public class ColumnCollection : RowColCollection
    {
        internal readonly List<Column> _list = new List<Column>();

        internal ColumnCollection(C1FlexGridBase grid) : base(grid, 75) { }

        internal override IList Items => _list;
        public Column this[int index] => _list[index];
        public Column this[string name] { get { int i = IndexOf(name); return i < 0 ? null : _list[i]; } }

        public override int Count
        {
            get { return _list.Count; }
            set
            {
                if (value < _list.Count)
                    _list.RemoveRange(value, _list.Count - value);
                while (_list.Count < value)
                    _list.Add(new Column(_grid));
                Renumber();
                _grid.ClampCursor();
            }
        }

        public Column Add()
        {
            Count++;
            return _list[_list.Count - 1];
        }

        public void Add(int count) { Count += count; }

        /// <summary>The index of the column of that name (exact case first), or -1.</summary>
        public int IndexOf(string name)
        {
            int i = _list.FindIndex(c => c.Name == name);
            return i >= 0 ? i : _list.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
