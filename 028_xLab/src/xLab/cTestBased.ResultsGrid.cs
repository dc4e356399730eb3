/*
 * Sets up and drives the results grid, which is bound to a filtered view of the "results" table in
 * dsResults. Setup detaches the grid's edit handlers, hides the bookkeeping columns, creates the
 * named cell styles, colours flag cells and hides deleted rows. It then fills the sample and
 * patient header boxes from the current sample-list row and reattaches the handlers. When a result
 * is edited, the typed value is interpreted according to its result type. The raw value, flag and
 * entry columns are written back to the grid row, the status is moved between "C" and "S", and the
 * matching entry in thisSample.resultList is updated before recalc runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using C1.Win.C1Chart;
using MySql.Data.MySqlClient;

namespace xLab
{
	public partial class cTestBased : UserControl, IControlInit
	{
		#region Initiators

		/// <summary>
		/// Reads fg_SampleList at currentCupRow for the header boxes, so that row must exist before
		/// this runs.
		/// </summary>
		private void setUpfgResults()
		{
			// The handlers stay detached while the grid is bound and restyled, so these
			// programmatic cell writes do not run the edit logic in fg_Results_AfterEdit.
			disableFGResultsEvents();

			TestHelper th = new TestHelper();

			// Wrapping dsResults in a DataViewManager lets the row filter act on the grid's view
			// without removing rows from the table. Because of this, grid row numbers need not
			// match table row numbers, which is why the edit handler goes through getDsResultRow.
			DataViewManager dsResultsDV = new DataViewManager(dsResults);
			fg_Results.ExtendLastCol = true;

			// Only rows matching testfilter are shown.
			dsResultsDV.DataViewSettings["results"].RowFilter = testfilter;
			fg_Results.SetDataBinding(dsResultsDV, "results");
			fg_Results.KeyActionEnter = KeyActionEnum.MoveDown;
			fg_Results.KeyActionTab = KeyActionEnum.MoveAcross;

			// The hidden columns hold ids, raw values, change markers and entry details that the
			// handlers read and write by name. They must stay in the binding even though the user
			// never sees them.
			fg_Results.Cols["cr_idx"].Visible = false;

			fg_Results.Cols["rs_type"].Visible = false;
			fg_Results.Cols["rts_code"].Visible = false;
			fg_Results.Cols["cr_rsid"].Visible = false;
			fg_Results.Cols["cr_rid"].Visible = false;
			fg_Results.Cols["cr_rstatus"].Visible = false;
			fg_Results.Cols["r_raw"].Visible = false;
			fg_Results.Cols["FlagRaw"].Visible = false;
			fg_Results.Cols["RChanged"].Visible = false;
			fg_Results.Cols["VChanged"].Visible = false;
			fg_Results.Cols["ResultChanged"].Visible = false;
			fg_Results.Cols["Code"].Visible = false;
			fg_Results.Cols["r_dtresultin"].Visible = false;
			fg_Results.Cols["r_resultinfrom"].Visible = false;
			fg_Results.Cols["r_id"].Visible = false;
			fg_Results.Cols["r_resultinby"].Visible = false;
			fg_Results.Cols["drStatus"].Visible = false;
			fg_Results.Cols["cr_resultrequired"].Visible = false;

			// On Interface workstations the Validate column cannot be changed by hand.
			if (thisWorkstation.instrument.inst_wstype == WorkstationType.Interface)
			{
				fg_Results.Cols["Validate"].AllowEditing = false;
			}

			// For unmatched samples the Result column is read-only; otherwise it is editable.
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

			// Row 0 is the fixed header row, so this sets the caption shown for the r_status
			// column.
			fg_Results.Rows[0]["r_status"] = "St";

			// The styles are kept in fields so that updateFlagBackground and the edit handler can
			// reapply them later without looking them up again.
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

			// IndexOf returns -1 for a missing column name.
			int flgIdxRaw = fg_Results.Cols.IndexOf("FlagRaw");
			int flgIdx = fg_Results.Cols.IndexOf("flg");
			int flgIdxH = fg_Results.Cols.IndexOf("Flag");
			string val = "";
			// Starts at 1 to skip the header row.
			for (int i = 1; i < fg_Results.Rows.Count; i++)
			{
				// A row whose cr_rstatus is "D" is hidden, while a row whose r_status is "D" stays
				// visible in the grey italic Deleted style.
				if (fg_Results.Rows[i]["cr_rstatus"].ToString() == "D")
				{
					fg_Results.Rows[i].Visible = false;
				}

				val = fg_Results.Rows[i]["result"].ToString();
				string val2 = fg_Results.Rows[i]["Code"].ToString();

				// The first call colours the visible Flag cell from the code held in the hidden
				// FlagRaw column. The second call colours the flg cell from its own value.
				updateFlagBackground(i, flgIdxRaw, flgIdxH);
				updateFlagBackground(i, flgIdx, fg_Results.Cols.IndexOf("flg"));

				// Highlight Deleted Results
				if (fg_Results.Rows[i]["r_status"].ToString() == "D")
				{
					fg_Results.Rows[i].Style = csDeleted;
				}
			}

			// Adds "(UNMATCHED)" to the container caption when isUnMatched is true.
			string unmatched = string.Empty;

			if (isUnMatched())
			{
				unmatched = "    (UNMATCHED)";
			}

			tb_currentContainer.Text = string.Format("Container:{0} Lab#:{1} Sample Type:{2} {3}", fg_SampleList.Rows[currentCupRow]["Container ID"].ToString(), fg_SampleList.Rows[currentCupRow]["Accession"].ToString(), fg_SampleList.Rows[currentCupRow]["Sample type"].ToString(), unmatched);
			tb_CurrentPatient.Text = string.Format("MRN:{0} Patient:{1} - SEX:{2}, DOB: {3}", fg_SampleList.Rows[currentCupRow]["MRN"].ToString(), fg_SampleList.Rows[currentCupRow]["Patient"].ToString(), fg_SampleList.Rows[currentCupRow]["Sex"].ToString(), fg_SampleList.Rows[currentCupRow]["DOB"].ToString());
			tb_oDoctor.Text = fg_SampleList.Rows[currentCupRow]["oDoctor"].ToString();
			tb_oPhone.Text = fg_SampleList.Rows[currentCupRow]["oPhone"].ToString();
			tb_pDoctor.Text = fg_SampleList.Rows[currentCupRow]["pDoctor"].ToString();
			tb_pPhone.Text = fg_SampleList.Rows[currentCupRow]["pPhone"].ToString();
			gb_Doctors.Visible = true;
			// The doctor group is shown but disabled, so it is display-only.
			gb_Doctors.Enabled = false;

			// The handlers are reattached before the selection, so the EnterCell handler runs for
			// the cell selected on the next line.
			enableFGResultsEvents();
			fg_Results.Select(fg_Results.Rows.Count - 1, fg_Results.Cols.IndexOf("Result"));
			nextRow();
			fg_Results.AutoSizeCols();
		}

		#endregion Initiators

		/// <summary>
		/// Pairs with disableFGResultsRunEvents; each += adds another subscription, so calling this
		/// twice without a disable in between makes the handler run twice.
		/// </summary>
		private void enableFGResultsRunEvents()
		{
			fg_ReRun.EnterCell += new EventHandler(fg_ResultsRun_EnterCell);
		}

		private void disableFGResultsRunEvents()
		{
			fg_ReRun.EnterCell -= new EventHandler(fg_ResultsRun_EnterCell);
		}

		/// <summary>
		/// Must be balanced with disableFGResultsEvents, because every call adds one more
		/// subscription per event.
		/// </summary>
		private void enableFGResultsEvents()
		{
			fg_Results.CellChanged += new RowColEventHandler(fg_Results_CellChanged);
			fg_Results.CellChecked += new RowColEventHandler(fg_Results_CellChecked);
			fg_Results.AfterSort += new SortColEventHandler(fg_Results_AfterSort);
			fg_Results.EnterCell += new EventHandler(fg_Results_EnterCell);
			fg_Results.BeforeEdit += new RowColEventHandler(fg_Results_BeforeEdit);
			fg_Results.AfterEdit += new RowColEventHandler(fg_Results_AfterEdit);
			fg_Results.LeaveCell += new EventHandler(fg_Results_LeaveCell);
		}

		/// <summary>
		/// Removing a freshly created delegate works because delegates are compared by target and
		/// method.
		/// </summary>
		private void disableFGResultsEvents()
		{
			fg_Results.CellChanged -= new RowColEventHandler(fg_Results_CellChanged);
			fg_Results.CellChecked -= new RowColEventHandler(fg_Results_CellChecked);
			fg_Results.AfterSort -= new SortColEventHandler(fg_Results_AfterSort);
			fg_Results.EnterCell -= new EventHandler(fg_Results_EnterCell);
			fg_Results.AfterEdit -= new RowColEventHandler(fg_Results_AfterEdit);
			fg_Results.LeaveCell -= new EventHandler(fg_Results_LeaveCell);
		}

		/// <summary>
		/// Reads the value in column fgc and applies a style to the cell in column fgh of the same
		/// row. Any value containing "I" gets InstError first, so "HI" turns pink rather than
		/// yellow. Otherwise the whole value is matched: "H", "L" and "A" get Abnormal, "CH" and
		/// "CL" get Critical, and anything else, including empty, gets Normal.
		/// </summary>
		private void updateFlagBackground(int fgr, int fgc, int fgh)
		{
			string val = fg_Results.Rows[fgr][fgc].ToString();

			if (val.Contains("I"))
			{
				fg_Results.SetCellStyle(fgr, fgh, csInstError);
			}
			else
			{
				switch (fg_Results.Rows[fgr][fgc].ToString())
				{
					case "H":
					case "L":
						fg_Results.SetCellStyle(fgr, fgh, csAbnormal);
						break;
					case "CL":
					case "CH":
						fg_Results.SetCellStyle(fgr, fgh, csCritical);
						break;
					case "I":
						fg_Results.SetCellStyle(fgr, fgh, csInstError);
						break;
					case "A":
						fg_Results.SetCellStyle(fgr, fgh, csAbnormal);
						break;
					default:
						fg_Results.SetCellStyle(fgr, fgh, csNormal);
						break;
				}
			}
		}

		#region Event Handlers

		/// <summary>
		/// Saves the cell text before editing so that AfterEdit can put it back when an alpha code
		/// is rejected.
		/// </summary>
		private void fg_Results_BeforeEdit(object sender, RowColEventArgs e)
		{
			lastResult = fg_Results.Rows[e.Row][e.Col].ToString();
		}

		/// <summary>
		/// Only edits to the Result and Result Comment columns change data; any other column just
		/// shows the save button and refreshes.
		/// </summary>
		private void fg_Results_AfterEdit(object sender, RowColEventArgs e)
		{
			DateTimeHandler dth = new DateTimeHandler();

			// Ignores edits in the header row and the fixed first column.
			if (e.Row == 0 || e.Col == 0)
			{
				return;
			}

			int nCol = e.Col;
			int nRow = e.Row;
			btn_SaveCupResults.Visible = true;

			if (e.Col == fg_Results.Cols.IndexOf("Result"))
			{
				// The trimmed text typed by the user later decides the status change, whatever the
				// type handling below writes into the cell.
				string editedValue = fg_Results.Rows[nRow]["Result"].ToString().Trim();

				cupResultsChanged = true;
				btn_SaveCupResults.Visible = true;
				// Maps the grid row to its DataRow despite filtering, then loads the result
				// definition by cr_rsid.
				DataRow dr = getDsResultRow(nRow);
				Result thisResult = th.readResultByID((int?)dr["cr_rsid"]);

				// Reference range and flag are cleared before the type is handled, so the types
				// that return early leave them blank.
				fg_Results.Rows[nRow]["Reference Range"] = string.Empty;
				fg_Results.Rows[nRow]["Flag"] = string.Empty;
				fg_Results.SetCellStyle(nRow, fg_Results.Cols.IndexOf("Flag"), csNormal);
				string Raw = string.Empty;

				// Microscopic, Date, Time, YesNo, Text, Age and Note return straight away,
				// skipping the status change, the resultList update, recalc and the refresh at the
				// end.
				switch ((ResultTypes)thisResult.rs_type.Value)
				{
					case ResultTypes.Codes:
						// The typed text is compared with each ars_code ignoring case, so "pos"
						// matches "POS". On a match the row stores ars_id as the raw value, shows
						// ars_desc, and derives the display flag and the FlagRaw code from
						// ars_flag.
						var ar = th.returnAlphaResults(thisResult.rs_id);

						var matchedAlphaResults = ar.Find(a => a.ars_code.ToUpper() == fg_Results.Rows[nRow][nCol].ToString().ToUpper());

						// An unknown code cancels the edit, shows a message and puts lastResult
						// back.
						if (matchedAlphaResults == null)
						{
							e.Cancel = true;
							MessageBox.Show("Invalid Alpha Code");
							var a = fg_Results.Rows[e.Row][e.Col];
							fg_Results.Rows[e.Row][e.Col] = this.lastResult;
							return;
						}
						else
						{
							fg_Results.Rows[nRow]["r_raw"] = matchedAlphaResults.ars_id.ToString();
							Raw = matchedAlphaResults.ars_id.ToString();
							fg_Results.Rows[nRow]["Result"] = matchedAlphaResults.ars_desc.ToString();
							fg_Results.Rows[nRow]["flag"] = th.returnDispFlag4ID(Convert.ToInt32(matchedAlphaResults.ars_flag));
							fg_Results.Rows[nRow]["FlagRaw"] = th.returnCode4DispFlag(fg_Results.Rows[nRow]["flag"].ToString());

							// Records "M" as the source, with the current user and the current
							// time.
							fg_Results.Rows[nRow]["r_resultinfrom"] = "M";
							fg_Results.Rows[nRow]["r_resultinby"] = globalData.mUID;
							fg_Results.Rows[nRow]["r_dtresultin"] = DateTime.Now;
							fg_Results.Rows[nRow]["RChanged"] = true;
							fg_Results.Rows[nRow]["ResultChanged"] = true;
							fg_Results.Rows[nRow]["drStatus"] = eStatus.Update;

							updateFlagBackground(currentResultRow, fg_Results.Cols.IndexOf("FlagRaw"), fg_Results.Cols.IndexOf("Flag"));
						}
						break;

					case ResultTypes.Microscopic:
						return;
					case ResultTypes.Date:
						return;
					case ResultTypes.Time:
						return;
					case ResultTypes.YesNo:
						return;
					case ResultTypes.Text:

						return;
					case ResultTypes.Age:
						return;
					case ResultTypes.Note:
						return;

					case ResultTypes.Numeric:
						// The number is formatted through returnNumericResult using the result's
						// rs_dp decimal places; its sResult becomes the raw value.
						Result rslt = th.resurnResultName((int)dr["cr_rsid"]);
						numericResult nr = TestHelper.returnNumericResult(fg_Results.Rows[nRow][nCol].ToString(), Convert.ToInt32(rslt.rs_dp));
						fg_Results.Rows[nRow]["r_raw"] = nr.sResult;

						Raw = nr.sResult;
						// An empty parsed value clears the source, sets the entry time to
						// DateTime.MinValue and sets both status columns to "C".
						if (string.IsNullOrEmpty(nr.sResult))
						{
							fg_Results.Rows[nRow]["r_resultinfrom"] = string.Empty;
							fg_Results.Rows[nRow]["r_resultinby"] = globalData.mUID;
							fg_Results.Rows[nRow]["r_dtresultin"] = DateTime.MinValue;
							fg_Results.Rows[nRow]["RChanged"] = true;
							fg_Results.Rows[nRow]["ResultChanged"] = true;
							fg_Results.Rows[nRow]["r_status"] = "C";
							fg_Results.Rows[nRow]["cr_rstatus"] = "C";
							fg_Results.Rows[nRow]["drStatus"] = eStatus.Update;
						}
						else
						{
							fg_Results.Rows[nRow]["r_resultinfrom"] = "M";
							fg_Results.Rows[nRow]["r_resultinby"] = globalData.mUID;
							fg_Results.Rows[nRow]["r_dtresultin"] = DateTime.Now;
							fg_Results.Rows[nRow]["RChanged"] = true;
							fg_Results.Rows[nRow]["ResultChanged"] = true;
							fg_Results.Rows[nRow]["drStatus"] = eStatus.Update;
						}

						// Recomputes the reference range for this row from the result definition.
						updateReferenceRanges(e.Row, rslt);

						break;
					case ResultTypes.DrugPanel:
						// The data row bound to the edited grid row gives the result id, whatever
						// the grid's filter or sort order.
						int? nRow2 = Convert.ToInt32(dr["cr_rsid"]);

						// returnDisplayableResult gives both the text shown in the cell and the
						// raw drug result that is stored.
						var drugPanelResult = th.returnDisplayableResult((int)dr["cr_rsid"], fg_Results.Rows[nRow][nCol].ToString(), string.Empty);

						fg_Results.Rows[nRow][nCol] = drugPanelResult.sResult;
						fg_Results.Rows[nRow]["r_raw"] = drugPanelResult.drugResult;
						Raw = drugPanelResult.drugResult;
						fg_Results.Rows[nRow]["r_resultinfrom"] = "M";
						fg_Results.Rows[nRow]["r_resultinby"] = globalData.mUID;
						fg_Results.Rows[nRow]["r_dtresultin"] = DateTime.Now;
						fg_Results.Rows[nRow]["RChanged"] = true;

						fg_Results.Rows[nRow]["Reference Range"] = getReferenceRange(nRow2, (ResultTypes)thisResult.rs_type.Value, string.Empty);
						fg_Results.Rows[nRow]["ResultChanged"] = true;
						fg_Results.Rows[nRow]["drStatus"] = eStatus.Update;

						break;

					// Handled the same way as DrugPanel.
					case ResultTypes.NumericDrugPanel:
						int? n_Row2 = Convert.ToInt32(dr["cr_rsid"]);
						var drugPanelResult2 = th.returnDisplayableResult((int)dr["cr_rsid"], fg_Results.Rows[nRow][nCol].ToString(), string.Empty);

						fg_Results.Rows[nRow][nCol] = drugPanelResult2.sResult;
						fg_Results.Rows[nRow]["r_raw"] = drugPanelResult2.drugResult;
						Raw = drugPanelResult2.drugResult;
						fg_Results.Rows[nRow]["r_resultinfrom"] = "M";
						fg_Results.Rows[nRow]["r_resultinby"] = globalData.mUID;
						fg_Results.Rows[nRow]["r_dtresultin"] = DateTime.Now;
						fg_Results.Rows[nRow]["Reference Range"] = getReferenceRange(n_Row2, (ResultTypes)thisResult.rs_type.Value, string.Empty);
						fg_Results.Rows[nRow]["RChanged"] = true;
						fg_Results.Rows[nRow]["ResultChanged"] = true;
						fg_Results.Rows[nRow]["drStatus"] = eStatus.Update;
						break;
				}

				// Non-empty text moves status "C" to "S", and cleared text moves "S" back to "C".
				// Any other status, such as "D", is left as it is. Both status columns change
				// together.
				if (!String.IsNullOrEmpty(editedValue))
				{
					if (dr["r_status"].ToString() == "C")
					{
						dr["cr_rstatus"] = "S";
						dr["r_status"] = "S";
					}
				}
				else
				{
					if (dr["r_status"].ToString() == "S")
					{
						dr["cr_rstatus"] = "C";
						dr["r_status"] = "C";
					}
				}

				// The in-memory result with the same r_id gets the new raw value and status, then
				// recalc runs for this result id.
				var dr2 = thisSample.resultList.Find(r => r.r_id.Get() == (int?)fg_Results.Rows[nRow]["r_id"]);
				dr2.r_raw.Set(Raw);
				dr2.r_status.Set(dr["r_status"].ToString());
				recalc((int)dr["cr_rsid"]);
			}
			else if (e.Col == fg_Results.Cols.IndexOf("Result Comment"))
			{
				fg_Results.Rows[nRow]["RChanged"] = true;
				fg_Results.Rows[nRow]["ResultChanged"] = true;
				cupResultsChanged = true;
			}

			// Refresh, the validate-all button state and column widths are updated after every
			// handled edit.
			fg_Results.Refresh();
			setBtnValidateAll();
			fg_Results.AutoSizeCols();
		}

		/// <summary>
		/// Copies row_ into a new results row by column position, so row_ must have the same column
		/// layout as that table. NewRow does not add the row to the table; the caller has to add
		/// it. The copy is marked deleted and new, given ids of -1, and stores value_ as its raw
		/// value, with a comment naming the current user.
		/// </summary>
		private DataRow configureDsResultRow(DataRow row_, string value_)
		{
			DataRow dr = dsResults.Tables["results"].NewRow();
			object[] ia = row_.ItemArray;

			for (int jj = 0; jj < ia.Length; jj++)
			{
				dr[jj] = ia[jj];
			}

			dr["RChanged"] = true;
			dr["r_status"] = "D";
			dr["cr_rstatus"] = "D";
			dr["Result Comment"] = "Result Modifyed by " + globalData.mUser;
			dr["r_raw"] = value_;
			dr["drStatus"] = eStatus.New;
			dr["r_id"] = -1;
			dr["cr_rid"] = -1;
			dr["RChanged"] = true;
			return dr;
		}

		#endregion Event Handlers
	}
}
