/*
 * Builds printable reference lists for lab tests, result definitions, medications and metabolites.
 * It sends each one to the report viewer, an email, a report printer, or for some lists a CSV
 * file. When the form is shown, it loads every test into the procedure combo behind an "All" row,
 * the enabled result types into a list box, and the output targets into cb_OutPut. Each Output
 * button checks that a target is chosen, fills a typed report DataSet from helper reads or SQL
 * queries, and hands it to an output method. That method loads a Crystal Reports file, binds the
 * dataset and switches on the chosen OutPut type. A local flag decides whether the viewer replaces
 * the input panel or the form is reset through the Clear handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Reporting;
using prineTia.Framework;
using xLabShared;
using ResultTypes = xLab.Enums.ResultTypes;

namespace xLab
{
    public class dPrintProcedures : Form
    {
        /// <summary>
        /// Shared singleton instance; its xLabGUID is passed to every Common.OutputHelper this form
        /// creates for email and printing.
        /// </summary>
        private GlobalData globalData = (GlobalData) GlobalData.Instance;
        /// <summary>
        /// Bound to cb_SelectProcedure: row 0 is the "All" entry with ts_id -1, then one row per
        /// testlist entry in the same order, so combo index i above 0 stands for testlist[i - 1].
        /// </summary>
        private DataTable dtProcedures;
        /// <summary>
        /// Filled once in the Shown handler; outputToolStripMenuItem_Click reads it by position, so
        /// its order must stay matched to dtProcedures.
        /// </summary>
        private List<TestData> testlist;
        /// <summary>
        /// Output targets bound to cb_OutPut, built in this order: Screen, eMail (only when a mail
        /// server is configured), CSV File, then one entry per report printer.
        /// </summary>
        private List<dPrintProcedures.OutPut> outList;
        /// <summary>
        /// Created in the Shown handler, and every genericDtQuery in the handlers goes through it,
        /// so the handlers depend on the form having been shown first.
        /// </summary>
        private PatientHelper ph;
        private IContainer components;
        private GroupBox gb_Selection;
        private Label label1;
        private ComboBox cb_SelectProcedure;
        /// <summary>
        /// Checked by default in the designer; setRanges adds delta range rows only while it is
        /// checked.
        /// </summary>
        private CheckBox ckb_IncludeDeltaRng;
        /// <summary>
        /// Checked by default in the designer; setRanges adds reference range rows only while it is
        /// checked.
        /// </summary>
        private CheckBox ckb_IncludeRefRng;
        private CrystalReportViewer crv_Report;
        /// <summary>
        /// Shows validation messages beside cb_OutPut and lb_ResultType; each Output handler clears
        /// the cb_OutPut message before checking again.
        /// </summary>
        private ErrorProvider err;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private GroupBox groupBox1;
        private ListBox lb_ResultType;
        private ComboBox cb_OutPut;
        private Label label7;
        private Button btn_OutputTests;
        private Button btn_OutputResults;
        /// <summary>
        /// When checked, btn_OutputResults_Click runs one extra query per result row to fill the
        /// usedby column with the codes of the tests using that result.
        /// </summary>
        private CheckBox ckb_UsedBy;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox gb_All;
        private GroupBox groupBox2;
        private Button btn_OutputRelationship;
        private GroupBox gb_Metabolites;
        private Button btn_OutputMetabolites;
        /// <summary>
        /// Checked by default; btn_OutputMetabolites_Click fills the three text columns only when
        /// it is checked and also copies its state into each row's IncludeText column.
        /// </summary>
        private CheckBox ckb_IncludeText;
        /// <summary>
        /// When checked, btn_OutputMetabolites_Click keeps only metabolites that no medication
        /// links to.
        /// </summary>
        private CheckBox ckb_ExcludeWmedication;

        /// <summary>
        /// Only builds the controls; all data loading waits for the Shown event, so fields such as
        /// ph and testlist stay null until then.
        /// </summary>
        public dPrintProcedures()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs each time the form is shown and rebuilds every list from the database, so changes
        /// made elsewhere appear on the next show. Example: tests with ts_id 5 and 7 give combo
        /// rows (-1, "All"), (5, "code - name"), (7, "code - name").
        /// </summary>
        private void dPrintProcedures_Shown(object sender, EventArgs e)
        {
            // Unbinding first lets the combo and list box be refilled and rebound from scratch
            // without the old bindings getting in the way.
            this.cb_SelectProcedure.DataSource = (object) null;
            this.lb_ResultType.DataSource = (object) null;
            this.ph = new PatientHelper();
            TestHelper testHelper = new TestHelper();
            this.testlist = testHelper.readAllTests();
            this.dtProcedures = new DataTable("Tests");
            DataColumn column = new DataColumn("ts_id", typeof (int));
            this.dtProcedures.Columns.Add(column);
            column = new DataColumn("display", typeof (string));
            this.dtProcedures.Columns.Add(column);
            // Sentinel row at index 0; the compendium output treats index 0 as "every test", and
            // -1 can never match a real ts_id.
            DataRow row = this.dtProcedures.NewRow();
            row["ts_id"] = (object) -1;
            row["display"] = (object) "All";
            this.dtProcedures.Rows.Add(row);
            foreach (TestData test in this.testlist)
            {
                row = this.dtProcedures.NewRow();
                row["ts_id"] = (object) test.ts_id;
                // Display text joins code and name with " - ", while the value member stays the
                // numeric ts_id.
                row["display"] = (object) (test.ts_code + " - " + test.ts_name);
                this.dtProcedures.Rows.Add(row);
            }
            this.cb_SelectProcedure.DataSource = (object) this.dtProcedures;
            this.cb_SelectProcedure.DisplayMember = "display";
            this.cb_SelectProcedure.ValueMember = "ts_id";
            // Makes "All" the default selection; the Clear handler sets the same index to restore
            // it.
            this.cb_SelectProcedure.SelectedIndex = 0;
            // Only enabled result types are listed, and only their rts_name strings are added,
            // which btn_OutputResults_Click later matches against rts_name in its IN clause.
            DataTable dataTable = this.ph.genericDtQuery("Select rts_name, rts_code from resulttypesstatic Where rts_enabled = TRUE");
            this.lb_ResultType.Items.Clear();
            foreach (DataRow typeRow in (InternalDataCollectionBase) dataTable.Rows)
                this.lb_ResultType.Items.Add(typeRow["rts_name"]);
            // Starts with nothing selected, so the user has to pick at least one type;
            // btn_OutputResults_Click rejects an empty selection.
            this.lb_ResultType.SelectedItems.Clear();
            new PMHelper();
            this.setupCBoxOutput();
            // The input panel and the viewer are toggled instead of shown together, so the viewer
            // starts hidden.
            this.gb_All.Visible = true;
            this.crv_Report.Visible = false;
            // The viewer is moved and grown to fill the area under the menu (984 by 614 at 12,27)
            // in place of the small designer placement near the bottom, so it covers the space
            // gb_All used.
            this.crv_Report.Location = new System.Drawing.Point(12, 27);
            this.crv_Report.Size = new System.Drawing.Size(984, 614);
        }

        /// <summary>
        /// Fills outList and binds it to cb_OutPut. The OutIDs are fixed: Screen is 0 and CSV File
        /// is 9999; eMail uses the server's idx and printers use their rpd_id. Example: with a mail
        /// server and two printers the combo shows Screen, eMail, CSV File, then the two printer
        /// names.
        /// </summary>
        private void setupCBoxOutput()
        {
            xDeviceHelper xdeviceHelper = new xDeviceHelper();
            this.outList = new List<dPrintProcedures.OutPut>();
            // Read with the _in_field location; the Printer branches in the output methods read
            // the same location again, so a chosen OutID can be found in that second read.
            List<xReportPrinter> xreportPrinterList = xdeviceHelper.readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field);
            dPrintProcedures.OutPut outPut = new dPrintProcedures.OutPut();
            outPut.type = dPrintProcedures.OutPutType.Screen;
            outPut.OutID = new int?(0);
            outPut.OutName = "Screen";
            this.outList.Add(outPut);
            eMailHelper eMailHelper = new eMailHelper();
            eMailServer eMailServer = eMailHelper.readEmailServer();
            // The eMail entry is offered only when readEmailServer returns a server; the output
            // methods check this again before sending.
            if (eMailServer != null)
            {
                outPut = new dPrintProcedures.OutPut();
                outPut.type = dPrintProcedures.OutPutType.eMail;
                outPut.OutID = eMailServer.idx.Get();
                outPut.OutName = "eMail";
                this.outList.Add(outPut);
            }
            outPut = new dPrintProcedures.OutPut();
            outPut.type = dPrintProcedures.OutPutType.File;
            // 9999 marks the CSV entry; outputToolStripMenuItem_Click compares against it to
            // refuse CSV for the compendium.
            outPut.OutID = new int?(9999);
            outPut.OutName = "CSV File";
            this.outList.Add(outPut);
            foreach (xReportPrinter xreportPrinter in xreportPrinterList)
            {
                outPut = new dPrintProcedures.OutPut();
                outPut.type = dPrintProcedures.OutPutType.Printer;
                outPut.OutID = xreportPrinter.rpd_id.Get();
                outPut.OutName = xreportPrinter.dev_name.Get();
                this.outList.Add(outPut);
            }
            // The BindingSource is only a wrapper here: its DataSource is outList itself, so the
            // combo binds straight to the list.
            this.cb_OutPut.DataSource = new BindingSource()
            {
                DataSource = (object) this.outList
            }.DataSource;
            // These names must match the OutPut property names exactly, or the combo cannot show
            // names or read values.
            this.cb_OutPut.DisplayMember = "OutName";
            this.cb_OutPut.ValueMember = "OutID";
            // No target is preselected, so each Output handler finds index -1 until the user
            // chooses and shows "You must choose an output".
            this.cb_OutPut.SelectedIndex = -1;
        }

        private void btn_Begin_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the form to its input state: hides the viewer, shows the panel, selects "All"
        /// and clears result type selections. The output target and check boxes keep their values.
        /// The output methods also call it after an email, print or file output.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.crv_Report.Visible = false;
            this.gb_All.Visible = true;
            this.cb_SelectProcedure.SelectedIndex = 0;
            this.lb_ResultType.SelectedItems.Clear();
        }

        /// <summary>
        /// Builds and outputs the test compendium; btn_OutputTests_Click forwards here. It
        /// validates the target, adds rows for one or all tests through setTest, loads the
        /// compendium report and routes it by OutPut type. Screen, File and Fax fall through to the
        /// viewer, but File is refused up front.
        /// </summary>
        private void outputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears any earlier message so only the result of this check is shown.
            this.err.SetError((Control) this.cb_OutPut, "");
            if (this.cb_OutPut.SelectedIndex == -1)
                this.err.SetError((Control) this.cb_OutPut, "You must choose an output");
            else if (((dPrintProcedures.OutPut) this.cb_OutPut.SelectedItem).OutID.GetValueOrDefault() == 9999)
            {
                // OutID 9999 is the CSV entry from setupCBoxOutput; this method has no CSV branch.
                // GetValueOrDefault makes a null id compare as 0, so only the real CSV entry is
                // refused.
                this.err.SetError((Control) this.cb_OutPut, "Use Compendium Output for CSV File");
            }
            else
            {
                new TestHelper();
                new ContainerHelper();
                new RaceHelper();
                // The panel is hidden before the report is built; it is shown again only through
                // the Clear handler.
                this.gb_All.Visible = false;
                TestReport testReport = new TestReport();
                // Index 0 is the "All" row, so every test is added. Any other index is shifted by
                // one for that row: index 3 picks testlist[2].
                if (this.cb_SelectProcedure.SelectedIndex == 0)
                {
                    foreach (TestData test in this.testlist)
                        this.setTest(test, (DataSet) testReport);
                }
                else
                {
                    TestData test = this.testlist[this.cb_SelectProcedure.SelectedIndex - 1];
                    this.setTest(test, (DataSet) testReport);
                }
                ReportDocument doc = new ReportDocument();
                // The report file path comes from ReportDataHelper by report kind; a load failure
                // shows the Crystal message and ends the method without output.
                string str = new ReportDataHelper().returnItemPath(ReportDataType.Compendium_CompendiumReport);
                try
                {
                    doc.Load(str);
                }
                catch (CrystalReportsException ex)
                {
                    int num = (int) MessageBox.Show("Could not load report " + ex.Message);
                    return;
                }
                // The filled TestReport tables become the report's data before any output branch
                // runs, so email and print send the same data the viewer would show.
                doc.SetDataSource((object) testReport);
                if (doc == null)
                    return;
                // True means the report goes to the viewer at the end. Only a completed email
                // attempt or a matched printer sets it false. Screen and Fax keep it true, and an
                // unmatched printer does too.
                bool flag = true;
                if (this.cb_OutPut.SelectedItem is dPrintProcedures.OutPut selectedItem)
                {
                    switch (selectedItem.type)
                    {
                        case dPrintProcedures.OutPutType.Screen:
                        case dPrintProcedures.OutPutType.File:
                        case dPrintProcedures.OutPutType.Fax:
                            break;
                        case dPrintProcedures.OutPutType.eMail:
                            // The server is read again, so if it was removed after the form was
                            // shown, nothing is sent and the report goes to the viewer.
                            if (new eMailHelper().readEmailServer() != null)
                            {
                                // The dialog collects the recipients; if its mail is null, the
                                // method returns with nothing sent or shown.
                                dEmail dEmail = new dEmail("Test Compendium List", "", "Test Compendium");
                                int num2 = (int) dEmail.ShowDialog();
                                if (dEmail.mail == null)
                                    return;
                                // Set before sending, so even when sending throws and the error is
                                // shown, the form is reset instead of showing the viewer.
                                flag = false;
                                try
                                {
                                    new Common.OutputHelper(this.globalData.xLabGUID).eMailCrystal(doc, dEmail.email_);
                                }
                                catch (Exception ex)
                                {
                                    int num3 = (int) MessageBox.Show("Email Error: " + ex.Message);
                                }
                            }
                            break;
                        case dPrintProcedures.OutPutType.Printer:
                            // The printer list is read again and searched for the entry whose
                            // rpd_id equals the chosen OutID. The predicate counts two nulls as
                            // equal and never matches a null against a value. With no match the
                            // flag stays true and the report is shown on screen.
                            xReportPrinter xreportPrinter = new xDeviceHelper().readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field).Find((Predicate<xReportPrinter>) (xr =>
                            {
                                int? nullable1 = xr.rpd_id.Get();
                                int? outId = selectedItem.OutID;
                                return nullable1.GetValueOrDefault() == outId.GetValueOrDefault() & nullable1.HasValue == outId.HasValue;
                            }));
                            if (xreportPrinter != null)
                            {
                                flag = false;
                                // Prints to the matched printer model; printing errors are not
                                // caught here.
                                new Common.OutputHelper(this.globalData.xLabGUID).printCrystal(doc, Common.ReportPrinterModel.FromId(xreportPrinter.rpd_id.Get()), Common.FENRILIAMessageType.xCompendium);
                            }
                            break;
                    }
                }
                if (flag)
                {
                    // Viewer path: the panel is hidden, the viewer gets the document, and zoom
                    // level 1 is applied before it is made visible.
                    this.gb_All.Visible = false;
                    this.crv_Report.ReportSource = (object) doc;
                    this.crv_Report.Zoom(1);
                    this.crv_Report.Visible = true;
                }
                else
                    this.clearToolStripMenuItem_Click((object) null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Formats a raw text value to dp decimals through TestHelper.returnNumericResult and keeps
        /// only its sResult string. Callers pass ToString() of database cells, so a DBNull arrives
        /// here as an empty string.
        /// </summary>
        private string returnValue(string value, int dp) => TestHelper.returnNumericResult(value, dp).sResult;

        /// <summary>
        /// Adds one Test row and one Results row per result to the report dataset. For Alpha,
        /// Calculated and Numeric results it also adds AlphaResults, ReferenceRanges and
        /// DeltaRanges child rows, linked by rs_id. The Test row uses the passed test, while the
        /// result rows come from a fresh readTestData by ts_code and carry that read's ts_id.
        /// </summary>
        private void setTest(TestData test, DataSet dsReport)
        {
            TestHelper testHelper = new TestHelper();
            ContainerHelper containerHelper = new ContainerHelper();
            DataRow row1 = dsReport.Tables["Test"].NewRow();
            row1["ts_id"] = (object) test.ts_id;
            row1["ts_code"] = (object) test.ts_code;
            row1["ts_name"] = (object) test.ts_name;
            // Every test row is labelled "Result" no matter what its results are.
            row1["ts_type"] = (object) "Result";
            // A blank or whitespace CPT code is shown as "-".
            row1["ts_cpt"] = (object) this.returnEmptyIndicator(test.ts_cpt);
            CONTAINERS containerById = containerHelper.readContainerByID(test.ts_primarycontainer);
            // Builds the tube text as "code - name Sample Type sample name", for example "RT - Red
            // Top Sample Type Serum". It needs the primary container and its sample type to be
            // readable.
            row1["Tube"] = (object) (containerById.cs_code.Get() + " - " + containerById.cs_name.Get() + " Sample Type " + containerHelper.readSampleType(containerById.cs_type.Get()).st_name.Get());
            row1["Notes"] = (object) test.ts_note;
            dsReport.Tables["Test"].Rows.Add(row1);
            // Re-read by code to get resultsList with each result's alpha values, calculation and
            // ranges, which the list entry may not carry.
            TestData testData = testHelper.readTestData(test.ts_code);
            foreach (Results results in testData.resultsList)
            {
                DataRow row2 = dsReport.Tables["Results"].NewRow();
                row2["ts_id"] = (object) testData.ts_id;
                row2["rs_id"] = (object) results.res.rs_id;
                row2["rs_code"] = (object) results.res.rs_code;
                row2["rs_name"] = (object) results.res.rs_name;
                row2["rs_units"] = (object) this.returnEmptyIndicator(results.res.rs_units);
                // Boolean flag shown as "Yes" or "No" text in the report.
                row2["rs_resultrequired"] = !results.res.rs_resultrequired ? (object) "No" : (object) "Yes";
                row2["ts_dp"] = (object) results.res.rs_dp;
                // Defaults so every result row has both columns set even when its type branch does
                // not fill them.
                row2["TechnicalRange"] = (object) string.Empty;
                row2["Calculation"] = (object) string.Empty;
                // Picks the display type and range text per result type. A type outside these five
                // cases leaves ResultType unset and gets no child rows, but its row is still added
                // below.
                switch ((ResultTypes) results.res.rs_type.Value)
                {
                    // Drug results join low and high with five spaces instead of " to ", when
                    // either side is set. They add no child rows, so they get no reference or
                    // delta ranges even with the boxes checked.
                    case ResultTypes.Drug:
                        row2["ResultType"] = (object) "Drug";
                        if (results.res.rs_techrnglow.HasValue || results.res.rs_techrnghigh.HasValue)
                        {
                            row2["TechnicalRange"] = (object) (TestHelper.returnTechnicalRange(results.res.rs_techrnglow, results.res.rs_dp) + "     " + TestHelper.returnTechnicalRange(results.res.rs_techrnghigh, results.res.rs_dp));
                            break;
                        }
                        row2["TechnicalRange"] = (object) string.Empty;
                        break;
                    // Threshold results show only the low value as their cutoff; any high value is
                    // ignored, and no range rows are added.
                    case ResultTypes.Threshold:
                        row2["ResultType"] = (object) "Threshold";
                        if (!results.res.rs_techrnglow.HasValue)
                        {
                            row2["TechnicalRange"] = (object) string.Empty;
                            break;
                        }
                        row2["TechnicalRange"] = (object) TestHelper.returnTechnicalRange(results.res.rs_techrnglow, results.res.rs_dp);
                        break;
                    // Alpha results have no technical range. They get one AlphaResults row per
                    // allowed value, linked by rs_id, and their flag id turns into display text,
                    // or "-" when blank.
                    case ResultTypes.Alpha:
                        row2["ResultType"] = (object) "Alpha";
                        row2["TechnicalRange"] = (object) string.Empty;
                        foreach (AlphaResults alphaResults in results.alphaResultList)
                        {
                            DataRow row3 = dsReport.Tables["AlphaResults"].NewRow();
                            row3["Code"] = (object) alphaResults.ars_code;
                            row3["Description"] = (object) alphaResults.ars_desc;
                            // A null ars_flag becomes id 0 before lookup, and a blank lookup
                            // result becomes "-".
                            row3["Flag"] = (object) this.returnEmptyIndicator(testHelper.returnDispFlag4ID(alphaResults.ars_flag.GetValueOrDefault()));
                            row3["rs_id"] = (object) results.res.rs_id;
                            dsReport.Tables["AlphaResults"].Rows.Add(row3);
                        }
                        this.setRanges(results, dsReport);
                        break;
                    // Calculated results show "low to high" when either side is set, copy the
                    // calculation text, and get range rows through setRanges.
                    case ResultTypes.Calculated:
                        row2["ResultType"] = (object) "Calculated";
                        if (results.res.rs_techrnglow.HasValue || results.res.rs_techrnghigh.HasValue)
                            row2["TechnicalRange"] = (object) (TestHelper.returnTechnicalRange(results.res.rs_techrnglow, results.res.rs_dp) + " to " + TestHelper.returnTechnicalRange(results.res.rs_techrnghigh, results.res.rs_dp));
                        else
                            row2["TechnicalRange"] = (object) string.Empty;
                        // Reads calc_cal from results.calculation, so a Calculated result needs
                        // that object set.
                        row2["Calculation"] = (object) results.calculation.calc_cal;
                        this.setRanges(results, dsReport);
                        break;
                    // Numeric results format their range like Calculated ones and also get range
                    // rows through setRanges.
                    case ResultTypes.Numeric:
                        row2["ResultType"] = (object) "Numeric";
                        if (results.res.rs_techrnglow.HasValue || results.res.rs_techrnghigh.HasValue)
                            row2["TechnicalRange"] = (object) (TestHelper.returnTechnicalRange(results.res.rs_techrnglow, results.res.rs_dp) + " to " + TestHelper.returnTechnicalRange(results.res.rs_techrnghigh, results.res.rs_dp));
                        else
                            row2["TechnicalRange"] = (object) string.Empty;
                        this.setRanges(results, dsReport);
                        break;
                }
                // Added after the switch, so results of every type, including unknown ones, appear
                // in the Results table.
                dsReport.Tables["Results"].Rows.Add(row2);
            }
        }

        /// <summary>
        /// Returns indicator ("-" by default) for null, empty or whitespace-only text, and
        /// otherwise the original text unchanged, untrimmed. Example: "  " gives "-" and " mg "
        /// stays " mg ".
        /// </summary>
        private string returnEmptyIndicator(string item_, string indicator = "-")
        {
            return item_ == null || item_.Trim() == string.Empty ? indicator : item_;
        }

        /// <summary>
        /// Appends range rows for one result, each linked by rs_id. The two sections are
        /// independent: reference ranges when ckb_IncludeRefRng is checked, delta ranges when
        /// ckb_IncludeDeltaRng is checked. Numbers are formatted with the result's rs_dp.
        /// </summary>
        private void setRanges(Results result, DataSet dsReport)
        {
            RaceHelper raceHelper = new RaceHelper();
            if (this.ckb_IncludeRefRng.Checked)
            {
                foreach (DataRow row1 in (InternalDataCollectionBase) result.dtreferenceRangeList.Rows)
                {
                    DataRow row2 = dsReport.Tables["ReferenceRanges"].NewRow();
                    // The as int? cast gives null for DBNull or any value not boxed as int, so
                    // returnAge then gets null; its blank text becomes "-".
                    row2["AgeLow"] = (object) this.returnEmptyIndicator(TestHelper.returnAge(row1["refrng_agelow"] as int?));
                    row2["AgeHi"] = (object) this.returnEmptyIndicator(TestHelper.returnAge(row1["refrng_agehigh"] as int?));
                    // DBNull.ToString() is an empty string, so a missing sex shows as "-".
                    row2["Sex"] = (object) this.returnEmptyIndicator(row1["refrng_sex"].ToString());
                    // The species id can be null the same way, and blank species text becomes "-".
                    string str = raceHelper.readSpeciesByID(row1["refrng_species"] as int?);
                    row2["Species"] = (object) this.returnEmptyIndicator(str);
                    // Each limit is formatted to rs_dp first; the blank check runs on the
                    // formatted text, so a missing limit shows "-" when returnValue gives blank
                    // text.
                    row2["CriticalLow"] = (object) this.returnEmptyIndicator(this.returnValue(row1["refrng_critlow"].ToString(), result.res.rs_dp));
                    row2["Low"] = (object) this.returnEmptyIndicator(this.returnValue(row1["refrng_low"].ToString(), result.res.rs_dp));
                    row2["High"] = (object) this.returnEmptyIndicator(this.returnValue(row1["refrng_high"].ToString(), result.res.rs_dp));
                    row2["CriticalHigh"] = (object) this.returnEmptyIndicator(this.returnValue(row1["refrng_crithigh"].ToString(), result.res.rs_dp));
                    row2["rs_id"] = (object) result.res.rs_id;
                    dsReport.Tables["ReferenceRanges"].Rows.Add(row2);
                }
            }
            // Returns early when delta ranges are not wanted, skipping the species lookups too.
            if (!this.ckb_IncludeDeltaRng.Checked)
                return;
            foreach (DeltaRanges deltaRange in result.deltaRangeList)
            {
                DataRow row = dsReport.Tables["DeltaRanges"].NewRow();
                // Delta fields are copied as they are, without the "-" substitution used for
                // reference ranges.
                row["AgeLow"] = (object) deltaRange.agelow;
                row["AgeHi"] = (object) deltaRange.agehigh;
                row["Sex"] = (object) deltaRange.delta_sex;
                string str = raceHelper.readSpeciesByID(deltaRange.delta_species);
                row["Species"] = (object) str;
                // RangeA is the formatted delta value followed by its type text; for example, a
                // value formatted as "10.0" with delta_typea "%" gives "10.0%". RangeB works the
                // same way.
                row["RangeA"] = (object) (this.returnValue(deltaRange.delta_rnga.ToString(), result.res.rs_dp) + deltaRange.delta_typea);
                row["RangeB"] = (object) (this.returnValue(deltaRange.delta_rngb.ToString(), result.res.rs_dp) + deltaRange.delta_typeb);
                row["rs_id"] = (object) result.res.rs_id;
                dsReport.Tables["DeltaRanges"].Rows.Add(row);
            }
        }

        /// <summary>
        /// Closes the form; Dispose then releases components.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e) => this.Close();

        /// <summary>
        /// Outputs the metabolite summary built by btn_OutputMetabolites_Click. It has the same
        /// load, bind and route steps as the compendium, plus a File branch. That branch writes
        /// MetaboliteSummary.csv into a chosen folder from the dataset's Metabolite table.
        /// </summary>
        private void outputMetaboliteSummary(MetaboliteSummary dsReport)
        {
            ReportDocument doc = new ReportDocument();
            string str = new ReportDataHelper().returnItemPath(ReportDataType.MedicationMetabolites_MetaboliteSummary);
            try
            {
                doc.Load(str);
            }
            catch (CrystalReportsException ex)
            {
                int num = (int) MessageBox.Show("Could not load report " + ex.Message);
                return;
            }
            doc.SetDataSource((object) dsReport);
            if (doc == null)
                return;
            // True means the viewer shows the report; completed email or print, or a written file,
            // sets it false so the form is reset.
            bool flag = true;
            if (this.cb_OutPut.SelectedItem is dPrintProcedures.OutPut selectedItem)
            {
                switch (selectedItem.type)
                {
                    case dPrintProcedures.OutPutType.Screen:
                    // Screen and Fax both leave the flag set and end in the viewer.
                    case dPrintProcedures.OutPutType.Fax:
                        break;
                    case dPrintProcedures.OutPutType.eMail:
                        if (new eMailHelper().readEmailServer() != null)
                        {
                            // Uses the same subject and title text as the compendium email.
                            dEmail dEmail = new dEmail("Test Compendium List", "", "Test Compendium");
                            int num1 = (int) dEmail.ShowDialog();
                            if (dEmail.mail == null)
                                return;
                            flag = false;
                            try
                            {
                                new Common.OutputHelper(this.globalData.xLabGUID).eMailCrystal(doc, dEmail.email_);
                            }
                            catch (Exception ex)
                            {
                                int num2 = (int) MessageBox.Show("Email Error: " + ex.Message);
                            }
                        }
                        break;
                    case dPrintProcedures.OutPutType.Printer:
                        // Same printer lookup as in the compendium output: the list is read again,
                        // OutID is matched against rpd_id with nulls equal only to nulls, and with
                        // no match the report goes to the viewer.
                        xReportPrinter xreportPrinter = new xDeviceHelper().readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field).Find((Predicate<xReportPrinter>) (xr =>
                        {
                            int? nullable1 = xr.rpd_id.Get();
                            int? outId = selectedItem.OutID;
                            return nullable1.GetValueOrDefault() == outId.GetValueOrDefault() & nullable1.HasValue == outId.HasValue;
                        }));
                        if (xreportPrinter != null)
                        {
                            flag = false;
                            new Common.OutputHelper(this.globalData.xLabGUID).printCrystal(doc, Common.ReportPrinterModel.FromId(xreportPrinter.rpd_id.Get()), Common.FENRILIAMessageType.xCompendium);
                        }
                        break;
                    // A cancelled folder dialog leaves path empty; the flag then stays true and
                    // the report is shown on screen.
                    case dPrintProcedures.OutPutType.File:
                        string path = string.Empty;
                        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                        {
                            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                                path = folderBrowserDialog.SelectedPath;
                        }
                        if (!string.IsNullOrEmpty(path))
                        {
                            string str1 = System.IO.Path.Combine(path, "MetaboliteSummary.csv");
                            // An existing file is deleted first. If deletion fails, the error is
                            // shown and the method returns with nothing written or shown.
                            if (System.IO.File.Exists(str1))
                            {
                                try
                                {
                                    System.IO.File.Delete(str1);
                                }
                                catch (Exception ex)
                                {
                                    int num3 = (int) MessageBox.Show("Cannot delete old file: " + ex.Message);
                                    return;
                                }
                            }
                            // StreamWriter creates the file with its default UTF-8 encoding, and
                            // the file is closed after the last row.
                            TextWriter textWriter = (TextWriter) new StreamWriter(str1);
                            // Seven header names, two with a leading space after the comma, in the
                            // same order as the seven values in each row.
                            string str2 = "MetaboliteCode,MetaboliteName,Active From, Active To,DetectionWindow,Inconsistent,Present";
                            textWriter.WriteLine(str2);
                            foreach (DataRow row in (InternalDataCollectionBase) dsReport.Tables["Metabolite"].Rows)
                            {
                                // Each field goes through null2space, so DBNull or unset columns
                                // become empty fields and a field holding a comma is quoted.
                                // Example: code "AMP" and name "Amphetamine, total" give
                                // AMP,"Amphetamine, total" at the start of the line.
                                string str3 = this.null2space(row["Code"]) + "," + this.null2space(row["Name"]) + "," + this.null2space(row["TakenFrom"]) + "," + this.null2space(row["TakenTo"]) + "," + this.null2space(row["DetectionWindow"]) + "," + this.null2space(row["Inconsistent"]) + "," + this.null2space(row["Present"]);
                                textWriter.WriteLine(str3);
                            }
                            textWriter.Close();
                            // A written file counts as delivered, so the form resets instead of
                            // showing the viewer.
                            flag = false;
                        }
                        break;
                }
            }
            if (flag)
            {
                this.gb_All.Visible = false;
                this.crv_Report.ReportSource = (object) doc;
                this.crv_Report.Zoom(1);
                this.crv_Report.Visible = true;
            }
            else
                this.clearToolStripMenuItem_Click((object) null, EventArgs.Empty);
        }

        /// <summary>
        /// Outputs the medication tree report built by btn_OutputRelationship_Click, routing it
        /// like the other output methods. Its File branch does not read the dataset. It runs its
        /// own query and writes resultlist.csv in the chosen folder.
        /// </summary>
        private void outputRelationship(RelationshipReport dsReport)
        {
            ReportDocument doc = new ReportDocument();
            string str = new ReportDataHelper().returnItemPath(ReportDataType.MedicationMetabolites_MedicationTree);
            try
            {
                doc.Load(str);
            }
            catch (CrystalReportsException ex)
            {
                int num = (int) MessageBox.Show("Could not load report " + ex.Message);
                return;
            }
            doc.SetDataSource((object) dsReport);
            // A non-null document is checked before routing.
            if (doc == null)
                return;
            bool flag = true;
            if (this.cb_OutPut.SelectedItem is dPrintProcedures.OutPut selectedItem)
            {
                switch (selectedItem.type)
                {
                    case dPrintProcedures.OutPutType.Screen:
                    case dPrintProcedures.OutPutType.Fax:
                        break;
                    case dPrintProcedures.OutPutType.eMail:
                        if (new eMailHelper().readEmailServer() != null)
                        {
                            dEmail dEmail = new dEmail("Test Compendium List", "", "Test Compendium");
                            int num1 = (int) dEmail.ShowDialog();
                            if (dEmail.mail == null)
                                return;
                            // Cleared before sending, so a failed send still resets the form after
                            // the error message.
                            flag = false;
                            try
                            {
                                new Common.OutputHelper(this.globalData.xLabGUID).eMailCrystal(doc, dEmail.email_);
                            }
                            catch (Exception ex)
                            {
                                int num2 = (int) MessageBox.Show("Email Error: " + ex.Message);
                            }
                        }
                        break;
                    case dPrintProcedures.OutPutType.Printer:
                        // Same printer lookup by rpd_id as the other output methods; with no match
                        // the report goes to the viewer.
                        xReportPrinter xreportPrinter = new xDeviceHelper().readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field).Find((Predicate<xReportPrinter>) (xr =>
                        {
                            int? nullable1 = xr.rpd_id.Get();
                            int? outId = selectedItem.OutID;
                            return nullable1.GetValueOrDefault() == outId.GetValueOrDefault() & nullable1.HasValue == outId.HasValue;
                        }));
                        if (xreportPrinter != null)
                        {
                            flag = false;
                            new Common.OutputHelper(this.globalData.xLabGUID).printCrystal(doc, Common.ReportPrinterModel.FromId(xreportPrinter.rpd_id.Get()), Common.FENRILIAMessageType.xCompendium);
                        }
                        break;
                    case dPrintProcedures.OutPutType.File:
                        // A cancelled folder choice leaves path empty and the report goes to the
                        // viewer.
                        string path = string.Empty;
                        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                        {
                            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                                path = folderBrowserDialog.SelectedPath;
                        }
                        if (!string.IsNullOrEmpty(path))
                        {
                            string str1 = System.IO.Path.Combine(path, "resultlist.csv");
                            // Any file already there is deleted first; a failed delete shows the
                            // error and stops.
                            if (System.IO.File.Exists(str1))
                            {
                                try
                                {
                                    System.IO.File.Delete(str1);
                                }
                                catch (Exception ex)
                                {
                                    int num3 = (int) MessageBox.Show("Cannot delete old file: " + ex.Message);
                                    return;
                                }
                            }
                            TextWriter textWriter = (TextWriter) new StreamWriter(str1);
                            // LEFT JOINs follow medication to parent drug, class, metabolite and
                            // result definition, sorted by medication name. Missing links give
                            // DBNull columns, which are written as empty fields, and a medication
                            // with several metabolites gives several lines.
                            DataTable dataTable = this.ph.genericDtQuery("SELECT pmed_name AS Medication, drugp_code AS ParentCode, drugp_name AS ParentName, drgf_name AS Class,rs_code AS MetaboliteCode, rs_name AS MetaboliteName, rs_units AS MetaboliteUnits, rs_dp AS DecimalPoint,rs_techrnglow AS Cutoff, rs_techrnghigh AS UpperLimit, sdrug_hrs AS ActiveHrs FROM xmedtodrug LEFT JOIN medication ON pmed_idx = xmd_pmed_idx LEFT JOIN drugparent ON drugp_idx = xmd_drugp_idx LEFT JOIN drugfamily ON drgf_idx = drugp_class LEFT JOIN drugxparentmeta ON drugx_parent = drugp_idx LEFT JOIN drugstatic ON sdrug_idx = drugx_metabolite LEFT JOIN resultstatic ON rs_id = sdrug_rsid ORDER BY pmed_name");
                            // Eleven header names in the same order as the eleven fields written
                            // per row.
                            textWriter.WriteLine("Medication,ParentCode,ParentName,Class,MetaboliteCode,MetaboliteName,Units,dp,Cutoff,UpperLimit,Active");
                            foreach (DataRow row in (InternalDataCollectionBase) dataTable.Rows)
                            {
                                // Values go through null2space, so nulls become empty fields and
                                // text with commas, quotes or line breaks is quoted.
                                string str2 = this.null2space(row["Medication"]) + "," + this.null2space(row["ParentCode"]) + "," + this.null2space(row["ParentName"]) + "," + this.null2space(row["Class"]) + "," + this.null2space(row["MetaboliteCode"]) + "," + this.null2space(row["MetaboliteName"]) + "," + this.null2space(row["MetaboliteUnits"]) + "," + this.null2space(row["DecimalPoint"]) + "," + this.null2space(row["Cutoff"]) + "," + this.null2space(row["UpperLimit"]) + "," + this.null2space(row["ActiveHrs"]);
                                textWriter.WriteLine(str2);
                            }
                            textWriter.Close();
                            flag = false;
                        }
                        break;
                }
            }
            if (flag)
            {
                this.gb_All.Visible = false;
                this.crv_Report.ReportSource = (object) doc;
                this.crv_Report.Zoom(1);
                this.crv_Report.Visible = true;
            }
            else
                this.clearToolStripMenuItem_Click((object) null, EventArgs.Empty);
        }

        /// <summary>
        /// Outputs a ParentBy dataset with the parent-by report, routing it like the other output
        /// methods. Its File branch writes ParentBy.csv from the dataset's Metabolite table with
        /// the same seven columns as the metabolite summary. newMetabolite and newMedication fill
        /// this dataset type.
        /// </summary>
        private void outputParentBy(ParentBy dsReport)
        {
            ReportDocument doc = new ReportDocument();
            string str = new ReportDataHelper().returnItemPath(ReportDataType.MedicationMetabolites_ParentBy);
            try
            {
                doc.Load(str);
            }
            catch (CrystalReportsException ex)
            {
                int num = (int) MessageBox.Show("Could not load report " + ex.Message);
                return;
            }
            doc.SetDataSource((object) dsReport);
            if (doc == null)
                return;
            bool flag = true;
            // A target that is not an OutPut, or no target at all, leaves the flag set, so the
            // report is shown on screen.
            if (this.cb_OutPut.SelectedItem is dPrintProcedures.OutPut selectedItem)
            {
                switch (selectedItem.type)
                {
                    case dPrintProcedures.OutPutType.Screen:
                    case dPrintProcedures.OutPutType.Fax:
                        break;
                    case dPrintProcedures.OutPutType.eMail:
                        if (new eMailHelper().readEmailServer() != null)
                        {
                            dEmail dEmail = new dEmail("Test Compendium List", "", "Test Compendium");
                            int num1 = (int) dEmail.ShowDialog();
                            if (dEmail.mail == null)
                                return;
                            // Cleared before sending, so a failed send still resets the form after
                            // the error message.
                            flag = false;
                            try
                            {
                                new Common.OutputHelper(this.globalData.xLabGUID).eMailCrystal(doc, dEmail.email_);
                            }
                            catch (Exception ex)
                            {
                                int num2 = (int) MessageBox.Show("Email Error: " + ex.Message);
                            }
                        }
                        break;
                    case dPrintProcedures.OutPutType.Printer:
                        // Same printer lookup by rpd_id as the other output methods; with no match
                        // the report goes to the viewer.
                        xReportPrinter xreportPrinter = new xDeviceHelper().readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field).Find((Predicate<xReportPrinter>) (xr =>
                        {
                            int? nullable1 = xr.rpd_id.Get();
                            int? outId = selectedItem.OutID;
                            return nullable1.GetValueOrDefault() == outId.GetValueOrDefault() & nullable1.HasValue == outId.HasValue;
                        }));
                        if (xreportPrinter != null)
                        {
                            flag = false;
                            new Common.OutputHelper(this.globalData.xLabGUID).printCrystal(doc, Common.ReportPrinterModel.FromId(xreportPrinter.rpd_id.Get()), Common.FENRILIAMessageType.xCompendium);
                        }
                        break;
                    case dPrintProcedures.OutPutType.File:
                        string path = string.Empty;
                        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                        {
                            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                                path = folderBrowserDialog.SelectedPath;
                        }
                        if (!string.IsNullOrEmpty(path))
                        {
                            // The file name is fixed, so each export replaces the last one in the
                            // same folder once the delete succeeds.
                            string str1 = System.IO.Path.Combine(path, "ParentBy.csv");
                            if (System.IO.File.Exists(str1))
                            {
                                try
                                {
                                    System.IO.File.Delete(str1);
                                }
                                catch (Exception ex)
                                {
                                    int num3 = (int) MessageBox.Show("Cannot delete old file: " + ex.Message);
                                    return;
                                }
                            }
                            TextWriter textWriter = (TextWriter) new StreamWriter(str1);
                            // Same seven-column header as the metabolite summary, matched to the
                            // seven fields written per row.
                            string str2 = "MetaboliteCode,MetaboliteName,Active From, Active To,DetectionWindow,Inconsistent,Present";
                            textWriter.WriteLine(str2);
                            foreach (DataRow row in (InternalDataCollectionBase) dsReport.Tables["Metabolite"].Rows)
                            {
                                string str3 = this.null2space(row["Code"]) + "," + this.null2space(row["Name"]) + "," + this.null2space(row["TakenFrom"]) + "," + this.null2space(row["TakenTo"]) + "," + this.null2space(row["DetectionWindow"]) + "," + this.null2space(row["Inconsistent"]) + "," + this.null2space(row["Present"]);
                                textWriter.WriteLine(str3);
                            }
                            textWriter.Close();
                            flag = false;
                        }
                        break;
                }
            }
            if (flag)
            {
                this.gb_All.Visible = false;
                this.crv_Report.ReportSource = (object) doc;
                this.crv_Report.Zoom(1);
                this.crv_Report.Visible = true;
            }
            else
                this.clearToolStripMenuItem_Click((object) null, EventArgs.Empty);
        }

        /// <summary>
        /// Outputs the result list built by btn_OutputResults_Click, routing it like the other
        /// output methods. Its File branch writes resultlist.csv from the dataset's Results table.
        /// </summary>
        private void outputResultList(ResultReport dsReport)
        {
            ReportDocument doc = new ReportDocument();
            string str = new ReportDataHelper().returnItemPath(ReportDataType.Compendium_ResultList);
            try
            {
                doc.Load(str);
            }
            catch (CrystalReportsException ex)
            {
                int num = (int) MessageBox.Show("Could not load report " + ex.Message);
                return;
            }
            doc.SetDataSource((object) dsReport);
            if (doc == null)
                return;
            bool flag = true;
            // With no OutPut selected the flag stays true and the report is shown on screen.
            if (this.cb_OutPut.SelectedItem is dPrintProcedures.OutPut selectedItem)
            {
                switch (selectedItem.type)
                {
                    case dPrintProcedures.OutPutType.Screen:
                    case dPrintProcedures.OutPutType.Fax:
                        break;
                    case dPrintProcedures.OutPutType.eMail:
                        if (new eMailHelper().readEmailServer() != null)
                        {
                            dEmail dEmail = new dEmail("Test Compendium List", "", "Test Compendium");
                            int num1 = (int) dEmail.ShowDialog();
                            if (dEmail.mail == null)
                                return;
                            // Cleared before sending, so a failed send still resets the form after
                            // the error message.
                            flag = false;
                            try
                            {
                                new Common.OutputHelper(this.globalData.xLabGUID).eMailCrystal(doc, dEmail.email_);
                            }
                            catch (Exception ex)
                            {
                                int num2 = (int) MessageBox.Show("Email Error: " + ex.Message);
                            }
                        }
                        break;
                    case dPrintProcedures.OutPutType.Printer:
                        // Same printer lookup by rpd_id as the other output methods; with no match
                        // the report goes to the viewer.
                        xReportPrinter xreportPrinter = new xDeviceHelper().readReportPrinterAll(xDeviceHelper.ePrinterLocation._in_field).Find((Predicate<xReportPrinter>) (xr =>
                        {
                            int? nullable1 = xr.rpd_id.Get();
                            int? outId = selectedItem.OutID;
                            return nullable1.GetValueOrDefault() == outId.GetValueOrDefault() & nullable1.HasValue == outId.HasValue;
                        }));
                        if (xreportPrinter != null)
                        {
                            flag = false;
                            new Common.OutputHelper(this.globalData.xLabGUID).printCrystal(doc, Common.ReportPrinterModel.FromId(xreportPrinter.rpd_id.Get()), Common.FENRILIAMessageType.xCompendium);
                        }
                        break;
                    case dPrintProcedures.OutPutType.File:
                        string path = string.Empty;
                        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                        {
                            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                                path = folderBrowserDialog.SelectedPath;
                        }
                        if (!string.IsNullOrEmpty(path))
                        {
                            string str1 = System.IO.Path.Combine(path, "resultlist.csv");
                            // Any file already there is deleted first; a failed delete shows the
                            // error and stops.
                            if (System.IO.File.Exists(str1))
                            {
                                try
                                {
                                    System.IO.File.Delete(str1);
                                }
                                catch (Exception ex)
                                {
                                    int num3 = (int) MessageBox.Show("Cannot delete old file: " + ex.Message);
                                    return;
                                }
                            }
                            TextWriter textWriter = (TextWriter) new StreamWriter(str1);
                            // Nine header names, two with a leading space, in the same order as
                            // the nine fields per row.
                            string str2 = "Type,code,name,units,dp,Tech Low or Cutoff,tech high or Upper Limit, Class, Used By";
                            textWriter.WriteLine(str2);
                            foreach (DataRow row in (InternalDataCollectionBase) dsReport.Tables["Results"].Rows)
                            {
                                // The usedby column is empty text when ckb_UsedBy was unchecked,
                                // because null2space turns an unset cell into an empty string. A
                                // usedby value such as "[CBC],[BMP]" contains a comma, so it is
                                // written quoted.
                                string str3 = this.null2space(row["rts_name"]) + "," + this.null2space(row["rs_code"]) + "," + this.null2space(row["rs_name"]) + "," + this.null2space(row["rs_units"]) + "," + this.null2space(row["rs_dp"]) + "," + this.null2space(row["rs_techrnglow"]) + "," + this.null2space(row["rs_techrnghigh"]) + "," + this.null2space(row["drgf_name"]) + "," + this.null2space(row["usedby"]);
                                textWriter.WriteLine(str3);
                            }
                            textWriter.Close();
                            flag = false;
                        }
                        break;
                }
            }
            if (flag)
            {
                this.gb_All.Visible = false;
                this.crv_Report.ReportSource = (object) doc;
                this.crv_Report.Zoom(1);
                this.crv_Report.Visible = true;
            }
            else
                this.clearToolStripMenuItem_Click((object) null, EventArgs.Empty);
        }

        /// <summary>
        /// Null becomes "" and anything else goes through ToString, so DBNull.Value also gives "".
        /// For example, 2 gives "2". A value with a comma, quote or line break is quoted.
        /// </summary>
        private string null2space(object item)
        {
            // A null or DBNull item gives an empty string; anything else uses its own ToString.
            string s = item == null ? "" : item.ToString();
            // Quotes are doubled inside the added quotes: He said "hi", ok is written as "He said
            // ""hi"", ok".
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        /// <summary>
        /// Doubles each backslash, then each single quote, so a value can sit inside a quoted SQL
        /// literal. Example: O'Brien becomes O''Brien and a\b becomes a\\b.
        /// </summary>
        private string escapeSqlText(string value) => value.Replace("\\", "\\\\").Replace("'", "''");

        /// <summary>
        /// Builds the result list for the chosen result types and passes it to outputResultList.
        /// Both checks run before returning, so both error messages can appear at once. The
        /// lb_ResultType message is cleared by that list's SelectedIndexChanged handler rather than
        /// here.
        /// </summary>
        private void btn_OutputResults_Click(object sender, EventArgs e)
        {
            bool flag = false;
            this.err.SetError((Control) this.cb_OutPut, "");
            if (this.cb_OutPut.SelectedIndex == -1)
            {
                this.err.SetError((Control) this.cb_OutPut, "You must choose an output");
                flag = true;
            }
            if (this.lb_ResultType.SelectedItems.Count == 0)
            {
                this.err.SetError((Control) this.lb_ResultType, "You must select at least one result type");
                flag = true;
            }
            if (flag)
                return;
            // The panel is hidden before querying; the output method either shows the viewer or
            // resets the form.
            this.gb_All.Visible = false;
            ResultReport resultReport = new ResultReport();
            string str = string.Empty;
            // Joins the selected names as quoted, escaped SQL strings. Example: selecting Numeric
            // and Drug gives 'Numeric','Drug' and then the IN list ('Numeric','Drug').
            foreach (object selectedItem in this.lb_ResultType.SelectedItems)
            {
                if (str == string.Empty)
                    str = "'" + this.escapeSqlText(selectedItem.ToString()) + "'";
                else
                    str = str + ",'" + this.escapeSqlText(selectedItem.ToString()) + "'";
            }
            string commandText = "(" + str + ")";
            // LEFT JOINs keep results without a class, whose drgf_name is DBNull. Rows are sorted
            // by type name, then result name, and the report and CSV keep that order.
            string sql = "SELECT rs_id, rts_name, rs_code, rs_name, rs_units, rs_dp, rs_techrnglow, rs_techrnghigh, drgf_name FROM resultstatic LEFT JOIN resulttypesstatic ON rts_id = rs_type LEFT JOIN drugfamily ON drgf_idx = rs_class WHERE rts_name IN " + commandText + " ORDER BY rts_name, rs_name";
            DataTable dataTable1 = this.ph.genericDtQuery(sql);
            foreach (DataRow row1 in (InternalDataCollectionBase) dataTable1.Rows)
            {
                DataRow row2 = resultReport.Tables["Results"].NewRow();
                row2["rs_id"] = row1["rs_id"];
                row2["rts_name"] = row1["rts_name"];
                row2["rs_code"] = row1["rs_code"];
                row2["rs_name"] = row1["rs_name"];
                row2["rs_units"] = row1["rs_units"];
                row2["rs_dp"] = row1["rs_dp"];
                // Both technical limits are formatted to the row's rs_dp, and blank text becomes
                // "-". Convert.ToInt32 needs rs_dp to hold a number, since it throws on DBNull.
                row2["rs_techrnglow"] = (object) this.returnEmptyIndicator(this.returnValue(row1["rs_techrnglow"].ToString(), Convert.ToInt32(row1["rs_dp"])));
                row2["rs_techrnghigh"] = (object) this.returnEmptyIndicator(this.returnValue(row1["rs_techrnghigh"].ToString(), Convert.ToInt32(row1["rs_dp"])));
                row2["drgf_name"] = row1["drgf_name"];
                // One query per result lists the tests using it. Codes are bracketed and
                // comma-joined, such as "[CBC],[BMP]", and the value is empty when no test uses
                // it. Unchecked leaves usedby unset.
                if (this.ckb_UsedBy.Checked)
                {
                    string sql1 = string.Format("SELECT ts_code FROM xtsrs LEFT JOIN teststatic ON ts_id = x_ts WHERE x_rs = {0}", (object) Convert.ToInt32(row1["rs_id"]));
                    DataTable dataTable2 = this.ph.genericDtQuery(sql1);
                    string str1 = string.Empty;
                    foreach (DataRow row3 in (InternalDataCollectionBase) dataTable2.Rows)
                    {
                        if (str1 == string.Empty)
                            str1 = "[" + row3["ts_code"].ToString() + "]";
                        else
                            str1 = str1 + ",[" + row3["ts_code"].ToString() + "]";
                    }
                    row2["usedby"] = (object) str1;
                }
                resultReport.Tables["Results"].Rows.Add(row2);
            }
            // The dataset is complete before any output starts, so all output choices work from
            // the same rows.
            this.outputResultList(resultReport);
        }

        /// <summary>
        /// The test compendium button forwards to the same handler the compendium output uses.
        /// </summary>
        private void btn_OutputTests_Click(object sender, EventArgs e) => this.outputToolStripMenuItem_Click(sender, e);

        /// <summary>
        /// Choosing a target clears the "You must choose an output" message at once.
        /// </summary>
        private void cb_OutPut_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.err.SetError((Control) this.cb_OutPut, "");
        }

        /// <summary>
        /// Any change in selection clears the result type message.
        /// </summary>
        private void lb_ResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.err.SetError((Control) this.lb_ResultType, "");
        }

        /// <summary>
        /// Builds the medication relationship report: one Medication row per medication and one
        /// Metabolite row per linked metabolite. Both kinds of row share the medication's idx as
        /// the link, and each metabolite row runs one more query for its tests.
        /// </summary>
        private void btn_OutputRelationship_Click(object sender, EventArgs e)
        {
            this.err.SetError((Control) this.cb_OutPut, "");
            if (this.cb_OutPut.SelectedIndex == -1)
            {
                this.err.SetError((Control) this.cb_OutPut, "You must choose an output");
            }
            else
            {
                RelationshipReport dsReport = new RelationshipReport();
                PMHelper pmHelper = new PMHelper();
                List<Medications> medicationsList = pmHelper.readAllMedications();
                foreach (Medications medications in medicationsList)
                {
                    string s = string.Empty;
                    // A medication with no class id gets "Class Not Assigned" instead of a family
                    // name lookup.
                    if (medications.mClass.HasValue)
                        s = pmHelper.readFamilyName(medications.mClass);
                    else
                        s = "Class Not Assigned";
                    DataRow row1 = dsReport.Tables["Medication"].NewRow();
                    row1["Medication"] = (object) medications.pmed_name.Get();
                    row1["Class"] = (object) s;
                    row1["link"] = (object) medications.idx;
                    dsReport.Tables["Medication"].Rows.Add(row1);
                    foreach (Drugs metabolite in medications.metaboliteList)
                    {
                        DataRow row2 = dsReport.Tables["Metabolite"].NewRow();
                        row2["Code"] = (object) metabolite.analyte.rs_code;
                        row2["Name"] = (object) metabolite.analyte.rs_name;
                        row2["Link"] = (object) medications.idx;
                        // The active window text uses "NS" for a missing side. A missing low with
                        // a present high gives "From NS to " followed by returnAge of the high
                        // value, while a missing high adds " To NS".
                        string str = !metabolite.sdrug_decttnglow.Get().HasValue ? "From NS" : "From " + TestHelper.returnAge(new int?(metabolite.sdrug_decttnglow.Get().Value));
                        string empty2 = str + (!metabolite.sdrug_dectrnghigh.Get().HasValue ? " To NS" : " to " + TestHelper.returnAge(new int?(metabolite.sdrug_dectrnghigh.Get().Value)));
                        row2["ActiveHrs"] = (object) empty2;
                        // A missing limit shows "NS". Otherwise it is rounded to rs_dp and
                        // formatted with that many fixed decimals. Example: 0.125 with rs_dp 2
                        // rounds half to even to 0.12 and prints "0.12", and 50 with rs_dp 1
                        // prints "50.0".
                        if (!metabolite.analyte.rs_techrnglow.HasValue)
                            row2["Cutoff"] = (object) "NS";
                        else
                            row2["Cutoff"] = (object) Math.Round(metabolite.analyte.rs_techrnglow.Value, metabolite.analyte.rs_dp).ToString(string.Format("F{0}", (object) metabolite.analyte.rs_dp));
                        if (!metabolite.analyte.rs_techrnghigh.HasValue)
                            row2["UpperLimit"] = (object) "NS";
                        else
                            row2["UpperLimit"] = (object) Math.Round(metabolite.analyte.rs_techrnghigh.Value, metabolite.analyte.rs_dp).ToString(string.Format("F{0}", (object) metabolite.analyte.rs_dp));
                        row2["DecimalPoint"] = (object) metabolite.analyte.rs_dp.ToString();
                        row2["Units"] = (object) metabolite.analyte.rs_units.ToString();
                        // Test codes are joined with newlines here, unlike the commas of the
                        // result list; a metabolite used by no test shows "[No Tests]".
                        string sql = string.Format("SELECT ts_code FROM xtsrs LEFT JOIN teststatic ON ts_id = x_ts WHERE x_rs = {0}", (object) metabolite.analyte.rs_id);
                        DataTable dataTable = this.ph.genericDtQuery(sql);
                        string empty3 = string.Empty;
                        foreach (DataRow row3 in (InternalDataCollectionBase) dataTable.Rows)
                        {
                            if (empty3 == string.Empty)
                                empty3 = "[" + row3["ts_code"].ToString() + "]";
                            else
                                empty3 = empty3 + "\n[" + row3["ts_code"].ToString() + "]";
                        }
                        if (empty3 == string.Empty)
                            empty3 = "[No Tests]";
                        row2["UsedIn"] = (object) empty3;
                        dsReport.Tables["Metabolite"].Rows.Add(row2);
                    }
                }
                // All medications are added before output, so the report reflects one read of the
                // medication list.
                this.outputRelationship(dsReport);
            }
        }

        /// <summary>
        /// Builds the metabolite summary: one query for all metabolites sorted by result code, then
        /// one query per metabolite for the medications linked to it. When ckb_ExcludeWmedication
        /// is checked, only metabolites with no linked medication are kept. The dataset then goes
        /// to outputMetaboliteSummary.
        /// </summary>
        private void btn_OutputMetabolites_Click(object sender, EventArgs e)
        {
            string s;
            this.err.SetError((Control) this.cb_OutPut, "");
            if (this.cb_OutPut.SelectedIndex == -1)
            {
                this.err.SetError((Control) this.cb_OutPut, "You must choose an output");
            }
            else
            {
                MetaboliteSummary dsReport = new MetaboliteSummary();
                DataTable dataTable1 = this.ph.genericDtQuery("SELECT sdrug_idx, rs_code, rs_name, sdrug_dectrnglow, sdrug_dectrngHigh, sdrug_detectionwin,sdrug_noana_rx, sdrug_norx_ana FROM drugstatic LEFT JOIN resultstatic ON rs_id = sdrug_rsid ORDER BY rs_code");
                int num = 0;
                foreach (DataRow row1 in (InternalDataCollectionBase) dataTable1.Rows)
                {
                    // The metabolite's sdrug_idx is formatted into the WHERE clause, so each row
                    // costs one more round trip.
                    s = "SELECT pmed_name FROM Medication LEFT JOIN xmedtomet ON med = pmed_idx " + string.Format("WHERE met = {0}", row1["sdrug_idx"]);
                    DataTable dataTable2 = this.ph.genericDtQuery(s);
                    // Unchecked keeps every metabolite; checked keeps only those whose medication
                    // query returned no rows.
                    if (!this.ckb_ExcludeWmedication.Checked || dataTable2.Rows.Count == 0)
                    {
                        DataRow row2 = dsReport.Tables["Metabolite"].NewRow();
                        row2["Code"] = (object) row1["rs_code"].ToString();
                        row2["Name"] = (object) row1["rs_name"].ToString();
                        row2["IncludeText"] = (object) this.ckb_IncludeText.Checked;
                        // A DBNull start shows "Not Specified"; otherwise the cell is unboxed as
                        // int, so the column must hold int values, and is passed to returnAge.
                        if (row1["sdrug_dectrnglow"] == DBNull.Value)
                            row2["TakenFrom"] = (object) "Not Specified";
                        else
                            row2["TakenFrom"] = (object) TestHelper.returnAge(new int?((int) row1["sdrug_dectrnglow"]));
                        if (row1["sdrug_dectrngHigh"] == DBNull.Value)
                            row2["TakenTo"] = (object) "Not Specified";
                        else
                            row2["TakenTo"] = (object) TestHelper.returnAge(new int?((int) row1["sdrug_dectrngHigh"]));
                        // The text columns are filled only when ckb_IncludeText is checked;
                        // otherwise they stay unset and come out blank in the report and the CSV.
                        if (this.ckb_IncludeText.Checked)
                        {
                            row2["DetectionWindow"] = (object) row1["sdrug_detectionwin"].ToString();
                            row2["Inconsistent"] = (object) row1["sdrug_noana_rx"].ToString();
                            row2["Present"] = (object) row1["sdrug_norx_ana"].ToString();
                        }
                        // Link numbers count only the rows kept, so they run 0, 1, 2 without gaps
                        // even when metabolites are left out.
                        row2["link"] = (object) num++;
                        string str = string.Empty;
                        // Medication names are joined with newlines. A metabolite with none shows
                        // "NONE", so with the exclude option checked every kept row shows "NONE".
                        if (dataTable2.Rows.Count > 0)
                        {
                            foreach (DataRow row3 in (InternalDataCollectionBase) dataTable2.Rows)
                            {
                                if (str == string.Empty)
                                    str = row3["pmed_name"].ToString() ?? "";
                                else
                                    str = str + "\n" + row3["pmed_name"].ToString();
                            }
                        }
                        if (str == string.Empty)
                            str = "NONE";
                        row2["Medications"] = (object) str;
                        dsReport.Tables["Metabolite"].Rows.Add(row2);
                    }
                }
                this.outputMetaboliteSummary(dsReport);
            }
        }

        /// <summary>
        /// Adds one Parent row for a parent drug and one Metabolite row per metabolite linked to
        /// it, all stamped with the same link so the report can group them. The parent name comes
        /// from the caller, not from the query.
        /// </summary>
        private void newMetabolite(int parent, string parentName, ParentBy ds, int link)
        {
            // Starts from drugstatic and keeps only rows whose linked parent matches, so a parent
            // with no metabolites adds just its Parent row.
            string sql = "SELECT sdrug_idx, rs_code , rs_name , drugx_idx, drugp_idx,drugp_code AS 'Parent Code',drugp_name , drugx_idx FROM drugstatic LEFT JOIN drugxparentmeta ON drugx_metabolite = sdrug_idx LEFT JOIN drugparent ON drugp_idx = drugx_parent LEFT JOIN resultstatic ON rs_id = sdrug_rsid " + string.Format("WHERE drugp_idx = {0} ", (object) parent) + "ORDER BY rs_code";
            DataTable dataTable = this.ph.genericDtQuery(sql);
            DataRow row1 = ds.Tables["Parent"].NewRow();
            row1["IDX"] = (object) parent;
            row1["Name"] = (object) parentName;
            row1["Link"] = (object) link;
            ds.Tables["Parent"].Rows.Add(row1);
            foreach (DataRow row2 in (InternalDataCollectionBase) dataTable.Rows)
            {
                DataRow row3 = ds.Tables["Metabolite"].NewRow();
                row3["IDX"] = row2["sdrug_idx"];
                row3["Code"] = row2["rs_code"];
                row3["Name"] = row2["rs_name"];
                // nameof(link) is the column name "link"; DataTable column lookup ignores case
                // when only one column matches, so "link" and "Link" reach the same column.
                row3[nameof (link)] = (object) link;
                ds.Tables["Metabolite"].Rows.Add(row3);
            }
        }

        /// <summary>
        /// Adds one Parent row for a medication and one Medication row per row the query returns,
        /// all sharing the given link. The query filters on pmed_idx, so the child rows repeat the
        /// same medication, one per linked parent drug.
        /// </summary>
        private void newMedication(int parent, string parentName, ParentBy ds, int link)
        {
            // The LEFT JOINs start from medication, so a medication with no parent drug link still
            // returns one row and gets one child row.
            string sql = "SELECT pmed_idx, pmed_name, drugp_idx,drugp_name FROM medication LEFT JOIN xmedtodrug ON xmd_pmed_idx = pmed_idx LEFT JOIN drugparent ON drugp_idx = xmd_drugp_idx " + string.Format("WHERE pmed_idx = {0}", (object) parent);
            DataTable dataTable = this.ph.genericDtQuery(sql);
            DataRow row1 = ds.Tables["Parent"].NewRow();
            row1["IDX"] = (object) parent;
            row1["Name"] = (object) parentName;
            row1["Link"] = (object) link;
            ds.Tables["Parent"].Rows.Add(row1);
            foreach (DataRow row2 in (InternalDataCollectionBase) dataTable.Rows)
            {
                DataRow row3 = ds.Tables["Medication"].NewRow();
                row3["IDX"] = row2["pmed_idx"];
                row3["Name"] = row2["pmed_name"];
                row3[nameof (link)] = (object) link;
                ds.Tables["Medication"].Rows.Add(row3);
            }
        }

        /// <summary>
        /// Standard form disposal; components owns the ErrorProvider, which is released with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. gb_All holds cb_OutPut and all four selection groups, so hiding it
        /// hides every input at once. lb_ResultType uses MultiSimple, so each click toggles one
        /// type. The viewer starts hidden and small near the bottom until the Shown handler moves
        /// it. The menu holds only Clear and Exit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer) new Container();
            this.gb_Selection = new GroupBox();
            this.btn_OutputTests = new Button();
            this.ckb_IncludeDeltaRng = new CheckBox();
            this.ckb_IncludeRefRng = new CheckBox();
            this.label1 = new Label();
            this.cb_SelectProcedure = new ComboBox();
            this.crv_Report = new CrystalReportViewer();
            this.err = new ErrorProvider(this.components);
            this.menuStrip1 = new MenuStrip();
            this.clearToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox1 = new GroupBox();
            this.ckb_UsedBy = new CheckBox();
            this.btn_OutputResults = new Button();
            this.lb_ResultType = new ListBox();
            this.cb_OutPut = new ComboBox();
            this.label7 = new Label();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.gb_All = new GroupBox();
            this.gb_Metabolites = new GroupBox();
            this.ckb_IncludeText = new CheckBox();
            this.btn_OutputMetabolites = new Button();
            this.groupBox2 = new GroupBox();
            this.btn_OutputRelationship = new Button();
            this.ckb_ExcludeWmedication = new CheckBox();
            this.gb_Selection.SuspendLayout();
            ((ISupportInitialize) this.err).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gb_All.SuspendLayout();
            this.gb_Metabolites.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.gb_Selection.Controls.Add((Control) this.btn_OutputTests);
            this.gb_Selection.Controls.Add((Control) this.ckb_IncludeDeltaRng);
            this.gb_Selection.Controls.Add((Control) this.ckb_IncludeRefRng);
            this.gb_Selection.Controls.Add((Control) this.label1);
            this.gb_Selection.Controls.Add((Control) this.cb_SelectProcedure);
            this.gb_Selection.Location = new Point(13, 39);
            this.gb_Selection.Name = "gb_Selection";
            this.gb_Selection.Size = new Size(427, 220);
            this.gb_Selection.TabIndex = 0;
            this.gb_Selection.TabStop = false;
            this.btn_OutputTests.Location = new Point(35, 165);
            this.btn_OutputTests.Name = "btn_OutputTests";
            this.btn_OutputTests.Size = new Size(75, 23);
            this.btn_OutputTests.TabIndex = 4;
            this.btn_OutputTests.Text = "Output";
            this.btn_OutputTests.UseVisualStyleBackColor = true;
            this.btn_OutputTests.Click += new EventHandler(this.btn_OutputTests_Click);
            this.ckb_IncludeDeltaRng.AutoSize = true;
            this.ckb_IncludeDeltaRng.Checked = true;
            this.ckb_IncludeDeltaRng.CheckState = CheckState.Checked;
            this.ckb_IncludeDeltaRng.Location = new Point(33, 81);
            this.ckb_IncludeDeltaRng.Name = "ckb_IncludeDeltaRng";
            this.ckb_IncludeDeltaRng.Size = new Size(129, 17);
            this.ckb_IncludeDeltaRng.TabIndex = 3;
            this.ckb_IncludeDeltaRng.Text = "Include Delta Ranges";
            this.ckb_IncludeDeltaRng.UseVisualStyleBackColor = true;
            this.ckb_IncludeRefRng.AutoSize = true;
            this.ckb_IncludeRefRng.Checked = true;
            this.ckb_IncludeRefRng.CheckState = CheckState.Checked;
            this.ckb_IncludeRefRng.Location = new Point(33, 58);
            this.ckb_IncludeRefRng.Name = "ckb_IncludeRefRng";
            this.ckb_IncludeRefRng.Size = new Size(154, 17);
            this.ckb_IncludeRefRng.TabIndex = 2;
            this.ckb_IncludeRefRng.Text = "Include Reference Ranges";
            this.ckb_IncludeRefRng.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(89, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Procedure";
            this.cb_SelectProcedure.FormattingEnabled = true;
            this.cb_SelectProcedure.Location = new Point(110, 19);
            this.cb_SelectProcedure.Name = "cb_SelectProcedure";
            this.cb_SelectProcedure.Size = new Size(298, 21);
            this.cb_SelectProcedure.TabIndex = 0;
            this.crv_Report.ActiveViewIndex = -1;
            ((UserControl) this.crv_Report).BorderStyle = BorderStyle.FixedSingle;
            this.crv_Report.Cursor = Cursors.Default;
            this.crv_Report.Location = new Point(12, 555);
            this.crv_Report.Name = "crv_Report";
            this.crv_Report.ShowCloseButton = false;
            this.crv_Report.ShowCopyButton = false;
            this.crv_Report.ShowExportButton = false;
            this.crv_Report.ShowGotoPageButton = false;
            this.crv_Report.ShowGroupTreeButton = false;
            this.crv_Report.ShowParameterPanelButton = false;
            this.crv_Report.ShowRefreshButton = false;
            this.crv_Report.ShowTextSearchButton = false;
            this.crv_Report.Size = new Size(984, 86);
            this.crv_Report.TabIndex = 38;
            this.crv_Report.ToolPanelView = ToolPanelViewType.None;
            this.crv_Report.Visible = false;
            this.err.ContainerControl = (ContainerControl) this;
            this.menuStrip1.Items.AddRange(new ToolStripItem[2]
            {
                (ToolStripItem) this.clearToolStripMenuItem,
                (ToolStripItem) this.exitToolStripMenuItem
            });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1008, 24);
            this.menuStrip1.TabIndex = 39;
            this.menuStrip1.Text = "menuStrip1";
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new Size(46, 20);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new EventHandler(this.clearToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(37, 20);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            this.groupBox1.Controls.Add((Control) this.ckb_UsedBy);
            this.groupBox1.Controls.Add((Control) this.btn_OutputResults);
            this.groupBox1.Controls.Add((Control) this.lb_ResultType);
            this.groupBox1.Location = new Point(460, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(497, 220);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Test Results By Result Type";
            this.ckb_UsedBy.AutoSize = true;
            this.ckb_UsedBy.Location = new Point(26, 39);
            this.ckb_UsedBy.Name = "ckb_UsedBy";
            this.ckb_UsedBy.Size = new Size(104, 17);
            this.ckb_UsedBy.TabIndex = 2;
            this.ckb_UsedBy.Text = "Include Used By";
            this.ckb_UsedBy.UseVisualStyleBackColor = true;
            this.btn_OutputResults.Location = new Point(26, 173);
            this.btn_OutputResults.Name = "btn_OutputResults";
            this.btn_OutputResults.Size = new Size(75, 23);
            this.btn_OutputResults.TabIndex = 1;
            this.btn_OutputResults.Text = "Output";
            this.btn_OutputResults.UseVisualStyleBackColor = true;
            this.btn_OutputResults.Click += new EventHandler(this.btn_OutputResults_Click);
            this.lb_ResultType.FormattingEnabled = true;
            this.lb_ResultType.Location = new Point(215, 19);
            this.lb_ResultType.Name = "lb_ResultType";
            this.lb_ResultType.SelectionMode = SelectionMode.MultiSimple;
            this.lb_ResultType.Size = new Size(162, 186);
            this.lb_ResultType.TabIndex = 0;
            this.lb_ResultType.SelectedIndexChanged += new EventHandler(this.lb_ResultType_SelectedIndexChanged);
            this.cb_OutPut.FormattingEnabled = true;
            this.cb_OutPut.Location = new Point(90, 12);
            this.cb_OutPut.Name = "cb_OutPut";
            this.cb_OutPut.Size = new Size(189, 21);
            this.cb_OutPut.TabIndex = 42;
            this.cb_OutPut.SelectedIndexChanged += new EventHandler(this.cb_OutPut_SelectedIndexChanged);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(10, 15);
            this.label7.Name = "label7";
            this.label7.Size = new Size(54, 13);
            this.label7.TabIndex = 41;
            this.label7.Text = "Output to:";
            this.gb_All.Controls.Add((Control) this.gb_Metabolites);
            this.gb_All.Controls.Add((Control) this.groupBox2);
            this.gb_All.Controls.Add((Control) this.cb_OutPut);
            this.gb_All.Controls.Add((Control) this.label7);
            this.gb_All.Controls.Add((Control) this.groupBox1);
            this.gb_All.Controls.Add((Control) this.gb_Selection);
            this.gb_All.Location = new Point(8, 37);
            this.gb_All.Name = "gb_All";
            this.gb_All.Size = new Size(987, 512);
            this.gb_All.TabIndex = 43;
            this.gb_All.TabStop = false;
            this.gb_Metabolites.Controls.Add((Control) this.ckb_ExcludeWmedication);
            this.gb_Metabolites.Controls.Add((Control) this.ckb_IncludeText);
            this.gb_Metabolites.Controls.Add((Control) this.btn_OutputMetabolites);
            this.gb_Metabolites.Location = new Point(255, 269);
            this.gb_Metabolites.Name = "gb_Metabolites";
            this.gb_Metabolites.Size = new Size(265, 133);
            this.gb_Metabolites.TabIndex = 44;
            this.gb_Metabolites.TabStop = false;
            this.gb_Metabolites.Text = "Metabolites";
            this.ckb_IncludeText.AutoSize = true;
            this.ckb_IncludeText.Checked = true;
            this.ckb_IncludeText.CheckState = CheckState.Checked;
            this.ckb_IncludeText.Location = new Point(21, 25);
            this.ckb_IncludeText.Name = "ckb_IncludeText";
            this.ckb_IncludeText.Size = new Size(85, 17);
            this.ckb_IncludeText.TabIndex = 1;
            this.ckb_IncludeText.Text = "Include Text";
            this.ckb_IncludeText.UseVisualStyleBackColor = true;
            this.btn_OutputMetabolites.Location = new Point(6, 104);
            this.btn_OutputMetabolites.Name = "btn_OutputMetabolites";
            this.btn_OutputMetabolites.Size = new Size(75, 23);
            this.btn_OutputMetabolites.TabIndex = 0;
            this.btn_OutputMetabolites.Text = "Output";
            this.btn_OutputMetabolites.UseVisualStyleBackColor = true;
            this.btn_OutputMetabolites.Click += new EventHandler(this.btn_OutputMetabolites_Click);
            this.groupBox2.Controls.Add((Control) this.btn_OutputRelationship);
            this.groupBox2.Location = new Point(16, 269);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(197, 133);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Medication Relationsips";
            this.btn_OutputRelationship.Location = new Point(6, 104);
            this.btn_OutputRelationship.Name = "btn_OutputRelationship";
            this.btn_OutputRelationship.Size = new Size(75, 23);
            this.btn_OutputRelationship.TabIndex = 0;
            this.btn_OutputRelationship.Text = "Output";
            this.btn_OutputRelationship.UseVisualStyleBackColor = true;
            this.btn_OutputRelationship.Click += new EventHandler(this.btn_OutputRelationship_Click);
            this.ckb_ExcludeWmedication.AutoSize = true;
            this.ckb_ExcludeWmedication.Location = new Point(21, 49);
            this.ckb_ExcludeWmedication.Name = "ckb_ExcludeWmedication";
            this.ckb_ExcludeWmedication.Size = new Size(238, 17);
            this.ckb_ExcludeWmedication.TabIndex = 2;
            this.ckb_ExcludeWmedication.Text = "Exclude Metabolites with Related Medication";
            this.ckb_ExcludeWmedication.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 662);
            this.Controls.Add((Control) this.gb_All);
            this.Controls.Add((Control) this.crv_Report);
            this.Controls.Add((Control) this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = nameof (dPrintProcedures);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Procedure Data";
            this.Shown += new EventHandler(this.dPrintProcedures_Shown);
            this.gb_Selection.ResumeLayout(false);
            this.gb_Selection.PerformLayout();
            ((ISupportInitialize) this.err).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gb_All.ResumeLayout(false);
            this.gb_All.PerformLayout();
            this.gb_Metabolites.ResumeLayout(false);
            this.gb_Metabolites.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Routes output in every output method's switch; Fax is handled like Screen and ends in
        /// the viewer.
        /// </summary>
        private enum OutPutType
        {
            /// <summary>
            /// First member, so a new OutPut created without setting type reports Screen.
            /// </summary>
            Screen,
            Printer,
            eMail,
            File,
            Fax,
        }

        /// <summary>
        /// One entry in cb_OutPut. The combo uses OutName as display text and OutID as value, so
        /// renaming these properties breaks the binding set up in setupCBoxOutput.
        /// </summary>
        private class OutPut
        {
            private dPrintProcedures.OutPutType _type;
            /// <summary>
            /// Nullable because the eMail and printer ids come from Get() calls that return int?;
            /// the output methods compare it with null-aware checks.
            /// </summary>
            private int? _id;
            private string _name;

            public dPrintProcedures.OutPutType type
            {
                get => this._type;
                set => this._type = value;
            }

            public int? OutID
            {
                get => this._id;
                set => this._id = value;
            }

            public string OutName
            {
                get => this._name;
                set => this._name = value;
            }

            /// <summary>
            /// Used by setupCBoxOutput, which sets each property after construction.
            /// </summary>
            public OutPut()
            {
            }

            /// <summary>
            /// Sets all three values in one step as an alternative to setting the properties one by
            /// one.
            /// </summary>
            public OutPut(dPrintProcedures.OutPutType type, int? id, string name)
            {
                this._type = type;
                this._id = id;
                this._name = name;
            }
        }
    }
}
