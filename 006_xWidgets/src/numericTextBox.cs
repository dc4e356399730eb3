using System.ComponentModel;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Text box for a whole number (a port, a size ...): takes digits only, and on leaving brings
    /// a number above Maximum (0: none) down to it.
    /// </summary>
    public class numericTextBox : TextBox
        {
        public int Maximum { get; set; }

        /// <summary>
        /// The number entered; null when the box holds none.
        /// </summary>
        public int? Value
            {
            get
                {
                int value;
                return int.TryParse(Text, out value) ? value : (int?)null;
                }
            }

        protected override void OnKeyPress(KeyPressEventArgs e)
            {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
            }

        protected override void OnValidating(CancelEventArgs e)
            {
            if (Maximum > 0 && Value > Maximum)
                Text = Maximum.ToString();
            base.OnValidating(e);
            }
        }

    //##################################################################################################################
    }

namespace numericTextBox
    {
    //##################################################################################################################

    /// <summary>
    /// The same box under the name some designers use (numericTextBox.numericTextBox).
    /// </summary>
    public class numericTextBox : xWidgets.numericTextBox
        {
        }

    //##################################################################################################################
    }
