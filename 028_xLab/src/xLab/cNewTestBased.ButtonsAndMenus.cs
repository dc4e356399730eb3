/*
 * Handles the buttons, menus, tab switches and keys of the test-based worklist control. It has a
 * patient tab and a QC tab, which share currentTab and the unsaved-change flags cupResultsChanged
 * and QCcupResultsChanged. Saving either saves QC results and refreshes, or saves a patient cup
 * and steps to another cup. Printing sends the visible grid to outputdevice, either as a Crystal
 * sample-list report or as a direct grid print or fax. Keys move the results grid selection
 * through the Result, Validate and Result Comment columns, skipping deleted rows, and comment
 * edits are copied into the grid, dsResults and the cup DTOs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevComponents.DotNetBar;
using Evaluant.Calculator;
using Reporting;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using Logger = prineTia.Framework.Logger;
using FENRILIAMessageType = xLab.Common.FENRILIAMessageType;
using ReportDataType = xLabShared.ReportDataType;
using ABList = xLabShared.ABList<xLabShared.CommType>;

namespace xLab
{
	public partial class cTestBased : UserControl, IControlInit
	{
		/// <summary>
		/// On the QC tab the whole save is handed to saveQCResults. Otherwise the current cup is
		/// saved and the view moves on.
		/// </summary>
		private void SaveResults_Click(object sender, EventArgs e)
		{
			if (currentTab == tab_QC)
			{
				saveQCResults(sender, e);
				return;
			}

			SaveResults();
			// When the saved cup is the last row, Back_Click is raised instead of Next_Click, so
			// saving never steps past the end of the list.
			if (currentCupRow == lastCupRow)
				Back_Click(sender, e);
			else
				Next_Click(sender, e);
		}

		void saveQCResults(object sender, EventArgs e)
		{
			SaveQC();

			// currentQCCup is null when the QC grid has no rows, so there is nothing to refresh or
			// move to.
			if (currentQCCup == null)
				return; //empty grid

			// A cup that still exists has its results reloaded by qcc_id. A deleted cup cannot be
			// reloaded, so with lastQCCupRow 0 or the current row now past it there is nothing to
			// advance to, and Back_Click is used.
			if (currentQCCup.status != eStatus.Deleted)
				fillfgQCResults(Convert.ToInt32(currentQCCup.qcc_id));
			else if (lastQCCupRow == 0 || currentQCCupRow > lastQCCupRow)
				Back_Click(sender, e);
			else
				Next_Click(sender, e);
		}

		/// <summary>
		/// Before either tab is entered, the other tab's unsaved-change flag is checked. If
		/// saveWarning returns false, e.Cancel keeps the user on the current tab.
		/// </summary>
		private void tab_Control_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage == tab_QC)
			{
				if (cupResultsChanged)
				{
					if (!saveWarning())
					{
						e.Cancel = true;
						return;
					}
				}

				// Once the switch is confirmed, the pending patient edits are no longer tracked.
				cupResultsChanged = false;
				currentTab = tab_QC;

				// The patient list is disabled before the QC cups are loaded and the QC list is
				// enabled.
				disableCupList();
				getQCCups();
				enableQCCupList();

				// These two boxes are hidden here, and nothing in this handler shows them again
				// when the user returns to the patient tab.
				tb_currentContainer.Visible = false;
				tb_CurrentPatient.Visible = false;

				fg_QCCups.Focus();
			}

			if (e.TabPage == Tab_Patient)
			{
				if (QCcupResultsChanged)
				{
					if (!saveWarning())
					{
						e.Cancel = true;
						return;
					}
				}

				// Both change flags are cleared on entering the patient tab, not just the QC one.
				QCcupResultsChanged = false;
				cupResultsChanged = false;
				currentTab = Tab_Patient;

				disableQCCupList();
				getCups();
				enableCupList();

				fg_SampleList.Focus();
			}
		}

		/// <summary>
		/// Prints or faxes a grid to the selected outputdevice, with header as the printed title.
		/// Nothing is sent when the type is None, when no printer or fax record matches devid, or
		/// when the type is any other value.
		/// </summary>
		void outputFG(C1FlexGrid _flex, string header)
		{

			if (outputdevice.type == kvDeviceType.None)
				return;

			xDeviceHelper _devHelper = new xDeviceHelper();
			OutputHelper oh = new OutputHelper(QSCommonEnv.xLabGUID, null);
			oh.flexHeader = header;
			switch (outputdevice.type)
			{
				case kvDeviceType.ReportPrinter:
					ReportPrinterDto rp = ReportPrinterModel.ReadPrinterByDevId(outputdevice.devid);
					if (rp == null)
						return;
					oh.printFlexGrid(_flex, rp, FENRILIAMessageType.CUPREPORT);
					break;

				case kvDeviceType.Fax:
					// The fax record is found in the Persistent list by matching device dev_id to
					// outputdevice.devid.
					FaxPrinterDto ft = FaxPrinterModel.Persistent.Find(f => f.device.dev_id == outputdevice.devid);
					if (ft == null)
						return;
					oh.faxFlexGrid(_flex, ft, FENRILIAMessageType.CUPREPORT, "");
					break;
			}
			return;

		}

		/// <summary>
		/// Builds a Worklist_SampleList DataSet and loads the sample-list Crystal layout into it,
		/// then prints or faxes it. The DataSet gets one Header row, from the workstation name and
		/// instrument device name, and one SampleList row per grid data row.
		/// </summary>
		void SampleListReport()
		{

			if (outputdevice.type == kvDeviceType.None)
				return;

			Worklist_SampleList _ds = new Worklist_SampleList();
			DataRow dr = _ds.Tables["Header"].NewRow();
			dr["Worklist"] = m_Workstation.Name;
			dr["Instrument"] = m_Workstation.Instrument.Device.dev_name;
			// The header row and every sample row all carry the same IDX value, 1.
			dr["IDX"] = 1;
			_ds.Tables["Header"].Rows.Add(dr);

			// Row 0 is the grid's header row, so data starts at 1. For example, a grid with 3 rows
			// yields 2 SampleList rows.
			for (int i = 1; i < fg_SampleList.Rows.Count; i++)
			{
				dr = _ds.Tables["SampleList"].NewRow();
				dr["ContainerID"] = fg_SampleList.Rows[i]["Container ID"].ToString();
				dr["Accession"] = fg_SampleList.Rows[i]["Accession"].ToString();
				dr["Patient"] = fg_SampleList.Rows[i]["Patient"].ToString();
				dr["MRN"] = fg_SampleList.Rows[i]["MRN"].ToString();
				dr["DOB"] = fg_SampleList.Rows[i]["DOB"].ToString();
				dr["Tests"] = fg_SampleList.Rows[i]["Tests"].ToString();
				dr["Sex"] = fg_SampleList.Rows[i]["Sex"].ToString();
				dr["IDX"] = 1;
				_ds.Tables["SampleList"].Rows.Add(dr);
			}

			ReportDataHelper _rdHelper = new ReportDataHelper();
			ReportDocument _cr = new ReportDocument();
			// If the layout fails to load with a CrystalReportsException, the method returns
			// silently and nothing is output.
			try
			{
				string _repLo = _rdHelper.returnItemPath(ReportDataType.WorkListSampleFormat);
				_cr.Load(_repLo);
			}
			catch (CrystalReportsException)
			{
				return;
			}
			_cr.SetDataSource(_ds);

			OutputHelper _outHelper = new OutputHelper(QSCommonEnv.xLabGUID, null);

			xDeviceHelper _devHelper = new xDeviceHelper();

			switch (outputdevice.type)
			{
				case kvDeviceType.ReportPrinter:
					ReportPrinterDto _rp = ReportPrinterModel.ReadPrinterByDevId(outputdevice.devid);
					if (_rp == null)
						return;
					_outHelper.printCrystal(_cr, _rp, FENRILIAMessageType.CUPREPORT);
					break;

				case kvDeviceType.Fax:
					FaxPrinterDto _ft = FaxPrinterModel.Persistent.Find(f => f.device.dev_id == outputdevice.devid);
					if (_ft == null)
						return;
					_outHelper.faxCrystal(_cr, _ft, FENRILIAMessageType.CUPREPORT, "phone");
					break;
			}

		}

		/// <summary>
		/// Chooses what to output from the current tab and which grid is visible. A Rows.Count
		/// below 2 means only the header row is present, so nothing is sent. The patient sample
		/// list goes through the Crystal report and every other grid goes through outputFG.
		/// </summary>
		void printIt(PrintGridFlags flags)
		{
			if (currentTab == Tab_Patient)
			{
				if (fg_SampleList.Visible)
				{
					if (fg_SampleList.Rows.Count < 2)
						return;
					SampleListReport();
				}
				else if (fg_Results.Visible)
				{
					if (fg_Results.Rows.Count < 2)
						return;
					outputFG(fg_Results, "\tResult for " + m_Workstation.Name + " " + m_Workstation.Facility);
				}
			}

			if (currentTab == tab_QC)
			{
				if (fg_QCCups.Visible)
				{
					if (fg_QCCups.Rows.Count < 2)
						return;
					outputFG(fg_QCCups, "\tQC Cups for " + m_Workstation.Name + " " + m_Workstation.Facility);
				}
				else if (fg_QCResults.Visible)
				{
					if (fg_QCResults.Rows.Count < 2)
						return;
					outputFG(fg_QCResults, "\tQC Results for " + m_Workstation.Name + " " + m_Workstation.Facility);
				}
				return;
			}
		}

		/// <summary>
		/// If the chosen device has type None, the current outputdevice is left as it was.
		/// Otherwise its id, type and name are copied into outputdevice one field at a time.
		/// </summary>
		private void btn_ChangeOutput_Click(object sender, EventArgs e)
		{
			OutPutDeviceHelper _opHelper = new OutPutDeviceHelper();
			OutPutDevice _op = _opHelper.selectOutPutDevice(tb_currentPrinter, dPrintDialogType.CupReport);

			if (_op.type == kvDeviceType.None)
				return;

			outputdevice.devid = _op.devid;
			outputdevice.type = _op.type;
			outputdevice.name = _op.name;
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			printIt(PrintGridFlags.FitToPage);
		}

		private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The help page path is built under QSCommonEnv.programDataPath.
			string _helpFile = string.Format("{0}\\Help\\Worklists\\TBWorklist.html", QSCommonEnv.programDataPath);
			try
			{
				Process.Start(_helpFile);
			}
			catch (System.ComponentModel.Win32Exception win32Ex)
			{
				// A Win32Exception shows a message only when its ErrorCode equals this value, and
				// other Win32 errors pass silently. Any other exception shows its message.
				if (win32Ex.ErrorCode == -2147467259)
					MessageBox.Show(win32Ex.Message);

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Copies the comment box text into the current result cell when it differs. It then sets
		/// RChanged and ResultChanged on both the grid row and the dsResults row with the same
		/// cr_idx. Last, it copies the comment onto the matching CresultsDto in the current cup of
		/// m_SampleDto, so all three copies stay in step.
		/// </summary>
		void updateComment() 
		{
			if (fg_Results.Rows[currentResultRow][currentResultCol].ToString() != rtb_ResultCmt.Text)
			{
				fg_Results.Rows[currentResultRow][currentResultCol] = rtb_ResultCmt.Text;
				fg_Results.Rows[currentResultRow]["RChanged"] = true;
				fg_Results.Rows[currentResultRow]["ResultChanged"] = true;

				// _dr[0] is read without a length check, so a dsResults row with this cr_idx must
				// exist.
				DataRow[] _dr = dsResults.Tables["results"].Select(String.Format("cr_idx = {0}", (int)fg_Results.Rows[currentResultRow]["cr_idx"]));
				_dr[0]["RChanged"] = true;
				_dr[0]["ResultChanged"] = true;
				_dr[0]["Result Comment"] = fg_Results.Rows[currentResultRow][currentResultCol];

				CupDto _cDto = m_SampleDto.cuplist.Find(cup => cup.cup_idx == this.m_CurrentCupDto.cup_idx);
				// Results with cr_rstatus "D" are skipped, so the comment goes to the live result
				// that shares this cr_rid.
				CresultsDto _crDto = _cDto.crlist.Find(cr => { if (cr.cr_rid == Convert.ToInt32 (_dr[0]["cr_rid"]) && cr.cr_rstatus != "D")  return true; else return false;  });
				if (_crDto != null) _crDto.cr_comment = (string)fg_Results.Rows[currentResultRow][currentResultCol];
			}
		}

		private void rtb_ResultCmt_Leave(object sender, EventArgs e)
		{
			if (ignoreResultCommentLeave)
				return;

			// If the comment did not change, the box stays visible and nothing is written.
			if (!commentChanged)
				return;

			gb_ResultCmt.Visible = false;

			// With no current result row, the box is hidden but commentChanged stays true.
			if (currentResultRow == -1)
				return;

			updateComment();

			// The flag is held around the focus change and setBtnValidateAll, so any Leave raised
			// meanwhile returns at once.
			ignoreResultCommentLeave = true;
			fg_Results.Focus();
			setBtnValidateAll();
			ignoreResultCommentLeave = false;
			commentChanged = false;
		}

		/// <summary>
		/// The F3 lookup only acts when the current column is the comment column. The QC tab offers
		/// QCComment types, and the patient tab offers PatientResult and Common types.
		/// </summary>
		private void lookupF3ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentTab == tab_QC)
			{
				if (currentQCResultCol == fg_QCResults.Cols.IndexOf("Comment"))
				{
					ABList ct = new ABList();
					ct.Add(CommType.QCComment);

					dCommentLookup _cl = new dCommentLookup(ct, "Select QC Comments", gb_qcComment);
					_cl.BringToFront();
					_cl.ShowDialog();

					if (_cl.returnValue != null)
					{
						// With concat set, the text is joined directly. Otherwise a new line is
						// inserted unless the box was empty. For example, "A" plus "B" gives "AB"
						// with concat, or "A", a newline, then "B" without it.
						if (_cl.concat)
							rtb_qcComment.Text = String.Format("{0}{1}", rtb_qcComment.Text, _cl.returnValue);
						else
						{
							if (rtb_qcComment.Text == string.Empty)
								rtb_qcComment.Text = _cl.returnValue;
							else rtb_qcComment.Text = String.Format("{0}{1}{2}", rtb_qcComment.Text, Environment.NewLine, _cl.returnValue);
						}
					}
				}
			}
			else if (currentResultCol == fg_Results.Cols.IndexOf("Result Comment"))
			{
				ABList ct = new ABList();
				ct.Add(CommType.PatientResult);
				ct.Add(CommType.Common);

				dCommentLookup _cl = new dCommentLookup(ct, "Select Patient Comments", gb_ResultCmt);
				_cl.BringToFront();
				_cl.ShowDialog();

				if (_cl.returnValue != null)
				{
					if (_cl.concat)
						rtb_ResultCmt.Text = String.Format("{0}{1}", rtb_ResultCmt.Text, _cl.returnValue);
					else
					{
						if (rtb_ResultCmt.Text == string.Empty)
							rtb_ResultCmt.Text = _cl.returnValue;
						else rtb_ResultCmt.Text = String.Format("{0}{1}{2}", rtb_ResultCmt.Text, Environment.NewLine, _cl.returnValue);
					}
				}
			}
		}

		/// <summary>
		/// Moves to the next usable row, wrapping from the last row to row 1 and skipping rows
		/// whose r_status or rs_type is D. The loop ends after one full cycle, so the starting row
		/// can be picked again. newRow stays 0 when no row qualifies. For example, with 4 rows and
		/// row 3 selected, it tries row 1, then row 2 if row 1 is deleted.
		/// </summary>
		void nextRow() 
		{
			int curRow = 0, newRow = 0;

			curRow = fg_Results.Row; if (curRow < 0) return;
			do
			{
				if (curRow == fg_Results.Rows.Count - 1)
					curRow = 1;
				else curRow++;

				if (fg_Results.Rows[curRow]["r_status"].ToString() != "D" && (xLab.Enums.ResultTypes)fg_Results.Rows[curRow]["rs_type"] != xLab.Enums.ResultTypes.D)
				{
					newRow = curRow;
					break;
				}
			}
			while (curRow != fg_Results.Row);

			if (newRow != 0)
			{
				// With a single data row, the selection first goes to Comment, so the following
				// Select to Result lands on a different cell from the current one.
				if (fg_Results.Rows.Count == 2 && fg_Results.Col == fg_Results.Cols.IndexOf("Result"))
					fg_Results.Select(newRow, fg_Results.Cols.IndexOf("Comment"));
				fg_Results.Select(newRow, fg_Results.Cols.IndexOf("Result"));
			}
		}

		/// <summary>
		/// Mirrors nextRow but moves upward, wrapping from row 1 to the last row.
		/// </summary>
		void previousRow() 
		{
			int curRow = 0, newRow = 0;

			curRow = fg_Results.Row; if (curRow < 0) return;
			do
			{
				if (curRow == 1)
					curRow = fg_Results.Rows.Count - 1;
				else curRow--;

				if (fg_Results.Rows[curRow]["r_status"].ToString() != "D" && (xLab.Enums.ResultTypes)fg_Results.Rows[curRow]["rs_type"] != xLab.Enums.ResultTypes.D)
				{
					newRow = curRow;
					break;
				}
			}
			while (curRow != fg_Results.Row);

			if (newRow != 0)
				fg_Results.Select(newRow, fg_Results.Cols.IndexOf("Result"));
		}

		/// <summary>
		/// Tab order runs from Result to Validate to Result Comment, then to the next row's Result.
		/// Any other column just moves one cell right.
		/// </summary>
		void nextCol() 
		{
			if (fg_Results.Col == fg_Results.Cols.IndexOf("Result"))
			{
				fg_Results.Select(fg_Results.Row, fg_Results.Cols.IndexOf("Validate"));
				return;
			}
			else if (fg_Results.Col == fg_Results.Cols.IndexOf("Validate"))
			{
				fg_Results.Select(fg_Results.Row, fg_Results.Cols.IndexOf("Result Comment"));
				return;
			}
			else if (fg_Results.Col == fg_Results.Cols.IndexOf("Result Comment"))
			{
				nextRow();
				return;
			}
			else fg_Results.Select(fg_Results.Row, fg_Results.Col + 1);

		}

		void previousCol()
		{
			// Reverses nextCol. Columns outside the three named ones do not move.
			if (fg_Results.Col == fg_Results.Cols.IndexOf("Result"))
			{
				previousRow();
				// previousRow selects the Result column, so this line overrides it with Result
				// Comment on whatever row is now current.
				fg_Results.Select(fg_Results.Row, fg_Results.Cols.IndexOf("Result Comment"));
				return;
			}
			else if (fg_Results.Col == fg_Results.Cols.IndexOf("Validate"))
			{
				fg_Results.Select(fg_Results.Row, fg_Results.Cols.IndexOf("Result"));
				return;
			}
			else if (fg_Results.Col == fg_Results.Cols.IndexOf("Result Comment"))
			{
				fg_Results.Select(fg_Results.Row, fg_Results.Cols.IndexOf("Validate"));
				return;
			}
		}

		private void fg_Results_KeyDown(object sender, KeyEventArgs e)
		{
			// Shift+Tab is tested before the switch, because the Keys.Tab case would otherwise
			// move forward. SuppressKeyPress keeps the grid from also handling each key.
			if (e.KeyCode == Keys.Tab && e.Shift)
			{
				previousCol();
				e.SuppressKeyPress = true;
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Return:
				case Keys.Down:
					nextRow();
					e.SuppressKeyPress = true;
					break;

				case Keys.Up:
					previousRow();
					e.SuppressKeyPress = true;
					break;

				case Keys.Tab:
				case Keys.Right:
					nextCol();
					e.SuppressKeyPress = true;
					break;

				case Keys.Left:
					previousCol();
					e.SuppressKeyPress = true;
					break;

			}
		}

		private void btn_SelectReRun_Click(object sender, EventArgs e)
		{
			// selectedRun of -1 means no rerun has been chosen.
			if (selectedRun == -1)
				return;

			// Each result whose r_dtresultin differs from selected_dtRun is marked "D" in its DTO,
			// in its result data and in dsResults.
			List<CresultsDto> rejected = m_CurrentCupDto.crlist.FindAll(rr => rr.resultdata.r_dtresultin != selected_dtRun);
			foreach (var rej in rejected)
			{
				rej.Status = eStatus.Deleted;
				rej.cr_rstatus = "D";
				rej.resultdata.Status = eStatus.Deleted;
				rej.resultdata.r_status = "D";

				DataRow[] dr = dsResults.Tables["results"].Select(String.Format("cr_rid = {0}", rej.cr_rid));
				// dr[0] is read without a check, so a dsResults row with this cr_rid must exist.
				dr[0]["RChanged"] = true;
				dr[0]["ResultChanged"] = true;

				dr[0]["r_status"] = "D";
				dr[0]["cr_rstatus"] = "D";

				UpdateDsResults(dr[0], rej, true);
			}

			// This pass runs after the deletions, so only results still not "D", meaning the
			// chosen run's results, are set to "S" and Validated.
			rejected = m_CurrentCupDto.crlist.FindAll(rr => rr.resultdata.r_status != "D");
			foreach (var rej in rejected)
			{
				rej.Status = eStatus.Validated;
				rej.cr_rstatus = "S";
				rej.resultdata.r_status = "S";
				rej.resultdata.Status = eStatus.Validated;

				DataRow[] dr = dsResults.Tables["results"].Select(String.Format("cr_rid = {0}", rej.cr_rid));
				dr[0]["RChanged"] = true;
				dr[0]["ResultChanged"] = true;

				dr[0]["r_status"] = "S";
				dr[0]["cr_rstatus"] = "S";
				UpdateDsResults(dr[0], rej, true);
			}

			// The rerun grid's events are detached before it is hidden and setupResults rebuilds
			// the results grid.
			btn_SelectReRun.Visible = false;
			disableFGResultsRunEvents();
			fg_ReRun.Visible = false;
			setupResults();
		}

		private void btn_Match_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The wait cursor stays on while the match dialog is built and shown.
			dSampleMatch _op = new dSampleMatch(m_PatientDto);
			_op.ShowDialog();
			this.Cursor = Cursors.Default;

			if (_op.MatchProcessed)
				Back_Click(sender, e);

		}

		private void btn_DeleteCup_Click(object sender, EventArgs e)
		{
			// Cup deletion only applies on the patient tab.
			if (tab_Control.SelectedTab == tab_QC)
				return;

			// The cup is looked up only in the first visit's first sample, by the cup_idx of the
			// selected list row.
			CupDto _cDto = m_PatientDto.Visits[0].Samples[0].cuplist.Find(c => c.cup_idx == Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_idx"]));

			if (_cDto != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				// After the delete, the cup list is reloaded and re-enabled, and the results list
				// is disabled.
				CupModel.DeleteCup(_cDto, m_PatientDto, false);

				getCups();
				enableCupList();
				disableResultsList();
				btn_DeleteCup.Visible = false;
				
				Cursor.Current = Cursors.Default;

			}

		}

		/// <summary>
		/// Writes the QC comment back into its cell if it changed, then moves to the next row's
		/// Result cell, wrapping from the last row to row 1.
		/// </summary>
		private void rtb_qcComment_Leave(object sender, EventArgs e)
		{
			if (currentQCResultCol == -1 || currentQCResultRow == -1)
				return;

			if (fg_QCResults.Rows[currentQCResultRow][currentQCResultCol].ToString() != rtb_qcComment.Text)
			{
				fg_QCResults.Rows[currentQCResultRow][currentQCResultCol] = rtb_qcComment.Text;
				fg_QCResults.Rows[currentQCResultRow]["Changed"] = true;
				fg_QCResults.Rows[currentQCResultRow]["PreviousState"] = true;
			}
			int _nextRow = currentQCResultRow + 1;
			if (currentQCResultRow == fg_QCResults.Rows.Count - 1)
				_nextRow = 1;  //first row;

			// Both indices are reset before Select, so the selection change starts with no QC
			// comment cell recorded.
			currentQCResultCol = -1;
			currentQCResultRow = -1;
			fg_QCResults.Select(_nextRow, fg_QCResults.Cols.IndexOf("Result"));
		}

		void ShowMedications() 
		{
			// The medications panel is shown only while the results grid is visible and the box is
			// checked.
			if (!fg_Results.Visible)
			{
				gb_Medications.Visible = false;
				return;
			}

			if (ckb_ShowMedications.Checked)
				gb_Medications.Visible = true;
			else gb_Medications.Visible = false;
		}

		void ShowScreen()
		{
			if (!fg_Results.Visible)
			{
				gb_Screens.Visible = false;
				gb_Doctors.Visible = false;
				return;
			}

			// The screens and doctors panels are shown one at a time, never both.
			if (ckb_SHowScreenResults.Checked)
			{
				gb_Screens.Visible = true;
				gb_Doctors.Visible = false;
			}
			else
			{
				gb_Screens.Visible = false;
				gb_Doctors.Visible = true;
			}

		}

		private void ckb_ShowMedications_CheckedChanged(object sender, EventArgs e)
		{
			ShowMedications();
		}

		private void ckb_SHowScreenResults_CheckedChanged(object sender, EventArgs e)
		{
			ShowScreen();
		}

		/// <summary>
		/// Builds a filter that ORs together every selected status. For example, items X and Y give
		/// "ResComposit = 'X' OR ResComposit = 'Y'", and an empty selection gives an empty filter.
		/// RefreshCupList is then called.
		/// </summary>
		private void lb_SelectStatus_ItemClick(object sender, EventArgs e)
		{
			resCompositFilter = string.Empty;
			foreach (ListBoxItem item in lb_SelectStatus.SelectedItems)
			{
				if (string.IsNullOrWhiteSpace(resCompositFilter))
					resCompositFilter = string.Format("ResComposit = '{0}'", item);
				else resCompositFilter = string.Format("{0} OR ResComposit = '{1}'", resCompositFilter, item);
			}

			RefreshCupList();
		}

		/// <summary>
		/// Appends one line to the batch progress box, setting the selection colour to red first
		/// when err_ is true. It then scrolls to the caret and repaints.
		/// </summary>
		void AddRtb(string text_, bool err_ = false)
		{
			if (err_)
			{
				rtb_BatchProgress.SelectionColor = Color.Red;
			}

			rtb_BatchProgress.AppendText(text_);
			rtb_BatchProgress.AppendText(Environment.NewLine);
			rtb_BatchProgress.ScrollToCaret();
			rtb_BatchProgress.Refresh();

		}

	}
}
