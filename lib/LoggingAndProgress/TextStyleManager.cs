using System.Drawing;
using System.Windows.Forms;

namespace ManagerTextStyle
{
    /// <summary>Colour and font of the next text added to a RichTextBox.</summary>
    public class TextStyle
    {
        public Color Color { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>The installers' message styles, based on the box's own font and colour.</summary>
    public class TextStyleManager
    {
        public TextStyle Default { get; }
        public TextStyle Error { get; }
        public TextStyle Success { get; }
        public TextStyle Info { get; }
        public TextStyle Todo { get; }

        public TextStyleManager(RichTextBox rtb_)
        {
            Default = new TextStyle { Color = rtb_.ForeColor, Font = rtb_.Font };
            Error = new TextStyle { Color = Color.Red, Font = new Font(rtb_.Font, FontStyle.Bold) };
            Success = new TextStyle { Color = Color.Green, Font = new Font(rtb_.Font, FontStyle.Bold) };
            Info = new TextStyle { Color = Color.Blue, Font = rtb_.Font };
            Todo = new TextStyle { Color = Color.DarkOrange, Font = new Font(rtb_.Font, FontStyle.Bold) };
        }

        /// <summary>Text added from the end of the box on takes the style.</summary>
        public void Apply(RichTextBox rtb_, TextStyle style_)
        {
            rtb_.SelectionStart = rtb_.TextLength;
            rtb_.SelectionLength = 0;
            rtb_.SelectionColor = style_.Color;
            rtb_.SelectionFont = style_.Font;
        }
    }
}
