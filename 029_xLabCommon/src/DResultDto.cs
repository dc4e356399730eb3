/*
 * Holds one test result row together with its result-set name, code and decimal places, its PDF
 * attachment and an edit state, and can turn such a row into a new unsaved record. Clone builds
 * the copy from its argument, not from the instance it is called on, so any instance, even a fresh
 * one, can produce it.
 */
using System;
using xLab.Enums;

namespace xLab.Common
{
    public class DResultDto
    {
        public int? r_id { get; set; } = null;
        public int? r_rsid { get; set; } = null;
        public string r_status { get; set; } = string.Empty;
        public string r_resultinfrom { get; set; } = string.Empty;
        public int? r_resultinby { get; set; } = null;
        /// <summary>
        /// The two timestamps are non-nullable and start at DateTime.MinValue, which Clone copies
        /// like any other value.
        /// </summary>
        public DateTime r_dtresultin { get; set; } = DateTime.MinValue;
        public DateTime r_dtverified { get; set; } = DateTime.MinValue;
        public int? r_verifiedby { get; set; } = null;
        public string r_units { get; set; } = string.Empty;
        public string r_refflag { get; set; } = string.Empty;
        public string r_range { get; set; } = string.Empty;
        public string r_deltaflag { get; set; } = string.Empty;
        public string r_deltarange { get; set; } = string.Empty;
        public float? r_fltres { get; set; } = null;
        public string r_raw { get; set; } = string.Empty;
        public int? r_sid { get; set; } = null;
        public int? r_ctests { get; set; } = null;
        public string r_comment { get; set; } = string.Empty;
        public ResultTypes r_type { get; set; } = ResultTypes.Numeric;
        public int ? r_ancil { get; set; } = null;
        public int? Porder { get; set; } = null;
        public bool r_resultrequired { get; set; } = false;
        public decimal? r_cutoff { get; set; } = null;
        public decimal? r_limit { get; set; } = null;
        public int? r_deviceid { get; set; } = null;


        public ResultsDto dtoResult { get; set; }

        public string rs_name { get; set; }
        public string rs_code { get; set; }
        public int? rs_dp { get; set; }
        /// <summary>
        /// New records start as eStatus.New, and Clone forces New whatever state the source is in.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;
        public bool IsNew { get; set; }
        public ResultPdfDto rPdf { get; set; }
        /// <summary>
        /// Copies every r_ field except r_id, which becomes null so the copy has no row id. Porder
        /// is not copied and stays null, and IsNew stays false. dtoResult is copied through its own
        /// Clone, so a null dtoResult on the source throws NullReferenceException. rPdf is
        /// assigned, not cloned, so both records point at the same ResultPdfDto.
        /// </summary>
        public DResultDto Clone(DResultDto other_)
        {
            return new DResultDto
            {
                r_id = null,
                r_rsid = other_.r_rsid,
                r_status = other_.r_status,
                r_resultinfrom = other_.r_resultinfrom,
                r_resultinby = other_.r_resultinby,
                r_dtresultin = other_.r_dtresultin,
                r_dtverified = other_.r_dtverified,
                r_verifiedby = other_.r_verifiedby,
                r_units = other_.r_units,
                r_refflag = other_.r_refflag,
                r_range = other_.r_range,
                r_deltaflag = other_.r_deltaflag,
                r_deltarange = other_.r_deltarange,
                r_fltres = other_.r_fltres,
                r_raw = other_.r_raw,
                r_sid = other_.r_sid,
                r_ctests = other_.r_ctests,
                r_comment = other_.r_comment,
                r_type = other_.r_type,
                r_ancil = other_.r_ancil,
                r_resultrequired = other_.r_resultrequired,
                r_cutoff = other_.r_cutoff,
                r_limit = other_.r_limit,
                r_deviceid = other_.r_deviceid,

                Status = eStatus.New,
                dtoResult = other_.dtoResult.Clone(),
                rs_code = other_.rs_code,
                rs_name = other_.rs_name,
                rs_dp = other_.rs_dp,
                rPdf = other_.rPdf
            };
        }
    }
}
