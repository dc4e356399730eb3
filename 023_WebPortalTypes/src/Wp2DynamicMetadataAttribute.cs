/*
 * Attribute allowed at most once per property, attaching a tag string; Name is a fixed key shared
 * by all instances.
 */
using System;

namespace WebPortal.Types
{
	[AttributeUsage(
		AttributeTargets.Property,
		AllowMultiple = false)]
	public class Wp2DynamicMetadataAttribute : Attribute
	{
		public static string Name => "wp2-metadata";
		public string Tag { get; set; }

		public Wp2DynamicMetadataAttribute(string tag_) => Tag = tag_;
	}
}
