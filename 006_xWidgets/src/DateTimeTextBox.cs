using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Masked box for a date and a time ("00/00/0000 00:00"), read in DateTimeFormat, or in
    /// DateFormat and TimeFormat, of FormatInfo (default: the current culture).
    /// </summary>
    public class DateTimeTextBox : MaskedTextBox
        {
        private string m_Pattern;
        private string m_DateMask;
        private string m_TimeMask;

        public bool AllowEmptyDate { get; set; } = true;
        public bool AllowEmptyTime { get; set; } = true;
        public bool AllowFuture { get; set; } = true;

        /// <summary>
        /// Years a date may lie back; 0 for any.
        /// </summary>
        public int MaxYears { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public DateTimeFormatInfo FormatInfo { get; set; }

        /// <summary>
        /// Why the last IsValid failed; "" after a good one.
        /// </summary>
        public string ValidationError { get; set; } = "";

        public bool AllowFutureDate
            {
            get { return AllowFuture; }
            set { AllowFuture = value; }
            }

        /// <summary>
        /// The pattern of date and time together (a string); the screens also hand over the
        /// culture's format here (a DateTimeFormatInfo), which is taken as FormatInfo.
        /// </summary>
        public object DateTimeFormat
            {
            get { return (object)m_Pattern ?? FormatInfo; }
            set
                {
                m_Pattern = value as string;
                if (value is DateTimeFormatInfo) FormatInfo = (DateTimeFormatInfo)value;
                }
            }

        /// <summary>
        /// The date half of the mask; with TimeMask it makes the Mask.
        /// </summary>
        public string DateMask
            {
            get { return m_DateMask; }
            set { m_DateMask = value; JoinMask(); }
            }

        public string TimeMask
            {
            get { return m_TimeMask; }
            set { m_TimeMask = value; JoinMask(); }
            }

        /// <summary>
        /// The date and time entered; MinValue when the box is empty or invalid.
        /// </summary>
        public DateTime Datetime
            {
            get
                {
                DateTime value;
                return Check(Info, out value) == "" ? value : DateTime.MinValue;
                }
            set { Text = value == DateTime.MinValue ? "" : value.ToString(FullPattern(Info), Info); }
            }

        private DateTimeFormatInfo Info
            {
            get { return FormatInfo ?? CultureInfo.CurrentCulture.DateTimeFormat; }
            }

        public bool IsValid()
            {
            DateTime value;
            ValidationError = Check(Info, out value);
            if (ValidationError == "" && value != DateTime.MinValue)
                ValidationError = MaskedEntry.Range(value, AllowFuture, MaxYears);
            DateError.SetLastDateError(ValidationError);
            TimeError.SetLastTimeError("");
            return ValidationError == "";
            }

        /// <summary>
        /// The date and time entered, read in format_; MinValue when empty or invalid.
        /// </summary>
        public DateTime ToDateTime(DateTimeFormatInfo format_)
            {
            DateTime value;
            return Check(format_, out value) == "" ? value : DateTime.MinValue;
            }

        private void JoinMask()
            {
            if (!string.IsNullOrEmpty(m_DateMask) && !string.IsNullOrEmpty(m_TimeMask))
                Mask = m_DateMask + " " + m_TimeMask;
            }

        private string DatePattern(DateTimeFormatInfo info_)
            {
            return MaskedEntry.Pattern(DateFormat, info_.ShortDatePattern);
            }

        private string FullPattern(DateTimeFormatInfo info_)
            {
            return m_Pattern ?? DatePattern(info_) + " " + MaskedEntry.Pattern(TimeFormat, "HH:mm");
            }

        /// <summary>
        /// A date without its time counts as that day's midnight when AllowEmptyTime.
        /// </summary>
        private string Check(DateTimeFormatInfo info_, out DateTime value_)
            {
            int split = Mask.IndexOf(' ');
            if (split > 0 && !MaskedEntry.IsEmpty(Text) && MaskedEntry.IsEmpty(Text.Length > split ? Text.Substring(split) : ""))
                {
                value_ = DateTime.MinValue;
                if (!AllowEmptyTime)
                    return "No time entered";
                string date = Text.Substring(0, Math.Min(split, Text.Length));
                bool complete = date.Count(char.IsDigit) >= Mask.Substring(0, split).Count(c => c == '0');
                return MaskedEntry.Check(date, complete, DatePattern(info_), info_, false, "date", out value_);
                }
            return MaskedEntry.Check(Text, MaskCompleted, FullPattern(info_), info_, AllowEmptyDate, "date and time", out value_);
            }
        }

    //##################################################################################################################
    }
