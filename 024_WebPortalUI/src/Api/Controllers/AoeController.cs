/*
 * Gives signed-in portal users read-only lookups of AOE questions. Each action takes the caller's
 * client id from the authenticated user and passes it to the shared ApiService with one
 * identifier: a route string id, a numeric uid, a posted code argument or a test id. The result
 * comes back unchanged as 200 OK. Authentication and the antiforgery check both run before any
 * action body.
 */
namespace WebPortal.UI.Api.Controllers
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using WebPortal.Services;
    using WebPortal.Types;

    [Authorize]
    [ApiController]
    [ValidateAntiForgeryToken]
    [Route("/api/wp2")]
    public class AoeController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<PhysiciansController> log;

        public AoeController(ApiService api_, ILogger<PhysiciansController> log_)
        {
            this.api = api_;
            this.log = log_;
        }

        [HttpGet("aoe/questions/{questionId}", Name = nameof(GetAoeQuestionById))]
        public async Task<ActionResult> GetAoeQuestionById([FromRoute(Name = "questionId")] string model_)
        {
            string clientId = this.User.GetClientId();
            AoeQuestionViewModel results = await this.api.GetAoeQuestionById(clientId, model_);
            return this.Ok(results);
        }

        [HttpGet("aoe/questions/uid/{questionUid}", Name = nameof(GetAoeQuestionByUid))]
        public async Task<ActionResult> GetAoeQuestionByUid([FromRoute(Name = "questionUid")] long model_)
        {
            string clientId = this.User.GetClientId();
            AoeQuestionViewModel results = await this.api.GetAoeQuestionByUid(clientId, model_);
            return this.Ok(results);
        }

        [HttpPost("aoe/questions/code", Name = nameof(GetAoeQuestionByCode))]
        public async Task<ActionResult> GetAoeQuestionByCode([FromBody] AoeByCodeArg model_)
        {
            string clientId = this.User.GetClientId();
            AoeQuestionViewModel results = await this.api.GetAoeQuestionByCode(clientId, model_);
            return this.Ok(results);
        }

        [HttpGet("aoe/questions/test/{testId}", Name = nameof(GetAoeQuestionByTestPk))]
        public async Task<ActionResult> GetAoeQuestionByTestPk([FromRoute(Name = "testId")] long model_)
        {
            string clientId = this.User.GetClientId();
            // The list is typed only as objects, so its element shape is whatever ApiService
            // produces.
            List<object> results = await this.api.GetAoeQuestionsByTestPk(clientId, model_);
            return this.Ok(results);
        }
    }
}
