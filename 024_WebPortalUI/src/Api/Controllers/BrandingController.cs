/*
 * Serves branding assets without authentication, fetching each by asset name through ApiService. A
 * logo is returned as a file download and a text asset as plain content.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Route("/api/wp2")]
    public class BrandingController : ControllerBase
    {
        private readonly ApiService api;

        public BrandingController(ApiService api_)
        {
            this.api = api_;
        }

        [HttpGet("branding/logo/{assetName}", Name=nameof(GetLogo))]
        public async Task<ActionResult> GetLogo([FromRoute(Name="assetName")] string assetName_)
        {
            // These are not authenticated calls.
            var (bytes, contentType) = await this.api.GetLogo(assetName_);

            // The download name gets a prefix, so asset "header" is offered as "logo_header" with
            // the content type ApiService reported.
            return this.File(bytes, contentType, $"logo_{assetName_}");
        }

        [HttpGet("branding/text/{assetName}", Name=nameof(GetTextAsset))]
        public async Task<ActionResult> GetTextAsset([FromRoute(Name="assetName")] string assetName_)
        {
            string text = await this.api.GetTextAsset(assetName_);

            // Content with only a string sends the text as text/plain.
            return this.Content(text);
        }
    }
}
