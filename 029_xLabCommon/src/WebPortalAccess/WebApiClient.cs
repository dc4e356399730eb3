/*
 * Sends patient data to the web portal over HTTP and reports the outcome as an ApiResult.
 * SendToWebPortal is the entry point. For results it renders the report, saves it under the
 * sample's accession number, writes an outbound Fenrilia queue row, posts the ids, then marks that
 * row Complete or Error. For a patient update it only looks up the ids and posts them. Each post
 * creates a new HttpClient on WebPortalBaseAPI and returns failures and exceptions as ApiResult
 * errors instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Data;
using Newtonsoft.Json;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using MySqlClient;
using prineTia.Framework;

using xLab.Enums;
using xLab.Common.Models;
using System.Windows.Forms;


namespace xLab.Common.WebPortalAccess
{
    public class WebApiClient
    {

   

        /// <summary>
        /// Posts the serialized object to patient/refresh. On a non-success status the body is read
        /// as JSON and its title and detail are joined into the error text; for example, "Not
        /// Found" and "no patient" give "Not Found no patient". A body that cannot be read this way
        /// ends in the catch.
        /// </summary>
        public static async Task<ApiResult> UpdateClient(object data_)
        {
            try
            {
                // The timeout is 999 seconds, well above HttpClient's default of 100 seconds.
                using (var http = new HttpClient() { BaseAddress = new Uri(DatabaseXML.WebPortalBaseAPI), Timeout = TimeSpan.FromSeconds(999) })
                {
                    var content = new StringContent(JsonConvert.SerializeObject(data_), Encoding.UTF8, "application/json");
                    content.Headers.Add("X-LORVOLIX-TOKEN", "token");
                    var ret = await http.PostAsync("patient/refresh", content);

                    // On success it returns at once without reading the body.
                    if (ret.IsSuccessStatusCode)
                        return new ApiResult() { Success = true };

                    Stream stm = await ret.Content.ReadAsStreamAsync();
                    using (StreamReader sr = new StreamReader(stm))
                    using (JsonTextReader jtr = new JsonTextReader(sr))
                    {
                        JsonSerializer js = new JsonSerializer();
                        var response = js.Deserialize<JToken>(jtr);
                        return new ApiResult() { Success = false, Error = response.Value<string>("title") + " " + response.Value<string>("detail") };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ApiResult { Success = false, Error = "Failed to connect to the Web Portal Client. Exception: " + ex.Message };
            }
        }

        /// <summary>
        /// Posts to the same patient/refresh endpoint with the same error handling as UpdateClient.
        /// </summary>
        public static async Task<ApiResult> SendClientResults(object data_, int queueId)
        {
            try
            {
                using (var http = new HttpClient() { BaseAddress = new Uri(DatabaseXML.WebPortalBaseAPI), Timeout = TimeSpan.FromSeconds(999) })
                {
                    var content = new StringContent(JsonConvert.SerializeObject(data_), Encoding.UTF8, "application/json");
                    content.Headers.Add("X-LORVOLIX-TOKEN", "token");
                    var ret = await http.PostAsync("patient/refresh", content);

                    if (ret.IsSuccessStatusCode)
                        return new ApiResult() { Success = true };

                    Stream stm = await ret.Content.ReadAsStreamAsync();
                    using (StreamReader sr = new StreamReader(stm))
                    using (JsonTextReader jtr = new JsonTextReader(sr))
                    {
                        JsonSerializer js = new JsonSerializer();
                        var response = js.Deserialize<JToken>(jtr);
                        return new ApiResult() { Success = false, Error = response.Value<string>("title") + " " + response.Value<string>("detail") };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ApiResult { Success = false, Error = "Failed to connect to the Web Portal Client. Exception: " + ex.Message };
            }
        }

        /// <summary>
        /// Checks that the portal answers by posting to version with a 5-second timeout. It reads
        /// the body whatever the status code, taking Success from the success field and Error from
        /// the message field.
        /// </summary>
        public static async Task<ApiResult> AreYouThere()
        {
            var data = new
            {
                Version = "Version",
            };

            try
            {
                using (var http = new HttpClient() { BaseAddress = new Uri(DatabaseXML.WebPortalBaseAPI), Timeout = TimeSpan.FromSeconds(5) })
                {
                    var ret = await http.PostAsync("version", new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"));

                    Stream stm = await ret.Content.ReadAsStreamAsync();
                    using (StreamReader sr = new StreamReader(stm))
                    using (JsonTextReader jtr = new JsonTextReader(sr))
                    {
                        JsonSerializer js = new JsonSerializer();
                        var response = js.Deserialize<JToken>(jtr);
                        return new ApiResult() { Success = response.Value<bool>("success"), Error = response.Value<string>("message") };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ApiResult { Success = false, Error = "Failed to connect to the Web Poral Client. Exception: " + ex.Message };
            }
        }

        /// <summary>
        /// Returns a default ApiResult when cmd_ matches neither case. Any exception, including a
        /// failed lookup, becomes a failed ApiResult.
        /// </summary>
        public static async Task<ApiResult> SendToWebPortal(eWebPortalCommand cmd_, ApiObj obj)
        {
            ApiResult resp = new ApiResult();

            try
            {
                switch (cmd_)
                {
                    case eWebPortalCommand.PatientResults:
                        var webClient = obj.webClient;

                        RenderReport reporting = new RenderReport(null);
                        // Loads the sample's patient with samples, orders, visit and medications
                        // so the report can be rendered for the host device and the requested
                        // report type.
                        PatientDto dto = PatientModel.Read(obj!.sid!, ePatientRead.SampleId, eModelFlags.Samples | eModelFlags.Patient | eModelFlags.Orders | eModelFlags.Visit | eModelFlags.Medications);
                        Stream sTream = reporting.renderSeparateReports(dto, obj.host.device.dev_id.Value, obj.rReportType);

                        // This array is replaced below. Seeking to position 0 and copying through
                        // a MemoryStream captures the whole report, wherever the renderer left the
                        // stream position.
                        byte[] bytes = new byte[sTream.Length];
                        using (var ms = new MemoryStream())
                        {
                            sTream.Seek(0, SeekOrigin.Begin);           // reset stream position
                            sTream.CopyTo(ms);                          // copy to MemoryStream
                            bytes = ms.ToArray();
                        }
                        // The LEFT JOINs keep the sample row when no visit or patient matches,
                        // leaving those columns null.
                        string query = $@"
SELECT 
    s.s_accno, v.v_id, p.pt_mrn
FROM 
    samples s
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE 
    s.s_id = {obj!.sid}
";               DataTable dt = new DataTable();
                 using(MySqlClientProxy dbSQL = new MySqlClientProxy())
                 {
                    dt = dbSQL.DtQuery(query);
                 }
                 // Rows[0] throws when no sample has this id, and the outer catch returns that as
                 // a failed result.
                 DataRow dr = dt.Rows[0];
                 SampleReportDto thisOne = new SampleReportDto
                 {
                    accno = dr.ToDbString("s_accno")!,
                    report = bytes,
                    Status = eStatus.New
                 };
                 // The report is stored before anything is posted, so it is kept even if the post
                 // fails.
                 SampleReport.InsertOrUpdate(thisOne);

                        // showreports is true here and false in UpdatePatient, which otherwise
                        // sends the same fields.
                        var data = new
                        {
                            clientid = webClient.ClientId,
                            pt_id = dr.ToDbString("pt_mrn"),
                            v_id = dr.ToDbString("v_id"),
                            s_accno = dr.ToDbString("s_accno"),
                            showreports = true,
                            sid = obj.sid
                        };
                        string json = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                        // These UTF-8 JSON bytes are stored as the queue row's message data.
                        byte[] bytes1 = Encoding.UTF8.GetBytes(json);

                        //queue to send to the web portal
                        FenriliaDto _thisQueue = new FenriliaDto
                        {
                            fenrilia_status = FENRILIAStatus.New,
                            fenrilia_type = FENRILIADirection.Outbound,
                            fenrilia_messagetype = FENRILIAMessageType.xPortalResults,
                            fenrilia_typeid = 0,
                            fenrilia_dtadd = DateTime.Now,
                            fenrilia_destdevice = webClient.ClientUid, //from client connector 
                            fenrilia_exceptions = "Web Portal Results",
                            fenrilia_datatype = FENRILIADataType.WireMessage,
                            fenrilia_data = bytes1
                        };
                        _thisQueue.fenrilia_dtdstry = _thisQueue.fenrilia_dtadd;
                        // The queue row is written first so that fenrilia_id is assigned. The cast to
                        // int throws if the insert did not set it.
                        FenriliaModel.InsertOrUpdate(_thisQueue);
                        // Reads the id assigned by the insert above, so it can be passed to
                        // SendClientResults.
                        int queId = (int)_thisQueue.fenrilia_id!;
                        // The anonymous object is posted, not the queued bytes.
                        resp = await SendClientResults(data, queId);

                        if (resp.Success)
                        {
                            _thisQueue.fenrilia_status = FENRILIAStatus.Complete;
                            // The outcome is appended after a CRLF and Environment.NewLine, so the
                            // row keeps its "Web Portal Results" label followed by the result.
                            _thisQueue.fenrilia_exceptions = _thisQueue.fenrilia_exceptions + "\r\n" + System.Environment.NewLine + "Result messaged accepted by Web Portal";
                            _thisQueue.Status = eStatus.Update;
                            FenriliaModel.InsertOrUpdate(_thisQueue);
                        }
                        else
                        {
                            _thisQueue.fenrilia_status = FENRILIAStatus.Error;
                            // On failure the portal's error text is appended in the same way, and
                            // the row is saved with Error status.
                            _thisQueue.fenrilia_exceptions = _thisQueue.fenrilia_exceptions + "\r\n" + System.Environment.NewLine + resp.Error;
                            _thisQueue.Status = eStatus.Update;
                            FenriliaModel.InsertOrUpdate(_thisQueue);
                        }
                        break;
                    case eWebPortalCommand.UpdatePatient:
                        // The same sample, visit and patient lookup as the results case.
                        string query1 = $@"
SELECT 
    s.s_accno, v.v_id, p.pt_mrn
FROM 
    samples s
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE 
    s.s_id = {obj!.sid}
";
                        DataTable dt1 = new DataTable();
                        using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                        {
                            dt1 = dbSQL.DtQuery(query1);
                        }
                        DataRow dr1 = dt1.Rows[0];
                        var data1 = new
                        {
                            clientid = obj.webClient.ClientId,
                            pt_id = dr1.ToDbString("pt_mrn"),
                            v_id = dr1.ToDbString("v_id"),
                            s_accno = dr1.ToDbString("s_accno"),
                            showreports = false,
                            sid = obj.sid
                        };
                        string json1 = Newtonsoft.Json.JsonConvert.SerializeObject(data1);
                        byte[] bytes2 = Encoding.UTF8.GetBytes(json1);
                        // Only the ids are posted; no report is rendered and no queue row is
                        // written.
                        resp = await UpdateClient(data1);
                        break;
                }

                return resp;
            }
            catch (Exception ex)
            {
                return new ApiResult() { Success = false, Error = $"Exception: {ex.Message}" };
            }

        }

        /// <summary>
        /// Forwards to AreYouThere and returns its result unchanged.
        /// </summary>
        public static async Task<ApiResult> IsServerOnLine()
        {
            return await AreYouThere();
        }
    }
}
