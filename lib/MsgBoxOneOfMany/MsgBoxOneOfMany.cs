using System.Collections.Generic;
using System.Windows.Forms;

namespace MsgBoxOneOfMany
{
    /// <summary>
    /// A CommonLib.MsgBox with one radio button per choice; selected is the position (from 1) of
    /// the checked choice, 0 while none is checked.
    /// </summary>
    public class MsgBoxOneOfMany : CommonLib.MsgBox
    {
        public int selected;

        public MsgBoxOneOfMany(string text, string caption, MessageBoxIcon icon, List<string> choices) : base(text, caption, icon)
        {
            FlowLayoutPanel flp_Choices = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.TopDown };
            for (int i = 0; i < choices.Count; i++)
            {
                int position = i + 1;
                RadioButton rb = new RadioButton { Text = choices[i], AutoSize = true };
                rb.CheckedChanged += (s, e) => { if (rb.Checked) selected = position; };
                flp_Choices.Controls.Add(rb);
            }
            Controls.Add(flp_Choices);
        }
    }
}
