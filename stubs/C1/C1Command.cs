// Stand-in for ComponentOne C1Command docking tabs (C1.Win.C1Command): a tab control whose pages
// switch on click, and the docking manager component the designers create.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public class C1DockingTab : TabControl, ISupportInitialize
    {
        /// <summary>Space between tabs; the tabs are drawn by the base control.</summary>
        public int TabsSpacing { get; set; }

        /// <summary>Selects a page; an index past the pages added is ignored.</summary>
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { if (value < TabCount) base.SelectedIndex = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class C1DockingTabPage : TabPage
    {
    }

    public class C1DockingManager : Component, ISupportInitialize
    {
        public C1DockingManager(IContainer container) { container?.Add(this); }
        public Control ParentContainer { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
