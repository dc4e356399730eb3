/*
 * One priority row with nullable idx, host and priority, a code defaulting to empty, and a
 * Skip-marked Status.
 */
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class hxPriorityDto
    {
        public int? idx { get; set; }

        public int? host { get; set; }

        public int? priority { get; set; }

        public string code { get; set; } = string.Empty;

        [Skip(true)]
        public eStatus Status { get; set; }
    }
}
