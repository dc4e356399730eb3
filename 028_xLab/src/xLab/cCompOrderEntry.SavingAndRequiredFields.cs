/*
 * Runs the order-entry control's save path, plus grid tooltips, the repeat toggle, clearing and
 * field setup. saveAll checks the ICD codes, patient fields, MRN and sample rules in order, and
 * returns "failvalidate" at the first refusal. It then saves the patient, the visit, any visits
 * moved from an old MRN and the sample, and handles locks, sample status, labels and reflagging.
 * Defaults.fields entries drive both setAttributes, which lays out each control whose Tag matches
 * a field name, and validateRequired, which checks those controls at save time. The lock fields,
 * the changed flags and thisPatient, thisVisit and thisSample are shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Management.Instrumentation;
using System.Runtime.ExceptionServices;
using System.Security.Policy;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using xWidgets;


namespace xLab
{
    public partial class cCompOrderEntry : UserControl, IControlInit
    {
  
        #region FlexGrid Testing
        /// <summary>
        /// Updates the tooltip only when the hovered cell changes, so moving within one cell does
        /// not reset it. TTLastrow and TTLastcol remember the last cell. A row or column below 1
        /// removes all tooltips and still records the position, so moving back into a real cell
        /// counts as a change and shows its tooltip.
        /// </summary>
        private void fg_Request_MouseMove(object sender, MouseEventArgs e)
        {
            string result;
            int testRow = fg_Request.MouseRow;
            int testCol = fg_Request.MouseCol;

            if(fg_Request.MouseRow < 1  || fg_Request.MouseCol < 1)
            {
                TT.RemoveAll();
                TTLastcol = testCol;
                TTLastrow = testRow;
                return;
            }
            
            if(testRow != TTLastrow  || testCol != TTLastcol)
            { 
                // Each cell's user data is read as its tooltip text; the (string) cast throws if a
                // cell holds a non-string object.
                result = (string)fg_Request.GetUserData(fg_Request.MouseRow, fg_Request.MouseCol);
                TT.SetToolTip(fg_Request, result);
                TTLastcol = testCol;
                TTLastrow = testRow;
            }
           
        }
        /// <summary>
        /// The button text is the toggle state: while it shows REPEATON a click turns repeat on and
        /// the text becomes REPEATOFF, and the next click reverses this.
        /// </summary>
        private void Repeat_Click(object sender, System.EventArgs e)
        {
            

            if (btn_repeat.Text == REPEATON)
            {
                repeatOn();
            }
            else
            {
                repeatOff();
            }
 
        }
        /// <summary>
        /// Rebuilds dtRepeat as a fresh copy of dtTests with every row marked New and unselected,
        /// then restores the button's normal look and hides the repeat label.
        /// </summary>
        private void repeatOff()
        {          
            dtRepeat.Clear();
            dtRepeat = dtTests.Copy();
            foreach (DataRow row in dtRepeat.Rows)
            {
                row["New"] = true;
                row["Selected"] = false;
            }  
            btn_repeat.Text = REPEATON;
            btn_repeat.BackColor = Color.Transparent;
            btn_repeat.ForeColor = Color.Black;
            lbl_RepeatOn.Visible = false;

        }
        /// <summary>
        /// Copies dtTests like repeatOff, but sets only New, so each row's Selected value from
        /// dtTests carries over into dtRepeat. The yellow button and the visible label mark repeat
        /// mode.
        /// </summary>
        private void repeatOn()
        {
            

            dtRepeat.Clear();
            dtRepeat = dtTests.Copy();
            foreach (DataRow row in dtRepeat.Rows)
            {
                row["New"] = true;
               

            }

            btn_repeat.Text = REPEATOFF;
            btn_repeat.BackColor = System.Drawing.Color.Yellow;
            btn_repeat.ForeColor = System.Drawing.Color.Black;
            lbl_RepeatOn.Visible = true;

        }


        #endregion FlexGrid

        #region Save
        /// <summary>
        /// Returns "failvalidate" for any failed check or declined prompt, and Save_Click treats
        /// that as "do nothing". A failed save returns an "Error saving ..." text. On success it
        /// returns the saved-sample message for a new sample, otherwise an empty string, with ":
        /// Reflex Tests added." appended when reflex actions exist.
        /// </summary>
        private string saveAll()
        {
            string result = string.Empty;
            string testResult = string.Empty;
            string testReview = string.Empty;
            string LisTestCode = string.Empty;

            LockingHelper lockHelper = new LockingHelper();
            // nextrow is the ICD grid row after the current one, wrapping to 1 at the end. With 5
            // rows and Row 4, nextrow is 5, which equals Rows.Count, so it becomes 1.
            int nextrow = fg_TestICD.Row + 1;
            if (nextrow == fg_TestICD.Rows.Count) nextrow = 1;
            // Reset here so that the Failed check after the grid selection moves reflects this
            // save attempt and not an earlier one.
            savingFlag = icdValidating.None;
            
            // Check for a valid ICD-X 
            if (icdChanged)
            {
                // validatedICD runs only when the ICD codes changed and passed validation.
                if (!isValidateIcd())
                {                    
                    return "failvalidate";
                }              
                validatedICD();
            }

            // Don't select the last row - just a snap shot state
            if (fg_TestICD.Rows.Count > 1)
                fg_TestICD.Select(nextrow, 4);

            // if failed validate return;
            if (savingFlag == icdValidating.Failed)
            {
                return "failvalidate";
            }

            // Validate Patient Controls.
            if (!validateRequired(gb_Patient, defaults.patientDefaults))
            {               
                return "failvalidate";
            }

            // A failed MRN check stops the save before any prompt is shown.
            if (!checkMRN())
            {
                return "failvalidate";
            }
          
            bool bConvertPatient = false;
            string sOldMrn = string.Empty;

            
            string sDescrepency = "O";
     
            // Only an existing patient can have its MRN converted. A stored MRN of "A100" with "
            // A200 " in the box trims to "A200", differs, and triggers the prompt. The old MRN is
            // kept so its record can be fetched after the new one is saved.
            if (thisPatient.status != eStatus.New && thisPatient.pt_mrn.Get() != tb_MRN.Text.Trim())
            {
                bConvertPatient = true;
                string PhoneCaption = "You have modified the Medical Record Number of this Patient from: " + thisPatient.pt_mrn.Get() + " To " + tb_MRN.Text.Trim() + Environment.NewLine;
                PhoneCaption += "Do you wish to update this patient's Medical Record Number?";
                MsgBox frm = new MsgBox(PhoneCaption, "Warning");
                frm.SetButtons(new string[] { "Update Patient", "Don't Update Patient" },
                new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No });
                DialogResult res = frm.ShowDialog(this);
                if (res == DialogResult.No)
                {
                    return "failvalidate";
                }
                sOldMrn = thisPatient.pt_mrn.Get();
            }

            bool bReflag = false;
            // Lists each changed item in one prompt. Answering No still saves, just without
            // reflagging; only Yes sets bReflag.
            if (dobChanged || sexChanged || speciesChanged || collectedChanged)
            {
                string m_ReflagCaption = "The following changes were made that may effect reference range flagging.";
                if (dobChanged)
                {
                    m_ReflagCaption += Environment.NewLine + "Patient DOB";
                }
                if (sexChanged)
                {
                    m_ReflagCaption += Environment.NewLine + "Patient Sex";
                }
                if (collectedChanged)
                {
                    m_ReflagCaption += Environment.NewLine + "Sample Collected Date or Time";
                }
                if (speciesChanged)
                {
                    m_ReflagCaption += Environment.NewLine + "Species";
                }
                m_ReflagCaption += Environment.NewLine + " Do you wish to perform the reference range re-flagging ";
                MsgBox frm = new MsgBox(m_ReflagCaption, "Information");
                frm.SetButtons(new string[] { "Reflag", "Don't Reflag" }, new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No });
                DialogResult res = frm.ShowDialog(this);
                if (res == DialogResult.Yes)
                {
                    bReflag = true;
                }
            }



           // Update Screen to Class - these are needed here because we may need the "new record" setting, sample number, etc.
            setPatientClass();
            if (thisVisit != null)
            {
                setVisitClass();
            }
            // Sample checks run in this order: required fields, collection errors, empty order
            // list, host sample ID clash, then the medication rule. Each failure switches to the
            // sample tab before returning.
            if (thisSample != null)
            {
                if (!validateRequired(gb_Sample, defaults.sampleDefaults))
                {
                    // Its result is ignored here; the call is made so both the required-field
                    // check and the collected check run before the tab switch.
                    HasErrorCollected(thisSample);
                    tabContol_OrderEntry.SelectedTab = tab_Sample;
                    return "failvalidate";
                }
                
                if (HasErrorCollected(thisSample))
                {
                    tabContol_OrderEntry.SelectedTab = tab_Sample;
                    return "failvalidate";
                }
                // A sample with no orders is saved only if the user answers Yes.
                if (thisSample.orders.Count == 0)
                {
                    tabContol_OrderEntry.SelectedTab = tab_Sample;
                    if (MessageBox.Show("You have not selected any tests for this sample,  Save the sample without any tests?", "Warning", MessageBoxButtons.YesNo) == DialogResult.No)
                        return "failvalidate";
                }
                if(!string.IsNullOrWhiteSpace(tb_Placer.Text))
                {
                    // Returns another sample's lab number when this host sample ID is already used
                    // elsewhere; a blank result means no clash.
                    string LabNo = ph.SamplePlacerExists(tb_Placer.Text, tb_LabNo.Text);
                    if(!string.IsNullOrWhiteSpace(LabNo))
                    {
                        MessageBox.Show("Host Sample ID: "+ tb_Placer.Text + " Already\r\nexists for a different xLab sample, " + LabNo + ".\r\nYou cannot use this Host Sample ID for this sample" , "Error");
                        return "failvalidate";
                    }
                }
                // The sample object is filled from the screen only after every sample check
                // passes, so a rejected save leaves it unchanged; the patient and visit objects
                // have already been updated above.
                setSampleClass();
               
                // If the SysRequireMed parameter is on and the Covid Test Results are in the result list
                // you must select at least one medication
                Parms p = sysparms.getParms(sysparms.SysRequireMed);
                if (p != null && p.sys_bool.Get())
                {
                    DResult covid = thisSample.resultList.Find(r => r.r_type == ResultTypes.noneqTestDropDown || r.r_type == ResultTypes.testSearch11);
                    // returns null if not found.
                    if (covid != null)
                    {
                        // When the required-medication parameter is on and a matching result type
                        // is present, at least one entry in sampleMeds is needed.
                        if (thisSample.sampleMeds.Count == 0)
                        {
                            MessageBox.Show("You must select at leat one Medication", "Warning");
                            return "failvalidate";
                        } 
                    }
                   
                }
                // Each of the sample orders need to survive calculated results
                ph.samplePrep(thisSample);


            }
            // Every error return after this point sets the cursor back to Default before
            // returning.
            Cursor.Current = Cursors.WaitCursor;

            Patient Converted = null;
            if (bConvertPatient)
            {
                // We need to copy the visit data from the Old MRN to the new MRN
                // We cannot delete the patient visit data because the sample record has a 
                // foreign key restraint on it.
                thisPatient.status = eStatus.New;
                // Marking the patient New before savePatient lets the edited MRN be saved next to
                // the old row. The old row is fetched by sOldMrn afterwards so its visits can be
                // moved.
                if (!ph.savePatient(thisPatient))
                {
                    Cursor.Current = Cursors.Default;
                    return "Error saving Patient";
                }
                Converted = ph.getPatient(sOldMrn);

            }
            else
            {
                if (!ph.savePatient(thisPatient))
                {
                    Cursor.Current = Cursors.Default;
                    return "Error saving Patient";
                }
            }
            
            // The visit is saved after the patient. In the conversion path that happens before the
            // old patient's visits are re-pointed.
            if(thisVisit != null) // This should always exist now.
                if (!ph.saveVisit(thisVisit))
                {
                    Cursor.Current = Cursors.Default;
                    return "Error saving Visit";
                }
            if (bConvertPatient)
            {
                // Each old visit gets the new MRN, is marked Updated, is added to
                // thisPatient.visits and is saved. Any failure returns before the old patient row
                // is deleted, so that row is removed only after every visit points at the new MRN.
                foreach (Visit visit in Converted.visits)
                {
                    visit.v_ptmrn.Set(thisPatient.pt_mrn.Get());
                    visit.status = eStatus.Updated;
                    thisPatient.visits.Add(visit);
                    if (!ph.saveVisit(visit))
                    {
                        Cursor.Current = Cursors.Default;
                        return "Error saving Visit";
                    }
                }
                // EscapeString escapes the MRN for a MySQL string literal; a null MRN becomes an
                // empty string.
                string sqlDelete = string.Format("Delete From patient Where pt_mrn = '{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(Converted.pt_mrn.Get() ?? string.Empty));
                ph.genericNonQuery(sqlDelete);

            }


            // m_ReflexActions, checked after the sample save, is emptied in clearScreen. A
            // non-empty list adds the reflex note to the result.
            selectReflex();
            if (thisSample != null)
            {
                if (ph.saveSample(thisSample) == -1)
                {
                    Cursor.Current = Cursors.Default;
                    return "Error saving sample";
                }
                // Only a new sample produces the saved-patient message. For an existing sample the
                // result is empty unless the reflex note is appended, in which case it is just ":
                // Reflex Tests added.".
                if (newSample)
                    result = "Saved Patient MRN: " + thisPatient.pt_mrn.Get() + " Name: " + thisPatient.pt_fname.Get() + " " + thisPatient.pt_lname.Get() + " Lab No: " + thisSample.s_accno.Get();

                if (m_ReflexActions.Count > 0)
                {
                    result += ": Reflex Tests added.";
                }

            }
            

            // If oSampleLock is null we did not have a lock on the patient record so we
            // Need to lock it now.
            if (thisSample != null && oSampleLock == null)
            {
                // A lock taken here is released again by clearLocks at the end of this method.
                oSampleLock = lockHelper.lockRecord(thisSample.s_id.Get(), LockType.BY_SAMPLE);
            }


            if (thisSample != null)
            {
                // s_status is read before updateSample runs and is passed to SampleStatusChanged
                // together with the sample.
                sDescrepency = thisSample.s_status.Get();
                ph.updateSample(thisSample, false);

                SoutList soutlist = new SoutList();
                soutlist.SampleStatusChanged(thisSample, sDescrepency, true);
                // "Auto" prints one set only when the sample is new or fPrintLabels is set, and
                // its status is "C". "2 Sets" and "3 Sets" always print that many sets. Any other
                // item prints nothing. The result of each doLabels call is discarded.
                switch (cb_NumLabels.SelectedItem.ToString())
                {
                    case "Auto":
                        if ((newSample || fPrintLabels) && thisSample.s_status.Get() == "C")
                        {
                            doLabels();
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

            // A DOB, sex or species change reflags every sample of the patient by MRN. When only
            // the collected date or time changed, just this sample is reflagged.
            if (bReflag)
            {
                ReFlagSample refSample = new ReFlagSample();
                if (dobChanged || sexChanged || speciesChanged)
                {
                    refSample.reflagAll(thisPatient.pt_mrn.Get(), true);
                }
                else
                {
                    refSample.reflag(thisSample, true);
                }
            }
            
               
            // These changed flags and fPrintLabels are cleared only on a successful save; every
            // early return leaves them as they were.
            dobChanged = false;
            sexChanged = false;
            speciesChanged = false;
            Cursor.Current = Cursors.Default;
            clearLocks();
            fPrintLabels = false;
            return result;
        }
        /// <summary>
        /// Prints labels for the current patient, sample and visit in the reprintNo state. The list
        /// passed as out is replaced by the helper's error list, which is then dropped; only the
        /// result string is returned.
        /// </summary>
        private string doLabels()
        {
            LabelHelper label = new LabelHelper(LabelHelper.LabelState.reprintNo);
            string result = string.Empty;
            label.fThisPatient = thisPatient;
            label.fThisSample = thisSample;
            label.fThisVisit = thisVisit;
            List< LabelsToPrint> labelerrors = new List<LabelsToPrint>();
            result = label.printSampleLabels(out labelerrors);
            return result;
        }


        /// <summary>
        /// On "failvalidate" the screen stays as it is so the user can correct it. Any other
        /// result, including the "Error saving ..." texts, clears the screen, locks and dirty
        /// flags. The feedback label is set after Clear_Click because clearScreen hides and empties
        /// it.
        /// </summary>
        private void Save_Click(object sender, System.EventArgs e)
        {
            string result = saveAll();
            if(result == "failvalidate")
            {
                return;
            }
            Clear_Click(sender, e);
            lbl_UserFeedback.Text = result;
            lbl_UserFeedback.Visible = true;

        }

        #endregion

        #region DateTime

        /// <summary>
        /// KeyData must equal Control+D exactly, so Ctrl+Shift+D does not fill in the date.
        /// </summary>
        private void CtrlDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.D))
            {
                Control ctrl = (Control)sender;
                ctrl.Text = dth.ReturnCurrentDate();
            }
        }
        /// <summary>
        /// Same rule as the date handler: only Control+T exactly fills in the current time.
        /// </summary>
        private void CtrlTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.T))
            {
                Control ctrl = (Control)sender;
                ctrl.Text = dth.ReturnCurrentTime();
            }      
        }
        #endregion

        #region Main Form
        /// <summary>
        /// Resets every screen section, releases all held locks and marks patient, sample and
        /// encounter as unchanged.
        /// </summary>
        private void Clear_Click(object sender, System.EventArgs e)
        {
            clearScreen();
            clearLocks();
            mPatientDirty = false;
            mSampleDirty = false;
            mEncounterDirty = false;
   
        }
        /// <summary>
        /// Starts from Aqua on Black for required fields. The SYSRequired parameter overrides both
        /// only when splitting it on commas gives exactly two parts: "Yellow,Navy" gives back
        /// Yellow and fore Navy, while "Yellow" or "a,b,c" keeps the defaults.
        /// </summary>
        private void initColors()
        {
            requiredFieldBackColor = ColorTranslator.ToHtml(System.Drawing.Color.Aqua);
            requiredFieldForeColor = ColorTranslator.ToHtml(System.Drawing.Color.Black);
            thisParms = sysparms.getParms(sysparms.SYSRequired);
            if (thisParms.sys_string.Get() != string.Empty && !thisParms.sys_string.Get().Equals(System.DBNull.Value))
            {
                string[] color = thisParms.sys_string.Get().Split(',');
                if (color.Length == 2)
                {
                    requiredFieldBackColor = color[0];
                    requiredFieldForeColor = color[1];
                }
            }

            // Selected-field colours follow the same two-part rule, using the SYSSelected
            // parameter and these defaults.
            selectedFieldBackColor = "EAC637";
            selectedFieldForeColor = "#400040";
            thisParms = sysparms.getParms(sysparms.SYSSelected);
            if (thisParms.sys_string.Get() != string.Empty && !thisParms.sys_string.Get().Equals(System.DBNull.Value))
            {
                string[] selectedcolors = thisParms.sys_string.Get().Split(',');
                if (selectedcolors.Length == 2)
                {
                    selectedFieldBackColor = selectedcolors[0];
                    selectedFieldForeColor = selectedcolors[1];
                }
            }
        }
        /// <summary>
        /// initialize is true for the whole reset and is set false only at the end. Each object is
        /// replaced or nulled before its controls are reinitialized, so those controls see the
        /// cleared state.
        /// </summary>
        private void clearScreen()
        {
            initialize = true;
            thisState = PSLookupIntention.NewPatient;
            thisPatient = new Patient();
            initializePatientControls();
            thisSample = null;
            origionalSample = null;
            newSample = false; 
            initializeSampleControls();
            thisVisit = null;
            initializeVisitControls();
            setupfgTestICD();
            btn_repeat.Visible = false;
            m_ReflexActions.Clear();
            lbl_UserFeedback.Visible = false;
            lbl_UserFeedback.Text = "";
            initializeTestSelection();
            lbl_action.Text = "New Patient";
            lbl_action.Visible = true;
            lbl_sampaction.Visible = false;
            tabContol_OrderEntry.SelectedTab = tabPage_Demographics;
            currentTab = tabPage_Demographics; 
            cb_NumLabels.SelectedIndex = 0;
            enableLookup();
            resetChangedFlags();
            initFGMedications();
            tb_xPortalId.Text = string.Empty;
            // The xPortal ID box and its label are shown only when at least one xPortal server is
            // configured.
            if (xPortalServer.Count == 0)
            {
                lbl_xPortalIId.Visible = false;
                tb_xPortalId.Visible = false;
            }
            else
            {
                lbl_xPortalIId.Visible = true;
                tb_xPortalId.Visible = true;
            }
            // Focus goes to the control that FirstTab holds for the patient group box, keyed by
            // the group box name.
            this.ActiveControl = FirstTab[this.gb_Patient.Name];
            initialize = false;
        }
        #endregion

        #region Set up Controls
        /// <summary>
        /// Binds the list so it shows "name" and returns "UID". The first column width of 0 hides
        /// that column, and index -1 leaves nothing selected.
        /// </summary>
        private void setupBy(MultiColumnComboBox cb, DataTable dt)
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
        /// <summary>
        /// Shows rel_code, returns rel_id, hides the first column and starts with no selection.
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
        /// Shows ins_name, returns ins_id and starts with no selection.
        /// </summary>
        private void setupInsurancemcb(MultiColumnComboBox cb, DataTable dt)
        {
            cb.DataSource = dt;
            cb.DisplayMember = "ins_name";
            cb.ValueMember = "ins_id";
            cb.AutoComplete = true;
            cb.AutoDropdown = true;
            cb.Text = "";
            cb.ColumnWidths = "0;400,0";
            cb.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns the field's tab order when the control is found and visible, or -1 when no
        /// control has the field's tag or the field is hidden. Taborder 7 gives 7 if visible, -1 if
        /// not.
        /// </summary>
        private int setAttributes(Defaults.fields thisfield, GroupBox thisGroupBox)
        {
            ComboBox lcb_;
            MultiColumnComboBox mcb_;
            MaskedTextBox mtb_;
            CheckBox ckb_;
            RichTextBox rtb_;
            DateTimePicker dtp_;
            int retval = 0;
            var cntrl = findControlByTag(thisfield.fieldname, thisGroupBox);
            if (cntrl == null) return -1;
            // Orgaize Tab order.
            cntrl.TabIndex = thisfield.taborder;
            retval = thisfield.taborder;
            // Set Visability
            cntrl.Visible = thisfield.visable;
            if (!cntrl.Visible) retval = -1;
            
            // Subscribe to events
            cntrl.Enter -= new EventHandler(fieldEnter);
            // Each handler is removed before it is added, so it stays attached once even when
            // setAttributes runs again for the same control.
            cntrl.Enter += new EventHandler(fieldEnter);
            cntrl.Leave -= new EventHandler(fieldLeave);
            cntrl.Leave += new EventHandler(fieldLeave);


            err.SetError(cntrl, "");
            // Labels are found by tag: field "pt_dob" uses the label tagged "lbl_pt_dob".
            var lblcntrl = findControlByTag(String.Format("lbl_{0}", thisfield.fieldname), thisGroupBox);
            if (lblcntrl != null)
            {
                lblcntrl.Visible = thisfield.visable;
                if (!String.IsNullOrEmpty(thisfield.labeltext))
                    lblcntrl.Text = thisfield.labeltext;
                Point lblPoint = lblcntrl.Location;
                // Moves the label so its right edge sits at the control's left edge, keeping the
                // label's Y. A control at X 200 with an 80-wide label puts the label at X 120.
                if (lblPoint.X != cntrl.Location.X)
                {
                    Point cntrlLoc = cntrl.Location;
                    lblcntrl.Location = new Point(cntrlLoc.X - lblcntrl.Size.Width, lblPoint.Y);
                }
            }

            switch (thisfield.fieldtype)
            {
                case "tb":
                case "mtb":
                    cntrl.Text = thisfield.value;
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "cb":
                    lcb_ = (ComboBox)cntrl;
                    // A non-numeric default becomes index -1, which clears the selection.
                    int i;
                    if (!Int32.TryParse(thisfield.value, out i)) i = -1;
                    lcb_.SelectedIndex = i;
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "lcb":
                    LocationComboBoxEx llcb = (LocationComboBoxEx)cntrl;
                    // An empty value clears the selection; any other value is parsed as an ID, and
                    // non-numeric text becomes -1.
                    if (thisfield.value != String.Empty)
                    {
                        int val = -1;
                        if (!Int32.TryParse(thisfield.value, out val)) val = -1;
                        llcb.SetDisplayMember(val);
                    }
                    else
                        llcb.SelectedIndex = -1;
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "pcb":
                    PhysicianComboBoxEx pcb = (PhysicianComboBoxEx)cntrl;
                    {
                        if (thisfield.value != String.Empty)
                        {
                            int value = -1;
                            if (!Int32.TryParse(thisfield.value, out value)) value = -1;
                            // The primary-physician box always uses the value as an ID, even when
                            // the value is "P". For other physician boxes, "P" copies pcb_Doc's
                            // selected index and leaves the box alone when pcb_Doc has nothing
                            // selected.
                            if (pcb.Tag.ToString() == "pt_primaryphysician")
                            {
                                pcb.SetDisplayMember(value);
                            }
                            else if (thisfield.value == "P")
                            {
                                if(pcb_Doc.SelectedIndex != -1)
                                    pcb.SelectedIndex = pcb_Doc.SelectedIndex;
                            }
                            else
                            {
                                pcb.SetDisplayMember(value);
                            } 
                        }else
                            pcb.SelectedIndex = -1;
                        setRequiredBack(cntrl, thisfield, lblcntrl);
                    }
                    break;
                case "mcb":
                    mcb_ = (MultiColumnComboBox)cntrl;
                    if (thisfield.value != String.Empty)
                    {
                        int value = -1;
                        if (!Int32.TryParse(thisfield.value, out value)) value = -1;
                        // The order-location box keeps its current selection when a default is
                        // given; an empty default still clears it.
                        if (mcb_.Tag.ToString() != "s_orderlocation")
                            mcb_.SelectedValue = value;
                    }
                    else
                        mcb_.SelectedIndex = -1;
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "mtbd":
                    // Only a control whose exact type is ExMaskedTextBox gets the default text.
                    // "NOW" in any case gives the current date.
                    if (cntrl.GetType() == typeof(xWidgets.ExMaskedTextBox))
                    {
                        if (thisfield.value.ToUpper() == "NOW")
                        {
                            ((ExMaskedTextBox)cntrl).Text = dth.ReturnCurrentDate();
                        }
                        else
                        {
                            ((MaskedTextBox)cntrl).Text = thisfield.value;
                        }

                    }
                    // AllowEmpty is false exactly when the field is required.
                    if (thisfield.required)
                    { ((ExMaskedTextBox)cntrl).AllowEmpty = false; }
                    else
                    { ((ExMaskedTextBox)cntrl).AllowEmpty = true; }
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "tpk":
                    dtp_ = (DateTimePicker)cntrl;
                    // "NOW" gives the current date and time; any other value, including an empty
                    // one, sets 1 January 1800.
                    if (thisfield.value.ToUpper() == "NOW")
                    {
                        dtp_.Value = DateTime.Now;
                    }
                    else
                    {
                        dtp_.Value = new DateTime(1800, 1, 1, 0, 0, 0);
                    }
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "mtbt":
                    mtb_ = (MaskedTextBox)cntrl;
                    // "NOW" in any case fills in the current time; otherwise the default text is
                    // used as written.
                    if (thisfield.value.ToUpper() == "NOW")
                    {
                        mtb_.Text = dth.ReturnCurrentTime();
                    }
                    else
                    {
                        mtb_.Text = thisfield.value;
                    }
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;

                case "mtbdt":
                    mtb_ = (MaskedTextBox)cntrl;
                    // Same as the time case, but "NOW" fills in the current date and time.
                    if (thisfield.value.ToUpper() == "NOW")
                    {
                        mtb_.Text = dth.ReturnCurrentDateTime();
                    }
                    else
                    {
                        mtb_.Text = thisfield.value;
                    }
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "ckb":
                    ckb_ = (CheckBox)cntrl;
                    // The box is checked only when the value equals "true" ignoring case; anything
                    // else leaves it unchecked.
                    if (thisfield.value.ToUpper() == "TRUE")
                    {
                        ckb_.Checked = true;
                    }
                    else
                    {
                        ckb_.Checked = false;
                    }
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
                case "rtb":
                    // Rich text contents are not touched; only the label styling is applied.
                    rtb_ = (RichTextBox)cntrl;
                    setRequiredBack(cntrl, thisfield, lblcntrl);
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Styles only the label, not the control: red and underlined when required, black and
        /// regular otherwise. Without a label nothing changes. The new Font replaces the old style,
        /// so a bold label loses its bold.
        /// </summary>
        private  void setRequiredBack(Control currControl, Defaults.fields currField, Control lable_)
        {
            if (lable_ == null) return;

            if (currField.required)
            {
                lable_.ForeColor = Color.Red;
                lable_.Font = new Font(lable_.Font, FontStyle.Underline);
            }
            else
            {
                lable_.ForeColor = Color.Black;
                lable_.Font = new Font(lable_.Font, FontStyle.Regular);
            }
  
        }

        /// <summary>
        /// Only ShortDatePattern comes from the SYSdateformat parameter, falling back to
        /// "MM/dd/yyyy" when empty. Every other setting keeps the invariant defaults of a new
        /// DateTimeFormatInfo.
        /// </summary>
        private System.Globalization.DateTimeFormatInfo getDateTimeFormatInfo()
        {
            System.Globalization.DateTimeFormatInfo DateTimeInfo = new System.Globalization.DateTimeFormatInfo();
            Parms p = sysparms.getParms(sysparms.SYSdateformat);
            string sDateTimeFormat = p.sys_string.Get();
            if (sDateTimeFormat == string.Empty || sDateTimeFormat.Equals(DBNull.Value)) DateTimeInfo.ShortDatePattern = "MM/dd/yyyy";
            else DateTimeInfo.ShortDatePattern = sDateTimeFormat;
            return DateTimeInfo;
        }

        

        #endregion

        #region General Controls
        /// <summary>
        /// Checks only the group's direct children that have a Tag, matching them by exact runtime
        /// type name. The loop does not stop at the first failure, so every failing control is
        /// marked at once. A control with no matching default passes and has its error cleared.
        /// </summary>
        private bool validateRequired(Control thisGroup, List<Defaults.fields> thisdefaults)
        {
            bool retval = true;
            MultiColumnComboBox mcb_;
            MaskedTextBox mtb_;
            PhysicianComboBoxEx pcb_;
            LocationComboBoxEx llcb_;
            Defaults.fields actDef;
            foreach (Control c in thisGroup.Controls)
            {

                if (c.Tag != null)
                {
                    actDef = findDefault(thisdefaults, c.Tag.ToString());
                    
                    string currType = c.GetType().Name;
                    switch (currType)
                    {
                        
                        case "RichTestBox":
                            break; 
                        case "TextBox":
                            if (actDef != null && actDef.visable && actDef.required && c.Text == string.Empty)
                            {
                                // The fallback text is written back into the defaults entry, so
                                // later checks reuse it.
                                if (actDef.errortext == string.Empty)
                                    actDef.errortext = "Error";
                                
                                err.SetError(c, actDef.errortext);
                                retval = false;
                            }
                            else
                            {
                                err.SetError(c, "");
                            }
                            break;
                        case "LocationComboBoxEx":
                            llcb_ = (LocationComboBoxEx)c;
                            if(actDef != null && actDef.visable && actDef.required && llcb_.SelectedIndex == -1)
                            {
                                if(actDef.errortext == string.Empty)
                                 actDef.errortext = "Location Required";
                                err.SetError(c, actDef.errortext);
                                retval = false;
                            }
                            else
                            {
                                err.SetError(c, "");
                            }
                            break;
                        case "ExMaskedTextBox":
                            if (actDef != null && actDef.visable && actDef.required)
                            {
                                // A required, visible date box is checked against the configured
                                // short date pattern, and the date helper's last error becomes the
                                // message.
                                if (((ExMaskedTextBox)c).IsValidDate(getDateTimeFormatInfo(),120,false,false) == false)
                                {
                                    err.SetError(c, DateError.GetLastDateError());
                                    retval = false;
                                }
                            }
                            break;
                        case "PhysicianComboBoxEx":
                            pcb_ = (PhysicianComboBoxEx)c;
                            if (actDef != null && actDef.visable && actDef.required && pcb_.SelectedIndex == -1)
                            {
                                if (actDef.errortext == string.Empty)
                                    actDef.errortext = "Physician Required";
                                
                                err.SetError(c, actDef.errortext);
                                retval = false;
                            }
                            else
                            {
                                err.SetError(c, "");
                            }
                            break;
                        case "MultiColumnComboBox":
                            mcb_ = (MultiColumnComboBox)c;
                            if (actDef != null && actDef.visable && actDef.required && mcb_.SelectedIndex == -1)
                            {
                                if (actDef.errortext == string.Empty)
                                    actDef.errortext = "Required Field";
                               
                                err.SetError(c, actDef.errortext);
                                retval = false;
                            }
                            else
                            {
                                err.SetError(c, "");
                            }
                            break;
                     
                        case "MaskedTextBox":
                            mtb_ = (MaskedTextBox)c;
                            if (actDef != null && actDef.visable && actDef.required)
                            {
                                string field = (string)mtb_.Tag;
                                // The four date fields are skipped here. Text is read without
                                // prompts or literals and the mask format is then restored, so a
                                // mask showing only literals, such as an untouched phone number,
                                // counts as empty.
                                if (field != "pt_dob" && field != "s_dordered" && field != "s_dreceived" && field != "s_dcollected")
                                {
                                    mtb_.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
                                    string entered = mtb_.Text;
                                    mtb_.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;

                                    if (string.IsNullOrEmpty(entered))
                                    {
                                        err.SetError(c, actDef.errortext);
                                        retval = false;
                                    }
                                    else
                                    {
                                        err.SetError(mtb_, "");
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return retval;

        }
        /// <summary>
        /// Linear search that returns the first entry whose name matches exactly, case included, or
        /// null when none does.
        /// </summary>
        private Defaults.fields findDefault(List<Defaults.fields> localDefaults, string field)
        {
            foreach (Defaults.fields f in localDefaults)
            {
                if (f.fieldname == field) return f;
            }
            return null; 
        }
        /// <summary>
        /// Searches only the group's direct children. The `as string` means a non-string Tag never
        /// matches, and the first match wins.
        /// </summary>
        private Control findControlByTag(string tag, GroupBox localGroupBox)
        {
            foreach (Control cntrl in localGroupBox.Controls)
            {
                if ((cntrl.Tag as string) == tag)
                    return cntrl;
            }
            return null;
        }
        /// <summary>
        /// Each control is cleared by its exact type, and buttons are skipped. Types not listed,
        /// such as CheckBox or ExMaskedTextBox, which is not exactly MaskedTextBox, keep their
        /// values.
        /// </summary>
        private void clearGroupControls(GroupBox thisGroup)
        {

            MultiColumnComboBox mcb_;
            MaskedTextBox mtb_;
            RichTextBox rtb_;
            ComboBox lcb_;
            PhysicianComboBoxEx pcb_;
            LocationComboBoxEx llcb_;
            foreach (Control c in thisGroup.Controls)
            {
                if (c.GetType() != typeof(System.Windows.Forms.Button))
                {
                    if (c.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        c.Text = String.Empty;
                    }
                    else if (c.GetType() == typeof(MultiColumnComboBox))
                    {
                        mcb_ = (MultiColumnComboBox)c;
                        mcb_.SelectedIndex = -1;
                    }
                    else if (c.GetType() == typeof(PhysicianComboBoxEx))
                    {
                        pcb_ = (PhysicianComboBoxEx)c;
                        // Clear the primary doctor filter
                        pcb_.Filter(-1);
                        pcb_.SelectedIndex = -1;
                    }
                    else if (c.GetType() == typeof(LocationComboBoxEx))
                    {
                        llcb_ = (LocationComboBoxEx)c;
                        llcb_.SelectedIndex = -1;
                    }
                    else if (c.GetType() == typeof(System.Windows.Forms.RichTextBox))
                    {
                        rtb_ = (RichTextBox)c;
                        rtb_.Clear();
                    }
                    else if (c.GetType() == typeof(System.Windows.Forms.MaskedTextBox))
                    {
                        mtb_ = (MaskedTextBox)c;
                        mtb_.Text = string.Empty;

                    }
                    else if (c.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        lcb_ = (ComboBox)c;
                        lcb_.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the lookup menu item as available through its colour only; its Enabled state is
        /// not changed here.
        /// </summary>
        private void enableLookup()
        {
            lookupF3ToolStripMenuItem.ForeColor = Color.White;
        }

        /// <summary>
        /// Greys out the lookup menu item's text; as with enableLookup, only the colour changes.
        /// </summary>
        private void disableLookup()
        {
            lookupF3ToolStripMenuItem.ForeColor = Color.LightGray;
        }

        /// <summary>
        /// Releases each held lock and nulls its field, so a second call finds nothing to release.
        /// This makes the back-to-back calls from saveAll and then Clear_Click harmless.
        /// </summary>
        private void clearLocks()
        {
            LockingHelper lockHelper = new LockingHelper();
            if (oPatientLock != null)
            {
                lockHelper.releaseLock(oPatientLock);
                oPatientLock = null;
            }

            if (oSampleLock != null)
            {
                lockHelper.releaseLock(oSampleLock);
                oSampleLock = null;
            }

            if (oVisitLock != null)
            {
                lockHelper.releaseLock(oVisitLock);
                oVisitLock = null;
            }
        }
        #endregion

    }
}
