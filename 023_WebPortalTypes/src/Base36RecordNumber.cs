/*
 * Builds record numbers from an optional prefix and suffix, both upper-cased, placed around the
 * current UTC time written in base 36.
 */
using System;
using System.Collections.Generic;

namespace WebPortal.Types
{
    public class Base36RecordNumber
    {
        private static readonly char[] m_alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

        public static string Next(string prefix_ = null, string suffix_ = null)
        {
			// ToFileTimeUtc counts 100-nanosecond ticks, so dividing by 10 gives microseconds. Two
			// calls in the same microsecond yield the same number.
			return (prefix_?.ToUpper() ?? string.Empty) +
				ToBase36(DateTime.UtcNow.ToFileTimeUtc() / 10) +
				(suffix_?.ToUpper() ?? string.Empty);
        }

		private static string ToBase36(long input_)
		{
            if (input_ < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(input_), input_,
                    "Must be a non-negative number");
            }

            var stack = new Stack<char>();
            // Digits are pushed least significant first, and the stack array reads them back in
            // reverse. For example, 37 gives "11", while 0 gives an empty string.
            while (input_ != 0)
            {
                stack.Push(m_alphabet[input_ % 36]);
                input_ /= 36;
            }
            return new String(stack.ToArray());
        }

    }
}
