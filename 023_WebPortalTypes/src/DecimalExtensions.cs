using System;

namespace WebPortal.Types
{
    public static class DecimalExtensions
    {
		public static string ToFormattedString(this decimal? value_)
		{
			if (value_ is null)
				return string.Empty;

			var currVal = value_.Value;
			// Uses the current culture, so the split on "." only works where the decimal separator
			// is a period.
			var currStr = currVal.ToString(); // not format for decimal points by default
			var prts = currStr.Split(new string[] { "." },
				StringSplitOptions.RemoveEmptyEntries);
			if (prts.Length == 1)
				return currStr; // no decimal places

			// Trailing zeros are dropped: 1.50 becomes "1.5", which is then shown as "1.50"; 2.000
			// becomes "2"; 1.250 becomes "1.25".
			var decStr = prts[1].TrimEnd(new char[] { '0' }); // cut off the zeros
			if (decStr.Length == 0)
				return prts[0]; // whole value

			// One decimal place is padded to two, so money-like values read as 0.50.
			if (decStr.Length == 1)
				return currVal.ToString("F2"); // UI conventional standard

			var fmtStr = string.Format("F{0}", decStr.Length);
			return currVal.ToString(fmtStr);
		}
	}
}
