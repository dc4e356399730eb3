/*
 * Returns one page of collections rows for the signed-in user's client. The posted
 * CollectionsReqModel and the client id from the authenticated user go to
 * ApiService.PagedReadCollectionsAsync, and its PagedResponse is returned as 200 OK.
 * Authentication and antiforgery validation apply to every call.
 */
namespace WebPortal.UI.Api.Controllers
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using WebPortal.Services;
    using WebPortal.Types;

    [ApiController]
    [Authorize]
    [ValidateAntiForgeryToken]
    [Route("/api/wp2")]
    public class CollectionsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<CollectionsController> log;

        public CollectionsController(ApiService api_, ILogger<CollectionsController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpPost("collections/list")]
        public async Task<ActionResult> GetCollectionsGrid([FromBody] CollectionsReqModel model_)
        {
            string clientId = this.User.GetClientId();
            PagedResponse<CollectionsRowModel> results = await this.api.PagedReadCollectionsAsync(clientId, model_);

            return this.Ok(results);
        }
    }
}
