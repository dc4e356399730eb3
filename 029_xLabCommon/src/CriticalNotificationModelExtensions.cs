/*
 * Turns DataTable rows into notification DTOs, each marked CURRENT. Init appends contacts to
 * model_.lDto, while InitPhone and InitEmail ignore model_ and return fresh lists for the caller
 * to attach to a contact.
 */
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	public static class CriticalNotificationModelExtensions
	{
		/// <summary>
		/// Appends without clearing lDto, so calling it twice on one model duplicates every
		/// contact; each contact's phone and email lists stay empty here.
		/// </summary>
		public static void Init(this CriticalNotificationModel model_, System.Data.DataTable dt_)
		{
			foreach (System.Data.DataRow dataRow in dt_.Rows)
			{
				model_.lDto.Add(new CriticalNotificationDto
				{
					cn_idx = dataRow.ToInt("cn_idx", true),
					name = dataRow.ToDbString("name"),
					enabled = dataRow.ToBool("enabled"),
					allowconfirm = dataRow.ToBool("allowconfirm"),
					locationref = dataRow.ToInt("locationref", true),
					facility = dataRow.ToInt("facility", true),
					Status = eStatus.CURRENT
				});
			}
		}
		/// <summary>
		/// Returns one CriticalPhoneDto per row in table order, or an empty list for an empty
		/// table; nothing here sorts by priority.
		/// </summary>
		public static List<CriticalPhoneDto> InitPhone(this CriticalNotificationModel model_, System.Data.DataTable dt_)
		{
			var phone_ = new List<CriticalPhoneDto>();
			foreach (System.Data.DataRow dataRow in dt_.Rows)
			{
				phone_.Add(new CriticalPhoneDto
				{
					np_idx = dataRow.ToInt("np_idx", true),
					priority = dataRow.ToInt("priority", true),
					phone = dataRow.ToDbString("phone"),
					enabled = dataRow.ToBool("enabled"),
					np_cnidx = dataRow.ToInt("np_cnidx", true),
					Status = eStatus.CURRENT
				});
			}
			return phone_;
		}
		/// <summary>
		/// Returns one CriticalEmailDto per row in table order, or an empty list for an empty
		/// table.
		/// </summary>
		public static List<CriticalEmailDto> InitEmail(this CriticalNotificationModel model_, System.Data.DataTable dt_)
		{
			var email_ = new List<CriticalEmailDto>();
			foreach (System.Data.DataRow dataRow in dt_.Rows)
			{
				email_.Add(new CriticalEmailDto
				{
					ne_idx = dataRow.ToInt("ne_idx", true),
					email = dataRow.ToDbString("email"),
					password = dataRow.ToDbString("password"),
					enabled = dataRow.ToBool("enabled"),
					ne_cnidx = dataRow.ToInt("ne_cnidx", true),
					Status = eStatus.CURRENT
				});
			}
			return email_;
		}
	}
}
