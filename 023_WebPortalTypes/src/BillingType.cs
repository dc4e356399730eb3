/*
 * Dapper.Contrib mapping for the billingtype table, including whether insurance is required.
 */
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
	[Table("billingtype")]
	public class BillingType
	{
		[Key]
		public int idx { get; set; }
		public string code { get; set; }
		public string desc { get; set; }
		public bool req_insurance { get; set; }
	}
}
