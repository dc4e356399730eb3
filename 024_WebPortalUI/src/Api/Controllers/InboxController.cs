/*
 * Returns one page of inbox rows for the signed-in user's client. The posted InboxReqModel and the
 * client id from the authenticated user go to ApiService.PagedReadInboxAsync, and its
 * PagedResponse is returned as 200 OK. Authentication and antiforgery validation apply.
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
    public class InboxController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<InboxController> log;

        public InboxController(ApiService api_, ILogger<InboxController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpPost("inbox/list")]
        public async Task<ActionResult> GetInboxGrid([FromBody] InboxReqModel model_)
        {
            string clientId = this.User.GetClientId();
            PagedResponse<InboxRowModel> results = await this.api.PagedReadInboxAsync(clientId, model_);

            return this.Ok(results);
        }
    }
}
