/*
 * Data carriers for one critical-call audit and its result rows; Status decides whether
 * InsertOrUpdate inserts, updates or skips a record. New instances start as NEW, while rows loaded
 * by Init come back as CURRENT.
 */
using xLab.Enums;
using System;
using System.Collections.Generic;
namespace xLab.Common
{
	public class CriticalCallDto
	{
		public string calltoname { get; set; } = string.Empty;
		public DateTime dtcall { get; set; } = DateTime.MinValue;
		public string mrn { get; set; } = string.Empty;
		public string comments { get; set; } = string.Empty;
		public eStatus Status { get; set; } = eStatus.NEW;
		/// <summary>
		/// Stays null until an insert assigns it from the database.
		/// </summary>
		public int? idx { get; set; } = default(int?);
		public int? tech { get; set; } = default(int?);
		public int? callto { get; set; } = default(int?);
		public int? containerid { get; set; } = default(int?);
		public int? sid { get; set; } = default(int?);
		public int? facility { get; set; } = default(int?);
		public int? reflocation { get; set; } = default(int?);
		public SampleContainerDto container { get; set; }
		/// <summary>
		/// Starts empty, so the save loop over results also works for a call that has none.
		/// </summary>
		public List<CriticalResultsDto> results = new List<CriticalResultsDto>();
	}
  public class CriticalResultsDto
  {
		public int? cr_idx { get; set; }
		public int? audit_idx { get; set; }
		public string r_name { get; set; }
		public string rs_code { get; set; }
		public int? inhouse { get; set; }
		public string r_value { get; set; }
		public string r_flag { get; set; }
		public bool ack { get; set; }
		public string comments { get; set; }
		public eStatus Status { get; set; } = eStatus.NEW;
  }
}
