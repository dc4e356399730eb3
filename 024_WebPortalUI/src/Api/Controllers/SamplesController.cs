/*
 * Lists samples for the signed-in user's client in two ways: the samples of one visit as a paged
 * grid, or the sample matching a given rn. Both are POSTs that delegate to ApiService with the
 * client id from User.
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
    public class SamplesController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<SamplesController> log;

        public SamplesController(ApiService api_, ILogger<SamplesController> log_)
        {
            api = api_;
            log = log_;
        }


        [HttpPost("visits/{visitPk}/samples", Name = "PagedGetSamplesByVisitPk")]
        public async Task<ActionResult> PagedGetSamplesByVisitPk([FromRoute(Name = "visitPk")] string visitPk_, [FromBody] SyncfusionGridReqModel model_)
        {
            var clientId = User.GetClientId();
            var pr = await api.PagedGetSamplesByVisitPk(clientId, visitPk_, model_);
            return Ok(pr);
        }


        /// <summary>
        /// This action reads no request body; its only input besides the client id is the rn from
        /// the route.
        /// </summary>
        [HttpPost("samples/{sampleRn}", Name = "PagedGetSampleByRn")]
        public async Task<ActionResult> PagedGetSampleByRn([FromRoute(Name = "sampleRn")] string sampleRn_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedGetSampleByRn(clientId, sampleRn_);
            return Ok(pr);
        }
    }
}
