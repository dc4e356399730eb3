/*
 * Settings screen that loads system-wide options into four tabs and tracks unsaved edits to them:
 * parameters, result flags, workstations and report options. InitControl must run first, because
 * it creates the helpers, refreshes the shared sysparms singleton, fills every control and then
 * clears the dirty flags. Edits raise _TextChanged or _CheckedChanged, which mark the tab held in
 * currentTab as dirty. isDirty later reads those flags to ask the user whether to save before
 * leaving. setupReportOptions fills the report layout in one of three ways, chosen by whether pain
 * management or drug screen is on. parseColors and GenerateRgb convert between "r,g,b|r,g,b"
 * strings and the "#RRGGBB" codes that ColorTranslator reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CommonLib;
using prineTia.Framework;
using System.IO.Ports;
using xLab.Common;
using xLabShared;
using static xLab.ScreenControls.cWebPortalSetUp;

namespace xLab
{
    public partial class cSysMaint : UserControl, IControlInit
    {
        /// <summary>
        /// Shared instances: every read and the refresh in InitControl go through the same
        /// sysparms, globalData and logger objects as the rest of the program.
        /// </summary>
        private SysParms sysparms = SysParms.Instance;
        private GlobalData globalData = GlobalData.Instance;
        private xLogger logger = xLogger.Instance;
        /// <summary>
        /// Holds a Parms value for this screen; it is declared here but not assigned anywhere in
        /// this code.
        /// </summary>
        private Parms thisParms;
        /// <summary>
        /// Created fresh in each InitControl call and used afterwards by setupReportOptions to read
        /// named parameter groups, so that method must not run before InitControl.
        /// </summary>
        private ParamSysHelper psh;
        private xLabShared.TestHelper th;
        private xClientHelper xch;
        private ReportOptions roh;
        private TabPage currentTab;
        /// <summary>
        /// Four per-tab dirty flags. _TextChanged and _CheckedChanged set them according to
        /// currentTab, InitControl clears all four after loading, and isDirty prompts only when at
        /// least one is true.
        /// </summary>
        private bool mSysParmsDirty;
        private bool mFlagsDirty;
        private bool mWortstationDirty;
        private bool mReportOptionsDirty;
        /// <summary>
        /// Backs cb_DefaultPO. Row 0 has pid 0 and an empty name, followed by one row per stored
        /// print order.
        /// </summary>
        private DataTable dtPrintOrder;
        private DataTable dtFlags;
        /// <summary>
        /// Clients read by xch in InitControl, filled just before setupFGxClient runs.
        /// </summary>
        private List<xClient> xClientList;
        /// <summary>
        /// Label and report printers from xDeviceHelper. They feed the cb_LabelPrinters and
        /// cb_ReportPrinters tables, each of which has a blank first row.
        /// </summary>
        private List<xLabelPrinter> xLabelPrinterList;
        private List<xReportPrinter> PrinterList;
        /// <summary>
        /// Starts at -1, a value that is never a valid grid row index.
        /// </summary>
        private int lastSelectedxClient = -1;
        /// <summary>
        /// Grid styles named "Selected" (white on blue) and "NotSelected" (black on white), added
        /// to fg_Clients in InitControl.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csSelected;
        private C1.Win.C1FlexGrid.CellStyle csNotSelected;
        /// <summary>
        /// Colour strings split from the stored "back,fore" values. Each half is passed to
        /// ColorTranslator.FromHtml, so it must be an HTML colour such as "#FF0000" or a known
        /// colour name.
        /// </summary>
        private string requiredFieldBackColor;
        private string requiredFieldForeColor;
        private string selectedFieldBackColor;
        private string selectedFieldForeColor;
        /// <summary>
        /// One dialog reused by every BrowseLogo_Click, so the last chosen file stays in FileName
        /// between uses.
        /// </summary>
        private OpenFileDialog fLogo = new OpenFileDialog();
        /// <summary>
        /// Preview size passed to ScaleImage for pb_logo, both for the stored logo and for a newly
        /// browsed file.
        /// </summary>
        private Size imageSize = new Size(192, 96);
        /// <summary>
        /// Full path of the current logo under programDataPath\Images, plus its loaded image. The
        /// image is null when the file does not exist.
        /// </summary>
        private string old_logo;
        private Image old_logo_image;

        /// <summary>
        /// Only builds the designer controls; no settings are loaded until InitControl is called.
        /// </summary>
        public cSysMaint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills every tab from the stored settings: the system parameters (sysparms, lookup and
        /// queue groups), the result flags and field colours, the workstations with their printers
        /// and the report options.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            psh = new ParamSysHelper();
            th = new xLabShared.TestHelper();
            xch = new xClientHelper();
            roh = new ReportOptions();
            // Refreshed before any getParms call below, so the controls show stored values rather
            // than ones cached earlier.
            sysparms.refreshParms();

            // The items are cleared before they are added, so a second InitControl call does not
            // list each format twice. A stored value that matches neither entry leaves the combo
            // with no selection.
            cb_date.Items.Clear();
            cb_date.Items.AddRange(new object[] { "MM/dd/yyyy", "dd/MM/yyyy" });
            cb_date.SelectedItem = sysparms.getParms(sysparms.SYSdateformat).sys_string.Get();
            cb_time.Items.Clear();
            cb_time.Items.AddRange(new object[] { "AM/PM", "24 hour" });
            cb_time.SelectedItem = sysparms.getParms(sysparms.SYStimeformat).sys_string.Get();
            // Row 0 stands for "no default print order"; saveParams skips it.
            dtPrintOrder = new MySQLHelper().dtQuery("Select 0 As pid, '' As po_name Union All Select po_id, po_name From printorder");
            // DataSource is bound before SelectedValue is set; SelectedValue can only match a row
            // once the table is bound.
            cb_DefaultPO.DataSource = dtPrintOrder;
            cb_DefaultPO.DisplayMember = "po_name";
            cb_DefaultPO.ValueMember = "pid";
            // A null stored print order becomes 0, which selects the blank row 0.
            cb_DefaultPO.SelectedValue = sysparms.getParms(sysparms.SYSDefaultPO).sys_int.Get() ?? 0;
            rb_CollectBySample.Checked = sysparms.getParms(sysparms.SYSCollectAll).sys_bool.Get();
            // Each pair of radio buttons is set as exact opposites, so exactly one of the two ends
            // up checked whatever the stored bool is.
            rb_CollectByContainer.Checked = !rb_CollectBySample.Checked;
            ckb_Visit.Checked = sysparms.getParms(sysparms.SYSUseVisit).sys_bool.Get();
            ckb_PainManagement.Checked = sysparms.getParms(sysparms.SYSUsePM).sys_bool.Get();
            ckb_SummaryAlways.Checked = sysparms.getParms(sysparms.SysPmAlways).sys_bool.Get();
            ckb_MedCarryForward.Checked = sysparms.getParms(sysparms.SysMedCarryForward).sys_bool.Get();
            ckb_MedRequired.Checked = sysparms.getParms(sysparms.SysRequireMed).sys_bool.Get();
            ckb_ScreenConsistency.Checked = sysparms.getParms(sysparms.SysScreenConsistency).sys_bool.Get();
            ckb_ReportReview.Checked = sysparms.getParms(sysparms.SysReportReview).sys_bool.Get();
            ckb_PromptResReq.Checked = sysparms.getParms(sysparms.SysResRequired).sys_bool.Get();
            // A null backup-check count is shown as "0" instead of an empty box.
            tb_BackUpDays.Text = Convert.ToString(sysparms.getParms(sysparms.SYSBackupCheck).sys_int.Get() ?? 0);
            // ParamString returns its second argument when the key is absent. A missing
            // "locationby" therefore counts as "code", and any stored value other than "code"
            // selects by name.
            xParamDictionary lookup_params = psh.readParamSys("lookup_params");
            rb_LocationByCode.Checked = lookup_params.ParamString("locationby", "code") == "code";
            rb_LocationByName.Checked = !rb_LocationByCode.Checked;
            rb_PhyByCode.Checked = lookup_params.ParamString("physicianby", "code") == "code";
            rb_PhyByName.Checked = !rb_PhyByCode.Checked;
            // The queue group holds an action ("archive" or something else, which selects
            // compress) and a count for each queue. An absent count shows "0".
            xParamDictionary que_params = psh.readParamSys("que_params");
            rb_FaxArchive.Checked = que_params.ParamString("fax_action", "archive") == "archive";
            rb_FaxCompress.Checked = !rb_FaxArchive.Checked;
            ntb_FaxQueSize.Text = que_params.ParamString("fax_count", "0");
            rb_TransArchive.Checked = que_params.ParamString("fenrilia_action", "archive") == "archive";
            rb_TransCompress.Checked = !rb_TransArchive.Checked;
            ntb_TransSize.Text = que_params.ParamString("fenrilia_count", "0");

            // Flags and the field colours, stored as "back,fore".
            setupFlags();
            // Each stored value must contain a comma. "#FFFF00,#000000", for example, gives back
            // "#FFFF00" and fore "#000000"; a value without a comma makes colors[1] throw
            // IndexOutOfRangeException.
            string[] colors = sysparms.getParms(sysparms.SYSRequired).sys_string.Get().Split(',');
            requiredFieldBackColor = colors[0];
            requiredFieldForeColor = colors[1];
            tb_RequireColor.BackColor = ColorTranslator.FromHtml(requiredFieldBackColor);
            tb_RequireColor.ForeColor = ColorTranslator.FromHtml(requiredFieldForeColor);
            // The colors array is reused for the selected-field pair, which is split the same way.
            colors = sysparms.getParms(sysparms.SYSSelected).sys_string.Get().Split(',');
            selectedFieldBackColor = colors[0];
            selectedFieldForeColor = colors[1];
            tb_Selected.BackColor = ColorTranslator.FromHtml(selectedFieldBackColor);
            tb_Selected.ForeColor = ColorTranslator.FromHtml(selectedFieldForeColor);
            ckb_UseRefForCritical.Checked = sysparms.getParms(sysparms.SYSUseRefRng).sys_bool.Get();

            // Workstations: each client with its label and report printer (index 0 = none).
            csSelected = fg_Clients.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csNotSelected = fg_Clients.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;
            xDeviceHelper dh = new xDeviceHelper();
            xLabelPrinterList = dh.readLabelPrinterAll();
            // ePrinterLocation.ALL fetches every report printer rather than only those at one
            // location.
            PrinterList = dh.readReportPrinterAll(xDeviceHelper.ePrinterLocation.ALL);
            // The label printer table uses string guids. Its blank first row lets a workstation
            // have no label printer, with an empty guid as its value.
            DataTable dtLabel = new DataTable();
            dtLabel.Columns.Add("guid");
            dtLabel.Columns.Add("name");
            dtLabel.Rows.Add(string.Empty, string.Empty);
            xLabelPrinterList.ForEach(p => dtLabel.Rows.Add(p.device.dev_guid.Get(), p.device.dev_alias.Get()));
            cb_LabelPrinters.DataSource = dtLabel;
            cb_LabelPrinters.DisplayMember = "name";
            cb_LabelPrinters.ValueMember = "guid";
            DataTable dtReport = new DataTable();
            // The id column is typed int so that a SelectedValue of 0 or a printer id matches a
            // row; row 0 is the blank "no report printer" entry.
            dtReport.Columns.Add("id", typeof(int));
            dtReport.Columns.Add("name");
            dtReport.Rows.Add(0, string.Empty);
            PrinterList.ForEach(p => dtReport.Rows.Add(p.rpd_id.Get(), p.device.dev_alias.Get()));
            cb_ReportPrinters.DataSource = dtReport;
            cb_ReportPrinters.DisplayMember = "name";
            cb_ReportPrinters.ValueMember = "id";
            // The client list must be read after both printer tables are bound, because
            // setupFGxClient is the next step.
            xClientList = xch.readxClient();
            setupFGxClient();

            // Report options, the fonts of the report sections and the range signs.
            setupReportOptions(roh.readReportOptions(globalData.Facility));
            xParamDictionary xlReport = psh.readParamSys("xlReport_params");
            // Stored as "yes" or "no" text; anything other than "yes", including an absent key,
            // leaves the box unchecked.
            ckb_IncludePracticeName.Checked = xlReport.ParamString("use_practiceName", "no") == "yes";
            ckb_IncludePracticeAddr.Checked = xlReport.ParamString("use_practiceAddr", "no") == "yes";
            ckb_IncludeCopyTo.Checked = xlReport.ParamString("use_copyto", "no") == "yes";
            // Maps each stored font or size key to its combo so that one loop loads all twenty.
            foreach (var font in new Dictionary<string, ComboBox> {
                { "test_font_size", cb_TestFontSize }, { "result_font_size", cb_ResultFontSize }, { "comment_font_size", cb_CommentFontSize },
                { "test_font", cb_TestFont }, { "result_font", cb_ResultFont }, { "comment_font", cb_CommentFont },
                { "patient_font_size", cb_PatientInfoFontSize }, { "requester_font_size", cb_RequesterInfoFontSize },
                { "sample_font_size", cb_SampleInfoFontSize }, { "practice_font_size", cb_PracticeInfoFontSize },
                { "patient_font", cb_PatientInfoFont }, { "requester_font", cb_ResuestorInfoFont }, { "sample_font", cb_SampleInfoFont },
                { "practice_font", cb_PracticeInfoFont }, { "hf1_fontsize", cb_HF1FontSize }, { "hf2_fontsize", cb_HF2FontSize },
                { "hf3_fontsize", cb_HF3FontSize }, { "hf1_font", cb_HF1Font }, { "hf2_font", cb_HF2Font }, { "hf3_font", cb_HF3Font } })
            {
                // Setting SelectedItem to text that is not in the list leaves SelectedIndex at -1,
                // and so does an empty stored value. In that case the first entry is chosen
                // instead. An empty combo stays at -1.
                font.Value.SelectedItem = xlReport.ParamString(font.Key, string.Empty);
                if (font.Value.SelectedIndex == -1 && font.Value.Items.Count > 0)
                    font.Value.SelectedIndex = 0;
            }
            // Each sign radio is checked only when the stored sign includes '='. For example,
            // critical_low "<=" checks rb_CriticalLowLE, while an absent key falls back to "<" and
            // leaves it unchecked.
            xParamDictionary range_params = psh.readParamSys("range_params");
            rb_CriticalLowLE.Checked = range_params.ParamString("critical_low", "<") == "<=";
            rb_LowLE.Checked = range_params.ParamString("low", "<") == "<=";
            rb_HighGE.Checked = range_params.ParamString("high", ">") == ">=";
            rb_CriticalHighGE.Checked = range_params.ParamString("critical_high", ">") == ">=";
            // The logo the reports print; saveReportOptions keeps a copy before replacing it.
            old_logo = Path.Combine(globalData.programDataPath, "Images", "logo.png");
            // When no logo file exists the image stays null, and tb_LogoImport and pb_logo keep
            // whatever they already held.
            old_logo_image = File.Exists(old_logo) ? FromFile(old_logo) : null;
            if (old_logo_image != null)
            {
                tb_LogoImport.Text = old_logo;
                pb_logo.Image = ScaleImage(old_logo_image, imageSize);
            }

            // The Parms tab is selected and recorded as currentTab before the flags are cleared.
            tab_Control.SelectedTab = tab_Parms;
            currentTab = tab_Parms;
            lbl_Feedback.Visible = false;
            // The flags are cleared last, because setting the controls above can run the change
            // handlers. On a repeated call currentTab already names a tab, and those handlers
            // would otherwise leave it marked dirty.
            mSysParmsDirty = false;
            mFlagsDirty = false;
            mWortstationDirty = false;
            mReportOptionsDirty = false;
        }

        /// <summary>
        /// True when the user cancels leaving with unsaved changes; Yes saves the current tab.
        /// </summary>
        public bool isDirty()
        {
            // With no tab dirty, no dialog is shown and leaving is allowed at once.
            if (!(mSysParmsDirty || mFlagsDirty || mWortstationDirty || mReportOptionsDirty))
                return false;

            MsgBoxExit m = new MsgBoxExit();
            m.ShowDialog();
            // Cancel keeps the user on the screen by returning true. Yes runs SysSave_Click and
            // then allows leaving. Any other result, such as No, discards the edits and also
            // returns false.
            switch (m.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.Yes:
                    SysSave_Click(this, EventArgs.Empty);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Expects psh to have been created by InitControl. The report type, order, header/footer
        /// and colour groups are read from named parameter groups, not from parms_.
        /// </summary>
        private void setupReportOptions(ReportOptionParms parms_)
        {
            // Runs before any control is set from parms_, so a radio group whose stored value
            // matches no case below keeps the cleared state.
            clearReportOptions();

            if (parms_.lastNameFirst)
                rb_LastFirst.Checked = true;
            else
                rb_FirstLast.Checked = true;

            tb_PatientComments.Text = parms_.numPatComments.ToString();
            tb_SampleComment.Text = parms_.numSampComments.ToString();

            // A bodyTech outside the three listed values checks none of the three radios.
            switch (parms_.bodyTech)
            {
                case eRoReportTech.NONE: rb_None.Checked = true; break;
                case eRoReportTech.TEST: rb_Test.Checked = true; break;
                case eRoReportTech.TESTSAMPLE: rb_All.Checked = true; break;
            }

            ckb_VerifiedDT.Checked = parms_.testVerifiedDT;
            ckb_Shading.Checked = parms_.useShading;
            ckb_UseLogo.Checked = parms_.useLogo;
            ckb_TestSampleType.Checked = parms_.testSampleType;

            // LogoPos accepts only "UL" and "UR", and HeaderPos also accepts "CTR". Any other text
            // sets no radio.
            switch (parms_.LogoPos)
            {
                case "UL": rb_LogoUpperLeft.Checked = true; break;
                case "UR": rb_LogoUpperRight.Checked = true; break;
            }

            switch (parms_.HeaderPos)
            {
                case "UL": rb_HeaderUpperLeft.Checked = true; break;
                case "CTR": rb_HeaderCenter.Checked = true; break;
                case "UR": rb_HeaderUpperRight.Checked = true; break;
            }

            switch (parms_.InterpCommPos)
            {
                case "Test": rb_intcomTest.Checked = true; break;
                case "Result": rb_intcomResult.Checked = true; break;
                case "Value": rb_intcomResultValue.Checked = true; break;
            }


            // reportPractice true means the location address is used, false means the physician
            // address. The two radios are always set as opposites.
            if (parms_.reportPractice)
            {
                rb_PhyAddr.Checked = false;
                rb_LocAddr.Checked = true;
            }
            else
            {
                rb_PhyAddr.Checked = true;
                rb_LocAddr.Checked = false;
            }

            #region critical and abnormal options
            // Each option is a single letter that Contains tests case-sensitively: "B" bold, "I"
            // italic, "R" red, "Y" yellow, and lower-case "f", "r" or "b" for flag only, result
            // only or both. For example, "BRb" sets bold, red and both, and leaves italic
            // unchecked.
            ckb_CriticalBold.Checked = parms_.criticalResults.Contains("B");
            ckb_CriticalItalic.Checked = parms_.criticalResults.Contains("I");
            rb_CriticalRed.Checked = parms_.criticalResults.Contains("R");
            rb_CriticalYellow.Checked = parms_.criticalResults.Contains("Y");

            // No-colour is chosen only when neither red nor yellow was found, so "BI" gives bold
            // italic with no colour.
            if (!(rb_CriticalRed.Checked || rb_CriticalYellow.Checked)) rb_CriticalNoColor.Checked = true;

            rb_CriticalFlagOnly.Checked = parms_.criticalResults.Contains("f");
            rb_CriticalResultOnly.Checked = parms_.criticalResults.Contains("r");
            rb_CriticalBoth.Checked = parms_.criticalResults.Contains("b");

            ckb_AbnormalBold.Checked = parms_.abnormalResults.Contains("B");
            ckb_AbnormalItalic.Checked = parms_.abnormalResults.Contains("I");
            rb_AbnormalRed.Checked = parms_.abnormalResults.Contains("R");
            rb_AbnormalYellow.Checked = parms_.abnormalResults.Contains("Y");

            if (!(rb_AbnormalRed.Checked || rb_AbnormalYellow.Checked)) rb_AbnormalNoColor.Checked = true;

            rb_AbnormalFlagOnly.Checked = parms_.abnormalResults.Contains("f");
            rb_AbnormalResultOnly.Checked = parms_.abnormalResults.Contains("r");
            rb_AbnormalBoth.Checked = parms_.abnormalResults.Contains("b");

            ckb_ScreenBold.Checked = parms_.screenFlags.Contains("B");
            ckb_ScreenRed.Checked = parms_.screenFlags.Contains("R");
            #endregion

            #region Footers report options

            tb_BaseFooter.Text = parms_.BaseFooter;
            tb_ThresholdFooter.Text = parms_.ThresholdFooter;
            tb_SignatureFooter.Text = parms_.SignatureFooter;
            #endregion

            // Every group is read once here, before the branch, even though a given branch uses
            // only some of them.
            xParamDictionary orderSetting = psh.readParamSys("report_order");
            xParamDictionary reportType = psh.readParamSys("report_type");
            xParamDictionary footerHeader = psh.readParamSys("header_footer");


            xParamDictionary header = psh.readParamSys("pm_header");
            xParamDictionary prescribed = psh.readParamSys("pm_prescribed");
            xParamDictionary consistent = psh.readParamSys("pm_consistent");
            xParamDictionary notconsistent = psh.readParamSys("pm_notconsistent");
            xParamDictionary present = psh.readParamSys("pm_present");
            xParamDictionary notReported = psh.readParamSys("pm_notreported");
            xParamDictionary specimenvalidity = psh.readParamSys("pm_specimenvalidity");

            xParamDictionary screenHeader = psh.readParamSys("screen_header");
            xParamDictionary ss_Header = psh.readParamSys("sample_header");
            xParamDictionary screenPrescribed = psh.readParamSys("screen_prescribed");
            xParamDictionary ss_Prescribed = psh.readParamSys("sample_prescribed");
            xParamDictionary screenSpecimenValidity = psh.readParamSys("screen_specimenValidity");
            xParamDictionary screenType = psh.readParamSys("screen_type");

            xParamDictionary cum_params = psh.readParamSys("cum_params");

            ColorData colors;

            // Pain management is tested first, so when both it and drug screen are on, the
            // pain-management layout is used and the drug-screen branch is skipped.
            if (psh.hasPainManagement())
            {
                // None is checked first. Because the radios share a group, checking a later one
                // clears None, while an unchecked stored value changes nothing. If neither key is
                // true, None stays checked; if both are, the last one set (pm_sample) wins.
                rb_Sample_None.Checked = true;
                rb_PM_LegacySample.Checked = reportType.ParamBool("legacy_sample", "false");
                rb_PM_sample.Checked = reportType.ParamBool("pm_sample", "false");

                // The order box reads the order number stored under the same key as the chosen
                // report type. With no type chosen it shows "0".
                if (rb_PM_LegacySample.Checked)
                    ntb_Sample.Text = orderSetting.ParamString("legacy_sample", "0");
                else if (rb_PM_sample.Checked)
                    ntb_Sample.Text = orderSetting.ParamString("pm_sample", "0");
                else
                    ntb_Sample.Text = "0";

                // The screen type follows the same pattern with three choices; the order comes
                // from legacy_screen, pm_screen or pm_screencon.
                rb_Screen_None.Checked = true;
                rb_PM_LegacyScreen.Checked = reportType.ParamBool("legacy_screen", "false");
                rb_PM_Screen.Checked = reportType.ParamBool("pm_screen", "false");
                rb_PM_ScreenWCon.Checked = reportType.ParamBool("pm_screencon", "false");

                if (rb_PM_LegacyScreen.Checked)
                    ntb_Screen.Text = orderSetting.ParamString("legacy_screen", "0");
                else if (rb_PM_Screen.Checked)
                    ntb_Screen.Text = orderSetting.ParamString("pm_screen", "0");
                else if (rb_PM_ScreenWCon.Checked)
                    ntb_Screen.Text = orderSetting.ParamString("pm_screencon", "0");
                else
                    ntb_Screen.Text = "0";

                // The summary choice is either pm_summary or pm_Millennium, with the matching
                // order number, or "0" when neither is chosen.
                rb_NoSummary.Checked = true;
                rb_PM_Summary.Checked = reportType.ParamBool("pm_summary", "false");
                rb_PM_Millennium.Checked = reportType.ParamBool("pm_Millennium", "false");

                if (rb_PM_Summary.Checked)
                    ntb_PM_Summary.Text = orderSetting.ParamString("pm_summary", "0");
                else if (rb_PM_Millennium.Checked)
                    ntb_PM_Summary.Text = orderSetting.ParamString("pm_Millennium", "0");
                else
                    ntb_PM_Summary.Text = "0";
                          

                // Patient trend: the last 5 or last 7 results. Its order number is read from the
                // key of the same name.
                rb_NoTrend.Checked = true;
                rb_Last5.Checked = reportType.ParamBool("patient_cum5", "false");
                rb_Last7.Checked = reportType.ParamBool("patient_cum7", "false");
                
                if (rb_Last5.Checked)
                    ntb_PatientCumulative.Text = orderSetting.ParamString("patient_cum5", "0");
                else if (rb_Last7.Checked)
                    ntb_PatientCumulative.Text = orderSetting.ParamString("patient_cum7", "0");
                else
                    ntb_PatientCumulative.Text = "0";


                // Drug cumulative uses the pm_cum5 and pm_cum7 keys in the same way as the patient
                // trend above.
                rb_NoCumulative.Checked = true;
                rb_CumLast5.Checked = reportType.ParamBool("pm_cum5", "false");
                rb_CumLast7.Checked = reportType.ParamBool("pm_cum7", "false");

                if (rb_CumLast5.Checked)
                    ntb_DrugCumulative.Text = orderSetting.ParamString("pm_cum5", "0");
                else if (rb_CumLast7.Checked)
                    ntb_DrugCumulative.Text = orderSetting.ParamString("pm_cum7", "0");
                else
                    ntb_DrugCumulative.Text = "0";

                ckb_InconcistantOnly.Checked = cum_params.ParamBool("inconsistentOnly", "false");
                ckb_IncludeScreens.Checked = cum_params.ParamBool("includeScreens", "false");
                ckb_IncludeSpecimenValidity.Checked = cum_params.ParamBool("includeSV", "false");

                // Each placement is stored as "Header", "Footer" or (by default) "Neither".
                // "Neither" matches no case, so the radios keep their cleared state.
                string _base = footerHeader.ParamString("base_sample", "Neither");
                switch (_base)
                {
                    case "Header": rb_PM_Sample_Base_Header.Checked = true; break;
                    case "Footer": rb_PM_Sample_Base_Footer.Checked = true; break;
                }

                string _screen = footerHeader.ParamString("screen_sample", "Neither");
                switch (_screen)
                {
                    case "Header": rb_PM_Sample_Screen_Header.Checked = true; break;
                    case "Footer": rb_PM_Sample_Screen_Footer.Checked = true; break;
                }

                string _signature = footerHeader.ParamString("signature_sample", "Neither");
                switch (_signature)
                {
                    case "Header": rb_PM_Sample_Signature_Header.Checked = true; break;
                    case "Footer": rb_PM_Sample_Signature_Footer.Checked = true; break;
                }

                _base = footerHeader.ParamString("base_screen", "Neither");
                switch (_base)
                {
                    case "Header": rb_PM_Screen_Base_Header.Checked = true; break;
                    case "Footer": rb_PM_Screen_Base_Footer.Checked = true; break;
                }

                _screen = footerHeader.ParamString("screen_screen", "Neither");
                switch (_screen)
                {
                    case "Header": rb_PM_Screen_Screen_Header.Checked = true; break;
                    case "Footer": rb_PM_Screen_Screen_Footer.Checked = true; break;
                }

                _signature = footerHeader.ParamString("signature_screen", "Neither");
                switch (_signature)
                {
                    case "Header": rb_PM_Screen_Signature_Header.Checked = true; break;
                    case "Footer": rb_PM_Screen_Signature_Footer.Checked = true; break;
                }

                // The summary report offers only a footer placement, so only "Footer" is acted on.
                _base = footerHeader.ParamString("base_pm", "Neither");
                if (_base == "Footer")
                    rb_PM_Summary_Base_Footer.Checked = true;

                _screen = footerHeader.ParamString("screen_pm", "Neither");
                if (_screen == "Footer")
                    rb_PM_Summary_Screen_Footer.Checked = true;

                _signature = footerHeader.ParamString("signature_pm", "Neither");
                if (_signature == "Footer")
                    rb_PM_Summary_Signature_Footer.Checked = true;

                // Header
                tb_PatientInformation.Text = header.ParamString("patient_Info", "PATIENT INFORMATION");
                // parseColors turns the default "0,0,0|255,255,255" into background "#000000" and
                // foreground "#FFFFFF", so an unset header shows white text on black.
                colors = parseColors(header.ParamString("patient_InfoColors", "0,0,0|255,255,255"));
                tb_PatientInformation.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_PatientInformation.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenPatientText.Text = screenHeader.ParamString("patient_Info", "PATIENT INFORMATION");
                colors = parseColors(screenHeader.ParamString("patient_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenPatientText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenPatientText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_RequesterInformation.Text = header.ParamString("requester_Info", "REQUESTER INFORMATION");
                colors = parseColors(header.ParamString("requester_InfoColors", "0,0,0|255,255,255"));
                tb_RequesterInformation.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_RequesterInformation.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenRequstorText.Text = screenHeader.ParamString("requester_Info", "REQUESTER INFORMATION");
                colors = parseColors(screenHeader.ParamString("requester_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenRequstorText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenRequstorText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SampleInformation.Text = header.ParamString("sample_Info", "SAMPLE INFORMATION");
                colors = parseColors(header.ParamString("sample_InfoColors", "0,0,0|255,255,255"));
                tb_SampleInformation.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SampleInformation.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenSampleText.Text = screenHeader.ParamString("sample_Info", "SAMPLE INFORMATION");
                colors = parseColors(screenHeader.ParamString("sample_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenSampleText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenSampleText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_Prescribed.Text = prescribed.ParamString("prescribed_text", "REPORTED CLINICAL HISTORY - PRESCRIBED MEDICATIONS");
                // The text comes from pm_prescribed, while the colours are read from pm_header
                // under the prescribed_Colors key.
                colors = parseColors(header.ParamString("prescribed_Colors", "255,255,255|0,0,0"));
                tb_Prescribed.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_Prescribed.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenPrescribedText.Text = screenPrescribed.ParamString("prescribed_text", "REPORTED CLINICAL HISTORY - PRESCRIBED MEDICATIONS");
                colors = parseColors(screenHeader.ParamString("prescribed_Colors", "255,255,255|0,0,0"));
                tb_ScreenPrescribedText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenPrescribedText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_Consistent.Text = consistent.ParamString("consistent_text", "POSITIVE CONSISTENT - RESULTS CORRELATE WITH REPORTED CLINICAL HISTORY");
                // Default "145,217,255|0,0,0" becomes background "#91D9FF" with black text.
                colors = parseColors(header.ParamString("consistent_Colors", "145,217,255|0,0,0"));
                tb_Consistent.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_Consistent.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_NotConsistent.Text = notconsistent.ParamString("notconsistent_text", "NEGATIVE INCONSISTENT - REPORTED MEDICATION NOT DETECTED (NEITHER ANALYTE NOR PARENT");
                // Default "128,0,0|255,255,255" becomes background "#800000" with white text.
                colors = parseColors(header.ParamString("notconsistent_Colors", "128,0,0|255,255,255"));
                tb_NotConsistent.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_NotConsistent.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_Present.Text = present.ParamString("present_text", "NEGATIVE INCONSISTENT - ANALYTE DETECTED BUT NO CORRESPONDING MEDICATION REPORTED");
                colors = parseColors(header.ParamString("present_Colors", "128,0,0|255,255,255"));
                tb_Present.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_Present.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_NotReorted.Text = notReported.ParamString("notreported_text", "MEDICATIONS REPORTED BUT NOT TESTED");
                colors = parseColors(header.ParamString("notreported_Colors", "145,217,255|0,0,0"));
                tb_NotReorted.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_NotReorted.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SpecimenValidity.Text = specimenvalidity.ParamString("specimenvalidity_text", "SPECIMEN VALIDITY");
                colors = parseColors(header.ParamString("specimenvalidity_Colors", "145,217,255|0,0,0"));
                tb_SpecimenValidity.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SpecimenValidity.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                // The screen specimen-validity text comes from screen_specimenValidity, while its
                // colours come from screen_header.
                tb_ScreenSpecimenValidity.Text = screenSpecimenValidity.ParamString("specimenvalidity_text", "SPECIMEN VALIDITY");
                colors = parseColors(screenHeader.ParamString("specimenvalidity_Colors", "145,217,255|0,0,0"));
                tb_ScreenSpecimenValidity.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenSpecimenValidity.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                // Sample-report headers are read from sample_header, with the same keys and
                // defaults as the other header groups.
                tb_SampleRequstorText.Text = ss_Header.ParamString("requester_Info", "REQUESTER INFORMATION");
                colors = parseColors(ss_Header.ParamString("requester_InfoColors", "0,0,0|255,255,255"));
                tb_SampleRequstorText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SampleRequstorText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SamplePatientText.Text = ss_Header.ParamString("patient_Info", "PATIENT INFORMATION");
                colors = parseColors(ss_Header.ParamString("patient_InfoColors", "0,0,0|255,255,255"));
                tb_SamplePatientText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SamplePatientText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SampleSampleText.Text = ss_Header.ParamString("sample_Info", "SAMPLE INFORMATION");
                colors = parseColors(ss_Header.ParamString("sample_InfoColors", "0,0,0|255,255,255"));
                tb_SampleSampleText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SampleSampleText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SamplePrescribedText.Text = ss_Prescribed.ParamString("prescribed_text", "REPORTED CLINICAL HISTORY - PRESCRIBED MEDICATIONS");
                colors = parseColors(ss_Header.ParamString("prescribed_Colors", "255,255,255|0,0,0"));
                tb_SamplePrescribedText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SamplePrescribedText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);
                // include_prescribed decides whether the sample report shows the prescribed
                // section.
                ckb_SampleIncluePrescribed.Checked = ss_Prescribed.ParamBool("include_prescribed", "false");

                // Labels used to tell screen results from confirmation results; the defaults are
                // "Screen" and "Confirmation".
                tb_ScreenType.Text = screenType.ParamString("screen", "Screen");
                tb_ConfirmationType.Text = screenType.ParamString("confirmation", "Confirmation");
            }
            else if (psh.hasDrugScreen())
            {
                // Drug screen reuses the pain-management controls but reads the ds_ keys. No None
                // radio is set first, and the order numbers are shown whether or not their type is
                // checked.
                rb_PM_sample.Checked = reportType.ParamBool("ds_sample", "false");
                ntb_Sample.Text = orderSetting.ParamString("ds_sample", "0");

                rb_PM_Screen.Checked = reportType.ParamBool("ds_screen", "false");
                ntb_Screen.Text = orderSetting.ParamString("ds_screen", "0");
                // Screen with confirmation has its own type key, but this branch reads no separate
                // order number for it.
                rb_PM_ScreenWCon.Checked = reportType.ParamBool("ds_screencon", "false");

                rb_NoTrend.Checked = true;
                rb_Last5.Checked = reportType.ParamBool("patient_cum5", "false");
                rb_Last7.Checked = reportType.ParamBool("patient_cum7", "false");
                // find last cum value
                if (rb_Last5.Checked)
                    ntb_PatientCumulative.Text = orderSetting.ParamString("patient_cum5", "0");
                else if (rb_Last7.Checked)
                    ntb_PatientCumulative.Text = orderSetting.ParamString("patient_cum7", "0");
                else
                    ntb_PatientCumulative.Text = "0";

                // Header and footer placement uses the same keys and defaults as the
                // pain-management branch.
                string _base = footerHeader.ParamString("base_sample", "Neither");
                switch (_base)
                {
                    case "Header": rb_PM_Sample_Base_Header.Checked = true; break;
                    case "Footer": rb_PM_Sample_Base_Footer.Checked = true; break;
                }

                string _screen = footerHeader.ParamString("screen_sample", "Neither");
                switch (_screen)
                {
                    case "Header": rb_PM_Sample_Screen_Header.Checked = true; break;
                    case "Footer": rb_PM_Sample_Screen_Footer.Checked = true; break;
                }

                string _signature = footerHeader.ParamString("signature_sample", "Neither");
                switch (_signature)
                {
                    case "Header":
                        rb_PM_Sample_Signature_Header.Checked = true;
                        break;
                    case "Footer":
                        rb_PM_Sample_Signature_Footer.Checked = true;
                        break;
                }

                _base = footerHeader.ParamString("base_screen", "Neither");
                switch (_base)
                {
                    case "Header": rb_PM_Screen_Base_Header.Checked = true; break;
                    case "Footer": rb_PM_Screen_Base_Footer.Checked = true; break;
                }

                _screen = footerHeader.ParamString("screen_screen", "Neither");
                switch (_screen)
                {
                    case "Header": rb_PM_Screen_Screen_Header.Checked = true; break;
                    case "Footer": rb_PM_Screen_Screen_Footer.Checked = true; break;
                }

                _signature = footerHeader.ParamString("signature_screen", "Neither");
                switch (_signature)
                {
                    case "Header":
                        rb_PM_Screen_Signature_Header.Checked = true;
                        break;
                    case "Footer":
                        rb_PM_Screen_Signature_Footer.Checked = true;
                        break;
                }

                // This branch sets only the screen and sample header texts and colours; the
                // pain-management section texts are left as cleared.
                tb_ScreenPatientText.Text = screenHeader.ParamString("patient_Info", "PATIENT INFORMATION");
                colors = parseColors(screenHeader.ParamString("patient_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenPatientText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenPatientText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenRequstorText.Text = screenHeader.ParamString("requester_Info", "REQUESTER INFORMATION");
                colors = parseColors(screenHeader.ParamString("requester_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenRequstorText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenRequstorText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenSampleText.Text = screenHeader.ParamString("sample_Info", "SAMPLE INFORMATION");
                colors = parseColors(screenHeader.ParamString("sample_InfoColors", "0,0,0|255,255,255"));
                tb_ScreenSampleText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenSampleText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenPrescribedText.Text = screenPrescribed.ParamString("prescribed_text", "REPORTED CLINICAL HISTORY - PRESCRIBED MEDICATIONS");
                colors = parseColors(screenHeader.ParamString("prescribed_Colors", "255,255,255|0,0,0"));
                tb_ScreenPrescribedText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenPrescribedText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SampleRequstorText.Text = ss_Header.ParamString("requester_Info", "REQUESTER INFORMATION");
                colors = parseColors(ss_Header.ParamString("requester_InfoColors", "0,0,0|255,255,255"));
                tb_SampleRequstorText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SampleRequstorText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SamplePatientText.Text = ss_Header.ParamString("patient_Info", "PATIENT INFORMATION");
                colors = parseColors(ss_Header.ParamString("patient_InfoColors", "0,0,0|255,255,255"));
                tb_SamplePatientText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SamplePatientText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SampleSampleText.Text = ss_Header.ParamString("sample_Info", "SAMPLE INFORMATION");
                colors = parseColors(ss_Header.ParamString("sample_InfoColors", "0,0,0|255,255,255"));
                tb_SampleSampleText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SampleSampleText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_SamplePrescribedText.Text = ss_Prescribed.ParamString("prescribed_text", "REPORTED CLINICAL HISTORY - PRESCRIBED MEDICATIONS");
                colors = parseColors(ss_Header.ParamString("prescribed_Colors", "255,255,255|0,0,0"));
                tb_SamplePrescribedText.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_SamplePrescribedText.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);
                ckb_SampleIncluePrescribed.Checked = ss_Prescribed.ParamBool("include_prescribed", "false");

                tb_ScreenSpecimenValidity.Text = screenSpecimenValidity.ParamString("specimenvalidity_text", "SPECIMEN VALIDITY");
                colors = parseColors(screenHeader.ParamString("specimenvalidity_Colors", "145,217,255|0,0,0"));
                tb_ScreenSpecimenValidity.BackColor = ColorTranslator.FromHtml(colors.backgroundHex);
                tb_ScreenSpecimenValidity.ForeColor = ColorTranslator.FromHtml(colors.foregroundHex);

                tb_ScreenType.Text = screenType.ParamString("screen", "Screen");
                tb_ConfirmationType.Text = screenType.ParamString("confirmation", "Confirmation");
            }
            else // XL
            {

                // The XL layout has its own radios. When legacy is not checked, the box shows the
                // xl_sample order even if xl_sample is also unchecked.
                rb_XL_Sample_Legacy.Checked = reportType.ParamBool("legacy_sample", "false");
                rb_XL_Sample.Checked = reportType.ParamBool("xl_sample", "false");

                if (rb_XL_Sample_Legacy.Checked)
                    ntb_XL_Sample.Text = orderSetting.ParamString("legacy_sample", "0");
                else
                    ntb_XL_Sample.Text = orderSetting.ParamString("xl_sample", "0");

                // The screen order goes into ntb_DrugScreenOrder and follows the same legacy-or-xl
                // rule.
                rb_XL_Screen_Legacy.Checked = reportType.ParamBool("legacy_screen", "false");
                rb_XL_Screen_Screen.Checked = reportType.ParamBool("xl_screen", "false");

                if (rb_XL_Screen_Legacy.Checked)
                    ntb_DrugScreenOrder.Text = orderSetting.ParamString("legacy_screen", "0");
                else
                    ntb_DrugScreenOrder.Text = orderSetting.ParamString("xl_screen", "0");

                // Placement keys are shared with the other branches, but here they drive the XL
                // radios.
                string _base = footerHeader.ParamString("base_sample", "Neither");
                switch (_base)
                {
                    case "Header": rb_XL_Sample_Base_Header.Checked = true; break;
                    case "Footer": rb_XL_Sample_Base_Footer.Checked = true; break;
                }

                string _screen = footerHeader.ParamString("screen_sample", "Neither");
                switch (_screen)
                {
                    case "Header": rb_XL_Sample_Screen_Header.Checked = true; break;
                    case "Footer": rb_XL_Sample_Screen_Footer.Checked = true; break;
                }

                string _signature = footerHeader.ParamString("signature_sample", "Neither");
                switch (_signature)
                {
                    case "Header":
                        rb_XL_Sample_Signature_Header.Checked = true;
                        break;
                    case "Footer":
                        rb_XL_Sample_Signature_Footer.Checked = true;
                        break;
                }

                _base = footerHeader.ParamString("base_screen", "Neither");
                switch (_base)
                {
                    case "Header": rb_XL_Screen_Base_Header.Checked = true; break;
                    case "Footer": rb_XL_Screen_Base_Footer.Checked = true; break;
                }

                _screen = footerHeader.ParamString("screen_screen", "Neither");
                switch (_screen)
                {
                    case "Header": rb_XL_Screen_Screen_Header.Checked = true; break;
                    case "Footer": rb_XL_Screen_Screen_Footer.Checked = true; break;
                }

                _signature = footerHeader.ParamString("signature_screen", "Neither");
                switch (_signature)
                {
                    case "Header":
                        rb_XL_Screen_Signature_Header.Checked = true;
                        break;
                    case "Footer":
                        rb_XL_Screen_Signature_Footer.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Expects "r,g,b|r,g,b", with background before the bar and foreground after it. Each part
        /// is formatted as two hex digits, so "145,217,255|0,0,0" gives "#91D9FF" and "#000000". A
        /// missing '|' or fewer than three numbers throws IndexOutOfRangeException, and non-numeric
        /// text throws FormatException. Values above 255 produce more than two digits per part, for
        /// example 256 gives "100".
        /// </summary>
        private ColorData parseColors(string colors)
        {
            ColorData _data = new ColorData();

            string[] _swapper = colors.Split('|');
            string[] _convert = _swapper[0].Split(',');

            _data.backgroundHex = "#" + Convert.ToInt16(_convert[0]).ToString("X2") +
                                        Convert.ToInt16(_convert[1]).ToString("X2") +
                                        Convert.ToInt16(_convert[2]).ToString("X2");

            
            _convert = _swapper[1].Split(',');

            _data.foregroundHex = "#" + Convert.ToInt16(_convert[0]).ToString("X2") +
                                        Convert.ToInt16(_convert[1]).ToString("X2") +
                                        Convert.ToInt16(_convert[2]).ToString("X2");

            return _data;
        }

        /// <summary>
        /// Builds the string that parseColors reads, from the R, G and B bytes of two colours. For
        /// example, black on white gives "0,0,0|255,255,255", which parseColors turns back into
        /// "#000000" and "#FFFFFF".
        /// </summary>
        public string GenerateRgb(Color background, Color foreground)
        {
            string _st = string.Empty;
            _st = string.Format("{0},{1},{2}", Convert.ToInt16(background.R), Convert.ToInt16(background.G), Convert.ToInt16(background.B));
            _st = _st + string.Format("|{0},{1},{2}", Convert.ToInt16(foreground.R), Convert.ToInt16(foreground.G), Convert.ToInt16(foreground.B));
            return _st;
        }

        /// <summary>
        /// Only the path box and the preview change here. The chosen file is not copied, and
        /// old_logo and old_logo_image keep the logo that was loaded earlier.
        /// </summary>
        private void BrowseLogo_Click(object sender, EventArgs e)
        {
            fLogo.Title = "Select Logo Image File";
            fLogo.Filter = "image files|*.jpg;*.png;*.bmp;*.tif";
            fLogo.InitialDirectory = @"C:\";
            // A cancelled dialog leaves the path box and the preview as they were.
            if(fLogo.ShowDialog() == DialogResult.OK)
            {
                tb_LogoImport.Text = fLogo.FileName.ToString();
                pb_logo.Image = ScaleImage(FromFile(tb_LogoImport.Text), imageSize);
            }
        }

        /// <summary>
        /// Shared by many controls; the tab recorded in currentTab decides which flag is set. While
        /// currentTab is null, as during the first InitControl call, nothing is marked.
        /// </summary>
        private void _TextChanged(object sender, EventArgs e)
        {
            if (currentTab == tab_Parms) mSysParmsDirty = true;
            if (currentTab == tab_flags) mFlagsDirty = true;
            if (currentTab == Tab_Workstations) mWortstationDirty = true;
            if (currentTab == tab_ReportOptions) mReportOptionsDirty = true;
        }

        /// <summary>
        /// Only the Parms and Report Options tabs are handled here, so a check change on the flags
        /// or workstation tabs sets no flag through this handler.
        /// </summary>
        private void _CheckedChanged(object sender, EventArgs e)
        {
            if (currentTab == tab_Parms)
            {
                mSysParmsDirty = true;
            }
            else if (currentTab == tab_ReportOptions)
            {
                mReportOptionsDirty = true;

                // Any checkbox or radio change on the report tab clears the error that err shows
                // beside the header-position group.
                err.SetError(gb_HeaderPos, "");
            }
        }
    }
}
