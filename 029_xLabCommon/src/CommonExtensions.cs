using System;
using System.Data;

namespace xLab.Common
{
    /// <summary>Extension methods the models call on tables and times.</summary>
    public static class CommonExtensions
    {
        public static bool HasRows(this DataTable dt_)
        {
            return dt_ != null && dt_.Rows.Count > 0;
        }

        /// <summary>Whole hours from this time to the later one.</summary>
        public static int DiffInHours(this DateTime from_, DateTime to_)
        {
            return (int)(to_ - from_).TotalHours;
        }
    }
}
