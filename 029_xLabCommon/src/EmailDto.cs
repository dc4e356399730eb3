/*
 * Carries one email device record, loaded from the email table and its joined device. Defaults
 * leave a fresh instance New, not automatic, dated now, with lastmodified at DateTime.MaxValue.
 */
using System;
using xLab.Enums;

namespace xLab.Common
{
	public class EmailDto
	{
		public EmailDto()
		{
		}
		
		#region Properties
		
		public int? email_id { get; set; }
		public int? email_devid { get; set; }
		public bool email_auto { get; set; } = false;
		public int? email_attributes { get; set; }
		public DateTime email_dt { get; set; } = DateTime.Now;
		public DateTime lastmodified { get; set; } = DateTime.MaxValue;
		public DeviceDto device { get; set; }
		
		/// <summary>
		/// get Email Dto facility from email device table
		/// </summary>
		public int? dev_facility { get; set; }
		public eStatus Status { get; set; } = eStatus.New;
		
		#endregion
	}
}
