/*
 * Builds three clickable test-request grids (lab, microbiology, send-out) from the order-entry
 * test list and keeps them in step with the LabOrder lists and the sample's orders. SetupFgTests
 * fills one grid and colours each cell by worklist assignment and selection, and
 * SetupLabTestSelections runs it for all three grids. A click toggles a test through selectTest or
 * deselectTest, which add or remove the order on m_Sample and then rerun the reflex rules in
 * selectReflex. populateRequests marks the sample's existing orders as selected before the grids
 * are rebuilt, and moving the mouse shows the tooltip text stored in each cell's user data.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using xLabShared;
using xLab.Common;
using xLab.Enums;
using prineTia.Framework;
using xLab.Types;
using CommonLib;

namespace xLab
{
	public partial class cOrderEntry : UserControl, IControlInit
	{
		#region Populate Sample Requests
		/// <summary>
		/// Fills one grid from the entries for tab_. With no filter, each entry goes to the cell
		/// given by its stored order. With a filter, matching tests are packed row by row into
		/// columns 1 to 6, followed by the tests already selected in list_.
		/// </summary>
		private void SetupFgTests(C1.Win.C1FlexGrid.C1FlexGrid fg_, eOeTab tab_, string filter_, List<LabOrder> list_)
		{
			// The handlers are removed here and added again at the end, so calling this repeatedly
			// leaves exactly one subscription of each.
			fg_.MouseMove -= fg_Request_MouseMove;
			fg_.MouseUp -= fg_Request_MouseUp;
			fg_.Cols[0].Visible = false;
			fg_.Cols.DefaultSize = 90;
			// Only row 0 is kept, and it is hidden at the end. Test cells start at row 1 and
			// column 1 because column 0 is hidden.
			fg_.Rows.Count = 1;
			fg_.Cols.Count = 7;

			List<OETestDto> oeEntries = m_OeTests.FindAll(o => { return o.xoe_tab == (int)tab_; });
			string tooltip = string.Empty;
			string tsCode = string.Empty;
			string tsName = string.Empty;
			string tsNote = string.Empty;
			string csNotes = string.Empty;
			TestsDto ts = null;

			if (!string.IsNullOrWhiteSpace(filter_))
			{
				int rowCnt = 1;
				int colCnt = 1;

				// The currently selected orders are appended after the filter matches, so a
				// selected test stays visible even when it does not match the filter.
				List<LabOrder> filteredList = list_.FindAll(s => { return s.Selected; });

				List<OETestDto> filteredOes = oeEntries.FindAll(o => { return o.xoe_tscode.ToUpper().Contains(filter_.ToUpper()) || o.xoe_tsname.ToUpper().Contains(filter_.ToUpper()); });
				// With no match, the method returns here and the grid keeps only its header row.
				if (filteredOes.Count == 0)
					return;

				foreach (LabOrder lo1 in filteredList)
				{
					OETestDto t1 = oeEntries.Find(o => { return o.xoe_tscode == lo1.TestCode; });
					if (t1 != null)
						filteredOes.Add(t1);
				}

				foreach (var oe in filteredOes)
				{
					// Rows are added one at a time as rowCnt moves past the last existing row.
					if (rowCnt > fg_.Rows.Count - 1)
					{
						fg_.Rows.Add();
					}

					// If the test lookup fails, the entry is skipped and colCnt does not advance,
					// so no cell is left empty.
					ts = TestModel.FromTcode(oe.xoe_tscode, false);
					if (ts != null)
					{
						tsCode = ts.ts_code;
						tsName = ts.ts_name;

						csNotes = ts.cs_notes;
						tsNote = (ts.ts_note == null) ? string.Empty : ts.ts_note;

						tooltip = tsCode + " - " + tsName;

						LabOrder lo = list_.Find(o => { return o.TestCode == tsCode; });
						fg_.Rows[rowCnt][colCnt] = tsCode;

						// Tests flagged ts_noreport skip the worklist checks and are treated as on
						// a worklist.
						if (!ts.ts_noreport)
						{
							bool testonwl = WorkstationModel.TestOnAnyWorklist(ts, m_facility);

							if (!testonwl)
							{
								tooltip = string.Format("{0} \n Test is not assigned to any Workstation", tooltip);
								fg_.SetCellStyle(rowCnt, colCnt, csNoWorklist);
							}
							else
							{
								bool allResultsOnWl = WorkstationModel.AllResultsOnAnyWorklist(ts, m_facility);

								if (!allResultsOnWl)
								{
									fg_.SetCellStyle(rowCnt, colCnt, csNoWorklist);
									tooltip = string.Format("{0} \n Not all results of test are assigned to a Workstation", tooltip);
								}
								else
								{
									lo.TestOnWorklist = true;
									lo.AllResultsOnWorklist = true;

									if (lo.Selected)
										fg_.SetCellStyle(rowCnt, colCnt, csSelected);
									else
										fg_.SetCellStyle(rowCnt, colCnt, csNotSelected);
								}

							}
						}
						else
						{
							lo.TestOnWorklist = true;
							lo.AllResultsOnWorklist = true;

							if (lo.Selected)
								fg_.SetCellStyle(rowCnt, colCnt, csSelected);
							else
								fg_.SetCellStyle(rowCnt, colCnt, csNotSelected);

						}

						// The tooltip grows line by line: code and name, any worklist warning,
						// then the test note and the cs_notes.
						if (!string.IsNullOrWhiteSpace(tsNote))
							tooltip = string.Format("{0}\n{1}", tooltip, tsNote);

						if (!string.IsNullOrWhiteSpace(ts.cs_notes))
							tooltip = string.Format("{0}\n{1}", tooltip, csNotes);

						fg_.SetUserData(rowCnt, colCnt, tooltip);

						// Worked example: after six tests fill columns 1 to 6 of row 1, colCnt
						// reaches 7, so the seventh test goes to row 2, column 1.
						colCnt += 1;
						if (colCnt == 7)
						{
							rowCnt += 1;
							colCnt = 1;
						}
					}
				}
			}
			else
			{
				foreach (var oe in oeEntries)
				{
					tooltip = string.Empty;

					// Codes starting with "!" are placeholders. They have no test lookup, get
					// csPlaceHolder, and no user data is stored for them, so they show no tooltip.
					if (oe.xoe_tscode.StartsWith("!"))
					{
						tsCode = oe.xoe_tscode;
						tsName = oe.xoe_tsname;
						csNotes = string.Empty;
						tsNote = string.Empty;

						tooltip = tsCode + " - " + tsName;
					}
					else
					{
						ts = TestModel.FromTcode(oe.xoe_tscode, false);
						if (ts == null)
							continue;

						tsCode = ts.ts_code;
						tsName = ts.ts_name;
						csNotes = ts.cs_notes;
						tsNote = (ts.ts_note == null) ? string.Empty : ts.ts_note;

						tooltip = tsCode + " - " + tsName;
					}

					int row, col;

					// The cell position comes from the entry's stored order rather than from a
					// running counter.
					OeRowCol.FromOrder(oe.xoe_order.Value, out row, out col);
					LabOrder lo = list_.Find(o => { return o.TestCode == tsCode; });

					// A while loop is needed because a stored row can be several rows beyond the
					// current count.
					while (row > fg_.Rows.Count - 1)
						fg_.Rows.Add();

					fg_.Rows[row][col] = tsCode;

					if (tsCode.StartsWith("!"))
					{
						fg_.SetCellStyle(row, col, csPlaceHolder);
					}
					else
					{
						if (!ts.ts_noreport)
						{
							bool testonwl = WorkstationModel.TestOnAnyWorklist(ts, m_facility);

							if (!testonwl)
							{
								tooltip = string.Format("{0} \n Test is not assigned to any Workstation", tooltip);
								fg_.SetCellStyle(row, col, csNoWorklist);
							}
							else
							{
								bool allResultsOnWl = WorkstationModel.AllResultsOnAnyWorklist(ts, m_facility);

								if (!allResultsOnWl)
								{
									fg_.SetCellStyle(row, col, csNoWorklist);
									tooltip = string.Format("{0} \n Not all results of test are assigned to a Workstation", tooltip);
								}
								else
								{
									lo.TestOnWorklist = true;
									lo.AllResultsOnWorklist = true;

									if (lo.Selected)
										fg_.SetCellStyle(row, col, csSelected);
									else
										fg_.SetCellStyle(row, col, csNotSelected);
								}

							}
						}
						else
						{
							lo.TestOnWorklist = true;
							lo.AllResultsOnWorklist = true;

							if (lo.Selected)
								fg_.SetCellStyle(row, col, csSelected);
							else
								fg_.SetCellStyle(row, col, csNotSelected);

						}

						if (!string.IsNullOrWhiteSpace(tsNote))
							tooltip = string.Format("{0}\n{1}", tooltip, tsNote);

						if (!string.IsNullOrWhiteSpace(ts.cs_notes))
							tooltip = string.Format("{0}\n{1}", tooltip, csNotes);

						fg_.SetUserData(row, col, tooltip);
					}
				}
			}

			fg_.MouseMove += fg_Request_MouseMove;
			fg_.MouseUp += fg_Request_MouseUp;
			fg_.AllowEditing = false;
			fg_.AllowFiltering = false;
			fg_.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			// The header row is hidden, so only the test cells show.
			fg_.Rows[0].Visible = false;
		}

		private void SetupLabTestSelections()
		{
			SetupFgTests(fg_LabRequest, eOeTab.Lab, m_LabOrdersFilter, m_LabOrders);
			SetupFgTests(fg_MicroRequest, eOeTab.Microbiology, m_MicroOrdersFilter, m_MicroOrders);
			SetupFgTests(fg_SendOutRequest, eOeTab.SendOut, m_SendOutOrdersFilter, m_SendOutOrders); 
		}

		/// <summary>
		/// Toggles the clicked test between selected and not selected, then updates the cell style
		/// and the matching LabOrder.
		/// </summary>
		private void fg_Request_MouseUp(object sender, MouseEventArgs e)
		{
			C1.Win.C1FlexGrid.C1FlexGrid fg_ = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

			int row = fg_.MouseRow;
			int col = fg_.MouseCol;

			 List<LabOrder> LabOrders = new List<LabOrder>();
			 // The grid's name picks which LabOrder list is updated. Any other name leaves an
			 // empty list.
			 switch (fg_.Name)
			 {
				 case "fg_LabRequest":
					 LabOrders = m_LabOrders;
					break;
				 case "fg_MicroRequest":
					 LabOrders = m_MicroOrders;
					break;
				 case "fg_SendOutRequest":
					 LabOrders = m_SendOutOrders;
					break;
			 }

			// Clicks on the header row, the hidden column 0 or outside the cells are ignored.
			if (row < 1 || col < 1 || row > fg_.Rows.Count - 1 || col > fg_.Cols.Count - 1)
				return;

			int order = ((col - 1) * (fg_.Rows.Count - 1)) + (row - 1);

			// Empty cells have no style. Cells whose style name is NoWorklist or PlaceHolder
			// cannot be toggled.
			if (fg_.GetCellStyle(row, col) == null || fg_.GetCellStyle(row, col).Name == "NoWorklist" || fg_.GetCellStyle(row, col).Name == "PlaceHolder")
				return;

			int testId = TestModel.FromTcode(fg_[row,col].OtoString(), false).ts_id.Value;

			// The current state is read from the cell's style name, compared without regard to
			// case, not from LabOrder.Selected.
			if (fg_.GetCellStyle(row, col).Name.ToUpper() == csSelected.Name.ToUpper())
			{
				if (!deselectTest(testId))
				{
					// The message uses the cell's test code and ph.removestate.
					MessageBox.Show(string.Format("{0} has been {1}.\nCannot remove", fg_[row, col].OtoString(), ph.removestate));
					return;
				}

				LabOrder lo1 = LabOrders.Find(o => { return o.TestId == testId; });
				if (lo1.Selected)
				{
					// When a Pending order is deselected, it goes back to Ordered.
					if (lo1.Status == eStatus.Pending)
						lo1.Status = eStatus.Ordered;

					lo1.Selected = false;
				}

				fg_.SetCellStyle(row, col, csNotSelected);
			}
			else
			{
				// As written, selectTest always returns true.
				if (!selectTest(testId))
					return;

				fg_.SetCellStyle(row, col, csSelected);

				LabOrder lo1 = LabOrders.Find(o => { return o.TestId == testId; });
				lo1.Selected = true;
			}

			fg_.Redraw = true;
		}

		/// <summary>
		/// Removes the test's order from m_Sample. Returns false and leaves the sample unchanged
		/// when the order is verified and blocked, when the cancel dialog is declined, or when the
		/// removal fails.
		/// </summary>
		private bool deselectTest(int testid)
		{
			OrderDto localOrder = m_Sample.SampleOrders.Find(o => { return o.o_testid == testid; });
			TestsDto ts = TestModel.FromTid(testid, false);

			// A verified order, one whose o_dtverified is set, can be removed only when the test's
			// ts_type is 2.
			if (localOrder.o_dtverified != DateTime.MinValue)
			{
				if (ts.ts_type != 2)
					return false;
			}

			// Any order past New needs a cancel reason. It is recorded with the current user, the
			// timestamp, the order id and the sample id.
			if (localOrder.Status != eStatus.New)
			{
				
				DateTime timestamp = DateTime.Now;
				dCanceledOrder dlg = new dCanceledOrder(QSCommonEnv.CurrentUser.ucode, timestamp.ToDateTime(QSCommonEnv.DateTimeFormat), localOrder.ts_name);
				dlg.ShowDialog();

				if (dlg.Result)
				{
					OrderCancelDto localOrderCancel = new OrderCancelDto
											  {
												  cancel_timestamp = timestamp,
												  cancel_by = QSCommonEnv.mUID,
												  cancel_reason = dlg.Reason,
												  cancel_orderid = localOrder.o_id,
												  cancel_sid = m_Sample.s_id
											  };
					OrderCancelModel.InsertOrUpdate(localOrderCancel);
				}
				else
				{
					return false;
				}
			}

			if (!SampleModel.RemoveOrderFromSample(m_Sample, testid))
				return false;

			// Clean-up runs only after a successful removal: ICD codes, then panel tests, then the
			// reflex rules against the reduced sample.
			removeICD(testid);

			checkPanelTests(testid);
			selectReflex(testid);

			return true;
		}

		

		private bool selectTest(int testid)
		{
			ReferenceLabDto localReferenceLab = ReferenceLabModel.FromTid(testid);

			// A sample in status "V" moves to "C" when Collected is checked, and otherwise to "O".
			// Any other status is kept.
			switch (m_Sample.s_status)
			{
				case "C":
				case "O":
					break;
				case "V":
					if (ckb_Collected.Checked)
						m_Sample.s_status = "C";
					else
						m_Sample.s_status = "O";
					break;
			}

			SampleModel.AddOrderToSample(m_Sample, testid, m_facility);
			addICD(testid);
			selectReflex(testid);
			return true;
		}

		/// <summary>
		/// Applies the reflex actions computed from the patient, visit and sample. Each action
		/// selects or deselects a test on whichever grid holds it.
		/// </summary>
		private void selectReflex(int testId)
		{
			bool reflexRequired = false;

			Functions func = new Functions(QSCommonEnv.Facility);
			List<Actions> listActions = func.selectReflex(m_Patient, m_Visit, m_Sample, out reflexRequired, true);

			LabOrder lo = null;
			C1.Win.C1FlexGrid.C1FlexGrid fg = null;
			foreach (var action in listActions)
			{
				// The grids are searched in order: lab, then microbiology, then send-out. fg stays
				// null if none of them holds the test.
				lo = m_LabOrders.Find(s => { return s.TestId == action.testid; });
				if (lo != null)
				{
					fg = fg_LabRequest;
				}
				else
				{
					lo = m_MicroOrders.Find(s => { return s.TestId == action.testid; });
					if (lo != null)
					{
						fg = fg_MicroRequest;
					}
					else
					{
						lo = m_SendOutOrders.Find(s => { return s.TestId == action.testid; });
						if (lo != null)
						{
							fg = fg_SendOutRequest;
						}
					}
				}

				if (action.action == Common.eActions.Select)
				{
					// Tests on no grid are tracked in reflexTestList, so each is added to the
					// sample only once and can be removed later.
					if (lo == null)
					{
						if (!reflexTestList.Contains(action.testid))
						{
							reflexTestList.Add(action.testid);
							SampleModel.AddOrderToSample(m_Sample, action.testid, m_facility);
						}
					}
					else
					{
						// A grid test is added only if it is not already selected. The cell is
						// then styled as selected and its ICD codes are added.
						if (!lo.Selected)
						{
							SampleModel.AddOrderToSample(m_Sample, action.testid, m_facility);
							int row = -1, col = -1;
							OeRowCol.FromOrder(lo.Order.Value, out row, out col);
							fg.SetCellStyle(row, col, csSelected);

							addICD(action.testid);
						}
					}
				}
				else if (action.action == Common.eActions.DeSelect)
				{
					if (lo == null)
					{
						if (reflexTestList.Contains(action.testid))
						{
							if (SampleModel.RemoveOrderFromSample(m_Sample, action.testid))
								reflexTestList.Remove(action.testid);
						}
					}
					else
					{
						int row, col;
						OeRowCol.FromOrder(lo.Order.Value, out row, out col);
						// The style is compared with csSelected by reference, so only a cell that
						// currently shows as selected is removed.
						if (fg.GetCellStyle(row, col) == csSelected)
						{
							if (SampleModel.RemoveOrderFromSample(m_Sample, action.testid))
							{
								removeICD(lo.TestId.Value);
								lo.Selected = false;
								fg.SetCellStyle(row, col, csNotSelected);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the order list that contains tsid_, searching lab, microbiology and send-out in
		/// that order, or null when none does.
		/// </summary>
		private List<LabOrder> FromTestId(int? tsid_)
		{
			LabOrder lo = null;
			lo = m_LabOrders.Find(s => { return s.TestId == tsid_; });
			if (lo != null)
			{
				return m_LabOrders;
			}

			lo = m_MicroOrders.Find(s => { return s.TestId == tsid_; });
			if (lo != null)
			{
				return m_MicroOrders;
			}

			lo = m_SendOutOrders.Find(s => { return s.TestId == tsid_; });
			if (lo != null)
			{
				return m_SendOutOrders;
			}

			return null;
		}

		/// <summary>
		/// Marks each order on localSample as selected in its list and restores its ICD codes. It
		/// then rebuilds all grids so their styles reflect the selection.
		/// </summary>
		private void populateRequests(SampleDto localSample)
		{
			repeatOff();

			foreach (var localOrder in localSample.SampleOrders)
			{
				// Orders with status "D" are skipped and stay unselected.
				if (localOrder.o_status == "D")
					continue;

				int? testId = localOrder.o_testid;
				List<LabOrder> LabOrders = FromTestId(testId);

				if (LabOrders != null)
				{
					LabOrder lo = LabOrders.Find(l => { return l.TestId == testId; });
					lo.Selected = true;

					OETestDto OEs = m_OeTests.Find(o => { return o.xoe_tscode == localOrder.ts_code; });

					addICD(testId.Value);

					int cnt = 0;
					foreach (OrderIcdDto orderIcd in localOrder.ICDlist)
					{
						// cnt passes each ICD code's position in the order's ICD list.
						addICDCode(orderIcd.icd.icd_code, cnt);
						cnt += 1;
					}
				}
			}

			SetupLabTestSelections();
		}
		#endregion

		/// <summary>
		/// Updates the shared tooltip only when the mouse enters a different cell, which is tracked
		/// in TTLastrow and TTLastcol. Over the header row or column 0, all tooltips are removed. A
		/// cell without user data sets a null tooltip.
		/// </summary>
		private void fg_Request_MouseMove(object sender, MouseEventArgs e)
		{
			string tooltip;

			C1.Win.C1FlexGrid.C1FlexGrid fg_ = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

			int col = fg_.MouseCol;
			int row = fg_.MouseRow;

			if (fg_.MouseRow < 1 || fg_.MouseCol < 1)
			{
				TT.RemoveAll();

				TTLastcol = col;
				TTLastrow = row;
			}
			else
			{
				if (row != TTLastrow || col != TTLastcol)
				{
					tooltip = (string)fg_.GetUserData(row, col);
					TT.SetToolTip(fg_, tooltip);

					TTLastcol = col;
					TTLastrow = row;
				}
			}
		}

		private void repeatOff()
		{
		}

		private void repeatOn()
		{
		}
	}
}
