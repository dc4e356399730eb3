/*
 * Holds one ct_ record: nullable keys, a download time and a Status, plus an OrderDto that starts
 * as an empty object rather than null.
 */
using System;

using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroCtestDto
    {
        public int? ct_idx { get; set; }
        public int? ct_cup { get; set; }
        public int? ct_tsid { get; set; }
        public int? ct_oid { get; set; }
        public DateTime ct_dtdwn { get; set; }
        public eStatus Status { get; set; }

        public OrderDto order { get; set; } = new OrderDto();
    }
}
