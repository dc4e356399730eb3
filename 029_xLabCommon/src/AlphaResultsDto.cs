/*
 * Carries one row's ars_ fields plus a status and an AlphaCrossRefDto. Clone builds the copy's
 * CrossRef as a new object, so editing the copy's cross-reference fields leaves the source
 * unchanged.
 */
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	#region Types
	public class AlphaResultsDto
	{
		#region Data Storage	
		public int? ars_id { get; set; } = null;
		public string ars_code { get; set; } = string.Empty;
		public string ars_desc { get; set; } = string.Empty;
		public int? ars_flag { get; set; } = null;

		/// <summary>
		/// CrossRef must not be null, because its five fields are read directly. The initializer
		/// ensures this unless a caller assigns null.
		/// </summary>
		public AlphaResultsDto Clone()
		{
			AlphaResultsDto rDto = new AlphaResultsDto()
			{
				ars_code = this.ars_code,
				ars_desc = this.ars_desc,
				ars_flag = this.ars_flag,
				ars_id = this.ars_id,
				Status = this.Status,
			};
			rDto.CrossRef = new AlphaCrossRefDto()
			{
				x_idx = this.CrossRef.x_idx,
				x_rsid = this.CrossRef.x_rsid,
				x_arsid = this.CrossRef.x_arsid,
				x_devid = this.CrossRef.x_devid,
				x_flagid = this.CrossRef.x_flagid
			};
			return rDto;
		}
		#endregion

		#region Meta		
		public eStatus Status { get; set; } = default(eStatus);
		public AlphaCrossRefDto CrossRef { get; set; } = new AlphaCrossRefDto();
		#endregion
	}
	#endregion
}
