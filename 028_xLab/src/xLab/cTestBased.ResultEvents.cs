/*
 * Handles the result-entry grid events of the test-based screen. Calculated results are rewritten
 * by recalc, and flags and reference ranges are recomputed in the shared ph helper. Validate check
 * changes are mirrored into the grid, the "results" table of dsResults and the sample's DResult
 * list. Grid rows and table rows are linked through cr_idx, so a grid row keeps its data row after
 * a sort. The ignoreEnterCell flag stops both EnterCell handlers while code moves the selection,
 * and cupResultsChanged records any edit to the current cup.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using xLabShared;

using prineTia.Framework;

namespace xLab
{
    public partial class cTestBased : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Recomputes the calculated results for assay rsid and writes each into the first grid row
        /// whose cr_rsid matches. An error gives "CNC" with an empty flag and range; otherwise the
        /// value is formatted to the Result's rs_dp places and the flag and range are rebuilt.
        /// Either way the row is marked changed.
        /// </summary>
        private void recalc(int rsid)
        {
            // listofCalcs is a field and is replaced on every call, so it holds only the latest
            // calculation.
            listofCalcs = funcs.doCalculation(thisPatient, thisVisit, thisSample, funcs.setupCalculation(thisSample), rsid);

            foreach (CALCRESULTS calcResult in listofCalcs)
            {
                // Calculations that did not run leave their grid row untouched.
                if (calcResult.isCalculated == false)
                    continue;

                // Searching starts at row 1 to pass the header row; only one row is updated per
                // calculated result.
                int row = fg_Results.FindRow(calcResult.rsid, 1, fg_Results.Cols["cr_rsid"].Index, true);
                // -1 means no grid row shows this calculated assay, so there is nothing to write.
                if( row == -1 )
                    continue;

                Result res = th.resurnResultName(calcResult.rsid);
                DataRow dsRow = getDsResultRow(row);

                if (calcResult.error != string.Empty)
                {
                    fg_Results.Rows[row]["Result"] = "CNC";
                    // The data table row is found by the grid row's cr_idx, so it stays correct
                    // whatever order the grid has been sorted into.
                    dsRow["r_raw"] = "CNC";
                    // With no value there is nothing to flag or range-check, so both cells are
                    // cleared.
                    dsRow["Flag"] = string.Empty;
                    dsRow["Reference Range"] = string.Empty;

                    logger.logEvnt(xLogger.ErrorType.E_CRITICAL, "Worklists", "Calculation of Result " + res.rs_name + " " + calcResult.error);
                }
                else
                {
                    numericResult dispResult = TestHelper.returnNumericResult(calcResult.result,
                                                                                        Convert.ToInt32(res.rs_dp));

                    this.fg_Results.Rows[row]["Result"] = dispResult.sResult;
                    dsRow["r_raw"] = dispResult.sResult;

                    // This reads the Result cell written just above, so the cell must be set
                    // before this call.
                    updateReferenceRanges(row, res);
                }
                dsRow["ResultChanged"] = true;
                dsRow["RChanged"] = true;
                // A row in status "C" returns to "S" once its value changes; every other status is
                // kept as it is.
                if( dsRow["r_status"].ToString() == "C")
                {
                    dsRow["cr_rstatus"] = "S";
                    dsRow["r_status"] = "S";
                }
            }
        }

        /// <summary>
        /// Works from objects rather than grid cells: the value string is built from the result
        /// type, then ph computes the range and flag. The shared ph is returned for the caller to
        /// read. Race is read from the thisPatient field, while sex and date of birth come from the
        /// patient argument.
        /// </summary>
        private PatientHelper updateReferenceRanges(numericResult result, Patient patient, Sample sample, cresults cr)
        {
            DateTime dob;
            // If parsing fails, TryParse leaves the date at DateTime.MinValue, and that value is
            // passed on to calcRefRange.
            DateTime.TryParse(dth.ReturnDatabaseDateTime(patient.pt_dob.Get().ToString()), out dob);
            DateTime collection;
            DateTime.TryParse(dth.ReturnDatabaseDateTime(sample.s_dtcollected.Get().ToString()), out collection);

            string retValueString = string.Empty;
            string resultType = th.returnResultType(Convert.ToInt32(cr.resultdata.r_type));
            // Types other than "N", "C" and "A" leave the value string empty.
            switch (resultType)
            {
                case "N":
                case "C":
                    retValueString = result.dResult.ToString();
                    break;
                case "A":
                    retValueString = result.sResult;
                    break;
            }

            int hourDiff = ph.returnHourDiff(dob, collection);
            ph.calcRefRange(dob, collection, patient.pt_sex.Get().ToString(), thisPatient.pt_race.Get(), Convert.ToInt32(cr.cr_rsid.Get()), retValueString, resultType);

            return ph;
        }
		/// <summary>
		/// Recomputes the flag and reference range for one grid row. Date of birth, collection
		/// time, sex and race come from the sample-list row currentCupRow. The method writes Flag,
		/// FlagRaw and Reference Range, marks the cup as changed and repaints the flag cells.
		/// </summary>
		private void updateReferenceRanges(int row, Result localResult)
		{
			// if the result is Blank then there is no Need to update ranges
            numericResult res = TestHelper.returnNumericResult(fg_Results.Rows[row]["Result"].ToString(), localResult.rs_dp); 
			// Any Result text that returnNumericResult marks as not a number leaves the flag and
			// range as they were.
			if( res.notNumber )
				return;

			DateTime dob;
			DateTime.TryParse( dth.ReturnDatabaseDateTime(fg_SampleList.Rows[currentCupRow]["DOB"].ToString()), out dob);
			DateTime collection;
			DateTime.TryParse( dth.ReturnDatabaseDateTime(fg_SampleList.Rows[currentCupRow]["Collected"].ToString()), out collection);

			string retValueString = string.Empty;
			// An alpha result passes its raw code (the ars_id chosen in fg_Alpha_MouseUp); numeric
			// and calculated results pass their numeric value.
			switch(fg_Results.Rows[row]["rts_code"].ToString())
			{
                case "N":
     		        retValueString = res.dResult.ToString();
                    break;
                case "A":
			        retValueString = fg_Results.Rows[row]["r_raw"].ToString();
                    break;
                case "C":
                    retValueString = res.dResult.ToString();
                    break;
			}

            int hourDiff = ph.returnHourDiff(dob, collection);
            // The "as int?" cast yields null when the Race cell holds anything other than a boxed
            // int, such as DBNull.
            ph.calcRefRange(dob, collection, fg_SampleList.Rows[currentCupRow]["Sex"].ToString(), 
                                             fg_SampleList.Rows[currentCupRow]["Race"] as int?,
                                             (int) fg_Results.Rows[row]["cr_rsid"], retValueString,
                                             fg_Results.Rows[row]["rts_code"].ToString());

			fg_Results.Rows[row]["Flag"] = ph.rflag;
			// FlagRaw is the short flag code. updateFlagBackground uses it, and the Validate check
			// tests it for "I".
			fg_Results.Rows[row]["FlagRaw"] = th.returnCode4DispFlag( fg_Results.Rows[row]["Flag"].ToString() );
			fg_Results.Rows[row]["Reference Range"] = ph.rrString;
            cupResultsChanged = true;

			updateFlagBackground( row, fg_Results.Cols["FlagRaw"].Index, fg_Results.Cols["Flag"].Index );
		}




		/// <summary>
		/// Handles Validate check changes. Checking can refuse the check, turn an empty optional
		/// result into a deletion, or validate the row and delete every other row of the same
		/// assay. Unchecking sets the row to "S" and returns the other rows to "R". Each status
		/// write also sets the row dirty.
		/// </summary>
		private void fg_Results_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Row 0 and column 0 are fixed header cells.
			if (e.Row == 0 || e.Col == 0)
				return;
			int thecol = e.Col;
			int therow = e.Row;

			// Was this a check mark changed
			if (!(e.Col == fg_Results.Cols["Validate"].Index))
				return;

			object val = fg_Results.Rows[therow][thecol];

			// get the result row
			DataRow thisRow = getDsResultRow(therow);

			if ((bool)val == true)
			{
				// Rows already validated or deleted, or an unmatched cup, cannot be checked; the
				// check is reverted.
				if (thisRow["cr_rstatus"].ToString() == "V" || thisRow["cr_rstatus"].ToString() == "D" || isUnMatched() )
				{
					e.Cancel = true;
					fg_Results.Rows[therow][thecol] = false;
					return;
				}

                // A required result that is empty returns early: the check stays in the cell but
                // no status is changed.
                if(string.IsNullOrWhiteSpace(thisRow["r_raw"].ToString()) && (bool) thisRow["cr_resultrequired"] == true)
				{
					return;
				}

				if(string.IsNullOrWhiteSpace(thisRow["r_raw"].ToString()) && (bool) thisRow["cr_resultrequired"] == false)
				{
					// if No result was entered and the test DOES NOT need a result then mark the test as Deleted
					fg_Results.Rows[therow]["VChanged"] = true;
					fg_Results.Rows[therow]["RChanged"] = true;
					fg_Results.Rows[therow]["cr_rstatus"] = "D";
					fg_Results.Rows[therow]["r_status"] = "D";
					fg_Results.Rows[therow]["drStatus"] = eStatus.DIRTY;
                    // The row is marked deleted rather than validated, so the check is removed
                    // again.
                    e.Cancel = true;
                    fg_Results.Rows[therow][thecol ] = false;
					return;
				}

                // If the Flag is Communication then must add a comment
                if (thisRow["FlagRaw"].ToString() == "I" && String.IsNullOrEmpty(fg_Results.Rows[therow]["Result Comment"].ToString()))
                {
                    // Validation stops here until a Result Comment has been typed.
                    MessageBox.Show("You must enter a comment to Validate a result with an Instrument Error");

                    e.Cancel = true;
                    fg_Results.Rows[therow][thecol] = false;
                    return;
                }

				fg_Results.Rows[therow]["VChanged"] = true;
				fg_Results.Rows[therow]["RChanged"] = true;
				fg_Results.Rows[therow]["cr_rstatus"] = "V";
				fg_Results.Rows[therow]["r_status"] = "V";
				fg_Results.Rows[therow]["drStatus"] = eStatus.DIRTY;

                // update the DResult
                DResult editResult = thisSample.resultList.Find(r => r.r_id.Get().Value == ((int)thisRow["cr_rid"]));
                // Find returns null when no DResult has this r_id, and then there is nothing to update.
                if (editResult != null)
                    editResult.r_status.Set("V");

                // two result lines of the same assay can NOT be validated, so R Reject ALL other results for this assay in this Sample
                int rsid = Convert.ToInt32(thisRow["cr_rsid"]);
                // mainIdx identifies the row being validated, so the loop below skips that row.
                int mainIdx = Convert.ToInt32(thisRow["cr_idx"]);
                // Every table row of this assay is fetched. Example: rows with rsid 12 and cr_idx
                // 4, 5 and 6; validating idx 5 sets idx 4 and 6 to "D".
                DataRow[] rowsOfInterest = dsResults.Tables["results"].Select(string.Format("cr_rsid = {0}", rsid));
                foreach (DataRow crow in rowsOfInterest)
                {
                    if( Convert.ToInt32(crow["cr_idx"]) != mainIdx)
                    {
                        crow["cr_rstatus"] = "D";
                        crow["r_status"] = "D";
                        crow["drStatus"] = eStatus.DIRTY;
                        crow["RChanged"] = true;
                        // The matching DResult is also set to "D", so the sample object agrees
                        // with the table.
                        editResult = thisSample.resultList.Find(r => r.r_id.Get().Value == ((int)crow["cr_rid"]));
                        if (editResult != null)
                            editResult.r_status.Set("D");
                    }
                }

                cupResultsChanged = true;
				// The calculation is rerun for this assay after its statuses change, and any
				// calculated rows it returns are rewritten.
				recalc( Convert.ToInt32(thisRow["cr_rsid"]) );
			}
			else
            {
                // the Validation flag has been removed found the corresponding rows in the results Dataset
                int rsid = Convert.ToInt32(thisRow["cr_rsid"]);
                int mainIdx = Convert.ToInt32(thisRow["cr_idx"]);

                // A row whose grid r_status is "V" is checked again at once, so this uncheck makes
                // no change.
                if (fg_Results.Rows[therow]["r_status"].ToString() == "V")
                {
                    // Is therow valid and its validation flag is being removed then restore row state
                    e.Cancel = true;
                    fg_Results.Rows[therow][thecol] = true;
                    return;
                }

                fg_Results.Rows[therow]["VChanged"] = true;
                fg_Results.Rows[therow]["RChanged"] = true;
                fg_Results.Rows[therow]["cr_rstatus"] = "S";
                fg_Results.Rows[therow]["r_status"] = "S";
                fg_Results.Rows[therow]["drStatus"] = eStatus.DIRTY;

                DataRow[] rowsOfInterest = dsResults.Tables["results"].Select(string.Format("cr_rsid = {0}", rsid));
                foreach (DataRow crow in rowsOfInterest)
                {
                    if (Convert.ToInt32(crow["cr_idx"]) != mainIdx)
                    {
                        // make all the other results with the same test code active
                        crow["cr_rstatus"] = "R";
                        crow["r_status"] = "R";
                        crow["RChanged"] = true;
                        crow["drStatus"] = eStatus.DIRTY;
                    }
                }
            }

            // force the screen to Refresh to ensure the deleted rows are updated
            fg_Results.Refresh();

            // Now check if the Valid Button needs updating
            setBtnValidateAll();
        }

        /// <summary>
        /// Sets a status on the DResult with this row's r_id, then on the cresults with the same
        /// cr_idx in every cup, including the copy of the result embedded in each cresults.
        /// </summary>
        private void updateDresultStatus(DataRow row, string status)
        {
            updateDresultStatus(Convert.ToInt32(row["r_id"]), status);

            // and the cresult status which from the current linked UI row
            foreach (Cup cup in thisSample.cuplist)
            {
                // Find returns only the first match in each cup's crlist.
                cresults cr = cup.crlist.Find(crr => crr.cr_idx.Get() == Convert.ToInt32(row["cr_idx"]));
                if (cr != null)
                {
                    cr.cr_rstatus.Set(status);
                    cr.status = eStatus.DIRTY;
                    // and the embedded dresult for virtual rows
                    cr.resultdata.r_status.Set(status);
                    cr.resultdata.status = eStatus.DIRTY;
                }
            }
        }

        /// <summary>
        /// Looks up the DResult by r_id and sets the new status. The entry is marked dirty only
        /// when its status actually changes, so an unchanged status does not mark it for saving.
        /// </summary>
        private void updateDresultStatus(int rid, string status)
        {
            // update the DResult
            DResult editResult = thisSample.resultList.Find(r => r.r_id.Get() == rid);
            if( editResult != null && editResult.r_status.Get() != status )
            {
                editResult.r_status.Set(status);
                editResult.status = eStatus.DIRTY;
            }
        }

        /// <summary>
        /// Maps a grid row to its "results" table row through cr_idx, which stays correct after the
        /// grid is sorted. Callers rely on every grid row's cr_idx being present in the table,
        /// because the first element of the Select result is taken without a check.
        /// </summary>
        private DataRow getDsResultRow(int fgRow)
        {
			int thediidx = Convert.ToInt32(fg_Results.Rows[fgRow]["cr_idx"]);
			DataRow[] theRows = dsResults.Tables["results"].Select(string.Format("cr_idx = {0}",thediidx));
			if (theRows == null)
				return null;

			return theRows[0];
        }


		private void fg_Results_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		}

		/// <summary>
		/// Sorting moves rows, so the flag background colours and the deleted-row style are applied
		/// again to every data row.
		/// </summary>
		private void fg_Results_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
		{
			// update background colors
			int abbrevflagcol = fg_Results.Cols["FlagRaw"].Index;
			int flagcol = fg_Results.Cols.IndexOf("flg");

			// The loop starts at 1 to skip the header row.
			for( int inx=1; inx<fg_Results.Rows.Count; ++inx )
			{
				string sResult = fg_Results.Rows[inx]["result"].ToString();	
				string sCode = fg_Results.Rows[inx]["Code"].ToString();	

				updateFlagBackground(	inx, fg_Results.Cols["FlagRaw"].Index, fg_Results.Cols["Flag"].Index ); 
				updateFlagBackground(	inx, flagcol, flagcol ); 
				if(fg_Results.Rows[inx]["r_status"].ToString() == "D")
					fg_Results.Rows[inx].Style = csDeleted;
			}
		}

		/// <summary>
		/// The re-run grid shows each run in three columns, with the run's date in header row 0.
		/// Example: entering column 7 selects run 7/3 = 2, which covers columns 6 to 8. The
		/// previous run's header is reset to normal style, the new one is highlighted, and its date
		/// is parsed into selected_dtRun.
		/// </summary>
		private void fg_ResultsRun_EnterCell(object sender, EventArgs e)
		{
			// Columns below 3 belong to no run.
			if (fg_ReRun.Col < 3 || ignoreEnterCell == true )
				return;

			if (selectedRun != -1)
			{
				CellRange old = fg_ReRun.GetCellRange(0, selectedRun * 3, 0, selectedRun * 3 + 2);
				old.Style = csNormal;
			}

			selectedRun = fg_ReRun.Col / 3;
			CellRange newRun = fg_ReRun.GetCellRange(0, selectedRun * 3, 0, selectedRun * 3 + 2);
			newRun.Style = csCritical;
            // The header text is parsed using DateTimeFormatInfo short date and time patterns
            // taken from dth.
            selected_dtRun = (newRun.Data).ToString().ToDateTime(new System.Globalization.DateTimeFormatInfo() { ShortDatePattern = dth.getDateFormat(""), ShortTimePattern = dth.getTimeFormat( true ) });

			btn_SelectReRun.Text = "Use Run " + fg_ReRun.Rows[0][fg_ReRun.Col];
			btn_SelectReRun.Visible = true;

		}

		/// <summary>
		/// Limits entry to the Result, Validate and Result Comment columns; entering any other
		/// column jumps on with nextCol. An open comment panel is saved and closed first. A Result
		/// cell then opens the editor that suits its result type, and a Result Comment cell opens
		/// the comment panel.
		/// </summary>
		private void fg_Results_EnterCell(object sender, EventArgs e)
		{
			if (fg_Results.Row < 1 || ignoreEnterCell == true )
				return;

			// if there is somehow a result comment open then close it
			if (gb_ResultCmt.Visible == true)
			{
				updateComment();

				rtb_ResultCmt.Clear();
				gb_ResultCmt.Visible = false;

			}

			if (!(fg_Results.Col == fg_Results.Cols["Result"].Index 
				|| fg_Results.Col == fg_Results.Cols["Validate"].Index 
				|| fg_Results.Col == fg_Results.Cols["Result Comment"].Index)
				)
			{
				nextCol();
				return;
			}

			// Workstations of type OTHER do not stop on the Validate column.
			if (fg_Results.Col == fg_Results.Cols["Validate"].Index && thisWorkstation.instrument.inst_wstype == WorkstationType.OTHER)
			{
				nextCol();
				return;
			}

			if (fg_Results.Col == fg_Results.Cols["Result"].Index)
			{
				// A result that is already checked as validated cannot be edited, so the cursor
				// moves on.
				if (fg_Results.GetCellCheck(fg_Results.Row, fg_Results.Cols["Validate"].Index) == CheckEnum.Checked)
				{
					nextCol();
					return;
				}

                fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csNormal);

                // If there is an Alpha Result then show the Possible Alpha Options
                switch (fg_Results.Rows[fg_Results.Row]["rts_code"].ToString())
                {
                    case "N":
                        gb_Alpha.Visible = false;
                        gb_Textural.Visible = false;
                        gb_Image.Visible = false;
                        gb_PDF.Visible = false;

                        break;
                    case "A":
                        DataTable dt = new DataTable();
                        dt = th.returnDTAlphaResults(Convert.ToInt32(fg_Results.Rows[fg_Results.Row]["cr_rsid"]));
                        fg_Alpha.AutoResize = true;
                        fg_Alpha.DataSource = dt;

                        fg_Alpha.Cols["ars_id"].Visible = false;
                        fg_Alpha.Cols["x_flagid"].Visible = false;

                        // The row is kept so that fg_Alpha_MouseUp writes to this row after focus
                        // leaves the grid.
                        currentResultRow = fg_Results.Row;

                        gb_Alpha.Visible = true;
                        gb_Textural.Visible = false;
                        gb_Image.Visible = false;
                        gb_PDF.Visible = false;
                        break;
                    case "C":
                        // Calculated results are not typed in, so the cursor goes to the next row.
                        nextRow();
                        break;
                    case "T":
                        break;
                    case "I":
                        break;
                    case "P":
                        break;

                }

				// The value before editing is kept in lastResult.
				lastResult = fg_Results.Rows[fg_Results.Row][fg_Results.Col].ToString();
			}

			if (fg_Results.Col == fg_Results.Cols["Result Comment"].Index)
			{
				// remember the row and col
				currentResultRow = fg_Results.Row;
				currentResultCol = fg_Results.Col;

                fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csSelected);

				//add Text to result comment field
				rtb_ResultCmt.Text = fg_Results.Rows[fg_Results.Row][fg_Results.Col].ToString();

				//make result comment panel visible and bring it to the front
				gb_ResultCmt.Visible = true;
				gb_ResultCmt.BringToFront();

				//make the doctors list visible
				gb_Doctors.Visible = true;
				// The doctors list is shown but disabled while the comment is edited.
				gb_Doctors.Enabled = false;

				gb_Alpha.Visible = false;

				rtb_ResultCmt.Focus();
			}
		}

		private void fg_Results_LeaveCell(object sender, EventArgs e)
		{
			if (fg_Results.Col == fg_Results.Cols["Result Comment"].Index)
			{
				// Leaving the grid can report a row outside the data rows, so the style is reset
				// only for a valid row.
				if (fg_Results.Row > fg_Results.Rows.Count - 1 || fg_Results.Row < 1)
					return;			

				fg_Results.SetCellStyle(fg_Results.Row, fg_Results.Col, csNormal);
			}	
		}

		/// <summary>
		/// Applies the clicked alpha choice to the row kept in currentResultRow. The raw code
		/// (ars_id), the description, the flag and the short flag are written, and the row is
		/// marked changed. The choice list is then hidden and the cursor moves to the next row.
		/// </summary>
		private void fg_Alpha_MouseUp(object sender, MouseEventArgs e)
		{
			if (fg_Alpha.Row < 1)
				return;

            // Only the first cup's status is checked; "U" blocks the change.
            if (thisSample.cuplist[0].cup_status.Get() == "U")
            {
                MessageBox.Show("You cannot change an Unmatched Alpha Result.  Please match up first.");
                return;
            }

			// While this is true, both EnterCell handlers return at once, so the cell writes below
			// cannot reopen panels.
			ignoreEnterCell = true;

            // update the row code
			fg_Results.Rows[currentResultRow]["r_raw"] = fg_Alpha.Rows[fg_Alpha.Row]["ars_id"].ToString();
			// Update the results

			fg_Results.Rows[currentResultRow]["Result"] = fg_Alpha.Rows[fg_Alpha.Row]["Description"].ToString();
			// The flag comes from the x_flagid of the chosen alpha option, not from a reference
			// range calculation.
			fg_Results.Rows[currentResultRow]["flag"] = th.returnDispFlag4ID( Convert.ToInt32(fg_Alpha.Rows[fg_Alpha.Row]["x_flagid"]) );
			fg_Results.Rows[currentResultRow]["FlagRaw"] = th.returnCode4DispFlag(fg_Results.Rows[currentResultRow]["flag"].ToString());
			updateFlagBackground(currentResultRow, fg_Results.Cols["FlagRaw"].Index, fg_Results.Cols["Flag"].Index);
			fg_Results.Rows[currentResultRow]["RChanged"] = true;
			fg_Results.Rows[currentResultRow]["ResultChanged"] = true;

            // update the results link
            cupResultsChanged = true;

            fg_Results.AutoSizeCols();

			// hide fg_alpha
			gb_Alpha.Visible = false;
			ignoreEnterCell = false;
            // ignoreEnterCell is cleared first, so the move to the next row runs
            // fg_Results_EnterCell normally.
            nextRow();
            fg_Results.Focus();

		}

		private void fg_Alpha_EnterCell(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Loads the results of the clicked QC cup and then sets up the QC navigation.
		/// </summary>
		private void fg_QCCupList_MouseUp(object sender, MouseEventArgs e)
		{
            int row = fg_QCCups.MouseRow;
            if (row < 1)
                return;

            int col = fg_QCCups.MouseCol;

            currentQCCupRow = row;
            // initializing stays true while the QC results grid is refilled.
            initializing = true;
            tb_currentContainer.Text = "Control Cup: " + fg_QCCups.Rows[row]["cup"];
            fillfgQCResults( Convert.ToInt32(fg_QCCups.Rows[row]["qcc_id"]) );

            btn_RejectRun.Visible = true;

            initializing = false;
            
            disableQCCupList();
            // Previous and Next are enabled according to where the selected cup sits between
            // firstQCCupRow and lastQCCupRow.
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

            // default the current cell to the result (for barcode scanning)
            fg_QCResults.Focus();
            // The Result cell of row 1 is selected only when the grid has a data row below the
            // header.
            if (fg_QCResults.Rows.Count > 1)
                fg_QCResults.Select(1, fg_QCResults.Cols["Result"].Index);
        }
    }
}
