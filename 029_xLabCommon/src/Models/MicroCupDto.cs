/*
 * Holds one cup record together with its child records. Most fields are nullable, but the
 * collection time and collected flag are not. Status drives saving. ctests and cresults start as
 * empty lists, so callers can add to them without a null check.
 */
using System;
using System.Collections.Generic;

using xLab.Enums;
using xWidgets;
using xLab.Common.Models;

namespace xLab.Common.Models
{
    public class MicroCupDto
    {
        public int? cup_idx { get; set; }
        public int? cup_sid { get; set; }
        public string? cup_id { get; set; }
        public int? cup_container { get; set; }
        public int? cup_wid { get; set; }
        public string? cup_status { get; set; }
        public int? cup_type { get; set; }
        public DateTime cup_dtcollected { get; set; }
        public int? cup_referenceby { get; set; }
        public int? cup_instrument { get; set; }

        public bool cup_collected { get; set; }
        public int? cup_containerid { get; set; }       // the spec container
        public eStatus Status { get; set; }

        public List<MicroCtestDto> ctests { get; set; } = new List<MicroCtestDto>();
        public List<MicroCresultsDto> cresults { get; set; } = new List<MicroCresultsDto>();
    }
}
