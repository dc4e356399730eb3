/*
 * Runs the patient and order side of the order entry control. Location combo changes filter the
 * physician lists and keep the ordering and primary location facilities consistent. An entered MRN
 * is checked, and an unmatched sample can be matched to an existing patient's visit. The file also
 * handles the patient comment lookup, copying patient name and address into the guarantor fields,
 * and dirty tracking for save prompts. ICD codes are entered in a sample grid, in per-test grid
 * cells, and in textboxes that carry state from Enter through Validating to Validated. The shared
 * initialize flag mutes handlers while the code sets combos itself.
 */
using C1.Win.C1FlexGrid;
using CommonLib;
using CommonLib.FilterClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CommonControls;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using xLab.Types;
using SampleDto = xLab.Common.SampleDto;
using CustomBillTo = CommonLib.CustomBillTo;
using LocationDto = xLab.Common.LocationDto;
using LocationModel = xLab.Common.LocationModel;

namespace xLab {
    public partial class cOrderEntry : UserControl, IControlInit {

        #region locations/Providers Combos
        /// <summary>
        /// Ordering location change. While initialize is set, the event is ignored. A missing or
        /// non-positive selection clears the ordering physician filter and the ordering facility.
        /// Otherwise the location's facility must match the primary facility when one is set. For
        /// example, with primary facility 2 and a chosen location in facility 3, the user is warned
        /// and the combo reverts to the sample's stored order location.
        /// </summary>
        private void Lcb_Oloc_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.initialize)
                return;

            var selectedLocation = this.lcb_Oloc.Get();
            if (!selectedLocation.HasValue || selectedLocation.Value < 1) {
                this.pcb_Odoc.Filter("");
                this.m_OrderingLocationFacility = null;
                return;
            }

            var loc = LocationModel.FromDataRow(this.lcb_Oloc.SelectedRow);
            if (loc != null) {
                if (m_PrimaryLocationFacility.HasValue && (m_PrimaryLocationFacility.Value != loc.loc_facility)) {
                    MessageBox.Show("The location you selected is for a different facility than the Primary Location you selected for the Patient.", "ERROR");
                    // The revert is wrapped in initialize so the programmatic Set does not
                    // re-enter this handler and repeat the check.
                    initialize = true;
                    this.lcb_Oloc.Set(m_Sample.s_orderlocation,
                                      eBsAdditions.any);
                    initialize = false;
                    return;
                }

                // Narrows the ordering physician combo to physicians tied to the chosen location.
                this.pcb_Odoc.Filter(PhysicianFilter.GetPhysicianFilter(loc.loc_id));
                this.m_OrderingLocationFacility = loc.loc_facility;
                // The ordering facility drives the tech settings only while no primary location is
                // set; once a primary facility exists, it takes over.
                if (!m_PrimaryLocationFacility.HasValue)
                    UpdateByTech(this.m_OrderingLocationFacility);
            }
        }

        /// <summary>
        /// Primary location change, mirroring the ordering handler. Clearing the primary location
        /// also clears the ordering facility, which removes the cross-check between the two. A
        /// location whose facility differs from an existing ordering facility is refused, and the
        /// combo reverts to the patient's stored primary location.
        /// </summary>
        private void Lcb_Ploc_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.initialize)
                return;

            var selectedLocation = this.lcb_Ploc.Get();
            if (!selectedLocation.HasValue || selectedLocation.Value < 1) {
                this.pcb_Doc.Filter("");
                this.m_PrimaryLocationFacility = null;
                this.m_OrderingLocationFacility = null;
                return;
            }

            var loc = LocationModel.FromDataRow(this.lcb_Ploc.SelectedRow);
            if (loc != null) {
                if (m_OrderingLocationFacility.HasValue && (m_OrderingLocationFacility.Value != loc.loc_facility)) {
                    MessageBox.Show("You cannot change the Primary Location for this Patient", "ERROR");
                    initialize = true;
                    this.lcb_Ploc.Set(this.m_Patient.pt_primarylocation,
                                      eBsAdditions.any);
                    initialize = false;
                    return;
                }

                this.pcb_Doc.Filter(PhysicianFilter.GetPhysicianFilter(loc.loc_id));
                // Writes the new primary location straight into the current patient record, so it
                // is saved with the patient.
                this.m_Patient.pt_primarylocation = loc.loc_id;
                
                //remember sales rep
                var reps = SalesRepModel.FromLocation(loc.loc_id);
                // A sales rep is filled in only when the location has exactly one; with zero or
                // several reps, the current choice is left alone.
                if (reps.Count == 1) {
                    this.gcb_SalesRep.Set(reps[0].idx, eBsAdditions.any);
                }

                // The facility must be stored before UpdateByTech and SetupLabTestSelections run,
                // so both work from the new facility.
                m_PrimaryLocationFacility = loc.loc_facility;
                UpdateByTech(m_PrimaryLocationFacility);
                SetupLabTestSelections();
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when the user cancels, telling the caller to stay on the form. No
        /// discards the changes and releases locks. Yes runs the save and then falls through to
        /// release locks and return false. When nothing is dirty, locks are still released.
        /// </summary>
        public bool isDirty() {
            if (mPatientDirty || mSampleDirty || mEncounterDirty) {
                MsgBoxExit yesNoCancel = new MsgBoxExit();
                yesNoCancel.ShowDialog();
                switch (yesNoCancel.DialogResult) {
                    case DialogResult.Cancel:
                        return true;

                    case DialogResult.No:
                        clearLocks();
                        return false;

                    case DialogResult.Yes:
                        Save_Click(this, EventArgs.Empty);
                        break;
                }
            }
            clearLocks();
            return false;
        }
        #region Disabling dirty flags

        /// <summary>
        /// Clears the per-field change flags and leaves initialize set to true, so handlers guarded
        /// by it stay quiet until it is cleared elsewhere.
        /// </summary>
        private void resetChangedFlags() {
            this.initialize = true;

            dobChanged = false;
            sexChanged = false;
            collectedChanged = false;
            speciesChanged = false;
        }
		#endregion

		#region MRN processing
		/// <summary>
		/// F3 in the MRN box opens the patient lookup.
		/// </summary>
		private void MRN_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F3)
                this.LookUp_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// An empty MRN or the auto placeholder (compared case-insensitively) skips all checks. For
        /// an unmatched sample, an existing MRN loads that patient with forced sample data so the
        /// user can attach the work to one of its visits. Otherwise checkMRN decides whether focus
        /// may leave the box.
        /// </summary>
        private void mrn_Validating(object sender, CancelEventArgs e) {
            if (this.tb_MRN.Text == string.Empty || this.tb_MRN.Text.ToUpper()=="<AUTO>") {
                //nothing to do
                return;
            }

            // Trims the MRN in place, so the lookups below and the saved value use the trimmed
            // text.
            tb_MRN.Text = tb_MRN.Text.Trim();

            if (this.m_IsUnmatched) {
                if (PatientModel.MrnExists(this.tb_MRN.Text)) {
                    this.m_PatientToMatch = PatientModel.Read(this.tb_MRN.Text,
                                                              ePatientRead.Mrn,
                                                              eModelFlags.Patient | eModelFlags.SampleForce,
                                                              string.Empty);

                    var choices = new List<VisitChoice>();

                    // A matched patient with no visits simply takes the current visit, and no
                    // chooser is shown.
                    if (m_PatientToMatch.Visits.Count < 1) {
                        m_PatientToMatch.Visits.Add(m_Visit);
                        m_Patient = m_PatientToMatch;
                        return;
                    }

                    #region add select
                    // The leading Select row lets the user add the current visit as a new one
                    // instead of picking an existing visit.
                    choices.Add(new VisitChoice() { Visit = "Select", Admit = string.Empty, VisitType = string.Empty, Billing_Type = string.Empty });
                    #endregion
                    foreach (var v in this.m_PatientToMatch.Visits) {
                        var vtDesc = "Not Specified";
                        var btDesc = "Not Specified";

                        // The visit type and billing type lookups fall back to "Not Specified"
                        // when either id has no match.
                        var vt = VisitTypeModel.FromId(v.v_type);
                        if (vt != null)
                            vtDesc = vt.vt_desc;

                        var bt = BillingTypeModel.FromId(v.v_billtype);
                        if (bt != null)
                            btDesc = bt.bt_description;

                        // The admit date is shown in the application's common date-time format.
                        choices.Add(new VisitChoice() { Visit = v.v_id, Admit = v.v_dtadmit.ToDateTime(QSCommonEnv.DateTimeFormat), VisitType = vtDesc, Billing_Type = btDesc });
                    }
                    var choiceTable = choices.ToDataTable();

                    this.fg_MatchVisit.DataSource = choiceTable;
                    // Removing the handler before adding it keeps exactly one subscription,
                    // although validation can run many times.
                    this.fg_MatchVisit.CellChecked -= new RowColEventHandler(Fg_MatchVisit_CellChecked);
                    this.fg_MatchVisit.CellChecked += new RowColEventHandler(Fg_MatchVisit_CellChecked);
                    this.gb_MatchVisit.Visible = true;
                }
                // The unmatched path returns here without calling checkMRN, so it never cancels
                // focus.
                return;
            }

            if (!checkMRN()) {
                // A failed check cancels the focus change, but the lines below still run and
                // switch the buttons to Add Sample mode.
                e.Cancel = true;
            }
            if (m_Patient == null)
                m_Patient = new PatientDto();

            this.btn_AddSample.Visible = true;
            this.btn_PatientSave.Visible = false;
            this.btn_PatientSaveAndNew.Visible = false;
        }

        /// <summary>
        /// Applies the user's pick in the visit match grid, reading column 2 as the visit id or the
        /// Select marker. Select attaches the current visit to the matched patient. A real visit
        /// instead receives the current sample and becomes the current visit. The patient and visit
        /// tabs are then refilled and the grid is hidden.
        /// </summary>
        private void Fg_MatchVisit_CellChecked(object sender, RowColEventArgs e) {
            if (this.initialize)
                return;

            if (this.fg_MatchVisit.Rows[e.Row][2].OtoString() == "Select") {
                this.m_PatientToMatch.Visits.Add(this.m_Visit);
                this.m_Patient = this.m_PatientToMatch;
            }
            else {
                this.m_SelectedVisitToMatch = this.m_PatientToMatch.Visits.Find(v => v.v_id == this.fg_MatchVisit.Rows[e.Row][2].OtoString());
                this.m_SelectedVisitToMatch.Samples.Add(this.m_Sample);

                this.m_Visit = this.m_SelectedVisitToMatch;
                this.m_Patient = this.m_PatientToMatch;
            }
            this.populatePatientTabValues();
            this.populateVisit(this.m_Visit);
            this.gb_MatchVisit.Visible = false;
        }

        /// <summary>
        /// Returns false to hold focus in the MRN box. An MRN that already exists, while the
        /// current patient is absent or new, prompts the user to switch to that patient. Declining
        /// returns false. Accepting loads the patient with all data and goes on to choose a visit.
        /// </summary>
        private bool checkMRN() {
            if (this.tb_MRN.Text == string.Empty)
                return false;
            if (this.tb_MRN.Text.ToUpper() == "AUTO>")
                return true;
            if (this.m_IsUnmatched && this.tb_MRN.Text.Contains(" UNK")) {
                err.SetError(this.tb_MRN, "You must supply a Medical Record number for an Unmatched Patient");
                return false;
            }

            if (PatientModel.MrnExists(this.tb_MRN.Text) && (m_Patient == null || m_Patient.status == eStatus.New)) {
                if (MessageBox.Show("Entered MRN exists for another patient.  Do you wish to edit this patient?", "Warning",
                                    System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    m_Patient = PatientModel.Read(this.tb_MRN.Text,
                                                  ePatientRead.Mrn,
                                                  eModelFlags.All,
                                                  string.Empty);

                    if (this.populatePatient()) {
                        // A patient with no visits needs no visit choice.
                        if (m_Patient.Visits.Count == 0)
                            return true;

                        // The use-visit system parameter is read for the current facility. When it
                        // is missing, it defaults to true, which means the selector is shown even
                        // for a single visit.
                        var usevisit = SysParamsModel.GetParam(xLab.Common.SysParamsModel.SYSUseVisit,m_facility);
                        if (usevisit == null) {
                            usevisit = new SysParamDto();
                            usevisit.sys_bool = true;
                        }

                        //Should only be one visit - move almost on
                        if (!usevisit.sys_bool && m_Patient.Visits.Count == 1) {
                            this.m_Visit = m_Patient.Visits[0];
                            populateVisit(m_Visit);
                            return true;
                        }

                        //OK more than one visit we need to choose - just show
                        if (usevisit.sys_bool && m_Patient.Visits.Count == 1 ||
                            m_Patient.Visits.Count > 1) {
                            //Show visit selector
                            var test = new VisitSelector(m_Patient,
                                                         m_Patient.Visits,
                                                         tb_MRN);
                            // After the dialog, a chosen visit is populated and accepted. A
                            // cancelled dialog releases locks and rejects the MRN. Closing without
                            // either still accepts the MRN.
                            test.ShowDialog();
                            //NOW set the selected visit and populate up
                            if (test.selectedVisit != null) {

                                m_Visit = test.selectedVisit;
                                populateVisit(m_Visit);
                                return true;
                            }
                            if (test.dialogCancel) {
                                clearLocks();
                                return false;
                            }
                            return true;
                        }
                    }
                }

                // Reached when the user declines the prompt or the patient cannot be populated.
                return false;
            }

            return true;
        }

        #endregion MRN processing

        #region patient Comment

        /// <summary>
        /// F3 opens the comment lookup, limited to patient, IVR and alert comment types. With
        /// concat set, the result is appended directly. An empty box takes the result as is.
        /// Otherwise the result goes on a new line, so "A" plus "B" gives "A", a newline, then "B".
        /// </summary>
        private void PatientComment_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F3) {
                xLabShared.ABList<CommType> typeList = new xLabShared.ABList<CommType>();
                typeList.Add(CommType.PatComment);
                typeList.Add(CommType.IvrComment);
                typeList.Add(CommType.AlertComment);

                dCommentLookup commentLookup = new dCommentLookup(typeList,
                                                                  "Select Patient Comments",
                                                                  rtb_comments);
                commentLookup.BringToFront();
                commentLookup.ShowDialog();
                if (commentLookup.returnValue != null) {
                    if (commentLookup.concat)
                        rtb_comments.Text = string.Format("{0}{1}", rtb_comments.Text, commentLookup.returnValue);
                    else if (rtb_comments.Text == String.Empty) {
                        rtb_comments.Text = commentLookup.returnValue;
                    }
                    else {
                        rtb_comments.Text = string.Format("{0}{1}{2}", rtb_comments.Text, Environment.NewLine, commentLookup.returnValue);
                    }
                }
            }
        }
        #endregion patient Comment

        #region bill to

        private void tb_gLastName_KeyDown(object sender, KeyEventArgs e) {
            // KeyData must equal Ctrl+C exactly, so Ctrl+Shift+C does nothing. The copy overwrites
            // every guarantor name and address field with the patient's values.
            if (e.KeyData == (Keys.Control | Keys.C)) {
                this.tb_gLastName.Text = this.tb_Lname.Text;
                this.tb_gFirstName.Text = this.tb_Fname.Text;
                this.tb_gMiddle.Text = this.tb_Middle.Text;
                this.tb_gAddr1.Text = this.tb_Addr1.Text;
                this.tb_gAddr2.Text = this.tb_Addr2.Text;
                this.tb_gCity.Text = this.tb_city.Text;
                this.tb_gState.Text = this.tb_state.Text;
                this.tb_gCountry.Text = this.tb_country.Text;
                this.mtb_gZip.Text = this.mtb_zip.Text;
            }
        }
        #endregion bill to

        #region Patient Purge Logic

        /// <summary>
        /// F3 in a name field opens the same patient lookup as the MRN box.
        /// </summary>
        private void PatientName_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F3)
                this.LookUp_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Whenever the MRN box is not empty, leaving a patient field switches the buttons to Add
        /// Sample mode and hides both patient save buttons.
        /// </summary>
        private void validating_Patient(object sender, CancelEventArgs e) {
            if (this.tb_MRN.Text != string.Empty || tb_MRN.Text == "<Auto>") {
                this.btn_AddSample.Visible = true;
                this.btn_PatientSave.Visible = false;
                this.btn_PatientSaveAndNew.Visible = false;
            }
        }

        /// <summary>
        /// Any edit to a purged patient makes it active again. patientInitialize mutes this while
        /// the patient fields are being filled by code.
        /// </summary>
        private void gb_Patient_TextChanged(object sender, EventArgs e) {
            if (this.patientInitialize)
                return;
            //No patient change
            if (this.m_Patient == null)
                return;
            if (m_Patient.status == eStatus.Purged) {
                m_Patient.status = eStatus.Active;
                return;
            }
        }

        #endregion Patient Purge Logic

        #region Save/New/Clear Buttons

        private void AddSample_Click(object sender, EventArgs e) {
            if (!newSample) {
				// Required patient fields come from the PATIENT defaults group for the current
				// facility. These fields are checked only when newSample is false.
				if (!validateRequired(gb_Patient, DefaultsModel.FromGroup("PATIENT", QSCommonEnv.Facility.Value, false)))
					return;
            }

            this.addSample();
        }

        private void PatientSave_Click(object sender, EventArgs e) {
            this.savePatient();
        }

        private void PatientSaveAndNew_Click(object sender, EventArgs e) {
            if (savePatient())
                return;

            Clear_Click(sender, e);
        }

        /// <summary>
        /// Any patient field edit marks the patient dirty for the isDirty prompt, hides the error
        /// banner and clears the error icon on the edited control.
        /// </summary>
        private void Patient_TextChanged(object sender, System.EventArgs e) {
            mPatientDirty = true;
            lbl_ErrorFeedback.Visible = false;
            err.SetError((Control)sender, "");
        }

        #endregion Save/New/Clear Buttons

        #region ICD Processing and Validation

        private void ClearSampleIcd() {
            // Leaves only the header row, plus column 0 and the two code columns.
            this.fg_SampleIcd.Rows.Count = 1;
            this.fg_SampleIcd.Cols.Count = 3;
        }

        private void InitSampleIcd(SampleDto sample) {
            this.fg_SampleIcd.Rows.Count = 1;
            this.fg_SampleIcd.Cols.Count = 3;
            // The column names are set each time because the grid is rebuilt for every sample.
            this.fg_SampleIcd.Cols[1].Name = "a";
            this.fg_SampleIcd.Cols[2].Name = "a1";

            int col = 1;
            // Sample ICD codes fill two per row, columns 1 and 2, left to right; a new row starts
            // whenever col returns to 1. Five codes give rows 1–3, with the last row's column 2
            // empty. Codes flagged for deletion are not shown.
            foreach (SampleIcdDto icd in sample.sampleIcds.FindAll(i => i.Status != Enums.eStatus.Deleted)) {
                if (col == 1)
                    this.fg_SampleIcd.Rows.Add();

                // The code always goes into the last row, which the Rows.Add above created when
                // col was 1.
                this.fg_SampleIcd.Rows[this.fg_SampleIcd.Rows.Count - 1][col] = icd.x_icd;
                col++;
                if (col == 3)
                    col = 1;
            }
        }

        /// <summary>
        /// Outside edit mode, the Ctrl key on a sample ICD data cell opens the ICD selector, seeded
        /// with the cell's text. The header row, column 0 and rows out of range are ignored. An
        /// empty selection means the lookup was abandoned, and the cell keeps its value.
        /// </summary>
        private void fg_SampleIcd_KeyDown(object sender, KeyEventArgs e) {
            int row = this.fg_SampleIcd.Row;
            int col = this.fg_SampleIcd.Col;

            if (row < 1 || col == 0 || row > this.fg_SampleIcd.Rows.Count - 1)
                return;

            if (e.KeyCode == Keys.ControlKey) {
                ICDSelector lookUp = new ICDSelector(this.dtb_Ordered, this.fg_SampleIcd.Rows[row][col].OtoString());
                lookUp.ShowDialog();
                if (lookUp.selectedICD == string.Empty)
                    return;
                this.fg_SampleIcd.Rows[row][col] = lookUp.selectedICD;
            }
        }

        /// <summary>
        /// The same lookup applies while the cell editor is open, but the result goes into the
        /// editor text and reaches the cell only when the edit is committed. Delete blanks the
        /// editor rather than the cell.
        /// </summary>
        private void fg_SampleIcd_KeyDownEdit(object sender, KeyEditEventArgs e) {

            int row = this.fg_SampleIcd.Row;
            int col = this.fg_SampleIcd.Col;

            if (row < 1 || row > this.fg_SampleIcd.Rows.Count - 1 || col == 0)
                return;

            if (e.KeyCode == Keys.Delete) {
                this.fg_SampleIcd.Editor.Text = string.Empty;
                return;
            }
            else
                if (e.KeyCode == Keys.ControlKey) {
                    ICDSelector lookUp = new ICDSelector(this.dtb_Ordered, this.fg_SampleIcd.Editor.Text);
                    lookUp.ShowDialog();
                    if (lookUp.selectedICD == string.Empty)
                        return;
                    this.fg_SampleIcd.Editor.Text = lookUp.selectedICD;
                }
        }

        private void fg_SampleIcd_ValidateEdit(object sender, ValidateEditEventArgs e) {
        }

        private void tb_DG1_P1_TextChanged(object sender, EventArgs e) {
            // Marks that an ICD textbox changed; validatedICD clears the flag after the change is
            // applied.
            this.icdChanged = true;
        }

        private void tb_DG1_P1_Enter(object sender, EventArgs e) {
            // Records the textbox and its text before editing, so validatedICD can later replace
            // the old code. The sequence comes from the Tag, which must hold an integer string or
            // Convert throws.
            currentIcdTb = (TextBox)sender;
            this.currentSampleICD = currentIcdTb.Text;
            this.currentSampleSeq = Convert.ToInt32(currentIcdTb.Tag.ToString());
        }

        private void tb_DG1_P1_Validated(object sender, EventArgs e) {
            // Validated fires only after Validating has passed, so the change is applied once the
            // duplicate check allows it.
            this.validatedICD();
        }

        /// <summary>
        /// Cancelling here keeps focus in the ICD textbox until the check passes.
        /// </summary>
        private void tb_DG1_P1_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (isValidateIcd())
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// The Ctrl key opens the ICD selector for the textbox. An empty selection, or a code
        /// reported as already used, leaves the text unchanged.
        /// </summary>
        private void tb_DG1_KeyDown(object sender, KeyEventArgs e) {
            TextBox icd = (TextBox)sender;

            if (e.KeyCode == Keys.ControlKey) {
                ICDSelector lookUp = new ICDSelector(icd, icd.Text);
                lookUp.ShowDialog();

                if (lookUp.selectedICD == string.Empty)
                    return;

                //check if the code has been used
                if (isIcdFound(lookUp.selectedICD))
                    return;

                icd.Text = lookUp.selectedICD;
                return;
            }
        }

        private bool isIcdFound(string code_) {
            return true;
        }

        /// <summary>
        /// With no active textbox or an empty code there is nothing to check, so it passes. The
        /// error icon is cleared first so a stale message does not stay after a correction.
        /// </summary>
        private bool isValidateIcd() {
            if (currentIcdTb == null || string.IsNullOrEmpty(this.currentIcdTb.Text))
                return true;

            err.SetError(currentIcdTb, "");

            if (this.isIcdFound(currentIcdTb.Text)) {
                err.SetError(currentIcdTb, "Duplicate IDC code");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the edit of one ICD textbox. A blanked box removes the previous code. A new
        /// value removes the previous code and then adds the new one, so changing "A" to "B"
        /// deletes A and adds B. The state is then reset so the next Enter starts fresh.
        /// </summary>
        private void validatedICD() {
            if (currentIcdTb == null)
                return;

            if (currentIcdTb.Text == string.Empty) {
                if (this.currentSampleICD != string.Empty)
                    deleteSampleICD(this.currentSampleICD);
            }
            else {
                if (this.currentSampleICD != string.Empty)
                    deleteSampleICD(this.currentSampleICD);

                this.addSampleICD(this.currentIcdTb.Text);
            }
            this.currentSampleICD = string.Empty;
            this.icdChanged = false;
            this.currentIcdTb = null;
        }



        private void deleteSampleICD(string code_) {
        }

        private void addSampleICD(string code_) {
        }
        #endregion ICD Processing and Validation

        #region TestICD Processing and Validation

        private void setupfgTestICD() {
            // Builds 12 columns. Column 0 is the row header, columns 1 and 2 are hidden ids,
            // column 3 is the read-only test name, and columns 4 to 7 are the four editable ICD
            // slots. Columns 8 to 11 are hidden companion columns.
            this.fg_TestICD.Cols.Count = 12;
            this.fg_TestICD.Rows.Count = 1;
            this.fg_TestICD.Cols[1].Name = "o_id";
            this.fg_TestICD.Cols[2].Name = "ts_id";
            this.fg_TestICD.Cols[3].Name = "Test";
            this.fg_TestICD.Cols[4].Name = "ICD1";
            this.fg_TestICD.Cols[5].Name = "ICD2";
            this.fg_TestICD.Cols[6].Name = "ICD3";
            this.fg_TestICD.Cols[7].Name = "ICD4";
            this.fg_TestICD.Cols[8].Name = "IDC1_C";
            this.fg_TestICD.Cols[9].Name = "IDC2_C";
            this.fg_TestICD.Cols[10].Name = "IDC3_C";
            this.fg_TestICD.Cols[11].Name = "IDC4_C";

            //titles
            this.fg_TestICD.Rows[0][3] = "Test";
            this.fg_TestICD.Rows[0][4] = "ICD-1";
            this.fg_TestICD.Rows[0][5] = "ICD-2";
            this.fg_TestICD.Rows[0][6] = "ICD-3";
            this.fg_TestICD.Rows[0][7] = "ICD-4";

            //hide columns
            this.fg_TestICD.Cols[1].Visible = false;
            this.fg_TestICD.Cols[2].Visible = false;
            this.fg_TestICD.Cols[8].Visible = false;
            this.fg_TestICD.Cols[9].Visible = false;
            this.fg_TestICD.Cols[10].Visible = false;
            this.fg_TestICD.Cols[11].Visible = false;
            this.fg_TestICD.Cols[3].AllowEditing = false;

            //alignments
            this.fg_TestICD.Cols[3].TextAlign = TextAlignEnum.LeftCenter;
            this.fg_TestICD.Cols[4].TextAlign = TextAlignEnum.LeftCenter;
            this.fg_TestICD.Cols[5].TextAlign = TextAlignEnum.LeftCenter;
            this.fg_TestICD.Cols[6].TextAlign = TextAlignEnum.LeftCenter;
            this.fg_TestICD.Cols[7].TextAlign = TextAlignEnum.LeftCenter;

            // Tab and Enter move across the row, so the user steps through ICD-1 to ICD-4 of one
            // test.
            this.fg_TestICD.KeyActionTab = KeyActionEnum.MoveAcross;
            this.fg_TestICD.KeyActionEnter = KeyActionEnum.MoveAcross;

            //Nail the columns for data
            this.fg_TestICD.Cols.Fixed = 4;
            this.fg_TestICD.AutoResize = true;
        }

        /// <summary>
        /// While the cell editor is open, Delete or a lookup changes only the editor text. The
        /// stored code is updated when ValidateEdit commits the edit.
        /// </summary>
        private void fg_TestICD_KeyDownEdit(object sender, KeyEditEventArgs e) {

            int row = this.fg_TestICD.Row;
            int col = this.fg_TestICD.Col;

            if (row < 1 || col < 4 || col > 7 || row > this.fg_TestICD.Rows.Count - 1)
                return;

            if (e.KeyCode == Keys.Delete) {
                this.fg_TestICD.Editor.Text = string.Empty;
                return;
            }
            else
                if (e.KeyCode == Keys.ControlKey) {
                    ICDSelector lookUp = new ICDSelector(this.dtb_Ordered, this.fg_TestICD.Editor.Text);
                    lookUp.ShowDialog();
                    if (lookUp.selectedICD == string.Empty)
                        return;
                    this.fg_TestICD.Editor.Text = lookUp.selectedICD;
                }
        }

        /// <summary>
        /// Outside edit mode, a lookup writes the cell directly and calls updateICD at once,
        /// because no edit commit or ValidateEdit follows.
        /// </summary>
        private void fg_TestICD_KeyDown(object sender, KeyEventArgs e) {
            int row = this.fg_TestICD.Row;
            int col = this.fg_TestICD.Col;

            if (row < 1 || col < 4 || col > 7 || row > this.fg_TestICD.Rows.Count - 1)
                return;

            if (e.KeyCode == Keys.ControlKey) {
                ICDSelector lookUp = new ICDSelector(this.dtb_Ordered, this.fg_TestICD.Rows[row][col].OtoString());
                lookUp.ShowDialog();
                if (lookUp.selectedICD == string.Empty)
                    return;
                this.fg_TestICD.Rows[row][col] = lookUp.selectedICD;
                updateICD(row, col, lookUp.selectedICD);
            }
        }

        /// <summary>
        /// Commits an edited ICD cell. A row without a test id has nothing to attach codes to, so
        /// it is marked valid without checks. A non-empty code unknown to IcdModel cancels the
        /// edit, keeps the editor open and sets savingFlag to Failed. An empty code passes and
        /// removes the slot's existing code.
        /// </summary>
        private void fg_TestICD_ValidateEdit(object sender, ValidateEditEventArgs e) {

            int row = e.Row;
            int col = e.Col;

			if (this.fg_TestICD.Rows[row]["ts_id"] == null) {
				savingFlag = icdValidating.Valid;
				return;
			}

            string icdCode = this.fg_TestICD.Editor.Text;

            if (icdCode != string.Empty && !IcdModel.Exists(icdCode)) {
                e.Cancel = true;
                savingFlag = icdValidating.Failed;
                return;
            }

            updateICD(row, col, icdCode);
            savingFlag = icdValidating.Valid;
        }

        // keep name consistency
        private void updateICD(int nRow, int nCol, string code) {
            deleteICD(nRow, nCol);

            if (code != string.Empty) {
                addNewICD(nRow, nCol, code);
            }
        }
		#endregion TestICD Processing and Validation
    }
}
