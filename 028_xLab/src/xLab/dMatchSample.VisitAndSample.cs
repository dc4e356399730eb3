/*
 * Moves values between the visit, insurance and sample objects and the form's controls, picks or
 * creates the sample being worked on, and builds the clickable grid of orderable tests.
 * setVisitClass and setSampleClass copy control values into the objects and mark them New.
 * populateVisit and populateSample copy the other way, and populateSample sets the
 * sampleInitialize flag so the TextChanged handler does not count those fills as user edits.
 * getTestSelectionDT loads the test list once into dtRepeat, initializeTestSelection rebuilds
 * dtTests and the grid from that copy, and fg_Request_MouseUp maps a clicked cell back to a
 * dtTests row. Saves go through saveAll, and a "failvalidate" result stops any later step.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Data.SqlTypes;
using Evaluant.Calculator;


namespace xLab
{
    public partial class dMatchSample : Form
    {

        //---------------------------------- Methods
        private bool selectSample(string prompt)
        {


            // Four cases, keyed on whether a sample is already loaded and how many the visit has:
            // none loaded and none exist creates one; none loaded and several exist asks the user;
            // one already loaded is kept as is; none loaded and exactly one exists falls to the
            // final branch and loads it.
            if (thisSample == null && thisVisit.samples.Count == 0)
            {
                // A visit with no samples gets a fresh sample whose fields are filled from the
                // defaults that initializeSampleControls puts into the controls.
                thisSample = ph.addNewSample(thisVisit);
                initializeSampleControls();
                // Sets the main class to default values
                setSampleClass();
                return true;
            }
            else if (thisSample == null && thisVisit.samples.Count > 1)
            {
                // Builds an in-memory table of the visit's samples for the pick list, one row per
                // sample with its id, accession number, collection time and the test codes ordered
                // on it.
                DataTable dt = new DataTable();
                dt.Columns.Add("s_id", typeof(int));
                dt.Columns.Add("Accession", typeof(string));
                dt.Columns.Add("Collected", typeof(string));
                dt.Columns.Add("Tests", typeof(string));

                foreach (Sample s in thisVisit.samples)
                {
                    DataRow dr = dt.NewRow();
                    dr["s_id"] = s.s_id.Get();
                    dr["Accession"] = s.s_accno.Get();
                    dr["Collected"] = s.s_dtcollected.Get();
                    string tests = string.Empty;
                    // Joins test codes as "[A] [B] [C]". The first code has no leading space,
                    // which is why an empty string is checked. Each order's test id is looked up
                    // through th.readTest to get its code.
                    foreach (Order o in s.orders)
                    {
                        if (tests == string.Empty)
                            tests = string.Format("[{0}]", th.readTest(Convert.ToInt32(o.o_testid.Get())).ts_code.ToString());
                        else
                            tests = string.Format("{0} [{1}]", tests, th.readTest(Convert.ToInt32(o.o_testid.Get())).ts_code.ToString());
                    }
                    dr["Tests"] = tests;
                    dt.Rows.Add(dr);
                }
                string query = string.Format("Select s_accno as Accession From samples Where s_visit='{0}'", thisVisit.v_id.Get());
                // The popup is modal. A null Selected means the user closed it without choosing,
                // and the method then returns false so the caller can stop.
                FindPopUp f = new FindPopUp(dt, prompt, currentTab, FindPopUp.LookupType.Sample);
                f.ShowDialog();
                if (f.Selected == null)
                    return false;
                DataRow sdr = f.Selected;

                // The chosen row is matched back to a sample object by accession number, not by
                // s_id. This relies on accession numbers being distinct within the visit.
                thisSample = thisVisit.samples.Find(s => s.s_accno.Get() == sdr["Accession"].ToString());




                // The form shows the chosen sample's fields, then its cups are read, then its
                // requested tests are shown. populateRequests comes after readCups4Sample.
                populateSample(thisSample);
                ph.readCups4Sample(thisSample);
                populateRequests(thisSample);
                return true;
            }
            else if (thisSample != null)    // User has selected a different samples
                return true;
            else
            {
                // Reached only when no sample is loaded and the visit has exactly one, so it is
                // taken without prompting.
                thisSample = thisVisit.samples[0];
                populateSample(thisSample);
                ph.readCups4Sample(thisSample);
                populateRequests(thisSample);

                return true;
            }
        }

        /// <summary>
        /// The steps run in this order: the new sample object is created, the controls are reset to
        /// defaults, those defaults are copied into the object, the test grid is cleared of any
        /// earlier selections, and then the object is written back to the controls.
        /// </summary>
        private void createNewSample()
        {
            thisSample = ph.addNewSample(thisVisit);
            initializeSampleControls();    // Initialize the fields for each new sample which resets the defaults
            setSampleClass();          // Sets the new sample class to the defaults in initializeSampleControl()
            initializeTestSelection();
            populateSample(thisSample);
        }

        private bool savePatient()
        {
            // saveAll signals a validation failure with the string "failvalidate". Any other
            // result counts as success here.
            if (saveAll() == "failvalidate")
                return false;

            // After a save the MRN box is refreshed from the patient object, so any MRN set during
            // saving is shown to the user.
            tb_MRN.Text = thisPatient.pt_mrn.Get();
            return true;

        }

        private void initializeVisitControls()
        {
            // All four visit-related group boxes are cleared before defaults are applied. Each
            // default field is then offered to every box, and setAttributes is left to apply it
            // wherever the matching control is found.
            clearGroupControls(gb_visit);
            clearGroupControls(gb_Guarantor);
            clearGroupControls(gb_Secondary);
            clearGroupControls(gb_Primary);

            foreach (xLabShared.Defaults.fields f in defaults.visitDefaults)
            {
                setAttributes(f, gb_visit);
                setAttributes(f, gb_Guarantor);
                setAttributes(f, gb_Primary);
                setAttributes(f, gb_Secondary);
            }
        }

        private void setVisitClass()
        {
            // Copies the visit controls into thisVisit. A combo with no selection (index -1) is
            // stored as -1 for visit type and as null for the unit fields, while an unselected
            // billing type leaves the stored value untouched.
            thisVisit.v_id.Set(tb_VisitId.Text);
            thisVisit.v_dtadmit.Set(mtb_dtadmit.Text);

            // Visit Types
            #region visit Types
            if (mcb_v_type.SelectedIndex == -1)
                thisVisit.v_type.Set(-1);
            else
                thisVisit.v_type.Set(mcb_v_type.SelectedValue);
            #endregion

            thisVisit.v_emr.Set(tb_emr.Text);
            thisVisit.v_room.Set(tb_room.Text);
            thisVisit.v_ward.Set(tb_ward.Text);
            thisVisit.v_ptmrn.Set(thisPatient.pt_mrn.Get());

            // Billing Type
            #region Billing Type
            if (mcb_BillingType.SelectedIndex != -1)
                thisVisit.v_billtype.Set(mcb_BillingType.SelectedValue);
            #endregion

            // Add Height Units
            thisVisit.v_height.Set(tb_height.Text);
            thisVisit.v_weight.Set(tb_Weight.Text);

            // Units are stored as the selected item itself, not as a SelectedValue, so the combo
            // holds plain unit strings.
            if (cb_HeightUnits.SelectedIndex == -1)
                thisVisit.v_heightunits.Set(null);
            else
                thisVisit.v_heightunits.Set(cb_HeightUnits.SelectedItem);

            if (cb_WeightUnits.SelectedIndex == -1)
                thisVisit.v_weightunits.Set(null);
            else
                thisVisit.v_weightunits.Set(cb_WeightUnits.SelectedItem);

            // Only an Unchanged visit is moved to New. A visit already in another state keeps that
            // state.
            if (thisVisit.status == xLabShared.eStatus.Unchanged)
                thisVisit.status = xLabShared.eStatus.New;

            // An existing insurance record is refilled and marked New if it was Unchanged.
            // Otherwise a new record is built from the controls, keeping its own initial status.
            // In both cases the result is reattached to the visit.
            VisitInsurance thisInsurance = thisVisit.insurance;
            if (thisInsurance != null)
            {
                setVisitInsClass(thisInsurance);
                if (thisInsurance.status == xLabShared.eStatus.Unchanged)
                    thisInsurance.status = xLabShared.eStatus.New;
            }
            else
            {
                thisInsurance = new VisitInsurance();
                setVisitInsClass(thisInsurance);
            }

            thisVisit.insurance = thisInsurance;

        }

        /// <summary>
        /// Copies the guarantor, workers' compensation, primary and secondary insurance controls
        /// into the record. Relationship and insurer combos pass their SelectedValue as is, whether
        /// or not anything is selected.
        /// </summary>
        private void setVisitInsClass(VisitInsurance thisInsurance)
        {
            thisInsurance.vins_glname.Set(tb_gLastName.Text);
            thisInsurance.vins_gfname.Set(tb_gFirstName.Text);
            thisInsurance.vins_gmi.Set(tb_gMiddle.Text);
            thisInsurance.vins_gaddr1.Set(tb_gAddr1.Text);
            thisInsurance.vins_gaddr2.Set(tb_gAddr2.Text);
            thisInsurance.vins_gcity.Set(tb_gCity.Text);
            thisInsurance.vins_gcity2.Set(tb_gcity2.Text);
            thisInsurance.vins_gstate.Set(tb_gState.Text);
            thisInsurance.vins_gcountry.Set(tb_gCountry.Text);
            thisInsurance.vins_gzip.Set(mtb_gZip.Text);
            thisInsurance.vins_grelationship.Set(mcb_gRelationship.SelectedValue);

            thisInsurance.vins_workmanscomp.Set(ckb_WorkmansComp.Checked);

            thisInsurance.vins_pinsurance.Set(mcb_piInsurance.SelectedValue);
            thisInsurance.vins_pgroup.Set(tb_piGroupNo.Text);
            thisInsurance.vins_pplancode.Set(tb_piPlanCode.Text);
            thisInsurance.vins_ppolicy.Set(tb_piPolicyNo.Text);
            thisInsurance.vins_plname.Set(tb_piLastName.Text);
            thisInsurance.vins_pfname.Set(tb_piFirstName.Text);
            thisInsurance.vins_pmi.Set(tb_piMI.Text);
            thisInsurance.vins_prelationship.Set(mcb_piRelationship.SelectedValue);


            thisInsurance.vins_sinsurance.Set(mcb_siInsurance.SelectedValue);
            thisInsurance.vins_sgroup.Set(tb_siGroupNo.Text);
            thisInsurance.vins_splancode.Set(tb_siPlanCode.Text);
            thisInsurance.vins_spolocy.Set(tb_siPolicyNo.Text);
            thisInsurance.vins_slname.Set(tb_siLastName.Text);
            thisInsurance.vins_sfname.Set(tb_siFirstName.Text);
            thisInsurance.vins_smi.Set(tb_siMI.Text);
            thisInsurance.vins_srelationship.Set(mcb_siRelationship.SelectedValue);
        }

        private void populateVisit(Visit localVisit)
        {

            // The visit header fields are read from thisVisit, while the insurance section below
            // is read from the localVisit argument.
            tb_VisitId.Text = thisVisit.v_id.Get();
            mtb_dtadmit.Text = dth.convertdbDateTime2str(thisVisit.v_dtadmit.Get(), false);
            tb_emr.Text = thisVisit.v_emr.Get();
            tb_ward.Text = thisVisit.v_ward.Get();
            tb_room.Text = thisVisit.v_room.Get();
            #region Visit Types
            // A visit type of -1 or null clears the combo, matching how setVisitClass stores an
            // empty selection.
            if (thisVisit.v_type.Get() == -1 || thisVisit.v_type.Get() == null)
                mcb_v_type.SelectedIndex = -1;
            else
                mcb_v_type.SelectedValue = thisVisit.v_type.Get();
            #endregion
            #region Height Units
            // An empty unit string clears the combo. Otherwise the stored unit is lowercased
            // before being selected, so stored values in any case still match the combo's items.
            if (thisVisit.v_heightunits.Get() == String.Empty)
                cb_HeightUnits.SelectedIndex = -1;
            else
                cb_HeightUnits.SelectedItem = thisVisit.v_heightunits.Get().ToLower();

            tb_height.Text = thisVisit.v_height.Get().ToString();

            if (thisVisit.v_weightunits.Get() == String.Empty)
                cb_WeightUnits.SelectedIndex = -1;
            else
                cb_WeightUnits.SelectedItem = thisVisit.v_weightunits.Get().ToLower();

            tb_Weight.Text = thisVisit.v_weight.Get().ToString();
            #endregion

            tb_ptmrn.Text = thisVisit.v_ptmrn.Get();

            #region Billing Type
            // bt is reused as a nullable scratch value for each int-valued combo below. Null
            // clears the selection, and any other value is selected by value.
            int? bt = thisVisit.v_billtype.Get();
            if (bt == null)
                mcb_BillingType.SelectedIndex = -1;
            else
                mcb_BillingType.SelectedValue = thisVisit.v_billtype.Get();
            #endregion

            // The insurance block runs only when the visit has an insurance record. Otherwise the
            // guarantor and insurance controls keep their current contents.
            VisitInsurance thisInsurance = localVisit.insurance;
            if (localVisit.insurance != null)
            {
                tb_gLastName.Text = thisInsurance.vins_glname.Get();
                tb_gFirstName.Text = thisInsurance.vins_gfname.Get();
                tb_gMiddle.Text = thisInsurance.vins_gmi.Get();
                tb_gAddr1.Text = thisInsurance.vins_gaddr1.Get();
                tb_gAddr2.Text = thisInsurance.vins_gaddr2.Get();
                tb_gCity.Text = thisInsurance.vins_gcity.Get();
                tb_gcity2.Text = thisInsurance.vins_gcity2.Get();
                tb_gState.Text = thisInsurance.vins_gstate.Get();
                tb_gCountry.Text = thisInsurance.vins_gcountry.Get();
                mtb_gZip.Text = thisInsurance.vins_gzip.Get();

                #region Guarantor Relationship
                bt = thisInsurance.vins_grelationship.Get();
                if (bt == null)
                    mcb_gRelationship.SelectedIndex = -1;
                else
                    mcb_gRelationship.SelectedValue = thisInsurance.vins_grelationship.Get();
                #endregion

                ckb_WorkmansComp.Checked = thisInsurance.vins_workmanscomp.Get();
                #region Primary Insurance
                bt = thisInsurance.vins_pinsurance.Get();
                if (bt == null)
                    mcb_piInsurance.SelectedIndex = -1;
                else
                    mcb_piInsurance.SelectedValue = thisInsurance.vins_pinsurance.Get();
                #endregion
                tb_piGroupNo.Text = thisInsurance.vins_pgroup.Get();
                tb_piPlanCode.Text = thisInsurance.vins_pplancode.Get();
                tb_piPolicyNo.Text = thisInsurance.vins_ppolicy.Get();
                tb_piLastName.Text = thisInsurance.vins_plname.Get();
                tb_piFirstName.Text = thisInsurance.vins_pfname.Get();
                tb_piMI.Text = thisInsurance.vins_pmi.Get();

                #region Primary Relationship
                bt = thisInsurance.vins_prelationship.Get();
                if (bt == null)
                    mcb_piRelationship.SelectedIndex = -1;
                else
                    mcb_piRelationship.SelectedValue = thisInsurance.vins_prelationship.Get();
                #endregion
                #region Secondary Insurance
                bt = thisInsurance.vins_sinsurance.Get();
                if (bt == null)
                    mcb_siInsurance.SelectedIndex = -1;
                else
                    mcb_siInsurance.SelectedValue = thisInsurance.vins_sinsurance.Get();
                #endregion
                tb_siGroupNo.Text = thisInsurance.vins_sgroup.Get();
                tb_siPlanCode.Text = thisInsurance.vins_splancode.Get();
                tb_siPolicyNo.Text = thisInsurance.vins_spolocy.Get();
                tb_siLastName.Text = thisInsurance.vins_slname.Get();
                tb_siFirstName.Text = thisInsurance.vins_sfname.Get();
                tb_siMI.Text = thisInsurance.vins_smi.Get();
                #region Secondary Relationship
                bt = thisInsurance.vins_srelationship.Get();
                if (bt == null)
                    mcb_siRelationship.SelectedIndex = -1;
                else
                    mcb_siRelationship.SelectedValue = thisInsurance.vins_srelationship.Get();
                #endregion
            }
        }

        private void validating_Sample(object sender, CancelEventArgs e)
        {
            if (tb_LabNo.Text != String.Empty)
                if (tb_LabNo.Text.ToUpper() == "<AUTO>")
                    return;
        }

        /// <summary>
        /// "&lt;AUTO&gt;" in any letter case skips the duplicate check.
        /// </summary>
        private void LabNo_Validating(object sender, CancelEventArgs e)
        {
            if (tb_LabNo.Text.ToUpper() == "<AUTO>")
                return;

            // A duplicate number is rejected unless it is the loaded sample's own stored number. An
            // existing sample's own number would match itself.
            if (ph.accnoExists(tb_LabNo.Text))
                if (thisSample == null || thisSample.s_accno.Get() != tb_LabNo.Text)
                {
                    MessageBox.Show(String.Format("{0} Already exists. choose a new Accession Number", tb_LabNo.Text), "Warning");
                    e.Cancel = true;
                }
        }

        /// <summary>
        /// The guard on sampleInitialize keeps programmatic fills from marking the sample as
        /// edited. A real edit moves an Unchanged sample to New so the save picks it up.
        /// </summary>
        private void gb_Sample_TextChanged(object sender, EventArgs e)
        {
            if (sampleInitialize)
                return;
            if (thisSample == null)
                return;
            if (thisSample.status == eStatus.Unchanged)
                thisSample.status = eStatus.New;
        }



        private void SaveSample_Click(object sender, EventArgs e)
        {
            saveAll();
        }

        /// <summary>
        /// A new blank sample is started only when the save passed validation, so a failed save
        /// leaves the user's entries on screen.
        /// </summary>
        private void SampleSaveAndNew_Click(object sender, EventArgs e)
        {
            if (saveAll() == "failvalidate")
                return;
            createNewSample();
        }

        /// <summary>
        /// The character is uppercased first so one range check covers both cases. Codes 48–57 are
        /// digits and 65–90 are letters. Any of these opens the selector instead of being typed,
        /// Enter passes through, and every other key is swallowed, so the box can only be changed
        /// through the selector.
        /// </summary>
        private void tb_CopyTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            string key = e.KeyChar.ToString().ToUpper();
            char c = Convert.ToChar(key);

            if ((c >= 48 && c <= 57) || (c >= 65 && c <= 90))
            {
                selectDocs();
                e.Handled = true;
                return;
            }

            if (c == '\r') return;

            e.Handled = true;
        }

        /// <summary>
        /// The selector gets the current copy-to list and returns the edited list, which replaces
        /// the sample's list. The box is then rebuilt from entries not marked Deleted and joined
        /// with "; ", e.g. "Smith; Jones".
        /// </summary>
        private void selectDocs()
        {

            CommonLib.PhysicianSelector p = new CommonLib.PhysicianSelector(thisSample.copyTo, tb_CopyTo);
            p.ShowDialog();
            thisSample.copyTo = p.SelectedDocs;

            tb_CopyTo.Text = string.Empty;
            foreach (DOCSELECT d in thisSample.copyTo)
            {
                if (d.status != eStatus.Deleted)
                    if (tb_CopyTo.Text == string.Empty)
                        tb_CopyTo.Text = d.doc_name;
                    else
                        tb_CopyTo.Text = string.Format("{0}; {1}", tb_CopyTo.Text, d.doc_name);
            }
        }

        /// <summary>
        /// F3 is a second way to open the selector. Backspace, Delete and the arrow keys are
        /// suppressed so the text cannot be edited by hand.
        /// </summary>
        private void tb_CopyTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                selectDocs();
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Delete)
                e.SuppressKeyPress = true;
        }

        /// <summary>
        /// sampleInitialize is held true while the controls are cleared and defaults applied, so
        /// the TextChanged handler ignores these changes. Ordered-by and created-by are set to the
        /// current user and the create time to now.
        /// </summary>
        private void initializeSampleControls()
        {

            sampleInitialize = true;
            clearGroupControls(gb_Sample);

            foreach (xLabShared.Defaults.fields f in defaults.sampleDefaults)
                setAttributes(f, gb_Sample);

            mcb_OrderedBy.SelectedValue = globalData.mUID;
            tb_dtcreate.Text = dth.ReturnCurrentDateTime();
            mcb_ByCreate.SelectedValue = globalData.mUID;

            sampleInitialize = false;
        }

        /// <summary>
        /// Copies the sample controls into thisSample. Each date is combined from its separate date
        /// and time boxes through dth.returnDT. Create time and creator come from the clock and the
        /// current user, not from the controls.
        /// </summary>
        private void setSampleClass()
        {
            if (thisSample.status == eStatus.Unchanged)
                thisSample.status = eStatus.New;

            thisSample.s_accno.Set(tb_LabNo.Text);
            thisSample.s_dtcreate.Set(DateTime.Now);
            thisSample.s_bycreated.Set(globalData.mUID);
            thisSample.s_dtordered.Set(dth.returnDT(mtb_OrderedDate.Text, mtb_OrderedTime.Text));

            // Unselected people, physician and location combos store null, but unselected volume
            // units store an empty string.
            if (mcb_OrderedBy.SelectedIndex == -1)
                thisSample.s_byordered.Set(null);
            else
                thisSample.s_byordered.Set(mcb_OrderedBy.SelectedValue);

            thisSample.s_dtcollected.Set(dth.returnDT(mtb_CollectedDate.Text, mtb_CollectedTime.Text));

            // The collected flag is always stored as true, whatever the checkbox shows, and
            // populateSample likewise always ticks it.
            thisSample.s_collected.Set(true);

            if (mcb_CollectedBy.SelectedIndex == -1)
                thisSample.s_bycollected.Set(null);
            else
                thisSample.s_bycollected.Set(mcb_CollectedBy.SelectedValue);

            thisSample.s_dtreceived.Set(dth.returnDT(mtb_ReceivedDate.Text, mtb_ReceivedTime.Text));

            if (mcb_ReceivedBy.SelectedIndex == -1)
                thisSample.s_byreceived.Set(null);
            else
                thisSample.s_byreceived.Set(mcb_ReceivedBy.SelectedValue);

            thisSample.s_fasting.Set(ckb_Fasting.Checked);
            thisSample.s_fastinghrs.Set(tb_FastingHrs.Text);

            if (mcb_Physician.SelectedIndex == -1)
                thisSample.s_orderphysician.Set(null);
            else
                thisSample.s_orderphysician.Set(mcb_Physician.SelectedValue);

            if (mcb_Location.SelectedIndex == -1)
                thisSample.s_orderlocation.Set(null);
            else
                thisSample.s_orderlocation.Set(mcb_Location.SelectedValue);

            thisSample.s_visit.Set(thisVisit.v_id.Get());

            if (mcb_VolumeUnits.SelectedIndex == -1)
                thisSample.s_volunit.Set("");
            else
                thisSample.s_volunit.Set(mcb_VolumeUnits.SelectedValue);


            thisSample.s_vol.Set(tb_Volume.Text);

            thisSample.s_comments.Set(rtb_SampleComments.Text);
        }

        private void populateSample(Sample localSample)
        {
            // The flag is set for the whole fill so none of these control changes marks the sample
            // as edited. It is cleared at the end.
            sampleInitialize = true;
            // The first fields are read from localSample, and the fields from the ordered date
            // onward are read from thisSample.
            tb_LabNo.Text = localSample.s_accno.Get();
            tb_dtcreate.Text = dth.convertdbDate2str(localSample.s_dtcreate.Get());

            ckb_Fasting.Checked = localSample.s_fasting.Get();
            tb_FastingHrs.Text = localSample.s_fastinghrs.Get().ToString();

            tb_Volume.Text = localSample.s_vol.Get().ToString();
            if (localSample.s_volunit.Get() == null)
                mcb_VolumeUnits.SelectedIndex = -1;
            else
                mcb_VolumeUnits.SelectedValue = localSample.s_volunit.Get();

            mtb_OrderedDate.Text = dth.convertdbDate2str(thisSample.s_dtordered.Get());
            mtb_OrderedTime.Text = dth.convertdbTime2str(thisSample.s_dtordered.Get(), false);

            if (thisSample.s_byordered.Get() == null)
                mcb_OrderedBy.SelectedIndex = -1;
            else
                mcb_OrderedBy.SelectedValue = thisSample.s_byordered.Get();

            ckb_Collected.Checked = true;
            mtb_CollectedDate.Text = dth.convertdbDate2str(thisSample.s_dtcollected.Get());
            mtb_CollectedTime.Text = dth.convertdbTime2str(thisSample.s_dtcollected.Get(), false);

            if (thisSample.s_bycollected.Get() == null)
                mcb_CollectedBy.SelectedIndex = -1;
            else
                mcb_CollectedBy.SelectedValue = thisSample.s_bycollected.Get();


            mtb_ReceivedDate.Text = dth.convertdbDate2str(thisSample.s_dtreceived.Get());
            mtb_ReceivedTime.Text = dth.convertdbTime2str(thisSample.s_dtreceived.Get(), false);

            if (thisSample.s_byreceived.Get() == null)
                mcb_ReceivedBy.SelectedIndex = -1;
            else
                mcb_ReceivedBy.SelectedValue = thisSample.s_byreceived.Get();

            if (thisSample.s_orderphysician.Get() == null)
                mcb_Physician.SelectedIndex = -1;
            else
                mcb_Physician.SelectedValue = thisSample.s_orderphysician.Get();

            if (thisSample.s_orderlocation.Get() == null)
                mcb_Location.SelectedIndex = -1;
            else
                mcb_Location.SelectedValue = thisSample.s_orderlocation.Get();
            rtb_SampleComments.Text = thisSample.s_comments.Get();

            sampleInitialize = false;
        }

        /// <summary>
        /// Lists every copy-to entry, including ones marked Deleted, joined with ";" and no space.
        /// selectDocs filters out deleted entries and uses "; ".
        /// </summary>
        private void populateCopyTo(Sample thisSample)
        {
            tb_CopyTo.Text = string.Empty;
            foreach (DOCSELECT d in thisSample.copyTo)
            {
                if (tb_CopyTo.Text == string.Empty)
                    tb_CopyTo.Text = d.doc_name;
                else
                    tb_CopyTo.Text = string.Format("{0};{1}", tb_CopyTo.Text, d.doc_name);
            }
        }

        private void getTestSelectionDT(MySQLHelper dbSQL)
        {
            string sqlTests = string.Empty;
            // The query checks information_schema for a table named xoets in the xlab schema. With
            // no such table, every test with a primary container is listed alphabetically by code.
            // With the table, its layout order is used instead.
            if (dbSQL.getScalarInt("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'xlab' AND table_name = 'xoets'") == 0)
            {
                sqlTests = "SELECT ts_id,ts_code,ts_name,ts_note,cs_notes, x_wid " +
                                 "FROM teststatic " +
                                 "LEFT JOIN containerstatic ON cs_id = ts_primarycontainer " +
                                 "LEFT JOIN xref_wstotest ON x_testid = ts_id " +
                                 "WHERE ts_primarycontainer = cs_id GROUP BY ts_code ORDER BY ts_code";
                dtTests = dbSQL.dtQuery(sqlTests);
            }
            else
            {
                sqlTests = "SELECT ts_id,ts_code,ts_name,ts_note,cs_notes, x_wid, xoe_order " +
                                  "FROM xoets " +
                                  "LEFT JOIN teststatic ON ts_code = xoe_tscode " +
                                  "LEFT JOIN containerstatic ON cs_id = ts_primarycontainer  " +
                                  "LEFT JOIN xref_wstotest ON x_testid = ts_id  " +
                                  "ORDER BY xoe_order ";
                System.Data.DataTable sourceDT = new DataTable();
                sourceDT = dbSQL.dtQuery(sqlTests);
                // The last row of the ordered result carries the highest xoe_order, so maxpos is
                // one more than that. An empty result has no last row.
                int maxpos = Convert.ToInt32(sourceDT.Rows[sourceDT.Rows.Count - 1]["xoe_order"]) + 1;
                // Clone copies only the columns, giving an empty table to fill position by
                // position.
                dtTests = sourceDT.Clone();
                // One row is built per position from 0 to maxpos-1. A position with no test gets a
                // blank row so the grid keeps a gap there. Example: orders 0, 1 and 3 give maxpos
                // 4 and rows test0, test1, blank, test3. If two tests share a position, only the
                // first found is used.
                for (int x = 0; x < maxpos; x++)
                {
                    DataRow newRow = dtTests.NewRow();
                    newRow["ts_id"] = DBNull.Value;
                    newRow["ts_code"] = string.Empty;
                    newRow["ts_name"] = string.Empty;
                    newRow["ts_note"] = string.Empty;
                    newRow["cs_notes"] = string.Empty;
                    newRow["x_wid"] = DBNull.Value;
                    newRow["xoe_order"] = DBNull.Value;
                    DataRow[] f = sourceDT.Select(string.Format("xoe_order = {0}", x));
                    if (f.Length == 0)
                        dtTests.Rows.Add(newRow);
                    else
                        dtTests.Rows.Add(f[0].ItemArray);
                }

            }

            // Selected starts false and New starts true. MouseUp reads Selected to choose between
            // selecting and deselecting.
            DataColumn c = new DataColumn("Selected", typeof(bool));
            c.DefaultValue = false;
            dtTests.Columns.Add(c);

            c = new DataColumn("New", typeof(bool));
            c.DefaultValue = true;
            dtTests.Columns.Add(c);

            // Keep in case need to refresh.
            fg_Request.Cols.Count = 2;
            // Resets the grid to a header row and one data column beside the hidden column 0
            // before the first layout.
            fg_Request.Rows.Count = 1;
            fg_Request.Cols[0].Visible = false;

            // dtRepeat is the untouched master list. Each call to initializeTestSelection copies
            // it back into dtTests, which clears all selections.
            dtRepeat = dtTests.Copy();

            initializeTestSelection();
            // Hanlde selection of tests from FlexGrid

        }

        /// <summary>
        /// The handlers are removed before the rebuild and added again at the end, so repeated
        /// calls never leave them attached twice and no click is handled while the grid is half
        /// built.
        /// </summary>
        private void initializeTestSelection()
        {

            fg_Request.MouseMove -= new MouseEventHandler(fg_Request_MouseMove);
            fg_Request.MouseUp -= new MouseEventHandler(fg_Request_MouseUp);

            int colPos = 1;
            int colPosNum = 0;
            dtTests = dtRepeat.Copy();
            fg_Request.Rows.Count = 1;
            fg_Request.Cols.Count = 2;
            // Fills the grid column by column, 16 tests per column in rows 1–16. Trace: tests 0–15
            // each add a row, and test 15 also pushes colPosNum to 17. Test 16 then adds column 2
            // and restarts at row 1. Test 17 goes to row 2 of column 2, and so on. A list with 16
            // or fewer tests stays in column 1.
            for (int t = 0; t < dtTests.Rows.Count; t++)
            {
                if (fg_Request.Rows.Count < 17)
                {
                    fg_Request.Rows.Add(1);
                    colPosNum++;
                }
                else
                    if (colPosNum == 17)     // A new column needs to be added
                    {
                        fg_Request.Cols.Add(1);
                        colPos++;
                        colPosNum = 1;
                    }

                // The cell shows the test code. Its user data holds the name, note and container
                // notes on separate lines.
                fg_Request[colPosNum, colPos] = dtTests.Rows[t]["ts_code"].ToString();
                string strNotes = string.Format("{0}\n{1}\n{2}", dtTests.Rows[t]["ts_name"].ToString(), dtTests.Rows[t]["ts_note"].ToString(), dtTests.Rows[t]["cs_notes"].ToString());
                // A test with no workstation link gets the NoWorklist style and a note saying so,
                // and MouseUp ignores clicks on it. Other tests are styled by their Selected
                // value.
                if (dtTests.Rows[t]["x_wid"].Equals(DBNull.Value))
                {
                    fg_Request.SetCellStyle(colPosNum, colPos, csNoWorklist);
                    strNotes = string.Format("{0} \n Test is not assigned to any Workstation", strNotes);
                }
                else
                {
                    if (dtTests.Rows[t]["Selected"].Equals(true))
                        fg_Request.SetCellStyle(colPosNum, colPos, csSelected);
                    else
                        fg_Request.SetCellStyle(colPosNum, colPos, csNotSelected);
                }

                fg_Request.SetUserData(colPosNum, colPos, strNotes);
                // Once all 16 rows exist, the position advances here, since the row-adding branch
                // above no longer runs.
                if (fg_Request.Rows.Count == 17)
                    colPosNum++;

            }

            fg_Request.AllowEditing = false;
            fg_Request.MouseMove += new MouseEventHandler(fg_Request_MouseMove);
            fg_Request.MouseUp += new MouseEventHandler(fg_Request_MouseUp);
        }

        /// <summary>
        /// Clicks on the header row, the hidden column or outside the grid are ignored.
        /// </summary>
        private void fg_Request_MouseUp(object sender, MouseEventArgs e)
        {
            int r1 = fg_Request.MouseRow;
            int c1 = fg_Request.MouseCol;

            if ((r1 < 1 || c1 < 1) || (r1 > fg_Request.Rows.Count - 1 || c1 > fg_Request.Cols.Count - 1))
                return;
            // get the datatable row either in which the grid index is based
            // The datatable row order is same as the F4 order? Has to be for this this to work
            int dtPos = ((c1 - 1) * (fg_Request.Rows.Count - 1)) + (r1 - 1);
            if (dtPos >= dtTests.Rows.Count || fg_Request.GetCellStyle(r1, c1) == null)
                return;

            // Cannot deselect or select, but it can be validated, queued, etc
            if (fg_Request.GetCellStyle(r1, c1).Name == "NoWorklist")
                return;

            // A selected test is deselected and an unselected one is selected, both by ts_id. When
            // deselectTest refuses, the message shows ph.removestate as the reason and Selected is
            // set back to true.
            if ((bool)dtTests.Rows[dtPos]["Selected"] == true)
            {   // User has selected a test to deselect it
                if (!deselectTest(Convert.ToInt32(dtTests.Rows[dtPos]["ts_id"])))
                {
                    MessageBox.Show(string.Format("{0} has been {1}.\nCannot remove", dtTests.Rows[dtPos]["ts_name"].ToString(), ph.removestate));
                    dtTests.Rows[dtPos]["Selected"] = true;
                    return;
                }
            }
            else // else select the test
                selectTest(Convert.ToInt32(dtTests.Rows[dtPos]["ts_id"]));

            // Redraw is turned back on after the select or deselect so the grid repaints with any
            // style changes those calls made.
            fg_Request.Redraw = true;

        }


    }







}
