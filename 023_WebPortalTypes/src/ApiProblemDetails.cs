/*
 * Defines the JSON shape of an API error in problem-details form. Title and detail default to
 * empty strings and are written even when null. Status, instance and type are left out when null.
 * Extensions collects unknown JSON members on reading and writes them back as top-level
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebPortal.Types
{
	public class ApiProblemDetails
	{
		[JsonProperty("title", NullValueHandling = NullValueHandling.Include)]
		public string Title { get; set; } = string.Empty;
		[JsonProperty("detail", NullValueHandling = NullValueHandling.Include)]
		public string Detail { get; set; } = string.Empty;
		[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
		public int? Status { get; set; }
		[JsonProperty("instance", NullValueHandling = NullValueHandling.Ignore)]
		public string Instance { get; set; }
		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonExtensionData]
		public IDictionary<string, object> Extensions { get; } =
			new Dictionary<string, object>(StringComparer.Ordinal);

		/// <summary>
		/// This indexer is write-only: assigning a key adds or overwrites an extension member, with
		/// keys compared ordinally.
		/// </summary>
		public object this[string key] { set => Extensions[key] = value; }
	}
}
