/*
 * Returns the list of races for the signed-in user's client through one GET. That GET still needs
 * the antiforgery token, since the class-level attribute checks every method.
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
    public class RacesController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<RacesController> log;

        public RacesController(ApiService api_, ILogger<RacesController> log_)
        {
            api = api_;
            log = log_;
        }

        [HttpGet("races/list")]
        public async Task<ActionResult> GetRaces()
        {
            // The client id is read from User on each call; nothing is cached in the controller.
            var clientId = User.GetClientId();

            var races = await api.GetRaces(clientId);
            return Ok(races);
        }
    }
}
