/*
 * Holds one cup result row as nullable columns, a status flag and a nested result-data object, and
 * can build a copy meant to be saved as a new row. The copy takes every other column from the
 * given source, leaves the index null and marks the status NEW.
 */
namespace xLab.Common {
    using System;
    using xLab.Enums;

    public class CresultsDto {

        /// <summary>
        /// A public field, not a property, so it holds the enum's default value until set; Clone
        /// sets it to NEW.
        /// </summary>
        public eStatus Status;
        public int? cr_idx { get; set; }
               
        public int? cr_cup { get; set; }
        public int? cr_rid { get; set; }
        public string cr_status { get; set; }
        public string cr_dwn { get; set; }
        public int? cr_rsid { get; set; }
        public string cr_rstatus { get; set; }
        public int? cr_wid { get; set; }
        public string cr_comment { get; set; }
        public string cr_refrng { get; set; }
        public string cr_resflag { get; set; }
        public string cr_units { get; set; }
        public int? cr_ctest { get; set; }
        public string cr_raw { get; set; }
        public DateTime cr_dtdwn { get; set; }
        public bool cr_resultrequired { get; set; }
        public int? rs_type { get; set; }
        public string rs_name { get; set; }
        public string rs_code { get; set; }
        /// <summary>
        /// Each instance starts with its own empty DResultDto, so resultdata is not null unless
        /// reassigned.
        /// </summary>
        public DResultDto resultdata = new DResultDto();
        /// <summary>
        /// Reads only from other_, never from this instance, and passing null throws a
        /// NullReferenceException. cr_idx stays null so the copy carries no row index, and
        /// resultdata gets whatever other_.resultdata.Clone returns.
        /// </summary>
        public CresultsDto Clone(CresultsDto other_)  {
            return new CresultsDto() {
                cr_idx = null,
                cr_cup = other_.cr_cup,
                cr_rid = other_.cr_rid,
                cr_status = other_.cr_status,
                cr_dwn = other_.cr_dwn,
                cr_rsid = other_.cr_rsid,
                cr_rstatus = other_.cr_rstatus,
                cr_wid = other_.cr_wid,
                cr_comment = other_.cr_comment,
                cr_refrng = other_.cr_refrng,
                cr_resflag = other_.cr_resflag,
                cr_units = other_.cr_units,
                cr_ctest = other_.cr_ctest,
                cr_raw = other_.cr_raw,
                cr_dtdwn = other_.cr_dtdwn,
                cr_resultrequired = other_.cr_resultrequired,
                rs_type = other_.rs_type,
                rs_code = other_.rs_code,
                rs_name = other_.rs_name,
                Status = eStatus.NEW,
                resultdata = other_.resultdata.Clone(other_.resultdata)
            };
        }
    }
}
