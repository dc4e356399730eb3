/*
 * Each Wp2DynamicMetadataAttribute on a model member has its Tag copied into that member's display
 * metadata, so views can read it from ModelMetadata.AdditionalValues.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using System.Linq;
using WebPortal.Types;

namespace WebPortal.UI.Attributes
{
    /// <summary>
    /// Sample from Microsoft; see https://docs.microsoft.com/en-us/aspnet/core/mvc/advanced/custom-model-metadata?view=aspnetcore-3.1
    /// </summary>
    public class AdditionalMetadataValuesProvider : IDisplayMetadataProvider, IMetadataDetailsProvider
    {
        public void CreateDisplayMetadata(DisplayMetadataProviderContext context)
        {
            foreach (var attribute in context.Attributes.OfType<Wp2DynamicMetadataAttribute>())
            {
                // All such attributes use the one key Wp2DynamicMetadataAttribute.Name, so a
                // second one on the same member collides here.
                context.DisplayMetadata.AdditionalValues.Add(Wp2DynamicMetadataAttribute.Name, attribute.Tag);
            }
        }
    }
}
