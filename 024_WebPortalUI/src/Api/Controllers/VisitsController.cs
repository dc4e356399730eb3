/*
 * Returns paged visit data under /api/wp2, either the visits for a patient or a visit with its
 * insurance looked up by key. Both actions pass the client id from User and the route values to
 * ApiService and return its PagedResponse with 200.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using SYS = System.IO;

using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Authorize]
    [ValidateAntiForgeryToken]
    [Route("/api/wp2")]
    public class VisitsController : ControllerBase
    {

        private readonly ApiService api;
        private readonly ILogger<VisitsController> log;

        public VisitsController(ApiService api_, ILogger<VisitsController> log_) {

            api = api_;
            log = log_;

        }

        /// <summary>
        /// The patient id comes from the route and the list settings from the body. Both go to
        /// ApiService together with the client id.
        /// </summary>
        [HttpPost("patients/{patientId}/visits")]
        public async Task<ActionResult> GetVisitsForPatient([FromRoute(Name = "patientId")] string patientId_, [FromBody] VisitListReqModel model_) {
            string clientId = User.GetClientId();
            PagedResponse<VisitViewModel> rsp = await api.PagedGetVisitsForPatient(clientId, patientId_, model_);
            return Ok(rsp);
        }

        [HttpPost("visits/{visitPk}", Name = "PagedGetVisitWithVisitInsuranceByPk")]
        public async Task<ActionResult> PagedGetVisitWithVisitInsuranceByPk([FromRoute(Name = "visitPk")] string visitPk_) {

            string clientId = User.GetClientId();
            PagedResponse<VisitViewModel> rsp = await api.PagedGetVisitWithInsuranceByPk(clientId, visitPk_);
            return Ok(rsp);

        }
    }
}
