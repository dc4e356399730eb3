using System.Data;
using xLab.BsModel;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// None is the empty code, so a blank priority string is treated as no priority.
    /// </summary>
    public class ePriority { public const string Routine = "RR"; public const string Stat = "ST"; public const string Asap = "A"; public const string Preop = "PR"; public const string None = ""; } 
	public class PriorityLimitDto
    {
		public int? idx { get; set; }
        public int? priorityid { get; set; }
        public int? facilityid { get; set; }
        public int? typeid { get; set; }

        /// <summary>
        /// A new limit starts as notUse until a caller sets its status.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.notUse;

        public int limit { get; set; }
        //extended
        public TurnaroundTypeDto turnaroundType { get; set; }
    }
    public static class PriorityModelExtensions
    {
        public static void Init(this PriorityModel model_, DataTable dt_)
        {

            foreach (DataRow dr in dt_.Rows)
            {
                // Rows are appended to lDto without clearing it, so calling Init twice on the same
                // model duplicates every priority. Each row is marked Read, as it stands in the
                // table, so saving it untouched writes nothing.
                model_.lDto.Add(new PriorityDto()
                {
                    idx = dr.ToInt("idx", true),
                    code = dr.ToDbString("code"),
                    desc = dr.ToDbString("desc"),
                    backcolor = dr.ToDbString("backcolor"),
                    forecolor = dr.ToDbString("forecolor"),
                    font = dr.ToDbString("font"),
                    Status = eStatus.Read
                });
            }
        }
    }
}
