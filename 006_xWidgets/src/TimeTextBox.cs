using System;
using System.Globalization;
using System.Windows.Forms;

using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Masked box for a time of day (TimeMask "00:00") read in TimeFormat (default "HH:mm").
    /// </summary>
    public class TimeTextBox : MaskedTextBox
        {
        public bool AllowEmpty { get; set; } = true;
        public string TimeFormat { get; set; }

        /// <summary>
        /// Why the last IsValid failed; "" after a good one.
        /// </summary>
        public string ValidationError { get; set; } = "";

        public string TimeMask
            {
            get { return Mask; }
            set { Mask = value; }
            }

        /// <summary>
        /// The time entered (on today's date); MinValue when the box is empty or invalid.
        /// </summary>
        public DateTime Datetime
            {
            get
                {
                DateTime value;
                return MaskedEntry.Check(Text, MaskCompleted, Pattern, CultureInfo.CurrentCulture, true, "time", out value) == "" ? value : DateTime.MinValue;
                }
            set { Text = value == DateTime.MinValue ? "" : value.ToString(Pattern, CultureInfo.CurrentCulture); }
            }

        private string Pattern
            {
            get { return MaskedEntry.Pattern(TimeFormat, "HH:mm"); }
            }

        public bool IsValid()
            {
            DateTime value;
            ValidationError = MaskedEntry.Check(Text, MaskCompleted, Pattern, CultureInfo.CurrentCulture, AllowEmpty, "time", out value);
            TimeError.SetLastTimeError(ValidationError);
            return ValidationError == "";
            }

        /// <summary>
        /// The time entered, read in format_'s short time pattern (or as 24-hour time); null when
        /// empty or invalid.
        /// </summary>
        public DateTime? ToTime(DateTimeFormatInfo format_)
            {
            DateTime value;
            return MaskedEntry.Check(Text, MaskCompleted, format_.ShortTimePattern, format_, true, "time", out value) == "" && value != DateTime.MinValue ? value : (DateTime?)null;
            }
        }

    //##################################################################################################################
    }
