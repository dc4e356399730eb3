using System;
using System.Globalization;
using System.Windows.Forms;

using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Masked box for a date (DateMask "00/00/0000") read in DateFormat (default: the culture's
    /// short date pattern).
    /// </summary>
    public class DateTextBox : MaskedTextBox
        {
        public bool AllowEmpty { get; set; } = true;
        public bool AllowFuture { get; set; } = true;
        public string DateFormat { get; set; }

        /// <summary>
        /// Why the last IsValid failed; "" after a good one.
        /// </summary>
        public string ValidationError { get; set; } = "";

        public string DateMask
            {
            get { return Mask; }
            set { Mask = value; }
            }

        /// <summary>
        /// The date entered; MinValue when the box is empty or holds no valid date.
        /// </summary>
        public DateTime Datetime
            {
            get
                {
                DateTime value;
                return MaskedEntry.Check(Text, MaskCompleted, Pattern, CultureInfo.CurrentCulture, true, "date", out value) == "" ? value : DateTime.MinValue;
                }
            set { Text = value == DateTime.MinValue ? "" : value.ToString(Pattern, CultureInfo.CurrentCulture); }
            }

        private string Pattern
            {
            get { return MaskedEntry.Pattern(DateFormat, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern); }
            }

        public bool IsValid()
            {
            DateTime value;
            ValidationError = MaskedEntry.Check(Text, MaskCompleted, Pattern, CultureInfo.CurrentCulture, AllowEmpty, "date", out value);
            if (ValidationError == "" && value != DateTime.MinValue)
                ValidationError = MaskedEntry.Range(value, AllowFuture, 0);
            DateError.SetLastDateError(ValidationError);
            return ValidationError == "";
            }

        /// <summary>
        /// The date entered, read in format_'s short date pattern; null when empty or invalid.
        /// </summary>
        public DateTime? ToDate(DateTimeFormatInfo format_)
            {
            DateTime value;
            return MaskedEntry.Check(Text, MaskCompleted, format_.ShortDatePattern, format_, true, "date", out value) == "" && value != DateTime.MinValue ? value.Date : (DateTime?)null;
            }
        }

    //##################################################################################################################
    }
