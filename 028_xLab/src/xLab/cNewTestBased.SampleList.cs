/*
 * Drives the sample-list side of a workstation screen. getCups queries the workstation's cups that
 * are not in status "O" and whose container has a received date, builds one display row per cup
 * with a result category in ResComposit, and stores the rows as table "AccList" in dsRev.
 * setUpfgSamplelist binds fg_SampleList to that table through a filter built from the
 * result-category and sample-type list boxes, then colours each category cell. Clicking a row
 * releases any earlier lock, locks that row's sample through LockSample, loads the patient, sample
 * and cup into the m_ fields and sets up the detail buttons, so sLock holds at most one sample
 * lock. The download button either sends cups that still have undownloaded results or opens a
 * re-download dialog built from the grid rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Resources;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLab.Common;
using MySql.Data.MySqlClient;
using prineTia.Framework;

namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {

        /// <summary>
        /// What happens depends on the workstation's DownloadType; None and any value not listed do
        /// nothing.
        /// </summary>
        private void download_Click(object sender, EventArgs e)
        {
            switch (m_Workstation.DownloadType)
            {
                case WorkstationDownloadType.DownloadSelection:
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // A cup is sent whole when at least one of its results has cr_dtdwn equal to
                    // DateTime.MinValue; cups whose results all carry a date are skipped.
                    var da = new DownloadAstm(null);
                    tb_Downloading.Text = string.Empty;
                    tb_Downloading.Visible = true;
                    // thisCupList is re-read on each click from cups with status "O", so this
                    // branch works from the database, not from the grid rows.
                    thisCupList = CupModel.ReadWorkstationCups(m_Workstation, "O");
                    foreach (var cup in this.thisCupList)
                    {
                        this.tb_Downloading.Text = "Checking " + cup.cup_id;
                        var c = cup.crlist.Find(cr => cr.cr_dtdwn == DateTime.MinValue);
                        if (c != null)
                        {
                            this.tb_Downloading.Text = "Downloading " + cup.cup_id;
                            da.DownloadCup(cup);
                        }
                    }

                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    tb_Downloading.Visible = false;
                    break;
                case WorkstationDownloadType.Downloadall:
                case WorkstationDownloadType.Automatic:
                    // Downloadall and Automatic open the same dialog with one ReDownload per data
                    // row of the grid as currently filtered; row 0 is the header, so the loop
                    // starts at 1.
                    List<ReDownload> reDownloadList = new List<ReDownload>();
                    for (int i = 1; i < fg_SampleList.Rows.Count; i++)
                    {
                        ReDownload rd = new ReDownload();
                        // The direct casts need each cell to hold exactly that type; cup_idx and
                        // cup_sid are int columns in the table getCups builds.
                        rd.cup_idx = (int)fg_SampleList.Rows[i]["cup_idx"];
                        rd.cup_sid = (int)fg_SampleList.Rows[i]["cup_sid"];
                        rd.Accession = (string)fg_SampleList.Rows[i]["Accession"];
                        rd.Patient = (string)fg_SampleList.Rows[i]["Patient"];
                        rd.DOB = (string)fg_SampleList.Rows[i]["DOB"];
                        rd.Sex = (string)fg_SampleList.Rows[i]["Sex"];
                        rd.Collected = (string)fg_SampleList.Rows[i]["Collected"];
                        rd.ContainerId = (string)fg_SampleList.Rows[i]["Container ID"];
                        rd.Tests = (string)fg_SampleList.Rows[i]["Tests"];
                        reDownloadList.Add(rd);
                    }

                    dReDownload reDown = new dReDownload(reDownloadList);
                    // ShowDialog blocks until the dialog closes, and the grid is not reloaded
                    // afterwards here.
                    reDown.ShowDialog();
                    break;
                case WorkstationDownloadType.None:
                default:
                    break;
            }

        }

        /// <summary>
        /// Always reports no unsaved changes, and as a side effect drops any sample lock this
        /// control holds.
        /// </summary>
        public bool isDirty()
        {
            UnLockSample();
            return false;
        }

        /// <summary>
        /// On success LockAndReadSample fills m_PatientDto, m_SampleDto and sLock through its out
        /// parameters, and the callers read those fields next. On failure the holder's name comes
        /// from sLock.Lockedby, then sLock is set to null so UnLockSample does nothing for a lock
        /// this control never obtained.
        /// </summary>
        private bool LockSample(string accession_)
        {
            if (!LockingModel.LockAndReadSample(accession_, UserModel.FromId(QSCommonEnv.mUID),
                    out m_PatientDto, out m_SampleDto, out this.sLock))
            {
                MessageBox.Show("Sample is being edited by " + uh.readUserName(this.sLock.Lockedby));
                this.sLock = null;
                return false;
            }

            return true;
        }

        private void UnLockSample()
        {
            // A null sLock means no lock is held, so isDirty, getCups and both selection paths can
            // call this at any time, and repeated calls do nothing.
            if (this.sLock == null)
                return;
            LockingModel.releaseLock(sLock);
            // Clearing the field after release stops a later call from releasing the same lock a
            // second time.
            this.sLock = null;

        }

        /// <summary>
        /// Selects a cup from a grid click. A click on the header row (MouseRow 0) or outside the
        /// rows (-1) is ignored, and so is a click on the Tests column; in these cases the current
        /// lock stays untouched.
        /// </summary>
        private void fg_SampleList_MouseUp(object sender, MouseEventArgs e)
        {
            int row_, index;

            row_ = fg_SampleList.MouseRow;
            if (row_ < 1)
                return;
            index = fg_SampleList.MouseCol;
            if (index == fg_SampleList.Cols.IndexOf("Tests"))
            {
                return;
            }

            // Row 1 is the first data row and Rows.Count - 1 the last; these bounds decide the
            // Previous and Next buttons at the end of the method.
            currentCupRow = row_;
            firstCupRow = 1;
            lastCupRow = fg_SampleList.Rows.Count - 1;

            // release any existing locks
            UnLockSample();
            
            int sid = Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_sid"].ToString());
            // The lock is taken on the row's Accession; if it is refused, the method stops with no
            // sample loaded and the previous lock already released.
            if ( !LockSample(fg_SampleList.Rows[currentCupRow]["Accession"].ToString()) )
                return;

            // The facility and previous results are read from the patient and sample that
            // LockSample has just loaded.
            m_FacilityDto = FacilityModel.FromId(m_PatientDto.pt_facility);
            m_PreviousResults = SampleModel.PreviousResults(m_PatientDto.pt_mrn, m_SampleDto.s_accno);
            lb_SelectStatus.Visible = false;
            btn_BatchVerify.Visible = false;
            
            // The cup is matched by cup_idx among the locked sample's cups; if the sample does not
            // contain it, the lock is released so no sample stays locked without a selected cup.
            m_CurrentCupDto = m_SampleDto.cuplist.Find(cup => cup.cup_idx == fg_SampleList.Rows[currentCupRow]["cup_idx"].OtoInt() );
            if (m_CurrentCupDto == null)
            {
                UnLockSample();
                return;
            }
            // m_NewId is reset before setupResultsList builds the result view for the new cup.
            m_NewId = 0;
            setupResultsList();
            cupResultsChanged = false;
            btn_SaveCupResults.Visible = false;
            // Status "U" shows Match instead of Validate All; every other status shows Validate
            // All.
            if (m_CurrentCupDto.cup_status == "U")
            {
                btn_Match.Visible = true;
                btn_ValidateAll.Visible = false;
            }
            else
            {
                btn_Match.Visible = false;
                btn_ValidateAll.Visible = true;
            }
            btn_DeleteCup.Visible = true;
            btn_CallCriticals.Visible = true;
            // Example: with three data rows, selecting row 1 disables Previous, row 3 disables
            // Next, and row 2 enables both.
            if (firstCupRow == currentCupRow)
                btn_Previous.Enabled = false;
            else
                btn_Previous.Enabled = true;
            if (currentCupRow == lastCupRow)
                btn_Next.Enabled = false;
            else
                btn_Next.Enabled = true; 
        }

        /// <summary>
        /// Runs the same lock-and-load steps as the mouse handler for a given grid row, but leaves
        /// m_FacilityDto and the buttons alone. It returns false when the lock is refused or the
        /// cup is missing, and in both cases no lock is left held.
        /// </summary>
        bool SelectCup(int cupRow)
        {
            // release any existing locks
            UnLockSample();

            int sid = Convert.ToInt32(fg_SampleList.Rows[cupRow]["cup_sid"].ToString());
            if( ! LockSample(fg_SampleList.Rows[cupRow]["Accession"].ToString()) )
                return false;

            m_PreviousResults = SampleModel.PreviousResults(m_PatientDto.pt_mrn, m_SampleDto.s_accno);

            m_CurrentCupDto = m_SampleDto.cuplist.Find(cup => cup.cup_idx == fg_SampleList.Rows[cupRow]["cup_idx"].OtoInt());
            if (m_CurrentCupDto == null)
            {
                UnLockSample();
                return false;
            }
            m_NewId = 0;
            return true;
        }

        /// <summary>
        /// Keeps m_Composits and lb_SelectStatus in step: a category is added to both only the
        /// first time it appears, so a category shared by many cups is listed once.
        /// </summary>
        void AddToComposits( string itm_)
        {
            if (m_Composits.Contains(itm_))
                return;
            m_Composits.Add(itm_);
            lb_SelectStatus.Items.Add(itm_);
        }
        /// <summary>
        /// Rebuilds the cup list for the workstation; tab_Control stays hidden while the query and
        /// the per-cup checks run.
        /// </summary>
        private void getCups()
        {
            tab_Control.Visible = false;
            Cursor.Current = Cursors.WaitCursor;
            ShowMedications();
            ShowScreen();
            // Any held lock is released because the cup selection it belongs to is about to be
            // replaced.
            UnLockSample();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            xLabShared.DateTimeHandler dth = new xLabShared.DateTimeHandler();
            // The LEFT JOIN on ctests gives one row per test on a cup, so a cup with three tests
            // appears three times in dt; cups with status 'O' are excluded.
            string strqry = string.Format(@"
SELECT 
ts.ts_code, 
sa.s_accno AS 'Accession', sa.s_id, sa.s_dtcollected, 
ct.ct_tsid,
pt.pt_mrn,CONCAT(pt.pt_lname,',',pt.pt_fname) AS 'patname', pt.pt_dob, pt.pt_sex, pt.pt_facility,
CONCAT(ph.doc_fname,' ', ph.doc_lname) AS 'oDoctor',ph.doc_phone AS 'oPhone',
 cu.*,
 st.st_code
FROM
cups cu
LEFT JOIN ctests ct ON ct.ct_cup = cu.cup_idx
LEFT JOIN teststatic ts ON ts.ts_id = ct.ct_tsid 
LEFT JOIN samples sa ON sa.s_id = cu.cup_sid
LEFT JOIN containerstatic cs ON cs.cs_id = cu.cup_container 
LEFT JOIN sampletype st ON st.st_idx = cs.cs_type 
LEFT JOIN physicians ph ON ph.doc_id = sa.s_orderphysician 
LEFT JOIN visit vs ON vs.v_id = sa.s_visit 
LEFT JOIN patient pt ON pt.pt_mrn = vs.v_ptmrn 
WHERE 
cu.cup_wid ={0} AND cu.cup_status !='O'
", m_Workstation.Id);
            var dt = xLabShared.GenericQuery.DtQuery(strqry);

            dtDisplayCups = new DataTable("AccList");
            dtDisplayCups.Columns.Add("cup_idx", typeof(int));
            dtDisplayCups.Columns.Add("Container ID", typeof(string));
            dtDisplayCups.Columns.Add("Accession", typeof(string));
            dtDisplayCups.Columns.Add("MRN", typeof(string));
            dtDisplayCups.Columns.Add("Patient", typeof(string));
            dtDisplayCups.Columns.Add("Sample Type", typeof(string));
            dtDisplayCups.Columns.Add("Collected", typeof(string));
            dtDisplayCups.Columns.Add("ResComposit", typeof(string));
            dtDisplayCups.Columns.Add("DOB", typeof(string));
            dtDisplayCups.Columns.Add("Sex", typeof(string));
            dtDisplayCups.Columns.Add("Race", typeof(int));
            dtDisplayCups.Columns.Add("Tests", typeof(string));
            dtDisplayCups.Columns.Add("cup_sid", typeof(int));
            dtDisplayCups.Columns.Add("oDoctor", typeof(string));
            dtDisplayCups.Columns.Add("oPhone", typeof(string));
            dtDisplayCups.Columns.Add("pDoctor", typeof(string));
            dtDisplayCups.Columns.Add("pPhone", typeof(string));
            dtDisplayCups.Columns.Add("oDocID", typeof(int));
            dtDisplayCups.Columns.Add("pDocID", typeof(int));
            dtDisplayCups.Columns.Add("batch_verified", typeof(bool));
            dtDisplayCups.Columns.Add("pt_facility", typeof(int));
            // dt2 keeps one row per cup_idx. The row-count check is needed because CopyToDataTable
            // throws on an empty sequence; with no rows, dt2 stays the empty table created above
            // and the loop does nothing.
            if (dt.Rows.Count > 0)
            {
                dt2 = dt.AsEnumerable().Distinct(new xLab.Common.DataRowComparer(new string[] { "cup_idx" })).CopyToDataTable();

            }
            foreach (DataRow dr in dt2.Rows)
            {
                // A cup is listed only when its container row has a received date other than
                // '0001-01-01 00:00:00'; other cups get no display row.
                DataTable dt1 = xLabShared.GenericQuery.DtQuery("SELECT cont_dtReceived FROM container Where cont_idx = " + dr.ToDbString("cup_containerid") + " and cont_dtreceived != '0001-01-01 00:00:00'");
                if (dt1.Rows.Count != 0)
                {
                    DataRow drDisplayCups = dtDisplayCups.NewRow();
                    var cupIdx = "cup_idx=" + Convert.ToInt32(dr["cup_idx"]);
                    // Tests are gathered from this cup's rows, and each ts_id is kept once. Two
                    // distinct tests, for example, give "[A][B]".
                    dt3 = dt.Select(cupIdx).Distinct(new xLab.Common.DataRowComparer(new string[] { "ct_tsid" })).CopyToDataTable();
                    foreach (DataRow t in dt3.Rows)
                    {
                        drDisplayCups["Tests"] += "[" + t["ts_code"] + "]";
                    }

                    drDisplayCups.FromDbItem("cup_sid", Convert.ToInt32(dr["cup_sid"]));
                    drDisplayCups.FromDbItem("cup_idx", Convert.ToInt32(dr["cup_idx"]));
                    drDisplayCups.FromDbItem("Accession", dr["Accession"].ToString());
                    drDisplayCups.FromDbItem("MRN", dr["pt_mrn"].ToString());
                    drDisplayCups.FromDbItem("Patient", dr["patname"].ToString());
                    drDisplayCups.FromDbItem("Sample Type", dr["st_code"].ToString());
                    drDisplayCups.FromDbItem("Collected", dth.convertdbDateTime2str(dr["s_dtcollected"]));
                    drDisplayCups.FromDbItem("DOB", dth.convertdbDate2str(dr["pt_dob"]));
                    drDisplayCups.FromDbItem("Sex", dr["pt_sex"].ToString());
                    drDisplayCups.FromDbItem("oDoctor", dr["oDoctor"].ToString());
                    drDisplayCups.FromDbItem("oPhone", dr["oPhone"].ToString());
                    // pDoctor and pPhone are filled from the same oDoctor and oPhone columns as
                    // the two lines above.
                    drDisplayCups.FromDbItem("pDoctor", dr.ToDbString("oDoctor"));
                    drDisplayCups.FromDbItem("pPhone", dr.ToDbString("oPhone"));
                    drDisplayCups.FromDbItem("batch_verified", false);
                    drDisplayCups.FromDbItem("pt_facility", Convert.ToInt32(dr["pt_facility"]));
                    // Status "U" gives Unmatched, "C" gives No Result, and "V" first sets
                    // Verified. Any status other than "U", "C" and "O" then runs the result check
                    // in the last branch.
                    string status_ = dr["cup_status"].ToString();
                    dr["res_composit"] = "No Result";
                    if(status_ == "V")
                    {
                        drDisplayCups.FromDbItem("ResComposit", "Verified");
                        AddToComposits("Verified");
                    }
                    // This is a separate if, so a "V" cup also reaches the last else. A critical,
                    // abnormal or instrument-error result then replaces "Verified", while the
                    // default case keeps it through the status_ != "V" test.
                    if(status_ == "U")
                    {
                        drDisplayCups.FromDbItem("ResComposit", "Unmatched");
                        AddToComposits("Unmatched");
                    }
                    else if(status_ == "C" || status_ == "O")
                    {
                        drDisplayCups.FromDbItem("ResComposit", "No Result");
                        AddToComposits("No Result");
                    }
                    else
                    {
                        // The cup is reloaded with its results, and CreateResultComposit folds
                        // their range flags into "C", "A", "I" or an empty string. An empty string
                        // falls to default and gives "Results In".
                        CupDto cupDto = CupModel.FromId(dr.ToInt("cup_idx",true),true);
                        switch (CreateResultComposit(cupDto))
                        {
                            case "I":       // instrument error
                                drDisplayCups.FromDbItem("ResComposit", "Instrument Error");
                                AddToComposits("Instrument Error");
                                dr["res_composit"] = "Instrument Error";
                                break;
                            case "CH":      // Critical
                            case "CL":
                            case "C":
                                drDisplayCups.FromDbItem("ResComposit", "Criticals" );
                                AddToComposits("Criticals");
                                dr["res_composit"] = "Criticals";
                                break;
                            case "H":       // Abnormals
                            case "L":
                            case "A":
                                drDisplayCups.FromDbItem("ResComposit", "Abnormals");
                                AddToComposits("Abnormals");
                                dr["res_composit"] = "Abnormals";
                                break;
                            default:        // normal
                                if (status_ != "V")
                                {
                                    drDisplayCups.FromDbItem("ResComposit", "Results In");
                                    AddToComposits("Results In");
                                    dr["res_composit"] = "Results In";
                                }
                                break;
                        }
                    }
                    string strResComp = drDisplayCups["ResComposit"].ToString();

                    // Container ID shows the accession for AccessionNo and cup_id for the other
                    // three listed modes; any other value leaves the cell empty.
                    switch (m_Workstation.ReferenceBy)
                    {
                        case WorkstationRefBy.AccessionNo:
                            drDisplayCups.FromDbItem("Container ID", drDisplayCups["Accession"]);
                            break;
                        case WorkstationRefBy.CubeNo:
                            drDisplayCups.FromDbItem("Container ID", dr["cup_id"]);
                            break;
                        case WorkstationRefBy.Barcode:
                            drDisplayCups.FromDbItem("Container ID", dr["cup_id"]);
                            break;
                        case WorkstationRefBy.Container:
                            drDisplayCups.FromDbItem("Container ID", dr["cup_id"]);
                            break;
                    }

                    dtDisplayCups.Rows.Add(drDisplayCups);
                }
            }

            // The old AccList table is removed before the new one is added, because dsRev cannot
            // hold two tables with the same name; setUpfgSamplelist then binds to the new rows.
            if (dsRev.Tables.Count == 0)
            {
                dsRev.Tables.Add(dtDisplayCups);
            }
            else
            {
                dsRev.Tables.Remove("AccList");
                dsRev.Tables.Add(dtDisplayCups);
            }

            tab_Control.Visible = true;

            // addDownload runs only when at least one cup is listed.
            if ( dtDisplayCups.Rows.Count > 0)
            {
                addDownload();      // add the Download button back on the screen
            }

            // m_dtDisplayCupsClone keeps a separate copy of the rows as built, so later edits to
            // dtDisplayCups do not change it.
            m_dtDisplayCupsClone = dtDisplayCups.Copy();
            Cursor.Current = Cursors.Default;
            setUpfgSamplelist();
        }

        string CreateResultComposit(CupDto cup)
        {
            string rsp = string.Empty;
            var si = SampleModel.ReadRefRangeInfo(cup.cup_sid);
            if (si == null)
                return String.Empty;
            foreach (CresultsDto cr in cup.crlist)
            {
                RangeInfo ri = new RangeInfo()
                {
                    rsid = cr.cr_rsid,
                    value = cr.cr_raw,
                    dob = si.dob,
                    collected = si.collected,
                    sex = si.sex,
                    species = si.species,
                    facility = si.facility,
                    deviceId = m_Workstation.Instrument.inst_devid
                };
                // Results with no raw value are skipped, so a cup whose results are all empty
                // yields an empty string.
                if (string.IsNullOrWhiteSpace(ri.value))
                    continue;

                // The flag is computed from the current raw value, the sample's patient details
                // and the instrument's device id; the stored result flag is not used.
                var rat = DResultsModel.CalculateReferenceRange(ri);
                switch (rat.rflag)
                {
                    case "CL":
                    case "CH":
                        return "C";
                    case "L":
                    case "H":
                    case "A":
                        rsp = "A";
                        break;
                    case "I":
                        rsp = "I";
                        break;
                }
            }
            return rsp;
        }

        /// <summary>
        /// Folds results the same way as CreateResultComposit, but over the flags already stored in
        /// cr_resflag, so no reference-range lookup is needed.
        /// </summary>
        string GetCupResultComposit(int? cupIdx_)
        {
            CupDto cup = CupModel.FromId(cupIdx_, true);
            string rsp = string.Empty;
            foreach(CresultsDto cr in cup.crlist)
            {
                switch(cr.cr_resflag)
                {
                    case "CL":
                    case "CH":
                        return "C";
                    case "L":
                    case "H":
                    case "A":
                        rsp = "A";
                        break;
                    case "I":
                        rsp = "I";
                        break;
                }
            }

            return rsp;
        }

        /// <summary>
        /// Only rebinds and restyles the grid from dsRev; the database is not queried again.
        /// </summary>
        private void RefreshCupList()
        {
           setUpfgSamplelist();
        }
        /// <summary>
        /// Rebinds the grid to AccList through a new DataViewManager whose row filter combines both
        /// list-box filters, then hides internal columns and colours the ResComposit cells.
        /// </summary>
        private void setUpfgSamplelist()
        {
            fg_SampleList.Visible = false;
            csLocation = fg_SampleList.Styles.Add("Location");
            csLocation.BackColor = Color.LightYellow;
            csLocation.ForeColor = Color.Gray;

            string filter = string.Empty;
            // Example: "ResComposit = 'Verified' OR ResComposit='Criticals'" with "[Sample Type] =
            // 'X'" gives "(ResComposit = 'Verified' OR ResComposit='Criticals') AND ([Sample Type]
            // = 'X')". The parentheses keep each OR list together, and an empty filter shows every
            // row.
            if (resCompositFilter != string.Empty)
            {
                filter = string.Format("({0})", resCompositFilter);
            }
            if (sampleTypeFilter != string.Empty )
            {
                if (filter == string.Empty)
                    filter = string.Format("{0}", sampleTypeFilter);
                else
                    filter = string.Format("{0} AND ({1})", filter, sampleTypeFilter);
            }

            dvm = new DataViewManager(dsRev);
            fg_SampleList.AutoResize = true;
            fg_SampleList.ExtendLastCol = true;
            dvm.DataViewSettings["AccList"].RowFilter = filter;
            fg_SampleList.SetDataBinding(dvm, "AccList");

            // These columns stay in the table so code can look them up by name, as the click
            // handlers do with cup_idx and cup_sid, but they are hidden from view.
            fg_SampleList.Cols["cup_idx"].Visible = false;
            fg_SampleList.Cols["cup_sid"].Visible = false;
            fg_SampleList.Cols["Race"].Visible = false;
            fg_SampleList.Cols["oDoctor"].Visible = false;
            fg_SampleList.Cols["pDoctor"].Visible = false;
            fg_SampleList.Cols["oPhone"].Visible = false;
            fg_SampleList.Cols["pPhone"].Visible = false;
            fg_SampleList.Cols["oDocID"].Visible = false;
            fg_SampleList.Cols["pDocID"].Visible = false;
            fg_SampleList.Cols["batch_verified"].Visible = false;

            csAbnormal = fg_SampleList.Styles.Add("Abnormal");
            csAbnormal.BackColor = Color.Yellow;
            csCritical = fg_SampleList.Styles.Add("Critical");
            csCritical.BackColor = Color.Red;
            csCritical.ForeColor = Color.White;
            csInstError = fg_SampleList.Styles.Add("InstError");
            csInstError.BackColor = Color.DeepPink;
            csNormal = fg_SampleList.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;
            csResultsIn = fg_SampleList.Styles.Add("ResultIn");
            csResultsIn.BackColor = Color.Green;
            csResultsIn.ForeColor = Color.White;
            csVerified = fg_SampleList.Styles.Add("Verified");
            csVerified.BackColor = Color.Black;
            csVerified.ForeColor = Color.White;
            csUnmatched = fg_SampleList.Styles.Add("Unmatched");
            csUnmatched.BackColor = Color.Indigo;
            csUnmatched.ForeColor = Color.White;

            int colIdx = fg_SampleList.Cols.IndexOf("resComposit");

            // Row 0 is the header. Each data row's category picks a style, and a value not listed
            // here leaves that cell's style unchanged.
            foreach (Row row_ in fg_SampleList.Rows)
            {
                if( row_.Index == 0)
                    continue;
                switch (fg_SampleList.Rows[row_.Index]["ResComposit"].OtoString())
                {
                    case "No Result":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csNormal);
                        break;
                    case "Results In":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csResultsIn);
                        break;
                    case "Abnormals":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csAbnormal);
                        break;
                    case "Criticals":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csCritical);
                        break;
                    case "Instrument Error":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csInstError);
                        break;
                    case "Verified":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csVerified);
                        break;
                    case "Unmatched":
                        fg_SampleList.SetCellStyle(row_.Index, colIdx, csUnmatched);
                        break;
                }
            }
            fg_SampleList.Visible = true;
            // The critical-call button is hidden after every rebuild; the click handler shows it
            // again once a cup is selected.
            btn_CallCriticals.Visible = false;
        }

        /// <summary>
        /// Builds resCompositFilter as an OR of the selected categories, so selecting Verified and
        /// Criticals gives "ResComposit = 'Verified' OR ResComposit='Criticals'". No selection
        /// clears the filter, and changes are ignored while initializing is set.
        /// </summary>
        private void ResComposit_Changed(object sender, EventArgs e)
        {
            if (initializing)
                return;
            resCompositFilter = string.Empty;
            if (lb_rescomposit.SelectedItems.Count != 0)
            {
                foreach (var i in lb_rescomposit.SelectedItems)
                {
                    if (resCompositFilter == string.Empty)
                        resCompositFilter = string.Format("ResComposit = '{0}'", i as string);
                    else
                        resCompositFilter = string.Format("{0} OR ResComposit='{1}'", resCompositFilter, (i as string));
                }
            }
            setUpfgSamplelist();
        }
        /// <summary>
        /// Uses the same pattern for sample types. The items are DataRowView rows, and their
        /// trimmed st_code is compared with the Sample Type column, which needs brackets because
        /// its name contains a space.
        /// </summary>
        private void lb_SampleType_changed(object sender, EventArgs e)
        {
            if (initializing)
                return;
            sampleTypeFilter = string.Empty;
            if (lb_SampleType.SelectedItems.Count != 0)
            {
                foreach (DataRowView i in lb_SampleType.SelectedItems)
                {
                    if (sampleTypeFilter == string.Empty)
                        sampleTypeFilter = string.Format("[Sample Type] = '{0}'", i.Row["st_code"].ToString().Trim());
                    else
                        sampleTypeFilter = string.Format("{0} OR [Sample Type] = '{1}'", sampleTypeFilter, i.Row["st_code"].ToString().Trim());
                }
            }
            setUpfgSamplelist();
        }
        /// <summary>
        /// Hides the grid and both filter lists; enableCupList shows only the grid again.
        /// </summary>
        private void disableCupList()
        {
            fg_SampleList.Visible = false;
            lb_SampleType.Visible = false;
            lb_rescomposit.Visible = false;
        }
        /// <summary>
        /// Returns the screen to list mode: detail buttons and result group boxes are hidden and
        /// Add Control is shown. The download button comes back for DownloadSelection workstations,
        /// and the batch-verify controls are shown when the facility's batch_validate parameter has
        /// batch_verify true.
        /// </summary>
        private void enableCupList()
        {
            fg_SampleList.Visible = true;
            btn_Back.Visible = false;
            btn_Match.Visible = false;
            btn_Previous.Visible = false;
            btn_Next.Visible = false;
            btn_ValidateAll.Visible = false;
            btn_SaveCupResults.Visible = false;
            btn_AddControl.Visible = true;
            gb_Alpha.Visible = false;
            gb_Image.Visible = false;
            gb_PDF.Visible = false;
            gb_Textural.Visible = false;
            gb_Doctors.Visible = false;
            if (m_Workstation.DownloadType == WorkstationDownloadType.DownloadSelection)
            {
                addDownload();
            }
            var xPD = ParamSysModel.FromType("batch_validate", QSCommonEnv.Facility);
            if( xPD.ParamBool("batch_verify", "true"))
            {
                lb_SelectStatus.Visible = true;
                btn_BatchVerify.Visible = true;
            }
        }

        /// <summary>
        /// Returns a copy of dTable that keeps only the first row for each value of colName, and
        /// the input table is left unchanged. Example: the values 5, 7, 5 keep the first two rows.
        /// Duplicates are collected first and removed afterwards, because removing rows while
        /// enumerating dt.Rows would break the loop.
        /// </summary>
        public DataTable RemoveDuplicateRows(DataTable dTable, string colName)
        {
            Hashtable hTable = new Hashtable();
            ArrayList duplicateList = new ArrayList();

            //Add list of all the unique item value to hashtable, which stores combination of key, value pair.
            //And add duplicate item value in arraylist.
            DataTable dt = dTable.Copy();
            foreach (DataRow drow in dt.Rows)
            {
                // All DBNull values share a single key, so only the first row with a null in
                // colName is kept.
                if (hTable.Contains(drow[colName]))
                    duplicateList.Add(drow);
                else
                    hTable.Add(drow[colName], string.Empty);
            }
 
            //Removing a list of duplicate items from datatable.
            foreach (DataRow dRow in duplicateList)
                dt.Rows.Remove(dRow);
 
            //Datatable which contains unique records will be return as output.
            return dt;
        }
    }
}
