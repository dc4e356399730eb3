/*
 * Shows and edits the analyte results of the cup picked in fg_SampleList, in the fg_Results grid.
 * The grid is bound to the "results" table of dsResults and filtered by testfilter. setUpfgResults
 * binds and formats the grid, builds the cell styles that both updateFlagBackground overloads use,
 * and fills the sample, patient and doctor boxes. It detaches the grid's handlers while it works
 * and attaches them again at the end. An edit to a Result cell goes from fg_Results_AfterEdit to
 * ResultEdited, then UpdateEditedResult, then ValidateResultChange, which change the cup result in
 * m_CurrentCupDto in place. When a value already existed, ResultEdited also adds a deleted copy
 * under a new id taken from m_NewId.
 */
using C1.Win.C1FlexGrid;
using CommonLib;
using xLab.Common;
using Newtonsoft.Json;
using Reporting;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLab.Common.Models;
using xLab.Enums;
using prineTia.Framework;
using xLabShared;
using Syncfusion.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using xLab.Types;
using C1.Win.C1FlexGrid.Util;
using DateTimeHandler = xLab.Common.DateTimeHandler;
using TestHelper = xLabShared.TestHelper;
using WorkstationType = xLab.Common.WorkstationType;

namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {
        #region results fg procedures

        /// <summary>
        /// Unbinds the grid and leaves only the header row, row 0. currentResultRow goes to -1 so
        /// that no result row counts as current.
        /// </summary>
        private void clearFgResults()
        {
            fg_Results.SetDataBinding(null, "");
            fg_Results.Rows.Count = 1;
            currentResultRow = -1;
        }


        /// <summary>
        /// Rebinds fg_Results through a new DataViewManager so that the current testfilter takes
        /// effect. It does not apply the POrder sort, hidden columns or styles again, as
        /// setUpfgResults does.
        /// </summary>
        private void refreshFgResults()
        {
            DataViewManager dvm = new DataViewManager(dsResults);
            dvm.DataViewSettings["results"].RowFilter = testfilter;
            fg_Results.SetDataBinding(dvm, "results");
        }


        /// <summary>
        /// Binds and formats the results grid for the sample at currentCupRow in fg_SampleList.
        /// Grid events are detached first and attached again only near the end, so the binding,
        /// sort, header caption and style work here does not reach the cell and edit handlers.
        /// </summary>
        private void setUpfgResults()
        {
            disableFGResultsEvents();
            TestHelper th = new TestHelper();
            DataViewManager dvm = new DataViewManager(dsResults);
            DataViewSetting dvs;
            fg_Results.ExtendLastCol = true;


            dvs = dvm.DataViewSettings["results"];
            dvs.RowFilter = testfilter;
            fg_Results.SetDataBinding(dvm, "results");
            // Orders the rows by the POrder column after binding, so the results show in that
            // order and not in table order.
            fg_Results.Sort(SortFlags.Ascending, fg_Results.Cols.IndexOf("POrder"));

            fg_Results.KeyActionEnter = KeyActionEnum.MoveDown;
            fg_Results.KeyActionTab = KeyActionEnum.MoveAcross;

            fg_Results.Cols["cr_idx"].Visible = false;
            fg_Results.Cols["rs_type"].Visible = false;
            fg_Results.Cols["rts_code"].Visible = false;
            fg_Results.Cols["cr_rsid"].Visible = false;
            fg_Results.Cols["cr_rid"].Visible = false;
            fg_Results.Cols["cr_rstatus"].Visible = false;
            fg_Results.Cols["r_raw"].Visible = false;
            fg_Results.Cols["RChanged"].Visible = false;
            fg_Results.Cols["VChanged"].Visible = false;
            fg_Results.Cols["ResultChanged"].Visible = false;
            fg_Results.Cols["Code"].Visible = false;
            fg_Results.Cols["r_dtresultin"].Visible = false;
            fg_Results.Cols["r_resultinfrom"].Visible = false;
            fg_Results.Cols["r_id"].Visible = false;
            fg_Results.Cols["r_resultinby"].Visible = false;
            fg_Results.Cols["drStatus"].Visible = false;
            fg_Results.Cols["testlist"].Visible = false;
            fg_Results.Cols["r_deviceid"].Visible = false;
            // On a Manual workstation the Validate column is read-only.
            if (m_Workstation.Instrument.inst_wstype == WorkstationType.Manual)
            {
                fg_Results.Cols["Validate"].AllowEditing = false;
            }

            // Results can be typed only for a matched sample. isUnMatched also decides the
            // UNMATCHED tag in the container text below.
            if (isUnMatched())
            {
                fg_Results.Cols["Result"].AllowEditing = false;
            }
            else
            {
                fg_Results.Cols["Result"].AllowEditing = true;
            }

            fg_Results.Cols["Analyte"].AllowEditing = false;
            fg_Results.Cols["Units"].AllowEditing = false;
            fg_Results.Cols["Reference Range"].AllowEditing = false;
            fg_Results.Cols["Flag"].AllowEditing = false;

            // Row 0 is the header row, so this sets the caption of the r_status column.
            fg_Results.Rows[0]["r_status"] = "St";

            // These styles are kept in fields and used by both updateFlagBackground overloads, so
            // those overloads must run only after this setup. Abnormal covers flags H, L and A,
            // Critical covers CL and CH, and InstError covers I.
            csAbnormal = fg_Results.Styles.Add("Abnormal");
            csAbnormal.BackColor = Color.Yellow;
            csAbnormal.ForeColor = Color.Black;
            csAbnormal.Font = new Font(this.Font, FontStyle.Bold);

            csCritical = fg_Results.Styles.Add("Critical");
            csCritical.BackColor = Color.Red;
            csCritical.ForeColor = Color.Black;
            csCritical.Font = new Font(this.Font, FontStyle.Bold);

            csInstError = fg_Results.Styles.Add("InstError");
            csInstError.BackColor = Color.DeepPink;

            csNormal = fg_Results.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;
            csNormal.Font = new Font(this.Font, FontStyle.Regular);

            csDeleted = fg_Results.Styles.Add("Deleted");
            csDeleted.BackColor = Color.White;
            csDeleted.ForeColor = Color.Gray;
            csDeleted.Font = new Font(this.Font, FontStyle.Italic);

            csSelected = fg_QCResults.Styles.Add("Selected");
            csSelected = fg_Results.Styles.Add("Selected");
            csSelected.BackColor = Color.Goldenrod;

            csSelectedRun = fg_Results.Styles.Add("SelectedRun");
            csSelectedRun.BackColor = Color.Black;
            csSelectedRun.ForeColor = Color.White;

            // The two test-selection styles belong to the fg_Tests grid, not to fg_Results.
            csTestNotSelected = fg_Tests.Styles.Add("TestNotSelected");
            csTestNotSelected.BackColor = Color.White;
            csTestNotSelected.ForeColor = Color.Black;

            csTestSelected = fg_Tests.Styles.Add("TestSelected");
            csTestSelected.BackColor = Color.DarkBlue;
            csTestSelected.ForeColor = Color.White;

            // The Flag and flg columns are each coloured from their own text. The loop starts at 1
            // to skip the header row, and it also refreshes the reference range of every data row.
            int flagCol = fg_Results.Cols.IndexOf("Flag");
            int dFgCOl = fg_Results.Cols.IndexOf("flg");
            for (int i = 1; i < fg_Results.Rows.Count; i++)
            {
                string resTxt = fg_Results.Rows[i]["result"].ToString();
                string testCode = fg_Results.Rows[i]["Code"].ToString();
                updateReferenceRanges(i);

                updateFlagBackground(i, flagCol);
                updateFlagBackground(i, dFgCOl);
                // Rows with r_status D, such as the history rows that configureDsResultRow builds,
                // are shown in grey italics.
                if (fg_Results.Rows[i]["r_status"].ToString() == "D")
                {
                    fg_Results.Rows[i].Style = csDeleted;
                }
            }

            // The text boxes read the fg_SampleList row at currentCupRow, which must point at a
            // real row. For an unmatched sample the container line ends with "(UNMATCHED)" after
            // the sample type.
            string unm = string.Empty;
            if (isUnMatched()) unm = "    (UNMATCHED)";
            tb_currentContainer.Text = string.Format("Container:{0} Lab#:{1} Sample Type:{2} {3}",
                fg_SampleList.Rows[currentCupRow]["Container ID"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Accession"].ToString(),
                fg_SampleList.Rows[currentCupRow]["Sample type"].ToString(),
                unm
                );

            tb_CurrentPatient.Text = string.Format("MRN:{0} Patient:{1} - SEX:{2}, DOB: {3} Facility {4}",
                           fg_SampleList.Rows[currentCupRow]["MRN"].ToString(),
                           fg_SampleList.Rows[currentCupRow]["Patient"].ToString(),
                           fg_SampleList.Rows[currentCupRow]["Sex"].ToString(),
                           fg_SampleList.Rows[currentCupRow]["DOB"].ToString(),
                           m_FacilityDto.fname
                           );

            tb_oDoctor.Text = fg_SampleList.Rows[currentCupRow]["oDoctor"].ToString();
            tb_oPhone.Text = fg_SampleList.Rows[currentCupRow]["oPhone"].ToString();
            tb_pDoctor.Text = fg_SampleList.Rows[currentCupRow]["pDoctor"].ToString();
            tb_pPhone.Text = fg_SampleList.Rows[currentCupRow]["pPhone"].ToString();

            // The doctor group is shown but disabled, so its boxes can't be edited here.
            gb_Doctors.Visible = true;
            gb_Doctors.Enabled = false;
            enableFGResultsEvents();
            // Puts the cursor on the Result cell of the first data row, then sizes the columns to
            // their content.
            fg_Results.Select(1, fg_Results.Cols.IndexOf("Result"));
            fg_Results.AutoSizeCols();
        }

            /// <summary>
            /// Attaches the EnterCell handler of the fg_ReRun grid. As with any C# event, attaching
            /// it twice makes the handler run twice per event.
            /// </summary>
            private void enableFGResultsRunEvents()
            {
                fg_ReRun.EnterCell += fg_ResultsRun_EnterCell;
            }

            /// <summary>
            /// Detaches the fg_ReRun EnterCell handler that enableFGResultsRunEvents attached.
            /// </summary>
            private void disableFGResultsRunEvents()
            {
                fg_ReRun.EnterCell -= fg_ResultsRun_EnterCell;
            }

        /// <summary>
        /// Attaches the results grid handlers. setUpfgResults calls disableFGResultsEvents first
        /// and this method last.
        /// </summary>
        private void enableFGResultsEvents()
        {
        
            fg_Results.CellChanged += fg_Results_CellChanged;
            fg_Results.CellChecked += fg_Results_CellChecked;
            fg_Results.AfterSort += fg_Results_AfterSort;
            fg_Results.EnterCell += fg_Results_EnterCell;
            fg_Results.BeforeEdit += fg_Results_BeforeEdit;
            fg_Results.AfterEdit += fg_Results_AfterEdit;
         
            fg_Results.LeaveCell += fg_Results_LeaveCell;
        }

        /// <summary>
        /// Detaches the results grid handlers so that programmatic changes to the grid don't run
        /// them.
        /// </summary>
        private void disableFGResultsEvents()
        {
            fg_Results.CellChanged -= fg_Results_CellChanged;
            fg_Results.CellChecked -= fg_Results_CellChecked;
            fg_Results.AfterSort -= fg_Results_AfterSort;
            fg_Results.EnterCell -= fg_Results_EnterCell;
            fg_Results.AfterEdit -= fg_Results_AfterEdit;
          
            fg_Results.LeaveCell -= fg_Results_LeaveCell;
        }

        /// <summary>
        /// Colours one flag cell of any grid from its displayed text. FromDisp turns the display
        /// form for the current facility into a flag code. For example CH picks csCritical, A or H
        /// picks csAbnormal, and an empty or unknown code falls to csNormal.
        /// </summary>
        private void updateFlagBackground(C1FlexGrid fg, int fgr, int fgc)
        {
            string flg = ResultFlagModel.FromDisp(fg.Rows[fgr][fgc].ToString(), QSCommonEnv.Facility);
            switch (flg)
            {
                case "H":
                case "L":
                    {
                        fg.SetCellStyle(fgr, fgc, csAbnormal);
                        break;
                    }

                case "CL":
                case "CH":
                    {
                        fg.SetCellStyle(fgr, fgc, csCritical);
                        break;
                    }

                case "I":
                    {
                        fg.SetCellStyle(fgr, fgc, csInstError);
                        break;
                    }

                case "A":
                    {
                        fg.SetCellStyle(fgr, fgc, csAbnormal);
                        break;
                    }

                default:
                    {
                        fg.SetCellStyle(fgr, fgc, csNormal);
                        break;
                    }
            }
        }

        /// <summary>
        /// Uses the same flag-to-style mapping as the overload above, applied to a cell of
        /// fg_Results.
        /// </summary>
        private void updateFlagBackground(int fgr, int fgc)
        {
            string flg = ResultFlagModel.FromDisp(fg_Results.Rows[fgr][fgc].ToString(), QSCommonEnv.Facility);
            switch (flg)
            {
                case "H":
                case "L":
                    {
                        fg_Results.SetCellStyle(fgr, fgc, csAbnormal);
                        break;
                    }

                case "CL":
                case "CH":
                    {
                        fg_Results.SetCellStyle(fgr, fgc, csCritical);
                        break;
                    }

                case "I":
                    {
                        fg_Results.SetCellStyle(fgr, fgc, csInstError);
                        break;
                    }

                case "A":
                    {
                        fg_Results.SetCellStyle(fgr, fgc, csAbnormal);
                        break;
                    }

                default:
                    {
                        fg_Results.SetCellStyle(fgr, fgc, csNormal);
                        break;
                    }
            }
        }

        #endregion

        #region Result Validation

        /// <summary>
        /// Applies a typed result to CloneCr and its resultdata, following the result type in
        /// resultStatic. It returns false only for an alphanumeric code that the device's alpha
        /// list lacks, after showing a message box. Every other case returns true.
        /// UpdateEditedResult passes the live cup result, so the changes land on it directly.
        /// </summary>
        private bool ValidateResultChange(CresultsDto CloneCr, ResultsDto resultStatic, ResultInfo newOres)
        {
            switch ((ResultTypes)resultStatic.rs_type.Value)
            {
                case ResultTypes.AlphaNumeric:
                    {
                        // alpha need to check if id is the right one or parent result id
                        var ars = th.returnAlphaResults(resultStatic.rs_id.Value, m_Workstation.Instrument.Device.dev_id);
                        var art = ars.Find(a => a.ars_code.ToUpper() == newOres.sResult);
                        if (art == null) { System.Windows.Forms.MessageBox.Show("Invalid Alpha Code"); return false; }
                        // The stored raw value becomes the id of the matching alpha entry, not the
                        // typed code. Its flag is the display flag for that entry's ars_flag, and
                        // both are copied into resultdata as a manual entry by the current user.
                        CloneCr.cr_raw = art.ars_id.ToString();
                        CloneCr.cr_resflag = th.returnDispFlag4ID(Convert.ToInt32(art.ars_flag));
                        CloneCr.resultdata.r_raw = CloneCr.cr_raw;
                        CloneCr.resultdata.r_refflag = CloneCr.cr_resflag;
                        CloneCr.resultdata.r_resultinfrom = "M";
                        CloneCr.resultdata.r_resultinby = QSCommonEnv.mUID;
                        CloneCr.resultdata.r_dtresultin = DateTime.Now;
                        break;
                    }

                // These multi-value types are not changed here. UpdateEditedResult still marks
                // them as updated.
                case ResultTypes.Quantitative:
                case ResultTypes.QuadResults:
                case ResultTypes.FiveResults:
                case ResultTypes.SixResults:
                case ResultTypes.SevenResults:
                case ResultTypes.EightResults:
                case ResultTypes.NineResults:
                    {
                        break;
                    }

                case ResultTypes.Numeric:
                case ResultTypes.UTAS_ID:
                    {
                        CloneCr.cr_raw = newOres.sResult;
                        CloneCr.resultdata.r_raw = newOres.sResult;
                        // An empty entry clears the result: the status becomes C and the entry
                        // time, user and source are reset. A non-empty entry records manual entry
                        // "M" by the current user at the current time.
                        if (string.IsNullOrEmpty(newOres.sResult))
                        {
                            CloneCr.cr_rstatus = "C";
                            CloneCr.resultdata.r_status = "C";
                            CloneCr.resultdata.r_dtresultin = default;
                            CloneCr.resultdata.r_resultinby = null;
                            CloneCr.resultdata.r_resultinfrom = string.Empty;
                            CloneCr.cr_status = "C";
                        }
                        else
                        {
                            CloneCr.resultdata.r_dtresultin = DateTime.Now;
                            CloneCr.resultdata.r_resultinby = QSCommonEnv.mUID;
                            CloneCr.resultdata.r_resultinfrom = "M";
                        }

                        // Numeric results also get a flag and a range from the patient and the
                        // sample. For example, rlow 3.5 and rhigh 5.1 are stored as the range "3.5
                        // to 5.1".
                        var rrd = updateReferenceRanges(newOres, m_PatientDto, m_SampleDto, CloneCr);
                        CloneCr.cr_resflag = rrd.rflag;
                        CloneCr.cr_refrng = rrd.rlow + " to " + rrd.rhigh;
                        CloneCr.resultdata.r_refflag = rrd.rflag;
                        CloneCr.resultdata.r_range = rrd.rlow + " to " + rrd.rhigh;
                        break;
                    }

                // Selection results follow the same clear-or-record rule as numeric results, but
                // get no reference range or flag.
                case ResultTypes.Selection:
                    {
                        CloneCr.cr_raw = newOres.sResult;
                        CloneCr.resultdata.r_raw = newOres.sResult;
                        if (string.IsNullOrEmpty(newOres.sResult))
                        {
                            CloneCr.cr_rstatus = "C";
                            CloneCr.resultdata.r_status = "C";
                            CloneCr.resultdata.r_dtresultin = default;
                            CloneCr.resultdata.r_resultinby = null;
                            CloneCr.resultdata.r_resultinfrom = string.Empty;
                            CloneCr.cr_status = "C";
                        }
                        else
                        {
                            CloneCr.resultdata.r_dtresultin = DateTime.Now;
                            CloneCr.resultdata.r_resultinby = QSCommonEnv.mUID;
                            CloneCr.resultdata.r_resultinfrom = "M";
                        }

                        break;
                    }

                // Time results follow the same clear-or-record rule, also with no reference range
                // or flag.
                case ResultTypes.Time:
                    {
                        CloneCr.cr_raw = newOres.sResult;
                        CloneCr.resultdata.r_raw = newOres.sResult;
                        if (string.IsNullOrEmpty(newOres.sResult))
                        {
                            CloneCr.cr_rstatus = "C";
                            CloneCr.resultdata.r_status = "C";
                            CloneCr.resultdata.r_dtresultin = default;
                            CloneCr.resultdata.r_resultinby = null;
                            CloneCr.resultdata.r_resultinfrom = string.Empty;
                            CloneCr.cr_status = "C";
                        }
                        else
                        {
                            CloneCr.resultdata.r_dtresultin = DateTime.Now;
                            CloneCr.resultdata.r_resultinby = QSCommonEnv.mUID;
                            CloneCr.resultdata.r_resultinfrom = "M";
                        }

                        break;
                    }

                // Types that are not listed pass through unchanged and count as valid.
                default:
                    {
                        break;
                    }
            }

            return true;
        }

        #endregion

        #region Results Event Procedures

        /// <summary>
        /// Has no body. It is still attached by enableFGResultsEvents.
        /// </summary>
        private void fg_Results_BeforeEdit(object sender, RowColEventArgs e)
        {
        }

        /// <summary>
        /// Ignores the header row and column 0. Any other edit shows the save button and recolours
        /// the Flag cell of the edited row, whichever column was edited.
        /// </summary>
        private void fg_Results_AfterEdit(object sender, RowColEventArgs e)
        {
            DateTimeHandler dh = new DateTimeHandler();

            if (e.Row == 0 || e.Col == 0)
                return;
            int col = e.Col;
            int crRow = e.Row;
            int nRow = crRow;

            btn_SaveCupResults.Visible = true;
            // A Result edit goes through ResultEdited, whose return value this handler does not
            // use. A comment edit only sets the change markers and cupResultsChanged.
            if (e.Col == fg_Results.Cols.IndexOf("Result"))
            {
                ResultEdited(crRow, e);
            }
            else
            if (e.Col == fg_Results.Cols.IndexOf("Result Comment"))
            {
                fg_Results.Rows[crRow]["RChanged"] = true;
                fg_Results.Rows[crRow]["ResultChanged"] = true;
                cupResultsChanged = true;
            }
            // Recolours the Flag cell because ResultEdited may have changed the flag. Then it
            // refreshes the grid, calls setBtnValidateAll and sizes the columns again.
            updateFlagBackground(nRow, fg_Results.Cols.IndexOf("Flag"));
            fg_Results.Refresh();
            setBtnValidateAll();
            fg_Results.AutoSizeCols();
        }

        /// <summary>
        /// Reads the result definition for the row's cr_rsid, then returns true with newOres set to
        /// null on every call.
        /// </summary>
        private bool ResultsEqual(System.Data.DataRow dr, out xLabShared.numericResult newOres)
        {
            newOres = null;
            ResultsDto resultStatic = ResultsModel.FromId(dr.ToInt("cr_rsid", true), false);
         
            return true;
        }

        /// <summary>
        /// Applies the text typed into the Result cell at nRow to the matching cup result. If the
        /// text matches the stored raw value it returns true at once. If the value is rejected, it
        /// restores the cell and returns false.
        /// </summary>
        private bool ResultEdited(int nRow, RowColEventArgs e)
        {
            int curRow = nRow;
            // cr_idx links the grid row to m_CurrentCupDto.crlist, and r_id links it to
            // m_SampleDto.resultList. Both lookups expect the entry to exist.
            int crIdx = fg_Results.Rows[nRow]["cr_idx"].OtoInt();
            string testid = fg_Results.Rows[nRow]["testlist"].OtoString();
            string result = fg_Results.Rows[nRow]["Result"].ToString().Trim();
            System.Data.DataRow dr = getDsResultRow(nRow);
            int? rid = dr.ToInt("r_id", true);
            ResultsDto resultStatic = ResultsModel.FromId(dr.ToInt("cr_rsid", true), false);
            CresultsDto Currentcr = m_CurrentCupDto.crlist.Find(c => c.cr_idx == crIdx);
            // Both clones are made before UpdateEditedResult changes Currentcr.
            CresultsDto CloneCr = Currentcr.Clone(Currentcr);
            DResultDto r = m_SampleDto.resultList.Find(t => t.r_id == rid);
            DResultDto Cloner = r.Clone(r);
            // Compares the trimmed cell text with the stored raw value. For example, " 5.2 "
            // against a raw value of "5.2" counts as no change.
            if (Currentcr.cr_raw == result)
                return true;

            // wasres is true when no raw value existed before. Only when a value did exist does
            // the code below keep a deleted history copy.
            bool wasres = string.IsNullOrWhiteSpace(Currentcr.cr_raw);
            // Builds the result info from the typed text with an empty flag, for the facility and
            // device.
            ResultInfo newOres = ResultInfo.returnDisplayableResult(resultStatic.rs_id, result, string.Empty, QSCommonEnv.Facility, m_deviceid);

            bool ok = UpdateEditedResult(Currentcr, resultStatic, newOres, dr);

            // The grid has already committed the text that ValidateResultChange rejected, so the
            // cell gets back the result the cup still holds.
            if (!ok)
            {
                e.Cancel = true;
                fg_Results.Rows[nRow]["Result"] = ResultInfo.returnDisplayableResult(Currentcr.cr_rsid, Currentcr.resultdata.r_raw, Currentcr.resultdata.r_refflag, QSCommonEnv.Facility, m_deviceid).sResult;
                return false;
            }
            r.r_deviceid = m_deviceid;
            // With a prior value, the clone becomes a deleted (D) record under a new id shared by
            // cr_idx, cr_rid and r_id. For example, m_NewId -3 becomes -4 for all three. The
            // comment names the user who changed the value, and the copy is added to the results
            // data under testid.
            if (!wasres)
            {
                CloneCr.cr_status = "D";
                CloneCr.cr_rstatus = "D";
                CloneCr.cr_comment = Currentcr.cr_comment + ", Result changed by: " + QSCommonEnv.CurrentUser.ucode;
                CloneCr.Status = eStatus.New;
                CloneCr.resultdata.r_status = "D";
                CloneCr.resultdata.Status = eStatus.New;
                CloneCr.cr_idx = --m_NewId;
                CloneCr.cr_rid = m_NewId;
                CloneCr.resultdata.r_id = m_NewId;
                addtodsResults(CloneCr, true, testid);
                r.Status = eStatus.Updated;
                Cloner.Status = eStatus.New;
                Cloner.r_raw = result;
                Cloner.r_resultinfrom = "M";
                Cloner.r_resultinby = QSCommonEnv.mUID;
                Cloner.r_dtresultin = DateTime.Now;
                Cloner.r_deviceid = m_deviceid;
                // Runs recalc and UpdateDsResults again after the copy is added, for the same row
                // that UpdateEditedResult already handled.
                recalc((int)dr["cr_idx"], (int)dr["cr_rsid"]);
                UpdateDsResults(dr, Currentcr, true);
            }
            return true;
        }

        /// <summary>
        /// Validates the edit on Currentcr itself, then marks it updated with status "S" (a cleared
        /// result keeps its "C"). It also recalculates dependent values and refreshes the bound data
        /// row.
        /// </summary>
        private bool UpdateEditedResult(CresultsDto Currentcr, ResultsDto resultStatic, ResultInfo newOres, System.Data.DataRow row)
        {
            // Validation runs first. On failure nothing is marked updated, and ResultEdited
            // restores the cell.
            if (!ValidateResultChange(Currentcr, resultStatic, newOres)) { return false; }
            Currentcr.Status = eStatus.Updated;
            Currentcr.resultdata.Status = eStatus.Updated;
            // A cleared result keeps the status "C" that ValidateResultChange gave it.
            if (Currentcr.cr_status != "C" || !string.IsNullOrEmpty(newOres.sResult))
            {
                Currentcr.cr_rstatus = "S";
                Currentcr.cr_status = "S";
                Currentcr.resultdata.r_status = "S";
            }
            // Dependent values are recalculated before the range text is rebuilt. cr_refrng then
            // takes rrString, which replaces the "low to high" text that ValidateResultChange gave
            // a numeric result.
            recalc((int)row["cr_idx"], (int)row["cr_rsid"]);
            Currentcr.cr_refrng = updateReferenceRanges(newOres, m_PatientDto, m_SampleDto, Currentcr).rrString;
            // update existing row
            UpdateDsResults(row, Currentcr, true);

            return true;
        }

        /// <summary>
        /// Builds a new row in the results table's schema as a deleted (D) history row, with value_
        /// as its raw value and the current user in its comment. NewRow does not add the row to the
        /// table, so the caller must add it.
        /// </summary>
        private DataRow configureDsResultRow(DataRow row_, string value_)
        {
            DataRow newRow = dsResults.Tables["results"].NewRow();
            // Values are copied by position, so row_ must have the same column order as the
            // results table.
            var row = row_.ItemArray;
            for (int i = 0; i <= row.Length - 1; i++)
                newRow[i] = row[i];
            newRow["RChanged"] = true;
            newRow["r_status"] = "D";
            newRow["cr_rstatus"] = "D";
            newRow["Result Comment"] = "Result Modifyed by " + QSCommonEnv.mUser;
            newRow["r_raw"] = value_;
            newRow["drStatus"] = eStatus.New;
            newRow["RChanged"] = true;
            return newRow;
        }

        #endregion
    }
}
