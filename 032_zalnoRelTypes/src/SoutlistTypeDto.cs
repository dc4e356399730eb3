using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of soutlist: an output (print, fax, web ...) of a sample to a device.
    /// </summary>
    public class SoutlistTypeDto
    {
        public int? so_idx { get; set; }
        public int? so_sid { get; set; }
        public int? so_devid { get; set; }
        public DateTime so_dt { get; set; }
        public OutType so_outtype { get; set; }
        public OutRptType so_rpttype { get; set; }
        public eStatus Status { get; set; }
    }
}
