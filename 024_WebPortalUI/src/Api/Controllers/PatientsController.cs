/*
 * Handles patient lookup, paged patient listing and patient creation for the signed-in user's
 * client. Each is a POST that forwards its body and the client id to ApiService and returns the
 * result in a 200 response.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Api.Controllers
{
    [Authorize]
    [ApiController]
    [Route("/api/wp2")]
    [ValidateAntiForgeryToken]
    public class PatientsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<PatientsController> log;

        public PatientsController(ApiService api_, ILogger<PatientsController> log_)
        {
            api = api_;
            log = log_;
        }


        /// <summary>
        /// Lookup takes its own request model rather than the grid model used by the list action,
        /// and both go through paged ApiService calls.
        /// </summary>
        [HttpPost("patients/lookup", Name = "LookupPatient")]
        public async Task<ActionResult> LookupPatient([FromBody] PatientLookupReqModel model_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedPatientLookup(clientId, model_);
            return Ok(pr);
        }

        [HttpPost("patients/list", Name = "GetPatients")]
        public async Task<ActionResult> GetPatients([FromBody] SyncfusionGridReqModel model_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedGetPatients(clientId, model_);
            return Ok(pr);
        }

        [HttpPost("patients/add", Name = "AddPatient")]
        public async Task<ActionResult> AddPatient([FromBody] PatientViewModel model_)
        {
            var clientId = User.GetClientId();

            await api.AddPatient(clientId, model_);
            // Returns the posted model as it was sent, once AddPatient has completed.
            return Ok(model_);
        }
    }
}
