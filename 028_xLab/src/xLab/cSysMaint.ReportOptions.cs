/*
 * Validates and saves the report-options page of the system maintenance control in one pass. It
 * checks the comment counts and the logo/header placement, then gathers the page-wide choices into
 * a ReportOptionParms object. Every other setting is written as a keyed parameter dictionary
 * through ParamSysHelper: each dictionary is read with readParamSys, changed with
 * addOrUpdateParamSys and written back with updateOrInsertParamSys, so keys the page does not
 * touch survive. Which dictionaries and keys are written depends on whether hasPainManagement,
 * hasDrugScreen or neither holds. The parms object then goes to roh.writeReportOptions, and last,
 * a changed logo replaces the old logo file after a timestamped backup.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static CommonLib.common;
using static CommonLib.ThreadAffinitized;
using prineTia.Framework;
using xLabShared;
using xLab.Common;

namespace xLab
{
    /**********************************************************************
     * SYSTEM MAINTENANCE USER CONTROL
     *********************************************************************/
    public partial class cSysMaint : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Returns early without writing anything when validation fails. Otherwise every parameter
        /// write and writeReportOptions run before the logo file is touched, so a logo failure
        /// still leaves the options stored. mReportOptionsDirty is cleared and the success message
        /// shown only when every step, including the logo replacement, completes.
        /// </summary>
        private void saveReportOptions()
        {
            // Despite its name, this flag is true while the input is valid and becomes false on
            // any failed check. Every check still runs, so all offending controls get their error
            // icon at once rather than only the first.
            bool error = true;

            // Clearing both text-box errors first means a value corrected since the last attempt
            // stops showing its old error icon.
            err.SetError(tb_PatientComments, "");
            err.SetError(tb_SampleComment, "");
            // isInt signals an unusable entry by returning -1. The same call is repeated below to
            // obtain the stored count, so any other return value is taken as the count itself.
            if (isInt(tb_PatientComments.Text) == -1)
            {
                err.SetError(tb_PatientComments, "Only values 0 through 99 accepted");
                error = false;
            }
            if (isInt(tb_SampleComment.Text) == -1)
            {
                err.SetError(tb_SampleComment, "Only values 0 through 99 accepted");
                error = false;
            }

            // Position clashes only matter when a logo is printed; with ckb_UseLogo unchecked, the
            // logo and header radio groups may sit in the same corner.
            if (ckb_UseLogo.Checked)
            {
                // Only the two upper corners can clash, because the logo group offers just upper
                // left and upper right while the header group also has a center option.
                if (rb_HeaderUpperLeft.Checked && rb_LogoUpperLeft.Checked)
                {
                    err.SetError(gb_HeaderPos, "You cannot have both the Logo and the Header in the Upper Left");
                    error = false;
                }
                // Both clashes report on gb_HeaderPos, so a second SetError on that control
                // replaces the earlier message rather than adding to it.
                if (rb_HeaderUpperRight.Checked && rb_LogoUpperRight.Checked)
                {
                    err.SetError(gb_HeaderPos, "You cannot have both the Logo and the Header in the Upper Right");
                    error = false;
                }
            }

            // Restores the default cursor on this exit path, as on the success and logo-failure
            // paths, and leaves every stored setting unchanged.
            if (!error)
            {
                Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }

            // parms collects the settings passed to roh.writeReportOptions near the end. psh is
            // the single helper used for every readParamSys, addOrUpdateParamSys and
            // updateOrInsertParamSys call below.
            ReportOptionParms parms = new ReportOptionParms();
            ParamSysHelper psh = new ParamSysHelper();

            parms.lastNameFirst = rb_LastFirst.Checked;

            // Validation above already rejected -1, so both counts stored here are values isInt
            // accepted.
            parms.numPatComments = isInt(tb_PatientComments.Text);

            parms.numSampComments = isInt(tb_SampleComment.Text);

            // Three-way choice: rb_All maps to all and rb_Test to test, and any other state of the
            // group falls through to batch.
            if (rb_All.Checked)
            {
                parms.bodyTech = eRoReportTech.all;
            }
            else
            {
                if (rb_Test.Checked)
                {
                    parms.bodyTech = eRoReportTech.test;
                }
                else
                {
                    parms.bodyTech = eRoReportTech.batch;
                }
            }
            parms.testVerifiedDT = ckb_VerifiedDT.Checked;
            parms.useShading = ckb_Shading.Checked;
            parms.testSampleType = ckb_TestSampleType.Checked;
            parms.useLogo = ckb_UseLogo.Checked;
            // Each position starts at its default and is overwritten only when a specific other
            // radio button is checked. A group with nothing checked therefore stores UL for the
            // logo and header, and Value for the interpretive comment.
            parms.LogoPos = "UL";
            if (rb_LogoUpperRight.Checked)
                parms.LogoPos = "UR";
            parms.HeaderPos = "UL";
            if (rb_HeaderCenter.Checked)
                parms.HeaderPos = "CTR";
            else if (rb_HeaderUpperRight.Checked)
                parms.HeaderPos = "UR";
            parms.InterpCommPos = "Value";
            if (rb_intcomTest.Checked)
                parms.InterpCommPos = "Test";
            else if (rb_intcomResult.Checked)
                parms.InterpCommPos = "Result";

            StringBuilder criticalResults = new StringBuilder();
            if (ckb_CriticalBold.Checked)
                criticalResults.Append("B");
            if (ckb_CriticalItalic.Checked)
                criticalResults.Append("I");
            if (rb_CriticalRed.Checked)
                criticalResults.Append("R");
            if (rb_CriticalYellow.Checked)
                criticalResults.Append("Y");
            if (rb_CriticalFlagOnly.Checked)
                criticalResults.Append("f");
            if (rb_CriticalResultOnly.Checked)
                criticalResults.Append("r");
            if (rb_CriticalBoth.Checked)
                criticalResults.Append("b");

            // ToString copies the builder's contents into the stored string, so clearing the
            // builder afterwards does not alter parms.criticalResults.
            parms.criticalResults = criticalResults.ToString();
            criticalResults.Clear();

            // Uses the same letter scheme and order as the critical code, taken from the abnormal
            // controls.
            StringBuilder abnormalResults = new StringBuilder();
            if (ckb_AbnormalBold.Checked)
                abnormalResults.Append("B");
            if (ckb_AbnormalItalic.Checked)
                abnormalResults.Append("I");
            if (rb_AbnormalRed.Checked)
                abnormalResults.Append("R");
            if (rb_AbnormalYellow.Checked)
                abnormalResults.Append("Y");
            if (rb_AbnormalFlagOnly.Checked)
                abnormalResults.Append("f");
            if (rb_AbnormalResultOnly.Checked)
                abnormalResults.Append("r");
            if (rb_AbnormalBoth.Checked)
                abnormalResults.Append("b");

            parms.abnormalResults = abnormalResults.ToString();
            abnormalResults.Clear();

            // Screen flags use only B and R, so the stored value is one of "", "B", "R" or "BR".
            StringBuilder screenFlags = new StringBuilder();
            if (ckb_ScreenBold.Checked)
                screenFlags.Append("B");
            if (ckb_ScreenRed.Checked)
                screenFlags.Append("R");
            parms.screenFlags = screenFlags.ToString();

            // Footer texts are stored exactly as typed, including empty text.
            parms.BaseFooter = tb_BaseFooter.Text;
            parms.ThresholdFooter = tb_ThresholdFooter.Text;
            parms.SignatureFooter = tb_SignatureFooter.Text;

            // reportPractice is true only when rb_LocAddr is checked; any other choice in that
            // group stores false.
            if (rb_LocAddr.Checked)
                parms.reportPractice = true;
            else
                parms.reportPractice = false;

            // All six dictionaries are read up front. report_order, report_type and header_footer
            // are written back after the product branches, screen_type only inside the pain
            // management or drug screen branch, and cum_params only in the pain management branch.
            // Changes to a dictionary that is not written back are discarded.
            xParamDictionary report_order = psh.readParamSys("report_order");
            xParamDictionary report_type = psh.readParamSys("report_type");
            xParamDictionary header_footer = psh.readParamSys("header_footer");
            xParamDictionary screenType = psh.readParamSys("screen_type");
            xParamDictionary cumulativeParms = psh.readParamSys("cum_params");
            xParamDictionary range_params = psh.readParamSys("range_params");

            // Each range boundary is stored as a comparison-operator string. The inclusive choice
            // stores "<=" or ">=", and any other choice stores the strict "<" or ">". For example,
            // rb_HighGE unchecked stores high as ">".
            if (rb_CriticalLowLE.Checked)
                psh.addOrUpdateParamSys(range_params, "critical_low", "<=");
            else
                psh.addOrUpdateParamSys(range_params, "critical_low", "<");
            if (rb_LowLE.Checked)
                psh.addOrUpdateParamSys(range_params, "low", "<=");
            else
                psh.addOrUpdateParamSys(range_params, "low", "<");
            if (rb_HighGE.Checked)
                psh.addOrUpdateParamSys(range_params, "high", ">=");
            else
                psh.addOrUpdateParamSys(range_params, "high", ">");
            if (rb_CriticalHighGE.Checked)
                psh.addOrUpdateParamSys(range_params, "critical_high", ">=");
            else
                psh.addOrUpdateParamSys(range_params, "critical_high", ">");

            // range_params is written back at once, before the branches and the logo step, so it
            // persists even if the logo replacement later fails.
            psh.updateOrInsertParamSys(range_params, "range_params");
            //END Range Report Format

            //Beginning Application Report Options
            xParamDictionary xlReport = psh.readParamSys("xlReport_params");

            // These three checkbox settings are stored as the literal strings "yes" and "no",
            // unlike the report_type entries below, which pass Checked directly.
            if (ckb_IncludePracticeName.Checked)
                psh.addOrUpdateParamSys(xlReport, "use_practiceName", "yes");
            else
                psh.addOrUpdateParamSys(xlReport, "use_practiceName", "no");

            if (ckb_IncludePracticeAddr.Checked)
                psh.addOrUpdateParamSys(xlReport, "use_practiceAddr", "yes");
            else
                psh.addOrUpdateParamSys(xlReport, "use_practiceAddr", "no");

            if (ckb_IncludeCopyTo.Checked)
                psh.addOrUpdateParamSys(xlReport, "use_copyto", "yes");
            else
                psh.addOrUpdateParamSys(xlReport, "use_copyto", "no");

            // SelectedItem.ToString() is called on each font and size combo box in these blocks
            // without a null check. Every one of them must therefore have a selection, or the call
            // fails before xlReport or anything after it is written.
            psh.addOrUpdateParamSys(xlReport, "test_font_size", cb_TestFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "result_font_size", cb_ResultFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "comment_font_size", cb_CommentFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "test_font", cb_TestFont.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "result_font", cb_ResultFont.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "comment_font", cb_CommentFont.SelectedItem.ToString());

            psh.addOrUpdateParamSys(xlReport, "patient_font_size", cb_PatientInfoFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "requester_font_size", cb_RequesterInfoFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "sample_font_size", cb_SampleInfoFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "practice_font_size", cb_PracticeInfoFontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "patient_font", cb_PatientInfoFont.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "requester_font", cb_ResuestorInfoFont.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "sample_font", cb_SampleInfoFont.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "practice_font", cb_PracticeInfoFont.SelectedItem.ToString());

            psh.addOrUpdateParamSys(xlReport, "hf1_fontsize", cb_HF1FontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "hf2_fontsize", cb_HF2FontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "hf3_fontsize", cb_HF3FontSize.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "hf1_font", cb_HF1Font.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "hf2_font", cb_HF2Font.SelectedItem.ToString());
            psh.addOrUpdateParamSys(xlReport, "hf3_font", cb_HF3Font.SelectedItem.ToString());

            // Written back before the product-specific branches, so these application options are
            // saved whichever branch runs.
            psh.updateOrInsertParamSys(xlReport, "xlReport_params");
            //End Application Report Options

            if (psh.hasPainManagement())
            {
                //PM Sample / Screen Report Type
                psh.addOrUpdateParamSys(report_type, "legacy_sample", rb_PM_LegacySample.Checked);
                // Each report-type key stores its radio button's Checked state as a boolean, so
                // the selected type is recovered later by reading the keys one by one.
                psh.addOrUpdateParamSys(report_type, "pm_sample", rb_PM_sample.Checked);
                psh.addOrUpdateParamSys(report_type, "legacy_screen", rb_PM_LegacyScreen.Checked);
                psh.addOrUpdateParamSys(report_type, "pm_screen", rb_PM_Screen.Checked);
                psh.addOrUpdateParamSys(report_type, "pm_screencon", rb_PM_ScreenWCon.Checked);

                //PM Report Type
                psh.addOrUpdateParamSys(report_type, "pm_summary", rb_PM_Summary.Checked);
                psh.addOrUpdateParamSys(report_type, "pm_Millennium", rb_PM_Millennium.Checked);
                psh.addOrUpdateParamSys(report_type, "pm_cum5", rb_CumLast5.Checked);
                psh.addOrUpdateParamSys(report_type, "pm_cum7", rb_CumLast7.Checked);
                psh.addOrUpdateParamSys(report_type, "patient_cum5", rb_Last5.Checked);
                psh.addOrUpdateParamSys(report_type, "patient_cum7", rb_Last7.Checked);

                //PM Report Order
                psh.addOrUpdateParamSys(report_order, "legacy_sample", ntb_Sample.Text);
                // Report order has one text box per report family, so related keys share a value.
                // Both sample keys take ntb_Sample, all three screen keys take ntb_Screen, and
                // each cumulative pair takes one box. The text is stored as entered, with no
                // numeric check here.
                psh.addOrUpdateParamSys(report_order, "pm_sample", ntb_Sample.Text);
                psh.addOrUpdateParamSys(report_order, "legacy_screen", ntb_Screen.Text);
                psh.addOrUpdateParamSys(report_order, "pm_screen", ntb_Screen.Text);
                psh.addOrUpdateParamSys(report_order, "pm_screencon", ntb_Screen.Text);
                psh.addOrUpdateParamSys(report_order, "pm_summary", ntb_PM_Summary.Text);
                psh.addOrUpdateParamSys(report_order, "pm_Millennium", ntb_PM_Summary.Text);
                psh.addOrUpdateParamSys(report_order, "pm_cum5", ntb_DrugCumulative.Text);
                psh.addOrUpdateParamSys(report_order, "pm_cum7", ntb_DrugCumulative.Text);
                psh.addOrUpdateParamSys(report_order, "patient_cum5", ntb_PatientCumulative.Text);
                psh.addOrUpdateParamSys(report_order, "patient_cum7", ntb_PatientCumulative.Text);

                //PM Cumulative Report prineTia Param Sys
                psh.addOrUpdateParamSys(cumulativeParms, "inconsistentOnly", ckb_InconcistantOnly.Checked);
                // cum_params entries are booleans; the dictionary was read before the branch and
                // is saved at the end of this branch.
                psh.addOrUpdateParamSys(cumulativeParms, "includeScreens", ckb_IncludeScreens.Checked);
                psh.addOrUpdateParamSys(cumulativeParms, "includeSV", ckb_IncludeSpecimenValidity.Checked);

                //PM Appearance Options (Does not include Header and Footer Appearance Info) 
                xParamDictionary pm_header = psh.readParamSys("pm_header");
                // These per-section dictionaries are read only in the pain management branch. Each
                // section's text goes into its own dictionary, but the matching colors go into
                // pm_header, screen_header or sample_header, so the header dictionaries collect
                // all the color settings.
                xParamDictionary pm_prescribed = psh.readParamSys("pm_prescribed");
                xParamDictionary pm_consistent = psh.readParamSys("pm_consistent");
                xParamDictionary pm_notconsistent = psh.readParamSys("pm_notconsistent");
                xParamDictionary pm_present = psh.readParamSys("pm_present");
                xParamDictionary pm_notreported = psh.readParamSys("pm_notreported");
                xParamDictionary pm_specimenvalidity = psh.readParamSys("pm_specimenvalidity");

                xParamDictionary screen_header = psh.readParamSys("screen_header");
                xParamDictionary screen_prescribed = psh.readParamSys("screen_prescribed");
                xParamDictionary screen_specimenValidity = psh.readParamSys("screen_specimenValidity");

                xParamDictionary sample_header = psh.readParamSys("sample_header");
                xParamDictionary sample_prescribed = psh.readParamSys("sample_prescribed");

                // Each section stores its caption text plus a parallel key ending in Colors, built
                // by GenerateRgb from the text box's back and fore colors. The colors shown in
                // each text box are therefore the colors saved.
                psh.addOrUpdateParamSys(pm_header, "patient_Info", tb_PatientInformation.Text);
                psh.addOrUpdateParamSys(pm_header, "patient_InfoColors", GenerateRgb(tb_PatientInformation.BackColor, tb_PatientInformation.ForeColor));
                psh.addOrUpdateParamSys(screen_header, "patient_Info", tb_ScreenPatientText.Text);
                psh.addOrUpdateParamSys(screen_header, "patient_InfoColors", GenerateRgb(tb_ScreenPatientText.BackColor, tb_ScreenPatientText.ForeColor));

                psh.addOrUpdateParamSys(pm_header, "requester_Info", tb_RequesterInformation.Text);
                psh.addOrUpdateParamSys(pm_header, "requester_InfoColors", GenerateRgb(tb_RequesterInformation.BackColor, tb_RequesterInformation.ForeColor));
                psh.addOrUpdateParamSys(screen_header, "requester_Info", tb_ScreenRequstorText.Text);
                psh.addOrUpdateParamSys(screen_header, "requester_InfoColors", GenerateRgb(tb_ScreenRequstorText.BackColor, tb_ScreenRequstorText.ForeColor));

                psh.addOrUpdateParamSys(pm_header, "sample_Info", tb_SampleInformation.Text);
                psh.addOrUpdateParamSys(pm_header, "sample_InfoColors", GenerateRgb(tb_SampleInformation.BackColor, tb_SampleInformation.ForeColor));
                psh.addOrUpdateParamSys(screen_header, "sample_Info", tb_ScreenSampleText.Text);
                psh.addOrUpdateParamSys(screen_header, "sample_InfoColors", GenerateRgb(tb_ScreenSampleText.BackColor, tb_ScreenSampleText.ForeColor));

                // The prescribed text goes to pm_prescribed but its colors go to pm_header, so
                // both dictionaries must be saved to keep the pair together. The same split
                // applies to the screen and sample variants.
                psh.addOrUpdateParamSys(pm_prescribed, "prescribed_text", tb_Prescribed.Text);
                psh.addOrUpdateParamSys(pm_header, "prescribed_Colors", GenerateRgb(tb_Prescribed.BackColor, tb_Prescribed.ForeColor));
                psh.addOrUpdateParamSys(screen_prescribed, "prescribed_text", tb_ScreenPrescribedText.Text);
                psh.addOrUpdateParamSys(screen_header, "prescribed_Colors", GenerateRgb(tb_ScreenPrescribedText.BackColor, tb_ScreenPrescribedText.ForeColor));

                psh.addOrUpdateParamSys(pm_consistent, "consistent_text", tb_Consistent.Text);
                psh.addOrUpdateParamSys(pm_header, "consistent_Colors", GenerateRgb(tb_Consistent.BackColor, tb_Consistent.ForeColor));

                psh.addOrUpdateParamSys(pm_notconsistent, "notconsistent_text", tb_NotConsistent.Text);
                psh.addOrUpdateParamSys(pm_header, "notconsistent_Colors", GenerateRgb(tb_NotConsistent.BackColor, tb_NotConsistent.ForeColor));

                psh.addOrUpdateParamSys(pm_present, "present_text", tb_Present.Text);
                psh.addOrUpdateParamSys(pm_header, "present_Colors", GenerateRgb(tb_Present.BackColor, tb_Present.ForeColor));

                psh.addOrUpdateParamSys(pm_notreported, "notreported_text", tb_NotReorted.Text);
                psh.addOrUpdateParamSys(pm_header, "notreported_Colors", GenerateRgb(tb_NotReorted.BackColor, tb_NotReorted.ForeColor));

                psh.addOrUpdateParamSys(sample_prescribed, "prescribed_text", tb_SamplePrescribedText.Text);
                psh.addOrUpdateParamSys(sample_header, "prescribed_Colors", GenerateRgb(tb_SamplePrescribedText.BackColor, tb_SamplePrescribedText.ForeColor));
                // include_prescribed is a boolean kept in the same dictionary as the sample
                // prescribed text.
                psh.addOrUpdateParamSys(sample_prescribed, "include_prescribed", ckb_SampleIncluePrescribed.Checked);

                psh.addOrUpdateParamSys(pm_specimenvalidity, "specimenvalidity_text", tb_SpecimenValidity.Text);
                psh.addOrUpdateParamSys(pm_header, "specimenvalidity_Colors", GenerateRgb(tb_SpecimenValidity.BackColor, tb_SpecimenValidity.ForeColor));
                psh.addOrUpdateParamSys(screen_specimenValidity, "specimenvalidity_text", tb_ScreenSpecimenValidity.Text);
                psh.addOrUpdateParamSys(screen_header, "specimenvalidity_Colors", GenerateRgb(tb_ScreenSpecimenValidity.BackColor, tb_ScreenSpecimenValidity.ForeColor));

                // Screen and confirmation type labels are stored as free text into screen_type,
                // which is saved at the end of this branch.
                psh.addOrUpdateParamSys(screenType, "screen", tb_ScreenType.Text);
                psh.addOrUpdateParamSys(screenType, "confirmation", tb_ConfirmationType.Text);

                psh.addOrUpdateParamSys(sample_header, "patient_Info", tb_SamplePatientText.Text);
                psh.addOrUpdateParamSys(sample_header, "patient_InfoColors", GenerateRgb(tb_SamplePatientText.BackColor, tb_SamplePatientText.ForeColor));
                psh.addOrUpdateParamSys(sample_header, "requester_Info", tb_SampleRequstorText.Text);
                psh.addOrUpdateParamSys(sample_header, "requester_InfoColors", GenerateRgb(tb_SampleRequstorText.BackColor, tb_SampleRequstorText.ForeColor));
                psh.addOrUpdateParamSys(sample_header, "sample_Info", tb_SampleSampleText.Text);
                psh.addOrUpdateParamSys(sample_header, "sample_InfoColors", GenerateRgb(tb_SampleSampleText.BackColor, tb_SampleSampleText.ForeColor));

                //header_footer
                if (rb_PM_Sample_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Footer");
                else if (rb_PM_Sample_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Neither");

                // Each placement group maps to "Footer", "Header" or "Neither". "Neither" is
                // stored whenever neither of the two tested buttons is checked, as in the
                // base_sample block above.
                if (rb_PM_Sample_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Footer");
                else if (rb_PM_Sample_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Neither");

                if (rb_PM_Sample_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Footer");
                else if (rb_PM_Sample_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Neither");

                if (rb_PM_Screen_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Footer");
                else if (rb_PM_Screen_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Neither");

                if (rb_PM_Screen_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Footer");
                else if (rb_PM_Screen_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Neither");

                if (rb_PM_Screen_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Footer");
                else if (rb_PM_Screen_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Neither");

                // Summary placements offer only "Footer" or "Neither"; the pm keys have no header
                // option.
                if (rb_PM_Summary_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_pm", "Footer");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_pm", "Neither");

                if (rb_PM_Summary_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_pm", "Footer");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_pm", "Neither");

                if (rb_PM_Summary_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_pm", "Footer");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_pm", "Neither");

                //Save all pmsys_params
                psh.updateOrInsertParamSys(pm_header, "pm_header");
                // Writes back every dictionary changed in this branch except report_order,
                // report_type and header_footer, which are saved after the branch in all three
                // cases.
                psh.updateOrInsertParamSys(screen_header, "screen_header");
                psh.updateOrInsertParamSys(pm_prescribed, "pm_prescribed");
                psh.updateOrInsertParamSys(screen_prescribed, "screen_prescribed");
                psh.updateOrInsertParamSys(pm_consistent, "pm_consistent");
                psh.updateOrInsertParamSys(pm_notconsistent, "pm_notconsistent");
                psh.updateOrInsertParamSys(pm_present, "pm_present");
                psh.updateOrInsertParamSys(pm_notreported, "pm_notreported");
                psh.updateOrInsertParamSys(pm_specimenvalidity, "pm_specimenvalidity");
                psh.updateOrInsertParamSys(screen_specimenValidity, "screen_specimenValidity");
                psh.updateOrInsertParamSys(screenType, "screen_type");
                psh.updateOrInsertParamSys(cumulativeParms, "cum_params");
                psh.updateOrInsertParamSys(sample_header, "sample_header");
                psh.updateOrInsertParamSys(sample_prescribed, "sample_prescribed");
            }
            else if (psh.hasDrugScreen())
            {
                //Ds Samples Report Type
                xParamDictionary screen_header = psh.readParamSys("screen_header");
                // The drug screen branch reuses the rb_PM_ and ntb_ controls but writes
                // ds_-prefixed report keys. It leaves the pm_ dictionaries and cum_params
                // unchanged.
                xParamDictionary sample_header = psh.readParamSys("sample_header");
                xParamDictionary sample_prescribed = psh.readParamSys("sample_prescribed");
                xParamDictionary screen_prescribed = psh.readParamSys("screen_prescribed");
                xParamDictionary screen_specimenValidity = psh.readParamSys("screen_specimenValidity");

                // ds_screencon receives a report type here but no report order entry.
                psh.addOrUpdateParamSys(report_type, "ds_sample", rb_PM_sample.Checked);
                psh.addOrUpdateParamSys(report_order, "ds_sample", ntb_Sample.Text);
                psh.addOrUpdateParamSys(report_type, "ds_screen", rb_PM_Screen.Checked);
                psh.addOrUpdateParamSys(report_order, "ds_screen", ntb_Screen.Text);
                psh.addOrUpdateParamSys(report_type, "ds_screencon", rb_PM_ScreenWCon.Checked);

                //Ds Report Type
                psh.addOrUpdateParamSys(report_type, "patient_cum5", rb_Last5.Checked);
                psh.addOrUpdateParamSys(report_type, "patient_cum7", rb_Last7.Checked);

                psh.addOrUpdateParamSys(report_order, "patient_cum5", ntb_PatientCumulative.Text);
                psh.addOrUpdateParamSys(report_order, "patient_cum7", ntb_PatientCumulative.Text);

                psh.addOrUpdateParamSys(screen_header, "patient_Info", tb_ScreenPatientText.Text);
                psh.addOrUpdateParamSys(screen_header, "patient_InfoColors", GenerateRgb(tb_ScreenPatientText.BackColor, tb_ScreenPatientText.ForeColor));
                psh.addOrUpdateParamSys(screen_header, "requester_Info", tb_ScreenRequstorText.Text);

                psh.addOrUpdateParamSys(screen_header, "requester_InfoColors", GenerateRgb(tb_ScreenRequstorText.BackColor, tb_ScreenRequstorText.ForeColor));
                psh.addOrUpdateParamSys(screen_header, "sample_Info", tb_ScreenSampleText.Text);
                psh.addOrUpdateParamSys(screen_header, "sample_InfoColors", GenerateRgb(tb_ScreenSampleText.BackColor, tb_ScreenSampleText.ForeColor));

                psh.addOrUpdateParamSys(screen_prescribed, "prescribed_text", tb_ScreenPrescribedText.Text);
                psh.addOrUpdateParamSys(screen_header, "prescribed_Colors", GenerateRgb(tb_ScreenPrescribedText.BackColor, tb_ScreenPrescribedText.ForeColor));

                psh.addOrUpdateParamSys(sample_header, "patient_Info", tb_SamplePatientText.Text);
                psh.addOrUpdateParamSys(sample_header, "patient_InfoColors", GenerateRgb(tb_SamplePatientText.BackColor, tb_SamplePatientText.ForeColor));
                psh.addOrUpdateParamSys(sample_header, "requester_Info", tb_SampleRequstorText.Text);
                psh.addOrUpdateParamSys(sample_header, "requester_InfoColors", GenerateRgb(tb_SampleRequstorText.BackColor, tb_SampleRequstorText.ForeColor));
                psh.addOrUpdateParamSys(sample_header, "sample_Info", tb_SampleSampleText.Text);
                psh.addOrUpdateParamSys(sample_header, "sample_InfoColors", GenerateRgb(tb_SampleSampleText.BackColor, tb_SampleSampleText.ForeColor));

                psh.addOrUpdateParamSys(sample_prescribed, "prescribed_text", tb_SamplePrescribedText.Text);
                psh.addOrUpdateParamSys(sample_header, "prescribed_Colors", GenerateRgb(tb_SamplePrescribedText.BackColor, tb_SamplePrescribedText.ForeColor));
                psh.addOrUpdateParamSys(sample_prescribed, "include_prescribed", ckb_SampleIncluePrescribed.Checked);

                psh.addOrUpdateParamSys(screen_specimenValidity, "specimenvalidity_text", tb_ScreenSpecimenValidity.Text);
                psh.addOrUpdateParamSys(screen_header, "specimenvalidity_Colors", GenerateRgb(tb_ScreenSpecimenValidity.BackColor, tb_ScreenSpecimenValidity.ForeColor));

                psh.addOrUpdateParamSys(report_order, "patient_cum5", ntb_PatientCumulative.Text);
                psh.addOrUpdateParamSys(report_order, "patient_cum7", ntb_PatientCumulative.Text);

                //header_footer
                if (rb_PM_Sample_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Footer");
                else if (rb_PM_Sample_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Neither");

                // Uses the same three-way placement mapping as the pain management branch, read
                // from the same rb_PM_ controls.
                if (rb_PM_Sample_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Footer");
                else if (rb_PM_Sample_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Neither");

                if (rb_PM_Sample_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Footer");
                else if (rb_PM_Sample_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Neither");

                if (rb_PM_Screen_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Footer");
                else if (rb_PM_Screen_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Neither");

                if (rb_PM_Screen_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Footer");
                else if (rb_PM_Screen_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Neither");

                if (rb_PM_Screen_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Footer");
                else if (rb_PM_Screen_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Neither");

                //DrugPanel - Save DrugPanel Sample / Screen Params
                psh.updateOrInsertParamSys(screen_header, "screen_header");
                // screen_type is saved here although this branch adds no keys to it, so it is
                // written back as it was read.
                psh.updateOrInsertParamSys(screen_prescribed, "screen_prescribed");
                psh.updateOrInsertParamSys(sample_header, "sample_header");
                psh.updateOrInsertParamSys(sample_prescribed, "sample_prescribed");
                psh.updateOrInsertParamSys(screen_specimenValidity, "screen_specimenValidity");
                psh.updateOrInsertParamSys(screenType, "screen_type");
            }
            else
            {
                // When neither pain management nor drug screen is present, the rb_XL_ controls
                // supply the report types and placements. No header, prescribed or specimen
                // validity dictionaries change, and report_order gains nothing here but is still
                // saved after the branch.
                psh.addOrUpdateParamSys(report_type, "legacy_sample", rb_XL_Sample_Legacy.Checked);
                psh.addOrUpdateParamSys(report_type, "xl_sample", rb_XL_Sample.Checked);
                psh.addOrUpdateParamSys(report_type, "legacy_screen", rb_XL_Screen_Legacy.Checked);
                psh.addOrUpdateParamSys(report_type, "xl_screen", rb_XL_Screen_Screen.Checked);


                //header_footer
                if (rb_XL_Sample_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Footer");
                else if (rb_XL_Sample_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_sample", "Neither");

                // Uses the same Footer/Header/Neither mapping, read from the rb_XL_ controls.
                if (rb_XL_Sample_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Footer");
                else if (rb_XL_Sample_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_sample", "Neither");

                if (rb_XL_Sample_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Footer");
                else if (rb_XL_Sample_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_sample", "Neither");

                if (rb_XL_Screen_Base_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Footer");
                else if (rb_XL_Screen_Base_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "base_screen", "Neither");

                if (rb_XL_Screen_Screen_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Footer");
                else if (rb_XL_Screen_Screen_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "screen_screen", "Neither");

                if (rb_XL_Screen_Signature_Footer.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Footer");
                else if (rb_XL_Screen_Signature_Header.Checked)
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Header");
                else
                    psh.addOrUpdateParamSys(header_footer, "signature_screen", "Neither");
            }
            // These three dictionaries are saved for every branch, after the branch has filled
            // them.
            psh.updateOrInsertParamSys(report_order, "report_order");
            psh.updateOrInsertParamSys(report_type, "report_type");
            psh.updateOrInsertParamSys(header_footer, "header_footer");

            // The collected parms are written for the current facility before the logo step, so
            // they are stored even if the logo replacement fails.
            roh.writeReportOptions(parms, globalData.Facility);

            // The logo file is replaced only when the import path is not empty and differs from
            // the previously loaded logo path.
            if (old_logo != tb_LogoImport.Text && tb_LogoImport.Text != string.Empty)
            {
                // GetDirectoryName can return null, for example for a root path, so the
                // null-coalescing keeps Path.Combine from receiving null. With no old logo path,
                // oldPath is empty and the backup name is not placed under any folder.
                string oldPath = string.IsNullOrEmpty(old_logo) ? string.Empty : Path.GetDirectoryName(old_logo) ?? string.Empty;
                // The backup keeps the old file's folder and prefixes its name with a 14-digit
                // local timestamp and a dash. For example, logos\logo.png becomes logos\ followed
                // by the timestamp and "-logo.png".
                string backupLogo = Path.Combine(oldPath, DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + Path.GetFileName(old_logo));
                // step counts completed file operations, so the catch block knows how far the
                // replacement got.
                int step = 0;

                // The file replacement runs only when an old logo image was loaded. Otherwise
                // nothing is written to disk and the method goes on to report success.
                if (old_logo_image != null)
                {
                    try
                    {
                        // The order matters: back up, then delete, then save. At every failure
                        // point before the save, either the original file or its backup exists.
                        File.Copy(old_logo, backupLogo);
                        step += 1;
                        File.Delete(old_logo);
                        step += 1;
                        // The new image is written as PNG under the old logo's path, whatever the
                        // import file's format, so the stored logo path stays the same.
                        pb_logo.Image.Save(old_logo, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    catch (Exception e)
                    {
                        string msg = "";
                        // Step 0 means the backup copy failed and nothing changed. Step 1 means
                        // the backup exists but the original is still in place. Step 2 means the
                        // original is gone, so the backup is copied back to its old name.
                        switch (step)
                        {
                            case 0:
                                msg = "Could Not backup the old Logo";
                                break;
                            case 1:
                                msg = "Could Not delete the old Logo";
                                break;
                            case 2:
                                msg = "Could Not save the new Logo";
                                File.Copy(backupLogo, old_logo);
                                break;
                        }
                        // The log entry joins the step message and the exception message on
                        // separate lines.
                        logger.logEvnt(xLabShared.xLogger.ErrorType.Report, "SysMaint", msg + "\n" + e.Message.ToString());

                        lbl_Feedback.Text = "Error saving Logo";
                        lbl_Feedback.Visible = true;
                        Cursor = System.Windows.Forms.Cursors.Default;
                        // Returning here skips the success message and leaves mReportOptionsDirty
                        // set, even though all parameters and report options were already written
                        // above.
                        return;
                    }
                }
            }

            // Reached on success, including when no logo change was needed. Clearing the dirty
            // flag marks the page as saved.
            mReportOptionsDirty = false;
            Cursor = System.Windows.Forms.Cursors.Default;
            lbl_Feedback.Text = "Report Options Saved Successfully";
            lbl_Feedback.Visible = true;
        }
    }
}
