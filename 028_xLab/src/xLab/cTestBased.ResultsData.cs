/*
 * Fills the results area of a test-based sample screen for one cup. dsResultsSetup is the entry
 * point: it fills the medication and screen grids for the cup's sample, rebuilds the "results"
 * table in dsResults from the cup's non-deleted results, reruns calculated results through
 * doallcalc, and binds the cup's tests to lb_Tests. Each table row is built by addtodsResults,
 * which works out the displayed value, flag, reference range and previous result. calcReset blanks
 * calculated results whose inputs appear more than once. refreshFgResults binds fg_Results to the
 * table filtered by testfilter, and clearFgResults unbinds it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using CommonLib;
using CommonControls;

using Reporting;

using xLabShared;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;



namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {
        /// <summary>
        /// Shows verified results whose static type is 11 for sample sid_ in fg_Screens, or shows
        /// the no-screen label when there are none. A row gets the normal style only when its
        /// displayable text is exactly "Negative"; any other text, including an empty one, gets the
        /// abnormal style. Errors are logged and not rethrown, so the grid can be left partly
        /// filled.
        /// </summary>
        private void setUpScreenFg(int sid_)
        {
            MySQLHelper xmysql = null;

            try
            {
                xmysql = new MySQLHelper();

                string qry = "SELECT rs_id, rs_name, r_raw, r_status, r_refflag FROM results LEFT JOIN resultstatic ON rs_id = r_rsid " +
                    String.Format("WHERE r_sid = {0} ", sid_) +
                    "AND r_status  IN ('V') AND rs_type = 11";

                DataTable dt = ph.genericDtQuery(qry);

                // With no rows the grid is only hidden; its old rows are not cleared.
                if (dt.Rows.Count == 0)
                {
                    lbl_NoScreen.Visible = true;
                    fg_Screens.Visible = false;
                    return;
                }

                lbl_NoScreen.Visible = false;
                fg_Screens.Visible = true;


                // Cutting back to one row keeps only the header and drops rows from a sample shown
                // earlier; column 0 stays unnamed, and the named columns are 1 and 2.
                fg_Screens.Rows.Count = 1;
                fg_Screens.Cols.Count = 3;
                fg_Screens.Cols[1].Name = "Name";
                fg_Screens.Cols[2].Name = "Value";

                foreach (DataRow dr in dt.Rows)
                {
                    fg_Screens.Rows.Add();
                    fg_Screens.Rows[fg_Screens.Rows.Count - 1]["Name"] = dr["rs_name"].ToString();

                    // The displayable text comes from the static id, the raw value and the
                    // reference flag together, so the same raw value can show differently under
                    // another flag.
                    numericResult drnr = th.returnDisplayableResult(Convert.ToInt32(dr["rs_id"]), dr["r_raw"].ToString(), dr["r_refflag"].ToString());

                    Row currentrow = fg_Screens.Rows[fg_Screens.Rows.Count - 1];

                    fg_Screens.Rows[fg_Screens.Rows.Count - 1]["Value"] = drnr.sResult;
                    if (drnr.sResult == "Negative")
                    {
                        currentrow.Style = csNormal;
                    }
                    else
                    {
                        currentrow.Style = csAbnormal;
                    }
                }

                fg_Screens.AutoSizeCols();
                fg_Screens.AllowEditing = false;
                return;
            }
            catch (Exception thr)
            {
                logger.logEvnt(xLogger.ErrorType.LoggerFatal, "WR_testBased", thr.Message.ToString());
            }
            finally
            {
                if (xmysql != null)
                {
                    xmysql.Disconnect();
                }
            }
        }

        /// <summary>
        /// Lists the drugs recorded for sample sid_ in fg_Medications, with how long before the
        /// sample each was taken, or shows lbl_NoMeds when none are recorded. Exceptions are logged
        /// and swallowed, as in the screen grid.
        /// </summary>
        private void setUpMedicationFg(int sid_)
        {
            MySQLHelper xmysql = null;
            

            try
            {
                xmysql = new MySQLHelper();

                string qry = "SELECT pmed_name AS 'Medication', sd_hrs FROM sampledrug LEFT JOIN medication ON pmed_idx = sd_mid " +
                    String.Format("WHERE sd_sid = {0}", sid_);

                DataTable dt = ph.genericDtQuery(qry);

                if (dt.Rows.Count == 0)
                {
                    fg_Medications.Visible = false;
                    lbl_NoMeds.Visible = true;
                    return;
                }
                fg_Medications.Visible = true;
                lbl_NoMeds.Visible = false;


                fg_Medications.Rows.Count = 1;
                fg_Medications.Cols.Count = 3;
                fg_Medications.Cols[1].Name = "Medication";
                fg_Medications.Cols[2].Name = "LastTaken";

                foreach (DataRow dr in dt.Rows)
                {
                    string lasttaken = string.Empty;

                    fg_Medications.Rows.Add();
                    fg_Medications.Rows[fg_Medications.Rows.Count - 1]["Medication"] = dr["Medication"].ToString();

                    // A null hours value shows "Not Defined"; otherwise the hours go through
                    // TestHelper.returnAge. An empty text from it stays empty, "0" becomes "[Same
                    // Day]" and any other text X becomes "[X]".
                    if (dr["sd_hrs"] == DBNull.Value)
                    {
                        lasttaken = "Not Defined";
                    }
                    else
                    {
                        lasttaken = TestHelper.returnAge(Convert.ToInt32(dr["sd_hrs"]), true);
                        if (!string.IsNullOrEmpty(lasttaken))
                        {
                            if (lasttaken == "0")
                            {
                                lasttaken = "[Same Day]";
                            }
                            else
                            {
                                lasttaken = "[" + lasttaken + "]";
                            }
                        }
                    }

                    fg_Medications.Rows[fg_Medications.Rows.Count - 1]["LastTaken"] = lasttaken;
                }

                fg_Medications.AutoSizeCols();
                fg_Medications.AllowEditing = false;
                return;
            }
            catch (Exception thr)
            {
                logger.logEvnt(xLogger.ErrorType.LoggerFatal, "WR_testBased", thr.Message.ToString());
            }
            finally
            {
                if (xmysql != null)
                {
                    xmysql.Disconnect();
                }
            }
        }

        /// <summary>
        /// Rebuilds dsResults for the current cup and refills the side grids and the test list.
        /// cupid is used only in the test list query; the grids and the results come from
        /// this.currentCup. The medication and screen grids are filled before the try block, and
        /// each catches its own errors.
        /// </summary>
        private void dsResultsSetup(int cupid)
        {
            MySQLHelper xmysql = null;
            TestHelper th = new TestHelper();

            Cup currentCup = this.currentCup;

            setUpMedicationFg(currentCup.cup_sid.Get().Value);
            setUpScreenFg(currentCup.cup_sid.Get().Value);

            try
            {
                xmysql = new MySQLHelper();

                // The "results" table is created on the first call only; later calls reuse it and
                // just clear its rows.
                if (dsResults.Tables.Count == 0)
                {
                    dsResults.Tables.Add("results");
                }

                if (dsResults.Tables["results"] != null)
                {
                    dsResults.Tables["results"].Clear();
                }

                // DataColumnCollection.Contains ignores case, so the existing "Flag" column passes
                // this check and the columns are added only once. The "Results" lookup below finds
                // the same table because a table name is matched without regard to case when only
                // one table has that name.
                if (!dsResults.Tables["results"].Columns.Contains("flag"))
                {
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
                    dsResults.Tables["Results"].Columns.Add("r_raw", typeof(string));
                    dsResults.Tables["results"].Columns.Add("r_dtresultin", typeof(DateTime));
                    dsResults.Tables["results"].Columns.Add("rts_code", typeof(string));
                    dsResults.Tables["results"].Columns.Add("RChanged", typeof(bool));
                    dsResults.Tables["results"].Columns.Add("VChanged", typeof(bool));
                    dsResults.Tables["results"].Columns.Add("ResultChanged", typeof(bool));
                    dsResults.Tables["results"].Columns.Add("cr_rstatus", typeof(string));
                    dsResults.Tables["results"].Columns.Add("Previous", typeof(string));
                    dsResults.Tables["results"].Columns.Add("flg", typeof(string));
                    dsResults.Tables["results"].Columns.Add("FlagRaw", typeof(string));
                    dsResults.Tables["results"].Columns.Add("Result Comment", typeof(string));
                    dsResults.Tables["results"].Columns.Add("Code", typeof(string));
                    dsResults.Tables["results"].Columns.Add("r_resultinby", typeof(int));
                    dsResults.Tables["results"].Columns.Add("r_resultinfrom", typeof(string));
                    dsResults.Tables["results"].Columns.Add("drStatus", typeof(eStatus));
                    dsResults.Tables["results"].Columns.Add("cr_resultrequired", typeof(bool));
                }

                // Results whose cr_rstatus is "D" are dropped before either pass, so they never
                // reach the table.
                var r = (from results in currentCup.crlist
                         where results.cr_rstatus.Get() != "D"
                         select results).ToList();

                // clist holds results whose type maps to "C" and is worked in the second pass.
                // rlist and rlist1 hold all the others: rlist is sorted for the duplicate check,
                // and rlist1 keeps the cup's own order for adding rows.
                var clist = r.FindAll(cr => th.returnResultType((int)cr.resultdata.r_type) == "C");
                var rlist = r.FindAll(cr => th.returnResultType((int)cr.resultdata.r_type) != "C");
                var rlist1 = r.FindAll(cr => th.returnResultType((int)cr.resultdata.r_type) != "C");

                // first pass - calculations
                List<CALCRESULTS> calcs = funcs.setupCalculation(thisSample);

                // Sorting by static id puts repeats next to each other. Each static id that
                // appears more than once is put in skipids and passed to calcReset once. For
                // example, ids 5, 5, 7 give one calcReset for 5 and none for 7. List.Find returns
                // 0 when the id is absent, which is how an id not yet seen is detected.
                rlist = rlist.OrderBy(x => x.cr_rsid.Get()).ToList();
                List<int> skipids = new List<int>();
                foreach (var itm in rlist)
                {
                    if (skipids.Find(x => x == itm.cr_rsid.Get().Value) <= 0)
                    {
                        var t = rlist.FindAll(x => x.cr_rsid.Get() == itm.cr_rsid.Get() && x.cr_rstatus.Get() != "D");
                        if (t.Count > 1)
                        {
                            skipids.Add(itm.cr_rsid.Get().Value);
                            calcReset(clist, calcs, itm.cr_rsid.Get().Value);
                        }
                    }
                }


                string sstat = string.Empty;
                // Rows are added according to r_status. Statuses "O" and "C" are recalculated when
                // the type maps to "C" and added as stored otherwise. "S", "V", "U", "E", "D" and
                // "R" are added unchanged, and any status not listed adds no row.
                foreach (var currentCresult in rlist1)
                {
                    var rt = th.returnResultType(Convert.ToInt32(currentCresult.resultdata.r_type));
                    switch (currentCresult.resultdata.r_status.Get())
                    {
                        case "O":
                        case "C":
                            if (rt == "C")
                            {
                                doallcalc(currentCresult);
                            }
                            else
                            {
                                addtodsResults(currentCresult,false);
                            }
                            break;
                        case "S":
                        case "V":
                        case "U":
                        case "E":
                            addtodsResults(currentCresult, false);
                            break;
                        case "D":
                            addtodsResults(currentCresult, false);
                            break;
                        case "R":
                            addtodsResults(currentCresult, false);
                            break;
                    }
                }

                //second pass - calculations
                foreach (var currentC in clist)
                {
                    // Calculated results are worked only after all other rows are added and after
                    // calcReset has blanked those whose inputs repeat; each one adds its own row
                    // through doallcalc.
                    doallcalc(currentC);
                }
                
                // lbTestInitialize is held true while the list box is rebound, because setting
                // DataSource and SelectedIndex can raise SelectedIndexChanged; it is cleared once
                // the binding is done.
                lbTestInitialize = true;
                DataTable dtt = new DataTable();
                string qryt = String.Format("SELECT ts_id, ts_name AS 'TEST' FROM ctests LEFT JOIN teststatic ON ts_id = ct_tsid WHERE ct_cup = {0}",cupid);
                dtt = xmysql.dtQuery(qryt);
                lb_Tests.DataSource = dtt;
                lb_Tests.DisplayMember = "TEST";
                lb_Tests.SelectedIndex = -1;
                // Removing the handler before adding it keeps exactly one handler attached however
                // often this method runs; removing a handler that is not attached does nothing.
                lb_Tests.SelectedIndexChanged -= new EventHandler(lb_Tests_SelectedIndexChanged);
                lb_Tests.SelectedIndexChanged += new EventHandler(lb_Tests_SelectedIndexChanged);
                // An empty filter makes the next refreshFgResults show every row again.
                testfilter = string.Empty;
                lbTestInitialize = false;

            }
            catch (Exception thr)
            {
                logger.logEvnt(xLogger.ErrorType.LoggerFatal, "WR_testBased", thr.Message.ToString());
            }
            finally
            {
                if (xmysql != null)
                {
                    xmysql.Disconnect();
                }
            }
        }

        /// <summary>
        /// For each calculation in calcs_ that lists rsid_ among its needed results, finds the
        /// calculated result in calcresults with that calculation's static id. It blanks the raw
        /// value on both the cup result and its result data and sets both status fields to "C". The
        /// check uses Find(...) &gt; 0, so it holds only when rsid_ is in the list and is greater
        /// than zero.
        /// </summary>
        private void calcReset(List<cresults> calcresults, List<CALCRESULTS> calcs_, int rsid_)
        {
            foreach (var itm in calcs_ )
            {
                if (itm.neededResults.Find(x => x == rsid_) > 0)
                {
                    var rs = calcresults.Find(x => x.cr_rsid.Get() == itm.rsid);
                    rs.cr_raw.Set(string.Empty);
                    rs.resultdata.r_raw.Set(string.Empty);
                    rs.resultdata.r_status.Set("C");
                    rs.cr_rstatus.Set("C");
                }
            }
        }

        /// <summary>
        /// Recomputes one calculated result and adds its row. The calculation set is rebuilt from
        /// thisSample on every call, and the matching entry is found by the result's static id;
        /// with no match, nothing is added. When the entry reports a computed value, the value is
        /// formatted to the static decimal places and stored on the cup result, its reference flag
        /// and range are refreshed, and the row is marked changed. Otherwise the row is added as it
        /// stands.
        /// </summary>
        private void doallcalc(cresults cr)
        {
            List<CALCRESULTS> calcs = funcs.setupCalculation(thisSample);

            int rsid = Convert.ToInt32(cr.cr_rsid.Get());

            CALCRESULTS cc = calcs.Find(ca => ca.rsid == Convert.ToInt32(cr.cr_rsid.Get()));
            if(cc == null)
            {
                return;
            }

            CALCRESULTS calc = funcs.doCalculation(thisPatient, thisVisit, thisSample, cc);

            var rslt = th.resurnResultName(cc.rsid);

            if (cc.isCalculated)
            {
                numericResult nr = TestHelper.returnNumericResult(cc.result, Convert.ToInt32(rslt.rs_dp));
                cr.resultdata.r_raw.Set(nr.sResult);
                PatientHelper rr = updateReferenceRanges(nr, thisPatient, thisSample, cr);
                
                cr.resultdata.r_refflag.Set(rr.rflag);
                cr.resultdata.r_range.Set(ph.rrString);

                // The sample's own DResult with the same static id gets the same value, range and
                // source "M". The cup result then takes over that DResult's status.
                var r = thisSample.resultList.OfType<DResult>().Where(x => x.r_rsid.Get() == rsid).FirstOrDefault();
                r.r_raw.Set(nr.sResult);
                r.r_refflag.Set(nr.flag);
                r.r_range.Set(cr.resultdata.r_range.Get());
                r.r_resultinfrom.Set("M");
                cr.cr_rstatus.Set(r.r_status.Get());
                cr.resultdata.r_status.Set(r.r_status.Get());

                addtodsResults(cr,true);
            }
            else
            {
                addtodsResults(cr, false);
            }
        }

        /// <summary>
        /// Culture types show "&lt;" followed by the static technical low limit, formatted to its
        /// decimal places, in place of the stored range; every other type shows range_ as given.
        /// </summary>
        private string getReferenceRange(int? rsid_, ResultTypes type_, string range_)
        {
            switch (type_)
            {
                case ResultTypes.Culture:
                case ResultTypes.CultureAndSensitivity:
                    Result r = th.readResultByID(rsid_);
                    return "<" + TestHelper.returnTechnicalRange(r.rs_techrnglow, r.rs_dp);
                default:
                    return range_;
            }
        }

        /// <summary>
        /// Builds one "results" row from a cup result and appends it to dsResults. Identity,
        /// status, flag and range come straight from the result. The display text in "Result"
        /// depends on the type code, and the previous value for the same static id comes from
        /// ph.getPreviousResult. isChanged sets only ResultChanged; RChanged and VChanged always
        /// start false.
        /// </summary>
        private void addtodsResults(cresults currentCresult, bool isChanged)
        {
            DataRow dr = dsResults.Tables["results"].NewRow();

            dr["cr_idx"] = currentCresult.cr_idx.Get();

            dr["ANALYTE"] = currentCresult.rs_name.Get();
            dr["Code"] = currentCresult.rs_code.Get();
            dr["rs_type"] = currentCresult.rs_type.Get();
            // rts_code is the type code from th.returnResultType, and it drives the Result switch
            // below.
            dr["rts_code"] = th.returnResultType(Convert.ToInt32(currentCresult.rs_type.Get()));
            dr["cr_rsid"] = currentCresult.cr_rsid.Get();
            dr["cr_rid"] = currentCresult.cr_rid.Get();
            dr["cr_rstatus"] = currentCresult.cr_rstatus.Get();
            dr["Flag"] = th.returnDispFlag4Code(currentCresult.resultdata.r_refflag.Get());
            dr["FlagRaw"] = currentCresult.resultdata.r_refflag.Get();
            dr["Reference Range"] = getReferenceRange(currentCresult.resultdata.r_rsid.Get(),
                                                      currentCresult.resultdata.r_type,
                                                      currentCresult.resultdata.r_range.Get());
            dr["Units"] = currentCresult.resultdata.r_units.Get();
            dr["r_raw"] = currentCresult.resultdata.r_raw.Get();
            dr["Result Comment"] = currentCresult.cr_comment.Get();
            dr["r_status"] = currentCresult.resultdata.r_status.Get();
            dr["r_id"] = currentCresult.resultdata.r_id.Get();
            dr["r_dtresultin"] = currentCresult.resultdata.r_dtresultin.Get();

            // When no user is recorded, r_resultinby stays DBNull.
            if (currentCresult.resultdata.r_resultinby.Get().HasValue)
            {
                dr["r_resultinby"] = currentCresult.resultdata.r_resultinby.Get();
            }

            dr["r_resultinfrom"] = currentCresult.resultdata.r_resultinfrom.Get();
            dr["drStatus"] = currentCresult.resultdata.status;
            dr["cr_resultrequired"] = currentCresult.cr_resultsrequired.Get();

            // Types "TH", "N", "A", "C" and "D" all get their display text from
            // returnDisplayableResult, using the static id, the raw value and the flag. "A" also
            // replaces the range with that analyte's alpha range. "T", "I", "P" and any other code
            // leave Result as DBNull.
            switch (dr["rts_code"].ToString())
            {
                case "TH":
                    numericResult dr1 = th.returnDisplayableResult(
                        currentCresult.cr_rsid.Get(),
                        currentCresult.resultdata.r_raw.Get(),
                        currentCresult.resultdata.r_refflag.Get());
                    dr["Result"] = dr1.sResult;
                    break;
                // Numerics
                case "N":
                    numericResult nrt = th.returnDisplayableResult(
                        currentCresult.cr_rsid.Get(),
                        currentCresult.resultdata.r_raw.Get(),
                        currentCresult.resultdata.r_refflag.Get());
                    dr["Result"] = nrt.sResult;
                    break;
                // alphas  reference range
                case "A":
                    dr["Reference Range"] = th.returnAlphaRange(currentCresult.cr_rsid.Get());

                    numericResult ar = th.returnDisplayableResult(
                        currentCresult.cr_rsid.Get(),
                        currentCresult.resultdata.r_raw.Get(),
                        currentCresult.resultdata.r_refflag.Get());
                    dr["Result"] = ar.sResult;
                    break;
                // culture and culture & sensitivity
                case "C":
                    numericResult resc = th.returnDisplayableResult(
                        currentCresult.cr_rsid.Get(),
                        currentCresult.resultdata.r_raw.Get(),
                        currentCresult.resultdata.r_refflag.Get());
                    dr["Result"] = resc.sResult;
                    break;
                case "D":
                    numericResult resd = th.returnDisplayableResult(
                        currentCresult.cr_rsid.Get(),
                        currentCresult.resultdata.r_raw.Get(),
                        currentCresult.resultdata.r_refflag.Get());
                    dr["Result"] = resd.sResult;
                    break;                   
                // times and dates
                case "T":
                    break;
                // image
                case "I":
                    break;
                // pdf
                case "P":
                    break;
                // ignore anything else
                default:
                    break;
            }


            // Validate is ticked exactly when a verified time is set; DateTime.MinValue stands for
            // none.
            if (currentCresult.resultdata.r_dtverified.Get() == DateTime.MinValue) dr["Validate"] = false;
            else dr["Validate"] = true;

            dr["RChanged"] = false;
            dr["VChanged"] = false;
            if (isChanged)
            {
                dr["ResultChanged"] = true;
            }
            else
            {
                dr["ResultChanged"] = false;
            }

            // The previous result is looked up by the sample id in the current row of
            // fg_SampleList, so currentCupRow must point at the cup being shown. Without a
            // previous result, Previous and flg stay DBNull.
            DResult pr = ph.getPreviousResult(Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_sid"]),
                                              Convert.ToInt32(currentCresult.cr_rsid.Get()),
                                              Convert.ToInt32(currentCresult.cr_rid.Get()));
            if (pr != null)
            {
                dr["Previous"] = pr.r_raw.Get();
                dr["flg"] = pr.r_refflag.Get();
            }
            dsResults.Tables["results"].Rows.Add(dr);
        }

        /// <summary>
        /// Unbinds fg_Results and leaves only its header row; currentResultRow is reset to -1 so it
        /// no longer points into the emptied grid.
        /// </summary>
        private void clearFgResults()
        {
            fg_Results.SetDataBinding(null, "");

            fg_Results.Rows.Count = 1;
            currentResultRow = -1;
        }
      

        /// <summary>
        /// Binds fg_Results to the "results" table through a view whose RowFilter is testfilter; an
        /// empty filter shows all rows. The table must already exist, so call this after
        /// dsResultsSetup.
        /// </summary>
        private void refreshFgResults()
        {
            DataViewManager dsView = new DataViewManager(dsResults);
            dsView.DataViewSettings["results"].RowFilter = testfilter;
            fg_Results.SetDataBinding(dsView, "results");
        }

    }
}
