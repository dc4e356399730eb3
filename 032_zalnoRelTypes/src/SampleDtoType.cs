/*
 * Holds one row of the samples table as settable properties: ids as nullable ints, flags as bools,
 * quantities as nullable decimals and an eStatus value in Status that no s_ column carries.
 */
using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of the samples table.
    /// </summary>
    public class SampleDtoType
    {
        public int? s_id { get; set; }
        public string s_accno { get; set; }
        public string s_visit { get; set; }
        public string s_status { get; set; }
        /// <summary>
        /// Priority is an int here, while an order row holds its priority as a string.
        /// </summary>
        public int? s_priority { get; set; }
        public string s_placersample { get; set; }
        public string s_fillersample { get; set; }
        public int? s_hostid { get; set; }
        public string s_clientUid { get; set; }
        public int? s_orderlocation { get; set; }
        public int? s_orderphysician { get; set; }
        public int? s_referencelab { get; set; }
        public bool s_collected { get; set; }
        public bool s_billed { get; set; }
        public bool s_reviewed { get; set; }
        public int? s_bycreated { get; set; }
        public int? s_byordered { get; set; }
        public int? s_bycollected { get; set; }
        public int? s_byreceived { get; set; }
        public int? s_reviewedby { get; set; }
        /// <summary>
        /// These times are non-nullable, so an unset one reads as DateTime.MinValue; only
        /// s_symptomonset below can be null.
        /// </summary>
        public DateTime s_dtcreate { get; set; }
        public DateTime s_dtordered { get; set; }
        public DateTime s_dtcollected { get; set; }
        public DateTime s_dtreceived { get; set; }
        public DateTime s_dtreviewed { get; set; }
        public DateTime s_dtbilled { get; set; }
        public string s_comments { get; set; }
        /// <summary>
        /// The fasting flag and the fasting hours are separate, so hours may be null while the flag
        /// is true, and the reverse.
        /// </summary>
        public bool s_fasting { get; set; }
        public decimal? s_fastinghrs { get; set; }
        public string s_pregnant { get; set; }
        /// <summary>
        /// The volume and its unit are held apart; s_vol is a number and s_volunit the text of its
        /// unit.
        /// </summary>
        public decimal? s_vol { get; set; }
        public string s_volunit { get; set; }
        public string s_cdcsymp { get; set; }
        public string s_eplinhealth { get; set; }
        public string s_rincc { get; set; }
        public DateTime? s_symptomonset { get; set; }
        /// <summary>
        /// Not one of the s_ columns; it is an eStatus value kept apart from the s_status text.
        /// </summary>
        public eStatus Status { get; set; }
    }
}
