/*
 * Runs the QC results grid and moves between patient cups and QC cups on the test-based results
 * control. The cell-entry, edit and check handlers on fg_QCResults keep the cursor on the working
 * columns and open a comment box for the Comment column. They also require a Result value before
 * Accept or Reject can be checked, and clear one box when the other is checked. Previous and Next
 * step through fg_SampleList or fg_QCCups, depending on currentTab, and first guard unsaved
 * changes (cupResultsChanged, QCcupResultsChanged) through saveWarning. ValidateAll_Click and
 * OkToSave only change row values in dsResults and dsQCResults in memory; saving happens through
 * SaveResults.
 */
using CrystalDecisions.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using prineTia.Framework;
using xLabShared;

namespace xLab
{
    public partial class cTestBased : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// When the current cell is not Result, Accept, Reject, Comment or Run Date Time, the
        /// selection moves one column right. From the last column it moves to the Result cell of
        /// the next row, and from the last row it wraps to row 1. Example: with Rows.Count 5
        /// (header plus four rows), a cursor in the last column of row 4 goes to Result in row 1.
        /// </summary>
        private void fg_QCResults_EnterCell(object sender, EventArgs e)
        {
            // Row 0 is the header row. The ignoreEnterCell flag lets other code move the selection
            // without this handler reacting.
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row < 1 || ignoreEnterCell)
                return;
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result") && ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept") && (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject") && ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Comment")) && ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Run Date Time"))
            {
                if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col == ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols).Count - 1)
                {
                    if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row == ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows).Count - 1)
                        ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(1, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"));
                    else
                        ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row + 1, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"));
                }
                else
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col + 1);
            }

            // Entering Result, Accept or Reject empties and hides the comment box. Only the
            // Comment column opens it.
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"))
            {
                rtb_qcComment.Clear();
                gb_qcComment.Visible = false;
            }
            else if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept") || ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject"))
            {
                rtb_qcComment.Clear();
                gb_qcComment.Visible = false;
            }
            else if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Comment"))
            {
                rtb_qcComment.Clear();
                gb_qcComment.Visible = false;
                // A comment needs a result first, so an empty Result sends the selection back to
                // that row's Result cell.
                if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row]["Result"].ToString() == string.Empty)
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"));
                else
                {
                    // The row and column of the cell being commented are kept in fields, so they
                    // stay known after focus moves into rtb_qcComment. The cell is highlighted
                    // with csSelected in the meantime.
                    this.currentQCResultRow = ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row;
                    this.currentQCResultCol = ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col;
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellStyle(((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col, this.csSelected);
                    rtb_qcComment.Text = ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Row][((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Col].ToString();
                    gb_qcComment.Visible = true;
                    // The doctors group is hidden and disabled while the QC comment box is shown.
                    gb_Doctors.Visible = false;
                    gb_Doctors.Enabled = false;
                    rtb_qcComment.Focus();
                }
            }
        }

        /// <summary>
        /// Resets the Result cell to csNormal before editing starts. This clears the csAbnormal
        /// highlight that CellChecked applies when Accept or Reject is tried without a value. The
        /// handler does nothing while initializing or on the header row.
        /// </summary>
        private void fg_QCResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (initializing)
                return;
            var thisRow = e.Row;
            var col = e.Col;
            if (thisRow == 0)
                return;
            if (e.Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"))
                ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellStyle(thisRow, col, csNormal);
        }

        /// <summary>
        /// Any finished edit shows the save button. The QC change flag is not set here.
        /// </summary>
        private void fg_QCResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            btn_SaveCupResults.Visible = true;
        }

        private void fg_QCResults_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
        }

        /// <summary>
        /// Header row and column 0 are ignored. For Accept and Reject, an empty Result undoes the
        /// check, and a checked box sets Changed and clears the opposite box.
        /// </summary>
        private void fg_QCResults_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row == 0 || e.Col == 0)
                return;
            var col = e.Col;
            var thisRow = e.Row;
            if (e.Col == ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept"))
            {
                // Without a Result value the tick is undone, Result is marked abnormal, a red
                // error is shown and the cursor returns to Result.
                if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[thisRow]["Result"].ToString() == string.Empty)
                {
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellStyle(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"), this.csAbnormal);
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    this.lbl_QCRError.Text = "You Cannot Accept without a Value";
                    this.lbl_QCRError.ForeColor = Color.Red;
                    this.lbl_QCRError.Visible = true;
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"));
                }
                else
                {
                    // The cell value is true only when the box has just been ticked. Unticking
                    // Accept leaves Changed and Reject as they are.
                    if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[thisRow][col].Equals(true))
                    {
                        ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                        ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Changed"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                        ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    }
                }
            }
            // After the Accept branch this test always returns, because the Accept and Reject
            // columns have different indexes.
            if (e.Col != ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject"))
                return;
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[thisRow]["Result"].ToString() == string.Empty)
            {
                ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellStyle(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"), this.csAbnormal);
                ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                this.lbl_QCRError.Text = "You Cannot Reject without a Value";
                this.lbl_QCRError.ForeColor = Color.Red;
                this.lbl_QCRError.Visible = true;
                ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Select(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Result"));
            }
            else
            {
                // Mirror of the Accept branch: ticking Reject clears Accept and sets Changed.
                if (((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Rows[thisRow][col].Equals(true))
                {
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Accept"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Changed"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).SetCellCheck(thisRow, ((C1.Win.C1FlexGrid.C1FlexGridBase)fg_QCResults).Cols.IndexOf("Reject"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                }
            }
        }

        private void fg_QCResults_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
        }

        private void fg_Results_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Lists QC materials defined for this workstation's instrument whose date range covers the
        /// current time. The list is shown in a FindPopUp, a new QC cup is created for the chosen
        /// material, and the QC tab is shown.
        /// </summary>
        private void AddControl_Click(object sender, EventArgs e)
        {
            string SQuery = "SELECT qcm_id,qcm_name,qcm_lotno FROM qcmaterial INNER JOIN qcdef ON qcd_qcmid = qcm_id AND qcd_instid = @Instid WHERE qcm_dtstart <= @Start AND qcm_dtend > @End GROUP BY qcm_name";
            DataTable sampleList = new DataTable();
            MySQLHelper conn = null;
            try
            {
                conn = new MySQLHelper();
                // Both parameters are the current time, so a material qualifies when qcm_dtstart
                // is at or before now and qcm_dtend is strictly after now.
                conn.command.Parameters.AddWithValue("@Start", DateTime.Now);
                conn.command.Parameters.AddWithValue("@End", DateTime.Now);
                conn.command.Parameters.AddWithValue("@Instid", thisWorkstation.w_instrument.Get());
                sampleList = conn.dtQuery(SQuery);
            }
            catch (Exception ex)
            {
                // If the query fails, the error is logged and the popup still opens, with the
                // empty table.
                logger.logEvnt(xLogger.ErrorType.Error, "WR_testBased", ex.Message.ToString());
            }
            finally
            {
                if(conn != null)
                {
                    // Disconnecting in finally releases the helper after both success and failure.
                    conn.Disconnect();
                }
               
            }
            FindPopUp findPopUp = new FindPopUp(sampleList, "Select QC Material", (Control)this.btn_AddControl, FindPopUp.LookupType.QC);
            int num = (int)findPopUp.ShowDialog();
            // Selected is null when the popup closes without a choice. In that case no cup is
            // created and the tab is not switched.
            if (findPopUp.Selected == null)
                return;
            // The QC cup list is reloaded only when createNewCup reports success, but the QC tab
            // is selected either way.
            if (this.qah.createNewCup(this.thisWorkstation, Convert.ToInt32(findPopUp.Selected["qcm_id"])))
                this.getQCCups();
            this.tab_Control.SelectTab(this.tab_QC);
        }

        /// <summary>
        /// Returns from the results view to the cup list of the current tab. A Cancel in
        /// saveWarning keeps the user where they are. For the patient tab the cups are reloaded,
        /// the filter handlers are applied again, the rerun grid is hidden and the list is enabled
        /// again.
        /// </summary>
        private void Back_Click(object sender, EventArgs e)
        {
            if (this.currentTab == this.Tab_Patient)
            {
                if (this.cupResultsChanged && !this.saveWarning())
                    return;
                this.getCups();
                this.ResComposit_Changed(sender, e);
                this.lb_SampleType_changed(sender, e);
                this.disableResultsList();
                ((Control)this.fg_ReRun).Visible = false;
                this.enableCupList();
            }
            // Stops unless the QC tab is current and either nothing changed or the user did not
            // cancel the warning.
            if (this.currentTab != this.tab_QC || this.QCcupResultsChanged && !this.saveWarning())
                return;
            this.getQCCups();
            this.enableQCCupList();
        }
        /// <summary>
        /// Moves to the previous cup. On the patient tab the current sample's lock is released and
        /// earlier rows are tried in turn, skipping any sample that cannot be locked.
        /// </summary>
        private void Previous()
        {
            if (this.currentTab == this.Tab_Patient)
            {
                if (this.cupResultsChanged && !this.saveWarning())
                    return;
                this.UnLockSample();
                ((Control)this.fg_ReRun).Visible = false;
                // Pre-decrement: starting from row 5, rows 4, 3, 2 and 1 are tried in turn. If
                // none can be locked, currentCupRow ends at 0 and the loop exits to Back_Click.
                while (--this.currentCupRow > 0)
                {
                    if (this.LockSample(new int?(Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[this.currentCupRow]["cup_sid"]))))
                    {
                        this.setResultBtn();
                        // setThisSample adds one to its argument, so currentCupRow - 1 loads the
                        // row that was just locked.
                        this.setThisSample(this.currentCupRow - 1);
                        return;
                    }
                }
                // currentTab is still Tab_Patient here, so the QC test below returns right after
                // the list is restored.
                this.Back_Click((object)null, EventArgs.Empty);
            }
            if (this.currentTab != this.tab_QC || this.QCcupResultsChanged && !this.saveWarning())
                return;
            // QC cups are not locked. The row index moves by one, and setResultBtn runs afterwards
            // so the buttons match the new row.
            --this.currentQCCupRow;
            this.setResultBtn();
            this.fillfgQCResults(Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_QCCups).Rows[this.currentQCCupRow]["qcc_id"]));
        }

        private void Previous_Click(object sender, EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// Moves to the next cup. This mirrors Previous, walking forward through fg_SampleList and
        /// locking the first sample it can.
        /// </summary>
        private void Next()
        {
            if (this.currentTab == this.Tab_Patient)
            {
                if (this.cupResultsChanged && !this.saveWarning())
                    return;
                this.UnLockSample();
                ((Control)this.fg_ReRun).Visible = false;
                // Example: with Rows.Count 6 and currentCupRow 3, rows 4 and 5 are tried. Reaching
                // 6 ends the loop and returns to the list.
                while (++this.currentCupRow < ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows).Count)
                {
                    if (this.LockSample(new int?(Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[this.currentCupRow]["cup_sid"]))))
                    {
                        this.setResultBtn();
                        this.setThisSample(this.currentCupRow - 1);
                        return;
                    }
                }
                this.Back_Click((object)null, EventArgs.Empty);
            }

            if (this.currentTab != this.tab_QC || this.QCcupResultsChanged && !this.saveWarning())
                return;
            ++this.currentQCCupRow;
            this.setResultBtn();
            this.fillfgQCResults(Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_QCCups).Rows[this.currentQCCupRow]["qcc_id"]));
        }

        private void Next_Click(object sender, EventArgs e)
        {
            Next();
        }
        /// <summary>
        /// listrow counts data rows from zero, so grid row listrow + 1 is read. The patient is
        /// loaded by Accession, and its first visit and that visit's first sample become current.
        /// The current cup is the one whose cup_idx matches the row.
        /// </summary>
        private void setThisSample(int listrow)
        {
            this.thisPatient = this.ph.readBySample(((object)((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[listrow + 1]["Accession"]).ToString());
            this.thisVisit = (Visit)((List<Visit>)this.thisPatient.visits)[0];
            this.thisSample = (Sample)((List<Sample>)((Visit)((List<Visit>)this.thisPatient.visits)[0]).samples)[0];
            // List.Find returns null when no cup has a matching cup_idx, and currentCup is then
            // null.
            this.currentCup = ((List<Cup>)this.thisSample.cuplist).Find((Predicate<Cup>)(c =>
            {
                var cup_idx = c.cup_idx.Get();
                var row_idx = Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[listrow + 1]["cup_idx"]);
                return cup_idx == row_idx;
            }));
            this.setupResultsList(Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[listrow + 1]["cup_idx"]));
            // An Unmatched row shows Match, hides Validate All and locks the Validate column. Any
            // other status reverses all three.
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[listrow + 1]["ResComposit"].ToString() == "Unmatched")
            {
                ((Control)this.btn_Match).Visible = true;
                ((Control)this.btn_ValidateAll).Visible = false;
                ((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_Results).Cols["Validate"].AllowEditing = false;
            }
            else
            {
                ((Control)this.btn_Match).Visible = false;
                ((Control)this.btn_ValidateAll).Visible = true;
                ((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_Results).Cols["Validate"].AllowEditing = true;
            }
            ((Control)this.btn_DeleteCup).Visible = true;
        }

        /// <summary>
        /// Reads currentCupRow as a grid row directly. Values below 1, meaning the header or no
        /// selection, count as not unmatched.
        /// </summary>
        private bool isUnMatched()
        {
            if (this.currentCupRow < 1)
                return false;
            if (((C1.Win.C1FlexGrid.C1FlexGridBase)this.fg_SampleList).Rows[this.currentCupRow]["ResComposit"].ToString() == "Unmatched")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Enables the navigation buttons by exact comparison with the first and last rows of the
        /// current tab. A list where the first and last rows are the same disables both buttons.
        /// </summary>
        private void setResultBtn()
        {
            if (this.currentTab == this.Tab_Patient)
            {
                if (this.currentCupRow == this.firstCupRow)
                    ((Control)this.btn_Previous).Enabled = false;
                else
                    ((Control)this.btn_Previous).Enabled = true;
                if (this.currentCupRow == this.lastCupRow)
                    ((Control)this.btn_Next).Enabled = false;
                else
                    ((Control)this.btn_Next).Enabled = true;
            }
            if (this.currentTab != this.tab_QC)
                return;
            if (this.currentQCCupRow == this.firstQCCupRow)
                ((Control)this.btn_Previous).Enabled = false;
            else
                ((Control)this.btn_Previous).Enabled = true;
            if (this.currentQCCupRow == this.lastQCCupRow)
                ((Control)this.btn_Next).Enabled = false;
            else
                ((Control)this.btn_Next).Enabled = true;
        }

        /// <summary>
        /// An open result comment is saved through updateComment before anything is validated.
        /// </summary>
        private void ValidateAll_Click(object sender, EventArgs e)
        {
            if (this.gb_ResultCmt.Visible)
            {
                this.updateComment();
                this.rtb_ResultCmt.Clear();
                this.gb_ResultCmt.Visible = false;
            }
            if (this.currentTab == this.Tab_Patient)
            {
                // Any result in repeat status R blocks Validate All for the whole cup.
                DataRow[] dataRowArray = this.dsResults.Tables["Results"].Select("r_status = 'R'");
                if (((IEnumerable<DataRow>)dataRowArray).Count<DataRow>() != 0)
                {
                    int num = (int)MessageBox.Show("You cannot Validate All as there are repeats on this cup");
                    return;
                }
                foreach (DataRow row in (InternalDataCollectionBase)this.dsResults.Tables["results"].Rows)
                {
                    // Rows with an empty result, status D or Validate already set are skipped, so
                    // a second click leaves cupResultsChanged unchanged.
                    if (row["Result"].ToString() != string.Empty && row["r_status"].ToString() != "D" && !row["Validate"].Equals(true))
                    {
                        row["Validate"] = (object)true;
                        row["VChanged"] = (object)true;
                        row["RChanged"] = (object)true;
                        row["cr_rstatus"] = (object)"V";
                        row["r_status"] = (object)"V";
                        this.cupResultsChanged = true;
                    }
                }
                ((Control)this.fg_Results).Refresh();
            }
            if (this.currentTab != this.tab_QC)
                return;
            foreach (DataRow row in (InternalDataCollectionBase)this.dsQCResults.Tables["qcr"].Rows)
            {
                // QC rows with a value that are not already rejected are resolved by SDOut:
                // outside deviation means reject, otherwise accept. A row that is already accepted
                // has Accept cleared when Reject is set.
                if (row["Result"].ToString() != string.Empty && !row["Reject"].Equals(true))
                {
                    if ((bool)row["SDOut"])
                    {
                        row["Reject"] = (object)true;
                        row["Accept"] = (object)false;
                    }
                    else
                        row["Accept"] = (object)true;
                    // Changed is set on every row that gets processed, including rows whose Accept
                    // was already true.
                    row["Changed"] = (object)true;
                    // The QC change flag is set here, along with the patient-side flag.
                    this.QCcupResultsChanged = true;
                    this.cupResultsChanged = true;
                }
            }
        }

        /// <summary>
        /// Finds results with cr_rstatus C whose cr_resultrequired is false. If there are none,
        /// saving may go ahead. When the SysResRequired parameter is on, the user is asked whether
        /// to mark those rows deleted: Yes marks them and returns true, No returns false. When the
        /// parameter is off, the method returns true and changes nothing.
        /// </summary>
        private bool OkToSave()
        {
            var invalidRows = from row in this.dsResults.Tables["results"].AsEnumerable()
                              where ((string)row.Field<string>("cr_rstatus") == "C" &&
                                    row.Field<bool>("cr_resultrequired") == false)
                              select row;
            if (!invalidRows.Any<DataRow>())
            {
                return true;
            }
            else
            {
                // CopyToDataTable builds a separate table, so each original row is found again by
                // r_id in dsResults and edited there.
                DataTable dInvalidRows = invalidRows.CopyToDataTable<DataRow>();
                if (dInvalidRows.Rows.Count > 0)
                {
                    xLabShared.Parms syspar = this.sysparms.getParms(this.sysparms.SysResRequired);
                    if (syspar.sys_bool.Get())
                    {
                        var answer = MessageBox.Show("One or more Analytes that do not require results " +
                                            "do not have results.  Do you wish to mark these Analytes deleted?", "WARNING", MessageBoxButtons.YesNo);
                        if (answer == DialogResult.Yes)
                        {
                            foreach (DataRow invalidRow in dInvalidRows.Rows)
                            {
                                // The filter reads, for example, "r_id=42", and the first matching
                                // row is taken.
                                DataRow[] tran = this.dsResults.Tables["results"].Select(String.Format("r_id={0}", (invalidRow.ToInt("r_id", true))));
                                tran[0]["Validate"] = true;
                                tran[0]["VChanged"] = true;
                                tran[0]["RChanged"] = true;
                                // Deleted rows are also marked validated and changed, so they are
                                // stored with status D.
                                tran[0]["cr_rstatus"] = "D";
                                tran[0]["r_status"] = "D";
                                this.cupResultsChanged = true;
                            }
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shows a three-button warning. Save Now calls SaveResults and continues, Don't Save
        /// continues without saving, and Cancel returns false so the caller stays put. Neither
        /// change flag is reset here.
        /// </summary>
        private bool saveWarning()
        {
            // Starts as true, so any dialog result other than the three buttons also lets the
            // caller continue.
            bool flag = true;
            CommonLib.MsgBox msgBox = new CommonLib.MsgBox("Changes you have made have not been saved", "Warning", MessageBoxIcon.Asterisk);
            msgBox.SetButtons(new string[3] { "Save Now", "Don't Save", "Cancel" }, new DialogResult[3] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }, 3);
            switch (((Form)msgBox).ShowDialog((IWin32Window)this))
            {
                case DialogResult.Yes:
                    this.SaveResults();
                    flag = true;
                    break;
                case DialogResult.No:
                    flag = true;
                    break;
                case DialogResult.Cancel:
                    flag = false;
                    break;
            }
            return flag;
        }
    }
}
