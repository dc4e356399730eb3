/*
 * Holds a code read from the JSON field "code"; deserialization fails when that field is absent.
 */
using Newtonsoft.Json;

namespace WebPortal.Types
{
	public class AoeByCodeArg
	{
		[JsonRequired]
		[JsonProperty("code")]
		public string AoeqCode { get; set; }
	}
}
