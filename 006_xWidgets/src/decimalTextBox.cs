using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Text box for a decimal number: takes digits, the decimal point and a leading minus sign;
    /// on leaving, the number is kept within Minimum..Maximum and shown in Format ("##,###.00").
    /// </summary>
    public class decimalTextBox : TextBox
        {
        public string Format { get; set; } = "";
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }

        /// <summary>
        /// The number entered; 0 when the box holds none.
        /// </summary>
        public decimal Value
            {
            get
                {
                decimal value;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0m;
                }
            }

        protected override void OnKeyPress(KeyPressEventArgs e)
            {
            string point = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool ok = char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)
                      || (e.KeyChar.ToString() == point && !Text.Contains(point))
                      || (e.KeyChar == '-' && SelectionStart == 0 && !Text.Contains("-"));
            if (!ok)
                e.Handled = true;
            base.OnKeyPress(e);
            }

        protected override void OnValidating(CancelEventArgs e)
            {
            decimal value = Value;
            if (Maximum > Minimum)
                value = value < Minimum ? Minimum : value > Maximum ? Maximum : value;
            Text = value.ToString(Format, CultureInfo.CurrentCulture);
            base.OnValidating(e);
            }
        }

    //##################################################################################################################
    }
