using System.Windows.Forms;

namespace ageTextBox
{
    /// <summary>
    /// Grid editor for an age: a number and its unit, y(ears), m(onths), w(eeks), d(ays) or
    /// h(ours), as TestHelper.convertAge reads it ("2y", "36h"). Other keys are refused.
    /// </summary>
    public class ageTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "ymwdhYMWDH".IndexOf(e.KeyChar) < 0)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
