/*
 * Holds one cup test row as nullable columns with a status flag; ct_dtdwn is a non-nullable
 * DateTime, so it is DateTime.MinValue until set.
 */
namespace xLab.Common {
    using System;
    using xLab.Enums;

    public class CtestsDto {
        public eStatus Status;
        public int? ct_idx { get; set; }
        public int? ct_tsid { get; set; }
        public int? ct_oid { get; set; }
        public int? ct_cup { get; set; }
        public string ct_dwn { get; set; }
        public string ct_status { get; set; }
        public int? ct_wid { get; set; }
        public DateTime ct_dtdwn { get; set; }
    }


}
