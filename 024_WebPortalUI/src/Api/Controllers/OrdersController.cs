/*
 * Accepts an order context by POST and hands it to ApiService.SaveOrderContextWrapper, together
 * with the injected lorvolix_ client and the signed-in User, then returns whatever the wrapper
 * produces.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using WebPortal.Services;

namespace WebPortal.UI.Api.Controllers
{
    [Authorize]
    [ApiController]
    [Route("/api/wp2")]
    [ValidateAntiForgeryToken]
    public class OrdersController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<OrdersController> log;

        public OrdersController(ApiService api_, ILogger<OrdersController> log_)
        {
            api = api_;
            log = log_;
        }


        [HttpPost("orders/save")]
        public async Task<ActionResult> SaveOrderContext([FromBody] OrderContext model_, [FromServices]LorvolixHttpClient lorvolix_)
        {
            // Unlike the other actions, no client id is read here; the User principal itself is
            // passed on.
            var o = await api.SaveOrderContextWrapper(model_, lorvolix_, User);
            return Ok(o);
        }
    }
}
