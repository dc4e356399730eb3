// Stand-in for Syncfusion.Windows.Forms.Tools TabControlAdv/TabPageAdv: the WinForms tab control
// with the extra members the designers set; the look (theme, colours, images) is kept only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs args);

    /// <summary>
    /// Carries nothing in this stub, so a handler can neither cancel the change nor read the new
    /// index; Syncfusion's arguments offer both.
    /// </summary>
    public class SelectedIndexChangingEventArgs : EventArgs
    {
    }

    public class TabControlAdv : TabControl, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public Color ActiveTabColor { get; set; }
        public Font ActiveTabFont { get; set; }
        public Size BeforeTouchSize { get; set; }
        public TabControlAdvThemeStyle ThemeStyle { get; } = new TabControlAdvThemeStyle();

        public new TabPageAdv SelectedTab
        {
            get { return (TabPageAdv)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        /// <summary>Raised before another tab is selected, while the old one still is.</summary>
        public event SelectedIndexChangingEventHandler SelectedIndexChanging;

        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            SelectedIndexChanging?.Invoke(this, new SelectedIndexChangingEventArgs());
            base.OnDeselecting(e);
        }
    }

    public class TabControlAdvThemeStyle
    {
        public PrimitiveButtonStyle PrimitiveButtonStyle { get; } = new PrimitiveButtonStyle();
    }

    public class PrimitiveButtonStyle
    {
        public Image DisabledNextPageImage { get; set; }
    }

    public class TabPageAdv : TabPage
    {
        public Image Image { get; set; }
        public Size ImageSize { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ThemesEnabled { get; set; }
    }
}
