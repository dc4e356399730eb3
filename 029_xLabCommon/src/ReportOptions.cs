/*
 * Saves a facility's report layout settings and reads them back into a ReportOptionParms.
 * writeReportOptions packs the layout choices into one string of '|'-separated groups whose fields
 * are split by '~', and stores it under SYSReportOptions. It stores the flag lists, footers,
 * include values and practice setting as separate SysParamsModel entries for the same facility.
 * readReportOptions splits the packed string using the group index constants, maps each code back
 * to its enum value or name, and fetches the other entries one by one. The two methods must agree
 * on group order and on the code each value maps to.
 */
using System;
using System.Linq;
using System.Text;

namespace xLab.Common
{
    /// <summary>
    /// Holds no state besides the group index constants; each call goes straight to SysParamsModel.
    /// </summary>
    public class ReportOptions
    {
        /// <summary>
        /// Position of each group in the '|'-separated options string; the writer appends the
        /// groups in this order and the reader indexes the split result with these values.
        /// </summary>
        private const int PatientOptions = 0;       //last name first, num patient comments
        private const int SampleOptions = 1;        //num sample comments
        private const int BodyOptions = 2;          //Body line technologist, Verified date/time, shading, comment placement, sample type
        private const int HeaderOptions = 3;        //Use Logo, Logo position, Header Layout Position
        /// <summary>
        /// The report type group is one bare code with no '~' fields, and the reader checks the
        /// group count before reading it.
        /// </summary>
        private const int ReportType = 4;

        /// <summary>
        /// facility_ is passed unchanged to every SysParamsModel call. Example: last name first, 2
        /// patient comments, 1 sample comment, Test technologist, verified date on, shading off,
        /// interpretive comments at Result, sample type on, logo on and report type Combo build
        /// "0~2|1|1~1~0~1~1|1~" + LogoPos + "~" + HeaderPos + "|2".
        /// </summary>
        public void writeReportOptions(ReportOptionParms params_, int? facility_)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Code 0 means last name first, so the reader only acts on a non-zero code.
            if (params_.lastNameFirst)
            {   // lastName first
                sb.Append("0~");
            }
            else
            {
                sb.Append("1~");
            }
            // Ends group 0; the counts are written with ToString and read back with
            // Int32.TryParse.
            sb.Append(params_.numPatComments.ToString() + "|");
            sb.Append(params_.numSampComments.ToString() + "|");

            // Technology none=0, test=1, result=2
            switch (params_.bodyTech)
            {
                // Each case writes its code together with the trailing '~'; a bodyTech outside
                // these three cases writes nothing at all.
                case eRoReportTech.None:
                    sb.Append("0~");
                    break;
                case eRoReportTech.Test:
                    sb.Append("1~");
                    break;
                case eRoReportTech.Result:
                    sb.Append("2~");
                    break;
            }

            if (params_.testVerifiedDT)
            {
                sb.Append("1~");
            }
            else
            {
                sb.Append("0~");
            }

            // Shading is body field 2 and has no trailing '~' because each optional field that
            // follows writes its own leading '~'.
            if (params_.useShading)
            {
                sb.Append("1");
            }
            else
            {
                sb.Append("0");
            }

            // Report Interpretive Comments
            switch (params_.InterpCommPos)
            {
                // The interpretive comment position becomes body field 3, and it is written only
                // for the names Test, Result and Value.
                case "Test":
                    sb.Append("~0");
                    break;
                case "Result":
                    sb.Append("~1");
                    break;
                case "Value":
                    sb.Append("~2");
                    break;
            }

            //Toggle the placement of sample type
            if (params_.testSampleType)
            {
                sb.Append("~1");
            }
            else
            {
                sb.Append("~0");
            }

            // Closes the body group. The logo flag, logo position and header position form group
            // 3, and the two positions are appended as plain text.
            sb.Append("|");
            if (params_.useLogo)
            {
                sb.Append("1~");
            }
            else
            {
                sb.Append("0~");
            }
            // Logo and Header
            sb.Append(params_.LogoPos + "~");
            sb.Append(params_.HeaderPos);

            //Report Type
            sb.Append("|");
            // Group 4 holds only the report type code, so a name other than these four leaves the
            // group empty.
            switch (params_.TypeofReport)
            {
                case "Sample":
                    sb.Append("0");
                    break;
                case "Drug":
                    sb.Append("1");
                    break;
                case "Combo":
                    sb.Append("2");
                    break;
                case "PM":
                    sb.Append("3");
                    break;
            }

            // The packed string and the three flag lists go under separate keys, and the reader
            // fetches the flags from those keys rather than from the packed string.
            SysParamsModel.AddOrUpdate(SysParamsModel.SYSReportOptions, sb.ToString(), facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SYSReportCriticalFlags, params_.criticalResults, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysReportAbnormalFlags, params_.abnormalResults, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysReportScreenFlags, params_.screenFlags, facility_);
            
            //Base report
            SysParamsModel.AddOrUpdate(SysParamsModel.SysBaseReport, params_.baseReportType, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysBaseFooter, params_.BaseFooter, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysBaseInclude, params_.baseFooterInclude, facility_);
            
            //TH Report
            SysParamsModel.AddOrUpdate(SysParamsModel.SysThFooter, params_.ThresholdFooter, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysThIncluder, params_.ThresholdFooterInclude, facility_);
            
            //Drug Monitoring report
            SysParamsModel.AddOrUpdate(SysParamsModel.SysDrugFooter, params_.drugFooter, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysDrugInclude, params_.drugFooterInclude, facility_);
            
            //Reference Lab (aka Send-out)
            SysParamsModel.AddOrUpdate(SysParamsModel.SysSendFooter, params_.SendoutFooter, facility_);

            //Signature
            SysParamsModel.AddOrUpdate(SysParamsModel.SysSignatureFooter, params_.SignatureFooter, facility_);
            SysParamsModel.AddOrUpdate(SysParamsModel.SysSignatureInclude, params_.SignatureFooterInclude, facility_);

            //Practice
            SysParamsModel.AddOrUpdate(SysParamsModel.SysReportPractice, params_.reportPractice, facility_);

            // Runs after every entry above has been passed to AddOrUpdate for this facility.
            SysParamsModel.InsertOrUpdate(SysParamsModel.Persistent);
        }

        /// <summary>
        /// Starts from a new ReportOptionParms, so any field whose stored value is missing,
        /// unparsable or an unknown code keeps that object's default.
        /// </summary>
        public ReportOptionParms readReportOptions(int? facility_)
        {
            ReportOptionParms parms = new ReportOptionParms();
            SysParamDto optsDto = SysParamsModel.GetParam(SysParamsModel.SYSReportOptions, facility_);
            // With no report options row the groups are empty and the defaults stay, like the flag
            // reads below.
            string[] optsGroups = optsDto != null ? optsDto.sys_string.Split('|') : new string[0];
            // Inside this block the packed string must have at least three groups, two patient
            // fields and three body fields; with fewer, the indexing throws
            // IndexOutOfRangeException.
            if (optsDto != null)
            {
            string[] patientOpts = optsGroups[PatientOptions].Split('~');
            // Only a non-zero code changes lastNameFirst, so after "0" the value is true only if
            // the default is true.
            if (patientOpts[0] != "0")
                parms.lastNameFirst = false;
            int pParse = 0;
            // If the parse fails, the count keeps its default; pParse is reused for the sample
            // count.
            if (Int32.TryParse(patientOpts[1], out pParse))
                parms.numPatComments = pParse;
            string[] sampleOpts = optsGroups[SampleOptions].Split('~');
            if (Int32.TryParse(sampleOpts[0], out pParse))
                parms.numSampComments = pParse;
            string[] bodyOpts = optsGroups[BodyOptions].Split('~');
            switch (bodyOpts[0])
            {
                case "0":
                    parms.bodyTech = eRoReportTech.None;
                    break;
                case "1":
                    parms.bodyTech = eRoReportTech.Test;
                    break;
                case "2":
                    parms.bodyTech = eRoReportTech.Result;
                    break;
            }
            switch (bodyOpts[1])
            {
                case "0":
                    parms.testVerifiedDT = false;
                    break;
                case "1":
                    parms.testVerifiedDT = true;
                    break;
            }
            switch (bodyOpts[2])
            {
                case "0":
                    parms.useShading = false;
                    break;
                case "1":
                    parms.useShading = true;
                    break;
            }

            // Placement of Refer Lab/Interp/Comments on Body lines
            if (bodyOpts.Length > 3)
            {
                // Body fields 3 and 4 are optional, so each is read only when the split produced
                // that many entries.
                switch (bodyOpts[3])
                {
                    case "0":
                        parms.InterpCommPos = "Test";
                        break;
                    case "1":
                        parms.InterpCommPos = "Result";
                        break;
                    case "2":
                        parms.InterpCommPos = "Value";
                        break;
                }
            }

            if (bodyOpts.Length > 4)
            {
                switch (bodyOpts[4])
                {
                    case "0":
                        parms.testSampleType = false;
                        break;
                    case "1":
                        parms.testSampleType = true;
                        break;
                }
            }
            }

            // Flags - don not read these (flags are read direct from Sysparm
            // Logo and Header
            if (optsGroups.Length > 3)
            {
                // This check uses the group count rather than optsDto, so it is skipped when no
                // options row exists because the groups array is then empty. The logo group needs
                // all three of its fields.
                string[] logoHeader = optsGroups[3].Split('~');
                switch (logoHeader[0])
                {
                    case "0":
                        parms.useLogo = false;
                        break;
                    case "1":
                        parms.useLogo = true;
                        break;
                }
                // LogoPos and HeaderPos come back as the raw text that was written, with no code
                // mapping.
                parms.LogoPos = logoHeader[1];
                parms.HeaderPos = logoHeader[2];
            }

            //Base report
            SysParamDto baseDto = SysParamsModel.GetParam(SysParamsModel.SysBaseReport, facility_);
            // sys_int.Value throws InvalidOperationException if the row exists but its integer is
            // null.
            if (baseDto != null)
                parms.baseReportType = baseDto.sys_int.Value;

            //Report Type
            if (optsGroups.Length > ReportType)
            {
                // The whole group text is matched, so a stored "2" yields Combo and any other text
                // leaves the default.
                switch (optsGroups[ReportType])
                {
                    case "0":
                        parms.TypeofReport = "Sample";
                        break;
                    case "1":
                        parms.TypeofReport = "Drug";
                        break;
                    case "2":
                        parms.TypeofReport = "Combo";
                        break;
                    case "3":
                        parms.TypeofReport = "PM";
                        break;
                }
            }

            // optsDto is reused for each flag lookup, and a missing row gives an empty string
            // instead of the default.
            optsDto = SysParamsModel.GetParam(SysParamsModel.SYSReportCriticalFlags, facility_);
            if (optsDto != null)
                parms.criticalResults = optsDto.sys_string;
            else
                parms.criticalResults = "";

            optsDto = SysParamsModel.GetParam(SysParamsModel.SysReportAbnormalFlags, facility_);
            if (optsDto != null)
                parms.abnormalResults = optsDto.sys_string;
            else
                parms.abnormalResults = "";

            optsDto = SysParamsModel.GetParam(SysParamsModel.SysReportScreenFlags, facility_);
            if (optsDto != null)
                parms.screenFlags = optsDto.sys_string;
            else
                parms.screenFlags = "";

            // The footers, include values and practice setting are read through ParamString,
            // ParamInt and ParamBool with the same keys and facility the writer used.
            parms.BaseFooter = SysParamsModel.ParamString(SysParamsModel.SysBaseFooter, facility_);
            parms.baseFooterInclude = SysParamsModel.ParamInt(SysParamsModel.SysBaseInclude, facility_);
            parms.ThresholdFooter = SysParamsModel.ParamString(SysParamsModel.SysThFooter, facility_);
            parms.ThresholdFooterInclude = SysParamsModel.ParamInt(SysParamsModel.SysThIncluder, facility_);
            parms.drugFooter = SysParamsModel.ParamString(SysParamsModel.SysDrugFooter, facility_);
            parms.drugFooterInclude = SysParamsModel.ParamInt(SysParamsModel.SysDrugInclude, facility_);
            
            parms.SendoutFooter = SysParamsModel.ParamString(SysParamsModel.SysSendFooter, facility_);

            parms.SignatureFooter = SysParamsModel.ParamString(SysParamsModel.SysSignatureFooter, facility_);
            parms.SignatureFooterInclude = SysParamsModel.ParamInt(SysParamsModel.SysSignatureInclude, facility_);

            parms.reportPractice = SysParamsModel.ParamBool(SysParamsModel.SysReportPractice, facility_);

            return parms;
        }
    }
}
