/*
 * Receives patient data pushed from xLab and merges it into the portal's master patient record.
 * Both update routes look up the patient by MRN, the visit by id and the sample by accession
 * number, then reject a visit or sample that belongs to another patient. They either build a new
 * MasterPatientObject or load the stored one, let ApiService map the payload onto it, and save it
 * with InsertOrUpdatePatient. A non-empty error list from any step stops the flow with a 500 from
 * CreateObjectResult, and a thrown exception becomes a 500 carrying its message.
 */
namespace WebPortal.UI.Api
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Newtonsoft.Json.Linq;
    using WebPortal.Services;
    using WebPortal.Types;
    using WebPortal.UI.Extensions;
    using LORVOLIX;

    /// <summary>
    /// Antiforgery is skipped for the whole controller and it is hidden from API explorer output;
    /// the update actions carry ValidateLorvolixToken instead of Authorize.
    /// </summary>
    [IgnoreAntiforgeryToken]
    [ApiController]
    [ApiExplorerSettings(IgnoreApi = true)]
    [Route("api/xlab")]
    public class XLabController : ControllerBase
    {
        private readonly ApiService api;

        public XLabController(ApiService api_)
        {
            this.api = api_;
        }

        [HttpPost("version")]
        public ActionResult xLab_Version([FromBody] JToken dto_)
        {
            return Ok(new { success = true, version = "1.1.0" });
        }

        [HttpPost("patient/refresh")]
        [ValidateLorvolixToken]
        public async Task<ActionResult> xLab_RefreshPatientData([FromBody] JToken dto_)
        {
            // Values are read straight from the raw JToken; with Json.NET a missing key gives null
            // for the strings and false for Reset.
            string clientId = dto_.Value<string>("clientId");
            string patientMrn = dto_.Value<string>("PatientMrn");
            string visitId = dto_.Value<string>("VisitId");
            string accNo = dto_.Value<string>("Accno");
            bool resetReviewed = dto_.Value<bool>("Reset");

            try
            {
                // First: find out if this patient is new or an update.
                var hasPatient = await api.GetPatientByMrn(clientId, patientMrn, false);
                var hasVisit = await api.GetVisitById(clientId, visitId, false);
                var hasSample = await api.GetSampleByRn(clientId, accNo, false);

                // These checks require a stored visit or sample to belong to the patient found by
                // MRN; e.g. the MRN gives Patient_id 7 but the visit's Patientid is 9, so the call
                // returns 400 and nothing is written.
                if (hasPatient != null && hasVisit != null && hasVisit.Patientid != hasPatient.Patient_id)
                {
                    return new ApiProblemDetails
                    {
                        Status = 400,
                        Title = "Visit/patient check failure",
                        Detail = $"Visit {visitId} exists for a different patient MRN {hasPatient.Patient_mrn}"
                    }.ToObjectResult();
                }

                if (hasPatient != null && hasSample != null && hasSample.Patient_id != hasPatient.Patient_id)
                {
                    return new ApiProblemDetails
                    {
                        Status = 400,
                        Title = "Sample/patient check failure",
                        Detail = $"Sample {accNo} exists for a different patient MRN {hasPatient.Patient_mrn}"
                    }.ToObjectResult();
                }

                // With no patient on file, any stored visit or sample must belong to someone else,
                // so a new patient is not allowed to take it over.
                if (hasPatient == null)
                {
                    if (hasVisit != null || hasSample != null)
                    {
                        return new ApiProblemDetails
                        {
                            Status = 400,
                            Title = "Visit/patient check failure",
                            Detail = $"Either Sample {accNo} or Visit {visitId} exists for a different patient"
                        }.ToObjectResult();
                    }
                }

                // The payload overload runs before the branch because its result feeds both the
                // create and the update mapping.
                var patient = await api.xLab_ReadMasterPatient(dto_);
                MasterPatientObject MpObj;

                if (hasPatient == null)
                {
                    // The fresh object is filled in place by xLab_CreateNewWpPatient, and that
                    // same instance is then saved.
                    MpObj = new MasterPatientObject();

                    // new patient
                    var createPatResp = await api.xLab_CreateNewWpPatient(dto_, patient, MpObj);

                    // Data.Values holds error entries; any entry means the step failed and the
                    // later save must not run.
                    if (createPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(createPatResp);
                    }

                    // insert patient
                    var insPatResp = await api.InsertOrUpdatePatient(clientId, MpObj);

                    if (insPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(insPatResp);
                    }
                }
                else
                {
                    // -1 stands for "no stored visit/sample"; e.g. a known visit with Idx 12 and a
                    // new accession number give visitIdx 12 and sampleIdx -1.
                    int visitIdx = -1;
                    int sampleIdx = -1;

                    if (hasVisit != null) visitIdx = hasVisit.Idx;
                    if (hasSample != null) sampleIdx = hasSample.Sid;

                    var mpResp = await api.xLab_ReadMasterPatient(clientId, hasPatient.Patient_id, visitIdx, sampleIdx);

                    // With Reset set, only the first sample of the first loaded visit is cleared:
                    // reviewed becomes false and dt_reviewed DateTime.MinValue. Both counts are
                    // checked first so empty lists are skipped rather than indexed.
                    if (mpResp.Data.MasterPatientObject.Patient.Visits.Count > 0 && resetReviewed)
                    {
                        if (mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples.Count > 0)
                        {
                            mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples[0].dt_reviewed = DateTime.MinValue;
                            mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples[0].reviewed = false;
                        }
                    }

                    // The loaded object is changed by the update mapping and the same instance is
                    // then saved, so the order read, reset, map, save matters.
                    MpObj = mpResp.Data.MasterPatientObject;
                    var newPatResp = await api.xLab_UpdatewpPatientFromxLab(dto_, patient, MpObj);

                    if (newPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(newPatResp);
                    }

                    var insUpdPatResp = await api.InsertOrUpdatePatient(clientId, MpObj);

                    if (insUpdPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(insUpdPatResp);
                    }
                }

                // Success is an empty 200 with no body.
                return Ok();
            }
            catch (Exception Exception)
            {
                // Any exception from the lookups, the mapping or the save becomes a 500 whose
                // detail is the exception message.
                return new ApiProblemDetails {
                    Status = 500,
                    Title = "Exception",
                    Detail = Exception.Message
                }.ToObjectResult();
            }
        }

        /// <summary>
        /// Runs the same pipeline as patient/refresh with the checks ordered differently. They
        /// reject the same cases, except that a new MRN with both a stored visit and a stored
        /// sample is reported with the visit message instead of the combined one.
        /// </summary>
        [HttpPost("patient/addupdate")]
        [ValidateLorvolixToken]
        public async Task<ActionResult> xLab_AddUpdateData([FromBody] JToken dto_)
        {
            string clientId = dto_.Value<string>("clientId");
            string patientMrn = dto_.Value<string>("PatientMrn");
            string visitId = dto_.Value<string>("VisitId");
            string accNo = dto_.Value<string>("Accno");
            bool resetReviewed = dto_.Value<bool>("Reset");

            try
            {
                var hasPatient = await api.GetPatientByMrn(clientId, patientMrn, false);
                var hasVisit = await api.GetVisitById(clientId, visitId, false);
                var hasSample = await api.GetSampleByRn(clientId, accNo, false);

                if (hasPatient == null)
                {
                    if (hasVisit != null) // new patient, existing visit; stop everything
                    {
                        return new ApiProblemDetails
                        {
                            Status = 400,
                            Title = "Visit/patient check failure",
                            Detail = $"Visit {visitId} exists for a different patient"
                        }.ToObjectResult();
                    }
                    else if (hasSample != null) // new patient, existing sample; stop everything
                    {
                        return new ApiProblemDetails
                        {
                            Status = 400,
                            Title = "Sample/patient check failure",
                            Detail = $"Sample {accNo} exists for a different patient"
                        }.ToObjectResult();
                    }
                }
                else
                {
                    // With a known patient, a stored visit or sample is accepted only when its
                    // patient id matches that patient's.
                    if (hasVisit != null && hasVisit.Patientid != hasPatient.Patient_id)
                    {
                        return new ApiProblemDetails
                        {
                            Status = 400,
                            Title = "Visit/patient check failure",
                            Detail = $"Visit {visitId} exists for a different patient MRN {hasPatient.Patient_mrn}"
                        }.ToObjectResult();
                    }

                    if (hasSample != null && hasSample.Patient_id != hasPatient.Patient_id)
                    {
                        return new ApiProblemDetails
                        {
                            Status = 400,
                            Title = "Sample/patient check failure",
                            Detail = $"Sample {accNo} exists for a different patient MRN {hasPatient.Patient_mrn}"
                        }.ToObjectResult();
                    }
                }

                var patient = await api.xLab_ReadMasterPatient(dto_);
                MasterPatientObject MpObj;

                if (hasPatient == null)
                {
                    MpObj = new MasterPatientObject();

                    var createPatResp = await api.xLab_CreateNewWpPatient(dto_, patient, MpObj);

                    if (createPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(createPatResp);
                    }

                    var insPatResp = await api.InsertOrUpdatePatient(clientId, MpObj);

                    if (insPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(insPatResp);
                    }
                }
                else
                {
                    int visitIdx = -1;
                    int sampleIdx = -1;

                    if (hasVisit != null) visitIdx = hasVisit.Idx;
                    if (hasSample != null) sampleIdx = hasSample.Sid;

                    var mpResp = await api.xLab_ReadMasterPatient(clientId, hasPatient.Patient_id, visitIdx, sampleIdx);

                    if (mpResp.Data.MasterPatientObject.Patient.Visits.Count > 0 && resetReviewed)
                    {
                        if (mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples.Count > 0)
                        {
                            mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples[0].dt_reviewed = DateTime.MinValue;
                            mpResp.Data.MasterPatientObject.Patient.Visits[0].Samples[0].reviewed = false;
                        }
                    }

                    MpObj = mpResp.Data.MasterPatientObject;
                    var newPatResp = await api.xLab_UpdatewpPatientFromxLab(dto_, patient, MpObj);

                    if (newPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(newPatResp);
                    }

                    var insUpdPatResp = await api.InsertOrUpdatePatient(clientId, MpObj);

                    if (insUpdPatResp.Data.Values.Count > 0)
                    {
                        return CreateObjectResult(insUpdPatResp);
                    }
                }

                return Ok();
            }
            catch (Exception Exception)
            {
                return new ApiProblemDetails
                {
                    Status = 500,
                    Title = "Exception",
                    Detail = Exception.Message
                }.ToObjectResult();
            }
        }
        /// <summary>
        /// Joins every ErrorText into one detail string, each prefixed with a comma; e.g. entries
        /// "A" and "B" give "Error during insert/update patient call: ,A,B". It always answers 500
        /// and is only called when Values is non-empty.
        /// </summary>
        ObjectResult CreateObjectResult(ApiResponse<InsertOrUpdateResp> resp)
        {
            string errorDetail = string.Empty;

            foreach (var item in resp.Data.Values)
            {
                errorDetail += "," + item.ErrorText;
            }

            return new ApiProblemDetails
            {
                Status = 500,
                Title = "Error",
                Detail = $"Error during insert/update patient call: {errorDetail}"
            }.ToObjectResult();
        }
    }
}
