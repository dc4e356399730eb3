/*
 * Holds one facility's report layout settings as plain properties, each keeping its default until
 * it is assigned.
 */
namespace xLab.Common
{
    /// <summary>
    /// The report layout options of a facility, as ReportOptions reads them from sysparms.
    /// </summary>
    public class ReportOptionParms
    {
        public bool lastNameFirst { get; set; } = true;
        /// <summary>
        /// Comment counts start at zero.
        /// </summary>
        public int numPatComments { get; set; } = 0;
        public int numSampComments { get; set; } = 0;
        public eRoReportTech bodyTech { get; set; } = eRoReportTech.None;
        public bool testVerifiedDT { get; set; } = false;
        public bool useShading { get; set; } = false;
        /// <summary>
        /// InterpCommPos and TypeofReport default to the texts Test and Sample, while the position
        /// strings LogoPos and HeaderPos start empty.
        /// </summary>
        public string InterpCommPos { get; set; } = "Test";
        public bool testSampleType { get; set; } = false;
        public bool useLogo { get; set; } = false;
        public string LogoPos { get; set; } = string.Empty;
        public string HeaderPos { get; set; } = string.Empty;
        public int baseReportType { get; set; } = 0;
        public string TypeofReport { get; set; } = "Sample";
        public string criticalResults { get; set; } = string.Empty;
        public string abnormalResults { get; set; } = string.Empty;
        public string screenFlags { get; set; } = string.Empty;
        public string BaseFooter { get; set; } = string.Empty;
        /// <summary>
        /// Footer texts are paired with an Include number: base, threshold, drug and signature
        /// footers each have one, and SendoutFooter has none.
        /// </summary>
        public int baseFooterInclude { get; set; } = 0;
        public string ThresholdFooter { get; set; } = string.Empty;
        public int ThresholdFooterInclude { get; set; } = 0;
        public string drugFooter { get; set; } = string.Empty;
        public int drugFooterInclude { get; set; } = 0;
        public string SendoutFooter { get; set; } = string.Empty;
        public string SignatureFooter { get; set; } = string.Empty;
        public int SignatureFooterInclude { get; set; } = 0;
        public bool reportPractice { get; set; } = false;
    }
}
