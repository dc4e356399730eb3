/*
 * Lenient string helpers that trim before testing, so null, empty and whitespace-only input are
 * all treated as blank.
 */
using System;
using System.Linq;

namespace WebPortal.Types
{
    public static class StringExtensions
    {
        public static bool IsEmptyOrAutoRn(this string value_)
        {
            value_ = value_?.Trim();
            if (string.IsNullOrEmpty(value_)) return true;
            // Matched case-insensitively after trimming, so " <Auto> " also returns true.
            if (value_.ToUpper() == "<AUTO>") return true;
            return false;
        }

        public static string NullIfEmptyNullOrWhitespace(this string value_)
        {
            value_ = value_?.Trim();
            return string.IsNullOrEmpty(value_) ? null : value_;
        }

        public static string EmptyAsNull(this string value_)
        {
            // Unlike NullIfEmptyNullOrWhitespace, a non-blank value comes back untrimmed: " a "
            // stays " a ".
            return value_?.Trim().Length > 0 ? value_ : null;
        }

        public static int? ParseOrNull(this string value_)
        {
            value_ = NullIfEmptyNullOrWhitespace(value_);
            // Blank input becomes null, which TryParse rejects; " 42 " gives 42 and "4x" gives
            // null.
            return int.TryParse(value_, out var result) ? result : (int?)null;
        }

        public static bool AsBool(this string value_)
        {
            value_ = value_?.Trim();
            if (string.IsNullOrEmpty(value_)) return false;
            // Any other text, such as "no" or "2", yields false.
            string[] value = new string[] { "1", "YES", "Y", "T", "TRUE", "ON" };
            if (value.Contains(value_.ToUpper())) return true;
            return false;
        }
    }
}
