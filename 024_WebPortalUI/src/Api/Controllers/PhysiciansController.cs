/*
 * Reads, lists, adds and edits physicians for the signed-in user's client. Three GET actions find
 * one physician by id, code or upin taken from the route. The list, add and edit actions are POSTs
 * that take a JSON body. Every action gets the client id from User and returns ApiService's result
 * unchanged, and the class-level antiforgery check applies to the GETs as well, because that
 * attribute validates every HTTP method.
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
    public class PhysiciansController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<PhysiciansController> log;

        public PhysiciansController(ApiService api_, ILogger<PhysiciansController> log_)
        {
            api = api_;
            log = log_;
        }


        /// <summary>
        /// The literal segments code and upin outrank this parameter, so physicians/code/X goes to
        /// the code action. A GET to physicians/list lands here with "list" as the id, because the
        /// list route accepts only POST.
        /// </summary>
        [HttpGet("physicians/{physicianId}", Name = "GetPhysicianById")]
        public async Task<ActionResult> GetPhysicianById([FromRoute(Name = "physicianId")] string model_)
        {
            var clientId = User.GetClientId();

            var physician = await api.GetPhysicianById(clientId, model_);
            return Ok(physician);
        }

        [HttpGet("physicians/code/{physicianCode}", Name = "GetPhysicianByCode")]
        public async Task<ActionResult> GetPhysicianByCode([FromRoute(Name = "physicianCode")] string model_)
        {
            var clientId = User.GetClientId();

            var physician = await api.GetPhysicianByCode(clientId, model_);
            return Ok(physician);
        }

        [HttpGet("physicians/upin/{physicianUpin}", Name = "GetPhysicianByUpin")]
        public async Task<ActionResult> GetPhysicianByUpin([FromRoute(Name = "physicianUpin")] string model_)
        {
            var clientId = User.GetClientId();

            var physician = await api.GetPhysicianByUpin(clientId, model_);
            return Ok(physician);
        }

        [HttpPost("physicians/list", Name = "PagedGetPhysicians")]
        public async Task<ActionResult> PagedGetPhysicians([FromBody] SyncfusionGridReqModel model_)
        {
            var clientId = User.GetClientId();

            var pr = await api.PagedGetPhysicians(clientId, model_);
            return Ok(pr);
        }


        [HttpPost("physicians/add", Name = "AddPhysician")]
        public async Task<ActionResult> AddPhysician([FromBody] PhysicianAddModel model_)
        {
            var clientId = User.GetClientId();

            // Unlike the patient and medication add actions, this one returns ApiService's result
            // rather than echoing the posted model.
            var physician = await api.AddPhysician(clientId, model_);
            return Ok(physician);
        }

        [HttpPost("physicians/edit", Name = "EditPhysician")]
        public async Task<ActionResult> EditPhysician([FromBody] PhysicianEditModel model_)
        {
            var clientId = User.GetClientId();

            var physician = await api.EditPhysician(clientId, model_);
            return Ok(physician);
        }
    }
}
