/*
 * Appends a //# sourceURL comment after script content, so browser tools list the inline script
 * under a name built from the domain and label attributes.
 */
using System;
using System.ComponentModel;

using Microsoft.AspNetCore.Razor.TagHelpers;

namespace WebPortal.UI.TagHelpers
{
	[HtmlTargetElement("ejs-scripts", Attributes = Attr.Filter)]
	[HtmlTargetElement("script", Attributes = Attr.Filter)]
	public class HtmlScriptSourceUrlTagHelper : TagHelper
	{
		[HtmlAttributeName(Attr.Filter)]
		public string Label { get; set; } = null!;

		[DefaultValue(Attr.DomainDefault)]
		[HtmlAttributeName(Attr.Domain)]
		public string Domain { get; set; } = Attr.DomainDefault;

		public override int Order => int.MaxValue;

		public override void Process(
			TagHelperContext context, TagHelperOutput output)
		{
			Domain = Domain.Trim('/');
			Domain = Domain + (string.IsNullOrEmpty(Domain) ? string.Empty : "/");

			var label = "js://" + Domain + Label.TrimStart('/');
			output.PostContent.AppendHtml($"\r\n//# sourceURL={label}\r\n");
		}

		private static class Attr
		{
			public const string Filter = "label";
			public const string Domain = "domain";
			public const string DomainDefault = "scripts";
		}
	}
}
