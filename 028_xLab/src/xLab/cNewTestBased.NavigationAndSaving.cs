/*
 * Moves a results-entry control between patient sample cups and QC cups, and writes their edited
 * results back. NextCup and Next advance the current row, ask through saveWarning before dropping
 * unsaved edits, and lock the next patient sample before showing it; setResultBtn then sets the
 * Previous and Next buttons from the row bounds. ValidateAll_Click marks grid rows as validated
 * (patient) or accepted or rejected (QC) and raises the matching changed flag. SaveResults copies
 * changed grid rows into the shared sample DTO graph (results, orders, cups, containers), derives
 * cup and order statuses, records critical results, deletes empty cups and persists the sample; on
 * the QC tab it hands off to SaveQC. The shared state is currentCupRow and currentQCCupRow, the
 * two changed flags, and m_SampleDto.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    using C1.Win.C1FlexGrid;
    using CommonLib;
    using prineTia.Framework;
    using xLabShared;

    public partial class cTestBased : UserControl, IControlInit
    {
        void NextCup()
        {
            // Patient branch: leaves the current sample and steps down the sample list until a
            // sample can be locked.
            if (currentTab == Tab_Patient)
            {
                // Cancel in the save prompt returns false, so the user stays on the current cup
                // with the edits intact.
                if( cupResultsChanged && !saveWarning()) {
                    return; 
                }

                cupResultsChanged = false;
                // The lock on the sample being left is released before trying to lock the next
                // one.
                UnLockSample();

                // Rows whose sample cannot be locked are skipped. For example, if row 4 fails and
                // row 5 locks, currentCupRow ends at 5. The pre-increment leaves the index one
                // past the last row when every attempt fails.
                while (++currentCupRow < fg_SampleList.Rows.Count)
                {
                    if (LockSample(fg_SampleList.Rows[currentCupRow]["Accession"].ToString()))
                    {
                        // Runs after the row index has moved, so the Next button is disabled once
                        // the last row is reached.
                        this.setResultBtn();

                        // Matches the grid row's cup_idx to the sample's cup list; SaveResults
                        // later reads this cup's container id when it records critical results.
                        m_CurrentCupDto = m_SampleDto.cuplist.Find(cup => cup.cup_idx == fg_SampleList.Rows[currentCupRow]["cup_idx"].OtoInt());

                        // setThisSample adds one to its argument, so passing currentCupRow - 1
                        // makes it read the row just locked.
                        setThisSample(currentCupRow - 1);
                        return;
                    }
                }
                // No later row could be locked, so the view falls back through the Back button
                // handler.
                Back_Click(null, EventArgs.Empty);
            }

            if (currentTab == tab_QC)
            {
                // The flag is captured before the prompt because choosing Save Now runs
                // SaveResults, which clears it and has already moved to the next QC cup.
                bool qcWasChanged = QCcupResultsChanged;
                if( QCcupResultsChanged && !saveWarning()){
                    return; 
                }
                // After a save, SaveResults has already advanced (or reloaded the QC cup list), so
                // advancing again here would skip a cup. Don't Save leaves the QC flag set, so
                // navigation goes on below.
                if (qcWasChanged && !QCcupResultsChanged) return;

                QCcupResultsChanged = false;
                // currentQCCupRow counts from 1 while DataTable rows count from 0. Moving from cup
                // 2 to cup 3 loads Rows[2], the third QC cup.
                currentQCCupRow++;
                setResultBtn();
                fillfgQCResults(Convert.ToInt32(dsQCCups.Tables["qcc"].Rows[currentQCCupRow - 1]["qcc_id"]));
            }
        }

        /// <summary>
        /// Same stepping as NextCup, but m_CurrentCupDto is not refreshed and there is no guard
        /// against advancing twice on the QC tab; SaveResults calls this after saving a QC cup.
        /// </summary>
        void Next()
        {
            if (currentTab == Tab_Patient)
            {
                if( cupResultsChanged && !saveWarning()) {
                    return; 
                }

                UnLockSample();
                cupResultsChanged = false;

                // As in NextCup, a row is only shown once its sample is locked; otherwise the loop
                // tries the next row.
                while (++currentCupRow < fg_SampleList.Rows.Count)
                {
                    if (LockSample(fg_SampleList.Rows[currentCupRow]["Accession"].ToString()))
                    {
                        this.setResultBtn();

                        setThisSample(currentCupRow - 1);
                        return;
                    }
                }
                Back_Click(null, EventArgs.Empty);
            }
            if (currentTab == tab_QC)
            {
                if( QCcupResultsChanged && !saveWarning()){
                    return; 
                }

                QCcupResultsChanged = false;
                // Moves to the next QC cup; the DataTable row read is currentQCCupRow - 1.
                currentQCCupRow++;
                this.setResultBtn();
                fillfgQCResults(Convert.ToInt32(dsQCCups.Tables["qcc"].Rows[currentQCCupRow - 1]["qcc_id"]));
            }
        }

        private void Next_Click(object sender, EventArgs e)
        {
            // The Next button always goes through NextCup, which also updates m_CurrentCupDto.
            this.NextCup();
        }

        /// <summary>
        /// listrow is one less than the grid row that is read. With listrow 2, the status comes
        /// from fg_SampleList row 3.
        /// </summary>
        void setThisSample(int listrow)
        {
            // An unmatched sample offers Match instead of Validate All, and the Validate column of
            // the results grid becomes read-only.
            if (fg_SampleList.Rows[listrow + 1]["ResComposit"].ToString() == "Unmatched")
            {
                this.btn_Match.Visible = true;
                this.btn_ValidateAll.Visible = false;
                fg_Results.Cols["Validate"].AllowEditing = false;

            }
            else
            {
                this.btn_Match.Visible = false;
                this.btn_ValidateAll.Visible = true;
                fg_Results.Cols["Validate"].AllowEditing = true;

            }
 

            this.btn_DeleteCup.Visible = true;

            // Previous results are fetched by patient MRN and accession before setupResultsList
            // rebuilds the results grid.
            m_PreviousResults = SampleModel.PreviousResults(m_PatientDto.pt_mrn, m_SampleDto.s_accno);
            setupResultsList();
            return;
        }

        bool isUnMatched()
        {
            // Grid row 0 is the header, so any index below 1 means no sample row is selected.
            if (this.currentCupRow < 1) return false;
            if (fg_SampleList.Rows[this.currentCupRow]["ResComposit"].ToString() == "Unmatched")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disables Previous on the first row and Next on the last row of whichever list the
        /// current tab uses; any other position enables both.
        /// </summary>
        void setResultBtn()
        {
            if (currentTab == Tab_Patient)
            {
                btn_Previous.Enabled = currentCupRow == firstCupRow ? false : true;

                btn_Next.Enabled = currentCupRow == lastCupRow ? false : true;
            }

            if (currentTab == tab_QC)
            {
                // lastQCCupRow can be lowered by SaveQC when a QC cup is fully resolved, which
                // changes where Next stops.
                btn_Previous.Enabled = currentQCCupRow == firstQCCupRow ? false : true;

                btn_Next.Enabled = currentQCCupRow == lastQCCupRow ? false : true;
            }
        }

        void ValidateAll_Click(object sender, EventArgs e)
        {
            // An open result comment box is first written back through updateComment and then
            // closed, so the pending text is not lost.
            if (this.gb_ResultCmt.Visible)
            {
                this.updateComment();
                this.rtb_ResultCmt.Clear();
                this.gb_ResultCmt.Visible = false;
            }
            if (currentTab == Tab_Patient)
            {
                // Any row still marked 'R' blocks the whole operation, and no row is changed.
                DataRow[] r = dsResults.Tables["Results"].Select("r_status = 'R'");
                if (r.Length > 0)
                {
                    MessageBox.Show("You cannot Validate All as there are repeats on this cup");
                    return;
                }
                foreach (DataRow R in dsResults.Tables["results"].Rows)
                {
                    // A row with no result is marked 'D' and validated unless its result
                    // definition requires a value; required rows are left as they are.
                    if (R["Result"].ToString() == string.Empty)
                    {
                        ResultsDto rr = TestModel.FromRid(R.ToInt("cr_rsid", true), false);

                        if (rr.rs_resultrequired == true)
                        {
                            continue;
                        }

                        R["Validate"] = true;
                        R["VChanged"] = true;
                        R["RChanged"] = true;
                        R["cr_rstatus"] = "D";
                        R["r_status"] = "D";
                    }
     
                    // Rows in 'D', including those just set above, are skipped, so only rows with
                    // a result go to 'V'.
                    if (R["r_status"].ToString() == "D")
                    {
                        continue;
                    }

                    // Rows already validated are left alone, so running this twice changes nothing
                    // and does not raise cupResultsChanged.
                    if (R["Validate"].Equals(true)) continue;

                    R["Validate"] = true;
                    R["VChanged"] = true;
                    R["RChanged"] = true;
                    R["cr_rstatus"] = "V";
                    R["r_status"] = "V";
                    // Setting this flag makes navigation prompt through saveWarning before the
                    // edits are dropped.
                    cupResultsChanged = true;
                }
                // The grid is refreshed so the changed DataRow values show up.
                fg_Results.Refresh();
            }

            if (currentTab == tab_QC)
            {
                foreach (DataRow R in dsQCResults.Tables["qcr"].Rows)
                {
                    // Rows with no result and rows already rejected are skipped. Every other row
                    // becomes Reject when SDOut is true, otherwise Accept, and is flagged Changed
                    // for SaveQC.
                    if (R["Result"].ToString() == string.Empty) continue;
                    if (R["Reject"].Equals(true)) continue;
                    
                    if ((bool)R["SDOut"])
                    {
                        R["Reject"] = true;
                    }
                    else
                    {
                        R["Accept"] = true;
                    }
                    R["Changed"] = true;
                    // The QC branch sets QCcupResultsChanged.
                    QCcupResultsChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the caller may go on (after saving or discarding) and false on Cancel.
        /// Any other dialog result also leaves rtn at true.
        /// </summary>
        bool saveWarning()
        {
            bool rtn = true;

            MsgBox mb = new MsgBox("Changes you have made have not been saved", "Warning", MessageBoxIcon.Asterisk);

            mb.SetButtons(
                new string[]
                    {
                     "Save Now", "Don't Save", "Cancel",
                    },
                new DialogResult[]
                    {
                     DialogResult.Yes, DialogResult.No, DialogResult.Cancel,
                    },
                3);

            switch (mb.ShowDialog(this))
            {
                case DialogResult.Yes:
                    // SaveResults picks the patient or QC path from the selected tab, and the QC
                    // path also moves to the next QC cup.
                    SaveResults();
                    rtn = true;
                    break;
                case DialogResult.No:
                    // Only the patient flag is cleared here; callers on the QC tab clear
                    // QCcupResultsChanged themselves.
                    cupResultsChanged = false;
                    rtn = true;
                    break;
                case DialogResult.Cancel:
                    rtn = false;
                    break;

            }
            return rtn;
        }

        void SaveResults()
        {
            TestHelper th = new TestHelper();

            // QC path: after saving, the last cup (currentQCCupRow equal to the cup count) reloads
            // the QC cup list; any other cup moves on through Next.
            if (this.tab_Control.SelectedTab == this.tab_QC)
            {
                SaveQC();
                if (currentQCCupRow == dsQCCups.Tables["qcc"].Rows.Count)
                {
                    getQCCups();
                    enableQCCupList();
                }
                else Next();
                return;

            }

            // An open comment box is committed first so its text is in the table before the
            // changed rows are read.
            if (this.gb_ResultCmt.Visible)
            {
                this.updateComment();
                this.rtb_ResultCmt.Clear();
                this.gb_ResultCmt.Visible = false;
            }
            this.testfilter = "cr_rstatus != D";
            Cursor.Current = Cursors.WaitCursor;

            this.nextRow();

            // A missing results table means nothing has been loaded to save.
            if (this.dsResults.Tables["results"] == null) return;

            List<CupDto> cupsToDelete = new List<CupDto>();
            List<string> mytestsToBeskept=new List<string>();
            // Only rows flagged RChanged are written; ValidateAll_Click and grid edits set this
            // flag.
            var resultChanged = from row in dsResults.Tables["Results"].AsEnumerable()
                                where row.Field<Boolean>("RChanged") == true
                                select row;

            // CopyToDataTable throws when its source has no rows, so the empty case returns before
            // the copy.
            if (!resultChanged.Any()) return;

            var updated = resultChanged.CopyToDataTable();

            if (updated.Rows.Count == 0) return;

            m_SampleDto.Status = eStatus.Updated;


            // One timestamp is taken so that every result, verification and container stamp in
            // this save carries the same time.
            DateTime t = DateTime.Now;

            // for each changed result in the displayed grid
            foreach (DataRow dr in updated.Rows)
            {
                // highlight result in sample dto all oredr tests
                DResultDto result = m_SampleDto.resultList.Find( p => p.r_id == dr.ToInt("r_id", true));

                // Grid rows with no matching r_id in resultList are skipped for this first block
                // but still reach the cup loop below.
                if(result != null)
                {
                    result.r_status = dr.ToDbString("r_status");
                    if (result.Status == eStatus.Unchanged) result.Status = eStatus.Updated;

                    // DateTime.MinValue marks an unset stamp, so verification time and user are
                    // only written the first time a result turns 'V'. The result-in stamp is
                    // filled as well if it was never set.
                    if (result.r_status == "V" && result.r_dtverified == DateTime.MinValue)
                    {
                        result.r_dtverified = t;
                        result.r_verifiedby = QSCommonEnv.mUID;

                        if (result.r_dtresultin == DateTime.MinValue)
                        {
                            result.r_dtresultin = t;
                            result.r_resultinby = QSCommonEnv.mUID;
                        }
                    }
                    else if (result.r_status == "S" && result.r_dtresultin == DateTime.MinValue)
                    {
                        result.r_dtresultin = t;
                        result.r_resultinby = QSCommonEnv.mUID;
                    }

                    // A result with no recorded source is labelled "M".
                    if (string.IsNullOrWhiteSpace(result.r_resultinfrom)) result.r_resultinfrom = "M";

                    result.r_raw = dr.ToDbString("Result");
                    result.r_range = dr.ToDbString("Reference Range");
                    // The grid shows a display flag, which is mapped back to the stored code
                    // before saving.
                    result.r_refflag = th.returnCode4DispFlag(dr.ToDbString("Flag"));
                    result.r_comment = dr.ToDbString("Result Comment");

                    List<int>alltests = new List<int>(); 
                    string testlist = dr.ToDbString("testlist");
                    // testlist holds pipe-separated test ids. "12|15" becomes [12, 15], and the
                    // result is copied into the matching result of each of those orders.
                    if (!string.IsNullOrWhiteSpace(testlist)
                        )
                    {
                        alltests= dr.ToDbString("testlist").Split('|').Select(x => int.Parse(x)).ToList();
                    }
                    foreach (var tIem in alltests)
                    {
                        // Each order's Results list holds its own DResultDto objects, so the
                        // updated fields are copied across field by field.
                        OrderDto order = m_SampleDto.SampleOrders.Find( o => o.o_testid == tIem);

                        // highlight result in result list for this test
                        DResultDto res = order.Results.Find( r => r.r_id == dr.ToInt("r_id", true));

                        if( res != null)
                        {
                            DResultDto oldData = result.Clone(result);
                            oldData.Status = eStatus.Updated;

                            res.Status = eStatus.Updated;
                            res.r_dtresultin = result.r_dtresultin;
                            res.r_resultinby = result.r_resultinby;
                            res.r_status = result.r_status;
                            res.r_dtverified = result.r_dtverified;
                            res.r_verifiedby = result.r_verifiedby;
                            res.r_resultinfrom = result.r_resultinfrom;
                            res.r_raw = result.r_raw;
                            res.r_range = result.r_range;
                            res.r_refflag= result.r_refflag;

                        }
                    }

                    // A newly added result is also appended to the Results list of every order
                    // named in its testlist.
                    if (result.Status == eStatus.Added)
                    {
                        string addedtestlist = dr.ToDbString("testlist");

                        string[] lists = addedtestlist.Split('|');

                        foreach(string items in lists)
                        {
                            int testid= Convert.ToInt32(items);
                            OrderDto order = m_SampleDto.SampleOrders.Find(o => o.o_testid == testid);
                            order.Results.Add(result);
                        }

                    }
                    // highlight result in cupmatrix for this cup
                    foreach (CupDto newcup in m_SampleDto.cuplist)
                    {
                        // Cup results are matched by cr_idx. A match takes the grid's status, flag
                        // and range, and its cup becomes "S" and Updated.
                        CresultsDto cres = newcup.crlist.Find(c => c.cr_idx == dr.ToInt("cr_idx", true));

                        if (cres != null)
                        {
                            cres.cr_rstatus = dr.ToDbString("r_status");
                            cres.cr_resflag = dr.ToDbString("rts_code");
                            cres.cr_refrng = dr.ToDbString("Reference Range");

                            if (cres.Status == eStatus.Unchanged) cres.Status = eStatus.Updated;
                            newcup.Status = eStatus.Updated;
                            newcup.cup_status = "S";

                            // if result is validated then set the container status to cont_dtverified
                            if (result.r_status == "V")
                            {
                                var cont = m_SampleDto.containerList.Find(c => c.cont_idx == newcup.container.cont_idx);
                                cont.cont_dtverified = t;
                                cont.cont_byverified = QSCommonEnv.mUID;

                                if (cont.Status == eStatus.Unchanged) cont.Status = eStatus.Updated;

                            }



                        }
                        else
                        {
                            // In a cup that does not hold this cr_idx, a non-deleted cup result
                            // with the same cr_rsid is marked Deleted.
                            CresultsDto delcr = newcup.crlist.Find(c => c.cr_rsid == dr.ToInt("cr_rsid", true) && c.cr_rstatus != "D");

                            if (delcr != null)
                            {
                                delcr.Status = eStatus.Deleted;
                            }
                        }
                    }


                }
            }

            bool prelims = false;

            // Row 0 of fg_Tests is the header. One checked prelim row is enough to set prelims.
            for (int i = 1; i < this.fg_Tests.Rows.Count; i++)
            {
                if ((bool)fg_Tests.Rows[i]["prelim"])
                {
                    prelims = true;
                    break;
                }
            }

            foreach (CupDto cup in m_SampleDto.cuplist)
            {
                // Cups left with no non-deleted results are queued and removed after the
                // critical-call step.
                var updates = cup.crlist.FindAll(cr => cr.Status != eStatus.Deleted);

                if (updates.Count == 0)
                {
                    cupsToDelete.Add(cup);
                }
                else
                {
                    var outstanding = cup.crlist.FindAll(ct =>
                    {
                        // C, O, R and S count as outstanding. A cup with none of them is finished.
                        if (ct.cr_rstatus == "C" || ct.cr_rstatus == "O" || ct.cr_rstatus == "R" || ct.cr_rstatus == "S")
                        {
                            return true;
                        }
                        return false;
                    }
                    );
                    if (outstanding.Count == 0)
                    {
                        // With a reference lab, a finished cup is set to "V". Without one, a cup
                        // holding validated results is marked Deleted unless some test is
                        // preliminary.
                        if (this.m_HasReferenceLab)
                        {
                            cup.cup_status = "V";
                            cup.Status = eStatus.Updated;
                        }
                        else
                        {
                            var prelim = cup.crlist.FindAll(cr => cr.cr_rstatus == "V");

                            if (prelim.Count > 0 && (prelims == false))
                            {
                                cup.Status = eStatus.Deleted;
                            }
                        }
                    }
                }
            }

            // deal with s_critical
            this.m_Criticals.Clear();

            // Criticals are taken from results updated and validated in this save whose stored
            // flag is "CH" or "CL".
            foreach (DResultDto result in m_SampleDto.resultList)
            {
                if ((result.Status == eStatus.Updated) && (result.r_status == "V"))
                {
                    if ((result.r_refflag == "CH") || (result.r_refflag == "CL"))
                    {
                        m_Criticals.Add(result);
                    }
                }
            }

            CriticalCallDto ccd = null;
            if (m_Criticals.Count > 0)
            {
                // An existing critical-call record for this sample, container and facility is
                // reused; otherwise a new one is built from the patient and sample.
                ccd = CriticalCallModel.ReadBySidContainer(m_SampleDto.s_id, m_CurrentCupDto.cup_containerid, m_PatientDto.pt_facility);

                if (ccd == null)
                {
                    ccd = new CriticalCallDto()
                    {
                        containerid = m_CurrentCupDto.cup_containerid,
                        sid = m_SampleDto.s_id,
                        mrn = m_PatientDto.pt_mrn,
                        facility = m_PatientDto.pt_facility,
                        reflocation = m_SampleDto.s_orderlocation
                    };
                }

                foreach (DResultDto itm in m_Criticals)
                {
                    ResultInfo rd = ResultInfo.returnDisplayableResult(itm.r_rsid, itm.r_raw, itm.r_refflag, QSCommonEnv.Facility, this.m_deviceid);
                    // Results are matched by name, so a critical already on the record is not
                    // added a second time.
                    CriticalResultsDto crd = ccd.results.Find(r => r.r_name == itm.rs_name);
                    if (crd == null)
                    {
                        CriticalResultsDto insertCRD = new CriticalResultsDto()
                        {
                            r_name = itm.rs_name,
                            r_value = rd.sResult,
                            r_flag = itm.r_refflag
                        };
                        ccd.results.Add(insertCRD);
                    }
                }

                // The call record is saved before the prompt. The prompt only appears when a
                // notification setup exists for the order location.
                CriticalCallModel.InsertOrUpdate(ccd);
                var np = CriticalNotificationModel.ReadByLocation(ccd.reflocation, m_PatientDto.pt_facility);
                if (np != null)
                {
                    DialogResult dr = MessageBox.Show("You have some Critical results, do you wish to call result in now?", "Warning", MessageBoxButtons.YesNo);

                    if (dr == DialogResult.Yes)
                    {
                        dCallCriticals critical = new dCallCriticals(ccd);
                        critical.ShowDialog();
                    }
                }
            }

            // delete cups that have no results
            foreach (CupDto delcup in cupsToDelete)
            {
                string delquery = "Delete From cups where cup_idx = " + delcup.cup_idx.ToString();
                ph.genericNonQuery(delquery);

                m_SampleDto.cuplist.Remove(delcup);
            }

            // Orders already 'D' keep their status.
            foreach (OrderDto o in m_SampleDto.SampleOrders)
            {
                if (o.o_status == "D")
                {
                    // no need to do anything
                }
                else
                {
                    // if there are no quarantined results
                    var notV = o.Results.Find(s => s.r_status != "V" && s.r_status!="D");
                    if (notV == null)
                    {
                        o.o_status = "V";
                        o.Status = eStatus.Updated;
                    }
                    else
                    {
                        // if there are no results then leave the status alone
                        var S = o.Results.Find(s => s.r_status == "S");
                        if (S != null)
                        {
                            o.o_status = "S";
                            o.Status = eStatus.Updated;
                        }
                    }

                }
            }

            // The whole sample graph is written in one call, together with the Preliminary
            // checkbox state. The flag and the Save button are cleared only after this returns.
            xLab.Common.SampleModel.UpdateSample(m_SampleDto, QSCommonEnv.Facility, true, this.ckb_Preliminary.Checked);
            cupResultsChanged = false;
            this.btn_SaveCupResults.Visible = false;

            // Reflex out results
            Functions fx = new Functions(QSCommonEnv.Facility);

            // Reflex rules run on the saved sample, and then the sample lock is released.
            fx.selectReflex(m_PatientDto, m_VisitDto, m_SampleDto, (int)QSCommonEnv.Facility, true);
            this.UnLockSample();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// With newCR, a clone of localCresult is added to the cup as a 'D' result with a null
        /// r_id, so it is stored as a new row. The grid values are then written to localCresult,
        /// not to the clone.
        /// </summary>
        void addResults(CupDto thisCup, CresultsDto localCresult, DataRow dr, bool newCR)
        {
            CresultsDto thisCresult = localCresult;
            if (newCR)
            {
                thisCresult = CupModel.Clone(localCresult);
                thisCresult.resultdata.r_id = null; //else in new CR it will use the existing id
                thisCresult.resultdata.r_dtresultin = DateTime.Now;
                thisCresult.resultdata.r_resultinby = QSCommonEnv.mUID;
                thisCresult.resultdata.r_status = "D";
                thisCresult.cr_rstatus = "D";
                thisCup.crlist.Add(thisCresult);
            }

            // Results whose source is "I" keep their source and result-in stamp. Any other source
            // is relabelled "M" and restamped now.
            if (localCresult.resultdata.r_resultinfrom != "I")
            {
                localCresult.resultdata.r_resultinfrom = "M";
                localCresult.resultdata.r_dtresultin = DateTime.Now;
                localCresult.resultdata.r_resultinby = QSCommonEnv.mUID;
            }

            localCresult.resultdata.r_raw = dr.ToDbString("r_raw");
            localCresult.resultdata.r_refflag = th.returnCode4DispFlag(dr["Flag"].ToString());
            localCresult.resultdata.r_range = dr["Reference Range"].ToString();
            localCresult.resultdata.r_comment = dr["Result Comment"].ToString();
            // Objects in Added state stay Added, so they are still inserted instead of updated.
            if (localCresult.resultdata.Status != eStatus.Added) localCresult.resultdata.Status = eStatus.Updated;
            localCresult.cr_comment = dr["Result Comment"].ToString();
            localCresult.cr_raw = dr["r_raw"].ToString();
            localCresult.cr_resflag = th.returnCode4DispFlag(dr["Flag"].ToString());
            localCresult.cr_refrng = dr["Reference Range"].ToString();
            if (localCresult.Status != eStatus.Added) localCresult.Status = eStatus.Updated;
            // A ticked Validate cell gives 'V' with a verification stamp; otherwise the result is
            // saved as 'S'.
            if (dr["Validate"].Equals(true))
            {
                localCresult.resultdata.r_status = "V";
                localCresult.cr_rstatus = "V";
                localCresult.resultdata.r_dtverified = DateTime.Now;
                localCresult.resultdata.r_verifiedby = QSCommonEnv.mUID;
            }
            else
            {
                localCresult.resultdata.r_status = "S";
                localCresult.cr_rstatus = "S";
            }
        }

        void addCommentToQCR(QcResultsDto thispoint, string type, string cmt)
        {
            // The text is split on '\r' and '\n' separately, so "a\r\nb" yields "a", "" and "b".
            // Each part, including the empty one, becomes its own manual comment with the given
            // status.
            string[] comments = cmt.Split(new char[] { '\r', '\n' });
            foreach (string line in comments)
            {
                QcCommentsDto c = new QcCommentsDto();
                c.qcc_comment = line;
                c.qcc_user = QSCommonEnv.mUID;
                c.qcc_status = type;
                c.qcc_type = xLab.Enums.QACommentType.Manual;
                c.qcc_dt = DateTime.Now;

                thispoint.comments.Add(c);
            }
        }

        void SaveQC()
        {

            // No QC results table means no QC cup is loaded, so nothing is saved and
            // QCcupResultsChanged is left as it is.
            if (dsQCResults.Tables["qcr"] == null) return;

            QcCresultsDto thispoint = null;

            // Row 0 is the header. Any Changed value other than boolean false, including DBNull,
            // counts as changed.
            for (int i = 1; i < fg_QCResults.Rows.Count; i++)
            {
                // The flag is read from grid row i, as the values are, since a sort of the grid
                // leaves the DataTable's rows in their old order.
                if (!(fg_QCResults.Rows[i]["Changed"]).Equals(false))
                {
                    // The grid row is matched to the cup's point by qccr_id, and its edited values
                    // are copied onto that point.
                    thispoint = currentQCCup.qcrlist.Find(r => r.qccr_id == Convert.ToInt32(fg_QCResults.Rows[i]["qccr_id"]));
                    thispoint.qccr_result = fg_QCResults.Rows[i]["Result"].ToString();
                    thispoint.qccr_dtrun = Convert.ToDateTime(fg_QCResults.Rows[i]["Run Date Time"]);
                    thispoint.qccr_sd = fg_QCResults.Rows[i]["SD"].ToString();
                    thispoint.qccr_wg = fg_QCResults.Rows[i]["Westgard"].OtoString();
                    thispoint.qccr_comments = fg_QCResults.Rows[i]["Comment"].OtoString();
                    // An accepted or rejected point becomes a new QC result saved at once with
                    // status "A" or "O", and the point itself is marked Deleted.
                    if ((fg_QCResults.Rows[i]["Accept"]).Equals(true) || (fg_QCResults.Rows[i]["Reject"]).Equals(true))
                    {
                        QcResultsDto newResult = new QcResultsDto();

                        newResult.qcr_dtrun = thispoint.qccr_dtrun;
                        newResult.qcr_instid = currentQCCup.qcc_instid;
                        newResult.qcr_qcmid = currentQCCup.qcc_qcmid;
                        newResult.qcr_result = thispoint.qccr_result;
                        newResult.qcr_rsid = thispoint.qccr_rsid;
                        newResult.qcr_sd = thispoint.qccr_sd;
                        newResult.qcr_wgviol = thispoint.qccr_wg;
                        newResult.qcr_user = QSCommonEnv.mUID;

                        // Comments are attached only when the point carries comment text, with the
                        // same A/O code as the result.
                        if (thispoint.qccr_comments != string.Empty)
                        {
                            addCommentToQCR(newResult,
                                (fg_QCResults.Rows[i]["Accept"]).Equals(true) ? "A" : "O",
                                thispoint.qccr_comments);
                        }

                        if ((fg_QCResults.Rows[i]["Accept"]).Equals(true))
                        {
                            newResult.qcr_status = "A";
                        }
                        else
                        {
                            newResult.qcr_status = "O";
                        }

                        thispoint.status = eStatus.Deleted;
                        QcResultsModel.saveQCR(newResult);
                    }
                    else
                    {
                        // A point changed but neither accepted nor rejected is kept with status
                        // "E".
                        thispoint.qccr_status = "E";
                        thispoint.status = eStatus.Updated;
                    }
                }
            }

            bool done = true;

            // The cup is done only when every point is Deleted, which is also the case for an
            // empty point list.
            foreach( QcCresultsDto r in currentQCCup.qcrlist)
            {
                if (r.status != eStatus.Deleted)
                {
                    done = false;
                    break;
                }
            }

            if (done) 
            {
                currentQCCup.status = eStatus.Deleted;
                // A finished cup leaves the list, so the last-row bound used by setResultBtn moves
                // back by one.
                lastQCCupRow--; 
            }
            else
            {
                currentQCCup.status = eStatus.Updated;
            }

            // The cup is saved with its points; a Deleted status marks the cup for removal.
            QcCupModel.saveQCCup(currentQCCup);

            QCcupResultsChanged = false;
            return;
        }

    }
}
