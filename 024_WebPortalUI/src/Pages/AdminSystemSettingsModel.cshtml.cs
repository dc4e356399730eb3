/*
 * Reads the client's system_settings parameters for display and writes them back on save. OnGet
 * fetches the parameter list through the base class's api and turns each known flag into a bool by
 * testing for the value "Y". It also fills the date and time format choices, falling back to the
 * first choice when a format is unset. OnPostSave writes nothing when validation fails; otherwise
 * it turns the bound flags back into "Y"/"N" and runs one batch of parameterised UPDATE statements
 * on the client's database. Both handlers use the same parameter names, so a name changed in one
 * must be changed in the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNetCore.Mvc;

using WebPortal.Services;
using WebPortal.Types;
using WebPortal.Types.Magic;

namespace WebPortal.UI.Pages
{
    /// <summary>
    /// One date format choice: Value is the format string stored in the setting, and Display shows
    /// it beside the current local time rendered with it, e.g. "yyyy-MM-dd" followed in parentheses
    /// by today's date in that pattern.
    /// </summary>
    public class DateFormatsTuple
    {
        public string Value { get; set; }
        public string Display { get; set; }

        public DateFormatsTuple(string value_)
        {
            Value = value_;
            Display = $"{value_} ({DateTime.Now.ToString(value_)})";
        }
    }

    public class AdminSystemSettingsModel : ApiServicePageModel
    {
        /// <summary>
        /// Used as the Required error messages of the two format properties below.
        /// </summary>
        public const string DateFormatPlaceholder = "Please chose date format";
        public const string TimeFormatPlaceholder = "Please chose time format";

        public const string LabelPrinterPlaceholder = "Please chose a label printer";
        public const string RequisitionPrinterPlaceholder = "Please chose a requisition printer";

        public List<DateFormatsTuple> DateFormats { get; } = new List<DateFormatsTuple>();
        public List<string> TimeFormats { get; } = new List<string>();

        [BindProperty]
        [Display(Name = "Require insurance based on billing type")]
        public bool IsRequireInsuranceBasedOnBillingType { get; set; }

        [BindProperty]
        [Display(Name = "Require at least one ICD per test order")]
        public bool IsRequireAtLeastOneIcdPerTestOrder { get; set; }

        [BindProperty]
        [Display(Name = "Carry forward previous medications")]
        public bool IsCarryForwardMedications { get; set; }

        [BindProperty]
        [Display(Name = "Carry forward previous insurance")]
        public bool IsCarryForwardInsurance { get; set; }

        [BindProperty]
        [Display(Name = "Prevent manual entry of Record Numbers")]
        public bool IsReadOnlyAutoRN { get; set; }

        [BindProperty]
        [Display(Name = "Enable usage of Encounters/Visits")]
        public bool IsUseEncounters { get; set; }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null, empty and whitespace-only values, so
        /// a blank selection makes ModelState invalid.
        /// </summary>
        [BindProperty]
        [DisplayName("Date format")]
        [Required(AllowEmptyStrings = false, ErrorMessage = DateFormatPlaceholder)]
        public string SystemDateFormat { get; set; }

        [BindProperty]
        [DisplayName("Time format")]
        [Required(AllowEmptyStrings = false, ErrorMessage = TimeFormatPlaceholder)]
        public string SystemTimeFormat { get; set; }

        [DisplayName("Label printer")]
        public string LabelPrinter { get; set; }

        [DisplayName("Requisition printer")]
        public string RequisitionPrinter { get; set; }

        public AdminSystemSettingsModel(ApiService api_, ClaimsPrincipal user_)
            : base(api_, user_)
        {
        }

        public async Task<ActionResult> OnGet()
        {
            var paramList = await api.GetSettingsByModule(clientId, nameof(ModuleName.system_settings));

            // Names match ignoring case, but the value must be exactly "Y"; a missing parameter
            // yields null, which is not equal to "Y", so the flag is false. The five flags below
            // follow the same rule.
            IsRequireInsuranceBasedOnBillingType = paramList
                .FirstOrDefault(p => string.Compare(p.name, "require_insurance", true) == 0)
                ?.value == "Y";

            IsRequireAtLeastOneIcdPerTestOrder = paramList
                .FirstOrDefault(p => string.Compare(p.name, "require_icd", true) == 0)
                ?.value == "Y";

            IsCarryForwardMedications = paramList
                .FirstOrDefault(p => string.Compare(p.name, "carrymeds", true) == 0)
                ?.value == "Y";

            IsCarryForwardInsurance = paramList
                .FirstOrDefault(p => string.Compare(p.name, "carryforwardvisit", true) == 0)
                ?.value == "Y";

            IsReadOnlyAutoRN = paramList
                .FirstOrDefault(p => string.Compare(p.name, "readonly_auto_rn", true) == 0)
                ?.value == "Y";

            IsUseEncounters = paramList
                .FirstOrDefault(p => string.Compare(p.name, "use_encounters", true) == 0)
                ?.value == "Y";

            // The first entry is also the fallback used when no dateformat parameter exists or its
            // value is null.
            DateFormats.Add(new DateFormatsTuple(Defaults.DateFormat));
            DateFormats.Add(new DateFormatsTuple("yyyy/MM/dd"));
            DateFormats.Add(new DateFormatsTuple("yyyy-MM-dd"));
            DateFormats.Add(new DateFormatsTuple("MM-dd-yyyy"));
            DateFormats.Add(new DateFormatsTuple("MMM d, yyyy"));

            SystemDateFormat = paramList
                .FirstOrDefault(p => string.Compare(p.name, "dateformat", true) == 0)
                ?.value
                ?? DateFormats.First().Value;

            // Defaults.TimeFormat goes first so that TimeFormats.First() below returns it as the
            // fallback.
            TimeFormats.Add(Defaults.TimeFormat);
            TimeFormats.Add("HH:mm:ss");

            SystemTimeFormat = paramList
                .FirstOrDefault(p => string.Compare(p.name, "timeformat", true) == 0)
                ?.value
                ?? TimeFormats.First();

            return Page();
        }

        /// <summary>
        /// Saves the bound settings; a flag missing from the post keeps its default false and is
        /// written as "N".
        /// </summary>
        public ActionResult OnPostSave([FromServices] ApiDatabase apiDb_)
        {
            if (!ModelState.IsValid)
            {
                // Nothing is saved, and the redirect issues a GET to this route, which reloads the
                // stored values.
                return RedirectToRoute(null);
            }

            // Each UPDATE changes only an existing row for that name in module system_settings; a
            // missing row is not created, and OnGet then uses its default for that setting.
            var sb = new System.Text.StringBuilder(@"
UPDATE `param` SET `value` = @DateFormat
WHERE `name`= 'dateformat' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @TimeFormat
WHERE `name`= 'timeformat' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @RequireInsuranceBasedOnBillingType
WHERE `name`= 'require_insurance' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @RequireAtLeastOneIcdPerTestOrder
WHERE `name`= 'require_icd' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @CarryForwardMedications
WHERE `name`= 'carrymeds' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @CarryForwardInsurance
WHERE `name`= 'carryforwardvisit' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @ReadOnlyAutoRN
WHERE `name`= 'readonly_auto_rn' AND module_name = 'system_settings';

UPDATE `param` SET `value` = @UseEncounters
WHERE `name`= 'use_encounters' AND module_name = 'system_settings';
");

            var p = new DynamicParameters();
            p.Add("@DateFormat", SystemDateFormat);
            p.Add("@TimeFormat", SystemTimeFormat);
            // Flags are stored as "Y"/"N", the same encoding OnGet tests for.
            p.Add("@RequireInsuranceBasedOnBillingType", IsRequireInsuranceBasedOnBillingType ? "Y" : "N");
            p.Add("@RequireAtLeastOneIcdPerTestOrder", IsRequireAtLeastOneIcdPerTestOrder ? "Y" : "N");
            p.Add("@CarryForwardMedications", IsCarryForwardMedications ? "Y" : "N");
            p.Add("@CarryForwardInsurance", IsCarryForwardInsurance ? "Y" : "N");
            p.Add("@ReadOnlyAutoRN", IsReadOnlyAutoRN ? "Y" : "N");
            p.Add("@UseEncounters", IsUseEncounters ? "Y" : "N");

            // Runs the whole batch as one command on this client's connection, which the using
            // block disposes after Execute returns or throws.
            using (var conn1 = apiDb_.Client(clientId))
            {
                conn1.Execute(sb.ToString(), p);
                return RedirectToRoute(null);
            }
        }
    }
}
