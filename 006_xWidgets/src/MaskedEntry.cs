using System;
using System.Globalization;
using System.Linq;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// The rules the date and time boxes share.
    /// </summary>
    internal static class MaskedEntry
        {
        /// <summary>
        /// True when the box holds nothing but the mask's literals.
        /// </summary>
        internal static bool IsEmpty(string text_)
            {
            return !text_.Any(char.IsLetterOrDigit);
            }

        /// <summary>
        /// format_ when it is a date or time pattern, else default_ (the designers also keep masks
        /// such as "00:00" in the format properties).
        /// </summary>
        internal static string Pattern(string format_, string default_)
            {
            return string.IsNullOrEmpty(format_) || format_.IndexOfAny("yMdHhm".ToCharArray()) < 0 ? default_ : format_;
            }

        /// <summary>
        /// Reads the text of a box in pattern_ (or any form provider_ reads); complete_ tells
        /// whether the mask is filled. Gives "" when it holds a whole date/time, or is empty and
        /// allowEmpty_ (value_ is then MinValue); else the reason.
        /// </summary>
        internal static string Check(string text_, bool complete_, string pattern_, IFormatProvider provider_, bool allowEmpty_, string what_, out DateTime value_)
            {
            value_ = DateTime.MinValue;
            string text = text_.Trim();
            if (IsEmpty(text))
                return allowEmpty_ ? "" : "No " + what_ + " entered";
            if (!complete_)
                return "Incomplete " + what_ + " '" + text + "'";
            if (DateTime.TryParseExact(text, pattern_, provider_, DateTimeStyles.None, out value_) ||
                DateTime.TryParse(text, provider_, DateTimeStyles.None, out value_))
                return "";
            return "Invalid " + what_ + " '" + text + "', expected " + pattern_;
            }

        /// <summary>
        /// "" when value_ is not in the future (unless allowFuture_) and not more than maxYears_
        /// years back (0: any); else the reason.
        /// </summary>
        internal static string Range(DateTime value_, bool allowFuture_, int maxYears_)
            {
            if (!allowFuture_ && value_ > DateTime.Now)
                return "Date " + value_.ToShortDateString() + " is in the future";
            if (maxYears_ > 0 && value_ < DateTime.Today.AddYears(-maxYears_))
                return "Date " + value_.ToShortDateString() + " is more than " + maxYears_ + " years back";
            return "";
            }
        }

    //##################################################################################################################
    }
