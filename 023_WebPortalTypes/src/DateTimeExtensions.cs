using System;

namespace WebPortal.Types
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Returns current date and time if the wrapped value is DateTime.MinValue, 
        /// otherwise it returns the wrapped value. 
        /// </summary>
        public static DateTime MinValueAsNow(this DateTime value_)
            => (value_ == DateTime.MinValue) ? DateTime.Now : value_;

        /// <summary>
        /// Returns the date part formatted using the provided format argument or an empty
        /// string if the wrapped datetime is null.
        /// </summary>
        public static string ToSystemDateFormat(this DateTime? value_, string format_)
        {
            // The pattern match also covers null.
            if (!(value_ is DateTime dtm))
                return string.Empty;
            return dtm.Date.ToString(format_);
        }

        public static string ToSystemTimeFormat(this DateTime? value_, string format_)
        {
            if (value_ == null)
                return string.Empty;
            // TimeSpan format strings differ from DateTime ones; for example, colons have to be
            // escaped as "hh\:mm".
            return value_.Value.TimeOfDay.ToString(format_);
        }
    }
}
