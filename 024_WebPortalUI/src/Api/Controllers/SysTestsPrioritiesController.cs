/*
 * Serves the list of test priorities over GET at /api/wp2/systests/priorities/list. It fetches the
 * list through ApiService for the client id taken from User and returns it with 200.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

using SYS = System.IO;

using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Api.Controllers
{

    /// <summary>
    /// Every action here needs an authenticated user and a valid antiforgery token. That includes
    /// this GET, because ValidateAntiForgeryToken does not exempt safe methods.
    /// </summary>
    [ApiController]
    [Authorize]
    [ValidateAntiForgeryToken]
    [Route("/api/wp2")]
    public class SysTestsPrioritiesController : ControllerBase
    {

        private readonly ApiService api;
        private readonly ILogger<SysTestsController> log;

        public SysTestsPrioritiesController(ApiService api_, ILogger<SysTestsController> log_) {

            api = api_;
            log = log_;

        }

        [HttpGet("systests/priorities/list")]
        public async Task<ActionResult> GetTestPriorities() {

            string clientId = User.GetClientId();
            List<TestPriority> rsp = await api.GetTestPriorities(clientId);
            return Ok(rsp);
        }
    }
}
