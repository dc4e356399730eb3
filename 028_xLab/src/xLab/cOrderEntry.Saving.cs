/*
 * Saves the order entry screen and resets it. saveAll first validates the ICD grid, the required
 * fields and the MRN, and asks the user about any MRN change and about reference-range reflagging.
 * It then copies the controls into the patient, visit and sample objects and writes them in this
 * order: patient, visit, any visits moved from an old MRN, then the sample. Last it prints labels
 * and reflags. Save_Click reads the returned string and clears the screen through clearScreen. The
 * change-event helpers set m_SampleState, and saveAll needs that state to be Changed before it
 * validates or saves the visit and sample.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonLib;
using numericTextBox;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.Models;
using xLab.Enums;
using xLab.Labels;
using xLab.Properties;
using xLab.Types;
using xWidgets;
using Control = System.Windows.Forms.Control;
using ExCb = xWidgets.ExCb;
using PSLookupIntention = xLabShared.PSLookupIntention;

namespace xLab
{
	public partial class cOrderEntry : UserControl, IControlInit
	{
		/// <summary>
		/// Returns "failvalidate" when a check fails or the user cancels. Returns a string starting
		/// "Error saving" when a model write fails, after clearing locks and the wait cursor.
		/// Otherwise it returns msg, which is filled only for a new sample and is empty for other
		/// successful saves.
		/// </summary>
		public String saveAll()
		{
			var msg = string.Empty;
			var yVistId = string.Empty;
			var xtipmsg = string.Empty;
			var badLabel = string.Empty;

			// Target row for the later grid selection: the row after the current ICD row, wrapping
			// to 1. For example, with Rows.Count 4 and Row 3, thisrow is 4, which equals the
			// count, so it becomes 1.
			var thisrow = fg_TestICD.Row + 1;
			if (thisrow == fg_TestICD.Rows.Count)
			{
				thisrow = 1;
			}
			// savingFlag is reset here and read again after the grid selection moves, so a Failed
			// value set between these two points stops the save.
			savingFlag = icdValidating.None;
			if (icdChanged)
			{
				if (!isValidateIcd())
				{
					return "failvalidate";
				}
				validatedICD();
			}

			if (fg_TestICD.Rows.Count > 1)
			{
				fg_TestICD.Select(thisrow, 4);
			}

			if (savingFlag == icdValidating.Failed)
			{
				return "failvalidate";
			}

			// A blank visit ID is given the "<AUTO>" marker before any required-field checks run.
			if (string.IsNullOrWhiteSpace(tb_VisitId.Text))
			{
				tb_VisitId.Text = "<AUTO>";
			}

			// The patient group is always checked; the visit and sample groups are checked only
			// when the sample state is Changed.
			if (!validateRequired(gb_Patient, DefaultsModel.FromGroup("PATIENT", (int)m_facility)))
			{
				return "failvalidate";
			}

			if (m_SampleState == eOeState.Changed)
			{
				if (!validateRequired(gb_visit, DefaultsModel.FromGroup("VISIT", (int)m_facility)))
				{
					tabContol_OrderEntry.SelectedTab = tabPage_Insurance;
					return "failvalidate";
				}

				if (!validateRequired(gb_Sample, DefaultsModel.FromGroup("SAMPLE", (int)m_facility)))
				{
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					return "failvalidate";
				}
			}

			if (!checkMRN())
			{
				return "failvalidate";
			}

			var mrnChange = false;
			string oldMrn = string.Empty;
			var editing = "O";

			// An MRN change counts only for a patient that is not New and whose stored MRN differs
			// from the trimmed text box. Declining cancels the whole save, and oldMrn is kept so
			// the old patient can be read back after the insert.
			if (m_Patient.status != eStatus.New
				&& m_Patient.pt_mrn != tb_MRN.Text.Trim())
			{
				mrnChange = true;
				var message =
					"You have modified the Medical Record Number of this Patient from: " + m_Patient.pt_mrn
							+ " To " + tb_MRN.Text.Trim() + Environment.NewLine +
							"Do you wish to update this patient's Medical Record Number?";
				var box2 = new MsgBox(message, "Warning");
				box2.SetButtons(new[] {"Update Patient", "Don't Update Patient"},
					new[] {DialogResult.Yes, DialogResult.No});
				var dg = box2.ShowDialog(this);
				if (dg == DialogResult.No)
				{
					return "failvalidate";
				}
				oldMrn = m_Patient.pt_mrn;
			}

			// The reflag prompt lists each changed item; a Reflag answer is acted on only at the
			// end, after everything has been written.
			var refflag = false;
			if (dobChanged || sexChanged
				|| speciesChanged || collectedChanged)
			{
				var message = "The following changes were made that may effect reference range flagging.";
				if (dobChanged)
				{
					message += Environment.NewLine + "Patient DOB";
				}
				if (sexChanged)
				{
					message += Environment.NewLine + "Patient Sex";
				}
				if (collectedChanged)
				{
					message += Environment.NewLine + "Sample Collected Date or Time";
				}
				if (speciesChanged)
				{
					message += Environment.NewLine + "Species";
				}
				message += Environment.NewLine + " Do you wish to perform the reference range re-flagging ";

				MsgBox box1 = new MsgBox(message, "Information");
				box1.SetButtons(new[] {"Reflag", "Don't Reflag"}, new[] {DialogResult.Yes, DialogResult.No});
				DialogResult dg1 = box1.ShowDialog(this);
				if (dg1 == DialogResult.Yes)
				{
					refflag = true;
				}
			}
			/*If the validation was successful we are ready for update. 
			we have new, existing, Deleted and status of sample we are dealing 
			with we must set status after add and revise casses. 
			maintin the patient class from controls*/
			setPatientClass();
			if (m_Visit != null)
			{
				setVisitClass();
			}
			/*maintin the  sample class from controls*/
			if (m_Sample != null && m_SampleState == eOeState.Changed)
			{
				if (!validateRequired(gb_Sample, DefaultsModel.FromGroup("SAMPLE", (int)QSCommonEnv.Facility)))
				{
					HasErrorCollected(m_Sample);
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					return "failvalidate";
				}
				// A sample with collection errors stops the save on the sample tab.
				if (HasErrorCollected(m_Sample))
				{
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					return "failvalidate";
				}

				// A sample with no orders needs an explicit Yes to save; No cancels.
				if (m_Sample.SampleOrders.Count == 0)
				{
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					var res = MessageBox.Show("You have not selected any tests for this sample,  Save the sample without any tests?", "Warning",
						MessageBoxButtons.YesNo);
					if (res == DialogResult.No)
					{
						return "failvalidate";
					}
				}

				// A true result from ValidateAoe stops the save and shows the reference lab tab.
				if (ValidateAoe())
				{
					tabContol_OrderEntry.SelectedTab = tab_ReferenceLab;
					return "failvalidate";
				}

				setSampleClass();
				// A new sample is added to the visit's sample list only after setSampleClass has
				// filled it from the controls.
				if (m_Sample.Status == eStatus.New)
				{
					m_Visit.Samples.Add(m_Sample);
				}
			}

			var errors = BusinessRules.ApplyBusinessRules(m_Patient, m_Visit, m_Sample);

			Cursor.Current = Cursors.WaitCursor;

			// Unmatched samples force the sample, every order, cup, container test and result to
			// status "S". ResetStatus turns any Unchanged entry into Edit, while New entries keep
			// their status.
			if (m_IsUnmatched)
			{
				m_Sample.s_status = "S";
				m_Sample.Status = ResetStatus(m_Sample.Status);
				foreach (OrderDto order in m_Sample.SampleOrders)
				{
					order.o_status = "S";
					order.Status = ResetStatus(order.Status);
				}

				foreach (CupDto cup in m_Sample.cuplist)
				{
					cup.cup_status = "S";
					cup.Status = ResetStatus(cup.Status);
					foreach (CtestsDto test in cup.ctlist)
					{
						test.ct_status = "S";
						test.Status = ResetStatus(test.Status);
					}
					foreach (CresultsDto result in cup.crlist)
					{
						result.cr_rstatus = "S";
						result.cr_rstatus = "S";
						result.Status = ResetStatus(result.Status);
					}
				}
			}

			// do patient insert
			PatientDto oldPatient = null;
			// On an MRN change the patient is written as New under the new MRN, and the old record
			// is then read back by oldMrn so its visits can be moved.
			if (mrnChange)
			{
				m_Patient.status = eStatus.New;
				if (!PatientModel.InsertOrUpdate(m_Patient, false))
				{
					clearLocks();
					Cursor.Current = Cursors.Default;
					return "Error saving Patient";
				}
				oldPatient = PatientModel.Read(oldMrn, ePatientRead.MRN);
			}
			else
			{
				if (!PatientModel.InsertOrUpdate(m_Patient))
				{
					clearLocks();
					Cursor.Current = Cursors.Default;
					return "Error saving Patient";
				}
			}

			if (m_Visit != null && m_SampleState == eOeState.Changed)
			{
				// The visit takes the patient's MRN, which may have just been changed or given for
				// "<AUTO>" (a new patient's visit starts Unchanged, not New).
				m_Visit.v_ptmrn = m_Patient.pt_mrn;
				if (!VisitModel.InsertOrUpdate(m_Visit))
				{
					clearLocks();
					Cursor.Current = Cursors.Default;
					return "Error saving Visit";
				}
			}

			// Each visit of the old patient is pointed at the new MRN, marked Edit, added to
			// m_Patient.Visits and written. The old patient row is then deleted by MRN, with
			// backslashes and single quotes doubled in the value, so O'Neil is written as O''Neil.
			if (mrnChange)
			{
				foreach (VisitDto vis in oldPatient.Visits)
				{
					vis.v_ptmrn = m_Patient.pt_mrn;
					vis.Status = eStatus.Edit;
					m_Patient.Visits.Add(vis);
					if (!VisitModel.InsertOrUpdate(vis))
					{
						clearLocks();
						Cursor.Current = Cursors.Default;
						return "Error saving Visit";
					}
				}

				var sql = string.Format("Delete From patient Where pt_mrn = '{0}'",
					(oldPatient.pt_mrn ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''"));
				ph.genericNonQuery(sql);
			}

			// When the web_portal parameter is true, every sample of every visit now on m_Patient,
			// including the moved visits, is sent to the portal with the old and new MRN.
			if (mrnChange)
			{
				var market = "web_portal";
				var param = ParamSysModel.FromType(market);
				if (param.ParamBool("web_portal", "false"))
				{
					var ordlist = new List<SampleDto>();
					foreach (var vis in m_Patient.Visits)
					{
						foreach (var sam in vis.Samples)
						{
							ordlist.Add(sam);
						}
					}
					var portal = new xPortalHelper();
					portal.ChangeMrn(oldMrn, m_Patient.pt_mrn, ordlist);
				}
			}

			if (m_Sample != null && m_SampleState == eOeState.Changed)
			{
				// Sample status comes from its orders. If no order is outside "V" or "D" (this
				// includes an empty list), it is "V". Otherwise any "S" order makes it "S", then
				// any "C" order makes it "C", and anything else is "O". For example, orders V, C
				// and D give "C". In every branch an Unchanged sample becomes Edit.
				if (m_Sample.SampleOrders.Find(delegate(OrderDto o)
					{
						return o.o_status != "V" && o.o_status != "D";
					}) == null)
				{
					m_Sample.s_status = "V";
					if (m_Sample.Status == eStatus.Unchanged)
					{
						m_Sample.Status = eStatus.Edit;
					}
				}
				else if (m_Sample.SampleOrders.Find(delegate(OrderDto o)
					{
						return o.o_status == "S";
					}) != null)
				{
					m_Sample.s_status = "S";
					if (m_Sample.Status == eStatus.Unchanged)
					{
						m_Sample.Status = eStatus.Edit;
					}
				}
				else if (m_Sample.SampleOrders.Find(delegate(OrderDto o)
					{
						return o.o_status == "C";
					}) != null)
				{
					m_Sample.s_status = "C";
					if (m_Sample.Status == eStatus.Unchanged)
					{
						m_Sample.Status = eStatus.Edit;
					}
				}
				else
				{
					m_Sample.s_status = "O";
					if (m_Sample.Status == eStatus.Unchanged)
					{
						m_Sample.Status = eStatus.Edit;
					}
				}

				// SampleModel.InsertOrUpdate signals failure with -1.
				if (SampleModel.InsertOrUpdate(m_Sample) == -1)
				{
					clearLocks();
					Cursor.Current = Cursors.Default;
					return "Error saving sample";
				}

				if (newSample)
				{
					msg = "Saved Patient MRN: " + m_Patient.pt_mrn + " Name: " + m_Patient.pt_fname
							+ " " + m_Patient.pt_lname + " Lab No: " + m_Sample.s_accno;
				}
			}

			if (m_Sample != null && m_SampleState == eOeState.Changed)
			{
				editing = m_Sample.s_status;

				// "Auto" prints one set only for a new sample or when fPrintLabels is set, and
				// then only if the status is "C". "2 Sets" and "3 Sets" print that many sets
				// regardless of status; any other item prints none.
				switch (cb_NumLabels.SelectedItem.ToString())
				{
					case "Auto":
						if (newSample || fPrintLabels)
						{
							if (m_Sample.s_status == "C")
							{
								doLabels();
							}
						}
						break;
					case "2 Sets":
						doLabels();
						doLabels();
						break;
					case "3 Sets":
						doLabels();
						doLabels();
						doLabels();
						break;
				}
			}
			if (refflag)
			{
				var reflag = new ReFlagSample(m_Patient);
				// A DOB, sex or species change reflags all of the patient's results; a
				// collection-time change alone reflags only this sample.
				if (dobChanged || sexChanged || speciesChanged)
				{
					reflag.reflagAll(true);
				}
				else
				{
					reflag.reflag(m_Sample, m_facility);
				}
			}
			dobChanged = false;
			sexChanged = false;
			speciesChanged = false;
			Cursor.Current = Cursors.Default;
			// Locks are released on the success path as well as on each error return.
			clearLocks();
			fPrintLabels = false;
			return msg;
		}

		/// <summary>
		/// Only Unchanged is promoted, to Edit; New and every other status pass through as they
		/// are.
		/// </summary>
		private eStatus ResetStatus(eStatus status_)
		{
			if (status_ == eStatus.Unchanged)
			{
				return eStatus.Edit;
			}
			else
			{
				return status_;
			}
		}

		/// <summary>
		/// Builds ZPL for all label types and prints them only when the out value bLabel comes back
		/// blank.
		/// </summary>
		private void doLabels()
		{
			var labels = new Labels.Labels(m_Patient, m_Visit, m_Sample);
			var temp = new List<CupDto>();
			foreach (CupDto cup in m_Sample.cuplist)
			{
				temp.Add(cup);
			}
			string bLabel;
			var printLabels = labels.ZplLabels(eLabelCreateType.All, out bLabel);
			if (string.IsNullOrWhiteSpace(bLabel))
			{
				labels.PrintLabels(printLabels);
			}
		}

		/// <summary>
		/// On "failvalidate" the entered data stays on screen for correction. Any other result,
		/// including the "Error saving" texts, clears the screen and then shows the text.
		/// </summary>
		private void Save_Click(object sender, EventArgs e)
		{
			var val = saveAll();
			if (val == "failvalidate")
			{
				return;
			}
			this.Clear_Click(sender, e);
			lbl_UserFeedback.Text = val;
			lbl_UserFeedback.Visible = true;
		}

		/// <summary>
		/// Ctrl+D fills the sending control with the current date.
		/// </summary>
		private void CtrlDate_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == (Keys.D | Keys.Control))
			{
				var ctr = (Control) sender;
				ctr.Text = dth.ReturnCurrentDate();
			}
		}

		/// <summary>
		/// Ctrl+T fills the sending control with the current time.
		/// </summary>
		private void CtrlTime_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == (Keys.T | Keys.Control))
			{
				var ctr = (Control) sender;
				ctr.Text = dth.ReturnCurrentTime();
			}
		}

		/// <summary>
		/// clearScreen already creates new DTOs through InitializeNew; they are replaced again here
		/// and the dirty flags are reset. The containers tab is removed only if it is present.
		/// </summary>
		private void Clear_Click(object sender, EventArgs e)
		{
			if (tabContol_OrderEntry.TabPages.Contains(tab_Containers))
			{
				tabContol_OrderEntry.TabPages.Remove(tab_Containers);
			}
			clearScreen();
			clearLocks();
			m_Patient = new PatientDto();
			m_Sample = new SampleDto();
			m_Visit = new VisitDto();
			mPatientDirty = false;
			mSampleDirty = false;
			mEncounterDirty = false;
		}

		/// <summary>
		/// The system parameter is expected as "back,fore", for example "#FFFFFF,#000000". A
		/// missing or blank value uses the built-in defaults. A value that does not split into
		/// exactly two parts leaves the current colors unchanged.
		/// </summary>
		private void initColors()
		{
			string[] clrSet;

			var pw1 = SysParamsModel.GetParam(SysParamsModel.SYSRequired, m_facility);
			if (pw1 == null || string.IsNullOrWhiteSpace(pw1.sys_string))
			{
				requiredFieldBackColor = ColorTranslator.ToHtml(Color.Aqua);
				requiredFieldForeColor = ColorTranslator.ToHtml(Color.Black);
			}
			else
			{
				clrSet = pw1.sys_string.Split(',');
				if (clrSet.Length == 2)
				{
					requiredFieldBackColor = clrSet[0];
					requiredFieldForeColor = clrSet[1];
				}
			}

			pw1 = SysParamsModel.GetParam(SysParamsModel.SYSSelected, m_facility);
			if (pw1 == null || string.IsNullOrWhiteSpace(pw1.sys_string))
			{
				selectedFieldBackColor = "#EAC637";
				selectedFieldForeColor = "#400040";
			}
			else
			{
				clrSet = pw1.sys_string.Split(',');
				if (clrSet.Length == 2)
				{
					selectedFieldBackColor = clrSet[0];
					selectedFieldForeColor = clrSet[1];
				}
			}
		}

		/// <summary>
		/// FirstTab caches the first control to focus for each group name. The first call picks the
		/// MRN box when it is visible and empty, and the DOB box otherwise; later calls reuse that
		/// cached choice.
		/// </summary>
		private void InitializeNew()
		{
			thisState = PSLookupIntention.NewPatient;
			m_Patient = new PatientDto();
			m_Visit = new VisitDto();
			m_Sample = new SampleDto();
			var enc = eOeState.Notchanged;
			var samp = eOeState.Notchanged;
			var aoe = eOeState.Notchanged;
			newSample = true;
			fg_TestICD.Rows.Count = 1;
			reflexTestList = new List<int>();
			lbl_UserFeedback.Visible = false;
			lbl_UserFeedback.Text = "";
			lbl_action.Text = "New Patient";
			lbl_action.Visible = true;
			lbl_sampaction.Visible = false;
			tabContol_OrderEntry.SelectedTab = tabPage_Demographics;
			m_CurrentTab = tabPage_Demographics;
			cb_NumLabels.SelectedIndex = 0;
			tb_Emrmrn.Text = string.Empty;
			if (FirstTab.ContainsKey(gb_Patient.Name))
			{
				ActiveControl = FirstTab[gb_Patient.Name];
			}
			else
			{
				if (tb_MRN.Visible && string.IsNullOrWhiteSpace(tb_MRN.Text))
				{
					FirstTab.Add(gb_Patient.Name, tb_MRN);
				}
				else
				{
					FirstTab.Add(gb_Patient.Name, dtb_Dob);
				}
				ActiveControl = FirstTab[gb_Patient.Name];
			}

			ActiveControl.Select();
		}

		/// <summary>
		/// Handlers are added without a prior removal, so calls must alternate with
		/// DisableAllIndexChanged or a handler would run twice per change.
		/// </summary>
		private void EnableAllIndexChanged()
		{
			lcb_Ploc.SelectedIndexChanged += Lcb_Ploc_SelectedIndexChanged;
			lcb_Oloc.SelectedIndexChanged += Lcb_Oloc_SelectedIndexChanged;
			gcb_PrimaryInsurance.SelectedIndexChanged += Gcb_PrimaryInsurance_SelectedIndexChanged;
			gcb_SecondaryInsurance.SelectedIndexChanged += Gcb_SecondaryInsurance_SelectedIndexChanged;
			gcb_ReferenceLab.SelectedIndexChanged += Gcb_ReferenceLab_SelectedIndexChanged;
			gcb_CurrentLabelPrinter.SelectedIndexChanged += Gcb_CurrentLabelPrinter_SelectedIndexChanged;
		}

		/// <summary>
		/// Unhooks the same handlers so that programmatic resets in clearScreen do not run them.
		/// </summary>
		private void DisableAllIndexChanged()
		{
			lcb_Ploc.SelectedIndexChanged -= Lcb_Ploc_SelectedIndexChanged;
			lcb_Oloc.SelectedIndexChanged -= Lcb_Oloc_SelectedIndexChanged;
			gcb_PrimaryInsurance.SelectedIndexChanged -= Gcb_PrimaryInsurance_SelectedIndexChanged;
			gcb_SecondaryInsurance.SelectedIndexChanged -= Gcb_SecondaryInsurance_SelectedIndexChanged;
			gcb_ReferenceLab.SelectedIndexChanged -= Gcb_ReferenceLab_SelectedIndexChanged;
			gcb_CurrentLabelPrinter.SelectedIndexChanged -= Gcb_CurrentLabelPrinter_SelectedIndexChanged;
		}

		private void EncounterChangedEvent(object sender, EventArgs e)
		{
			m_EncounterState = eOeState.Changed;
		}

		/// <summary>
		/// This flag gates visit and sample validation and saving in saveAll.
		/// </summary>
		private void SampleChangedEvent(object sender, EventArgs e)
		{
			m_SampleState = eOeState.Changed;
		}

		/// <summary>
		/// Recurses into nested group boxes. The type test is exact, so a control derived from
		/// GroupBox is passed to AddCtlChangedEvents instead.
		/// </summary>
		private void AddGbChangedEvents(GroupBox gb, EventHandler eh)
		{
			foreach (var ctl in gb.Controls)
			{
				if (ctl.GetType() == typeof (GroupBox))
				{
					AddGbChangedEvents((GroupBox) ctl, eh);
				}
				else
				{
					AddCtlChangedEvents((Control) ctl, eh);
				}
			}
		}

		/// <summary>
		/// Removing the handler before adding it keeps repeated wiring from subscribing twice. Only
		/// these exact types are hooked; derived or other control types get no handler.
		/// </summary>
		private void AddCtlChangedEvents(Control ctl, EventHandler eh)
		{
			if (ctl.GetType() == typeof (TextBox))
			{
				((TextBox)ctl).TextChanged -= eh;
				((TextBox)ctl).TextChanged += eh;
			}

			if (ctl.GetType() == typeof (DateTimeTextBox))
			{
				((DateTimeTextBox)ctl).TextChanged -= eh;
				((DateTimeTextBox)ctl).TextChanged += eh;
			}

			if (ctl.GetType() == typeof (DateTextBox))
			{
				((DateTextBox)ctl).TextChanged -= eh;
				((DateTextBox)ctl).TextChanged += eh;
			}

			if (ctl.GetType() == typeof (TimeTextBox))
			{
				((TimeTextBox)ctl).TextChanged -= eh;
				((TimeTextBox)ctl).TextChanged += eh;
			}

			if (ctl.GetType() == typeof (ComboBox))
			{
				((ComboBox)ctl).SelectedIndexChanged -= eh;
				((ComboBox)ctl).SelectedIndexChanged += eh;
			}

			if (ctl.GetType() == typeof (GenericComboBoxEx))
			{
				((GenericComboBoxEx)ctl).SelectedIndexChanged -= eh;
				((GenericComboBoxEx)ctl).SelectedIndexChanged += eh;
			}

			if (ctl.GetType() == typeof (CheckBox))
			{
				((CheckBox)ctl).CheckedChanged -= eh;
				((CheckBox)ctl).CheckedChanged += eh;
			}
		}

		/// <summary>
		/// Controls on the insurance tab mark the encounter as changed, and controls on the sample
		/// tab mark the sample as changed.
		/// </summary>
		private void AddTabChangedEvents()
		{
			foreach (var ctl in tabPage_Insurance.Controls)
			{
				if (ctl.GetType() == typeof (GroupBox))
				{
					AddGbChangedEvents((GroupBox) ctl, EncounterChangedEvent);
				}
				else
				{
					AddCtlChangedEvents((Control) ctl, EncounterChangedEvent);
				}
			}

			foreach (var ctl in tab_Sample.Controls)
			{
				if (ctl.GetType() == typeof (GroupBox))
				{
					AddGbChangedEvents((GroupBox) ctl, SampleChangedEvent);
				}
				else
				{
					AddCtlChangedEvents((Control) ctl, SampleChangedEvent);
				}
			}
		}


		/// <summary>
		/// Clear all fields on the Order Entry Screen for start a new sample. 
		/// </summary>
		private void clearScreen()
		{
			// The initialize flag stays true and the index handlers stay unhooked for the whole
			// reset. The three states are set to Notchanged after the defaults and grids are
			// loaded, so change events raised while filling them do not leave the screen marked
			// Changed.
			initialize = true;
			Cursor.Current =Cursors.WaitCursor;
			m_LabOrdersFilter = string.Empty;
			m_MicroOrdersFilter = string.Empty;
			m_SendOutOrdersFilter = string.Empty;
			m_OrderingLocationFacility = null;
			m_PrimaryLocationFacility = null;
			DisableAllIndexChanged();

			clearGroupControls(gb_Patient);
			clearGroupControls(gb_visit);
			clearGroupControls(gb_Sample);
			SetPatientDefaults();
			SetVisitDefaultValues();
			SetSampleDefaultValues();
			InitializeNew();
			ClearTestSelections(fg_LabRequest);
			SetupFgTests(fg_LabRequest, eOeTab.Chemistry, "", m_LabOrders);
			ClearTestSelections(fg_MicroRequest);
			SetupFgTests(fg_MicroRequest, eOeTab.Micro, "", m_MicroOrders);
			ClearTestSelections(fg_SendOutRequest);
			SetupFgTests(fg_SendOutRequest, eOeTab.SendOut, "", m_SendOutOrders);
			ClearSampleIcd();
			enableLookup();
			resetChangedFlags();
			initFGMedications();
			m_EncounterState = eOeState.Notchanged;
			m_SampleState = eOeState.Notchanged;
			m_AoeState = eOeState.Notchanged;
			EnableAllIndexChanged();
			Cursor.Current = Cursors.Default;
			initialize = false;
		}

		/// <summary>
		/// Rebinds with the control's own index-changed handling suspended and leaves the box with
		/// no selection.
		/// </summary>
		private void SetUpRaceSpecies(GenericComboBoxEx cbx, ExCb options)
		{
			cbx.DataSource = null;
			cbx.DisableSelectedIndexChanged();
			ModelBs.SetComboEx(cbx, options, AutoCompleteMode.SuggestAppend);
			cbx.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			cbx.AutoCompleteSource = AutoCompleteSource.ListItems;
			cbx.DrawMode = DrawMode.OwnerDrawFixed;
			cbx.FormattingEnabled = true;
			cbx.DropDownWidth = 200;
			cbx.SelectedIndex = -1;
			cbx.EnableSelectedIndexChanged();
		}

		/// <summary>
		/// Binds the insurance list, showing rel_code, and starts with no selection.
		/// </summary>
		private void SetupInsurance(GenericComboBoxEx cbx, BindingSource bs)
		{
			cbx.DataSource = bs;
			cbx.DisplayMember = "rel_code";
			cbx.DropDownColumns = "rel_id";
			cbx.DropDownColumnsHeaders = "Insurance";
			cbx.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			cbx.AutoCompleteSource = AutoCompleteSource.ListItems;
			cbx.DrawMode = DrawMode.OwnerDrawFixed;
			cbx.FormattingEnabled = true;
			cbx.DropDownWidth = 200;
			cbx.SelectedIndex = -1;
		}

		/// <summary>
		/// The relationship box shows rel_code, returns rel_id as its value, and starts blank with
		/// no selection.
		/// </summary>
		private void setupRelationship(MultiColumnComboBox cb, DataTable dt)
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

		/// <summary>
		/// The insurance box shows ins_name, returns ins_id as its value, and starts blank with no
		/// selection.
		/// </summary>
		private void setupInsurancemcb(MultiColumnComboBox cb, DataTable dt)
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
	}
}
