// Stand-in for MakarovDev.ExpandCollapsePanel: a panel with a header button showing its Text; a
// click on the header folds the panel to the header's height or opens it again. The button's look
// and the animation are kept only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MakarovDev.ExpandCollapsePanel
{
    public class ExpandCollapseButton : Button
    {
        public enum ExpandButtonSize
        {
            Normal
        }

        public enum ExpandButtonStyle
        {
            Circle
        }
    }

    public class ExpandCollapseEventArgs : EventArgs
    {
        public ExpandCollapseEventArgs(bool isExpanded)
        {
            IsExpanded = isExpanded;
        }

        public bool IsExpanded { get; private set; }
    }

    public class ExpandCollapsePanel : Panel
    {
        private readonly ExpandCollapseButton _header = new ExpandCollapseButton { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat };
        private bool _isExpanded = true;

        public ExpandCollapsePanel()
        {
            Controls.Add(_header);
            _header.Click += (s, e) => IsExpanded = !IsExpanded;
        }

        public ExpandCollapseButton.ExpandButtonSize ButtonSize { get; set; }
        public ExpandCollapseButton.ExpandButtonStyle ButtonStyle { get; set; }
        public bool UseAnimation { get; set; }

        /// <summary>The height when open; 0 keeps the height the panel had before it folded.</summary>
        public int ExpandedHeight { get; set; }

        public event EventHandler<ExpandCollapseEventArgs> ExpandCollapse;

        public override string Text
        {
            get { return _header.Text; }
            set { _header.Text = value; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                if (!value && ExpandedHeight == 0) ExpandedHeight = Height;
                Height = value ? ExpandedHeight : _header.Height;
                ExpandCollapse?.Invoke(this, new ExpandCollapseEventArgs(value));
            }
        }
    }

    public class AdvancedFlowLayoutPanel : FlowLayoutPanel
    {
    }
}
