/*
 * Serves medication data for the signed-in user's client: a paged grid list, the medications of
 * one sample, and adding a medication. Each action passes the client id from User to ApiService.
 * All three are POSTs under /api/wp2 and need an antiforgery token.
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
    public class MedicationsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<MedicationsController> log;

        public MedicationsController(ApiService api_, ILogger<MedicationsController> log_)
        {
            api = api_;
            log = log_;
        }


        [HttpPost("medications/list")]
        public async Task<ActionResult> GetMedications([FromBody] SyncfusionGridReqModel model_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedGetMedications(clientId, model_);
            return Ok(pr);
        }

        /// <summary>
        /// The literal routes medications/list and medications/add take precedence over this
        /// template, so a sample key of "list" or "add" never reaches this action.
        /// </summary>
        [HttpPost("medications/{samplePk}", Name = "GetMedicationsForSampleByPk")]
        public async Task<ActionResult> GetMedicationsForSampleByPk([FromRoute(Name = "samplePk")] string samplePk_)
        {
            var clientId = User.GetClientId();

            var medications = await api.GetMedicationsForSampleByPk(clientId, samplePk_);
            return Ok(medications);
        }

        [HttpPost("medications/add")]
        public async Task<ActionResult> AddMedications([FromBody] Medication model_)
        {
            var clientId = User.GetClientId();

            await api.AddMedication(clientId, model_);
            // Returns the posted model as it was sent, not a value read back from ApiService.
            return Ok(model_);
        }
    }
}
