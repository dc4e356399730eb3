// Stand-in for ComponentOne C1TreeView (C1.Win.TreeView.C1TreeView, C1TreeColumn) and
// C1.Framework.AutoSizeElement: a data-bound tree with columns, nesting the items of its list by
// KeyField/ParentKeyField, shown in an outline grid; edited cells are written back to the items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace C1.Framework
{
    public enum AutoSizeElement { Both }
}

namespace C1.Win.TreeView
{
    public class TreeColumnStyles
    {
        public HorizontalAlignment HorizontalAlign { get; set; }
    }

    public class C1TreeColumn
    {
        public string Name { get; set; }
        public string HeaderText { get; set; }
        /// <summary>The field shown at each level, separated by backslashes; the last one serves deeper levels.</summary>
        public string DisplayFieldName { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = -1;
        public TreeColumnStyles Styles { get; } = new TreeColumnStyles();

        internal string Field(int level)
        {
            string[] f = (DisplayFieldName ?? "").Split('\\');
            return f[Math.Min(level, f.Length - 1)];
        }
    }

    public class C1TreeView : Control, ISupportInitialize
    {
        readonly C1FlexGrid.C1FlexGrid _grid = new C1FlexGrid.C1FlexGrid { Dock = DockStyle.Fill, ExtendLastCol = true };
        object _dataSource;
        bool _initializing;

        public C1TreeView()
        {
            Controls.Add(_grid);
            _grid.AfterEdit += WriteBack;
        }

        /// <summary>
        /// Columns is a plain list in this stub, unlike ComponentOne, where C1TreeView.Columns is a
        /// C1TreeColumnCollection.
        /// </summary>
        public List<C1TreeColumn> Columns { get; } = new List<C1TreeColumn>();
        public string DataMember { get; set; }
        public string KeyField { get; set; }
        public string ParentKeyField { get; set; }
        public C1.Framework.AutoSizeElement AutoSizeElement { get; set; }
        public bool AllowEditing { get { return _grid.AllowEditing; } set { _grid.AllowEditing = value; } }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Fill(); }
        }

        public void BeginInit() { _initializing = true; }

        public void EndInit()
        {
            _initializing = false;
            Fill();
        }

        /// <summary>One node row per item, children under their parent, columns as set.</summary>
        void Fill()
        {
            if (_initializing)
                return;
            _grid.Rows.Count = 1;
            _grid.Cols.Fixed = 0;
            _grid.Cols.Count = Columns.Count;
            for (int c = 0; c < Columns.Count; c++)
            {
                _grid[0, c] = Columns[c].HeaderText;
                _grid.Cols[c].Visible = Columns[c].Visible;
                _grid.Cols[c].Width = Columns[c].Width;
                _grid.Cols[c].TextAlign = Columns[c].Styles.HorizontalAlign == HorizontalAlignment.Center ? TextAlignEnum.CenterCenter : TextAlignEnum.LeftCenter;
            }
            _grid.Tree.Column = Columns.FindIndex(c => c.Visible);
            _grid.Tree.Style = TreeStyleFlags.Symbols;
            IList list = List();
            if (list == null || KeyField == null || ParentKeyField == null)
                return;
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(list);
            PropertyDescriptor key = props.Find(KeyField, true), parent = props.Find(ParentKeyField, true);
            List<object> items = list.Cast<object>().ToList();
            HashSet<string> keys = new HashSet<string>(items.Select(i => Convert.ToString(key.GetValue(i))));
            Action<object, int> add = null;
            add = (item, level) =>
            {
                int r = _grid.Rows.Count;
                _grid.Rows.InsertNode(r, level);
                _grid.Rows[r].UserData = item;
                for (int c = 0; c < Columns.Count; c++)
                    _grid[r, c] = props.Find(Columns[c].Field(level), true)?.GetValue(item);
                string k = Convert.ToString(key.GetValue(item));
                foreach (object child in items.Where(i => Convert.ToString(parent.GetValue(i)) == k && i != item))
                    add(child, level + 1);
            };
            foreach (object root in items.Where(i => !keys.Contains(Convert.ToString(parent.GetValue(i)))))
                add(root, 0);
            if (AutoSizeElement == C1.Framework.AutoSizeElement.Both)
                _grid.AutoSizeCols();
        }

        IList List()
        {
            IList list = ListBindingHelper.GetList(_dataSource) as IList;
            if (list != null && !string.IsNullOrEmpty(DataMember) && ListBindingHelper.GetListItemProperties(list).Find(DataMember, true) != null)
                list = ListBindingHelper.GetList(_dataSource, DataMember) as IList;
            return list;
        }

        /// <summary>Puts an edited cell into the field its column shows at that row's level.</summary>
        void WriteBack(object sender, RowColEventArgs e)
        {
            object item = _grid.Rows[e.Row].UserData;
            PropertyDescriptor p = item == null ? null : TypeDescriptor.GetProperties(item).Find(Columns[e.Col].Field(_grid.Rows[e.Row].Node.Level), true);
            if (p == null)
                return;
            object v = _grid[e.Row, e.Col];
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            p.SetValue(item, v == null || "".Equals(v) ? (object)DBNull.Value : Convert.ChangeType(v, t));
            (item as IEditableObject)?.EndEdit();
        }
    }
}
