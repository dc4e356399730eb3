using System.Windows.Forms;

namespace CommonLib
{
    /// <summary>
    /// Grid editor for a sex code (sexstatic): one letter, upper case.
    /// </summary>
    public class SexTextBox : TextBox
    {
        public SexTextBox()
        {
            MaxLength = 1;
            CharacterCasing = CharacterCasing.Upper;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsLetter(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>
    /// Grid editor for a decimal number: digits, one decimal point, a leading minus, and the
    /// other characters named ("V%": a delta range typed as "10%" or "5V").
    /// </summary>
    public class DecimalTextBoxEx : TextBox
    {
        private readonly string m_Extra;

        public DecimalTextBoxEx() : this(string.Empty)
        {
        }

        public DecimalTextBoxEx(string extra)
        {
            m_Extra = extra ?? string.Empty;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool ok = char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)
                      || (e.KeyChar == '.' && !Text.Contains("."))
                      || (e.KeyChar == '-' && SelectionStart == 0 && !Text.Contains("-"))
                      || m_Extra.ToUpperInvariant().IndexOf(char.ToUpperInvariant(e.KeyChar)) >= 0;
            if (!ok)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
