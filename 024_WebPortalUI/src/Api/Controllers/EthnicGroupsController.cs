/*
 * Lists ethnic groups for the signed-in user's client. The only input is the client id from the
 * authenticated user, which goes to ApiService.GetEthnicGroups, and the result is returned as 200
 * OK. Authentication and antiforgery validation apply.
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
    public class EthnicGroupsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<EthnicGroupsController> log;

        public EthnicGroupsController(ApiService api_, ILogger<EthnicGroupsController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpGet("ethnic-groups/list")]
        public async Task<ActionResult> GetEthnicGroups()
        {
            string clientId = this.User.GetClientId();
            var results = await this.api.GetEthnicGroups(clientId);

            return this.Ok(results);
        }
    }
}
