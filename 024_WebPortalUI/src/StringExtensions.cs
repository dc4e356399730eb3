/*
 * Trims the value for view output. Null, empty or whitespace-only input becomes raw HTML for a
 * non-breaking-space div with class border-bottom; any other input comes back as the trimmed plain
 * string.
 */
using Microsoft.AspNetCore.Html;
using System;

namespace WebPortal.UI
{
    public static class StringExtensions
    {
        public static object HandwriteCellIfInvalid(this string value_)
        {
            value_ = value_?.Trim();

            if (String.IsNullOrEmpty(value_))
            {
                value_ = "<div class=\"border-bottom\">&nbsp;</div>";

                return new HtmlString(value_);
            }

            return value_;
        }
    }
}
