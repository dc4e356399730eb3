/*
 * Edits results in the result grid of a test-based workstation and runs the QC cup list.
 * Validating or unvalidating a result changes the status of the other result sets of the same
 * result type, then reruns formula calculations, which refresh reference ranges and flags.
 * Entering a result cell routes the user to the matching editor: an alpha pick list, a PDF viewer
 * or a comment box. The QC cup list loads cups into the "qcc" table and swaps with the QC results
 * view. The code shares the grid rows, dsResults, m_SampleDto, cupResultsChanged, ignoreEnterCell
 * and the current row fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using CommonLib.Controls;
using prineTia.Framework;
using xLab.Common;
using xLab.Dialogs;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using xWidgets;
using Encoding=System.Text.Encoding;
using Point=System.Drawing.Point;
using TestHelper = xLabShared.TestHelper;
using WorkstationType = xLab.Common.WorkstationType;
using WorkstationRefBy = xLab.Common.WorkstationRefBy;

#pragma warning disable 109
namespace xLab
{
    public partial class cTestBased : System.Windows.Forms.UserControl, IControlInit
    {
        private void recalc(int crIdx, int rsid)
        {
            // Recomputes the formulas of the sample for rsid. Only entries with isCalculated set
            // are written back to the grid and the results table.
            listofCalcs = funcs.doCalculation(m_PatientDto, m_VisitDto, m_SampleDto, funcs.setupCalculation(m_SampleDto), rsid);

            foreach (CALCRESULTS r in listofCalcs)
            {
                if (!r.isCalculated) continue;

                // Looks for the result's rsid in the cr_rsid column, starting at row 1 and
                // wrapping. A result with no grid row returns -1 and is skipped.
                int row = fg_Results.FindRow(r.rsid, 1, fg_Results.Cols.IndexOf("cr_rsid"), true);
                if (row == -1) continue;

                // Takes the first table row with this rsid, so if several result sets share the
                // rsid, only the first one found is updated.
                var rows = dsResults.Tables["results"].Select(string.Format("cr_rsid = {0}", fg_Results.Rows[row]["cr_rsid"])); // select on rsid since it could be a nested formula
                DataRow cRow = rows[0];
                Result rs_Result = th.resurnResultName(r.rsid);

                // Any error text replaces the raw and shown result with "CNC", clears the flag and
                // range, and logs the error with the result name.
                if (r.error != string.Empty)
                {
                    cRow["r_raw"] = "CNC";
                    cRow["Result"] = "CNC";
                    cRow["Flag"] = string.Empty;
                    cRow["Reference Range"] = string.Empty;
                    logger.logEvnt(xLogger.ErrorType.APPL_ERROR, "Worklists", "Calculation of Result " + rs_Result.rs_name + " " + r.error);
                }
                else
                {
                    // need to update the range and Flag if a formula
                    numericResult nr = TestHelper.returnNumericResult(r.result, Convert.ToInt32(rs_Result.rs_dp));
                    cRow["Result"] = nr.sResult;
                    updateReferenceRanges(row);
                }
                // Both change markers are set on every calculated row, including those that
                // failed.
                cRow["ResultChanged"] = true;
                cRow["RChanged"] = true;
                // A recalculated row with status "C" is put back to "S"; rows in other statuses
                // keep theirs.
                if(cRow.ToDbString("r_status") == "C")
                {
                    cRow["cr_rstatus"] = "S";
                    cRow["r_status"] = "S";
                }

            }
        }

        /// <summary>
        /// Builds the range lookup from the patient's birth date, sex, species and
        /// facility, the collection time and the instrument device, and returns the range text and
        /// flag for the given value.
        /// </summary>
        private ReferenceRangeView updateReferenceRanges(ResultInfo result, PatientDto patient, SampleDto sample, CresultsDto cr)
        {
            // Collects every input the range lookup needs. A missing birth date becomes DateTime's
            // default value rather than failing.
            RangeInfo info = new RangeInfo
                                 {
                                     rsid = cr.resultdata.r_rsid,
                                     value = result.sResult, 
                                     dob = patient.pt_dob.GetValueOrDefault(),
                                     collected = sample.s_dtcollected,
                                     sex = patient.pt_sex,
                                     species = patient.pt_species,
                                     facility = patient.pt_facility,
                                     deviceId = m_Workstation.Instrument.inst_devid
                                 };

            ReferenceRangeView rangeResult = DResultsModel.CalculateReferenceRange(info);

            return rangeResult;
        }

        private void updateReferenceRanges(int row)
        {
            // Parses the shown result using the result type's decimal places. A result that is not
            // a number keeps its current flag and range.
            numericResult nr = TestHelper.returnNumericResult(fg_Results.Rows[row]["Result"].ToString(), ((DresultTypeDto)ResultsModel.FromId(fg_Results.Rows[row]["cr_rsid"].OtoInt(), false)).rs_dp);
            if (nr.notNumber) return;

            int resultSetIdx = fg_Results.Rows[row]["cr_idx"].OtoInt();

            // The result set is found in the current cup by cr_idx. The found entry supplies the
            // rsid used for the range lookup.
            CresultsDto cres = m_CurrentCupDto.crlist.Find(i => i.cr_idx == resultSetIdx);

            ResultInfo r = new ResultInfo
                              {
                                  isNotNumber = nr.notNumber,
                                  sResult = nr.sResult,
                                  sModifier = nr.modifier
                              };

            // The isNotNumber field passed here is always false, because non-numbers returned
            // early above.
            var f = updateReferenceRanges(r, m_PatientDto, m_SampleDto, cres);

            fg_Results.Rows[row]["Flag"] = f.rflag;
            fg_Results.Rows[row]["Reference Range"] = f.rrString;
            // Repaints the Flag cell's background to match the new flag.
            updateFlagBackground(row, fg_Results.Cols.IndexOf("Flag"));
        }

        private void fg_Results_CellChecked(object sender, RowColEventArgs e)
        {
            // Ignores the header row and the first column. Of the other columns, only Validate is
            // handled.
            if (e.Row == 0 || e.Col == 0) return;

            int colSelected = e.Col;
            int rowSelected = e.Row;
            if (e.Col != fg_Results.Cols.IndexOf("Validate")) return;

            object CheckValue = fg_Results.Rows[rowSelected][colSelected];
            DataRow row = getDsResultRow(rowSelected);

            // The grid has already applied the new value, so true means the user has just checked
            // Validate.
            if ((bool) CheckValue)
            {
                // Rows already in status V, D or C cannot be validated, and neither can any row
                // while isUnMatched reports true. The check is undone in the grid.
                if (row["cr_rstatus"].ToString() == "V" || row["cr_rstatus"].ToString() == "D" ||
                    row["cr_rstatus"].ToString() == "C" || isUnMatched())
                {
                    e.Cancel = true;
                    fg_Results.Rows[rowSelected][colSelected] = false;
                    return;
                }

                // A result whose flag maps to code "I" needs a result comment before it can be
                // validated.
                if (th.returnCode4DispFlag(row["flag"].ToString()) == "I" &&
                    string.IsNullOrEmpty(fg_Results.Rows[rowSelected]["Result Comment"].ToString()))
                {
                    MessageBox.Show("You must enter a comment to Validate a result with an Instrument Error");
                    e.Cancel = true;
                    fg_Results.Rows[rowSelected][colSelected] = false;
                    return;
                }

                fg_Results.Rows[rowSelected]["VChanged"] = true;
                fg_Results.Rows[rowSelected]["RChanged"] = true;
                fg_Results.Rows[rowSelected]["cr_rstatus"] = "V";
                fg_Results.Rows[rowSelected]["r_status"] = "V";
                fg_Results.Rows[rowSelected]["drStatus"] = eStatus.Modified;
                // need to update the dtDresults table also

                DResultDto dtDResult = m_SampleDto.resultList.Find(r => r.r_id.Value == (int)row["cr_rid"]); 
                dtDResult.r_status = "V";

                int rsid = Convert.ToInt32(row["cr_rsid"]);
                int resultSet = Convert.ToInt32(row["cr_idx"]);
                // Only one result set per rsid stays valid. For example, if rsid 12 has sets 3 and
                // 5, validating set 3 marks set 5 as D in both the table and its DTO.
                var rows = dsResults.Tables["results"].Select(string.Format("cr_rsid = {0}", rsid));
                foreach (DataRow crow in rows)
                {
                    if (Convert.ToInt32(crow["cr_idx"]) != resultSet)
                    {
                        crow["cr_rstatus"] = "D";
                        crow["r_status"] = "D";
                        crow["drStatus"] = eStatus.Modified;
                        crow["RChanged"] = true;

                        dtDResult = m_SampleDto.resultList.Find(r => r.r_id.Value == (int)crow["cr_rid"]);
                        dtDResult.r_status = "D";
                    }
                }

                cupResultsChanged = true;

                // Reruns formulas that depend on this rsid, now that the valid value is fixed.
                recalc(resultSet, rsid);
            }
            else
            {
                int rsid = Convert.ToInt32(row["cr_rsid"]);
                int resultSet = Convert.ToInt32(row["cr_idx"]);
                // A row stored as "V" cannot be unchecked; one validated in this session
                // (VChanged set) can.
                if (fg_Results.Rows[rowSelected]["r_status"].ToString() == "V" &&
                    !true.Equals(fg_Results.Rows[rowSelected]["VChanged"]))
                {
                    e.Cancel = true;
                    fg_Results.Rows[rowSelected][colSelected] = true;
                    return;
                }
                fg_Results.Rows[rowSelected]["VChanged"] = true;
                fg_Results.Rows[rowSelected]["RChanged"] = true;
                fg_Results.Rows[rowSelected]["cr_rstatus"] = "S";
                fg_Results.Rows[rowSelected]["r_status"] = "S";
                fg_Results.Rows[rowSelected]["drStatus"] = eStatus.Modified;

                // Unvalidating returns this row to S and every other set of the same rsid to R.
                // The result DTOs are not touched on this path.
                var rows = dsResults.Tables["results"].Select(string.Format("cr_rsid = {0}", rsid));
                foreach (DataRow crow in rows)
                {
                    if (Convert.ToInt32(crow["cr_idx"]) != resultSet)
                    {
                        crow["cr_rstatus"] = "R";
                        crow["r_status"] = "R";
                        crow["RChanged"] = true;
                        crow["drStatus"] = eStatus.Modified;
                    }
                }
            }

            fg_Results.Refresh();

            // Updates the Validate All button to the new check states.
            setBtnValidateAll();
        }

        /// <summary>
        /// Applies a status to the result DTO with this row's r_id, and to the cup result with this
        /// row's cr_idx in every cup of the sample.
        /// </summary>
        private void updateDresultStatus(DataRow row, string status)
        {
            updateDresultStatus(Convert.ToInt32(row["r_id"]), status);

            foreach (CupDto cup in m_SampleDto.cuplist)
            {
                CresultsDto c = cup.crlist.Find(crr => crr.cr_idx == Convert.ToInt32(row["cr_idx"]));
                if (c != null)
                {
                    c.cr_rstatus = status;
                    c.Status = eStatus.Modified;
                    c.resultdata.r_status = status;
                    c.resultdata.Status = eStatus.Modified;
                }
            }
        }

        private void updateDresultStatus(int rid, string status)
        {
            DResultDto dtDResult = m_SampleDto.resultList.Find(r => r.r_id == rid);
            // The DTO is changed and marked Modified only when its status actually differs, so
            // repeat calls leave it clean.
            if(dtDResult != null && dtDResult.r_status != status) 
            {
                dtDResult.r_status = status;
                dtDResult.Status = eStatus.Modified;
            }
        }

        /// <summary>
        /// Maps a grid row to its results-table row through cr_idx, taking the first match.
        /// </summary>
        private DataRow getDsResultRow(int fgRow)
        {
            int resultSet = Convert.ToInt32(fg_Results.Rows[fgRow]["cr_idx"]);
            var rows = dsResults.Tables["results"].Select(string.Format("cr_idx = {0}", resultSet));

            if (rows == null) return null;
            return rows[0];
        }

        private void fg_Results_CellChanged(object sender, RowColEventArgs e)
        {
        }

        /// <summary>
        /// Sorting reorders the rows, so the flag colours of the Flag and flg columns are repainted
        /// and deleted rows get the deleted style again.
        /// </summary>
        private void fg_Results_AfterSort(object sender, SortColEventArgs e)
        {
            int iDispFlag = fg_Results.Cols.IndexOf("Flag");
            int iFlgCol = fg_Results.Cols.IndexOf("flg");
            string status;
            string code;
            for (int i = 1; i < fg_Results.Rows.Count; i++)
            {
                string result = fg_Results.Rows[i]["result"].ToString();
                code = fg_Results.Rows[i]["Code"].ToString();
                updateFlagBackground(i, iDispFlag);
                updateFlagBackground(i, iFlgCol);

                status = fg_Results.Rows[i]["r_status"].ToString();
                if (status == "D")
                {
                    fg_Results.Rows[i].Style = csDeleted; // use this instead of just setting the cell  style 
                }
            }
        }

        private void fg_ResultsRun_EnterCell(object sender, EventArgs e)
        {
            // The run grid groups columns three per run, and columns before 3 are ignored.
            // ignoreEnterCell also blocks handling.
            if (fg_ReRun.Col < 3)return;
            if (ignoreEnterCell) return;

            if (selectedRun != -1)
            {
                // Resets the header style of the previously selected run before the new one is
                // highlighted.
                CellRange cr = fg_ReRun.GetCellRange(0, selectedRun * 3, 0, (selectedRun * 3) + 2);
                cr.Style = csNormal;
            }
            
            // Works out the run from the column. For example, column 7 gives run 2, and header
            // cells 6 to 8 are highlighted.
            selectedRun = fg_ReRun.Col / 3;
            CellRange cr1 = fg_ReRun.GetCellRange(0, selectedRun * 3, 0, (selectedRun * 3) + 2);
            cr1.Style = csCritical;
            // The header text of the run is parsed as the run's date and time, and the button
            // shows the header of the current column.
            selected_dtRun = Convert.ToDateTime(cr1.Data.ToString());
            btn_SelectReRun.Text = "Use Run " + fg_ReRun.Rows[0][fg_ReRun.Col];
            btn_SelectReRun.Visible = true;
        }

        private void fg_Results_EnterCell(object sender, EventArgs e)
        {
            if (fg_Results.Row < 1)return;  //dont want to disable results editing on a cup/result comment edit
            if (ignoreEnterCell) return;  //dont want double clicks to trigger

            // Leaving an open comment editor saves its text and hides it before the new cell is
            // handled.
            if (gb_ResultCmt.Visible)
            {
                updateComment();
                rtb_ResultCmt.Clear();
                gb_ResultCmt.Visible = false;
            }

            // Only the Result, Validate and Result Comment columns take the cursor; any other
            // column moves on with nextCol.
            if (fg_Results.Col != fg_Results.Cols.IndexOf("Result") &&
                fg_Results.Col != fg_Results.Cols.IndexOf("Validate") &&
                fg_Results.Col != fg_Results.Cols.IndexOf("Result Comment"))
            {
                nextCol();
                return;
            }

            // Validate cannot be edited on network-override workstations.
            if (fg_Results.Col == fg_Results.Cols.IndexOf("Validate") &&
                m_Workstation.Instrument.inst_wstype == WorkstationType.NetworkOverride)
            {
                nextCol();
                return;
            }

            if (fg_Results.Col == fg_Results.Cols.IndexOf("Result"))
            {
                // Validated and deleted results cannot be edited, so the cursor moves past them.
                if (fg_Results.GetCellCheck(fg_Results.Row, fg_Results.Cols.IndexOf("Validate")) == CheckEnum.Checked)
                {
                    nextCol();
                    return;
                }

                if (fg_Results.Rows[fg_Results.Row]["cr_rstatus"].OtoString() == "D")  //dont allow access to deleted results
                {
                    nextCol();
                    return;
                }

                fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csNormal);  // set blue background for enabled cell

                int rsid = fg_Results.Rows[fg_Results.Row]["cr_rsid"].OtoInt();
                string rsType = fg_Results.Rows[fg_Results.Row]["rts_code"].ToString();
 
                // The result type code decides the editor. N edits in the cell and A opens the
                // alpha pick list. C moves to the next row. P opens the PDF dialog.
                switch (rsType)
                {
                    case "N":
                        gb_Alpha.Visible = false;
                        gb_Textural.Visible = false;
                        gb_Image.Visible = false;
                        gb_PDF.Visible = false;
                        break;
                    case "A":
                        DataTable dtAlpha = new DataTable();
                        dtAlpha = th.returnDTAlphaResults(rsid, m_Workstation.Instrument.Device.dev_id);
                        fg_Alpha.AutoResize = true;
                        fg_Alpha.DataSource = dtAlpha;
                        fg_Alpha.Cols["ars_id"].Visible = false;
                        fg_Alpha.Cols["x_flagid"].Visible = false;

                        // currentResultRow tells fg_Alpha_MouseUp which grid row gets the picked
                        // value.
                        currentResultRow = fg_Results.Row;
                        gb_Alpha.Visible = true;
                        gb_Textural.Visible = false;
                        gb_Image.Visible = false;
                        gb_PDF.Visible = false;
                        break;
                    case "C":
                        nextRow();
                        break;
                    case "P":
                        var myPDF = new dPdfView(m_PatientDto, rsid);
                        myPDF.ShowDialog();
                        // A PDF added in the dialog puts the result back to S. The method then
                        // returns without opening the comment handling.
                        if (myPDF.ResultPdfState == eResultPdfState.New)
                        {
                            fg_Results.Rows[fg_Results.Row]["cr_rstatus"] = "S";
                        }
                        return;
                    default:
                        break;
                }
            }

            if (fg_Results.Col == fg_Results.Cols.IndexOf("Result Comment"))
            {
                // Stores the cell being commented on so the text can be written back when the
                // editor closes. The doctors group is shown but disabled while the comment is
                // edited.
                currentResultRow = fg_Results.Row;
                currentResultCol = fg_Results.Col;
                fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csSelected);
                rtb_ResultCmt.Text = fg_Results.Rows[fg_Results.Row][fg_Results.Col].ToString();
                gb_ResultCmt.Visible = true;
                gb_ResultCmt.BringToFront();
                gb_Doctors.Visible = true;
                gb_Doctors.Enabled = false;
                gb_Alpha.Visible = false;
                rtb_ResultCmt.Focus();
            }
        }

        private void fg_Results_LeaveCell(object sender, EventArgs e)
        {
            if (fg_Results.Col == fg_Results.Cols.IndexOf("Result Comment"))
            {
                // The style is reset only for a valid data row in the Result Comment column.
                if (fg_Results.Row > fg_Results.Rows.Count - 1) return;
                if (fg_Results.Row < 1) return;
                fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csNormal);
            }
        }

        private void fg_Alpha_MouseUp(object sender, MouseEventArgs e)
        {
            if (fg_Alpha.Row < 1) return;

            // Alpha results cannot be picked while the current cup's status is U.
            if (m_CurrentCupDto.cup_status == "U")
            {
                MessageBox.Show(
                    "You cannot change an Unmatched Alpha Result.  Please match up first.");
                return;
            }

            // ignoreEnterCell stays set while grid cells are written, so the writes do not re-run
            // fg_Results_EnterCell. It is cleared before nextRow, so moving to the next row routes
            // normally.
            ignoreEnterCell = true;
            // The raw value keeps the alpha option id, while Result shows its description. The
            // flag comes from the option's x_flagid.
            fg_Results.Rows[currentResultRow]["r_raw"] = fg_Alpha.Rows[fg_Alpha.Row]["ars_id"].ToString();
            fg_Results.Rows[currentResultRow]["Result"] = fg_Alpha.Rows[fg_Alpha.Row]["Description"].ToString();
            fg_Results.Rows[currentResultRow]["flag"] = th.returnDispFlag4ID( Convert.ToInt32(fg_Alpha.Rows[fg_Alpha.Row]["x_flagid"]));

            updateFlagBackground(currentResultRow, fg_Results.Cols.IndexOf("Flag"));

            ResultsDto results = ResultsModel.Persistent.Find(p => p.rs_id == fg_Results.Rows[currentResultRow]["cr_rsid"].OtoInt());

            // Alpha results take their range text from the result type's rs_alpharange instead of
            // the numeric range lookup.
            fg_Results.Rows[currentResultRow]["Reference Range"] = results.rs_alpharange;

            // Copies the shown flag into the flg column, which the sort handler also repaints.
            fg_Results.Rows[currentResultRow]["flg"] = fg_Results.Rows[currentResultRow]["flag"];
            fg_Results.Rows[currentResultRow]["RChanged"] = true;
            fg_Results.Rows[currentResultRow]["ResultChanged"] = true;
            fg_Results.Rows[currentResultRow]["r_status"] = "S";
            fg_Results.Rows[currentResultRow]["cr_rstatus"] = "S";
            cupResultsChanged = true;
            fg_Results.AutoSizeCols();
            gb_Alpha.Visible = false;
            ignoreEnterCell = false;
            nextRow();
            fg_Results.Focus();
        }

        private void fg_Alpha_EnterCell(object sender, EventArgs e)
        {
        }
    
        private void fg_QCCupList_MouseUp(object sender, MouseEventArgs e)
        {
            // Grid row 0 is the header, so grid row r holds "qcc" table row r-1.
            int r = fg_QCCups.MouseRow;
            if (r < 1) return;

            int c = fg_QCCups.MouseCol;

            // Previous and Next are enabled by comparing this row with firstQCCupRow and
            // lastQCCupRow.
            currentQCCupRow = r;            //assign before activate the control

            // initializing is held true only while the cup's results load into the grid.
            initializing = true;
            fillfgQCResults(Convert.ToInt32(dsQCCups.Tables["qcc"].Rows[r - 1]["qcc_id"]));   
            initializing = false;
            disableQCCupList();

            if (firstQCCupRow == currentQCCupRow)
            {
                btn_Previous.Enabled = false;
            }
            else
            {
                btn_Previous.Enabled = true;
            }


            if (currentQCCupRow == lastQCCupRow)
            {
                btn_Next.Enabled = false;
            }
            else
            {
                btn_Next.Enabled = true;
            }

            fg_QCResults.Focus();
            if (fg_QCResults.Rows.Count>1)
            {
                fg_QCResults.Select(1, fg_QCResults.Cols.IndexOf("Result"));
            }
        }

        private void getQCCups()
        {
            // The tab control is hidden and the wait cursor shown while cups are read, and both
            // are restored once the table is rebuilt.
            tab_Control.Visible = false;
            Cursor.Current = Cursors.WaitCursor;
            DataTable tdt = QcCupModel.ReadCups(m_Workstation);

            DataTable qcc = new DataTable("qcc");

            DataColumn dc = qcc.Columns.Add("qcc_id", typeof(System.Int32));
            DataColumn sc = qcc.Columns.Add("Cup", typeof(string));
            sc = qcc.Columns.Add("Control", typeof(string));
            sc = qcc.Columns.Add("Status", typeof(string));
            sc = qcc.Columns.Add("Date Time", typeof(string));

            foreach (DataRow dr in tdt.Rows)
            {
                DataRow newRow = qcc.NewRow();
                newRow["qcc_id"] = dr["qcc_id"];
                //decide how to display the cupnumber in the grid
                switch (m_Workstation.Instrument.inst_referenceby)
                {
                    case WorkstationRefBy.TestNumber:
                        newRow["Cup"] = dr["Cup"].ToString();
                        break;
                    case WorkstationRefBy.Sequence:
                        newRow["Cup"] = dr["qcc_seq"].ToString();
                        break;
                    case WorkstationRefBy.Tray_Cup:
                        newRow["Cup"] = dr["qcc_traycup"].ToString();
                        break;
                }
 
                newRow["Control"] = dr["Control"].ToString();
                newRow["Status"] = dr["Status"].ToString();
                newRow["Date Time"] = dth.convertdbDateTime2str(dr["Date Time"].ToString());
                qcc.Rows.Add(newRow);
                
            }

            // Replaces an existing "qcc" table, so a reload rebinds the grid to fresh data.
            if (dsQCCups.Tables.Count == 0)
            {
                dsQCCups.Tables.Add(qcc);
            }
            else 
            {
                dsQCCups.Tables.Remove("qcc");
                dsQCCups.Tables.Add(qcc);
            }
            tab_Control.Visible = true;
            Cursor.Current = Cursors.Default;

            setupFGQCCups();

            // Navigation bounds are the data rows of the bound grid. For example, 4 cups give rows
            // 1 to 4, so lastQCCupRow is 4.
            firstQCCupRow = 1;
            lastQCCupRow = fg_QCCups.Rows.Count - 1;
        }

        private void setupFGQCCups()
        {
            
            // Binds through a DataViewManager to the "qcc" table and hides the id column, which is
            // still read back on click.
            DataViewManager dvm = new DataViewManager(dsQCCups);
            fg_QCCups.AutoResize = true;
            fg_QCCups.SetDataBinding(dvm, "qcc");
            fg_QCCups.Cols["qcc_id"].Visible = false;
        }

        private void enableQCCupList()
        {
            // The click handler is attached here and detached in disableQCCupList. The two calls
            // must alternate, or clicks fire the handler more than once.
            fg_QCCups.MouseUp += fg_QCCupList_MouseUp;

            fg_QCCups.Visible = true;
            fg_QCCups.Focus();
            fg_QCResults.Visible = false;
            btn_Back.Visible = false;
            btn_Next.Visible = false;
            btn_Previous.Visible = false;
            btn_SaveCupResults.Visible = false;
            gb_currentControl.Visible = false;
            btn_ValidateAll.Visible = false;
            btn_AddControl.Visible = true;
            btn_DeleteCup.Visible = false;
        }

        /// <summary>
        /// Shows the QC results view and its buttons in place of the cup list. The first result
        /// cell is selected when the grid has any data rows.
        /// </summary>
        private void disableQCCupList()
        {
            fg_QCCups.Visible = false;
            fg_QCCups.MouseUp -= fg_QCCupList_MouseUp;

            fg_QCResults.Visible = true;
            btn_Back.Visible = true;
            btn_Next.Visible = true;
            btn_Previous.Visible = true;
            btn_SaveCupResults.Visible = true;
            btn_ValidateAll.Visible = true;
            btn_DeleteCup.Visible = true;
            gb_currentControl.Visible = true;
            if (fg_QCResults.Rows.Count > 1)
            {
                fg_QCResults.Select(1, fg_QCResults.Cols.IndexOf("Result"));
            }
            Refresh();
        }
    }
}
