/*
 * Provides data and actions for the orders page. The GET handler loads field metadata through the
 * FieldMetadataPageModel base and reads settings with GetSetting. It then sets the sample's date
 * and time defaults and fills the select lists and the visible test list from ApiService. Other
 * handlers open the ICD modal, redirect with a new-patient flag, or cancel an order in both
 * ApiService and LorvolixHttpClient. IsValidModel uses reflection to check a model's required
 * fields against OrderDefaults entries.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using WebPortal.Services;
using WebPortal.Types;
using WebPortal.Types.Magic;
using WebPortal.UI.Extensions;
using System.Collections.Generic;
using System.Security.Claims;
using WebPortal.UI.Attributes;

namespace WebPortal.UI.Pages
{
    /// <summary>
    /// Request body for OnPostCancelOrder; the same object is also sent on to
    /// LorvolixHttpClient.CancelOrder.
    /// </summary>
    public class CancelOrderInputVm
    {
        public string sample_rn
        { get; set; }
    }

    public class OrdersPage : FieldMetadataPageModel
    {
        public string SystemDateFormat
        { get; set; }

        public string SystemTimeFormat
        { get; set; }

        public bool SystemRequireInsurance
        { get; set; }

        public bool SystemRequireIcd
        { get; set; }

        public bool SystemUseEncounters
        { get; set; }

        public List<HeightUnits> HeightUnits
        { get; set; }

        public List<WeightUnits> WeightUnits
        { get; set; }

        public List<Gender> Genders
        { get; set; }

        public List<Race> Races
        { get; set; }

        public List<EthnicGroup> EthnicGroups
        { get; set; }

        public List<InsuranceCompany> InsCompanies
        { get; set; }

        public List<BillingType> BillingTypes
        { get; set; }

        public List<Relationship> Relationships
        { get; set; }

        public PatientLookupReqModel PatientLookup
        { get; set; } = new PatientLookupReqModel();

        public PagedResponse<SysTest> SysTests
        { get; set; }

        public List<TestPriority> TestPriorities
        { get; set; }

        public PatientViewModel Patient
        { get; set; } = new PatientViewModel();

        public VisitViewModel Visit
        { get; set; } = new VisitViewModel();

        public VisitInsuranceViewModel VisitInsurance
        { get; set; } = new VisitInsuranceViewModel();

        public SampleViewModel Sample
        { get; set; } = new SampleViewModel();

        public OrderContext.Options SampleOptions
        { get; set; }

        public OrdersPage(ApiService api_, ClaimsPrincipal user_) : base(api_, user_)
        { }

        public async Task<ActionResult> OnGet()
        {
            // Field metadata for the client is loaded before any setting is read with GetSetting.
            await InitFieldMetadata(clientId);

            SystemDateFormat = GetSetting("dateformat", Defaults.DateFormat);
            SystemTimeFormat = GetSetting("timeformat", Defaults.TimeFormat);
            // These settings are stored as strings and converted with AsBool; when no value is
            // stored, insurance and ICD are not required and encounters are enabled.
            SystemRequireInsurance = GetSetting("require_insurance", "false").AsBool();
            SystemRequireIcd = GetSetting("require_icd", "false").AsBool();
            SystemUseEncounters = GetSetting("use_encounters", "true").AsBool();

            // defaults
            Sample.futureDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
            // The current time is formatted as a DateTime so that 12-hour formats with spaces and
            // an AM/PM marker ("tt") are accepted as well as "HH".
            Sample.futureTime = DateTime.Now.ToString(SystemTimeFormat);

            // selects
            HeightUnits = await api.GetHeightUnits(clientId);
            WeightUnits = await api.GetWeightUnits(clientId);
            BillingTypes = await api.GetBillingTypes(clientId);
            Relationships = await api.GetRelationships(clientId);
            Genders = await api.GetGenders(clientId);
            Races = await api.GetRaces(clientId);
            EthnicGroups = await api.GetEthnicGroups(clientId);
            InsCompanies = await api.GetInsuranceCompanies(clientId);
            // Only tests whose ts_visible equals "1" are loaded, ordered by ts_order ascending.
            SysTests = await api.PagedGetAllSystests(clientId, new SyncfusionGridReqModel
            {
                Search = new SyncfusionGridReqModel.SearchModel[]
                {
                    new SyncfusionGridReqModel.SearchModel
                    {
                        Fields = new string[] { "ts_visible" },
                        Key = "1",
                        Operator = "equal"
                    },
                },
                Take = -1,
                Sorted = new SyncfusionGridReqModel.SortModel[]
                {
                    new SyncfusionGridReqModel.SortModel { Name = "ts_order", Direction = "ascending" }
                }
            });
            TestPriorities = await api.GetTestPriorities(clientId);

            return Page();
        }

        public ActionResult OnPost()
        {
            return RedirectToPage();
        }

        /// <summary>
        /// Resets page to "Start a new visit with a new patient"
        /// </summary>
        public ActionResult OnGetNewPatient()
        {
            // TempData keeps the flag across the redirect, so the following GET request can read
            // it.
            TempData["StartWithNewPatient"] = true;
            return RedirectToPage();
        }

        public PartialViewResult OnGetModalAddIcd()
        {
            return Partial("./orders/modal_addIcd", new IcdAddModel());
        }

        /// <summary>
        /// The sample is marked cancelled through ApiService before LorvolixHttpClient is called,
        /// so a failure in that second call leaves it marked. Every exception becomes a 500, and on
        /// success the input is echoed back.
        /// </summary>
        public async Task<ActionResult> OnPostCancelOrder([FromBody] CancelOrderInputVm model_, [FromServices] LorvolixHttpClient lorvolix_)
        {
            try
            {
                await api.MarkSampleAsCancelled(clientId, model_.sample_rn);
                await lorvolix_.CancelOrder(model_);
                return new OkObjectResult(model_);
            }
            catch (Exception e)
            {
                return (new ApiProblemDetails { Status = 500, Title = "Exception", Detail = e.Message }).ToObjectResult();
            }
        }

        /// <summary>
        /// Returns one error per required field that is blank, and an empty list for a null model.
        /// Each OrderDefaults fid is treated as keyName_ followed by the name of a property of T.
        /// </summary>
        private List<SaveUpdateError> IsValidModel<T>(List<OrderDefaults> defaults_, T model_, string keyName_)
        {
            var errors = new List<SaveUpdateError>();
            if (model_ == null)
            {
                return errors;
            }

            foreach (var def in defaults_)
            {
                if (def.fid != null && def.fid.Length >= keyName_.Length + 1)
                {
                    // Only the length of keyName_ is used: that many leading characters are cut
                    // off without being compared, so with keyName_ "pt_" the fid "pt_last" gives
                    // "last". Any fid no longer than keyName_ is skipped.
                    var prpName = def.fid.Substring(keyName_.Length);
                    if (def.frequired)
                    {
                        // reflect over the model, inspect the type, etc.
                        var val = typeof(T).GetProperty(prpName).GetValue(model_, null);
                        if (val == null)
                        {
                            errors.Add(new SaveUpdateError
                            {
                                ErrorCode = 1,
                                FieldName = prpName,
                                ErrorText = $"You must enter a value for {def.fid}"
                            });
                            // A null value ends the loop, so fields after the first missing one
                            // are never checked.
                            break;
                        }

                        var typeCode = Type.GetTypeCode(val.GetType());
                        // Only string values are also tested for whitespace; a non-null value of
                        // any other type counts as entered.
                        if (typeCode == TypeCode.String)
                        {
                            if (string.IsNullOrWhiteSpace(val.ToString()))
                            {
                                errors.Add(new SaveUpdateError
                                {
                                    ErrorCode = 1,
                                    FieldName = prpName,
                                    ErrorText = $"You must enter a value for {def.fid}"
                                });
                            }
                        }
                    }
                }
            }
            return errors;
        }
    }
}
