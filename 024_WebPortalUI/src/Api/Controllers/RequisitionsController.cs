/*
 * Serves a sample's requisition as a PDF download. ApiService supplies the bytes for the sid and
 * client id. A missing file yields 404 unless the optional route flag asks for the placeholder
 * requisition PDF in the web root's assets folder.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.IO;
using System.Threading.Tasks;
using WebPortal.Services;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Route("/api/wp2")]
    [Authorize]
    [ValidateAntiForgeryToken]
    public class RequisitionsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<RequisitionsController> log;
        private readonly IWebHostEnvironment env;

        public RequisitionsController(ApiService api_, ILogger<RequisitionsController> log_, IWebHostEnvironment env_)
        {
            api = api_;
            log = log_;
            env = env_;
        }

        [IgnoreAntiforgeryToken]
        [HttpGet("requisitions/{sid}/{missingFileHelper?}")]
        public async Task<ActionResult> DownloadRequisition([FromRoute(Name="sid")] string sid_, [FromRoute(Name ="missingFileHelper")] bool missingFileHelper_)
        {
            var clientId = User.GetClientId();

            log.LogDebug($"      >>>>  Serving {sid_} { (missingFileHelper_ ? "with missing file helper" : "") }");
            var file = await api.ReadRequisitionFileAsync(clientId, sid_);
            if (file?.file_data == null)
            {
                log.LogError($"Can't find requisition {sid_} for {clientId}");
                if (missingFileHelper_)
                {
                    // A new response model is created only when ApiService returned none, so the
                    // placeholder bytes have an object to hold them. File.ReadAllBytes throws if
                    // the asset is absent.
                    file = file ?? new Types.SampleRequisitionRespModel();
                    file.file_data = System.IO.File.ReadAllBytes( Path.Combine(env.WebRootPath, "assets", "RequisitionNotFound.pdf"));
                }
                else
                    return NotFound();
            }
            MemoryStream ms = new MemoryStream(file.file_data, false);
            // For sid 123 the browser saves requisition-123.pdf. Range processing is off, so each
            // request gets the whole file, and the result disposes the read-only MemoryStream
            // after writing it.
            return new FileStreamResult(ms, "application/pdf") { FileDownloadName = "requisition-" + sid_ + ".pdf", EnableRangeProcessing = false };
        }
    }
}
