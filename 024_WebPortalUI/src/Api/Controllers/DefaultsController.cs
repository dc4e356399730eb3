/*
 * Looks up field metadata for a named section of the signed-in user's client. For example, GET
 * defaults/patient passes "patient" and the client id to ApiService.GetFieldMetadataFor and
 * returns the result as 200 OK. Calls need authentication and a valid antiforgery token.
 */
namespace WebPortal.UI.Api.Controllers
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using WebPortal.Types;
    using WebPortal.Services;

    [ApiController]
    [Authorize]
    [ValidateAntiForgeryToken]
    [Route("/api/wp2")]
    public class DefaultsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<DefaultsController> log;

        public DefaultsController(ApiService api_, ILogger<DefaultsController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpGet("defaults/{section}")]
        public async Task<ActionResult> Lookup([FromRoute(Name = "section")] string section_)
        {
            var clientId = this.User.GetClientId();
            var results = await this.api.GetFieldMetadataFor(clientId, section_);

            return Ok(results);
        }
    }
}
