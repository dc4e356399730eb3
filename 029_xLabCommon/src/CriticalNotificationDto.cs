/*
 * Data carriers for a notification contact with its phone numbers and email addresses, filled from
 * table rows by CriticalNotificationModelExtensions. The two lists start empty. Status has no
 * initializer here, so new instances carry the enum's default value.
 */
using xLab.Enums;
using System.Collections.Generic;

namespace xLab.Common
{
	public class CriticalNotificationDto
	{
		public List<CriticalPhoneDto> phonenumbers { get; set; } = new List<CriticalPhoneDto>();
		public List<CriticalEmailDto> emailaddress { get; set; } = new List<CriticalEmailDto>();
		public int? cn_idx { get; set; }
		public string name { get; set; }
		public int? locationref { get; set; }
		public int? facility { get; set; }
		public bool enabled { get; set; }
		public bool allowconfirm { get; set; }
		public eStatus Status { get; set; }
	}
	public class CriticalPhoneDto
	{
		public int? np_idx { get; set; }
		public int? priority { get; set; }
		public string phone { get; set; }
		public int? np_cnidx { get; set; }
		public bool enabled { get; set; }
		public eStatus Status { get; set; }
	}
	public class CriticalEmailDto
	{
		public int? ne_idx { get; set; }
		public string email { get; set; }
		public string password { get; set; }
		public int? ne_cnidx { get; set; }
		public bool enabled { get; set; }
		public eStatus Status { get; set; }
	}
}
