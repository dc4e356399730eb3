// Stand-in for DevComponents.DotNetBar.Controls: CircularProgress draws its value as an arc with
// its text in the middle; ComboBoxEx is a ComboBox that takes its highlight colour while focused.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class CircularProgress : Control
    {
        private int _value;
        private int _maximum = 100;

        public CircularProgress()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// BackgroundStyle and Style are only held in this stub, which always paints with system
        /// colours; DotNetBar applies them to the control's look.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public int Minimum { get; set; }
        public string ProgressText { get; set; }
        public bool ProgressTextVisible { get; set; }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = System.Math.Min(Width, Height) - 4;
            if (size <= 0) return;
            var circle = new Rectangle(2, 2, size, size);
            float sweep = Maximum > Minimum ? 360f * (Value - Minimum) / (Maximum - Minimum) : 0;
            using (var pen = new Pen(SystemColors.Highlight, 3))
            {
                e.Graphics.DrawEllipse(SystemPens.ControlDark, circle);
                e.Graphics.DrawArc(pen, circle, -90, sweep);
            }
            if (ProgressTextVisible)
                TextRenderer.DrawText(e.Graphics, ProgressText, Font, new Rectangle(size + 6, 0, Width - size - 6, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class ComboBoxEx : ComboBox
    {
        private Color _backColor;

        public eDotNetBarStyle Style { get; set; }
        public Color FocusHighlightColor { get; set; }
        public bool FocusHighlightEnabled { get; set; }

        protected override void OnEnter(System.EventArgs e)
        {
            _backColor = BackColor;
            if (FocusHighlightEnabled) BackColor = FocusHighlightColor;
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            if (FocusHighlightEnabled) BackColor = _backColor;
            base.OnLeave(e);
        }
    }
}
