/*
 * Collects fixed string values in classes of const fields, so callers use named constants instead
 * of literals. Because they are const, each value is copied into the code that uses it at compile
 * time, so changing one means rebuilding every project that refers to it. Values mix lowercase,
 * underscores and capitals, and member names do not always match their values, so each value must
 * be kept exactly as written.
 */
namespace xLab.Common
{
    public class eParamSysTypes
    {
        /// <summary>
        /// TYPE: REPORT ORDER
        /// sort order of elements in report
        /// </summary>
        public const string ReportOrder = "report_order";
        /// <summary>
        /// Values in this class are plain text that can be written and read back as they stand.
        /// </summary>
        public const string ReportType = "report_type";
        /// <summary>
        /// The member name xLab and its value differ.
        /// </summary>
        public const string xLab = "Pain_Management";
        public const string drugScreen = "Drug_Screen";
        public const string headerfooter = "header_footer";
        public const string pm_header = "pm_header";
        public const string pm_prescribed = "pm_prescribed";
        public const string pm_consistent = "pm_consistent";
        public const string pm_notconsistent = "pm_notconsistent";
        public const string pm_present = "pm_present";
        public const string pm_notreported = "pm_notreported";
        public const string pm_specimenvalidity = "pm_specimenvalidity";
        public const string screen_header = "screen_header";
        public const string sample_header = "sample_header";
        public const string screen_prescribed = "screen_prescribed";
        public const string sample_prescribed = "sample_prescribed";
        public const string screen_specimenValidity = "screen_specimenValidity";
        /// <summary>
        /// Holds the same text as eReportType.fax_Cover.
        /// </summary>
        public const string fax = "fax_cover";
        public const string faxValidation = "fax_validation";
        /// <summary>
        /// Lowercase here, while eReportType.genericFax_Cover has a capital F, so the two do not
        /// match under a case-sensitive comparison.
        /// </summary>
        public const string genericFax_Cover = "genericfax_cover";
        public const string logger = "logger";
        public const string screen_type = "screen_type";
        public const string cum_params = "cum_params";
        public const string sample_cum_params = "sample_cum_params";
        public const string lookup_params = "lookup_params";
        public const string que_params = "que_params";
        public const string xlReport_params = "xlReport_params";
        public const string Web_Portal = "web_portal";
        public const string Range_Params = "range_params";
        /// <summary>
        /// Has the same value as sample_prescribed, so the two are interchangeable wherever values
        /// are compared.
        /// </summary>
        public const string SampleIncludePrescribed = "sample_prescribed";
        public const string BatchValidate = "batch_validate";
        public const string BatchValidateParams = "batchValidate_params";
        public const string GeneReport = "Report_Genes";
        public const string ReportOptions = "Report_Options";
        public const string MicroBiology = "MicroBiology";
        public const string Label = "label";

    }
    public class eReportType
    {
        /// <summary>
        /// The pm_ and ds_ groups share the sample, screen and screencon suffixes, and the
        /// cumulative types come in 5 and 7 variants for both pm and patient.
        /// </summary>
        public const string pm_Sample = "pm_sample";
        public const string pm_Screen = "pm_screen";
        public const string pm_Screencon = "pm_screencon";
        public const string pm_Summary = "pm_summary";
        public const string ds_Sample = "ds_sample";
        public const string ds_Screen = "ds_screen";
        public const string ds_Screencon = "ds_screencon";
        public const string pm_Millennium = "pm_Millennium";
        public const string fax_Cover = "fax_cover";
        public const string genericFax_Cover = "genericFax_Cover";
        public const string pm_Cum5 = "pm_cum5";
        public const string pm_Cum7 = "pm_cum7";
        public const string Cum5 = "patient_cum5";
        public const string Cum7 = "patient_cum7";
        public const string SampleReject = "sample_reject";

    }
    /// <summary>
    /// ranges file choices
    /// </summary>
    public class kRanges
    {
        /// <summary>
        /// Four levels, listed from critical_low up through critical_high.
        /// </summary>
        public const string critical_low = "critical_low";
        public const string low = "low";
        public const string high = "high";
        public const string critical_high = "critical_high";
    }
    /// <summary>
    /// cum params choices
    /// </summary>
    public class eCumParams
    {
        public const string inconsistentOnly    = "inconsistentOnly";
        public const string includeScreens      = "includeScreens";
        public const string includeSV           = "includeSV";

    }
    public class eLookupParms
    {
        public const string locationby          = "locationby";
        public const string physicianby         = "physicianby";
    }
    public class eQueParams
    {
        /// <summary>
        /// Action and count names come in pairs, one pair for fax and one for fenrilia.
        /// </summary>
        public const string fax_action          = "fax_action";
        public const string fax_count           = "fax_count";
        public const string fenrilia_action          = "fenrilia_action";
        public const string fenrilia_count           = "fenrilia_count";

    }
    /// <summary>
    /// known XL Report params
    /// </summary>
    public class eXlReportParams
    {
        /// <summary>
        /// Most entries pair a font name with a font size for one report section, plus three
        /// numbered slots hf1 to hf3.
        /// </summary>
        public const string usePracticeName     = "use_practiceName";
        public const string usePracticeAddr     = "use_practiceAddr";
        public const string useCopyTo           = "use_copyto";
        public const string testFontSize        = "test_font_size";
        public const string resultFontSize      = "result_font_size";
        public const string commentFontSize      = "comment_font_size";
        public const string patientInfoFontSize = "patient_font_size";
        public const string requesterInfoFontSize = "requester_font_size";
        public const string sampleInfoFontSize = "sample_font_size";
        public const string practiceInfoFontSize = "practice_font_size";
        public const string patientInfoFont     = "patient_font";
        public const string requesterInfoFont = "requester_font";
        public const string sampleInfoFont      = "sample_font";
        public const string testFont            = "test_font";
        public const string resultFont          = "result_font";
        public const string commentFont         = "comment_font";
        public const string practiceInfoFont    = "practice_font";
        public const string hf1Font             = "hf1_font";
        public const string hf2Font             = "hf2_font";
        public const string hf3Font             = "hf3_font";
        public const string hf1FontSize         = "hf1_fontsize";
        public const string hf2FontSize         = "hf2_fontsize";
        public const string hf3FontSize         = "hf3_fontsize";
        /// <summary>
        /// The member name useMainFacility and its value differ.
        /// </summary>
        public const string useMainFacility     = "user_main_facility";

    }
}
