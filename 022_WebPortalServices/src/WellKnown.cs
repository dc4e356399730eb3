/*
 * Holds string keys for looking up modules and settings by name. Module holds module identifiers
 * and Setting holds setting keys within them.
 */
namespace WebPortal.Services
{
    public static class WellKnown
    {
        public static class Module
        {
            public const string SystemSettings = "system_settings";
            public const string WeightUnits = "weight_units";
        }

        public static class Setting
        {
            public const string DateFormat = "dateformat";
            public const string TimeFormat = "timeformat";
            /// <summary>
            /// Lookups use the string values, not the constant names, which do not always match:
            /// CarryForwardInsurance maps to "carryforwardvisit". Renaming a constant is harmless,
            /// but editing a value changes which key is read.
            /// </summary>
            public const string RequireInsuranceBasedOnBillingType = "require_insurance";
            public const string RequireAtLeastOneIcdPerTestOrder = "require_icd";
            public const string CarryForwardMedications = "carrymeds";
            public const string CarryForwardInsurance = "carryforwardvisit";
            public const string ReadOnlyAutoRN = "readonly_auto_rn";

            public const string UseEncounters = "use_encounters";
        }
    }
}
