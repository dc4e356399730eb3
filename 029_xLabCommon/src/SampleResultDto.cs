/*
 * Carries the fields of one sample result between layers, and Clone builds a second object holding
 * the same values, so one copy can be edited without changing the other.
 */
using System;
using xLab.Enums;

namespace xLab.Common
{
    public class SampleResultDto
    {
        public int? r_id { get; set; }
        public int? r_rsid { get; set; }
        public string r_status { get; set; }
        public string r_resultinfrom { get; set; }
        public int? r_resultinby { get; set; }
        /// <summary>
        /// DateTime cannot be null here, so a result with no result-in time holds
        /// default(DateTime), 0001-01-01 00:00.
        /// </summary>
        public DateTime r_dtresultin { get; set; }
        /// <summary>
        /// Unlike r_verifiedby, an unverified result cannot leave this empty; it reads as
        /// default(DateTime).
        /// </summary>
        public DateTime r_dtverified { get; set; }
        public int? r_verifiedby { get; set; }
        public string r_units { get; set; }
        public string r_refflag { get; set; }
        public string r_range { get; set; }
        public string r_deltaflag { get; set; }
        public string r_deltarange { get; set; }
        /// <summary>
        /// Nullable, so a result with no numeric value stays null rather than 0.
        /// </summary>
        public float? r_fltres { get; set; }
        public string r_raw { get; set; }
        public int? r_sid { get; set; }
        public int? r_ctests { get; set; }
        public string r_comment { get; set; }
        public ResultTypes r_type { get; set; }
        public int? r_ancil { get; set; }
        public eStatus Status { get; set; }

        /// <summary>
        /// Each property is assigned one by one, so a property added later must also be added here
        /// or the copy will hold its default.
        /// </summary>
        public SampleResultDto Clone()
        {
            return new SampleResultDto
            {
                r_id = this.r_id,
                r_rsid = this.r_rsid,
                r_status = this.r_status,
                r_resultinfrom = this.r_resultinfrom,
                r_resultinby = this.r_resultinby,
                r_dtresultin = this.r_dtresultin,
                r_dtverified = this.r_dtverified,
                r_verifiedby = this.r_verifiedby,
                r_units = this.r_units,
                r_refflag = this.r_refflag,
                r_range = this.r_range,
                r_deltaflag = this.r_deltaflag,
                r_deltarange = this.r_deltarange,
                r_fltres = this.r_fltres,
                r_raw = this.r_raw,
                r_sid = this.r_sid,
                r_ctests = this.r_ctests,
                r_comment = this.r_comment,
                r_type = this.r_type,
                r_ancil = this.r_ancil,
                Status = this.Status
            };
        }
    }
}
