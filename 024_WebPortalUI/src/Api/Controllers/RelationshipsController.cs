/*
 * Returns the relationship list for the signed-in user's client through a single GET, passing the
 * client id from User to ApiService.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using WebPortal.Services;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Route("/api/wp2")]
    [Authorize]
    [ValidateAntiForgeryToken]
    public class RelationshipsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<RacesController> log;

        public RelationshipsController(ApiService api_, ILogger<RacesController> log_)
        {
            api = api_;
            log = log_;
        }

        [HttpGet("relationships/list")]
        public async Task<ActionResult> GetRelationships()
        {
            var clientId = User.GetClientId();

            var races = await api.GetRelationships(clientId);
            // If ApiService returns null, the default output formatters answer 204 No Content
            // rather than 200.
            return Ok(races);
        }
    }
}
