/*
 * One test in a print order. It owns its resultlist, which starts empty so results can be added
 * without a null check, as Clone and the callers of InitResult do.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class TestPoDto
    {

        public int? x_idx { get; set; }
        public int? x_pid { get; set; }
        public int? x_pts { get; set; }

        public int? x_ptsorder { get; set; }

        public List<ResultPoDto> resultlist { get; set; } = new List<ResultPoDto>();
        public eStatus Status { get; set; }

        public string ts_code { get; set; } = string.Empty;
        public string ts_name { get; set; } = string.Empty;

        public TestPoDto()
        {

        }
    }
}
