/*
 * Row shape for the dashboard grid, holding patient details plus order and report status as text.
 */
using System;
using Newtonsoft.Json;

namespace WebPortal.Types
{
	public class DashboardRowModel
	{
		public int Sid { get; set; }
		public string sampleId { get; set; }
		public string patientName { get; set; }
		public string patientMrn { get; set; }
		public string patientGender { get; set; }
		/// <summary>
		/// This is non-nullable, so a missing birth date reads as DateTime.MinValue.
		/// </summary>
		public DateTime patientDob { get; set; }
		public string status { get; set; }
		public string orders { get; set; }
		public string reportStatus { get; set; }
	}
}
