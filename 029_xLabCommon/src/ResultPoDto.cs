/*
 * One result line under a test in a print order, with the result code and name and a Status that
 * starts as Unchanged when read from rows.
 */
using System.ComponentModel.DataAnnotations;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class ResultPoDto
    {

        public int? x_idx { get; set; }
        public int? x_poid { get; set; }
        public int? x_tspid { get; set; }
        public int? x_rs { get; set; }
        public int? x_rsord { get; set; }

        public eStatus Status { get; set; }

        public string rs_code { get; set; } = string.Empty;
        public string rs_name { get; set; } = string.Empty;


        public ResultPoDto()
        {

        }
    }
}
