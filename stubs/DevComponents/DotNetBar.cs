// Stand-in for DevComponents.DotNetBar: the style enums, items and list box the code names. The
// look (styles, corner types, licence key) is kept only; ListBoxAdv shows its items in a ListBox.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle
    {
        Office2003,
        OfficeXP,
        Office2007,
        VS2010,
        Office2010,
        Windows7,
        OfficeMobile2014,
        StyleManagerControlled
    }

    public enum eCornerType
    {
        Square
    }

    public enum eSelectionMode
    {
        One,
        MultiSimple
    }

    public enum eSuperTabStyle
    {
        Office2010BackstageBlue
    }

    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }

    public class BaseItem : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class ListBoxItem : BaseItem
    {
    }

    public class ListBoxAdv : Panel
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ListBoxAdv()
        {
            Controls.Add(_list);
            Items = new ListBoxAdvItems(_list);
            _list.Click += (s, e) => ItemClick?.Invoke(this, e);
        }

        /// <summary>Raised when an item is clicked.</summary>
        public event EventHandler ItemClick;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public ListBoxAdvItems Items { get; private set; }
        public ListBox.SelectedObjectCollection SelectedItems => _list.SelectedItems;

        public eSelectionMode SelectionMode
        {
            get { return _list.SelectionMode == System.Windows.Forms.SelectionMode.MultiSimple ? eSelectionMode.MultiSimple : eSelectionMode.One; }
            set { _list.SelectionMode = value == eSelectionMode.MultiSimple ? System.Windows.Forms.SelectionMode.MultiSimple : System.Windows.Forms.SelectionMode.One; }
        }
    }

    /// <summary>The items of a ListBoxAdv; anything that is not an item is added as a ListBoxItem
    /// with its text.</summary>
    public class ListBoxAdvItems
    {
        private readonly ListBox _list;

        internal ListBoxAdvItems(ListBox list)
        {
            _list = list;
        }

        public void Add(object item)
        {
            _list.Items.Add(item as BaseItem ?? new ListBoxItem { Text = Convert.ToString(item) });
        }

        public void AddRange(BaseItem[] items)
        {
            _list.Items.AddRange(items);
        }

        public void Clear()
        {
            _list.Items.Clear();
        }
    }
}
