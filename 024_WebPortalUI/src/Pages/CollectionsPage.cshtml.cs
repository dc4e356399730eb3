/*
 * Backs the collections page and its modal and AJAX handlers. On page load it reads the client's
 * system date and time formats from ApiService, falling back to Defaults. The modal handlers look
 * up patients, samples and collection rows through ApiService. They fetch container data for those
 * samples from the injected LorvolixHttpClient and render partial views. The POST handlers forward
 * JSON bodies to that same client. Inside the try blocks, an ApiProblemDetailsException returns
 * its own problem details, and any other exception becomes a 500 result carrying the exception
 * message.
 */
using Dapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using WebPortal.Services;
using WebPortal.Types;
using WebPortal.Types.Magic;
using WebPortal.UI.Attributes;
using WebPortal.UI.Extensions;

namespace WebPortal.UI.Pages
{
    public class CollectionsPage : ApiServicePageModel
    {
        public CollectionDefaultsModel CollectionDefaults
        { get; set; }

        public string SystemDateFormat
        { get; set; }

        public string SystemTimeFormat
        { get; set; }

        public CollectionsPage(ApiService api_, ClaimsPrincipal user_) : base(api_, user_)
        { }

        /// <summary>
        /// Finds the "dateformat" and "timeformat" entries by name; a missing entry or a null value
        /// falls back to the matching Defaults value.
        /// </summary>
        public async Task<ActionResult> OnGet()
        {
            var system_settings = await api.GetSettingsByModule(clientId, "system_settings");
            SystemDateFormat = system_settings.FirstOrDefault(x => x.name == "dateformat")?.value ?? Defaults.DateFormat;
            SystemTimeFormat = system_settings.FirstOrDefault(x => x.name == "timeformat")?.value ?? Defaults.TimeFormat;
            
            return Page();
        }

        public ActionResult OnPost()
        {
            return RedirectToPage();
        }

        /// <summary>
        /// Expects context to be Base64 text that decodes to "MRN,sample RN", with '-', '_' and '.'
        /// standing in for '=', '/' and '+'. Empty or whitespace-only input is rejected as Bad
        /// Context [1] before any decoding.
        /// </summary>
        public async Task<ActionResult> OnGetModalCollectSample([FromQuery(Name = "context")] string context_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            if (string.IsNullOrEmpty(context_?.Trim()))
            {
                return (new ApiProblemDetails { Status = 400, Title = "Bad Context [1]" }).ToObjectResult();
            }
            // Undoes the character substitution so Convert.FromBase64String sees standard Base64;
            // for example, a trailing "--" becomes "==".
            context_ = context_.Replace('-', '=').Replace('_', '/').Replace('.', '+');
            var b64Context = Encoding.UTF8.GetString(Convert.FromBase64String(context_));
            // Empty entries are dropped, so "A,,B" still yields two parts, while "A" or "A,B,C"
            // returns Bad Context [2].
            var parts = b64Context?.Split(',', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                return (new ApiProblemDetails { Status = 400, Title = "Bad Context [2]" }).ToObjectResult();
            }
            var pt = await api.GetPatientByMrn(clientId, parts[0], false);
            var s = await api.GetSampleByRn(clientId, parts[1], false);
            // Both lookups must find a record; if either is missing, Bad Context [3] is returned.
            if (pt == null || s == null)
            {
                return (new ApiProblemDetails { Status = 400, Title = "Bad Context [3]" }).ToObjectResult();
            }
            try
            {
                // Containers are requested for this single sample only, scoped by the client id
                // taken from the user's claims.
                var vm = new ContainerModalVm
                {
                    full_name = pt.FullName,
                    sample_rn = s.Sample_id,
                    containers = await lorvolix_.ListContainers<List<CollectSampleModel>>(new { client_id = User.GetClientId(), accessions = new string[] { s.Sample_id } })
                };
                return Partial("./collections/modal_collectSample", vm);
            }
            catch (ApiProblemDetailsException ae)
            {
                return ae.ProblemDetails.ToObjectResult();
            }
            catch (Exception e)
            {
                return (new ApiProblemDetails { Status = 500, Title = "Exception", Detail = e.Message }).ToObjectResult();
            }
        }

        /// <summary>
        /// Builds the collections report. It copies the requested range and technician into a fresh
        /// defaults object and normalises the default date and time for display. It then loads
        /// every collection row in the range and attaches each row's containers.
        /// </summary>
        public async Task<ActionResult> OnPostModalCollectionsReport([FromBody] CollectionDefaultsModel collectionDefaults_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            try
            {
                var system_settings = await api.GetSettingsByModule(clientId, "system_settings");
                var crvm = new CollectionsReportVm
                {
                    defaults = new CollectionDefaultsModel
                    {
                        DefaultTech = collectionDefaults_.DefaultTech,
                        StartingDate = collectionDefaults_.StartingDate,
                        StartingTime = collectionDefaults_.StartingTime,
                        EndingDate = collectionDefaults_.EndingDate,
                        EndingTime = collectionDefaults_.EndingTime
                    },
                    SystemDateFormat = system_settings.FirstOrDefault(x => x.name == "dateformat")?.value ?? Defaults.DateFormat,
                    SystemTimeFormat = system_settings.FirstOrDefault(x => x.name == "timeformat")?.value ?? Defaults.TimeFormat,
                };
                if (collectionDefaults_.DefaultDate.NullIfEmptyNullOrWhitespace() != null)
                {
                    try
                    {
                        // A parsable date is reformatted to the system date format with its time
                        // part dropped; unparsable text is kept exactly as typed instead of
                        // failing the report.
                        crvm.defaults.DefaultDate = DateTime.Parse(collectionDefaults_.DefaultDate).Date.ToString(crvm.SystemDateFormat);
                    }
                    catch
                    {
                        crvm.defaults.DefaultDate = collectionDefaults_.DefaultDate;
                    }
                }
                if (collectionDefaults_.DefaultTime.NullIfEmptyNullOrWhitespace() != null)
                {
                    try
                    {
                        // TimeSpan custom formats need lowercase hh and escaped colons, so "HH:mm"
                        // becomes "hh\:mm" and the input "9:05" renders as "09:05". A format that
                        // TimeSpan cannot handle, such as one containing "tt", throws, and the raw
                        // input is kept.
                        crvm.defaults.DefaultTime = TimeSpan.Parse(collectionDefaults_.DefaultTime).ToString(crvm.SystemTimeFormat.ToLower().Replace(":", "\\:"));
                    }
                    catch
                    {
                        crvm.defaults.DefaultTime = collectionDefaults_.DefaultTime;
                    }
                }

                // The four range values are passed through unchanged from the request, and the
                // rows are sorted by Room in ascending order.
                var rows = await api.PagedReadCollectionsAsync(clientId, new CollectionsReqModel
                {
                    Params = new Dictionary<string, object>
                    {
                        { "StartingDate", crvm.defaults.StartingDate },
                        { "StartingTime", crvm.defaults.StartingTime },
                        { "EndingDate", crvm.defaults.EndingDate },
                        { "EndingTime", crvm.defaults.EndingTime }
                    },
                    Sorted = new SyncfusionGridReqModel.SortModel[] { new SyncfusionGridReqModel.SortModel { Name = "Room", Direction = "ASC" } },
                    Take = -1
                });

                // A single container call covers every row's sample_rn. Below, containers are
                // matched back to their rows by sample_rn, so a row with no match gets an empty
                // list.
                var containers = await lorvolix_.ListContainers<List<CollectSampleModel>>(new
                {
                    client_id = User.GetClientId(),
                    accessions = rows.Result.Select(r => r.sample_rn).ToArray()
                });

                foreach (var row in rows.Result)
                {
                    crvm.samples.Add(new CollectionsReportVm.SampleRow
                    {
                        crm = row,
                        containers = containers.Where(itm => itm.sample_rn == row.sample_rn).ToList()
                    });
                }
                return Partial("./collections/modal_collectionsReport", crvm);
            }
            catch (ApiProblemDetailsException ae)
            {
                return ae.ProblemDetails.ToObjectResult();
            }
            catch (Exception e)
            {
                return (new ApiProblemDetails { Status = 500, Title = "Exception", Detail = e.Message }).ToObjectResult();
            }
        }

        public async Task<ActionResult> OnGetModalCollectNow([FromQuery(Name = "context")] string context_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            await Task.CompletedTask;

            var vm = new CollectNowModalVm
            {
                full_name = "foo",
                sample_rn = "bar",
            };
            return Partial("./collections/modal_collectNow", vm);
        }

        public async Task<ActionResult> OnPostGetLabelsForSample([FromBody] JToken dto_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            try
            {
                // When the body is a JSON object, its client_id is set from the user's claims,
                // replacing any value that was sent; other JSON shapes are forwarded unchanged.
                if (dto_ is JObject obj)
                {
                    obj["client_id"] = new JValue(User.GetClientId());
                }
                var labels = await lorvolix_.GetLabelsForSample<List<string>>(dto_);
                return new OkObjectResult(labels);
            }
            catch (ApiProblemDetailsException ae)
            {
                return ae.ProblemDetails.ToObjectResult();
            }
            catch (Exception e)
            {
                return (new ApiProblemDetails { Status = 500, Title = "Exception", Detail = e.Message }).ToObjectResult();
            }
        }

        public async Task<ActionResult> OnPostUpdateContainers([FromBody] UpdateContainer dto_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            // When the model state is invalid, the handler returns 400 with the ModelState
            // attached and calls neither service.
            if (!ModelState.IsValid)
            {
                return (new ApiProblemDetails { Status = 400, Title = "Bad model state", ["modelState"] = ModelState }).ToObjectResult();
            }
            try
            {
                // The container update runs before the collection status update, so if the second
                // call throws, the first one has already been applied.
                await lorvolix_.UpdateContainers<UpdateContainer>(dto_);
                await api.UpdateCollectionStatus(User, dto_);
                return new OkObjectResult(new { });
            }
            catch (ApiProblemDetailsException ae)
            {
                return ae.ProblemDetails.ToObjectResult();
            }
            catch (Exception e)
            {
                return (new ApiProblemDetails { Status = 500, Title = "Exception", Detail = e.Message }).ToObjectResult();
            }
        }
    }
}
