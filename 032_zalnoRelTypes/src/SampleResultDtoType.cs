/*
 * Holds one result row as settable properties: ids as nullable ints, a numeric value beside the
 * raw text, flags and ranges as text, and an eStatus in Status.
 */
using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of the results table (a sample's result).
    /// </summary>
    public class SampleResultDtoType
    {
        public int? r_id { get; set; }
        public int? r_rsid { get; set; }
        public int? r_sid { get; set; }
        public int? r_ctests { get; set; }
        public string r_status { get; set; }
        public string r_resultinfrom { get; set; }
        public int? r_resultinby { get; set; }
        /// <summary>
        /// Non-nullable, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public DateTime r_dtresultin { get; set; }
        public DateTime r_dtverified { get; set; }
        public int? r_verifiedby { get; set; }
        public string r_units { get; set; }
        public string r_refflag { get; set; }
        public string r_range { get; set; }
        public string r_deltaflag { get; set; }
        public string r_deltarange { get; set; }
        /// <summary>
        /// The numeric form of the result is nullable and held beside r_raw, so a result can have
        /// text with no number.
        /// </summary>
        public float? r_fltres { get; set; }
        public string r_raw { get; set; }
        public string r_comment { get; set; }
        /// <summary>
        /// A ResultTypes enum value, unlike the text status column above it.
        /// </summary>
        public ResultTypes r_type { get; set; }
        public int? r_ancil { get; set; }
        public eStatus Status { get; set; }
    }
}
