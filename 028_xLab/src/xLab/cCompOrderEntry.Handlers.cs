/*
 * Event handlers for the order entry control, which work on one patient, visit and sample held in
 * shared fields (thisPatient, thisVisit, thisSample) under the mode in thisState. Tab switching
 * checks the demographics first and, depending on the mode, picks or creates the visit and sample
 * before the Insurance or Sample tab opens. Other handlers check the Collected checkbox against
 * the form and the database, mark sample medications in the grid, and open lookups whose result
 * goes to processIntention. Change handlers set flags such as sexChanged, dobChanged,
 * speciesChanged and collectedChanged, and most of them do nothing while initialize is true, so
 * code that fills controls sets initialize around that work.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Linq;
using xLabServerInfo;
using xLabClient.C1Utilities;
using MySql.Data.MySqlClient;

using xLabShared;
using xWidgets;
using C1.Win.C1FlexGrid;
using CommonLib;

using System.Collections.Generic;
using xLabClient.Utilities;
using System.Linq.Expressions;
using CommonControls;
using xLabClient;

using CommonControls.AddressMgt;
using MCT = xLabClient.Maintenance;
using xLabClient.Visits_and_Samples.xLabClient_Patient_Visit_Sample.Visit_Level;
using PhysiciansLib;
using xLabClient.Visits_and_Samples.xLabClient_Patient_Visit_Sample.Sample_Level;
using xLab.C1GridExtensions;
using System.Diagnostics;
using xLab.dCaseOrderEntry;
using System.Net.NetworkInformation;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using System.Security.Cryptography.X509Certificates;
using CrystalDecisions.Windows.Forms;
using prineTia.Framework;
using xLabClient.Encounters_and_Billing.Invoicing;
using static xWidgets.Barcode;
using xLab.dCaseOrderEntry.Formats;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using xWidgets.AddressMgt;



namespace xLab
{
    public partial class cCompOrderEntry : System.Windows.Forms.UserControl, IControlInit
    {
        /// <summary>
        /// Runs when a control that supports F3 lookup gets focus. It brightens the F3 menu item
        /// and stores the control in lastControl, which LookUp_Click reads to choose what to search
        /// by.
        /// </summary>
        private void lookup_Enter(object sender, System.EventArgs e)
        {
            lookupF3ToolStripMenuItem.ForeColor = Color.White;

            lastControl = (Control)sender;
        }

        /// <summary>
        /// Dims the F3 menu item again and clears lastControl, so a later lookup opens with no
        /// search terms unless another lookup control has focus.
        /// </summary>
        private void lookup_Leave(object sender, System.EventArgs e)
        {
            lookupF3ToolStripMenuItem.ForeColor = Color.LightGray;
            lastControl = null;
        }

        private void tb_DG1_P1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void fg_icd_EnterCell(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs before the tab control changes page. Setting e.Cancel keeps the current tab.
        /// currentTab changes only in the branches below, so with a mode that no case handles the
        /// page still switches but currentTab keeps its old value, and getDefaults answers for the
        /// old tab.
        /// </summary>
        private void tabContol_OrderEntry_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Leaving the demographics tab first needs every required patient field filled.
            // Otherwise the switch is cancelled and the error label is shown.
            if (currentTab == tabPage_Demographics && e.TabPage != tabPage_Demographics)
            {
                // moved from xFindPatients db search
                // requirements 3.4.1 #1026
                if (!validateRequired(gb_Patient, defaults.patientDefaults))
                {
                    e.Cancel = true;
                    lbl_ErrorFeedback.Text = "Please check for Errors";
                    lbl_ErrorFeedback.ForeColor = Color.DarkRed;
                    lbl_ErrorFeedback.Visible = true;
                    return;
                }
                else 
                {
                    // checking if there was a sample selected - if not create a new one - CA-7173
                    if (thisSample == null)
                    {
                        // alert user that we 
                        string msg = "Do you really want to add a new sample to this patient?";
                        // With no sample loaded the user must confirm a new one. Answering No
                        // cancels the switch and keeps them on demographics.
                        DialogResult res = MessageBox.Show(msg, "Warning", MessageBoxButtons.YesNo);

                        // yes added a new sample for this current case
                        if (res == DialogResult.Yes)
                        {
                            // initialize is set while addSample runs so the change handlers that
                            // check it, such as mcb_Sex_SelectedIndexChanged, ignore the control
                            // updates it makes and set no change flags.
                            initialize = true;

                            addSample();

                            initialize = false;
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // The Insurance tab needs a visit. When editing demographics the user must pick one,
            // and cancelling the picker cancels the switch. For a new patient a visit is created
            // once and reused on later visits to the tab.
            if (e.TabPage == tabPage_Insurance)
            {
                switch (thisState)
                {
                    case PSLookupIntention.EditDemographics:
                        {
                            // A false result from selectVisit means the user did not choose a
                            // visit, so the tab stays where it is.
                            if (!selectVisit("Select Visit")) e.Cancel = true;
                            else currentTab = tabPage_Insurance;
                            break;
                        }
                    case PSLookupIntention.NewPatient:
                        {
                            if (thisVisit == null)
                            {
                                // The visit is created only when thisVisit is null, so going back
                                // and forth between tabs does not create duplicate visits.
                                thisVisit = ph.addNewVisit(thisPatient);
                                initializeVisitControls();
                                setVisitClass();
                            }
                            currentTab = tabPage_Insurance;

                            break;
                        }
                }
            }

            // The Sample tab needs both a visit and a sample. Editing demographics asks for each
            // in turn and stops at the first one cancelled. A new visit creates only the sample. A
            // new patient creates whichever of the two is still missing.
            if (e.TabPage == tab_Sample)
            {
                switch (thisState)
                {
                    case PSLookupIntention.EditDemographics:
                        {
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
                        }

                    case PSLookupIntention.NewVisit:
                        {
                            if (thisSample == null)
                            {
                                // A new visit already has thisVisit set, so only a sample is
                                // created, and only when none exists yet.
                                thisSample = ph.addNewSample(thisVisit);
                                initializeSampleControls();
                                setSampleClass();
                            }
                            currentTab = tab_Sample;

                            break;
                        }
                    case PSLookupIntention.NewPatient:
                        {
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

                            // newSample tells later handlers, such as tb_LabNo_Validating and
                            // ckb_Collected_CheckedChanged, that this sample has no database
                            // record yet.
                            newSample = true;

                            currentTab = tab_Sample;
                            break;
                        }
                }
            }
        }

        //COLLECTED

        private void btn_LabelPrint_Click(object sender, System.EventArgs e)
        {
            // CA-7748 printing labels
            // 1 label set
            // 2 label set
            // 3 label set

            string _value = cb_NumLabels.SelectedItem.ToString();

            // Maps the chosen label count to the number of doLabels calls: "Auto" makes one call,
            // "2 Sets" two and "3 Sets" three. Any other entry prints nothing.
            switch (_value)
            {
                case "Auto":
                    {
                        doLabels();
                        break;
                    }
                case "2 Sets":
                    {
                        doLabels();
                        doLabels();
                        break;
                    }
                case "3 Sets":
                    {
                        doLabels();
                        doLabels();
                        doLabels();
                        break;
                    }
                default:
                    break;
            }
        }


        private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help page lives in a Help\Patients folder under globalData.programDataPath.
            // Process.Start opens it in the program Windows associates with .html files.
            string _filePath = string.Format(@"{0}\Help\Patients\CompOE.html", globalData.programDataPath);

            try
            {
                System.Diagnostics.Process.Start(_filePath);
            }
            catch (System.ComponentModel.Win32Exception x)
            {
                // Among Win32Exception errors, only this error code is shown to the user. Any
                // other Win32Exception from Process.Start is caught and ignored.
                if (x.ErrorCode == -2147467259)
                {
                    MessageBox.Show(x.Message);
                }
            }
            catch (System.Exception x)
            {
                // Any other exception from opening the help file is shown as its message and does
                // not stop the control.
                MessageBox.Show(x.Message);
            }
        }


        private void rtb_SampleComments_Enter(object sender, EventArgs e)
        {
        }

        private void rtb_SampleComments_MouseEnter(object sender, EventArgs e)
        {
            // While the mouse is over the comments box, the sample group grows from 183 to 320
            // pixels high and the box from 26 to 300. Both are brought to the front so the larger
            // box draws over nearby controls.
            gb_Sample.Height = 320;
            rtb_SampleComments.Size = new System.Drawing.Size(653, 300);
            gb_Sample.BringToFront();
            rtb_SampleComments.BringToFront();
        }

        private void rtb_SampleComments_MouseLeave(object sender, EventArgs e)
        {
                // Puts back the compact sizes used in MouseEnter, 183 for the group and 26 for the
                // box, so the two handlers must keep matching numbers.
                gb_Sample.Height = 183;
                rtb_SampleComments.Size = new System.Drawing.Size(653, 26);
        }

        private void rtb_SampleComments_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 opens a modal comment picker offering case, patient and standard comments.
            // Nothing changes if the picker returns null.
            if (e.KeyCode == Keys.F3)
            {
                ABList<CommType> type = new ABList<CommType> { CommType.Case, CommType.Patient, CommType.Standard };
                dCommentLookup dcl = new dCommentLookup(type, "Select Patient Comments", (RichTextBox)rtb_comments);
                dcl.BringToFront();
                dcl.ShowDialog();

                if (dcl.returnValue != null)
                {
                    // With concat set, the chosen text is added straight to the end with no
                    // separator, so "A" plus "B" gives "AB". Otherwise it replaces an empty box or
                    // goes on a new line, giving "A", a line break, then "B".
                    if (dcl.concat == true)
                    {
                        rtb_SampleComments.Text = string.Format(@"{0}{1}", rtb_SampleComments.Text, dcl.returnValue);
                    }
                    else
                    {
                        if (rtb_SampleComments.Text == string.Empty)
                        {
                            rtb_SampleComments.Text = dcl.returnValue;
                        }
                        else
                        {
                            rtb_SampleComments.Text = string.Format(@"{0}{1}{2}", rtb_SampleComments.Text, Environment.NewLine, dcl.returnValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when Collected is ticked but the date, time or collector is missing, and
        /// puts an error marker on each missing control. All four markers are reset to empty first
        /// so that fixed fields lose their old marker. When the box is unticked the result is
        /// always false.
        /// </summary>
        private bool HasErrorCollected(Sample sample)
        {
            // the check box can show a change not yet saved, so we use the checkbox not the sample information
            string _errstring = string.Empty;
            bool _hasError = false;

            err.SetError(mtb_CollectedDate, "");
            err.SetError(dtp_CollectedTime, "");
            err.SetError(mcb_CollectedBy, "");
            err.SetError(ckb_Collected, "");

            if (ckb_Collected.Checked)
            {
                // Make sure there is a collection date and time
                mtb_CollectedDate.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
                if (mtb_CollectedDate.Text.Length == 0)
                {
                    err.SetError(mtb_CollectedDate, "You must have a Collected Date");
                    _hasError = true;
                }
                mtb_CollectedDate.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
                if (dtp_CollectedTime.Text == string.Empty)
                {
                    err.SetError(dtp_CollectedTime, "You must have a Collected Time");
                    _hasError = true;
                }
                if (mcb_CollectedBy.SelectedIndex == -1)
                {
                    err.SetError(mcb_CollectedBy, "You must have a Collected By");
                    _hasError = true;
                }
            }

            return _hasError;

        }


        /// <summary>
        /// Checks a change to the Collected checkbox. ckboxskip and sampleInitialize skip the
        /// checks while code is setting the box, including the programmatic resets done inside this
        /// handler. Without that guard, resetting Checked would re-enter the handler.
        /// </summary>
        private void ckb_Collected_CheckedChanged(object sender, EventArgs e)
        {
            string _errstring = string.Empty;
            // if control key pressed, we are resetting the display from the database, don't do the validation
            if (ckboxskip || sampleInitialize)
            {
                return;
            }
            if (ckb_Collected.Checked)
            {
                // ckboxskip is raised before the checks because unticking the box on failure fires
                // this handler again, and the flag makes that call return at once.
                ckboxskip = true;
                // Make sure there is a collection date and time
                mtb_CollectedDate.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
                if (mtb_CollectedDate.Text.Length == 0)
                {
                    _errstring = "You cannot mark this sample as collected until you have entered a collection Date and Time";
                }

                mtb_CollectedDate.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
                if (dtp_CollectedTime.Text == string.Empty)
                {
                    _errstring = "You cannot mark this sample as collected until you have entered a collection Date and Time";
                }

                // When the collector is also missing, " and Collected by" is added to the message.
                // With the date and the collector both missing, the user sees "...entered a
                // collection Date and Time and Collected by".
                if (mcb_CollectedBy.SelectedIndex == -1)
                {
                    if (_errstring == string.Empty)
                    {
                        _errstring = "You cannot mark this sample as collected until you have entered a Collected By";
                    }

                    _errstring = string.Format(@"{0} and Collected by", _errstring);
                }

                if (_errstring != string.Empty)
                {
                    MessageBox.Show(_errstring, "Warning");
                    ckb_Collected.Checked = false;
                    ckboxskip = false;
                    return;
                }
                // Only an existing sample that was not collected before this tick raises
                // fPrintLabels. A new sample, or one already stored as collected, leaves the flag
                // as it was.
                if (!newSample)
                { // if newSample, no samples yet, so no cups
                    if (!thisSample.s_collected.Get())
                    {
                        fPrintLabels = true;
                    }
                }
                ckboxskip = false;
            }
            else
            {
                // An existing sample cannot be unticked once a cup for it is on a worklist, or
                // once it has results with status S or V. The two checks run in that order, and
                // the first one that matches sets the message.
                if (!newSample)
                { // if newSample, no samples yet, so no cups
                    _errstring = string.Empty;
                    if (ph.genericCountQuery(String.Format("Select Count(*) From Cups where cup_sid = {0}", thisSample.s_id.Get())) > 0)
                    {
                        _errstring = "You cannot mark this sample as Not Collected.  There are currently Cups on a WOrklist for this Sample";
                    }
                    else if (ph.genericCountQuery(String.Format("Select Count(*) from results Where r_sid = {0} AND r_status IN ('S','V')", thisSample.s_id.Get())) > 0)
                    {
                        _errstring = "You cannot mark this sample as Not Collected.  There are results with values already in.";
                    }
                    if (_errstring != string.Empty)
                    {
                        MessageBox.Show(_errstring, "Warning");
                        // Ticks the box again while ckboxskip is raised, so the handler's own
                        // re-entry returns at once instead of repeating the database checks.
                        ckboxskip = true;
                        ckb_Collected.Checked = true;
                        ckboxskip = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the sample's collected flag to each of its containers and cups, and its collected
        /// date and time to each cup, so they match the sample before anything else uses them.
        /// </summary>
        private void setDContainerCollect(Sample thisSample)
        {
            foreach (DContainer cont in thisSample.containerList)
            {
                cont.cont_collected.Set(thisSample.s_collected.Get());

            }
            foreach (Cup cup in thisSample.cuplist)
            {
                cup.cup_collected.Set(thisSample.s_collected.Get());
                cup.cup_dtcollected.Set(thisSample.s_dtcollected.Get());
            }

        }

        /// <summary>
        /// Opens the patient import dialog set to the LabPak file type and reports a failure once
        /// the modal dialog closes.
        /// </summary>
        private void labPakDemographicsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dImportPatients d = new dImportPatients();
            d.FileType = "LabPak";
            d.ShowDialog();
            if (!d.success)
            {
                MessageBox.Show("There was a problem importing Patient Demographics");
            }
        }

        /// <summary>
        /// Opens the patient and sample lookup. When focus was not last on MRN, first name or last
        /// name, the lookup opens blank. Otherwise the search uses the MRN unless it is empty or
        /// "&lt;AUTO&gt;", then the last name, then nothing. Either way the dialog's outcome goes
        /// to processIntention.
        /// </summary>
        private void LookUp_Click(object sender, System.EventArgs e)
        {
            if (lastControl != tb_MRN && lastControl != tb_Fname && lastControl != tb_Lname)
            {
                psl = new dPatientSampleLookup(string.Empty, string.Empty, string.Empty, xFindPatientType.EditWithSensitivityTest);
                psl.ShowDialog();
                processIntention(psl);
            }
            else
            {
                    psl = null;
            if (tb_MRN.Text != "<AUTO>" && tb_MRN.Text != string.Empty)
            {
                psl = new dPatientSampleLookup(tb_MRN.Text, string.Empty, string.Empty, xFindPatientType.EditWithSensitivityTest);
            }
            else if (psl == null && tb_Lname.Text != string.Empty)
            {
                // The name search takes the form "Last,First" with no space, for example "Doe" and
                // "Jane" give "Doe,Jane". The last name alone is used when the first name is
                // empty.
                string _fullname = tb_Lname.Text;
                if (tb_Fname.Text != string.Empty)
                    _fullname = _fullname + "," + tb_Fname.Text;
                psl = new dPatientSampleLookup(string.Empty, _fullname, string.Empty, xFindPatientType.EditWithSensitivityTest);
            }
            else if (psl == null)
            {
                psl = new dPatientSampleLookup(string.Empty, string.Empty, string.Empty, xFindPatientType.EditWithSensitivityTest);
            }
            psl.ShowDialog();
            processIntention(psl);
            }
        }

        /// <summary>
        /// Highlights the field that has focus. The two combo box types take the highlight through
        /// their FocusHighlight properties, while any other control gets a new BackColor. The check
        /// uses an exact GetType match, so a subclass of either combo box takes the BackColor
        /// branch.
        /// </summary>
        private void fieldEnter(object sender, System.EventArgs e)
        {
            Control _control = (Control)sender;
            if (_control.GetType() == typeof(PhysicianComboBoxEx))
            {
                PhysicianComboBoxEx _cb = (PhysicianComboBoxEx)_control;
                _cb.FocusHighlightEnabled = true;
                _cb.FocusHighlightColor = ColorTranslator.FromHtml(selectedFieldBackColor);
                _cb.ForeColor = ColorTranslator.FromHtml(selectedFieldForeColor);
            }
            else if (_control.GetType() == typeof(LocationComboBoxEx))
            {
                LocationComboBoxEx _cb = (LocationComboBoxEx)_control;
                _cb.FocusHighlightEnabled = true;
                _cb.FocusHighlightColor = ColorTranslator.FromHtml(selectedFieldBackColor);
                _cb.ForeColor = ColorTranslator.FromHtml(selectedFieldForeColor);
            }
           else
            {
                _control.BackColor = ColorTranslator.FromHtml(selectedFieldBackColor);
                _control.ForeColor = ColorTranslator.FromHtml(selectedFieldForeColor);
            }
        }

        /// <summary>
        /// Sets every control back to black text on white, whatever type it is, including the combo
        /// boxes that fieldEnter highlighted through their focus properties.
        /// </summary>
        private void fieldLeave(object sender, System.EventArgs e)
        {
            Control _control = (Control)sender;
            _control.ForeColor = Color.Black;
            _control.BackColor = Color.White;
        }

        /// <summary>
        /// Returns the required-field defaults list for the tab in currentTab. It returns null for
        /// any other tab, so callers must handle null.
        /// </summary>
        private System.Collections.Generic.List<Defaults.fields> getDefaults()
        {
            if (currentTab == tabPage_Demographics)
                return defaults.patientDefaults;
            else if (currentTab == tab_Sample)      // $ 1 Fix CA-5283
                return defaults.sampleDefaults;
            else if (currentTab == tabPage_Insurance)
                return defaults.visitDefaults;
            return null;
        }

        private void tb_gLastName_Enter(object sender, EventArgs e)
        {
            // While the guarantor last name has focus, the group caption shows the CTRL-C shortcut
            // for copying from the patient.
            gb_Guarantor.Text = "Guarantor Information (CTRL-C to copy from Patient)";
        }

        private void tb_gLastName_Leave(object sender, EventArgs e)
        {
            gb_Guarantor.Text = "Guarantor Information";
        }

        private void purgeSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dPurge d = new dPurge();
            d.ShowDialog();

        }

        /// <summary>
        /// Checks the accession number when leaving the box. A new sample cannot reuse an accession
        /// that already exists. In that case the box is cleared and focus stays, and the empty text
        /// then passes the character check below.
        /// </summary>
        private void tb_LabNo_Validating(object sender, CancelEventArgs e)
        {
            if (this.newSample && ph.accnoExists(tb_LabNo.Text))
            {
                MessageBox.Show(tb_LabNo.Text + " Already exists, please enter an Accession not already in existance", "Warning");
                e.Cancel = true;
                tb_LabNo.Text = string.Empty;
            }
            // "<AUTO>" is allowed in any letter case even though it contains '<' and '>'. Any
            // other text fails when Sanitize finds a listed character; for example "A1/23" fails
            // at the '/'.
            if (tb_LabNo.Text.ToUpper() != "<AUTO>" && Sanitize(tb_LabNo.Text))
            {
                MessageBox.Show(tb_LabNo.Text + " Contains characters that are not allowed", "Warning");
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Returns true when the text contains any of the listed characters, and false when it
        /// contains none of them, including for empty text.
        /// </summary>
        private bool Sanitize(string txt_)
        {
            char[] _charArr = { '<', '>', '#', '%', '$', '@', '^', '|', '/', '\\' };
            int i = txt_.IndexOfAny(_charArr);
            return i != -1;
        }


        /// <summary>
        /// For an existing patient, sexChanged is set when the chosen value differs from the stored
        /// sex. This handler only ever sets it to true; it never clears it.
        /// </summary>
        private void mcb_Sex_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (initialize) return;
            if (thisState != PSLookupIntention.NewPatient)
            {
                if (thisPatient.pt_sex.Get() != mcb_Sex.SelectedValue.ToString())
                {
                    sexChanged = true;
                }
            }
        }

        /// <summary>
        /// Skipped for new patients, new samples, the undefined mode and EditDemographicsWithVisit.
        /// In the other modes the date and time boxes are combined and compared with the stored
        /// collected time, so collectedChanged is set again on every edit and typing the old value
        /// back clears it.
        /// </summary>
        private void mtb_CollectedDate_TextChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            if (thisState == PSLookupIntention.NewPatient || thisState == PSLookupIntention.NewSample || thisState == PSLookupIntention.Undef || thisState == PSLookupIntention.EditDemographicsWithVisit)
            {
                return;
            }
            DateTime newCollectedDT = dth.returnDT(mtb_CollectedDate.Text, dtp_CollectedTime.Text);
            DateTime? oldCollectedDT = thisSample.s_dtcollected.Get();
            // The stored value is nullable, so a sample with no stored collected time always
            // counts as changed.
            if (newCollectedDT != oldCollectedDT)
            {
                collectedChanged = true;
            }
            else
            {
                collectedChanged = false;
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null SelectedValue into 0. A patient with no stored species
        /// therefore always compares unequal and sets speciesChanged.
        /// </summary>
        private void mcb_Species_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            if (thisState != PSLookupIntention.NewPatient)
            {
                int? _tmp = thisPatient.pt_species.Get();
                int _new = Convert.ToInt32(mcb_Species.SelectedValue);
                if (_tmp != _new)
                {
                    speciesChanged = true;
                }
            }
        }

        private void gbSampleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The button text holds the state: it shows one group, hides the other, and relabels
        /// itself to offer the group now hidden.
        /// </summary>
        private void btn_meds_icd_Click(object sender, EventArgs e)
        {
            if (btn_meds_icd.Text == "Show Medications")
            {
                gb_icdTest.Visible = false;
                gb_Meds.Visible = true;
                btn_meds_icd.Text = "Show ICDs";
            }
            else
            {
                gb_Meds.Visible = false;
                gb_icdTest.Visible = true;
                btn_meds_icd.Text = "Show Medications";
            }
        }

        /// <summary>
        /// The selector opens with the sample's current medication list and id. Whatever it returns
        /// in SelectedDrugs replaces thisSample.sampleMeds before the display is refreshed.
        /// </summary>
        private void btn_AddMedication_Click(object sender, EventArgs e)
        {
            CommonLib.MedicationSelector pMedicationSelector = new MedicationSelector(this, thisSample.sampleMeds, thisSample.s_id.Get());
            pMedicationSelector.ShowDialog();
            thisSample.sampleMeds = pMedicationSelector.SelectedDrugs;
            updateLbMedications();
        }

        private void btn_ResinstateMedication_Click(object sender, EventArgs e)
        {
            // Finds the sample medication whose sd_mid matches the pmed_idx of the selected grid
            // row. If none matches, only the buttons change.
            SampleDrugs sd = thisSample.sampleMeds.Find(s1 => s1.sd_mid.Get() == (int?)fg_Meds.Rows[selectedMedRow]["pmed_idx"]);
            if (sd != null)
            {
                // An entry with no sd_idx goes back to Inserted, and one that has an sd_idx goes
                // back to Normal, so reinstating restores whatever status it had before it was
                // removed.
                if (sd.sd_idx.Get() == null)
                {
                    sd.status = eStatus.Inserted;
                }
                else
                {
                    sd.status = eStatus.Normal;
                }
                fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedSelected);
            }
            btn_ResinstateMedication.Enabled = false;
            btn_RemoveMedication.Enabled = true;
        }

        private void btn_RemoveMedication_Click(object sender, EventArgs e)
        {
            SampleDrugs sd = thisSample.sampleMeds.Find(s1 => s1.sd_mid.Get() == (int?)fg_Meds.Rows[selectedMedRow]["pmed_idx"]);
            if (sd != null)
            {
                // The entry stays in sampleMeds and is only marked Deleted. That keeps it there
                // for btn_ResinstateMedication_Click to find, and its grid cell keeps the deleted
                // style.
                sd.status = eStatus.Deleted;
                fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedDeleted);
            }
            btn_RemoveMedication.Enabled = false;
        }

        /// <summary>
        /// Handles selection in the medication grid. Only rows from 1 up are used, so clicks on the
        /// first row or outside the rows are ignored. Clicking the medication column moves the
        /// selected style to the new row, and clicking any other column clears it.
        /// </summary>
        private void fg_Meds_MouseDown(object sender, MouseEventArgs e)
        {
            int col = fg_Meds.MouseCol;
            int row = fg_Meds.MouseRow;
            if (row < 1 || row > fg_Meds.Rows.Count - 1)
                return;
            if (col == fg_Meds.Cols.IndexOf("medication"))
            {
                if (selectedMedRow != -1)
                {
                    // A row styled "Deleted" keeps that style when the selection moves away, so
                    // deleted rows stay marked.
                    if (fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name != "Deleted")
                    {
                        fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedNotSelected);
                    }
                }
                selectedMedRow = row;
                // The selected row's style decides which button works: a deleted row can only be
                // reinstated, and any other row can only be removed.
                if (fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name == "Deleted")
                {
                    btn_ResinstateMedication.Enabled = true;
                    btn_RemoveMedication.Enabled = false;
                }
                else
                {
                    fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedSelected);
                    btn_RemoveMedication.Enabled = true;
                    btn_ResinstateMedication.Enabled = false;
                }
            }
            else
            {
                // Clicking outside the medication column removes the highlight and disables both
                // buttons, but selectedMedRow still holds the old row.
                if (selectedMedRow != -1)
                {
                    if (fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name != "Deleted")
                    {
                        fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedNotSelected);
                    }
                }
                btn_RemoveMedication.Enabled = false;
                btn_ResinstateMedication.Enabled = false;
            }
        }
        /// <summary>
        /// Looks up the entered xPortal ID against samples.s_placersample, using escaped text in
        /// the SQL. When nothing matches, it shows a not-found message, clears the box and returns
        /// focus to it.
        /// </summary>
        private void tb_xPortalId_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_xPortalId.Text)) return;

            // The lookup dialog object is never shown. It only carries the selection to
            // processIntention in the same form a user's pick would have.
            dPatientSampleLookup d = new dPatientSampleLookup();
            string _sql = "Select s_id from samples where s_placersample = '" + MySqlHelper.EscapeString(tb_xPortalId.Text) + "'";

            int _count = ph.genericCountQuery(_sql);
            if (_count < 1)
            {
                lbl_xPortalIsNotFound.Text = "xPortal ID " + tb_xPortalId.Text + " Not Found!";
                tb_xPortalId.Text = string.Empty;
                tb_xPortalId.Focus();
                return;
            }
            // Reads the sample, then its visit, then that visit's patient, and links them in both
            // directions before filling the selected MRN, visit and accession.
            d.thisSample = ph.readSample(_count);
            d.thisVisit = ph.readVisit(d.thisSample.s_visit.Get(), null);
            d.thisPatient = ph.readPatient(d.thisVisit.v_ptmrn.Get());
            d.thisPatient.visits.Add(d.thisVisit);
            d.thisVisit.samples.Add(d.thisSample);
            d.selected_Mrn = d.thisPatient.pt_mrn.Get();
            d.selected_Visit = d.thisVisit.v_id.Get();
            d.selected_Accno = d.thisSample.s_accno.Get();
            // EditSample sends processIntention down its path for editing an existing sample.
            d.selected_Intention = PSLookupIntention.EditSample;
            this.processIntention(d);
        }

        private void mtb_dob_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
        }

        /// <summary>
        /// Shared Validating handler for the masked date boxes. A non-empty last date error from
        /// DateError is shown next to the box, and e.Cancel keeps focus there; otherwise the marker
        /// is cleared.
        /// </summary>
        private void ValidatingDate(object sender, CancelEventArgs e)
        {
            ExMaskedTextBox _c = (ExMaskedTextBox)sender;
            if (!string.IsNullOrEmpty(prineTia.Framework.DateError.GetLastDateError()))
            {
                err.SetError(_c, prineTia.Framework.DateError.GetLastDateError());
                e.Cancel = true;
            }
            else
            {
                err.SetError(_c, "");
            }
        }

        /// <summary>
        /// Same date check for the birth date. When the date is valid and the patient already
        /// exists, it is parsed with globalData.DateTimeFormat and compared with the stored date,
        /// and a difference sets dobChanged.
        /// </summary>
        private void mtb_dob_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(prineTia.Framework.DateError.GetLastDateError()))
            {
                err.SetError(mtb_dob, "");
                if (thisState != PSLookupIntention.NewPatient)
                {
                    DateTime _new = DateTime.Parse(mtb_dob.Text, globalData.DateTimeFormat);
                    if (_new != thisPatient.pt_dob.Get())
                    {
                        dobChanged = true;
                    }
                }
            }
            else
            {
                err.SetError(mtb_dob, prineTia.Framework.DateError.GetLastDateError());
                e.Cancel = true;
            }
        }

        private void mcb_piInsurance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            if (mcb_piInsurance.SelectedIndex >= 0)
            {
                // Finds the row for the chosen insurer in dtptInsurance and copies its carrier
                // code into the plan code box. Appending "" turns a DBNull carrier code into an
                // empty string.
                string _txt = dtptInsurance.Select("ins_id = " + (int)mcb_piInsurance.SelectedValue)[0]["ins_carriercode"] + "";
                tb_piPlanCode.Text = _txt;
            }
        }

        private void mcb_siInsurance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            if (mcb_siInsurance.SelectedIndex >= 0)
            {
                // Same lookup for the secondary insurer, using dtsiInsurance and tb_siPlanCode.
                string _txt = dtsiInsurance.Select("ins_id = " + (int)mcb_siInsurance.SelectedValue)[0]["ins_carriercode"] + "";
                tb_siPlanCode.Text = _txt;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call. The base
            // class then releases the control itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
