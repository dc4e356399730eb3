/*
 * For labels bound with asp-for, appends the wp2-required-field CSS class when the bound
 * property's dynamic-metadata tag names a required field in the page's field metadata.
 */
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

using WebPortal.Types;
using WebPortal.UI.Pages;

namespace WebPortal.UI.TagHelpers
{
	[HtmlTargetElement("label", Attributes = Attr.AspFor)]
	public class HtmlLabelDynamicMetaTagHelper : TagHelper
	{
		[ViewContext]
		public ViewContext? ViewContext { get; set; }

		public ModelExpression? AspFor { get; set; }

		/// <summary>
		/// Runs before other tag helpers on the label.
		/// </summary>
		public override int Order => int.MinValue;

		public override Task ProcessAsync(
			TagHelperContext context, TagHelperOutput output)
		{
			if (ViewContext!.ViewData.Model is FieldMetadataPageModel pm &&
			  AspFor!.Metadata.AdditionalValues.TryGetValue(Wp2DynamicMetadataAttribute.Name, out object? v) &&
			  v is string tag &&
			  pm.FieldMetadata.FirstOrDefault((f) => string.Compare(f.fid, tag, true) == 0) is OrderDefaults field)
			{
				var attrs = output.Attributes;
				if (field.frequired)
				{
					// Appends to any existing class, e.g. "form-label" becomes "form-label
					// wp2-required-field"; with no class, the value starts with the leading space.
					attrs.TryGetAttribute(Attr.Class, out var cls);
					attrs.SetAttribute(Attr.Class, (cls?.Value ?? string.Empty) + Attr.ClassAdd);
				}
			}

			return base.ProcessAsync(context, output);
		}

		private static class Attr
		{
			public const string Class = "class";
			public const string ClassAdd = " wp2-required-field";

			public const string AspFor = "asp-for";
		}
	}
}
