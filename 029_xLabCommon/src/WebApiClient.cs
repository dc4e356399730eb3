/*
 * Sends patient results and liveness checks to the web portal HTTP API at
 * DatabaseXML.WebPortalBaseAPI. SendToWebPortal stores a rendered report, records an outbound
 * queue entry, calls SendClientResults, and then marks the entry Complete or Error from the reply.
 * SendClientResults and AreYouThere post JSON and map the reply's success and message fields into
 * an ApiResult. Both turn any exception into a failed ApiResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MySqlClient;
using Newtonsoft.Json;
using Reporting;
using prineTia.Connector;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;

using xLab.Enums;
namespace xLab.Common
{
    public class WebApiClient
    {
        /// <summary>
        /// Posts data_ as JSON to patient/refresh with a 999 second timeout. The HTTP status code
        /// is not checked, so the body is parsed as JSON whatever the status. A body that is not
        /// JSON ends in the catch with Success false.
        /// </summary>
        public static async Task<ApiResult> SendClientResults(object data_, int queueId)
        {
            try
            {
                // This callback is process-wide, so it applies to every HTTPS request in the
                // process. It accepts a certificate only when there are no SSL policy errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

                //HTTP send
                using (HttpClient http = new HttpClient() { BaseAddress = new Uri(DatabaseXML.WebPortalBaseAPI), Timeout = TimeSpan.FromSeconds(999) })
                {
                    using (var reader = new StreamReader(await (await http.PostAsync("patient/refresh", new StringContent(JsonConvert.SerializeObject(data_), Encoding.UTF8, "application/json"))).Content.ReadAsStreamAsync()))
                    using (var jsonReader = new JsonTextReader(reader))
                    {
                        var result = new JsonSerializer().Deserialize<Newtonsoft.Json.Linq.JToken>(jsonReader);
                        return new ApiResult()
                        {
                            Success = result.Value<bool>("success"),
                            Error = result.Value<string>("message")
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ApiResult()
                {
                    Success = false,
                    Error = "Failed to connect to the Web Poral Client. Exception: " + ex.Message
                };
            }
        }
        /// <summary>
        /// Only PatientResults does any work. Any other command returns the newly constructed
        /// ApiResult as it is.
        /// </summary>
        public static async Task<ApiResult> SendToWebPortal(WebPortalCommand cmd_, ApiObj obj)
        {
            ApiResult result = new ApiResult();

            try
            {
                if (cmd_ == WebPortalCommand.PatientResults)
                {
                    PortalClientDto clientDto = obj.webClient;
                    RenderReport render = new RenderReport();

                    // Loads the patient with samples, orders, visit and medications for the sample
                    // id. The report is then rendered for the host device and report type.
                    PatientDto patient = PatientModel.Read((object)obj.sid, ePatientRead.SampleId, eModelFlags.Patient | eModelFlags.Samples | eModelFlags.Orders | eModelFlags.Visit | eModelFlags.Medications, "");
                    Stream reportStream = render.renderSeparateReports(patient, obj.host.device.dev_id.Value, obj.rReportType, false, false, false);
                    byte[] reportBytes = new byte[reportStream.Length];
                    using (var ms = new MemoryStream())
                    {
                        // The stream is rewound before copying so the whole report is read, even
                        // if rendering left the position at the end.
                        reportStream.Seek(0, SeekOrigin.Begin);
                        reportStream.CopyTo(ms);
                        reportBytes = ms.ToArray();
                    }

                    // Fetches the accession number, visit id and patient MRN for the sample. The
                    // left joins still return the sample row when no visit or patient matches.
                    string sql = $@"
SELECT 
    s.s_accno, v.v_id, p.pt_mrn
FROM 
    samples s
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE 
    s.s_id = {obj.sid}
";

                    DataTable dt = new DataTable();
                    using (var mysql = new MySqlClientProxy())
                    {
                        dt = mysql.DtQuery(sql);
                    }
                    // If the sample id matches no row, Rows[0] throws and the catch returns a
                    // failed result before anything is stored or sent.
                    DataRow dr = dt.Rows[0];

                    SampleReportDto srDto = new SampleReportDto() { accno = dr.ToDbString("s_accno"), report = reportBytes, Status = eStatus.New }; ;
                    // The report is inserted as a new samplereports row. The send continues
                    // whether or not this insert succeeded.
                    SampleReport.InsertOrUpdate(srDto);

                    var apiClientObj = new
                    {
                        orgid = clientDto.ClientId,
                        mrn = dr.ToDbString("pt_mrn"),
                        grnum = dr.ToDbString("v_id"),
                        accno = dr.ToDbString("s_accno"),
                        sid = obj.sid
                    };

                    string json = JsonConvert.SerializeObject(apiClientObj);
                    var bytes = System.Text.Encoding.UTF8.GetBytes(json);

                    // The queue entry records the outbound JSON bytes for the destination client
                    // before the HTTP call, so the attempt is recorded even if the call fails.
                    FenriliaDto thisQueue = new FenriliaDto();
                    thisQueue.fenrilia_status = FENRILIAStatus.New;
                    thisQueue.fenrilia_type = FENRILIADirection.Outbound;
                    thisQueue.fenrilia_messagetype = FENRILIAMessageType.xPortalResults;
                    thisQueue.fenrilia_typeid = 0;
                    thisQueue.fenrilia_dtadd = DateTime.Now;
                    thisQueue.fenrilia_destdevice = clientDto.ClientUid;
                    thisQueue.fenrilia_exceptions = "Web Portal Results";
                    thisQueue.fenrilia_datatype = FENRILIADataType.WireMessage;
                    thisQueue.fenrilia_data = bytes;
                    thisQueue.fenrilia_dtdstry = thisQueue.fenrilia_dtadd;
                    FenriliaModel.InsertOrUpdate(thisQueue);
                    // Relies on FenriliaModel.InsertOrUpdate having filled fenrilia_id. If it is
                    // still null, .Value throws and the catch returns a failed result.
                    int fenrilia_id = thisQueue.fenrilia_id.Value;
                    result = await SendClientResults(apiClientObj, fenrilia_id);

                    // Status is set to Edit so that the second InsertOrUpdate updates the existing
                    // queue entry instead of adding a new one. The outcome text is appended to
                    // fenrilia_exceptions.
                    if (result.Success == true)
                    {
                        thisQueue.fenrilia_status = FENRILIAStatus.Complete;
                        thisQueue.fenrilia_exceptions += "\r\n" + Environment.NewLine + "Result messaged accepted by Web Portal";
                        thisQueue.Status = eStatus.Edit;
                        FenriliaModel.InsertOrUpdate(thisQueue);
                    }
                    else
                    {
                        thisQueue.fenrilia_status = FENRILIAStatus.Error;
                        thisQueue.fenrilia_exceptions += "\r\n" + Environment.NewLine + result.Error;
                        thisQueue.Status = eStatus.Edit;
                        FenriliaModel.InsertOrUpdate(thisQueue);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                return new ApiResult()
                {
                    Success = false,
                    Error = "Exception: " + ex.Message
                };
            }
        }
        public static async Task<ApiResult> IsServerOnLine()
        {
            return await AreYouThere();
        }
        /// <summary>
        /// Posts a Version command to the version endpoint with a 5 second timeout, so an
        /// unreachable portal fails quickly with Success false.
        /// </summary>
        public static async Task<ApiResult> AreYouThere()
        {
            var host = new { command = "Version" };

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

                //HTTP send
                using (HttpClient http = new HttpClient() { BaseAddress = new Uri(DatabaseXML.WebPortalBaseAPI), Timeout = TimeSpan.FromSeconds(5) })
                {
                    using (var reader = new StreamReader(await (await http.PostAsync("version", new StringContent(JsonConvert.SerializeObject(host), Encoding.UTF8, "application/json"))).Content.ReadAsStreamAsync()))
                    using (var jsonReader = new JsonTextReader(reader))
                    {
                        var result = new JsonSerializer().Deserialize<Newtonsoft.Json.Linq.JToken>(jsonReader);
                        return new ApiResult()
                        {
                            Success = result.Value<bool>("success"),
                            Error = result.Value<string>("message")
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ApiResult()
                {
                    Success = false,
                    Error = "Failed to connect to the Web Poral Client. Exception: " + ex.Message
                };
            }
        }
    }
}
