/*
 * Holds one cr_ record: nullable keys, a status text, a download time, a result-required flag and
 * a Status, plus a list of DResultDto rows that starts empty.
 */
using System;
using System.Collections.Generic;

using xLab.Enums;


namespace xLab.Common.Models
{
    public class MicroCresultsDto
    {
        public int? cr_idx { get; set; }
        public int? cr_cup { get; set; }
        public int? cr_rid { get; set; }
        public string? cr_status { get; set; }
        public int? cr_rsid { get; set; }
        public DateTime cr_dtdwn { get; set; }
        public int? cr_wid { get; set; }
        public bool cr_resultrequired { get; set; }
        public eStatus Status { get; set; }

        public List<DResultDto> results { get; set; } = new List<DResultDto>();

    }
}
