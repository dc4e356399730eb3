/*
 * Lets the signed-in user's client page through ICD entries and add new ones. Both actions take
 * the client id from the authenticated user and forward it with the posted model to ApiService,
 * returning its result as 200 OK. Authentication and antiforgery validation apply to both.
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
    public class IcdsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<IcdsController> log;

        public IcdsController(ApiService api_, ILogger<IcdsController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpPost("icds/list")]
        public async Task<ActionResult> GetIcds([FromBody] SyncfusionGridReqModel model_)
        {
            string clientId = this.User.GetClientId();
            PagedResponse<IcdViewModel> results = await this.api.PagedGetIcds(clientId, model_);

            return this.Ok(results);
        }

        [HttpPost("icds/add", Name = nameof(AddIcd))]
        public async Task<ActionResult> AddIcd([FromBody] IcdAddModel model_)
        {
            string clientId = this.User.GetClientId();
            var result = await this.api.AddIcd(clientId, model_);

            return this.Ok(result);
        }
    }
}
