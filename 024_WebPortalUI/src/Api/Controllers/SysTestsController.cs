/*
 * Provides the system tests for the signed-in user's client, either as a paged grid of all of them
 * or as the tests for one sample key. Each is fetched from ApiService with the client id read from
 * User.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Route("/api/wp2")]
    [Authorize]
    [ValidateAntiForgeryToken]
    public class SysTestsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<SysTestsController> log;

        public SysTestsController(ApiService api_, ILogger<SysTestsController> log_)
        {
            api = api_;
            log = log_;
        }


        [HttpPost("systests/list")]
        public async Task<ActionResult> PagedGetAllSystests([FromBody] SyncfusionGridReqModel model_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedGetAllSystests(clientId, model_);
            return Ok(pr);
        }

        /// <summary>
        /// The literal route systests/list takes precedence, so a sample key of "list" never binds
        /// here. This action reads no body and calls GetTestsForSampleByPk, not a paged method.
        /// </summary>
        [HttpPost("systests/{samplePk}", Name = "PagedGetSystestsForSampleByPk")]
        public async Task<ActionResult> PagedGetSystestsForSampleByPk([FromRoute(Name = "samplePk")] string samplePk_)
        {
            var clientId = User.GetClientId();

            var systestsofsample = await api.GetTestsForSampleByPk(clientId, samplePk_);
            return Ok(systestsofsample);
        }
    }
}
