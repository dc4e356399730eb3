/*
 * Adjusts form inputs from per-client field metadata. It acts when the page model is a
 * FieldMetadataPageModel and the bound property's dynamic-metadata tag matches a field id. It then
 * adds client-side required validation, shows the field's default as a placeholder, and may make
 * auto-numbered record fields read-only.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

using WebPortal.Types;
using WebPortal.UI.Pages;

namespace WebPortal.UI.TagHelpers
{
	[HtmlTargetElement(Attributes = Attr.AspFor)]
	[HtmlTargetElement(Attributes = Attr.EjsFor)]
	public class HtmlInputDynamicMetadataTagHelper : TagHelper
	{
		[ViewContext]
		public ViewContext? ViewContext { get; set; }

		public ModelExpression? AspFor { get; set; }
		public ModelExpression? EjsFor { get; set; }

		/// <summary>
		/// int.MinValue runs this before other tag helpers on the element, so they see the added
		/// attributes.
		/// </summary>
		public override int Order => int.MinValue;

		public override Task ProcessAsync(
			TagHelperContext context, TagHelperOutput output)
		{
			// asp-for is used when both bindings are present; the field id match is
			// case-insensitive and the first match wins.
			if (ViewContext!.ViewData.Model is FieldMetadataPageModel pm &&
			  (AspFor ?? EjsFor!).Metadata.AdditionalValues.TryGetValue(Wp2DynamicMetadataAttribute.Name, out object? v) &&
			  v is string tag &&
			  pm.FieldMetadata.FirstOrDefault((f) => string.Compare(f.fid, tag, true) == 0) is OrderDefaults field)
			{
				var attrs = output.Attributes;

				if (field.frequired)
				{
					// An existing data-val value is kept, while data-val-required is set to "true"
					// regardless.
					if (!attrs.TryGetAttribute(Attr.DataVal, out var _))
					{
						attrs.SetAttribute(Attr.DataVal, "true");
					}
					attrs.SetAttribute(Attr.DataValRequired, "true");
				}

				var @default = field.fdefault.Trim();
				if (!string.IsNullOrEmpty(@default))
				{
					attrs.SetAttribute(Attr.Placeholder, @default);
					attrs.SetAttribute(Attr.PlaceholderAsValue, "true");

					// Exact, case-sensitive match on the trimmed default, and only for elements
					// carrying the record-number attribute; the readonly_auto_rn system setting
					// then decides whether readonly is added.
					if (@default == "<AUTO>" && attrs.TryGetAttribute(Attr.RecordNumberField, out var _))
					{
						var rof = pm.SystemSettings.FirstOrDefault((itm) => string.Compare(itm.name, Attr.ReadonlyAutoRn, true) == 0);
						var @readonly = (rof?.value).AsBool();
						if (@readonly)
						{
							attrs.SetAttribute(Attr.Readonly, "true");
						}
					}
				}
			}

			return base.ProcessAsync(context, output);
		}

		private static class Attr
		{
			public const string DataVal = "data-val";
			public const string DataValRequired = "data-val-required";
			public const string Placeholder = "placeholder";
			public const string PlaceholderAsValue = "placeholder-as-value";
			public const string RecordNumberField = "data-record-number-field";

			public const string AspFor = "asp-for";
			public const string EjsFor = "ejs-for";

			public const string Readonly = "readonly";
			public const string ReadonlyAutoRn = "readonly_auto_rn";
		}
	}
}
