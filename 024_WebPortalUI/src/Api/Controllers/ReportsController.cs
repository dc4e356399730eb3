/*
 * Streams a sample's report PDF to the browser. ApiService supplies the file for the sid, given
 * the client id and User. When no bytes come back, the action answers 404, or it serves a
 * placeholder PDF from the web root if the optional route flag is true.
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
    public class ReportsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<ReportsController> log;
        private readonly IWebHostEnvironment env;

        public ReportsController(ApiService api_, ILogger<ReportsController> log_, IWebHostEnvironment env_)
        {
            api = api_;
            log = log_;
            env = env_;
        }


        /// <summary>
        /// IgnoreAntiforgeryToken overrides the class-level check so that a plain link can fetch
        /// the file. The trailing flag is optional and binds to false when absent, so reports/123
        /// gives 404 for a missing file, while reports/123/true gets the placeholder.
        /// </summary>
        [HttpGet("reports/{sid}/{missingFileHelper?}")]
        [IgnoreAntiforgeryToken]
        public async Task<ActionResult> DownloadReport([FromRoute(Name="sid")] string sid_, [FromRoute(Name = "missingFileHelper")] bool missingFileHelper_)
        {
            var clientId = User.GetClientId();

            log.LogDebug($"      >>>>  Serving {sid_} {(missingFileHelper_ ? "with missing file helper" : "")}");
            var file = await api.ReadSampleReportFileAsync(clientId, sid_, User);
            // The null-conditional covers both a missing response object and a response without
            // file data.
            if (file?.file_data == null)
            {
                log.LogError($"Can't find report {sid_} for {clientId}");
                if (missingFileHelper_)
                {
                    file = file ?? new Types.SampleReportRespModel();
                    file.file_data = System.IO.File.ReadAllBytes(Path.Combine(env.WebRootPath, "assets", "ReportNotFound.pdf"));
                }
                else
                    return NotFound();
            }
            MemoryStream ms = new MemoryStream(file.file_data, false);
            return new FileStreamResult(ms, "application/pdf") { FileDownloadName = "report-" + sid_ + ".pdf", EnableRangeProcessing = false };
        }
    }
}
