/*
 * Lets the user pick tests on a sample, keeps the results grid in step with those picks, and saves
 * patient, visit and sample from the order entry form. Rows of dtTests map onto fg_Request cells
 * column by column, and that mapping is shared by deselectTest, selectTest and populateRequests.
 * thisSample.orders drives which result codes are highlighted in fg_Results. saveAll validates the
 * form, saves patient, visit and sample in that order, then deletes uPatient and releases the
 * locks held by the form. Field defaults, required-field colours and validation tie the group
 * boxes to Defaults.fields lists by matching control Tag to fieldname.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLabShared;
using xWidgets;

namespace xLab
{
	public partial class dMatchSample : Form
	{
		/// <summary>
		/// Returns true when the test is already unselected or its order was removed, and false
		/// only when ph.removeSampleOrder fails, in which case the grid cell and the Selected flag
		/// stay unchanged. drs[0] requires testid to exist in dtTests.
		/// </summary>
		private bool deselectTest(int testid)
		{

			DataRow[] drs = dtTests.Select(string.Format("ts_id={0}", testid));
			int iDT = dtTests.Rows.IndexOf(drs[0]);
			// Row 0 of fg_Request is a header, so each column holds Rows.Count-1 tests, filled
			// column by column from cell (1,1). With Rows.Count 11 and iDT 23: colindex 23/10+1 =
			// 3, rowindex 23-20+1 = 4.
			int colindex = (iDT/(fg_Request.Rows.Count-1))+1;
			int rowindex = iDT-((colindex-1)*(fg_Request.Rows.Count-1))+1;
			if (dtTests.Rows[iDT]["Selected"].Equals(false))
			{
				return true;

			}
			else
			{

				// The order is removed before the display changes, so a failed removal leaves the
				// cell style and dtTests in step with the sample.
				if (!ph.removeSampleOrder(thisSample, testid))
				{
					return false;
				}
				fg_Request.SetCellStyle(rowindex, colindex, csNotSelected);
				dtTests.Rows[iDT]["Selected"] = false;
				// Repaints the result highlights from the remaining orders, so results of the
				// removed test lose their highlight.
				updateDGResults();
				return true;
			}
		}

		/// <summary>
		/// Same cell mapping as deselectTest; does nothing when the test is already selected, and
		/// the outcome of addSampleOrder is not checked.
		/// </summary>
		private void selectTest(int testid)
		{
			DataRow[] drs = dtTests.Select(string.Format("ts_id={0}", testid));
			int iDT = dtTests.Rows.IndexOf(drs[0]);
			int colindex = (iDT / (fg_Request.Rows.Count - 1)) + 1;
			int rowindex = iDT - ((colindex - 1) * (fg_Request.Rows.Count - 1)) + 1;
			if (dtTests.Rows[iDT]["Selected"].Equals(true))
			{
				return;
			}
			else
			{
				ph.addSampleOrder(thisSample, testid);
				fg_Request.SetCellStyle(rowindex, colindex, csSelected);
				dtTests.Rows[iDT]["Selected"] = true;
				updateDGResults();
			}
		}

		/// <summary>
		/// Rebuilds fg_Results from scratch: header row 0, then one read-only row per result in the
		/// first cup, so cuplist[0] must exist. Code cells of results that belong to an ordered
		/// test are then styled csSelected.
		/// </summary>
		private void populateFGResults(Sample thisSample)
		{
			fg_Results.Rows.Count = 1;
			fg_Results.Cols.Count = 3;
			fg_Results.Cols[1].Name = "rs_code";
			fg_Results.Cols[2].Name = "rs_name";
			fg_Results.Rows[0]["rs_code"] = "Code";
			fg_Results.Rows[0]["rs_name"] = "Name";
			fg_Results.Cols[1].AllowEditing = false;
			fg_Results.Cols[2].AllowEditing = false;
			foreach (cresults thiscr in thisSample.cuplist[0].crlist)
			{
				fg_Results.Rows.Add();
				fg_Results.Rows[fg_Results.Rows.Count - 1]["rs_code"] = th.returnResultCodeById(thiscr.cr_rsid.Get());
				fg_Results.Rows[fg_Results.Rows.Count - 1]["rs_name"] = th.returnResultNameById(thiscr.cr_rsid.Get());
			}

			// now fill in other tests available
			foreach (Order thisorder in thisSample.orders)
			{
				TestData td = th.readTestData(thisorder.o_testid.Get());
				foreach (Results thisr in td.resultsList)
				{
					// The search starts at row 1 so the header is skipped and is case-sensitive;
					// results of an ordered test that are not in the first cup's list return -1
					// and are ignored.
					int rr = fg_Results.FindRow(thisr.res.rs_code, 1, fg_Results.Cols.IndexOf("rs_code"), true);
					if (rr != -1)
					{
						fg_Results.SetCellStyle(rr, fg_Results.Cols.IndexOf("rs_code"), csSelected);
					}
				}
			}
			fg_Results.AutoSizeCols();
		}
		/// <summary>
		/// Every code cell is first reset to csResultNotSelected, so results of tests that were
		/// just deselected lose their highlight, and the highlights for the current orders are then
		/// applied again.
		/// </summary>
		private void updateDGResults()
		{
			for (int i = 1; i < fg_Results.Rows.Count; i++)
			{
				fg_Results.SetCellStyle(i, fg_Results.Cols.IndexOf("rs_code"), csResultNotSelected);
			}
			foreach (Order thisorder in thisSample.orders)
			{
				TestData td = th.readTestData(thisorder.o_testid.Get());
				foreach (Results thisr in td.resultsList)
				{
					int rr = fg_Results.FindRow(thisr.res.rs_code, 1, fg_Results.Cols.IndexOf("rs_code"), true);
					if (rr != -1)
					{
						fg_Results.SetCellStyle(rr, fg_Results.Cols.IndexOf("rs_code"), csSelected);
					}
				}
			}
		}

		/// <summary>
		/// Marks each existing order as Selected and not New in dtTests and paints its request
		/// cell. Here colindex is zero-based and 1 is added when styling; with 10 data rows, iDT 5
		/// gives colindex 0, rowindex 6, painted at column 1.
		/// </summary>
		private void populateRequests(Sample localSample)
		{
			foreach (Order thisorder in localSample.orders)
			{
				DataRow[] drs = dtTests.Select(string.Format("ts_id = {0}", thisorder.o_testid.Get()));
				drs[0]["Selected"] = true;
				drs[0]["New"] = false;
				int iDT= dtTests.Rows.IndexOf(drs[0]);
				int colindex = iDT / (fg_Request.Rows.Count - 1);
				int rowindex;
				if (colindex == 0)
				{
					rowindex = iDT + 1;
				}
				else
				{
					rowindex = iDT - ((colindex) * (fg_Request.Rows.Count - 1)) + 1;
				}
				fg_Request.SetCellStyle(rowindex, colindex + 1, csSelected);
			}
			fg_Request.Refresh();
		}

		/// <summary>
		/// The tooltip text comes from the cell's UserData, and it is only set again when the mouse
		/// moves into a different cell. Over the header row or column, or outside the cells, all
		/// tooltips are removed.
		/// </summary>
		private void fg_Request_MouseMove(object sender, MouseEventArgs e)
		{
			string strT;
			// set tooltip for test request
			int mRow = fg_Request.MouseRow;
			int mCol = fg_Request.MouseCol;
			if (fg_Request.MouseRow < 1 || fg_Request.MouseCol < 1)
			{
				TT.RemoveAll();
				TTLastcol = mCol;
				TTLastrow = mRow;
				return;
			}
			if (mRow != TTLastrow || mCol != TTLastcol)
			{
				strT = (string)fg_Request.GetUserData(fg_Request.MouseRow, fg_Request.MouseCol);
				TT.SetToolTip(fg_Request, strT);
				TTLastcol = mCol;
				TTLastrow = mRow;
			}
		}
		/// <summary>
		/// Returns "failvalidate" when a required patient or sample field is missing or a save fails. Save_Click
		/// relies on that exact string to keep the form open. Otherwise it returns a status
		/// message.
		/// </summary>
		private string saveAll()
		{
			string msg = string.Empty;
			// Patient fields are validated before setPatientClass runs, so a failure returns
			// before anything is written back or saved.
			if (!validateRequired(gb_Patient, defaults.patientDefaults))
			{
				return "failvalidate";
			}
			setPatientClass();
			if (thisVisit != null)
			{
				setVisitClass();
			}
			if (thisSample != null)
			{

				if (!validateRequired(gb_Sample, defaults.sampleDefaults))
				{
					return "failvalidate";
				}
				setSampleClass();
				// The first cup takes the sample's collection date, and reference ranges for each
				// result are then updated using the patient and sample.
				thisSample.cuplist[0].cup_dtcollected.Set(thisSample.s_dtcollected.Get());
				foreach (cresults cr in thisSample.cuplist[0].crlist)
				{
					ph.updateReferenceRanges(thisPatient,thisSample,cr.resultdata);
				}
			}

			// newPatient is taken from the status before savePatient runs, so the message says
			// Saved or Updated according to the state before this save.
			newPatient = false;
			if (thisPatient.status == eStatus.PAT_NEW)
			{
				newPatient = true;
			}
			ph.samplePrep(thisSample);
			Cursor.Current = Cursors.WaitCursor;
			// Each save failure restores the default cursor and returns "failvalidate", which
			// keeps the form open in Save_Click.
			if (!ph.savePatient(thisPatient))
			{
				Cursor.Current = Cursors.Default;
				return "failvalidate";
			}
			if (newPatient)
			{
				// msg starts empty, so the result begins with a space followed by the first name,
				// last name and Saved or Updated.
				msg = string.Format("{0} {1} {2} Saved", msg, thisPatient.pt_fname.Get(), thisPatient.pt_lname.Get());
			}
			else
			{
				msg = string.Format("{0} {1} {2} Updated", msg, thisPatient.pt_fname.Get(), thisPatient.pt_lname.Get());
			}

			if (thisVisit != null)
			{
				if (!ph.saveVisit(thisVisit))
				{
					Cursor.Current = Cursors.Default;
					return "failvalidate";
				}
			}
			if (thisSample != null)
			{
				// saveSample signals failure with -1.
				if (ph.saveSample(thisSample) == -1)
				{
					Cursor.Current = Cursors.Default;
					return "failvalidate";

				}
				if (newSample)
				{
					msg = string.Format("{0}, {1} Saved", msg, thisSample.s_accno.Get());
				}
				else
				{
					msg = string.Format("{0}, {1} Updated", msg, thisSample.s_accno.Get());
				}
			}
			if (thisSample != null)
			{
				ph.updateSample(thisSample, false);
				if (newSample)
				{
					msg = string.Format("{0}, {1} Saved", msg, thisSample.s_accno.Get());
				}
				else
				{
					msg = string.Format("{0}, {1} Updated", msg, thisSample.s_accno.Get());
				}
			}
			// Only reached after every save succeeded. uPatient is deleted, together with its
			// first visit when the match status is Existing, so that case requires uPatient.visits
			// to hold at least one visit.
			uMatched = true;
			uMatchStatus = m_patient;
			if (m_patient == patientMatchStatus.Existing)
			{
				ph.deleteVisit(uPatient.visits[0]);
			}
			ph.deletePatient(uPatient);
			uPatient = thisPatient;
			Cursor.Current = Cursors.Default;
			// Releases the patient, sample and visit locks once the save is complete.
			clearLocks();


			return msg;
		}

		/// <summary>
		/// Builds a LabelHelper in the SAVELABEL state with the current patient, sample and visit,
		/// and returns the message from printSampleLabels. The list it fills through the out
		/// parameter is discarded.
		/// </summary>
		private string doLabels()
		{
			LabelHelper lh = new LabelHelper(LabelHelper.LabelState.SAVELABEL);
			string msg = string.Empty;
			lh.fThisPatient = thisPatient;
			lh.fThisSample = thisSample;
			lh.fThisVisit = thisVisit;
			List<LabelsToPrint> printList = new List<LabelsToPrint>();
			return lh.printSampleLabels(out printList);
		}

		/// <summary>
		/// The form closes only on success. On "failvalidate" it stays open with the error-provider
		/// marks set by validateRequired.
		/// </summary>
		private void Save_Click(object sender, EventArgs e)
		{
			string msg = saveAll();

			if (msg == "failvalidate")
			{
				return;
			}
			Close();

		}

		private void CtrlDate_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData must equal Ctrl+D exactly, so the date is not inserted when another modifier
			// such as Shift is also held. The current date goes into whichever control raised the
			// event.
			if (e.KeyData == (Keys.D | Keys.Control))
			{
				Control c = (Control)sender;
				c.Text = dth.ReturnCurrentDate();
			}
		}

		private void CtrlTime_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+T with no other modifiers puts the current time into the sending control.
			if (e.KeyData == (Keys.T | Keys.Control))
			{
				Control c = (Control)sender;
				c.Text = dth.ReturnCurrentTime();
			}
		}

		/// <summary>
		/// Resets the form and releases any held locks, then clears the three dirty flags and the
		/// match status.
		/// </summary>
		private void Clear_Click(object sender, EventArgs e)
		{
			clearScreen();
			clearLocks();
			mPatientDirty = false;
			mSampleDirty = false;
			mEncounterDirty = false;
			m_patient = patientMatchStatus.None;


		}

		/// <summary>
		/// Sets the required and selected colours to built-in HTML colour strings. A system
		/// parameter of the form "back,fore" overrides them only when it splits into exactly two
		/// parts. setRequiredBack later parses these strings with ColorTranslator.FromHtml.
		/// </summary>
		private void initColors()
		{
			requiredFieldBackColor = ColorTranslator.ToHtml(Color.Aqua);
			requiredFieldForeColor = ColorTranslator.ToHtml(Color.Black);
			thisParms = sysparms.getParms(sysparms.SYSRequired);
			if (thisParms.sys_string.Get() != string.Empty && !thisParms.sys_string.Get().Equals(DBNull.Value))
			{
				string[] colors = thisParms.sys_string.Get().Split(',');
				if (colors.Length == 2)
				{
					requiredFieldBackColor = colors[0];
					requiredFieldForeColor = colors[1];
				}
			}
			selectedFieldBackColor = "EAC637";
			selectedFieldForeColor = "#400040";
			thisParms = sysparms.getParms(sysparms.SYSSelected);
			if (thisParms.sys_string.Get() != string.Empty && !thisParms.sys_string.Get().Equals(DBNull.Value))
			{
				string[] colors = thisParms.sys_string.Get().Split(',');
				if (colors.Length == 2)
				{
					selectedFieldBackColor = colors[0];
					selectedFieldForeColor = colors[1];
				}
			}
		}
		private void clearScreen()
		{
			// The state stays NOTSTARTED while the controls are reset and the Demographics tab is
			// selected, so tabContol_OrderEntry_Selecting returns at once instead of validating
			// half-cleared fields. It becomes ADD only at the end.
			thisState = CommonLib.intention.NOTSTARTED;
			m_patient = patientMatchStatus.None;
			thisPatient = new Patient();		//class level
			initializePatientControls();
			thisSample = null;
			newSample =false;
			initializeSampleControls();
			thisVisit = null;			// class level
			initializeVisitControls();
			initializeTestSelection();
			lbl_action.Visible = true;
			tabContol_OrderEntry.SelectedTab = tabPage_Demographics;
			currentTab = tabPage_Demographics;
			thisState = CommonLib.intention.ADD;
			ActiveControl = tb_MRN;

		}
		/// <summary>
		/// Binds the table's name and UID columns. A width of 0 hides the first column, and
		/// SelectedIndex -1 leaves no item chosen.
		/// </summary>
		private void setupBy(MultiColumnComboBox cb, System.Data.DataTable dt)
		{
			cb.DataSource = dt;
			cb.DisplayMember = "name";
			cb.ValueMember = "UID";
			cb.AutoComplete = true;
			cb.AutoDropdown = true;
			cb.Text = "";
			cb.ColumnWidths = "0;40;150";
			cb.SelectedIndex = -1;


		}

		private void setupRelationship(MultiColumnComboBox cb, System.Data.DataTable dt)
		{
			cb.DataSource = dt;
			cb.DisplayMember = "rel_code";
			cb.ValueMember = "rel_id";
			cb.AutoComplete = true;
			cb.AutoDropdown = true;
			cb.Text = "";
			cb.ColumnWidths = "0;100";
			cb.SelectedIndex = -1;

		}
		private void setupInsurancemcb(MultiColumnComboBox cb, System.Data.DataTable dt)
		{
			cb.DataSource = dt;
			cb.DisplayMember = "ins_name";
			cb.ValueMember = "ins_id";
			cb.AutoComplete = true;
			cb.AutoDropdown = true;
			cb.Text = "";
			cb.ColumnWidths = "0;400";
			cb.SelectedIndex = -1;

		}
		/// <summary>
		/// Applies one Defaults field to the control in the group box whose Tag equals the field
		/// name: tab order, visibility, focus handlers, the label tagged "lbl_" plus the field
		/// name, the default value by fieldtype, and the required colours. A field with no matching
		/// control is skipped.
		/// </summary>
		private void setAttributes(Defaults.fields thisfield, GroupBox thisGroupBox)
		{
			// find control by tag
			// TextBox
			// MultiColumnComboBox
			// ComboBox
			// RichTextBox
			// CheckBox
			// MaskedTextBox
			Control thisControl = findControlByTag(thisfield.fieldname, thisGroupBox);
			if (thisControl == null) { return; }
			thisControl.TabIndex = thisfield.taborder;
			thisControl.Visible = thisfield.visable;
			// Removing each handler before adding it keeps exactly one subscription when defaults
			// are applied again; removing a handler that is not attached has no effect.
			thisControl.Enter -= new EventHandler(fieldEnter);
			thisControl.Enter += new EventHandler(fieldEnter);
			thisControl.Leave -= new EventHandler(fieldLeave);
			thisControl.Leave += new EventHandler(fieldLeave);
			err.SetError(thisControl, "");

			Control thisLabel = findControlByTag("lbl_" + thisfield.fieldname, thisGroupBox);
			if (thisLabel != null)
			{
				thisLabel.Visible = thisfield.visable;
			}

			switch (thisfield.fieldtype)
			{
				case "tb":
					thisControl.Text = thisfield.value;
					setRequiredBack(thisControl, thisfield);
					break;
				case "mtb":
					thisControl.Text = thisfield.value;
					setRequiredBack(thisControl, thisfield);
					break;
				case "cb":
					ComboBox thisCB = (ComboBox)thisControl;
					int ix;
					// For plain combo boxes the default value is an index; a value that does not
					// parse as an int becomes -1, which clears the selection.
					if (!int.TryParse(thisfield.value, out ix)) { ix = -1; }
					thisCB.SelectedIndex = ix;
					setRequiredBack(thisControl, thisfield);
					break;
				case "mcb":
					MultiColumnComboBox thisMCB = (MultiColumnComboBox)thisControl;
					if (thisfield.value != string.Empty)
					{
						// For the control tagged s_orderphysician, the value "P" copies the
						// primary physician's selection, or clears the selection when none is
						// chosen. Any other non-empty value is set directly as SelectedValue.
						if(thisMCB.Tag.ToString() != "s_orderphysician")
						{
							thisMCB.SelectedValue = thisfield.value;
						}
						else if(thisfield.value == "P")
						{
							if (mcb_Primaryphysician.SelectedValue != null)
							{
								thisMCB.SelectedValue = mcb_Primaryphysician.SelectedValue;
							}
							else
							{
								thisMCB.SelectedIndex = -1;
							}
						}
						else
						{
							thisMCB.SelectedValue = thisfield.value;

						}
					}
					else
					{
						thisMCB.SelectedIndex = -1;
					}
					setRequiredBack(thisControl, thisfield);
					break;
				case "mtbd":
					MaskedTextBox thisMTB = (MaskedTextBox)thisControl;
					// "NOW" in any letter case is replaced by the current date; any other value is
					// copied into the mask as it is.
					if (thisfield.value.ToUpper() == "NOW") {thisMTB.Text = dth.ReturnCurrentDate();}
					else
					{
						thisMTB.Text = thisfield.value;
					}
					setRequiredBack(thisControl, thisfield);
					break;
				case "mtbt":
					thisMTB = (MaskedTextBox)thisControl;
					if (thisfield.value.ToUpper() == "NOW") { thisMTB.Text = dth.ReturnCurrentTime(); }
					else
					{
						thisMTB.Text = thisfield.value;
					}
					setRequiredBack(thisControl, thisfield);
					break;
				case "mtbdt":
					thisMTB = (MaskedTextBox)thisControl;
					if (thisfield.value.ToUpper() == "NOW") { thisMTB.Text = dth.ReturnCurrentDateTime(); }
					else
					{
						thisMTB.Text = thisfield.value;
					}
					setRequiredBack(thisControl, thisfield);
					break;
				case "ckb":
					CheckBox thisCKB = (CheckBox)thisControl;
					if (thisfield.value.ToUpper() == "TRUE") { thisCKB.Checked = true; }
					else
					{
						thisCKB.Checked = false;
					}
					setRequiredBack(thisControl, thisfield);
					break;
				case "rtb":
					// Rich text boxes only get the required colours; the default value is not
					// applied.
					RichTextBox thisRTB = (RichTextBox)thisControl;
					setRequiredBack(thisControl, thisfield);
					break;

			}
		}

		/// <summary>
		/// Required fields get the configured HTML colours; all other fields are reset to black on
		/// white, so an earlier required colouring does not remain.
		/// </summary>
		private void setRequiredBack(Control currControl, Defaults.fields currField)
		{
			if (currField.required)
			{
				currControl.BackColor = ColorTranslator.FromHtml(requiredFieldBackColor);
				currControl.ForeColor = ColorTranslator.FromHtml(requiredFieldForeColor);
			}
			else
			{
				currControl.BackColor = Color.White;
				currControl.ForeColor = Color.Black;
			}
		}
		/// <summary>
		/// Searches only the group box's direct children and returns the first match, or null when
		/// none matches. The "as string" comparison means a control whose Tag is not a string never
		/// matches.
		/// </summary>
		private Control findControlByTag(string tag, GroupBox localGroupBox)
		{
			foreach (Control thisControl in localGroupBox.Controls)
			{
				if (thisControl.Tag as string == tag)
				{
					return thisControl;
				}
			}
			return null;
		}
		/// <summary>
		/// Matches exact types, so subclasses of these controls are left unchanged, and check boxes
		/// are not cleared.
		/// </summary>
		private void clearGroupControls(GroupBox thisGroup)
		{
			foreach (Control thisControl in thisGroup.Controls)
			{
				if (thisControl.GetType() == typeof(Button)) { continue; }
				if (thisControl.GetType() == typeof(TextBox))
				{
					thisControl.Text = string.Empty;
				}
				else if (thisControl.GetType() == typeof(MultiColumnComboBox))
				{
					MultiColumnComboBox thisCB = (MultiColumnComboBox)thisControl;
					thisCB.SelectedIndex = -1;
				}
				else if (thisControl.GetType() == typeof(RichTextBox))
				{
					RichTextBox thisRTB = (RichTextBox)thisControl;
					thisRTB.Clear();
				}
				else if (thisControl.GetType() == typeof(MaskedTextBox))
				{
					MaskedTextBox thisMTB = (MaskedTextBox)thisControl;
					thisMTB.Text = string.Empty;
				}
				else if (thisControl.GetType() == typeof(ComboBox))
				{
					ComboBox thisCB = (ComboBox)thisControl;
					thisCB.SelectedIndex = -1;
				}
			}

		}
		// look at all required fields and set error if not set
		private Boolean validateRequired(Control thisGroup, List<Defaults.fields> thisdefaults)
		{
			// Every tagged child is checked with no early exit, so each missing field gets its own
			// error mark. A field counts as missing only when its default is both visible and
			// required. A masked box must have its mask completed, and a multi-column combo box
			// must have a selection.
			Boolean bolOK = true;
			foreach (Control thisControl in thisGroup.Controls)
			{

				if (thisControl.Tag != null)
				{
					Defaults.fields df = findDefault(thisdefaults, thisControl.Tag.ToString());
					switch (thisControl.GetType().Name)
					{
						case "TextBox":
							//only check the contents on visible controls - for controls that don't have contents
							if (df != null && df.visable && df.required && thisControl.Text == string.Empty)
							{
								err.SetError(thisControl, df.errortext);
								bolOK = false;
							}
							else
							{
								err.SetError(thisControl, "");
							}
							break;
						case "MultiColumnComboBox":
							MultiColumnComboBox thisCB = (MultiColumnComboBox)thisControl;
							if (df != null && df.visable && df.required && thisCB.SelectedIndex == -1)
							{
								err.SetError(thisControl, df.errortext);
								bolOK = false;
							}
							else
							{
								err.SetError(thisControl, "");
							}


							break;
						case "RichTestBox":
							break;
						case "MaskedTextBox":
							MaskedTextBox thisMTB = (MaskedTextBox)thisControl;
							if (df != null && df.visable && df.required && !thisMTB.MaskCompleted)
							{
								err.SetError(thisControl, df.errortext);
								bolOK = false;
							}
							else
							{
								err.SetError(thisControl, "");
							}
							break;
					}
				}
			}
			return bolOK;
		}

		/// <summary>
		/// Linear search by fieldname that returns the first match, or null, which validateRequired
		/// treats as not required.
		/// </summary>
		private Defaults.fields findDefault(List<Defaults.fields> localDefaults, string field)
		{
			foreach (Defaults.fields thisField in localDefaults)
			{
				if (thisField.fieldname == field)
				{
					return thisField;
				}
			}
			return null;
		}
		private void enableLookup()
		{
			lookupF3ToolStripMenuItem.ForeColor = Color.White;
		}
		private void disableLookup()
		{
			lookupF3ToolStripMenuItem.ForeColor = Color.LightGray;
		}

		/// <summary>
		/// Each lock is set to null after it is released, so a second call such as Save followed by
		/// Clear releases nothing twice.
		/// </summary>
		private void clearLocks()
		{
			LockingHelper lck = new LockingHelper();
			if (oPatientLock != null)
			{
				lck.releaseLock(oPatientLock);
				oPatientLock = null;
			}
			if (oSampleLock != null)
			{
				lck.releaseLock(oSampleLock);
				oSampleLock = null;
			}
			if (oVisitLock != null)
			{
				lck.releaseLock(oVisitLock);
				oVisitLock = null;
			}



		}
		private void lookup_Enter(object sender, EventArgs e)
		{

			lookupF3ToolStripMenuItem.ForeColor = Color.White;
			// Remembers the field that has focus for the lookup command. lookup_Leave clears it
			// again.
			lastControl = (Control)sender;
		}

		private void lookup_Leave(object sender, EventArgs e)
		{
			lookupF3ToolStripMenuItem.ForeColor = Color.LightGray;
			lastControl = null;
		}

		private void mtb_dob_Validating(object sender, CancelEventArgs e)
		{
			err.SetError(mtb_dob, string.Empty);

			// An empty date mask leaves only the slashes, so three blank parts mean no date was
			// entered and that is accepted. The code relies on the mask supplying two slashes so
			// that parts[1] and parts[2] exist.
			string[] parts = mtb_dob.Text.Split('/');
			if (parts[0].Trim() == string.Empty && parts[1].Trim() == string.Empty && parts[2].Trim() == string.Empty)
			{
				return;
			}
			if (!dth.CheckValidStrDate(mtb_dob.Text, false, 120))
			{
				err.SetError(mtb_dob, "Invalid Date");
				// Cancelling keeps focus in the date field until it holds a valid date or is
				// empty.
				e.Cancel = true;
			}
		}

		private void tb_DG1_P1_KeyDown(object sender, KeyEventArgs e)
		{


		}


		private void fg_icd_EnterCell(object sender, EventArgs e)
		{

		}

		private void tabContol_OrderEntry_Selecting(object sender, TabControlCancelEventArgs e)
		{
			
			// Leaving Demographics requires valid patient fields. Entering Insurance or Sample in
			// EDIT needs a visit, and for Sample also an accession, chosen through the dialogs.
			// ADD creates the visit and sample the first time these tabs are entered, and FIND
			// creates only the sample from thisVisit.
			if (thisState == CommonLib.intention.NOTSTARTED){return;}
			if (currentTab == tabPage_Demographics)
			{
				if (!validateRequired(gb_Patient, defaults.patientDefaults))
				{
					e.Cancel = true;
					lbl_ErrorFeedback.Text = "Please check for Errors";
					lbl_ErrorFeedback.ForeColor = Color.DarkRed;
					lbl_ErrorFeedback.Visible = true;
					return;
				}
			}

			if (e.TabPage == tabPage_Insurance)
			{
				switch (thisState)
				{
					case CommonLib.intention.EDIT:
						if (!selectVisit("Select Visit"))
						{
							e.Cancel = true;
							return;
						}
						currentTab = tabPage_Insurance;
						break;
					case CommonLib.intention.ADD:
						// add a new visit - new sample will be added when going to tab_sample
						if (thisVisit == null)
						{
							thisVisit = ph.addNewVisit(thisPatient);
							initializeVisitControls();
							setVisitClass();
						}
						currentTab = tabPage_Insurance;
						break;
					default:
						break;
				}
			}

			if (e.TabPage == tab_Sample)
			{
				switch (thisState)
				{
					case CommonLib.intention.EDIT:
						if (!selectVisit("Select Visit"))
						{
							e.Cancel = true;
							return;
						}
						if (!selectSample("Select Accession"))
						{
							e.Cancel = true;
							return;
						}
						currentTab = tab_Sample;
						break;
					case CommonLib.intention.FIND:
						if (thisSample == null)
						{
							thisSample = ph.addNewSample(thisVisit);
							initializeSampleControls();
							setSampleClass();
						}
						currentTab = tab_Sample;
						break;
					case CommonLib.intention.ADD:
						// add a new visit - new sample will be added when going to tab_sample
						if (thisVisit == null)
						{
							thisVisit = ph.addNewVisit(thisPatient);
							initializeVisitControls();
							setVisitClass();
						}
						if (thisSample == null)
						{
							thisSample = ph.addNewSample(thisVisit);
							initializeSampleControls();
							setSampleClass();
						}
						currentTab = tab_Sample;
						break;
					default:
						break;
				}
			}
		}



		/// <summary>
		/// The message returned by doLabels is ignored here.
		/// </summary>
		private void btn_LabelPrint_Click(object sender, EventArgs e)
		{
			doLabels();
		}


		private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string fileName=string.Format(@"{0}\Help\Patients\CompOE.html", globalData.programDataPath);
			try
			{
				// Opens the help page with the application registered for HTML files.
				System.Diagnostics.Process.Start(fileName);
			}
			catch (System.ComponentModel.Win32Exception noBrowser)
			{
				// Only this ErrorCode has its message shown; any other Win32Exception is caught
				// without a message.
				if (noBrowser.ErrorCode == -2147467259)
					MessageBox.Show(noBrowser.Message);
			}
			catch (System.Exception other)
			{
				MessageBox.Show(other.Message);
			}
		}



		private void rtb_SampleComments_Enter(object sender, EventArgs e)
		{
		}

		private void rtb_SampleComments_MouseEnter(object sender, EventArgs e)
		{
			// Hovering enlarges the group box and comment box to show long comments and brings
			// them in front of neighbouring controls. MouseLeave restores the 183 and 26 pixel
			// heights.
			gb_Sample.Height = 320;
			rtb_SampleComments.Size = new Size(653, 300);
			gb_Sample.BringToFront();
			rtb_SampleComments.BringToFront();
		}

		private void rtb_SampleComments_MouseLeave(object sender, EventArgs e)
		{
			gb_Sample.Height = 183;
			rtb_SampleComments.Size = new Size(653, 26);
		}
	}
}
