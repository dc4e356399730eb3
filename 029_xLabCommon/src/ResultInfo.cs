/*
 * Turns a raw result string into display form, rounding numbers to the decimal places of their
 * result definition, and computes an age in whole hours.
 */
using System;
using System.Globalization;

namespace xLab.Common
{
    /// <summary>
    /// A result as it is shown: numeric results rounded to their result's decimal places, other
    /// results as entered.
    /// </summary>
    public class ResultInfo
    {
        public decimal? dResult { get; set; } = null;
        public string sResult { get; set; } = string.Empty;
        public bool isNotNumber { get; set; } = false;
        public string sFlag { get; set; } = string.Empty;
        public string sModifier { get; set; } = string.Empty;

        public static int returnHourDiff(DateTime? birth_, DateTime collected_)
        {
            // Whole hours, truncated; e.g. 29.9 hours gives 29, and a null birth gives 0.
            return birth_.HasValue ? (int)(collected_ - birth_.Value).TotalHours : 0;
        }

        public static ResultInfo returnDisplayableResult(int? rsid_, string raw_, string refflag_, int? facility_, int? devid_ = null)
        {
            var info = new ResultInfo { sResult = raw_ ?? string.Empty, sFlag = refflag_ ?? string.Empty };
            // Parsed with the invariant culture, so a point is the decimal separator. Text that
            // does not parse is kept as entered and marked isNotNumber.
            if (decimal.TryParse(raw_, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value))
            {
                int? dp = ResultsModel.FromId(rsid_)?.rs_dp;
                // E.g. raw 2.345 with rs_dp 2 rounds away from zero to 2.35 and shows 2.35. With
                // no rs_dp the value is kept unrounded and the raw text is shown.
                info.dResult = dp.HasValue ? Math.Round(value, dp.Value, MidpointRounding.AwayFromZero) : value;
                info.sResult = dp.HasValue ? info.dResult.Value.ToString("F" + dp.Value, CultureInfo.InvariantCulture) : raw_;
            }
            else
                info.isNotNumber = true;
            return info;
        }
    }
}
