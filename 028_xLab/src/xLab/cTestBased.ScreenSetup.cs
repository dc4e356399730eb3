/*
 * Builds and drives the cup list and results screens of this workstation control. getCups reads
 * every cup on the workstation whose status is not 'O', with its sample, patient, physician and
 * test rows. It collapses these into one "AccList" row per cup, holding a bracketed test list and
 * a composite result state, and stores that table in dsRev. setUpfgSamplelist then binds
 * fg_SampleList to dsRev through a fresh DataViewManager, using the row filters that the two
 * list-box handlers build. Choosing a cup goes through setupResultsList to either the re-run
 * comparison grid or the normal results grid, and the enable/disable helpers switch which controls
 * are shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MySql.Data.MySqlClient;
using prineTia.Framework;
using prineTia;
using CommonLib;
using xLabShared;

namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {
        #region Screen setup

        /// <summary>
        /// Rebuilds the "AccList" table from the database, swaps it into dsRev, and rebinds the
        /// sample grid with whatever filters are currently selected.
        /// </summary>
        private void getCups()
        {
            // Always make the tab control hidden
            tab_Control.Visible = false;
            Cursor.Current = Cursors.WaitCursor;

            ShowMedications();
            ShowScreen();

            UnLockSample();
            DataTable dtCups = new DataTable();
            DataTable dtTemp = new DataTable();
            DateTimeHandler dth = new DateTimeHandler();

            // The ctests/teststatic joins return one row per test on a cup, so a cup ordered for
            // two tests comes back as two rows that differ only in ct_tsid and ts_code.
            string query = string.Format(@"
SELECT
    cup_idx, cup_id, cup_seq, cup_traycup, cup_status, cup_sid, st_code,
    s_accno AS 'Accession', s_id, s_dtcollected, pt_mrn,
    CONCAT(pt_lname,',',pt_fname) As 'patname', pt_dob, pt_sex, CONCAT(doc_fname,' ', doc_lname) As 'oDoctor',
    doc_phone As 'oPhone', ts_code, pt_primaryphysician, ct_tsid
FROM                    
    cups
LEFT JOIN samples ON s_id = cup_sid
LEFT JOIN containerstatic ON cs_id = cup_container
LEFT JOIN sampletype ON st_idx = cs_type
LEFT JOIN physicians ON doc_id = s_orderphysician
LEFT JOIN visit ON v_id = s_visit
LEFT JOIN patient ON pt_mrn = v_ptmrn
LEFT JOIN ctests ON ct_cup = cup_idx
LEFT JOIN teststatic ON ts_id = ct_tsid
WHERE
    cup_wid = {0}
AND
    cup_status !='{1}'
", thisWorkstation.w_id.Get(), "O");
            // The location clause is appended after the WHERE block, so it is ANDed with the
            // workstation and status conditions; with no location set, cups from every order
            // location are listed.
            if (globalData.Location != null)
            {
                query = string.Format("{0} AND s_orderlocation = {1}", query, globalData.Location);
            }



            // dtTemp keeps every per-test row, because the loop below searches it again to gather
            // each cup's test codes.
            dtTemp = ph.genericDtQuery(query);

            // The table name "AccList" is the key that dsRev.Tables.Remove, DataViewSettings and
            // SetDataBinding all use, so it must stay the same everywhere.
            DataTable dtFili = new DataTable("AccList");
            dtFili.Columns.Add("cup_idx", typeof(int));
            dtFili.Columns.Add("Container ID", typeof(string));
            dtFili.Columns.Add("Accession", typeof(string));
            dtFili.Columns.Add("MRN", typeof(string));
            dtFili.Columns.Add("Patient", typeof(string));
            dtFili.Columns.Add("Sample Type", typeof(string));
            dtFili.Columns.Add("Collected", typeof(string));
            dtFili.Columns.Add("ResComposit", typeof(string));
            dtFili.Columns.Add("DOB", typeof(string));
            dtFili.Columns.Add("Sex", typeof(string));
            dtFili.Columns.Add("Race", typeof(int));
            dtFili.Columns.Add("Tests", typeof(string));
            dtFili.Columns.Add("cup_sid", typeof(int));
            // Doctor
            dtFili.Columns.Add("oDoctor", typeof(string));
            dtFili.Columns.Add("oPhone", typeof(string));
            dtFili.Columns.Add("pDoctor", typeof(string));
            dtFili.Columns.Add("pPhone", typeof(string));
            dtFili.Columns.Add("oDocID", typeof(int));
            dtFili.Columns.Add("pDocID", typeof(int));

            // Keeps the first row for each cup_idx, so the loop below visits each cup once.
            dtCups = RemoveDuplicateRows(dtTemp, "cup_idx");

            foreach (DataRow row in dtCups.Rows)
            {
                DataRow newRow = dtFili.NewRow();
                string filter = "cup_idx=" + Convert.ToInt32(row["cup_idx"]);
                // Gathers all of this cup's test rows. For tests GLU and NA, Tests becomes
                // "[GLU][NA]", because the DBNull start value concatenates as an empty string. A
                // cup with no tests gets "[]" from its single null ts_code row.
                DataRow[] mytests = dtTemp.Select("cup_idx = " + Convert.ToInt32(row["cup_idx"]));
                foreach (DataRow test in mytests)
                {
                    newRow["Tests"] = newRow["Tests"] + "[" + test["ts_code"] + "]";
                }

                newRow["cup_sid"] = Convert.ToInt32(row["cup_sid"]);
                newRow["cup_idx"] = Convert.ToInt32(row["cup_idx"]);
                newRow["Accession"] = row["Accession"].ToString();
                newRow["MRN"] = row["pt_mrn"].ToString();
                newRow["Patient"] = row["patname"].ToString();
                newRow["Sample Type"] = row["st_code"].ToString();
                newRow["Collected"] = dth.convertdbDateTime2str(row["s_dtcollected"], false);
                newRow["DOB"] = dth.convertdbDate2str(row["pt_dob"]);
                newRow["Sex"] = row["pt_sex"].ToString();
                newRow["oDoctor"] = row["oDoctor"].ToString();
                newRow["oPhone"] = row["oPhone"].ToString();
                // The primary physician is looked up in the in-memory physicianList, not in the
                // query. If the id is null or not in that list, pDoctor and pPhone stay empty.
                if (row["pt_primaryphysician"] != DBNull.Value)
                {
                    var doc = physicianList.Find(ph => ph.doc_id.Get() == Convert.ToInt32(row["pt_primaryphysician"]));
                    if (doc != null)
                    {
                        newRow["pDoctor"] = doc.doc_fname.Get() + " " + doc.doc_lname.Get();
                        newRow["pPhone"] = doc.doc_phone.Get();
                    }
                }
                // Sets the starting state from the cup status alone: 'U' is unmatched, 'C' and 'O'
                // have no result, and any other status counts as results in. The flag scan below
                // may then override this.
                switch (row["cup_status"].ToString())
                {
                    case "U":
                        newRow["ResComposit"] = UNMATCHED;
                        break;
                    
                    case "C":
                    case "O":
                        newRow["ResComposit"] = NORESULT;
                        break;

                    default:
                        newRow["ResComposit"] = RESULTSIN;
                        break;
                }
                // DO worst flag
                string q = "SELECT DISTINCT r_refflag FROM cresults LEFT JOIN results ON r_id = cr_rid WHERE cr_cup =" +
                           row["cup_idx"];
                DataTable res = ph.genericDtQuery(q);
                string val = newRow["ResComposit"].ToString();
                foreach (DataRow flag in res.Rows)
                {
                    if ((flag["r_refflag"].ToString().ToUpper() == "CH") ||
                        (flag["r_refflag"].ToString().ToUpper() == "CL"))
                    {
                        val = CRITICAL;
                        break;
                    }
                    if ((flag["r_refflag"].ToString().ToUpper() == "L") ||
                        (flag["r_refflag"].ToString().ToUpper() == "H") ||
                        (flag["r_refflag"].ToString() == "A"))
                    {
                        if (val != CRITICAL)
                            val = ABNORMAL;
                        continue;
                    }
                    if (flag["r_refflag"].ToString() == "I")
                    {
                        if (val != CRITICAL)
                            val = INSTERR;
                        continue;
                    }
                }
                newRow["ResComposit"] = val;
                
                // The visible container identifier follows the workstation's reference mode.
                // Accession mode shows the accession number, the barcode, CID and rack modes show
                // cup_id, and any other mode leaves the column empty.
                switch (thisWorkstation.w_referenceby)
                {
                    case WorkstationRefBy.ACCESSION:
                        newRow["Container ID"] = newRow["Accession"];
                        break;
                    case WorkstationRefBy.BARCODE:
                        newRow["Container ID"] = row["cup_id"];
                        break;
                    case WorkstationRefBy.CID:
                        newRow["Container ID"] = row["cup_id"];  
                        break;
                    case WorkstationRefBy.RACK:
                        newRow["Container ID"] = row["cup_id"];
                        break;
                }
                

                
                dtFili.Rows.Add(newRow);
            }

            // Replaces the previous AccList instead of adding a second one. A DataSet cannot hold
            // two tables with the same name, so adding again would throw.
            if (dsRev.Tables.Count == 0)
            {
                dsRev.Tables.Add(dtFili);
            }
            else
            {
                dsRev.Tables.Remove("AccList");
                dsRev.Tables.Add(dtFili); 
            }

            tab_Control.Visible = true;
            
            // The download and label-print options are added only when at least one cup was
            // listed.
            if (dtFili.Rows.Count > 0)
            {
                addDownload();
                addLabelPrint();
            }

            Cursor.Current = Cursors.Default;
            setUpfgSamplelist();
        }

        /// <summary>
        /// Joins the two list-box filters into one RowFilter. For example, with both set it becomes
        /// "(ResComposit = 'A' OR ResComposit='B') AND ([Sample Type] = 'U')", and with neither set
        /// the filter is empty, which shows every row.
        /// </summary>
        private void setUpfgSamplelist()
        {
            string filter = String.Empty;
            if (resCompositFilter != String.Empty)
                filter = String.Format("({0})",  resCompositFilter);

            if (sampleTypeFilter != String.Empty)
            {
                if(filter == String.Empty)
                    filter = String.Format("{0}", sampleTypeFilter);
                else
                    filter = String.Format("{0} AND ({1})", filter, sampleTypeFilter);    
            }
                
            // A new DataViewManager is built over dsRev on every call, so the grid always binds to
            // the current AccList table with the current filter.
            dvm = new DataViewManager(dsRev);
            fg_SampleList.AutoResize = true;
            fg_SampleList.ExtendLastCol = true;
            dvm.DataViewSettings["AccList"].RowFilter = filter;
            fg_SampleList.SetDataBinding(dvm, "AccList");
            // These AccList columns hold keys and doctor details that other code reads from the
            // grid, so they stay bound but are hidden.
            fg_SampleList.Cols["cup_idx"].Visible = false;
            fg_SampleList.Cols["cup_sid"].Visible = false;
            fg_SampleList.Cols["Race"].Visible = false;
            fg_SampleList.Cols["oDoctor"].Visible = false;
            fg_SampleList.Cols["pDoctor"].Visible = false;
            fg_SampleList.Cols["oPhone"].Visible = false;
            fg_SampleList.Cols["pPhone"].Visible = false;
            fg_SampleList.Cols["oDocID"].Visible = false;
            fg_SampleList.Cols["pDocID"].Visible = false;
            // Setup cup styles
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
            int rescompLoc = fg_SampleList.Cols.IndexOf("resComposit");
            // Grid row 0 is the fixed header, so each grid row from 1 is styled from its own value.
            for (int i = 1; i < fg_SampleList.Rows.Count; i++)
            {
                // Colours only the composite result cell of each row. Values with no matching case
                // here, such as UNMATCHED, keep the grid's default style.
                switch (Convert.ToString(fg_SampleList.Rows[i]["ResComposit"]))
                {
                    case NORESULT:
                        fg_SampleList.SetCellStyle(i, rescompLoc, csNormal);
                        break;
                    case RESULTSIN:
                        fg_SampleList.SetCellStyle(i, rescompLoc, csNormal);
                        break;
                    case ABNORMAL:
                        fg_SampleList.SetCellStyle(i, rescompLoc, csAbnormal);
                        break;
                    case CRITICAL:
                        fg_SampleList.SetCellStyle(i, rescompLoc, csCritical);
                        break;
                    case INSTERR:
                        fg_SampleList.SetCellStyle(i, rescompLoc, csInstError);
                        break;
                }    
            }
        }

        /// <summary>
        /// Skipped while the control is initializing, so populating the list box does not rebind
        /// the grid. Otherwise it rebuilds the OR chain from the selected strings, for example
        /// "ResComposit = 'X' OR ResComposit='Y'", and with nothing selected it clears the filter.
        /// </summary>
        private void ResComposit_Changed(object sender, EventArgs e)
        {
            if (initializing)
                return;
            resCompositFilter = string.Empty;
            if (lb_rescomposit.SelectedItems.Count != 0)
            {
                foreach (var obj in lb_rescomposit.SelectedItems)
                {
                    if (resCompositFilter == string.Empty)
                        resCompositFilter = String.Format("ResComposit = '{0}'", obj as string);
                    else
                        resCompositFilter = String.Format("{0} OR ResComposit='{1}'", resCompositFilter, obj as string);
                }
            }
            setUpfgSamplelist();
        }

        /// <summary>
        /// The sample type items are DataRowView rows, and the filter uses their trimmed st_code.
        /// The column name needs square brackets because "Sample Type" contains a space. With
        /// nothing selected the filter is cleared.
        /// </summary>
        private void lb_SampleType_changed(object sender, EventArgs e)
        {
            if (initializing)
                return;
            sampleTypeFilter = string.Empty;
            if (lb_SampleType.SelectedItems.Count != 0)
            {
                foreach (DataRowView obj in lb_SampleType.SelectedItems)
                {
                    if (sampleTypeFilter == string.Empty)
                        sampleTypeFilter = String.Format("[Sample Type] = '{0}'", obj.Row["st_code"].ToString().Trim());
                    else
                        sampleTypeFilter = String.Format("{0} OR [Sample Type] = '{1}'", sampleTypeFilter,
                            obj.Row["st_code"].ToString().Trim());
                }
            }
            setUpfgSamplelist();
        }

        /// <summary>
        /// Hides the cup list together with both filter list boxes while a single cup's results are
        /// on screen.
        /// </summary>
        private void disableCupList()
        {
            fg_SampleList.Visible = false;
            lb_SampleType.Visible = false;
            lb_rescomposit.Visible = false;
        }

        /// <summary>
        /// Returns to the cup list view by hiding every results-view button and group box. This
        /// method shows only the grid, not the two filter list boxes.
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

            // On polling workstations the download option is added again when returning to the
            // list, because enableResultList removes it.
            if (thisWorkstation.w_type == WorkstationDownloadType.POLL)
                addDownload();
        }


        /// <summary>
        /// Works on a copy, so the caller's table is not changed, and keeps the first row for each
        /// value of colName. Values are compared as boxed objects in the Hashtable, so all rows
        /// holding DBNull share one key and only the first of them survives. Duplicates are
        /// collected first and removed after the scan, because removing rows while enumerating the
        /// collection would throw.
        /// </summary>
        public DataTable RemoveDuplicateRows(DataTable dTable, string colName)
        {
            Hashtable hTable = new Hashtable();
            ArrayList duplicateList = new ArrayList();
            //Add list of all the unique itemlookupcode to Hashtable, stirng name and value is the same
            DataTable table = dTable.Copy();
            foreach (DataRow drow in table.Rows)
            {
                if (hTable.Contains(drow[colName]))
                    duplicateList.Add(drow);
                else
                    hTable.Add(drow[colName], string.Empty);
            }
            //Removing a list of duplicate items from datatable
            foreach (DataRow drow in duplicateList)
                table.Rows.Remove(drow);

            return table;
        }

        private void EnableNavButtons()
        {
            btn_Back.Visible = true;
            btn_Previous.Visible = true;
            btn_Next.Visible = true;
        }

        /// <summary>
        /// Switches to the single-cup results view. The container and patient boxes are shown but
        /// disabled, so they act as read-only headers.
        /// </summary>
        private void enableResultList()
        {
            removeDownload();
            fg_Results.Visible = true;
            btn_Back.Visible = true;
            btn_Previous.Visible = true;
            btn_Next.Visible = true;
            btn_DeleteCup.Visible = true;
            lb_Tests.Visible = true;
            tb_currentContainer.Visible = true;
            tb_currentContainer.Enabled = false;
            tb_CurrentPatient.Visible = true;
            tb_CurrentPatient.Enabled = false;
            btn_ValidateAll.Visible = true;
            setBtnValidateAll();
            btn_AddControl.Visible = false;
            
            // Row 0 is the grid's header, so the first result row is selected only when at least
            // one data row exists.
            if(fg_Results.Rows.Count > 1)
                fg_Results.Select(1, 1);
        }

        /// <summary>
        /// Validate All stays disabled while any result row has r_status 'R'. Otherwise it is
        /// enabled unless some row flagged 'I' has an empty Result Comment. For example, two 'I'
        /// rows where one lacks a comment leave it disabled.
        /// </summary>
        private void setBtnValidateAll()
        {
            string flt = "r_status = 'R'";
            DataRow[] foundRows = dsResults.Tables["Results"].Select("r_status = 'R'");
            if (foundRows.Length != 0)
            {
                btn_ValidateAll.Enabled = false;
            }
            else
            {
                //disables btn_ValidateAll if an instrument result is not accompanied by a Result Comment
                foundRows = dsResults.Tables["Results"].Select("Flag = 'I'");
                if (foundRows.Length == 0)
                {
                    btn_ValidateAll.Enabled = true;
                    return;
                }

                for (int i = 0; i < foundRows.Length; i++)
                {
                    if (string.IsNullOrEmpty(foundRows[i]["Result Comment"].ToString()))
                    {
                        btn_ValidateAll.Enabled = false;
                        return;
                    }
                }
                btn_ValidateAll.Enabled = true;
            }
        }

        /// <summary>
        /// Hides and clears the results view. It also resets ignoreResultCommentLeave so the next
        /// cup starts with that flag off.
        /// </summary>
        private void disableResultsList()
        {
            fg_Results.Visible = false;
            clearFgResults();
            btn_Back.Visible = false;
            btn_Previous.Visible = false;
            btn_Next.Visible = false;
            btn_DeleteCup.Visible = false;
            lb_Tests.Visible = false;
            tb_currentContainer.Visible = false;
            ignoreResultCommentLeave = false;
            gb_ResultCmt.Visible = false;
            gb_Textural.Visible = false;
            gb_Alpha.Visible = false;
            gb_Doctors.Visible = false;
            tb_CurrentPatient.Visible = false;
            btn_ValidateAll.Visible = false;
        }

        /// <summary>
        /// Sets up the results view for the given cup.
        /// </summary>
        /// <param name="cupidx"></param>
        private void setupResultsList(int cupidx)
        {
            // On analyzer workstations, a cup with any result in rerun status 'R' opens the run
            // comparison grid instead of the normal results grid. In every branch, dsResultsSetup
            // runs first, because both views read dsResults.
            if (thisWorkstation.instrument.inst_wstype == WorkstationType.ANALYZER)
            {
                // go grab the list of results for cup and see if any have retest as true. 
                Cup cup = thisSample.cuplist.Find(c => c.cup_idx.Get() == cupidx);
                cresults reruns = cup.crlist.Find(cr => cr.cr_rstatus.Get() == "R");
                if (reruns != null)
                {
                    dsResultsSetup(cupidx);
                    setupReRun(cupidx);
                }
                else 
                {
                    dsResultsSetup(cupidx);
                    // Screen update. 
                    setupResults(cupidx);
                }
            }
            else
            {
                dsResultsSetup(cupidx);
                // Screen update. 
                setupResults(cupidx);
            }
        }

        /// <summary>
        /// Lays out one block of three columns (Result, Flg, Ref Range) per run, where a run is a
        /// group of this cup's results sharing the same r_dtresultin. Column 1 holds the analyte
        /// and column 2 the units. Two header rows are used: row 0 carries each run's timestamp
        /// merged across its block, and row 1 carries the labels.
        /// </summary>
        private void setupReRun(int cupid)
        {
            btn_AddControl.Visible = false;
            DateTimeHandler dth = new DateTimeHandler();
            currentCup = thisSample.cuplist.Find(cup => cup.cup_idx.Get() == cupid);
            List<cresults> rerunresults = currentCup.crlist.FindAll(cr => cr.cr_rstatus.Get() == "S");
            List<IGrouping<DateTime, cresults>> rerunrunList = currentCup.crlist.GroupBy(z => z.resultdata.r_dtresultin.Get()).ToList();
            // GroupBy keys are distinct, so at most one group has DateTime.MinValue, and removing
            // it inside the loop drops only that group.
            for (int i = 0; i < rerunrunList.Count; i++)
            {
                IGrouping<DateTime, cresults> run = rerunrunList[i];
                if (run.Key == DateTime.MinValue)
                    rerunrunList.Remove(run);
            }
            // With two runs there are 2*3+3 = 9 columns: run 1 uses columns 3 to 5 and run 2 uses
            // columns 6 to 8, which matches the count*3 offsets below.
            fg_ReRun.Cols.Count = (rerunrunList.Count * 3) + 3;
            fg_ReRun.Rows.Count = 2;
            fg_ReRun.Rows.Fixed = 2;
            // merge header
            fg_ReRun.AllowMerging = AllowMergingEnum.Spill;
            fg_ReRun.Rows[0].AllowMerging = true; // only needed if not AllowMerging.Spill
            CellRange range = fg_ReRun.GetCellRange(0, 1, 0, 2);
            range.Data = "Select Run";
            fg_ReRun.Rows[1][1] = "ANALYTE";
            fg_ReRun.Rows[1][2] = "Units";
            int count = 0;
            for (int j = 0; j < rerunrunList.Count; j++)
            {
                count++;
                fg_ReRun.Rows[1][count * 3] = "Result";
                fg_ReRun.Rows[1][(count * 3) + 1] = "Flg";
                fg_ReRun.Rows[1][(count * 3) + 2] = "Ref Range";
            }
            count = 0;
            foreach (IGrouping<DateTime, cresults> cr in rerunrunList)
            {
                count++;
                range = fg_ReRun.GetCellRange(0, count * 3, 0, (count * 3) + 2);
                range.Data = dth.convertdbDateTime2str(cr.Key, true);
                range.Style = csNormal;
                DateTime run = cr.Key;
                if (run != DateTime.MinValue)
                {
                    // Takes the rows of dsResults whose result time equals this run's key, so each
                    // block shows only that run's values.
                    DataTable curResults = dsResults.Tables["Results"].AsEnumerable().Where(r => r.DbToDateTime("r_dtresultin") == cr.Key).CopyToDataTable();
                    int row = 1;
                    

                    foreach (DataRow dr in curResults.Rows)
                    {
                        // Searches column 1 from row 2 downward, case-insensitive and whole-cell,
                        // so the same analyte from different runs lines up on one row. A new row
                        // is appended only for an analyte not yet listed.
                        row = fg_ReRun.FindRow(dr.ToDbString("ANALYTE"), 2, 1, false, true, false);
                        if (row < 0)
                        {
                            fg_ReRun.Rows.Add();
                            row = fg_ReRun.Rows.Count - 1;
                        }
                        fg_ReRun.Rows[row][1] = dr.ToDbString("ANALYTE");
                        fg_ReRun.Rows[row][2] = dr.ToDbString("Units");

                        fg_ReRun.Rows[row][count * 3] = dr.ToDbString("Result");
                        fg_ReRun.Rows[row][(count * 3) + 1] = dr.ToDbString("Flag");
                        fg_ReRun.Rows[row][(count * 3) + 2] = dr.ToDbString("Reference Range");
                    }
                    
                    
                }
                
            }
            fg_ReRun.AllowSorting = AllowSortingEnum.None;
            fg_ReRun.AllowFiltering = false;
            fg_ReRun.AutoSizeCols();
            // Resets selectedRun to -1 before the run selection events are enabled.
            selectedRun = -1;
            disableCupList();
            enableFGResultsRunEvents();
            // The header text is read from fg_SampleList at currentCupRow, so that row must
            // already point at the chosen cup.
            tb_currentContainer.Text = string.Format("Container:{0} Lab#:{1} Sample Type:{2}", fg_SampleList.Rows[currentCupRow]["Container ID"].ToString(), fg_SampleList.Rows[currentCupRow]["Accession"].ToString(), fg_SampleList.Rows[currentCupRow]["Sample type"].ToString());
            tb_CurrentPatient.Text = string.Format("MRN:{0} Patient:{1} - SEX:{2}, DOB: {3}", fg_SampleList.Rows[currentCupRow]["MRN"].ToString(), fg_SampleList.Rows[currentCupRow]["Patient"].ToString(), fg_SampleList.Rows[currentCupRow]["Sex"].ToString(), fg_SampleList.Rows[currentCupRow]["DOB"].ToString());
            tb_currentContainer.Visible = true;
            tb_CurrentPatient.Visible = true;
            fg_ReRun.Visible = true;
            EnableNavButtons();
        }

        /// <summary>
        /// Sets currentCup and clears addedRows before filling the grid, then swaps the cup list
        /// for the results view and refreshes the screen and medications.
        /// </summary>
        private void setupResults(int cup)
        {
            currentCup = thisSample.cuplist.Find(c => c.cup_idx.Get() == cup);
            addedRows.Clear();
            fillfgResult(cup);
            disableCupList();
            enableResultList();
            ShowScreen();
            ShowMedications();
            
        }

        #endregion

        #region Test List

        /// <summary>
        /// Skipped while the test list is initializing. For each selected test it looks up the
        /// result ids linked to it and ORs them into a filter such as "cr_rsid=5 OR cr_rsid=9".
        /// With no tests selected, the filter stays empty and every result is shown.
        /// </summary>
        private void lb_Tests_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbTestInitialize)
                return;
            testfilter = string.Empty;
            if (lb_Tests.SelectedItems.Count != 0)
            {
                foreach (DataRowView obj in lb_Tests.SelectedItems)
                {
                    string q = string.Format("Select x_rs From xtsrs Where x_ts={0}", Convert.ToInt32(obj.Row[0]));
                    DataTable dtResFilter = new DataTable();
                    // Each selected test opens its own MySQLHelper, which is disconnected in
                    // finally. If the query fails, the error is logged and that test adds nothing
                    // to the filter.
                    MySQLHelper ph = null;
                    try
                    {
                        ph = new MySQLHelper();
                        dtResFilter = ph.dtQuery(q);
                    }
                    catch (Exception ex)
                    {
                        logger.logEvnt(xLogger.ErrorType.ERROR, "WR_testBased", ex.Message.ToString());
                    }
                    finally
                    {
                        if(ph != null)
                            ph.Disconnect();
                    }
                    
                    foreach (
                        DataRow row in dtResFilter.Rows)
                    {
                        if (testfilter == string.Empty)
                            testfilter = String.Format("cr_rsid={0}", Convert.ToInt32(row["x_rs"]));
                        else
                            testfilter = String.Format("{0} OR cr_rsid={1}", testfilter, Convert.ToInt32(row["x_rs"]));
                    }
                }
            }
            // The grid's events are turned off before the results are rebound through a new
            // filtered view of dsResults, and setUpfgResults then formats the rebound grid.
            disableFGResultsEvents();
            DataViewManager dvmI = new DataViewManager(dsResults);
            dvmI.DataViewSettings["results"].RowFilter = testfilter;
            fg_Results.SetDataBinding(dvmI, "results");
            setUpfgResults();
        }

        /// <summary>
        /// Formats the results grid through setUpfgResults and makes it visible.
        /// </summary>
        private void fillfgResult(int cupid)
        {
            setUpfgResults();
            fg_Results.Visible = true;
        }

        #endregion

    }
}
