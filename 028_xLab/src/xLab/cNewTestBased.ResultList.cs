/*
 * Builds the result view for the current container, either as a plain result grid or as a rerun
 * grid that sets runs side by side, plus the screen and medication side grids. setupResultsList
 * chooses the path. setupResults fills the grid through fillfgResult, then switches the cup list
 * off and the result controls on. setupReRun builds fg_ReRun directly from m_CurrentCupDto.crlist.
 * The methods share the fields dsResults, testfilter, m_CurrentCupDto, m_SampleDto and
 * currentCupRow, so the dataset has to be filled before setBtnValidateAll or the filter handler
 * read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using DateTimeHandler = xLab.Common.DateTimeHandler;
using TestHelper = xLabShared.TestHelper;
using WorkstationType = xLab.Common.WorkstationType;

namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {
        /// <summary>
        /// Shows the result grid and its navigation controls and hides the rerun grid and the test
        /// list box. It also recomputes whether Validate All may be pressed, so dsResults must
        /// already be filled when this runs.
        /// </summary>
        private void enableResultList()
        {
            removeDownload();
            fg_Results.Visible = true;
            fg_ReRun.Visible = false;
            btn_Back.Visible = true;
            btn_Previous.Visible = true;
            btn_Next.Visible = true;
            btn_DeleteCup.Visible = true;
            lb_Tests.Visible = false;
            gb_Tests.Visible = true;
            tb_currentContainer.Visible = true;
            tb_currentContainer.Enabled = false;
            tb_CurrentPatient.Visible = true;
            tb_CurrentPatient.Enabled = false;
            btn_ValidateAll.Visible = true;
            setBtnValidateAll();
            btn_AddControl.Visible = false;
            // Row 0 is the fixed header, so a data row exists only when the count is above 1;
            // selecting cell (1,1) on a header-only grid would be out of range.
            if (fg_Results.Rows.Count > 1)
                fg_Results.Select(1, 1);
        }

        /// <summary>
        /// This setups validation button.
        /// 1. no result may be in rerun status
        /// 2. all results flagged 'I' should have comments on them
        /// </summary>
        private void setBtnValidateAll()
        {
            // Any result still in status 'R' blocks Validate All, whatever the flags or comments
            // are.
            string f = "r_status = 'R'";
            DataRow[] foundRows = dsResults.Tables["Results"].Select(f);
            if (foundRows.Length > 0)
            {
                btn_ValidateAll.Enabled = false;
                return;
            }

            // Every row flagged 'I' must carry a result comment. With no 'I' rows the button is
            // enabled at once; with two 'I' rows where one comment is blank, the loop below
            // disables it.
            foundRows = dsResults.Tables["Results"].Select("Flag = 'I'");

            if (foundRows.Length <= 0)
            {
                btn_ValidateAll.Enabled = true;
                return;
            }
            for (int x = 0; x < foundRows.Length; x++)
            {
                // A DBNull comment turns into an empty string through ToString, so a null comment
                // counts as missing just like a blank one.
                if (string.IsNullOrEmpty(foundRows[x]["Result Comment"].ToString()))
                {
                    btn_ValidateAll.Enabled = false;
                    return;
                }
            }

            btn_ValidateAll.Enabled = true;
        }

        /// <summary>
        /// Hides every result-related control and empties the result grid, which is the reverse of
        /// enableResultList.
        /// </summary>
        private void disableResultsList()
        {
            fg_Results.Visible = false;
            fg_ReRun.Visible = false;
            clearFgResults();
            btn_Back.Visible = false;
            btn_Previous.Visible = false;
            btn_Next.Visible = false;
            btn_DeleteCup.Visible = false;
            lb_Tests.Visible = false;
            gb_Tests.Visible = false;
            tb_currentContainer.Visible = false;
            // Clearing this flag keeps a state set while editing one container's result comment
            // from carrying over to the next container.
            ignoreResultCommentLeave = false;
            gb_ResultCmt.Visible = false;
            gb_Textural.Visible = false;
            gb_Alpha.Visible = false;
            gb_Doctors.Visible = false;
            tb_CurrentPatient.Visible = false;
            btn_ValidateAll.Visible = false;
        }

        /// <summary>
        /// Only TURNAROUND workstations can reach the rerun grid, and only when at least one result
        /// of the cup has cr_rstatus "R"; every other case uses the plain result list.
        /// </summary>
        private void setupResultsList()
        {
            if (m_Workstation.Instrument.inst_wstype != WorkstationType.TURNAROUND) setupResults();
            else
            {
                CresultsDto rad = m_CurrentCupDto.crlist.Find(cr => (cr.cr_rstatus == "R"));
                if (rad != null)
                    this.setupReRun();
                else
                {
                    this.setupResults();
                }
            }
        }

        /// <summary>
        /// Builds fg_ReRun with two fixed header rows and columns 1 and 2 for analyte and units.
        /// After those comes one block of three columns (Result, Flg, Ref Range) for each distinct
        /// result-in time. selectedRun is reset to -1 so that no run counts as chosen yet.
        /// </summary>
        private void setupReRun()
        {
            btn_AddControl.Visible = false;
            DateTimeHandler dth = new DateTimeHandler();

            dsResultsSetup();

            List<CresultsDto> crlist = m_CurrentCupDto.crlist;
            //only started results
            List<CresultsDto> crlStarted = m_CurrentCupDto.crlist.FindAll(cr => (cr.cr_rstatus == QSNames.Started)
                                                                             && (cr.rs_type != (int)ResultTypes.Calculation));
            // Ordering by Porder fixes the row order that each run's block is filled in.
            crlStarted = crlStarted.OrderBy(r => r.resultdata.Porder).ToList();

            List<CresultsDto> crlV = m_CurrentCupDto.crlist.FindAll(cr => (cr.cr_rsid == crlStarted[0].cr_rsid) 
                                                                        && ((cr.rs_type != (int)ResultTypes.Calculation)));

            List<CresultsDto> pending = m_CurrentCupDto.crlist.FindAll(cr => (cr.cr_rstatus != QSNames.Started) && (cr.rs_type != (int)ResultTypes.Calculation)
                                                                          && (cr.cr_rstatus != QSNames.Deleted));

            List<CresultsDto> crl2 = m_CurrentCupDto.crlist.OrderBy(z => z.resultdata.r_dtresultin).ToList();
            List<IGrouping<DateTime, CresultsDto>> Dates = m_CurrentCupDto.crlist.GroupBy(z => z.resultdata.r_dtresultin).ToList();

            #region setup
            // A new named style is added to fg_ReRun each time this method runs. The csAbnormal
            // and csNormal fields are later read by setUpScreenFg too.
            csAbnormal = fg_ReRun.Styles.Add("Abnormal");
            csAbnormal.BackColor = Color.Yellow;
            csAbnormal.ForeColor = Color.Black;
            csAbnormal.Font = new Font(Font, FontStyle.Bold);
            csCritical = fg_ReRun.Styles.Add("Critical");
            csCritical.BackColor = Color.Red;
            csCritical.ForeColor = Color.Black;
            csCritical.Font = new Font(Font, FontStyle.Bold);
            csInstError = fg_ReRun.Styles.Add("InstError");
            csInstError.BackColor = Color.DeepPink;
            csNormal = fg_ReRun.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;
            csNormal.Font = new Font(Font, FontStyle.Regular);
            // Groups keyed DateTime.MinValue have no result-in time and get no block. For example,
            // two real times plus one unset time give 2*3+3 = 9 columns: column 0, analyte and
            // units in 1–2, then blocks at 3–5 and 6–8.
            fg_ReRun.Cols.Count = Dates.Count(d => d.Key != DateTime.MinValue) * 3 + 3;
            // Two header rows, one row per started result and one spare. The fill loop below adds
            // more rows if a run holds more non-calc results than that.
            fg_ReRun.Rows.Count = crlStarted.Count + 3;
            fg_ReRun.Rows.Fixed = 2;
            // Merging is limited to fixed rows, so row 0 can merge "Select Run" across columns 1–2
            // and each run's time across its three columns.
            fg_ReRun.AllowMerging = AllowMergingEnum.FixedOnly;
            fg_ReRun.Rows[0].AllowMerging = true;
            CellRange cellRange = fg_ReRun.GetCellRange(0, 1, 0, 2);
            cellRange.Data = "Select Run";

            fg_ReRun.Rows[1][1] = "ANALYTE";
            fg_ReRun.Rows[1][2] = "Units";

            int xx = 0;
            for (int x = 0; x < Dates.Count; x++)
            {
                // xx counts only real times, so this loop and the one below give the same block to
                // each time, in the same order as the grouping.
                if (Dates[x].Key == DateTime.MinValue) continue;
                xx++;
                fg_ReRun.Rows[1][xx * 3] = "Result";
                fg_ReRun.Rows[1][xx * 3 + 1] = "Flg";
                fg_ReRun.Rows[1][xx * 3 + 2] = "Ref Range";
            }

            xx = 0;
            foreach (IGrouping<DateTime, CresultsDto> dt in Dates)
            {
                if (dt.Key == DateTime.MinValue) continue;
                xx++;
                cellRange = fg_ReRun.GetCellRange(0, xx * 3, 0, xx * 3 + 2);
                string dt1 = dt.Key.ToString();
                cellRange.Data = dt1;
                cellRange.Style = csNormal;
                // Each run is re-read from the full crlist, leaving out calculations and sorting
                // by Porder. Rows are then filled by position starting at row 2, not matched by
                // analyte name, so later runs overwrite the name and units cells of the same rows.
                List<CresultsDto> returnCrl = m_CurrentCupDto.crlist.FindAll(crr => (crr.resultdata.r_dtresultin == dt.Key) 
                                                                                 && (crr.rs_type != (int)ResultTypes.Calculation));
                List<CresultsDto> returnCrl2 = returnCrl.OrderBy(r => r.resultdata.Porder).ToList();

                int zz = 1;
                foreach (CresultsDto crX in returnCrl2)
                {
                    zz++;
                    // zz equals Rows.Count only when the run has more entries than the grid has
                    // rows, so exactly one row is added per overflowing entry.
                    if (zz == fg_ReRun.Rows.Count) fg_ReRun.Rows.Add();
                    fg_ReRun.Rows[zz][1] = crX.rs_name;
                    fg_ReRun.Rows[zz][2] = crX.resultdata.r_units;
                    // Type "A" results take their text and flag from ResultInfo and leave the Ref
                    // Range cell empty. Other types show the raw value and get a flag and range
                    // only when the value parses as a number.
                    if (ResultTypeModel.FromId(crX.rs_type) == "A")
                    {
                        ResultInfo ri = ResultInfo.returnDisplayableResult(crX.cr_rsid, crX.cr_raw, crX.cr_resflag, QSCommonEnv.Facility, m_deviceid);
                        fg_ReRun.Rows[zz][xx * 3] = ri.sResult;
                        fg_ReRun.Rows[zz][xx * 3 + 1] = ri.sFlag;
                        updateFlagBackground(fg_ReRun, zz, xx * 3 + 1);
                    }
                    else
                    {
                        fg_ReRun.Rows[zz][xx * 3] = crX.resultdata.r_raw;
                        // Rounds to the decimal places (rs_dp) of the result type looked up by
                        // cr_rsid.
                        numericResult res = TestHelper.returnNumericResult(crX.resultdata.r_raw, ((DresultTypeDto)ResultsModel.FromId(crX.cr_rsid.OtoInt(), false)).rs_dp);

                        if (!res.notNumber)
                        {
                            ResultInfo ri = new ResultInfo { isNotNumber = res.notNumber, sResult = res.sResult, sModifier = res.modifier };
                            // updateReferenceRanges gives the flag and low/high limits for this
                            // patient and sample. Cell colour follows from the flag through
                            // updateFlagBackground.
                            var rr = updateReferenceRanges(ri, m_PatientDto, m_SampleDto, crX);// update ranges;
                            fg_ReRun.Rows[zz][xx * 3 + 1] = rr.rflag;
                            fg_ReRun.Rows[zz][xx * 3 + 2] = MakeReferenceRange(rr.rlow, rr.rhigh);
                            updateFlagBackground(fg_ReRun, zz, xx * 3 + 1);
                        }
                    }
                }
            }

            #endregion setup

            fg_ReRun.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            fg_ReRun.AllowFiltering = false;

            fg_ReRun.AutoSizeCols();
            selectedRun = -1;

            disableCupList();
            enableFGResultsRunEvents();

            // The header text is read from the current row of the sample list by column name, so
            // currentCupRow must point at the container being shown.
            tb_currentContainer.Text = string.Format("Container:{0} Lab#:{1} Sample Type:{2}",
                fg_SampleList.Rows[currentCupRow]["Container ID"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Accession"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Sample type"].ToString());
            tb_CurrentPatient.Text = string.Format("MRN:{0} Patient:{1} - SEX:{2}, DOB: {3} Facility {4}",
                fg_SampleList.Rows[currentCupRow]["MRN"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Patient"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Sex"].ToString(),
                fg_SampleList.Rows[currentCupRow]["DOB"].ToString(), m_FacilityDto.fname);

            tb_currentContainer.Visible = true;
            tb_CurrentPatient.Visible = true;
            fg_ReRun.Visible = true;
            btn_Back.Visible = true;
            btn_Next.Visible = true;
            btn_Previous.Visible = true;
        }

        /// <summary>
        /// Joins the limits, treating whitespace-only values as missing. For example, "3.5" and
        /// "5.0" give "3.5 To 5.0", "3.5" with a blank high gives "3.5", and two blanks give an
        /// empty string.
        /// </summary>
        private string MakeReferenceRange(string low, string hi)
        {
            if (string.IsNullOrWhiteSpace(low) && string.IsNullOrWhiteSpace(hi)) return string.Empty;
            if (!string.IsNullOrWhiteSpace(low) && string.IsNullOrWhiteSpace(hi)) return low;
            if (string.IsNullOrWhiteSpace(low) && !string.IsNullOrWhiteSpace(hi)) return hi;
            if (!string.IsNullOrWhiteSpace(low) && !string.IsNullOrWhiteSpace(hi)) return low + " To " + hi;

            return string.Empty;
        }

        /// <summary>
        /// The order matters: the grid is filled before enableResultList, because its Validate All
        /// check and its first-row selection read the filled data.
        /// </summary>
        private void setupResults()
        {
            fillfgResult();
            disableCupList();
            enableResultList();
            ShowScreen();
            ShowMedications();
        }

        /// <summary>
        /// Builds testfilter as a DataTable filter expression from the selected test sets. Each
        /// selected set is expanded through xtsrs into its x_rs ids, giving for example "(cr_rsid
        /// in (12,15,20)) and cr_rstatus &lt;&gt; 'D'". With nothing selected, only status 'D' is
        /// left out. lbTestInitialize suppresses this while the list is being filled.
        /// </summary>
        private void lb_Tests_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbTestInitialize) return;

            testfilter = string.Empty;
            bool isFirst = true;
            if (lb_Tests.SelectedItems.Count > 0)
            {
                testfilter = "(cr_rsid in (";
                foreach (DataRowView r in lb_Tests.SelectedItems)
                {
                    // The id comes from the first column of the selected row view and is converted
                    // to int before being put into the query text.
                    string sql = string.Format("Select x_rs From xtsrs Where x_ts={0}", Convert.ToInt32(r.Row[0]));
                    try
                    {
                        DataTable dt = GenericQuery.DtQuery(sql);
                        foreach (DataRow rr in dt.Rows)
                        {
                            // The first id found replaces the opening prefix, and every later id
                            // is appended after a comma, so the list has no leading comma.
                            if (isFirst)
                            {
                                testfilter = string.Format("(cr_rsid in ({0}", Convert.ToInt32(rr["x_rs"]));
                                isFirst = false;
                            }
                            else
                            {
                                testfilter = string.Format("{0},{1}", testfilter, Convert.ToInt32(rr["x_rs"]));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is logged and that test set adds no ids, while the other
                        // selected sets are still processed.
                        logger.logEvnt(xLogger.ErrorType.Exception, "WR_testBased", ex.Message.ToString());
                    }
                }
                testfilter = testfilter + ")) and cr_rstatus <> 'D'";
            }
            else
            {
                testfilter = "cr_rstatus <> 'D'"; // all except D
            }

            setUpfgResults();
        }


        ///--------------------------------------Results--------------------------------------

        private void fillfgResult(bool visible_ = true)
        {
            dsResultsSetup();
            setUpfgResults();
            fg_Results.Visible = visible_;
        }

        /// <summary>
        /// Resets dsResults and splits the cup's results that are not deleted into calculations and
        /// direct results. For each rsid that occurs more than once, calcReset runs once. Then one
        /// dataset row is added per rsid and status pair, with rerunning results always added, and
        /// finally every calculation runs through doallcalc. Any exception is logged and gives
        /// false.
        /// </summary>
        private bool dsResultsSetup(CupDto dto_)
        {
            try
            {
                this.InitDsResults();
                List<CresultsDto> crlist1 = dto_.crlist.FindAll(cr => cr.cr_rstatus != QSNames.Deleted);
                
                this.m_crTestList = this.GetTestList(crlist1);

                List<CresultsDto> crlAll = new List<CresultsDto>();
                List<CresultsDto> crlP = new List<CresultsDto>();

                foreach (CresultsDto cresult in crlist1)
                {
                    if (cresult.rs_type == (int)ResultTypes.Calculation)
                        crlAll.Add(cresult);
                    else
                        crlP.Add(cresult);
                }

                // The calculation set comes from the sample and is what calcReset receives for
                // repeated rsids.
                List<CALCRESULTS> cal = funcs.setupCalculation(this.m_SampleDto);

                crlP = crlP.OrderBy(x => x.cr_rsid).ToList();
                List<int> itmList = new List<int>();

                foreach (var itm in crlP)
                {
                    // List.Find returns 0 when nothing matches, so a rsid already reset is
                    // skipped. For rsids 5, 5, 7, calcReset runs for 5 once and not at all for 7.
                    if (itmList.Find(x => x == itm.cr_rsid.Value) > 0) continue;

                    var count = crlP.FindAll(x => x.cr_rsid == itm.cr_rsid && x.cr_rstatus != QSNames.Deleted);
                    // A count of 1 means the rsid appears only once, so its calculations are not
                    // reset.
                    if (count.Count <= 1) continue;

                    itmList.Add(itm.cr_rsid.Value);
                    calcReset(crlAll, cal, itm.cr_rsid.Value);
                }
                //---------------------------
                string f = string.Empty;

                foreach (CresultsDto currentCresult in crlP)
                {
                    switch (currentCresult.resultdata.r_status)
                    {
                        case QSNames.Overriding:
                        case QSNames.Corrected:
                            // An overriding or corrected result whose r_type is Calculation is
                            // computed through doallcalc instead of being added as a row.
                            if (currentCresult.resultdata.r_type == ResultTypes.Calculation)
                            {
                                doallcalc(currentCresult);
                                break;
                            }
                            // Checks for a row with the same rsid and status, so a second result
                            // with an identical pair adds no second row. The filter reads the
                            // lowercase "results" table, the same one that setBtnValidateAll reads
                            // as "Results".
                            f = string.Format("cr_rsid={0} AND r_status = '{1}'",
                                currentCresult.cr_rsid, currentCresult.resultdata.r_status);
                            DataRow[] foundRows = dsResults.Tables["results"].Select(f);
                            if (foundRows.Length > 0) break;
                            // The test list is matched by cr_idx against m_crTestList, which
                            // GetTestList built from the same non-deleted results.
                            TestsForCr t = this.m_crTestList.Find(z => z.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, false, t.testlist);
                            break;
                        case QSNames.Started:
                        case QSNames.Verified:
                        case QSNames.Unverified:
                        case QSNames.E_Type:
                            f = string.Format("cr_rsid={0} AND r_status = '{1}'",
                                       currentCresult.cr_rsid, currentCresult.resultdata.r_status);
                            foundRows = dsResults.Tables["results"].Select(f);
                            if (foundRows.Length > 0) break;
                            t = this.m_crTestList.Find(z => z.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, false, t.testlist);
                            break;
                        // Rerunning results skip the duplicate check, so every rerun copy gets its
                        // own row.
                        case QSNames.Rerunning:
                            t = this.m_crTestList.Find(z => z.cridx == currentCresult.cr_idx);
                            addtodsResults(currentCresult, false, t.testlist);
                            break;
                    }// switch
                }// all results not calc

                // Calculations run only after all direct results have been added to dsResults.
                foreach (CresultsDto crl in crlAll)
                {
                    doallcalc(crl);
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Exception, "WR_testBased", ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists verified results of screen type with their display value. A value of "Negative"
        /// gets the normal style and anything else the abnormal style. With no such results, only a
        /// label is shown and the grid is hidden.
        /// </summary>
        private void setUpScreenFg(int sid_)
        {
            try
            {
                List<DResultDto> lResults = m_SampleDto.resultList.FindAll(r => (r.r_status == QSNames.Verified)
                                                                                && (((DresultTypeDto)r.dtoResult).rs_type == (int)QbtnType.scrnType));
                if (lResults.Count == 0)
                {
                    lbl_NoScreen.Visible = true;
                    fg_Screens.Visible = false;
                    return;
                }
                else
                {
                    lbl_NoScreen.Visible = false;
                    fg_Screens.Visible = true;
                }
                // Resetting to the header row clears rows left over from an earlier sample before
                // the new ones are added.
                fg_Screens.Rows.Count = 1;
                fg_Screens.Cols.Count = 3;
                fg_Screens.Cols[1].Name = "Name";
                fg_Screens.Cols[2].Name = "Value";

                foreach (DResultDto r in lResults)
                {
                    fg_Screens.Rows.Add();
                    fg_Screens.Rows[fg_Screens.Rows.Count - 1]["Name"] = r.rs_name;
                    ResultInfo ri = ResultInfo.returnDisplayableResult(((DresultTypeDto)r.dtoResult).rs_id, r.r_raw, r.r_refflag, QSCommonEnv.Facility, m_deviceid);
                    Row x = fg_Screens.Rows[fg_Screens.Rows.Count - 1];
                    fg_Screens.Rows[fg_Screens.Rows.Count - 1]["Value"] = ri.sResult;
                    if (ri.sResult == "Negative") x.Style = csNormal;
                    else x.Style = csAbnormal;
                }
                fg_Screens.AutoSizeCols();
                fg_Screens.AllowEditing = false;
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Exception, "WR_testBased", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lists the sample's medications with the time since last taken. A sd_hrs of 0 shows "Not
        /// Defined", an age of "0" from returnAge shows "[Same Day]", other ages appear in
        /// brackets, and an empty age is left blank.
        /// </summary>
        private void setUpMedicationFg(int sid_)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Medication", typeof(string));
                dt.Columns.Add("sd_hrs", typeof(string));

                if (m_SampleDto.SampleMedications.Count == 0)
                {
                    fg_Medications.Visible = false;
                    lbl_NoMeds.Visible = true;
                    return;
                }
                fg_Medications.Visible = true;
                lbl_NoMeds.Visible = false;
                // Keeping only the header row clears entries left over from an earlier sample.
                fg_Medications.Rows.Count = 1;
                fg_Medications.Cols.Count = 3;
                fg_Medications.Cols[1].Name = "Medication";
                fg_Medications.Cols[2].Name = "LastTaken";
                foreach (SampleMedicationsDto r in m_SampleDto.SampleMedications)
                {
                    string sModifier = string.Empty;
                    fg_Medications.Rows.Add();
                    fg_Medications.Rows[fg_Medications.Rows.Count - 1]["Medication"] = r.pmed_name;
                    if (r.sd_hrs == 0)
                        sModifier = "Not Defined";
                    else
                    {
                        sModifier = TestHelper.returnAge(r.sd_hrs, true);
                        if (!string.IsNullOrEmpty(sModifier))
                        {
                            if (sModifier == "0") sModifier = "[Same Day]"; else sModifier = "[" + sModifier + "]";
                        }
                    }
                    fg_Medications.Rows[fg_Medications.Rows.Count - 1]["LastTaken"] = sModifier;
                }
                fg_Medications.AutoSizeCols();
                fg_Medications.AllowEditing = false;
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Exception, "WR_testBased", ex.Message.ToString());
            }
        }
    }
}
