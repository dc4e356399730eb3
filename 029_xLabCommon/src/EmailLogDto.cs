/*
 * Carries one email log row with recipient, delivery status, message and facility. Strings start
 * empty and Status starts New, so code that loads rows must set Existing itself.
 */
using xLab.Enums;

namespace xLab.Common
{
	/// <summary>
	/// ZALNOREL_DataTables email_log
	/// </summary>
	public class EmailLogDto
	{
		#region Properties
		
		public int? email_id { get; set; }
		public string email_to { get; set; } = string.Empty;
		public eEmailStatus email_status { get; set; } = eEmailStatus.None;
		public string email_message { get; set; } = string.Empty;
		public int? email_facility { get; set; }
		public eStatus Status { get; set; } = eStatus.New;
		
		#endregion
	}
}
