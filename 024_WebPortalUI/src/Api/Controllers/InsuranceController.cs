/*
 * Exposes the client's insurance companies over the authenticated /api/wp2 routes. A GET lists
 * them, and a POST adds one and then notifies the lorvolix_ client. Each action reads the client
 * id from the signed-in User before it calls ApiService.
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
    public class InsuranceController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<InsuranceController> log;

        public InsuranceController(ApiService api_, ILogger<InsuranceController> log_)
        {
            api = api_;
            log = log_;
        }


        [HttpGet("insurance/list")]
        public async Task<ActionResult> GetInsuranceCompanies()
        {
            var clientId = User.GetClientId();

            var iicm = await api.GetInsuranceCompanies(clientId);
            return Ok(iicm);
        }

        [HttpPost("insurance/add")]
        public async Task<ActionResult> AddInsurance([FromBody] InsuranceCompany model_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            var clientId = User.GetClientId();

            // The add is awaited before the notification, so if it throws, no notification is
            // sent. The notice carries clientId and the posted Idx, named index.
            await api.AddInsuranceCompany(clientId, model_);
            await lorvolix_.NotifyAboutNewInsuranceCompany(new {clientId, index = model_.Idx });

            return Ok(model_);
        }
    }
}
