/*
 * Handles user lookup, paging, creation and editing under /api/wp2/users. Each action reads the
 * client id from User and passes it, with the route or body data, to the matching ApiService call.
 * Lookups by id or by code turn a null result into 404, and the other actions return whatever
 * ApiService gives with 200.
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
    /// <summary>
    /// Authentication and an antiforgery token are required on every action, the GET lookups
    /// included.
    /// </summary>
    [ValidateAntiForgeryToken]
    [Authorize]
    [ApiController]
    [Route("/api/wp2")]
    public class UsersController : ControllerBase
    {

        private readonly ApiService api;
        private readonly ILogger<UsersController> log;

        public UsersController(ApiService api_, ILogger<UsersController> log_) {

            api = api_;
            log = log_;

        }

        [HttpGet("users/{userId}", Name = "GetUserById")]
        public async Task<ActionResult> GetUserById([FromRoute(Name = "userId")] string model_) {

            string clientId = User.GetClientId();
            UserViewModel rsp = await api.GetUserById(clientId, model_);
            // The cast to ActionResult gives both branches of the conditional one shared type,
            // since OkObjectResult and NotFoundResult are different classes.
            return rsp != null ? (ActionResult)Ok(rsp) : NotFound();

        }

        [HttpGet("users/code/{userCode}", Name = "GetUserByCode")]
        public async Task<ActionResult> GetUserByCode([FromRoute(Name = "userCode")] string model_) {

            string clientId = User.GetClientId();
            UserViewModel rsp = await api.GetUserByCode(clientId, model_);
            return rsp != null ? (ActionResult)Ok(rsp) : NotFound();

        }

        [HttpPost("users/list", Name = "PagedGetUsers")]
        public async Task<ActionResult> PagedGetUsers([FromBody] SyncfusionGridReqModel model_) {

            string clientId = User.GetClientId();
            // The grid request body is passed on whole, and the paged result goes back with 200
            // whatever it holds.
            PagedResponse<UserViewModel> rsp = await api.PagedGetUsers(clientId, model_);
            return Ok(rsp);

        }
        
        [HttpPost("users/add", Name = "AddUser")]
        public async Task<ActionResult> AddUser([FromBody] UserAddModel model_) {

            string clientId = User.GetClientId();
            UserViewModel rsp = await api.AddUser(clientId, model_);
            return Ok(rsp);

        }
        
        [HttpPost("users/edit", Name = "EditUser")]
        public async Task<ActionResult> EditUser([FromBody] UserEditModel model_) {

            string clientId = User.GetClientId();
            UserViewModel rsp = await api.EditUser(clientId, model_);
            return Ok(rsp);

        }
    }
}
