using System.ComponentModel;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Masked box for a phone number (PhoneMask "(999) 000-0000"); focus stays in the box while it
    /// holds part of a number, or nothing when AllowEmpty is off.
    /// </summary>
    public class PhoneTextBoxEx : MaskedTextBox
        {
        public bool AllowEmpty { get; set; } = true;

        public string PhoneMask
            {
            get { return Mask; }
            set { Mask = value; }
            }

        protected override void OnValidating(CancelEventArgs e)
            {
            if (MaskedEntry.IsEmpty(Text) ? !AllowEmpty : !MaskFull)
                e.Cancel = true;
            base.OnValidating(e);
            }
        }

    //##################################################################################################################
    }
