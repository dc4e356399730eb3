using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of ooutlist: an output (print, fax, web ...) of an order to a device.
    /// </summary>
    public class OoutlistTypeDto
    {
        public int? oo_idx { get; set; }
        public int? oo_oid { get; set; }
        public int? oo_devid { get; set; }
        public DateTime oo_dt { get; set; }
        public OutType oo_outtype { get; set; }
        public OutRptType oo_rpttype { get; set; }
        public eStatus Status { get; set; }
    }
}
