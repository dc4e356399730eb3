using System;
using System.Globalization;

namespace prineTia.Framework
{
    /// <summary>Conversions of loosely typed values (grid cells, row items); null and DBNull give empty values.</summary>
    public static class ObjectExtensions
    {
        public static string OtoString(this object value_)
        {
            return value_ == null || value_ == DBNull.Value ? string.Empty : value_.ToString();
        }

        /// <summary>Empty values and text that is not a number give 0.</summary>
        public static int OtoInt(this object value_)
        {
            int i;
            if (value_ is int) return (int)value_;
            if (value_ is IConvertible && !(value_ is string) && value_ != DBNull.Value) return Convert.ToInt32(value_);
            return int.TryParse(value_.OtoString(), out i) ? i : 0;
        }

        /// <summary>A bool, a number other than 0, or the text "true"/"1" (any case) is true.</summary>
        public static bool OtoBool(this object value_)
        {
            if (value_ is bool) return (bool)value_;
            if (value_ is string || value_ == null || value_ == DBNull.Value)
            {
                string s = value_.OtoString().Trim();
                return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ToDecimal(value_) != 0;
        }

        /// <summary>Empty values and text that is not a number give null.</summary>
        public static decimal? OtoDecimal(this object value_)
        {
            if (value_ is IConvertible && !(value_ is string) && value_ != DBNull.Value) return Convert.ToDecimal(value_);
            return value_.OtoString().ToDecimal();
        }

        /// <summary>A date value in the short date pattern; anything else gives "".</summary>
        public static string OToStringXLabDate(this object value_, DateTimeFormatInfo format_)
        {
            return value_ is DateTime ? ((DateTime)value_).ToDate(format_) : string.Empty;
        }
    }

    /// <summary>Searches of untyped lists (a combo box's items).</summary>
    public static class ListExtensions
    {
        /// <summary>The index of the first item of type T that matches; -1 when none does.</summary>
        public static int IndexOf<T>(this System.Collections.IList list_, Func<T, bool> match_)
        {
            for (int i = 0; i < list_.Count; i++)
                if (list_[i] is T item && match_(item)) return i;
            return -1;
        }
    }

    /// <summary>Age of a birth date in whole years.</summary>
    public class Age
    {
        public int Years { get; set; }
    }

    /// <summary>Dates shown and parsed with the product's date format.</summary>
    public static class DateTimeExtensions
    {
        public static string ToDate(this DateTime value_, DateTimeFormatInfo format_)
        {
            return value_.ToString(format_.ShortDatePattern, format_);
        }

        public static string ToDate(this DateTime? value_, DateTimeFormatInfo format_)
        {
            return value_.HasValue ? value_.Value.ToDate(format_) : string.Empty;
        }

        public static string ToTime(this DateTime value_, DateTimeFormatInfo format_)
        {
            return value_.ToString(format_.ShortTimePattern, format_);
        }

        public static string ToTime(this DateTime? value_, DateTimeFormatInfo format_)
        {
            return value_.HasValue ? value_.Value.ToTime(format_) : string.Empty;
        }

        public static string ToDateTime(this DateTime value_, DateTimeFormatInfo format_)
        {
            return value_.ToString(format_.ShortDatePattern + " " + format_.ShortTimePattern, format_);
        }

        public static string ToDateTime(this DateTime? value_, DateTimeFormatInfo format_)
        {
            return value_.HasValue ? value_.Value.ToDateTime(format_) : string.Empty;
        }

        public static string ToDateTime(this DateTime value_, string format_)
        {
            return value_.ToString(format_);
        }

        public static string OToStringXlabDateTime(this DateTime value_, DateTimeFormatInfo format_)
        {
            return value_.ToDateTime(format_);
        }

        /// <summary>The form MySQL reads in a literal: 2024-01-31 13:05:00.</summary>
        public static string ToMySqlDateTimeString(this DateTime value_)
        {
            return value_.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static Age ToAge(this DateTime birth_)
        {
            DateTime today = DateTime.Today;
            int years = today.Year - birth_.Year;
            if (birth_.Date > today.AddYears(-years)) years--;
            return new Age { Years = years };
        }

        /// <summary>
        /// Parses text in the product's date (and time) format; null when it does not parse, with
        /// the reason kept for DateError.GetLastDateError.
        /// </summary>
        public static DateTime? ToDateTime(this string value_, DateTimeFormatInfo format_)
        {
            DateTime result;
            if (DateTime.TryParse(value_, format_, DateTimeStyles.None, out result))
            {
                DateError.SetLastDateError(string.Empty);
                return result;
            }
            DateError.SetLastDateError("Invalid date '" + value_ + "', expected " + format_.ShortDatePattern);
            return null;
        }
    }

    /// <summary>Reason the last date parse failed; empty after a good one.</summary>
    public static class DateError
    {
        [ThreadStatic] private static string s_last;

        public static string GetLastDateError() { return s_last ?? string.Empty; }
        public static void SetLastDateError(string error_) { s_last = error_; }
    }

    /// <summary>Reason the last time parse failed; empty after a good one.</summary>
    public static class TimeError
    {
        [ThreadStatic] private static string s_last;

        public static string GetLastTimeError() { return s_last ?? string.Empty; }
        public static void SetLastTimeError(string error_) { s_last = error_; }
    }

    public static class StringExtensions
    {
        /// <summary>Text that is not a number gives null.</summary>
        public static decimal? ToDecimal(this string value_)
        {
            decimal d;
            return decimal.TryParse(value_, NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : (decimal?)null;
        }

        /// <summary>The text between the first start_ and the following end_; "" when either is missing.</summary>
        public static string Between(this string value_, string start_, string end_)
        {
            int s = value_.IndexOf(start_, StringComparison.Ordinal);
            if (s < 0) return string.Empty;
            s += start_.Length;
            int e = value_.IndexOf(end_, s, StringComparison.Ordinal);
            return e < 0 ? string.Empty : value_.Substring(s, e - s);
        }

        /// <summary>At most length_ characters from the left.</summary>
        public static string Truncate(this string value_, int length_)
        {
            return value_ == null || value_.Length <= length_ ? value_ : value_.Substring(0, length_);
        }

        /// <summary>
        /// Hours of an age text: a number with the unit y, m, w, d or h ("2y", "6 m"). A number
        /// without a unit counts as hours when bareHours_ is set, otherwise as years; blank gives
        /// null.
        /// </summary>
        public static int? FromAge(this string value_, bool bareHours_ = false)
        {
            string s = (value_ ?? string.Empty).Trim().ToLowerInvariant();
            if (s.Length == 0) return null;
            char unit = char.IsLetter(s[s.Length - 1]) ? s[s.Length - 1] : (bareHours_ ? 'h' : 'y');
            int n;
            if (!int.TryParse(s.TrimEnd('y', 'm', 'w', 'd', 'h').Trim(), out n)) return null;
            return n * AgeUnits.Hours(unit);
        }
    }

    public static class NullableExtensions
    {
        /// <summary>
        /// Age text of a number of hours in the largest unit that divides it ("2y", "3d", "5h");
        /// longUnits_ writes the unit as a word ("2 years"). Null gives "".
        /// </summary>
        public static string ToAge(this int? hours_, bool longUnits_)
        {
            if (!hours_.HasValue) return string.Empty;
            int h = hours_.Value;
            foreach (char unit in "ymwd")
            {
                int per = AgeUnits.Hours(unit);
                if (h != 0 && h % per == 0)
                    return longUnits_ ? (h / per) + " " + AgeUnits.Name(unit) : (h / per) + unit.ToString();
            }
            return longUnits_ ? h + " hours" : h + "h";
        }

        /// <summary>The value with dp_ decimals as text; null gives "".</summary>
        public static string FromDecimal(this decimal? value_, int? dp_)
        {
            return value_.HasValue ? value_.Value.ToString("F" + (dp_ ?? 0)) : string.Empty;
        }

        public static decimal? xRound(this decimal? value_, int? dp_)
        {
            return value_.HasValue ? Math.Round(value_.Value, dp_ ?? 0, MidpointRounding.AwayFromZero) : (decimal?)null;
        }
    }

    internal static class AgeUnits
    {
        public static int Hours(char unit_)
        {
            switch (unit_)
            {
                case 'y': return 24 * 365;
                case 'm': return 24 * 30;
                case 'w': return 24 * 7;
                case 'd': return 24;
                default: return 1;
            }
        }

        public static string Name(char unit_)
        {
            switch (unit_)
            {
                case 'y': return "years";
                case 'm': return "months";
                case 'w': return "weeks";
                default: return "days";
            }
        }
    }
}
