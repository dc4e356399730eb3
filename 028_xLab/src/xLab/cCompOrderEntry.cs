/*
 * Backs the patient, visit and sample part of an order-entry control. A patient is loaded under a
 * record lock into the form. A visit and then a sample are picked or created under that patient,
 * and control values are copied back into the Visit, VisitInsurance and Sample objects that
 * saveAll persists. The shared fields thisPatient, thisVisit and thisSample must be filled in that
 * order, because each selector reads the one before it. The flags sampleInitialize and newSample
 * change how the sample change handler and setSampleClass behave while controls are being filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using prineTia.Framework;
using Timer = System.Windows.Forms.Timer;

namespace xLab
{
    public partial class cCompOrderEntry : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Reads the patient through ph.readPatientLock and fills every patient control from its
        /// fields. Returns false without filling anything when the lock is held elsewhere or no
        /// patient comes back. On success it also reveals the sample and save buttons and returns
        /// true.
        /// </summary>
        private bool populatePatient(string mrn)
        {         
            patientInitialize = true;

            thisPatient = ph.readPatientLock(mrn, out oPatientLock);
            // Any lock status other than locked is treated as held by someone else. The warning
            // names that user by looking up lockedby through UserHelper, and the patient controls
            // are then reset.
            if (oPatientLock.lockstatus != LockStatus.locked)
            {
                UserHelper uh = new UserHelper();
                MessageBox.Show(String.Format("{0} is currently being edited by {1}, Try again later"
                                            , mrn, uh.readUserName(oPatientLock.lockedby.Get())), "Warning");

                initializePatientControls();
                return false;
            }
            // The lock check runs first, so this branch is reached only when the lock was granted
            // but no patient object was returned.
            if (thisPatient == null)
            {
                return false;
            }
            tb_MRN.Text = thisPatient.pt_mrn.Get();
            tb_Addr1.Text = thisPatient.pt_addr1.Get();
            tb_Addr2.Text = thisPatient.pt_addr2.Get();
            tb_city.Text = thisPatient.pt_city.Get();
            tb_city2.Text = thisPatient.pt_city2.Get();
            tb_state.Text = thisPatient.pt_state.Get();
            mtb_zip.Text = thisPatient.pt_zip.Get();
            tb_country.Text = thisPatient.pt_country.Get();
            mtb_dob.Text = dth.convertdbDate2str(thisPatient.pt_dob.Get());
            mtb_tob.Text = dth.convertdbTime2str(thisPatient.pt_tob.Get());
            mcb_Sex.SelectedValue = thisPatient.pt_sex.Get();
            mtb_ssn.Text = thisPatient.pt_ssn.Get();
            tb_MaidenName.Text = thisPatient.pt_maidenname.Get();
            tb_Lname.Text = thisPatient.pt_lname.Get();
            tb_Fname.Text = thisPatient.pt_fname.Get();
            tb_Middle.Text = thisPatient.pt_mi.Get();
            // A null race clears the selection with index -1 instead of assigning null to
            // SelectedValue; species, location and physician below follow the same pattern.
            if (thisPatient.pt_race.Get() == null)
            { mcb_race.SelectedIndex = -1; }
            else
            {
                mcb_race.SelectedValue = thisPatient.pt_race.Get(); 
            }
            if (thisPatient.pt_species.Get() == null)
            { mcb_Species.SelectedIndex = -1; }
            else
            {
                mcb_Species.SelectedValue = thisPatient.pt_species.Get();
            }
            // When a primary location exists, it is shown and also passed to pcb_Doc.Filter before
            // the physician is set further down, so the physician is chosen after that filter
            // call.
            if (thisPatient.pt_primarylocation.Get() == null)
            {
                lcb_Ploc.SelectedIndex = -1;
            }
            else
            {
                lcb_Ploc.SetDisplayMember((int)thisPatient.pt_primarylocation.Get());
                pcb_Doc.Filter((int)thisPatient.pt_primarylocation.Get());
            }
            if (thisPatient.pt_primaryphysician.Get() == null)
            { pcb_Doc.SelectedIndex = -1; }
            else
            {
                pcb_Doc.SetDisplayMember((int)thisPatient.pt_primaryphysician.Get());
            }
            mtb_hphone.Text = thisPatient.pt_hphone.Get();
            mtb_wphone.Text = thisPatient.pt_wphone.Get();
            mtb_cell.Text = thisPatient.pt_cell.Get();
            tb_Email.Text = thisPatient.pt_email.Get();
            rtb_comments.Text = thisPatient.pt_comments.Get();
            tb_PlacerMrn.Text = thisPatient.pt_placermrn.Get();
            btn_AddSample.Visible = true;
            btn_PatientSave.Visible = true;
            btn_PatientSaveAndNew.Visible = true;
            // For an MRN of 1001 this reads "EDITING: MRN 1001, Patient " followed by first and
            // last name separated by a space.
            lbl_UserFeedback.Text = string.Format("EDITING: MRN {0}, Patient {1} {2}"
                                                , thisPatient.pt_mrn.Get()
                                                , thisPatient.pt_fname.Get()
                                                , thisPatient.pt_lname.Get());
            lbl_UserFeedback.Visible = true;
            // patientInitialize is cleared only on this successful path; the early returns above
            // leave it true.
            patientInitialize = false;
            return true;
        }
        /// <summary>
        /// Keeps asking until a visit is chosen or the user answers No, which returns false. It
        /// then creates a sample under that visit, shows the sample, request and panel areas, and
        /// switches to the sample tab with focus on the lab number box.
        /// </summary>
        private bool addSample()
        {
            bool doWhile = true;
            while (doWhile)
            {
                // selectVisit returns false only when a patient with more than one visit closes
                // the picker without choosing, so only that case reaches the retry prompt.
                if (!selectVisit("Select Visit to add Sample to"))
                {
                    if (MessageBox.Show("You have not selected a Visit to which to add a new Sample. Try again?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    doWhile = false;
                }
            }
            createNewSample();
            gb_Sample.Visible = true;
            fg_Request.Visible = true;
            fg_Panels.Visible = true;
            btn_repeat.Visible = true;
            tabContol_OrderEntry.SelectedTab = tab_Sample;
            tb_LabNo.Focus();
            // The flag is raised after createNewSample has already run; setSampleClass reads it on
            // later calls to stamp the creation time and creating user.
            newSample = true;
            return true;
        }
        /// <summary>
        /// Resolves thisVisit in four cases. No current visit and no visits creates one through
        /// ph.addNewVisit and loads the cleared control values into it. No current visit and more
        /// than one opens a picker. A visit already set is kept as is. Otherwise the single visit,
        /// visits[0], is loaded into the controls.
        /// </summary>
        private bool selectVisit(string  prompt)
        {
            if ((thisVisit == null) && (thisPatient.visits.Count == 0))
                {
                    thisVisit =  ph.addNewVisit(thisPatient);
                    initializeVisitControls();
                setVisitClass();
                return true;
                }

            if ((thisVisit == null) && (thisPatient.visits.Count > 1))
            {
                // Single quotes in the MRN are doubled so they stay inside the SQL string literal,
                // and a null MRN becomes an empty string, giving a query that matches on an empty
                // MRN.
                string sql = string.Format("Select v_id As Visit, v_dtadmit as 'Admit Date' From visit Where v_ptmrn = '{0}'"
                                          , (thisPatient.pt_mrn.Get() ?? string.Empty).Replace("'", "''"));
                FindPopUp fpu = new FindPopUp(sql, prompt, currentTab);
                fpu.ShowDialog();

                if (fpu.Selected == null) { return false; }


                DataRow vdr = fpu.Selected;
                // The picked row's Visit column is compared as a string with each visit's v_id,
                // and List.Find returns the first match.
                thisVisit = thisPatient.visits.Find(v => v.v_id.Get() == vdr["Visit"].ToString());
                populateVisit(thisVisit);
                return true;
            }

            // An already selected visit returns true without refreshing the visit controls.
            if (thisVisit != null) { return true; }
                thisVisit = thisPatient.visits[0];
                populateVisit(thisVisit);
                return true;
        }
        /// <summary>
        /// Same case split as selectVisit, applied to thisVisit.samples, so thisVisit must already
        /// be set. When an existing sample is chosen, its cups are read before its requests and
        /// panels are filled.
        /// </summary>
        private bool selectSample(string prompt)
        {
            if ((thisSample == null) && (thisVisit.samples.Count == 0))
            {
                thisSample = ph.addNewSample(thisVisit);
                initializeSampleControls();
                setSampleClass();
                return true;
            }


            if ((thisSample == null) && (thisVisit.samples.Count > 1))
            {
                // Builds an in-memory table for the picker, one row per sample, holding its id,
                // accession number, collection time and a list of test codes.
                DataTable dtSamples = new DataTable();
                dtSamples.Columns.Add("s_id", typeof(int));
                dtSamples.Columns.Add("Accession", typeof(string));
                dtSamples.Columns.Add("Collected", typeof(string));
                dtSamples.Columns.Add("Tests", typeof(string));
                foreach (Sample s in thisVisit.samples)
                {
                    DataRow dr = dtSamples.NewRow();
                    dr["s_id"] = s.s_id.Get();
                    dr["Accession"] = s.s_accno.Get();
                    dr["Collected"] = s.s_dtcollected.Get();
                    string tests = string.Empty;
                    foreach (Order o in s.orders)
                    {
                        if (tests == string.Empty)
                        {
                            // Each order's test id is converted to int and looked up with
                            // th.readTest. For two orders with codes A1 and B2 the Tests cell
                            // becomes "[A1] [B2]".
                            tests = string.Format("[{0}]", th.readTest(Convert.ToInt32(o.o_testid.Get())).ts_code.ToString());
                        }
                        else
                        {
                            tests = String.Format("{0} [{1}]", tests, th.readTest(Convert.ToInt32(o.o_testid.Get())).ts_code.ToString());
                        }
                    }
                    dr["Tests"] = tests;
                    dtSamples.Rows.Add(dr);
                }
                FindPopUp fpu = new FindPopUp(dtSamples, prompt, currentTab, FindPopUp.LookupType.Sample);
                fpu.ShowDialog();
                if (fpu.Selected == null) { return false; }


                DataRow sdr = fpu.Selected;
                // The choice is mapped back by accession number rather than s_id, so with
                // duplicate accession numbers the first sample in the list wins.
                thisSample = thisVisit.samples.Find(s => s.s_accno.Get() == sdr["Accession"].ToString());
                populateSample(thisSample);
                ph.readCups4Sample(thisSample);
                populateRequests(thisSample);
                populatePanels(thisSample);
                return true;
            }

            if (thisSample != null) {  return true; }
            thisSample = thisVisit.samples[0];
            populateSample(thisSample);
            ph.readCups4Sample(thisSample);
            populateRequests(thisSample);
            populatePanels(thisSample);
            return true;
        }
        /// <summary>
        /// Adds a fresh sample to thisVisit, resets the sample controls to their defaults and
        /// copies them into it, and clears test and panel selection. For a patient not in CREATE
        /// status it then carries medications and diagnosis codes forward from an earlier sample,
        /// shows the result, and snapshots it.
        /// </summary>
        private void createNewSample()
        {
            thisSample =  ph.addNewSample(thisVisit);
            lbl_sampaction.Text = "New Sample";
            lbl_sampaction.Visible = true;
            initializeSampleControls();
            setSampleClass();

            initializeTestSelection();
            initializePanelSelection();


            if (thisPatient.status != eStatus.CREATE)
            {
                // These lists are read through ph rather than taken from thisPatient.visits; only
                // the first visit returned and that visit's first sample are used as the
                // carry-forward source.
                List<Visit> visits = ph.readVisits(thisPatient.pt_mrn.Get());
                if (visits.Count != 0)
                {
                    List<Sample> samples = ph.readSamplesByVisit(visits[0]);
                    if (samples.Count != 0)
                    {
                        thisParms = sysparms.getParms(sysparms.SysMedCarryForward);
                        // A missing SysMedCarryForward parameter is treated the same as one set to
                        // true, so medications are carried forward unless the parameter exists and
                        // is false.
                        if (thisParms == null || thisParms.sys_bool.Get())
                        {
                            foreach (xLabShared.SampleDrugs thisMed in samples[0].sampleMeds) // also copy the meds
                            {
                                thisSample.sampleMeds.Add(thisMed);
                            }
                        }
                        // Each code goes into the first empty box in the order P1, P2, S1, S2, T1,
                        // T2. With three codes, P1, P2 and S1 are filled; a seventh code and
                        // beyond is dropped, and boxes already holding text are not overwritten.
                        foreach (ICD d in samples[0].ICDlist)
                        {
                            if (tb_DG1_P1.Text == string.Empty) { tb_DG1_P1.Text = d.icd_code.Get(); }
                            else if (tb_DG1_P2.Text == string.Empty) { tb_DG1_P2.Text = d.icd_code.Get(); }
                            else if (tb_DG1_S1.Text == string.Empty) { tb_DG1_S1.Text = d.icd_code.Get(); }
                            else if (tb_DG1_S2.Text == string.Empty) { tb_DG1_S2.Text = d.icd_code.Get(); }
                            else if (tb_DG1_T1.Text == string.Empty) { tb_DG1_T1.Text = d.icd_code.Get(); }
                            else if (tb_DG1_T2.Text == string.Empty) { tb_DG1_T2.Text = d.icd_code.Get(); }
                        }
                    }
                }
            }
            populateSample(thisSample);
            // The snapshot is taken after the carried-forward meds and codes are shown, so it
            // already includes them.
            origionalSample = thisSample.Clone();
            // When the repeat button's caption equals REPEATOFF, every row of dtTests with
            // Selected true is ordered again on the new sample by its ts_id.
            if (btn_repeat.Text == REPEATOFF)
            {
                DataRow[] drs = dtTests.Select("Selected = true");
                foreach (DataRow dr in drs)
                {
                    ph.addSampleOrder(thisSample, Convert.ToInt32(dr["ts_id"]));
                }
            }
        }
        /// <summary>
        /// saveAll reports failure only through the string "failvalidate"; any other return counts
        /// as success, after which the MRN box is refreshed from thisPatient.
        /// </summary>
        private bool savePatient()
        {
            string rtn = saveAll();
            if (rtn == "failvalidate") { return false; }
            tb_MRN.Text = thisPatient.pt_mrn.Get();
            return true;
        }
        /// <summary>
        /// Clears the visit, guarantor and both insurance groups, then passes every visit default
        /// field to setAttributes once for each of the four groups.
        /// </summary>
        private void initializeVisitControls()
        {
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
        /// <summary>
        /// Copies the visit and insurance controls into thisVisit. A NOCHANGE visit is moved to
        /// UPDATE, while other statuses such as CREATE are left alone. Missing insurance is created
        /// and filled, and it is assigned back to the visit in both cases.
        /// </summary>
        private void setVisitClass()
        {
            thisVisit.v_placerVisit.Set(tb_PlacerID.Text);
            thisVisit.v_id.Set(tb_VisitId.Text);
            DateTime dateTime = mtb_dtadmit.ToDateTime(m_DateTimeInfo);
            thisVisit.v_dtadmit.Set(dateTime);
            // No visit type selected is stored as -1, the value populateVisit treats as empty.
            if (mcb_v_type.SelectedIndex == -1)
            {
                thisVisit.v_type.Set(-1);
            }
            else
            {
                thisVisit.v_type.Set(mcb_v_type.SelectedValue);
            }
            thisVisit.v_emr.Set(tb_emr.Text);
            thisVisit.v_room.Set(tb_room.Text);
            thisVisit.v_ward.Set(tb_ward.Text);
            thisVisit.v_ptmrn.Set(thisPatient.pt_mrn.Get());
            // With no billing type selected the previous value in the object is kept rather than
            // cleared.
            if (mcb_BillingType.SelectedIndex != -1)
            {
                thisVisit.v_billtype.Set(mcb_BillingType.SelectedValue);
            }
            thisVisit.v_height.Set(tb_height.Text);
            thisVisit.v_weight.Set(tb_Weight.Text);
            // Unit combos store their selected item, or null when nothing is chosen; populateVisit
            // lower-cases the stored value before selecting it again.
            if (cb_HeightUnits.SelectedIndex == -1)
            {
                thisVisit.v_heightunits.Set(null);
            }
            else
            {
                thisVisit.v_heightunits.Set(cb_HeightUnits.SelectedItem);
            }
            if (cb_WeightUnits.SelectedIndex == -1)
            {
                thisVisit.v_weightunits.Set(null);
            }
            else
            {
                thisVisit.v_weightunits.Set(cb_WeightUnits.SelectedItem);
            }

            if (thisVisit.status == eStatus.NOCHANGE) { thisVisit.status = eStatus.UPDATE; }



            VisitInsurance thisInsurance = thisVisit.insurance;
            
            // Existing insurance is refilled and moved from NOCHANGE to UPDATE; a new
            // VisitInsurance keeps whatever status it is constructed with.
            if (thisInsurance != null)
            {
                setVisitInsClass(thisInsurance);
                if (thisInsurance.status == eStatus.NOCHANGE) { thisInsurance.status = eStatus.UPDATE; }
            }
            else
            {
                thisInsurance = new VisitInsurance();
                setVisitInsClass(thisInsurance);
            }
            thisVisit.insurance = thisInsurance;

        }
        /// <summary>
        /// Writes the guarantor, primary and secondary insurance controls into the given record;
        /// combo values are passed as SelectedValue without an empty check.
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
        /// <summary>
        /// Visit fields are read from thisVisit while insurance comes from the localVisit argument;
        /// the callers here both pass thisVisit.
        /// </summary>
        private void populateVisit(Visit localVisit)
        {
            tb_VisitId.Text = thisVisit.v_id.Get();
            tb_PlacerID.Text = thisVisit.v_placerVisit.Get();
            mtb_dtadmit.Text = thisVisit.v_dtadmit.Get().ToDateTime(m_DateTimeInfo);
            tb_emr.Text = thisVisit.v_emr.Get();
            tb_ward.Text = thisVisit.v_ward.Get();
            tb_room.Text = thisVisit.v_room.Get();
            // Both -1 and null clear the type selection, matching the -1 that setVisitClass writes
            // for no selection.
            if ((thisVisit.v_type.Get() == -1) || (thisVisit.v_type.Get() == null))
            {
                mcb_v_type.SelectedIndex = -1;
            }
            else 
            { 
                mcb_v_type.SelectedValue = thisVisit.v_type.Get(); 
            }

            // The units are checked for null or an empty string, and the saved value is lower-cased to
            // match the combo items.
            if (string.IsNullOrEmpty(thisVisit.v_heightunits.Get()))
            {
                cb_HeightUnits.SelectedIndex = -1;
            }
            else
            {
                cb_HeightUnits.SelectedItem = thisVisit.v_heightunits.Get().ToLower();
            }
            tb_height.Text = thisVisit.v_height.Get().ToString();
            if (string.IsNullOrEmpty(thisVisit.v_weightunits.Get()))
            {
                cb_WeightUnits.SelectedIndex = -1;
            }
            else
            {
                cb_WeightUnits.SelectedItem = thisVisit.v_weightunits.Get().ToLower();
            }
            tb_Weight.Text = thisVisit.v_weight.Get().ToString();
            tb_ptmrn.Text = thisVisit.v_ptmrn.Get();
            if (thisVisit.v_billtype.Get() == null)
            {
                mcb_BillingType.SelectedIndex = -1;
            }
            else
            {
                mcb_BillingType.SelectedValue = thisVisit.v_billtype.Get();
            }

            //Lets deal with the insurance tab NOW!!
            VisitInsurance thisInsurance = localVisit.insurance;
            // Without insurance the insurance controls are left as they were; only
            // initializeVisitControls clears them.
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
                if (thisInsurance.vins_grelationship.Get() == null) { mcb_gRelationship.SelectedIndex = -1; }
                else { mcb_gRelationship.SelectedValue = thisInsurance.vins_grelationship.Get(); }
                ckb_WorkmansComp.Checked = thisInsurance.vins_workmanscomp.Get();
                if (thisInsurance.vins_pinsurance.Get() == null) { mcb_piInsurance.SelectedIndex = -1; }
                else { mcb_piInsurance.SelectedValue = thisInsurance.vins_pinsurance.Get(); }
                tb_piGroupNo.Text = thisInsurance.vins_pgroup.Get();
                tb_piPlanCode.Text = thisInsurance.vins_pplancode.Get();
                tb_piPolicyNo.Text = thisInsurance.vins_ppolicy.Get();
                tb_piLastName.Text = thisInsurance.vins_plname.Get();
                tb_piFirstName.Text = thisInsurance.vins_pfname.Get();
                tb_piMI.Text = thisInsurance.vins_pmi.Get();
                if (thisInsurance.vins_prelationship.Get() == null) { mcb_piRelationship.SelectedIndex = -1; }
                else { mcb_piRelationship.SelectedValue = thisInsurance.vins_prelationship.Get(); }
                if (thisInsurance.vins_sinsurance.Get() == null) { mcb_siInsurance.SelectedIndex = -1; }
                else { mcb_siInsurance.SelectedValue = thisInsurance.vins_sinsurance.Get(); }
                tb_siGroupNo.Text = thisInsurance.vins_sgroup.Get();
                tb_siPlanCode.Text = thisInsurance.vins_splancode.Get();
                tb_siPolicyNo.Text = thisInsurance.vins_spolocy.Get();
                tb_siLastName.Text = thisInsurance.vins_slname.Get();
                tb_siFirstName.Text = thisInsurance.vins_sfname.Get();
                tb_siMI.Text = thisInsurance.vins_smi.Get();
                if (thisInsurance.vins_srelationship.Get() == null) { mcb_siRelationship.SelectedIndex = -1; }
                else { mcb_siRelationship.SelectedValue = thisInsurance.vins_srelationship.Get(); }

            }
        }
        /// <summary>
        /// Only the lab number "&lt;AUTO&gt;", compared after upper-casing, reveals the save
        /// buttons; validation is never cancelled, so focus always moves on.
        /// </summary>
        private void validating_Sample(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tb_LabNo.Text != string.Empty)
            {
                if (tb_LabNo.Text.ToUpper() == "<AUTO>")
                { btn_SampleSave.Visible = true; btn_SampleSaveAndNew.Visible = true; }
            }

        }
        private void LabNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// Ignored while initializeSampleControls is running. With no sample yet it only reveals
        /// the save buttons; otherwise it moves a NOCHANGE sample to UPDATE.
        /// </summary>
        private void gb_Sample_TextChanged(object sender, System.EventArgs e)
        {
            if (sampleInitialize) { return; }

            if (thisSample == null)
            {
                btn_SampleSave.Visible = true;
                btn_SampleSaveAndNew.Visible = true;
                return;
            }
            if (thisSample.status == eStatus.NOCHANGE)
                { thisSample.status = eStatus.UPDATE; }
        }
        /// <summary>
        /// The result of saveAll is not checked here.
        /// </summary>
        private void SaveSample_Click(object sender, System.EventArgs e)
        {
            saveAll();
        }
        /// <summary>
        /// A new sample is started only when saveAll did not fail validation.
        /// </summary>
        private void SampleSaveAndNew_Click(object sender, System.EventArgs e)
        {
            if (saveAll() == "failvalidate") { return; }

            createNewSample();
        } 
        /// <summary>
        /// Makes the copy-to box pick-only. After upper-casing, digits and letters open the
        /// physician selector and are swallowed, Enter passes through, and every other key is
        /// swallowed. Typing 'a' becomes 'A', which is code 65, and opens the selector.
        /// </summary>
        private void tb_CopyTo_KeyPress(object sender, KeyPressEventArgs e)
        {

            string c = e.KeyChar.ToString().ToUpper();
            char k = Convert.ToChar(c);

            // 48 to 57 are the digit codes 0 to 9, and 65 to 90 the capital letters A to Z.
            if ((k >= 48 && k <= 57) || (k >= 65 && k <= 90))
            {
                selectDocs();
                e.Handled = true;                
            }

            // Enter is the only key this handler leaves unhandled; digits and letters were already
            // marked handled above.
            if (k == (char)Keys.Enter)
            { return; }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Hands the current copy-to list and the box to PhysicianSelector, replaces the list with
        /// its SelectedDocs, and rebuilds the box text. Entries marked DELETE are skipped, so two
        /// kept doctors named X and Y show as "X; Y".
        /// </summary>
        private void selectDocs()
        {
            CommonLib.PhysicianSelector ps = new CommonLib.PhysicianSelector(thisSample.copyTo, tb_CopyTo);
            ps.ShowDialog();
            thisSample.copyTo = ps.SelectedDocs;
            tb_CopyTo.Text = string.Empty;
            foreach (DOCSELECT d in thisSample.copyTo)
            {
                if (d.status != eStatus.DELETE)
                {
                    if (tb_CopyTo.Text == string.Empty)
                    {
                        tb_CopyTo.Text = d.doc_name;
                    }
                    else
                    {
                        tb_CopyTo.Text = string.Format("{0}; {1}", tb_CopyTo.Text, d.doc_name);
                    }

                }
            }
        }
        /// <summary>
        /// F3 also opens the selector. Backspace, Delete and the left and right arrows are
        /// suppressed, so the text cannot be edited in place and changes only through selectDocs.
        /// </summary>
        private void tb_CopyTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3) { selectDocs(); }
            if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Left) ||
                (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Delete))
            {
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Raises sampleInitialize so gb_Sample_TextChanged ignores changes while the sample and
        /// ICD groups are cleared, the medication grid is reset and defaults are applied.
        /// Ordered-by and created-by are set to the current user with the current time, and the
        /// save buttons are hidden before the flag is lowered.
        /// </summary>
        private void initializeSampleControls()
        {
            sampleInitialize = true;
            clearGroupControls(gb_Sample);
            clearGroupControls(gb_ICD);
            initFGMedications();
            foreach (xLabShared.Defaults.fields f in defaults.sampleDefaults)
            {
                setAttributes(f, gb_Sample);
            }

            mcb_OrderedBy.SelectedValue = globalData.mUID;
            tb_dtcreate.Text = dth.ReturnCurrentDateTime();
            mcb_ByCreate.SelectedValue = globalData.mUID;
            btn_SampleSave.Visible = false;
            btn_SampleSaveAndNew.Visible = false;
            sampleInitialize = false;
        }
        /// <summary>
        /// Copies the sample controls into thisSample, moving a NOCHANGE sample to UPDATE first.
        /// Each date is built from its masked date text plus its picker's time formatted with
        /// dth.getTimeFormat. Physician and location come from the ID column of the selected row,
        /// or null with no row.
        /// </summary>
        private void setSampleClass()
        {

            if (thisSample.status == eStatus.NOCHANGE)
            { thisSample.status = eStatus.UPDATE; }
            thisSample.s_accno.Set(tb_LabNo.Text);
            thisSample.s_placersample.Set(tb_Placer.Text);
            if (newSample)
            {
                thisSample.s_dtcreate.Set(DateTime.Now);
                thisSample.s_bycreated.Set(globalData.mUID);
            }
            thisSample.s_dtordered.Set(dth.returnDT(mtb_OrderedDate.Text,
                                                            dtp_OrderedTime.Value.ToString(dth.getTimeFormat())));

            if (mcb_OrderedBy.SelectedIndex == -1)
            {
                thisSample.s_byordered.Set(null);
            }
            else
            {
                thisSample.s_byordered.Set(mcb_OrderedBy.SelectedValue);
            }
            thisSample.s_dtcollected.Set(dth.returnDT(mtb_CollectedDate.Text,
                                                            dtp_CollectedTime.Value.ToString(dth.getTimeFormat())));
            
                
                
            thisSample.s_collected.Set(ckb_Collected.Checked);
            // A collected sample whose status is "O" or empty becomes "C", and any other status,
            // including null, is kept. Unchecking collection always forces "O" and clears the
            // collector, so a "C" sample that is unchecked goes back to "O".
            if (thisSample.s_collected.Get())
            {
                if (thisSample.s_status.Get() == "O" || thisSample.s_status.Get() == string.Empty)
                { thisSample.s_status.Set("C");}
                if (mcb_CollectedBy.SelectedIndex == -1)
                {
                    thisSample.s_bycollected.Set(null);
                }
                else
                {
                    thisSample.s_bycollected.Set(mcb_CollectedBy.SelectedValue);
                }
            }
            else
            { thisSample.s_status.Set("O");  thisSample.s_bycollected.Set(null); 
            }
            thisSample.s_dtreceived.Set(dth.returnDT(mtb_ReceivedDate.Text,
                                                        dtp_ReceivedTime.Value.ToString(dth.getTimeFormat())));

            if (mcb_ReceivedBy.SelectedIndex == -1)
            { thisSample.s_byreceived.Set(null); }
            else
            { thisSample.s_byreceived.Set(mcb_ReceivedBy.SelectedValue); }

            thisSample.s_fasting.Set(ckb_Fasting.Checked);
            thisSample.s_fastinghrs.Set(tb_FastingHrs.Text);

            if (pcb_Odoc.SelectedRow == null)
            {
                thisSample.s_orderphysician.Set(null);
            }
            else
            {
                thisSample.s_orderphysician.Set(Convert.ToInt32(pcb_Odoc.SelectedRow["ID"]));
            }

            if (lcb_Oloc.SelectedRow == null)
            {
                thisSample.s_orderlocation.Set(null);
            }
            else
            {
                thisSample.s_orderlocation.Set(Convert.ToInt32(lcb_Oloc.SelectedRow["ID"]));
            }

            thisSample.s_visit.Set(thisVisit.v_id.Get());
            // No volume unit is stored as an empty string rather than null, unlike the other
            // combos here.
            if (mcb_VolumeUnits.SelectedIndex == -1)
            { thisSample.s_volunit.Set(string.Empty); }
            else
            { thisSample.s_volunit.Set(mcb_VolumeUnits.SelectedValue); }
            thisSample.s_vol.Set(tb_Volume.Text);
            thisSample.s_comments.Set(rtb_SampleComments.Text);
            ///by far the hokeyest code I have ever written, but whatta ya gonna do?
            for (int i = 1; i < fg_Meds.Rows.Count; i++)
            {
                xLabShared.SampleDrugs smd = thisSample.sampleMeds.Find(sd => sd.sd_mid.Get() == (int?)fg_Meds.Rows[i]["pmed_idx"]);
                if (smd != null)
                {
                    if (smd.status == eStatus.DELETE)
                    {
                        // A medication marked DELETE that never got an sd_idx is dropped from the
                        // list. One marked DELETE that has an index keeps that status and only
                        // gets its hours updated.
                        if (smd.sd_idx.Get() == null) { thisSample.sampleMeds.Remove(smd); continue; }
                    }
                    smd.sd_hrs.Set(TestHelper.convertAge(fg_Meds.Rows[i]["LastTaken"].ToString()));
                    if (smd.status == eStatus.NOCHANGE) { smd.status = eStatus.UPDATE; }
                }
            }
        }
        /// <summary>
        /// Puts a date into a masked box and a picker. DateTime.MinValue, or any time on that same
        /// day, is replaced by the current date and time. Any other value is shown as given, with
        /// the date formatted through m_DateTimeInfo.
        /// </summary>
        private void SetDateTime(DateTime datetime, xWidgets.ExMaskedTextBox exDate, DateTimePicker dtp)
        {
            if (datetime == DateTime.MinValue)
            {
                exDate.Text = DateTime.Now.ToDate(m_DateTimeInfo);
                dtp.Value = DateTime.Now;
                return;
            }
            if (datetime.Date == DateTime.MinValue.Date)
            {
                exDate.Text = DateTime.Now.ToDate(m_DateTimeInfo);
                dtp.Value = DateTime.Now;
                return;
            }
            exDate.Text = exDate.Text = datetime.ToDate(m_DateTimeInfo);
            dtp.Value = datetime;
        }

    }
}
