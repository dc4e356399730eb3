// Stand-in for DevComponents.DotNetBar's SuperTabControl: a WinForms TabControl whose pages are
// the SuperTabControlPanels, shown in the order of Tabs with their items' text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SuperTabItem : BaseItem
    {
        public Control AttachedControl { get; set; }
        public bool GlobalItem { get; set; }
    }

    public class SuperTabControlPanel : TabPage
    {
        public SuperTabItem TabItem { get; set; }
    }

    public class SuperTabControlBox : BaseItem
    {
        public BaseItem CloseBox { get; } = new BaseItem();
        public BaseItem MenuBox { get; } = new BaseItem();
        public List<BaseItem> SubItems { get; } = new List<BaseItem>();
    }

    /// <summary>
    /// DotNetBar's arguments also carry the previously selected tab in OldValue; this stub gives
    /// only NewValue.
    /// </summary>
    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem newValue)
        {
            NewValue = newValue;
        }

        public BaseItem NewValue { get; private set; }
    }

    public class SuperTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        private bool _arranging;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public List<BaseItem> Tabs { get; } = new List<BaseItem>();
        /// <summary>
        /// ReorderTabsEnabled and SelectedTabFont are only held in this stub; in DotNetBar they let
        /// the user drag tabs into a new order and set the selected tab's font.
        /// </summary>
        public bool ReorderTabsEnabled { get; set; }
        public Font SelectedTabFont { get; set; }
        public eSuperTabStyle TabStyle { get; set; }

        public Font TabFont
        {
            get { return Font; }
            set { Font = value; }
        }

        public int SelectedTabIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;

        protected override void OnCreateControl()
        {
            // The designer adds the panels before it links them to their items.
            _arranging = true;
            int selected = SelectedIndex;
            TabPage[] pages = Tabs.OfType<SuperTabItem>().Select(t => t.AttachedControl).OfType<SuperTabControlPanel>().ToArray();
            foreach (SuperTabControlPanel page in pages)
                page.Text = page.TabItem?.Text;
            TabPages.Clear();
            TabPages.AddRange(pages);
            SelectedIndex = Math.Max(0, Math.Min(selected, pages.Length - 1));
            _arranging = false;
            base.OnCreateControl();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_arranging)
                SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs((SelectedTab as SuperTabControlPanel)?.TabItem));
        }
    }
}
