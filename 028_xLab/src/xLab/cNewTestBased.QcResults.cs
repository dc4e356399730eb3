/*
 * Loads the results of one quality-control cup into the "qcr" table of dsQCResults and binds that
 * table to the fg_QCResults grid, where results are entered, checked and accepted or rejected.
 * fillfgQCResults builds one row per result, working out its SD and Westgard violations, and ends
 * by calling setupfgQCResults, which binds, styles and wires the grid. ValidateEdit recalculates
 * SD and Westgard for an edited Result and copies them into the matching entry of
 * currentQCCup.qcrlist. It also raises QCcupResultsChanged, which Back_Click and Previous check
 * through saveWarning before moving away from the cup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO.Ports;
using C1.Win.C1FlexGrid;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;
using xLab.Types;
using xLabShared;
using TestHelper = xLabShared.TestHelper;

namespace xLab
{
    public partial class cTestBased : UserControl
    {
        /// <summary>
        /// Rebuilds the grid's data for the cup with id cupid; currentQCCup and thisQCM are set
        /// here and are then read by qcViolations, ValidateEdit and the labels, so this must run
        /// before any editing.
        /// </summary>
        void fillfgQCResults(int cupid)
        {
            // The table is created on the first call only; later calls clear its rows and keep the
            // same table and schema.
            if (dsQCResults.Tables.Count == 0)
            {
                dsQCResults.Tables.Add("qcr");
            }

            if (dsQCResults.Tables["qcr"] != null)
            {
                dsQCResults.Tables["qcr"].Clear();
            }

            // Columns are added only while qccr_id is missing, so the schema is built once. The
            // grid takes its column names from these, and every Cols["..."] lookup elsewhere
            // depends on them.
            if (!dsQCResults.Tables["qcr"].Columns.Contains("qccr_id"))
            {
                dsQCResults.Tables["qcr"].Columns.Add("qccr_id", typeof(int));
                dsQCResults.Tables["qcr"].Columns.Add("qccr_rsid", typeof(int));
                dsQCResults.Tables["qcr"].Columns.Add("wgid", typeof(int));
                dsQCResults.Tables["qcr"].Columns.Add("Code", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Analyte", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Result", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("SD", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Westgard", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Accept", typeof(bool));
                dsQCResults.Tables["qcr"].Columns.Add("Reject", typeof(bool));
                dsQCResults.Tables["qcr"].Columns.Add("Run Date Time", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Comment", typeof(string));
                dsQCResults.Tables["qcr"].Columns.Add("Changed", typeof(bool));
                dsQCResults.Tables["qcr"].Columns.Add("PreviousState", typeof(bool));
                dsQCResults.Tables["qcr"].Columns.Add("SDOut", typeof(bool));       
            }

            // The cup read here holds the result list that every later edit updates in place.
            currentQCCup = QcCupModel.readQCCup(cupid);
            thisQCM = QcMaterialModel.FromId(currentQCCup.qcc_qcmid);

            foreach (QcCresultsDto _qcr in currentQCCup.qcrlist)
            {
                DataRow _Work = dsQCResults.Tables["qcr"].NewRow();
                
                _Work["qccr_id"] = _qcr.qccr_id;
                _Work["qccr_rsid"] = _qcr.qccr_rsid;

                double sd;
                QcDefDto qcd;
                string viol = string.Empty;
                
                // Gives sd, the SD value for this result, and qcd, the QC definition for this
                // material, instrument and analyte as of now.
                QcResultsModel.getQCSD(DateTime.Now, currentQCCup.qcc_qcmid
                    , currentQCCup.qcc_instid
                    , Convert.ToInt32(_qcr.qccr_rsid)
                    , _qcr.qccr_result,out sd
                    , out qcd);                
        
                Result res = th.resurnResultName(Convert.ToInt32(_qcr.qccr_rsid));
                _Work["code"] = res.rs_code;
                _Work["Analyte"] = res.rs_name;
                // Without a mean no SD can be judged. The result is shown with rs_dp + 1 decimals
                // (rs_dp 2 gives 3), and SDOut is set to true so the SD cell is painted critical.
                if (string.IsNullOrEmpty(qcd.qcd_mean))
                {
                    numericResult naR = TestHelper.returnNumericResult(_qcr.qccr_result, res.rs_dp + 1);

                    _Work["Result"] = naR.sResult;
                    _Work["SD"] = string.Empty;
                    _Work["Westgard"] = string.Empty;
                    _Work["Comment"] = "Missing Mean definition";
                    _Work["SDOut"] = true;
                }
                else
                {
                    // The SD is passed one more decimal than the definition's qcd_dp, while the
                    // result below uses qcd_dp itself. For example, qcd_dp 1 gives the result 1
                    // decimal and the SD 2.
                    numericResult ncsd = TestHelper.returnNumericResult(sd.ToString(), (int)qcd.qcd_dp + 1);

                    List<string> violstr = QcWestgardModel.getViolationWG(DateTime.Now, currentQCCup.qcc_qcmid
                    , currentQCCup.qcc_instid
                    , Convert.ToInt32(_qcr.qccr_rsid)
                    , sd);

                    String[] sresult = violstr.ToArray();
                    // Violation names are joined with commas; with no violations the Westgard cell
                    // is an empty string.
                    viol = string.Join(",", sresult);

                    numericResult nr = TestHelper.returnNumericResult(_qcr.qccr_result, (int)qcd.qcd_dp);

                    _Work["Result"] = nr.sResult;
                    _Work["SD"] = ncsd.sResult;
                    _Work["Westgard"] = viol;
                    _Work["Comment"] = _qcr.qccr_comments;
                    _Work["SDOut"] = qcOut(qcd, sd);
                }

                // DateTime.MinValue stands for no run time, so the cell is left unset rather than
                // showing that date.
                if (_qcr.qccr_dtrun != DateTime.MinValue)
                {
                    _Work["Run Date Time"] = dth.convertdbDateTime2str(_qcr.qccr_dtrun);
                }

                // Accept, Reject, Changed and PreviousState start false on every load, whatever
                // was stored before.
                _Work["Accept"] = false;
                _Work["PreviousState"] = false;
                _Work["Reject"] = false;
                _Work["Changed"] = false;
                
                dsQCResults.Tables["qcr"].Rows.Add(_Work);
            }
            
            lbl_QCMName.Text = thisQCM.qcm_name;
            lbl_QCMLot.Text = thisQCM.qcm_lotno;
            lbl_QCMExp.Text = dth.convertdbDateTime2str(thisQCM.qcm_dtend);
            
            gb_currentControl.Visible = true;

            // Binding and cell styling happen only after all rows exist, because setupfgQCResults
            // styles each grid row from its SDOut value.
            setupfgQCResults();
        }

        /// <summary>
        /// True when the size of sd is strictly above the definition's 2SD limit. With qcd_2sd "2",
        /// sd -2.5 gives true and sd 2.0 gives false.
        /// </summary>
        private bool qcOut(QcDefDto qcd_, double sd_)
        {
            double bar = Convert.ToDouble(qcd_.qcd_2sd);
            return Math.Abs(sd_) > bar;  
        }

        /// <summary>
        /// Recalculates sd for dValue against the current cup's material and instrument, then runs
        /// the Westgard check with that sd. It returns the violation names joined by commas, and sd
        /// is passed back through the out parameter.
        /// </summary>
        string qcViolations(double dValue, int rsid, out double sd)
        {
            QcDefDto qcd;
        //Check sd
        QcResultsModel.getQCSD(DateTime.Now, currentQCCup.qcc_qcmid
            , currentQCCup.qcc_instid
            , rsid
            , dValue.ToString(), out sd
            , out qcd);

        //Do Westgard
        List<string> violstr = QcWestgardModel.getViolationWG(DateTime.Now, currentQCCup.qcc_qcmid
            , currentQCCup.qcc_instid
            , rsid
            , sd);

        String[] sresult = violstr.ToArray();
        return string.Join(",", sresult);
        }

        /// <summary>
        /// These five handlers are detached while the grid is rebound and restyled, so binding does
        /// not run them and reattaching at the end does not add them twice.
        /// </summary>
        void setupfgQCResults()
        {
            fg_QCResults.CellChanged -= new RowColEventHandler(fg_QCResults_CellChanged);
            fg_QCResults.CellChecked -= new RowColEventHandler(fg_QCResults_CellChecked);
            fg_QCResults.AfterSort -= new SortColEventHandler(fg_QCResults_AfterSort);
            fg_QCResults.AfterEdit -= new RowColEventHandler(fg_QCResults_AfterEdit);
            fg_QCResults.EnterCell -= new EventHandler(fg_QCResults_EnterCell);

            //Added setup for the control settings
            DataViewManager dvm = new DataViewManager(dsQCResults);
            this.fg_QCResults.AutoResize = true;
            // Binding through a DataViewManager to "qcr" makes each table column a grid column of
            // the same name, with grid row 0 as the header.
            this.fg_QCResults.SetDataBinding(dvm, "qcr");

            fg_QCResults.Cols["qccr_id"].Visible = false;
            fg_QCResults.Cols["qccr_rsid"].Visible = false;
            fg_QCResults.Cols["wgid"].Visible = false;
            fg_QCResults.Cols["Changed"].Visible = false;
            fg_QCResults.Cols["PreviousState"].Visible = false;
            fg_QCResults.Cols["SDOut"].Visible = false;
            
            // Enter and Tab move across the row; EnterCell then moves the cursor past columns that
            // are not meant for input.
            fg_QCResults.KeyActionEnter = KeyActionEnum.MoveAcross;
            fg_QCResults.KeyActionTab = KeyActionEnum.MoveAcross;
            fg_QCResults.ExtendLastCol = true;
            
            // Red bold marks an SD cell whose SDOut flag is set; Normal restores plain white.
            csCritical = fg_QCResults.Styles.Add("Critical");
            csCritical.BackColor = Color.Red;
            csCritical.ForeColor = Color.Black;
            csCritical.Font = new Font(this.Font, FontStyle.Bold);

            csNormal = fg_QCResults.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;
            csNormal.Font = new Font(this.Font, FontStyle.Regular);
            
            var index = fg_QCResults.Cols.IndexOf("SD");
            // Starts at 1 to skip the header row; every data row's SD cell gets either the
            // critical or the normal style.
            for (int i = 1; i < fg_QCResults.Rows.Count; i++)
            {
                if (fg_QCResults.Rows[i]["SDOut"].Equals(true))
                {
                    fg_QCResults.SetCellStyle(i, index,csCritical);
                }
                else
                {
                    fg_QCResults.SetCellStyle(i, index, csNormal);
                }
            }

            fg_QCResults.CellChanged += new RowColEventHandler(fg_QCResults_CellChanged);
            fg_QCResults.CellChecked += new RowColEventHandler(fg_QCResults_CellChecked);
            fg_QCResults.AfterSort += new SortColEventHandler(fg_QCResults_AfterSort);
            fg_QCResults.AfterEdit += new RowColEventHandler(fg_QCResults_AfterEdit);
            fg_QCResults.EnterCell += new EventHandler(fg_QCResults_EnterCell);
            fg_QCResults.LeaveCell += new EventHandler(fg_QCResults_LeaveCell);
            fg_QCResults.ValidateEdit += new ValidateEditEventHandler(fg_QCResults_ValidateEdit);

            fg_QCResults.Focus();
        }

        /// <summary>
        /// The Run Date Time column is validated on its own and cancels the edit when the text is
        /// not a valid date time. Of the other columns, only Result is processed further.
        /// </summary>
        void fg_QCResults_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            
            if (fg_QCResults.Col == fg_QCResults.Cols.IndexOf("Run Date Time"))
            {
                if (!dth.isValidDateTime(fg_QCResults.Editor.Text))
                {
                    e.Cancel = true;
                }
                return;
            }   
                
            if (fg_QCResults.Cols[e.Col].Name != "Result") return;

            int iCurrentCol = fg_QCResults.Col;
            int iCurrentRow = fg_QCResults.Row;
            string resWGinfo = string.Empty;

            double csd;
            double dValue = 0;
            QcDefDto qcd = null;
            
            lbl_QCRError.Visible = false;
            
            // Clearing a Result is accepted with no recalculation and leaves the Changed flags as
            // they are.
            if(fg_QCResults.Editor.Text == string.Empty){return;}

            // Non-numeric text marks the Result cell abnormal and shows the message, and skips the
            // SD and Westgard recalculation.
            if (!double.TryParse(fg_QCResults.Editor.Text, out dValue))
            {
                fg_QCResults.SetCellStyle(iCurrentRow, fg_QCResults.Cols.IndexOf("Result"), csAbnormal);
                lbl_QCRError.Text = "You did not enter a valid number";
                lbl_QCRError.ForeColor = Color.Red;
                lbl_QCRError.Visible = true;
                return;
            }
            
            // These flags make Back and Previous ask through saveWarning before the cup is left;
            // the run time is stamped with the current time.
            fg_QCResults.Rows[iCurrentRow]["Changed"] = true;
            QCcupResultsChanged = true;

            fg_QCResults.Rows[iCurrentRow]["Run Date Time"] = dth.ReturnCurrentDateTime();

            QcResultsModel.getQCSD(DateTime.Now, thisQCM.qcm_id
                , currentQCCup.qcc_instid
                , Convert.ToInt32(fg_QCResults.Rows[iCurrentRow]["qccr_rsid"])
                , fg_QCResults.Editor.Text
                , out csd
                , out qcd);

            // qcViolations calls getQCSD again with the parsed value, so csd ends up holding its
            // result, which is the one stored and shown.
            fg_QCResults.Rows[iCurrentRow]["Westgard"] = qcViolations(dValue
                ,Convert.ToInt32(fg_QCResults.Rows[iCurrentRow]["qccr_rsid"])
                , out csd);

            // On edit, SDOut follows whether any Westgard violation was found, not the 2SD
            // comparison used in qcOut at load.
            fg_QCResults.Rows[iCurrentRow]["SDOut"] = fg_QCResults.Rows[iCurrentRow]["Westgard"].ToString() == string.Empty ? false : true;

            // The grid row is matched to its DTO through the hidden qccr_id. If no DTO matches,
            // the method returns before the DTO update, the SD display and the cell styling.
            QcCresultsDto currentresult = currentQCCup.qcrlist.Find(r => r.qccr_id == Convert.ToInt32(fg_QCResults.Rows[iCurrentRow]["qccr_id"]));
            
            if(currentresult == null){return;
            }

            // The DTO in currentQCCup.qcrlist is changed in place, so whatever later saves the cup
            // sees these values.
            currentresult.qccr_result = fg_QCResults.Rows[iCurrentRow][iCurrentCol].OtoString();
            currentresult.qccr_sd = csd.ToString();
            currentresult.qccr_wg = resWGinfo;

            // SD is shown with the DTO's dp + 1 decimals; for example, dp 2 gives 3.
            numericResult nr = TestHelper.returnNumericResult(csd.ToString(),Convert.ToInt32(currentresult.dp) + 1);
            fg_QCResults.Rows[iCurrentRow]["SD"] = nr.sResult;

            var index = fg_QCResults.Cols.IndexOf("SD");
            if (fg_QCResults.Rows[iCurrentRow]["SDOut"].Equals(true))
            {
                fg_QCResults.SetCellStyle(iCurrentRow, index, csCritical);
            }
            else
            {
                fg_QCResults.SetCellStyle(iCurrentRow, index, csNormal);
            }

            fg_QCResults.AutoSizeCols();
        }

        private void fg_QCResults_LeaveCell(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skips the header row and any time ignoreEnterCell is set. Entering a column that takes
        /// no input moves the cursor onward: from the last column it goes to the next row's Result,
        /// wrapping from the last row to row 1; otherwise it goes one column to the right.
        /// </summary>
        void fg_QCResults_EnterCell(object sender, EventArgs e)
        {
            if (fg_QCResults.Row < 1 || ignoreEnterCell) return;

            if (fg_QCResults.Col != fg_QCResults.Cols.IndexOf("Result") && fg_QCResults.Col != fg_QCResults.Cols.IndexOf("Accept") && fg_QCResults.Col != fg_QCResults.Cols.IndexOf("Reject") && fg_QCResults.Col != fg_QCResults.Cols.IndexOf("Comment") && fg_QCResults.Col != fg_QCResults.Cols.IndexOf("Run Date Time"))
            {
                if (fg_QCResults.Col == fg_QCResults.Cols.Count - 1)
                {
                    if (fg_QCResults.Row == fg_QCResults.Rows.Count - 1)
                    {
                        fg_QCResults.Select(1,fg_QCResults.Cols.IndexOf("Result"));
                    }
                    else
                    {
                        fg_QCResults.Select(fg_QCResults.Row + 1, fg_QCResults.Cols.IndexOf("Result"));
                    }
                }
                else
                {
                    fg_QCResults.Select(fg_QCResults.Row, fg_QCResults.Col + 1);
                }
            }

            // The checks below read fg_QCResults.Col again, so they see the cell chosen by any
            // Select above.
            if (fg_QCResults.Col == fg_QCResults.Cols.IndexOf("Result"))
            {
                rtb_qcComment.Clear();
                gb_qcComment.Visible = false;
                return;
            }

            if (fg_QCResults.Col == fg_QCResults.Cols.IndexOf("Accept") || fg_QCResults.Col == fg_QCResults.Cols.IndexOf("Reject"))
            {
                rtb_qcComment.Clear();
                gb_qcComment.Visible = false;
            }


                // A comment needs a Result first; otherwise the cursor goes back to Result.
                // Otherwise the row and column are kept in currentQCResultRow/Col, and the cell
                // text is loaded into the comment box, which takes focus while the doctors panel
                // is hidden and disabled.
                if (fg_QCResults.Col == fg_QCResults.Cols.IndexOf("Comment"))
                {
                    rtb_qcComment.Clear();
                    gb_qcComment.Visible = false;

                    if (fg_QCResults.Rows[fg_QCResults.Row]["Result"].ToString() == string.Empty)
                    {
                        fg_QCResults.Select(fg_QCResults.Row, fg_QCResults.Cols.IndexOf("Result"));
                        return;
                    }
                    
                    currentQCResultRow = fg_QCResults.Row;
                    currentQCResultCol = fg_QCResults.Col;

                    fg_QCResults.SetCellStyle(fg_QCResults.Row, fg_QCResults.Col, csSelected);
                    rtb_qcComment.Text = fg_QCResults.Rows[fg_QCResults.Row][fg_QCResults.Col].ToString();
                    gb_qcComment.Visible = true;               
                    gb_Doctors.Visible = false;
                    gb_Doctors.Enabled = false;
                    rtb_qcComment.Focus();
                    return;
                }
        }

        /// <summary>
        /// Appropriately style the cell before editing.
        /// </summary>
        void fg_QCResults_BeforeEdit(object sender, RowColEventArgs e)
        {
            // during load, initializing is true
            if (initializing) return;

            // don't format fixed cell editing
            int row = e.Row;
            // Row 0 is the header, so header edits are left unstyled.
            int col = e.Col;

            if (row == 0) return;

            // Resets the Result cell to the normal style, clearing the abnormal marking left by an
            // earlier invalid entry.
            if (e.Col == fg_QCResults.Cols.IndexOf("Result"))
            {
                fg_QCResults.SetCellStyle(row, col, csNormal);
            }
        }

        void fg_QCResults_AfterEdit(object sender, RowColEventArgs e)
        {
            // Any completed edit makes the save button available.
            btn_SaveCupResults.Visible = true;
        }

        void fg_QCResults_AfterSort(object sender, SortColEventArgs e)
        {
            // A sort of the results grid makes setupFGQCCups run again.
            setupFGQCCups();
        }

        void fg_QCResults_CellChecked(object sender, RowColEventArgs e)
        {
            // Clicks in the header row or the first column are ignored.
            if (e.Row == 0 || e.Col == 0) return;

            int col = e.Col;
            int row = e.Row;

            // Accept with an empty Result is undone and the cursor is sent back to Result. Once
            // checked, Accept sets Changed and clears Reject, so a row never keeps both checks;
            // unchecking changes nothing else.
            if (e.Col == fg_QCResults.Cols.IndexOf("Accept"))
            {
                if (fg_QCResults.Rows[row]["Result"].ToString() == string.Empty)
                {
                    fg_QCResults.SetCellStyle(row, fg_QCResults.Cols.IndexOf("Result"), csAbnormal);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    lbl_QCRError.Text = "You Cannot Accept without a Value";
                    lbl_QCRError.ForeColor = Color.Red;
                    lbl_QCRError.Visible = true;
                    fg_QCResults.Select(row, fg_QCResults.Cols.IndexOf("Result"));
                    return;
                }
                
                if (fg_QCResults.Rows[row][col].Equals(true))
                {
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Changed"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);                   
                }
            }

            // Works like Accept: checking Reject clears Accept and sets Changed.
            if (e.Col == fg_QCResults.Cols.IndexOf("Reject"))
            {
                if (fg_QCResults.Rows[row]["Result"].ToString() == string.Empty)
                {
                    fg_QCResults.SetCellStyle(row, fg_QCResults.Cols.IndexOf("Result"), csAbnormal);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    lbl_QCRError.Text = "You Cannot Reject without a Value";
                    lbl_QCRError.ForeColor = Color.Red;
                    lbl_QCRError.Visible = true;
                    fg_QCResults.Select(row, fg_QCResults.Cols.IndexOf("Result"));
                    return;
                }
                
                if (fg_QCResults.Rows[row][col].Equals(true))
                {
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Changed"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    fg_QCResults.SetCellCheck(row, fg_QCResults.Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Checked);                   
                }
            }
        }

        void fg_QCResults_CellChanged(object sender, RowColEventArgs e)
        {
            
        }

        void fg_Results_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Lists QC materials active at this moment (start at or before now, end after now) that
        /// have a definition for the workstation's instrument, grouped by name. The chosen material
        /// becomes a new cup, and the cup list is reloaded only when creation succeeds. Closing the
        /// popup with nothing selected returns before the tab switch.
        /// </summary>
        void AddControl_Click(object sender, EventArgs e)
        {
            using (MySqlClientProxy cmd = new MySqlClientProxy())
            {
                string sql =
                    "SELECT qcm_id,qcm_name,qcm_lotno " +
                    "FROM qcmaterial " +
                    "INNER JOIN qcdef ON qcd_qcmid = qcm_id " +
                    "AND qcd_instid = @Instid " +
                    "WHERE qcm_dtstart <= @Start " +
                    "AND qcm_dtend > @End " +
                    "GROUP BY qcm_name";

                cmd.AddWithValue("@Start", DateTime.Now);
                cmd.AddWithValue("@End", DateTime.Now);
                cmd.AddWithValue("@Instid", m_Workstation.InstrumentId);
                DataTable dt = cmd.DtQuery(sql);

                FindPopUp fp = new FindPopUp(dt, "Select QC Material", btn_AddControl, FindPopUp.LookupType.QC);
                fp.ShowDialog();

                if (fp.Selected == null) return;

                if (QcCupModel.createNewCup(m_Workstation, Convert.ToInt32(fp.Selected["qcm_id"])))
                {
                    getQCCups();
                }
                tab_Control.SelectTab(tab_QC);
            }
        }

        /// <summary>
        /// On either tab, unsaved changes ask saveWarning and stop here when it returns false;
        /// otherwise the change flag is cleared and that tab's cup list is reloaded.
        /// </summary>
        void Back_Click(object sender, EventArgs e)
        {
            if (currentTab == Tab_Patient)
            {
                if (cupResultsChanged && !saveWarning())
                {
                    return;
                }

                cupResultsChanged = false;
                getCups();

                ResComposit_Changed(sender, e);
                lb_SampleType_changed(sender, e);
                disableResultsList();
                enableCupList();
            }

            if (currentTab == tab_QC)
            {
                if (QCcupResultsChanged && !saveWarning())
                {
                    return;
                }

                QCcupResultsChanged = false;
                getQCCups();
                enableQCCupList();
            }
        }

        void Previous()
        {
            if (currentTab == Tab_Patient)
            {
                if (cupResultsChanged && !saveWarning())
                {
                    return;
                }

                cupResultsChanged = false;

                // The current sample's lock is released before moving up through earlier rows.
                UnLockSample();
                
                // Stops above row 0, the header. Starting from row 3, it tries rows 2 and 1 and
                // opens the first one it can lock.
                while (--currentCupRow > 0)
                {
                    if (LockSample(fg_SampleList.Rows[currentCupRow]["Accession"].ToString()))
                    {
                        setResultBtn();
                        //Get Cup DTO again as updates may have taken place
                        m_CurrentCupDto = m_SampleDto.cuplist.Find(x => x.cup_idx == fg_SampleList.Rows[currentCupRow]["cup_idx"].OtoInt());

                        setThisSample(currentCupRow);
                        return;
                    }
                }

                
                // If no earlier row could be locked, the view returns to the cup list as if Back
                // had been clicked.
                Back_Click(null, EventArgs.Empty);
            }

            if (currentTab == tab_QC)
            {
                if (QCcupResultsChanged && !saveWarning())
                {
                    return;
                }

                QCcupResultsChanged = false;
                // The cup id is read from table row currentQCCupRow - 1 after the decrement; for
                // example, 3 becomes 2 and reads table row 1.
                currentQCCupRow--;
                setResultBtn();
                
                fillfgQCResults(Convert.ToInt32(dsQCCups.Tables["qcc"].Rows[currentQCCupRow - 1]["qcc_id"]));
            }
        }

        void Previous_Click(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
