/*
 * Widens WinForms controls so their text fits. Each extension method starts from the control's
 * current width, measures text with TextRenderer in the control's font, and sets Width to the
 * larger of the two values. The combo box version measures each item's ToString(), and the rich
 * text box version measures each line. The text box variants measure only their Text. Because the
 * current width is the starting value, no method ever shrinks a control.
 */
using System.Windows.Forms;

namespace xLab.Common
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Changes the combo box's own Width, not a separate drop-down setting; with no items the
        /// loop does not run and Width is reassigned its current value.
        /// </summary>
        public static void SetDropDownWidth(this ComboBox myCombo)
        {
            int maxWidth = myCombo.Width;
            int temp = 0;

            foreach (var obj in myCombo.Items)
            {
                // For example, a 120 px combo with an item that measures 140 px ends at 140, while
                // items of 80 and 100 px leave it at 120.
                temp = TextRenderer.MeasureText(obj.ToString(), myCombo.Font).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            myCombo.Width = maxWidth;
        }

        public static void SetTextBoxWidth(this TextBox tb_)
        {
            int maxWidth = tb_.Width;
            int temp = 0;

            temp = TextRenderer.MeasureText(tb_.Text, tb_.Font).Width;
            if (temp > maxWidth)
            {
                maxWidth = temp;
            }

            tb_.Width = maxWidth;
        }

        public static void SetRichTextBoxWidth(this RichTextBox rtb_)
        {
            int maxWidth = rtb_.Width;
            int temp = 0;

            // Lines splits the text at line breaks, so the widest logical line decides, measured
            // as one unbroken run even if the control wraps it.
            foreach (string obj in rtb_.Lines)
            {
                temp = TextRenderer.MeasureText(obj, rtb_.Font).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }

            rtb_.Width = maxWidth;
        }

        public static void SetPhoneTextBoxExWidth(this xWidgets.PhoneTextBoxEx ptb_)
        {
            int maxWidth = ptb_.Width;
            int temp = 0;

            // Only the current Text is measured, so calling this before the text is set leaves the
            // width as it is.
            temp = TextRenderer.MeasureText(ptb_.Text, ptb_.Font).Width;
            if (temp > maxWidth)
            {
                maxWidth = temp;
            }

            ptb_.Width = maxWidth;
        }

        public static void SetDateTextBoxWidth(this xWidgets.DateTextBox dtb_)
        {
            int maxWidth = dtb_.Width;
            int temp = 0;

            temp = TextRenderer.MeasureText(dtb_.Text, dtb_.Font).Width;
            if (temp > maxWidth)
            {
                maxWidth = temp;
            }

            dtb_.Width = maxWidth;
        }

        public static void SetTimeTextBoxWidth(this xWidgets.TimeTextBox ttb_)
        {
            int maxWidth = ttb_.Width;
            int temp = 0;

            temp = TextRenderer.MeasureText(ttb_.Text, ttb_.Font).Width;
            if (temp > maxWidth)
            {
                maxWidth = temp;
            }

            ttb_.Width = maxWidth;
        }

    }
}
