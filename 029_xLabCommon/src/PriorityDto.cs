using System.Collections.Generic;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// A row of the priority table with its colours, font and turnaround limits (prioritylimits).
    /// </summary>
    public class PriorityDto
    {
        public int? idx { get; set; }
        public string code { get; set; }
        public string desc { get; set; }
        public string backcolor { get; set; } = string.Empty;
        public string forecolor { get; set; } = string.Empty;
        public string font { get; set; } = string.Empty;
        public List<PriorityLimitDto> limits { get; set; } = new List<PriorityLimitDto>();
        public eStatus Status { get; set; }

        public static PriorityDto Select = new PriorityDto() { idx = -2, code = BSModel.FromType(eBsAdditions.Select), desc = "Select Priority" };
    }
}
