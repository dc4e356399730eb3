using xLab.Types;
using xLab.Enums;
using prineTia.Framework;

namespace xLab.Common
{
	/// <summary>
	/// Represents an Ask At Order Entry (AOE) response associated with a sample.
	/// </summary>
	public class SampleAoeDto
	{
		public int? 	 idx		{ get; set; } = null;
		public int? 	 sid 		{ get; set; } = null;
		public int? 	 aoe_idx	{ get; set; } = null;
		/// <summary>The column's name (sampleaoe.reflabaoe_id) for aoe_idx, as the order entry reads it.</summary>
		public int? 	 reflabaoe_id	{ get => aoe_idx; set => aoe_idx = value; }
		public string	 value		{ get; set; } = string.Empty;
        /// <summary>
        /// Marked Skip and set to New by default, so a freshly built answer counts as unsaved.
        /// </summary>
        [Skip]
        public eStatus Status { get; set; } = eStatus.New;
	}
}
