/*
 * Builds the "results" table of the dsResults DataSet from the current cup's results and fills the
 * test list grid that filters it. dsResultsSetup drives the load: it resets the table, maps each
 * result to the ids of the tests that ordered it, runs calculations, adds rows by status, and then
 * fills fg_Tests. Rows come from addtodsResults, which also fills the "Previous" columns and can
 * add results to the cup and sample lists. A click on a test in fg_Tests toggles its selection and
 * rebuilds testfilter from the linked result ids before setUpfgResults redraws the results grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using TestHelper = xLabShared.TestHelper;

namespace xLab {
    public partial class cTestBased : UserControl, CommonLib.IControlInit {
        /// <summary>
        /// Creates the "results" table only when the DataSet has no tables, and empties it on every
        /// call. Columns are added once: DataColumnCollection.Contains matches "flag" to the "Flag"
        /// column without regard to case, so later calls keep the schema and clear only the rows.
        /// </summary>
        private void InitDsResults()
            {

            if (dsResults.Tables.Count == 0) {

                dsResults.Tables.Add("results");

            }

            if ((dsResults.Tables["results"] != null)) {

                dsResults.Tables["results"].Clear();

            }
            if ((!dsResults.Tables["results"].Columns.Contains("flag"))) {


                // results
                dsResults.Tables["results"].Columns.Add("cr_idx", typeof(int));
                dsResults.Tables["results"].Columns.Add("ANALYTE", typeof(string));
                dsResults.Tables["results"].Columns.Add("r_status", typeof(string));
                dsResults.Tables["results"].Columns.Add("r_id", typeof(int));
                dsResults.Tables["results"].Columns.Add("Result", typeof(string));
                dsResults.Tables["results"].Columns.Add("Validate", typeof(bool));
                dsResults.Tables["results"].Columns.Add("Flag", typeof(string));
                dsResults.Tables["results"].Columns.Add("Reference Range", typeof(string));
                dsResults.Tables["results"].Columns.Add("Units", typeof(string));
                dsResults.Tables["results"].Columns.Add("rs_type", typeof(int));
                dsResults.Tables["results"].Columns.Add("cr_rsid", typeof(int));
                dsResults.Tables["results"].Columns.Add("cr_rid", typeof(int));
                // The table is named "results". DataTableCollection lookup ignores case when only
                // one table matches, so "Results" reaches the same table.
                dsResults.Tables["Results"].Columns.Add("r_raw", typeof(string));
                dsResults.Tables["results"].Columns.Add("r_dtresultin", typeof(System.DateTime));
                dsResults.Tables["results"].Columns.Add("rts_code", typeof(string));
                dsResults.Tables["results"].Columns.Add("RChanged", typeof(bool));
                dsResults.Tables["results"].Columns.Add("VChanged", typeof(bool));
                dsResults.Tables["results"].Columns.Add("ResultChanged", typeof(bool));
                dsResults.Tables["results"].Columns.Add("cr_rstatus", typeof(string));
                dsResults.Tables["results"].Columns.Add("Previous", typeof(string));
                dsResults.Tables["results"].Columns.Add("flg", typeof(string));
                dsResults.Tables["results"].Columns.Add("Result Comment", typeof(string));
                dsResults.Tables["results"].Columns.Add("Code", typeof(string));
                dsResults.Tables["results"].Columns.Add("r_resultinby", typeof(int));
                dsResults.Tables["results"].Columns.Add("r_resultinfrom", typeof(string));
                // drStatus holds the eStatus enum value itself, so a filter or read on it gets the
                // enum, not a string.
                dsResults.Tables["results"].Columns.Add("drStatus", typeof(eStatus));
                // testlist holds the pipe-joined test ids built by GetTestList, as in "12|40".
                dsResults.Tables["results"].Columns.Add("testList", typeof(string));
                dsResults.Tables["results"].Columns.Add("POrder", typeof(int));
                dsResults.Tables["results"].Columns.Add("r_deviceid", typeof(int));
            }

        }
        /// <summary>
        /// Returns one entry per cup result, in input order, pairing its cr_idx with the ids of the
        /// tests that ordered it. For example, if orders for tests 12 and 40 each have a result
        /// with the same r_rsid, testlist becomes "12|40". With no matching order it stays an empty
        /// string, never null.
        /// </summary>
        private List<TestsForCr> GetTestList(List<CresultsDto> crList)
            {
            List<TestsForCr> ret = new List<TestsForCr>();
            foreach (CresultsDto cr in crList) {
                string testList = string.Empty;
                var item = cr.cr_rsid;
                // Pairs each sample order with each of its results and keeps the orders that hold
                // a result for this analyte id and whose status is not "D". Distinct with
                // OrderDtoComparer stops an order from appearing twice when it holds several
                // matching results.
                var oMatches = m_SampleDto.SampleOrders.SelectMany(f => f.Results, (OrderDto, DResultDto) => new { OrderDto, DResultDto }).Where(t => t.DResultDto.r_rsid == item && t.OrderDto.o_status != "D").Select(t => t.OrderDto).Distinct(new OrderDtoComparer());
                if (oMatches.Any()) {
                    List<xLab.Common.OrderDto> orderlist = oMatches.ToList();
                    foreach (xLab.Common.OrderDto ord in orderlist) {
                        if (string.IsNullOrWhiteSpace(testList))
                            testList = ord.o_testid.ToString();
                        else
                            testList = testList + "|" + ord.o_testid.ToString();
                    }
                }
                TestsForCr newcr = new TestsForCr() {
                    cridx = cr.cr_idx,
                    testlist = testList
                };
                ret.Add(newcr);
            }
            return ret;
        }
        /// <summary>
        /// Medication and screen grids are set up before the try block, so their exceptions are not
        /// caught here. Inside the try block, any exception is only logged, and the table may be
        /// left partly filled.
        /// </summary>
        private void dsResultsSetup()
            {
            TestHelper _th = new TestHelper();
            setUpMedicationFg((int)m_CurrentCupDto.cup_sid);
            setUpScreenFg((int)m_CurrentCupDto.cup_sid);
            try {
                InitDsResults();
                var crlist = m_CurrentCupDto.crlist;
                // m_crTestList is built from the same crlist that is walked below, so every cr_idx
                // lookup into it finds an entry.
                m_crTestList = GetTestList(crlist);
                List<CresultsDto> crlist_testbased = new List<CresultsDto>();
                List<CresultsDto> crlist_calculated = new List<CresultsDto>();
                // Results of the Calculation type go into crlist_testbased, and all others into
                // crlist_calculated. The rest of the method relies on this exact split.
                foreach (CresultsDto cr in crlist) {
                    if (cr.rs_type == (int)ResultTypes.Calculation)
                        crlist_testbased.Add(cr);
                    else
                        crlist_calculated.Add(cr);
                }
                // calcs lists each calculation with the analyte ids it needs. calcReset uses it to
                // find calculations that depend on a repeated analyte.
                List<CALCRESULTS> calcs = funcs.setupCalculation(m_SampleDto);
                // Sorting by cr_rsid groups the repeats of one analyte together, though each id is
                // reset at most once whatever the order.
                crlist_calculated = crlist_calculated.OrderBy(x => x.cr_rsid).ToList();
                List<int> reevaluated = new List<int>();
                foreach (CresultsDto itm in crlist_calculated) {
                    // List.Find returns 0 when nothing matches, so the test is true for an id not
                    // yet handled. An id of 0 or less would also pass, since it can never be told
                    // apart from "not found".
                    if (reevaluated.Find(x => x == itm.cr_rsid.Value) <= 0) {
                        var result = crlist_calculated.FindAll(x => (x.cr_rsid == itm.cr_rsid) && (x.cr_rstatus != "D"));
                        // An analyte with more than one result that is not deleted has its
                        // dependent calculations cleared, so they are recalculated. For example,
                        // two live results with rsid 5 reset each calculation that needs rsid 5.
                        if (result.Count > 1) {
                            reevaluated.Add(itm.cr_rsid.Value);
                            calcReset(crlist_testbased, calcs, itm.cr_rsid.Value);
                        }
                    }
                }
                string str = string.Empty;
                string ss = string.Empty;
                foreach (CresultsDto currentCresult in crlist_calculated) {
                    string currentResultStatus = currentCresult.resultdata.r_status;
                    // Statuses "O" and "C" add rows with isChanged false. "S", "V", "U", "E" and
                    // "D" add rows with isChanged true. "R" adds a row with false. Any other
                    // status adds no row.
                    switch (currentResultStatus) {
                        case "O":
                        case "C":
                            if (currentCresult.resultdata.r_type == ResultTypes.Calculation) {
                                doallcalc(currentCresult);
                            }
                            else {
                                // Skips a result whose cr_rid already has a row with the same
                                // status, so the same result is not listed twice.
                                ss = string.Format("cr_rid={0} AND r_status = '{1}'", currentCresult.cr_rid, currentCresult.resultdata.r_status);
                                DataRow[] rows = dsResults.Tables["results"].Select(ss);
                                if (rows.Length > 0)
                                    continue;
                                TestsForCr itm = m_crTestList.Find(t => t.cridx == currentCresult.cr_idx);
                                addtodsResults(currentCresult, false, itm.testlist);
                            }
                            break;
                        case "S":
                        case "V":
                        case "U":
                        case "E":
                            // isChanged true below makes addtodsResults add the result to the cup
                            // and sample lists when its cr_idx is missing from crlist.
                            ss = string.Format("cr_rid={0} AND r_status = '{1}'", currentCresult.cr_rid, currentCresult.resultdata.r_status);
                            DataRow[] rows1 = dsResults.Tables["results"].Select(ss);
                            if (rows1.Length > 0)
                                continue;
                            TestsForCr itm_ = m_crTestList.Find(t => t.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, true, itm_.testlist);
                            break;
                        // Unlike the cases above, deleted and "R" results are added without the
                        // duplicate check.
                        case "D":
                            TestsForCr _itm = m_crTestList.Find(t => t.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, true, _itm.testlist);
                            break;
                        case "R":
                            TestsForCr __itm = m_crTestList.Find(t => t.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, false, __itm.testlist);
                            break;
                    }
                }
                // Calculations run after all other rows exist, so calcReset has already cleared
                // the raw values of calculations whose inputs repeat.
                foreach (CresultsDto currentCresult in crlist_testbased) {
                    doallcalc(currentCresult);

                }
                // lbTestInitialize is true only while SetFgTests runs. SetFgTests blanks
                // testfilter, so the default that hides deleted results is set after it returns.
                lbTestInitialize = true;
                SetFgTests();
                testfilter = "cr_rstatus <> 'D'";
                lbTestInitialize = false;

            }
            catch (Exception ex) {
                logger.logEvnt(xLogger.ErrorType.Error, "WR_testBased", ex.Message.ToString());
            }

        }
        /// <summary>
        /// Rebuilds fg_Tests from scratch: one header row, a hidden column holding the OrderDto, a
        /// boolean "prelim" column and the test name. Handlers are detached while rows are added so
        /// the rebuild fires no clicks or checks, and are reattached at the end.
        /// </summary>
        private void SetFgTests() {
            fg_Tests.Rows.Count = 1;
            fg_Tests.Cols.Count = 3;
            fg_Tests.MouseDown -= Fg_Tests_MouseDown;
            fg_Tests.CellChecked -= Fg_Tests_CellChecked;

            fg_Tests.Cols[0].Name = "object";
            fg_Tests.Cols[0].Visible = false;
            fg_Tests.Cols[1].Name = "prelim";
            fg_Tests.Cols[1].DataType = typeof(bool);
            fg_Tests.Cols[2].Name = "test";

            Row row;

            row = fg_Tests.Rows[0];
            row["prelim"] = "P";
            row["test"] = "Test";

            fg_Tests.SuspendLayout();
            int rc = 1;
            // Tests marked ts_noreport, and tests with no entry in the cup's ctlist, get no row.
            foreach (OrderDto orddto in m_SampleDto.SampleOrders) {
                TestsDto testdto = TestModel.FromTid(orddto.o_testid, false);
                if (testdto.ts_noreport)
                    continue;
                // Find returns null when the cup has no link to this test, and the order is then
                // skipped.
                var cttest = m_CurrentCupDto.ctlist.Find(ct => ct.ct_tsid == testdto.ts_id);
                if (cttest == null) {
                    continue;
                }
                row = fg_Tests.Rows.Add();
                if (testdto.ts_preliminary) {
                    row["prelim"] = true;

                }
                else
                    row["prelim"] = false;
                row["test"] = testdto.ts_name;
                // rc follows the index of the row just added, starting at 1 under the header. Each
                // row starts with the not-selected style, which is what Fg_Tests_MouseDown checks.
                fg_Tests.SetCellStyle(rc, "Test", csTestNotSelected);
                // The OrderDto is kept in the hidden column so a click can read o_testid back from
                // the row.
                row["object"] = orddto;
                rc++;
            }
            testfilter = string.Empty;
            fg_Tests.ResumeLayout();
            fg_Tests.AutoSizeCols();
            fg_Tests.MouseDown += Fg_Tests_MouseDown;
            fg_Tests.CellChecked += Fg_Tests_CellChecked;
            gb_Tests.Visible = true;
        }

        private void Fg_Tests_CellChecked(object sender, RowColEventArgs e)
            {

            }

        /// <summary>
        /// A click on the test column of a data row toggles that row's style. The filter is then
        /// rebuilt from every row whose style is "TestSelected", since the style is the only place
        /// selection is stored.
        /// </summary>
        private void Fg_Tests_MouseDown(object sender, MouseEventArgs e)
            {

            int mouseCol = fg_Tests.MouseCol;
            int mouseRow = fg_Tests.MouseRow;
            // MouseRow is 0 on the header and -1 outside the rows, so both are ignored.
            if (mouseRow < 1)
                return;
            if (mouseCol != fg_Tests.Cols.IndexOf("Test"))
                return;
            testfilter = string.Empty;
            bool fst = true;

            testfilter = "(cr_rsid in (";
            if (fg_Tests.GetCellStyle(mouseRow, "Test").Name == "TestSelected") {
                fg_Tests.SetCellStyle(mouseRow, "Test", csTestNotSelected);
            }
            else {
                fg_Tests.SetCellStyle(mouseRow, "Test", csTestSelected);
            }
            // Each selected test's linked result ids are read from xtsrs and added to one list.
            // For example, ids 5 and 7 give "(cr_rsid in (5,7)) and cr_rstatus <> 'D'".
            for (int rc = 1; rc < fg_Tests.Rows.Count; rc++) {
                if (fg_Tests.GetCellStyle(rc, "Test").Name == "TestSelected") {
                    int? testid = ((OrderDto)fg_Tests.Rows[rc]["object"]).o_testid;
                    string sql = string.Format("Select x_rs From xtsrs Where x_ts={0}", testid);
                    DataTable dt = GenericQuery.DtQuery(sql);
                    foreach (DataRow dr in dt.Rows) {
                        if (fst) {
                            // fst marks the first id found, which opens the list. The opening
                            // written before the loop is replaced here.
                            testfilter = string.Format("(cr_rsid in ({0}", Convert.ToInt32(dr["x_rs"]));
                            fst = false;
                        }
                        else
                            testfilter = string.Format("{0},{1}", testfilter, Convert.ToInt32(dr["x_rs"]));
                    }
                }
            }
            // When no selected test yields any id, the default view is used, which hides only
            // deleted results.
            if (fst)
                testfilter = "cr_rstatus <> 'D'";
            else
                testfilter += ")) and cr_rstatus <> 'D'";
            // The results grid is rebuilt after every click, using the new testfilter.
            setUpfgResults();

        }

        /// <summary>
        /// For each calculation whose neededResults holds rsid_, finds that calculation's own
        /// result in calcresults and clears its raw value and sets its status to "C". This marks it
        /// to be calculated again. A match counts only when the needed id is above 0, because Find
        /// returns 0 when nothing matches.
        /// </summary>
        private void calcReset(List<CresultsDto> calcresults, List<CALCRESULTS> calcs_, int rsid_) {
            foreach (CALCRESULTS itm in calcs_) {
                if (itm.neededResults.Find(s => s == rsid_) > 0) {
                    CresultsDto crdto = calcresults.Find(x => x.cr_rsid == itm.rsid);
                    crdto.cr_raw = string.Empty;
                    crdto.resultdata.r_raw = string.Empty;
                    crdto.resultdata.r_status = "C";
                    crdto.cr_rstatus = "C";

                }
            }
        }
        /// <summary>
        /// Adds one row for a Calculation-type result. When the calculation gives a value, the
        /// value is first written into both the cup result and the sample's DResultDto. No row is
        /// added when setupCalculation has no entry for this analyte id.
        /// </summary>
        private void doallcalc(CresultsDto cr) {
            List<CALCRESULTS> calcs = funcs.setupCalculation(m_SampleDto);
            int rsid = Convert.ToInt32(cr.cr_rsid);
            CALCRESULTS ce = calcs.Find(ca => ca.rsid == Convert.ToInt32(cr.cr_rsid));
            if (ce == null)
                return;
            // calc1 is not read afterwards. The checks below read ce, so they depend on
            // doCalculation updating ce itself.
            CALCRESULTS calc1 = funcs.doCalculation(m_PatientDto, m_VisitDto, m_SampleDto, ce);
            TestsForCr itm = m_crTestList.Find(t => t.cridx == cr.cr_idx);
            Result rs = th.resurnResultName(ce.rsid);
            if (ce.isCalculated) {
                // The value is formatted with the analyte's rs_dp decimal places. For example,
                // 3.456 with rs_dp 2 would show as 3.46 if returnNumericResult rounds.
                numericResult nr = TestHelper.returnNumericResult(ce.result, Convert.ToInt32(rs.rs_dp));

                cr.resultdata.r_raw = nr.sResult;
                ResultInfo rfnew = new ResultInfo() {
                    isNotNumber = nr.notNumber,
                    sResult = nr.sResult,
                    sModifier = nr.modifier
                };
                // The reference range is worked out from the new formatted value, so the flag and
                // range match the new result.
                ReferenceRangeView rf = updateReferenceRanges(rfnew, m_PatientDto, m_SampleDto, cr);
                cr.resultdata.r_refflag = rf.rflag;
                cr.resultdata.r_range = rf.rrString;

                DResultDto dresult = m_SampleDto.resultList.Find(r => r.r_rsid == rsid);
                dresult.r_raw = nr.sResult;
                dresult.r_refflag = rf.rflag;
                dresult.r_range = cr.resultdata.r_range;
                // The sample result is marked as entered from "M". Its status is then copied onto
                // the cup result so the row shows the sample's status.
                dresult.r_resultinfrom = "M";
                cr.cr_rstatus = dresult.r_status;
                cr.resultdata.r_status = dresult.r_status;
                addtodsResults(cr, false, itm.testlist);
            }
            else {
                addtodsResults(cr, false, itm.testlist);
            }
            }
        /// <summary>
        /// Rewrites an existing row in place with the same fields that addtodsResults sets. Here
        /// Reference Range comes from cr_refrng, not from resultdata.r_range. testlist, POrder and
        /// the Previous columns are left as they were.
        /// </summary>
        private void UpdateDsResults(DataRow rdr, CresultsDto currentCresult, bool isChanged) {
            rdr.FromDbItem("cr_idx", currentCresult.cr_idx);
            rdr.FromDbItem("ANALYTE", currentCresult.rs_name);
            rdr.FromDbItem("Code", currentCresult.rs_code);
            rdr.FromDbItem("rs_type", currentCresult.rs_type);
            rdr.FromDbItem("rts_code", currentCresult.resultdata.dtoResult.ResultTypeString);
            rdr.FromDbItem("cr_rsid", currentCresult.cr_rsid);
            rdr.FromDbItem("cr_rid", currentCresult.cr_rid);
            rdr.FromDbItem("cr_rstatus", currentCresult.cr_rstatus);
            rdr.FromDbItem("Flag", ResultFlagModel.FromCode(currentCresult.resultdata.r_refflag, QSCommonEnv.Facility));
            rdr.FromDbItem("Reference Range", currentCresult.cr_refrng);
            rdr.FromDbItem("Units", currentCresult.resultdata.r_units);
            rdr.FromDbItem("r_raw", currentCresult.resultdata.r_raw);
            rdr.FromDbItem("Result Comment", currentCresult.cr_comment);
            rdr.FromDbItem("r_status", currentCresult.resultdata.r_status);
            rdr.FromDbItem("r_id", currentCresult.resultdata.r_id);
            rdr.FromDbItem("r_dtresultin", currentCresult.resultdata.r_dtresultin);
            // r_resultinby is written only when it has a value, so a row keeps its old value when
            // the result has none.
            if (currentCresult.resultdata.r_resultinby.HasValue) {
                rdr.FromDbItem("r_resultinby", currentCresult.resultdata.r_resultinby);
            }

            rdr.FromDbItem("r_resultinfrom", currentCresult.resultdata.r_resultinfrom);
            rdr.FromDbItem("drStatus", currentCresult.resultdata.Status);
            rdr.FromDbItem("r_deviceid", m_deviceid);
            ResultInfo riTemp = ResultInfo.returnDisplayableResult(currentCresult.cr_rsid, currentCresult.resultdata.r_raw, currentCresult.resultdata.r_refflag, QSCommonEnv.Facility, m_deviceid);
            rdr.FromDbItem("Result", riTemp.sResult);
            // Validate is ticked only when the cup status is "V", so it follows the status and not
            // the user's choice.
            if (rdr.ToDbString("cr_rstatus") == "V")
                rdr.FromDbItem("Validate", true);
            else
                rdr.FromDbItem("Validate", false);
            if (isChanged) {
                rdr.FromDbItem("ResultChanged", true);
                rdr.FromDbItem("RChanged", true);
            }
            else {
                rdr.FromDbItem("ResultChanged", false);
                rdr.FromDbItem("RChanged", false);

            }
            }
        /// <summary>
        /// Builds a new row from a cup result and returns its index in the table. For example, a
        /// table holding 3 rows returns 3.
        /// </summary>
        private int addtodsResults(CresultsDto currentCresult, bool isChanged, string testlist)
            {
            DataRow rdr = dsResults.Tables["results"].NewRow();
            rdr.FromDbItem("cr_idx", currentCresult.cr_idx);
            rdr.FromDbItem("ANALYTE", currentCresult.rs_name);
            rdr.FromDbItem("Code", currentCresult.rs_code);
            rdr.FromDbItem("rs_type", currentCresult.rs_type);
            rdr.FromDbItem("rts_code", currentCresult.resultdata.dtoResult.ResultTypeString);
            rdr.FromDbItem("cr_rsid", currentCresult.cr_rsid);
            rdr.FromDbItem("cr_rid", currentCresult.cr_rid);
            // r_id is set again from resultdata.r_id further down, so that later value is what the
            // row keeps.
            rdr.FromDbItem("r_id", currentCresult.cr_rid);
            rdr.FromDbItem("cr_rstatus", currentCresult.cr_rstatus);
            rdr.FromDbItem("Flag", ResultFlagModel.FromCode(currentCresult.resultdata.r_refflag, QSCommonEnv.Facility));
            rdr.FromDbItem("Reference Range", currentCresult.resultdata.r_range);
            rdr.FromDbItem("Units", currentCresult.resultdata.r_units);
            rdr.FromDbItem("r_raw", currentCresult.resultdata.r_raw);
            rdr.FromDbItem("Result Comment", currentCresult.cr_comment);
            rdr.FromDbItem("r_status", currentCresult.resultdata.r_status);
            rdr.FromDbItem("r_id", currentCresult.resultdata.r_id);
            rdr.FromDbItem("POrder", currentCresult.resultdata.Porder);
            rdr.FromDbItem("r_dtresultin", currentCresult.resultdata.r_dtresultin);
            if (currentCresult.resultdata.r_resultinby.HasValue) {
                rdr.FromDbItem("r_resultinby", currentCresult.resultdata.r_resultinby);
            }

            rdr.FromDbItem("r_resultinfrom", currentCresult.resultdata.r_resultinfrom);
            rdr.FromDbItem("drStatus", currentCresult.resultdata.Status);
            rdr.FromDbItem("testlist", testlist);
            rdr.FromDbItem("r_deviceid", m_deviceid);
            // Result holds the display form built from the raw value, flag, facility and device,
            // while r_raw keeps the raw value.
            ResultInfo riTemp = ResultInfo.returnDisplayableResult(currentCresult.cr_rsid, currentCresult.resultdata.r_raw, currentCresult.resultdata.r_refflag, QSCommonEnv.Facility, m_deviceid);
            rdr.FromDbItem("Result", riTemp.sResult);
            if (rdr.ToDbString("cr_rstatus") == "V")
                rdr.FromDbItem("Validate", true);
            else
                rdr.FromDbItem("Validate", false);
            if (isChanged) {

                rdr.FromDbItem("ResultChanged", true);
                rdr.FromDbItem("RChanged", true);
                // With isChanged true, a result whose cr_idx is missing from crlist is added to
                // crlist and its resultdata to the sample's resultList.
                if (m_CurrentCupDto.crlist.Find(cr => cr.cr_idx == currentCresult.cr_idx) == null) {
                    m_CurrentCupDto.crlist.Add(currentCresult);
                    m_SampleDto.resultList.Add(currentCresult.resultdata);

                }
            }
            else {
                rdr.FromDbItem("ResultChanged", false);
                rdr.FromDbItem("RChanged", false);

            }
            // Previous and flg come from the first earlier result with the same analyte id. Both
            // stay null when there is none.
            DResultDto pr = m_PreviousResults.resultList.Find(p => p.r_rsid == currentCresult.cr_rsid);
            if (pr != null) {
                rdr.FromDbItem("Previous", pr.r_raw);
                rdr.FromDbItem("flg", pr.r_refflag);
            }

            dsResults.Tables["results"].Rows.Add(rdr);

            return (dsResults.Tables["results"].Rows.Count - 1);

            }
    }
}
