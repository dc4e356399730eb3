/*
 * Maps DateTime.MinValue to null and returns every other value, including null, unchanged.
 */
using System;

namespace WebPortal.Types
{
    public static class NullableDateTimeExtensions
    {
        public static DateTime? MinValueAsNull(this DateTime? value_)
        {
            return value_ == DateTime.MinValue ? value_ = null : value_;
        }
    }
}
