/*
 * Returns one page of dashboard rows for the signed-in user's client. The posted grid request and
 * the client id from the authenticated user go to ApiService.PagedReadDashboardAsync, and its
 * PagedResponse is returned as 200 OK. Every call must pass authentication and antiforgery
 * validation.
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
    public class DashboardController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<DashboardController> log;

        public DashboardController(ApiService api_, ILogger<DashboardController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpPost("dashboard/list")]
        public async Task<ActionResult> GetDashboardGrid([FromBody] SyncfusionGridReqModel model_)
        {
            string clientId = this.User.GetClientId();
            PagedResponse<DashboardRowModel> results = await this.api.PagedReadDashboardAsync(clientId, model_);

            return this.Ok(results);
        }
    }
}
