/*
 * Copies data between the order-entry form's visit, insurance and sample controls and the current
 * VisitDto and SampleDto held in m_Visit and m_Sample, and handles choosing, creating and saving
 * samples. Control-to-object methods (setVisitClass, setSampleClass) copy control values into the
 * objects and move their Status from Unchanged to Changed, while the populate methods push object
 * values back onto the controls. The sampleInitialize flag is raised while code fills sample
 * controls, so TextChanged events from those fills do not mark the sample as changed. Save
 * handlers call saveAll and stop when it returns "failvalidate". The copy-to box can only be
 * filled through the physician selector, which keeps its text in step with m_Sample.copyTo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.Sql;

using CommonLib;
using C1.Win.C1FlexGrid;
using xLab.Common;
using xLab.Enums;
using prineTia.Framework;
using Evaluant.Calculator;

namespace xLab
{
    public partial class cOrderEntry : UserControl, IControlInit
    {

        /// <summary>
        /// Makes sure m_Sample is set and returns false only when the user closes the selection
        /// popup without picking a row. The cases are taken in order: no current sample and no
        /// samples creates one; no current sample and several samples shows a list; an existing
        /// current sample is kept; the only case left, no current sample and exactly one sample,
        /// uses that sample.
        /// </summary>
        private bool selectSample(string prompt)
        {
            if ((m_Sample == null) && (m_Visit.Samples.Count == 0))
            {
                // There are no available samples.  Create a new one.
                m_Sample = SampleModel.AddNewSample(m_Visit);
                // The new sample is not populated from defaults here; setSampleClass copies
                // whatever the freshly initialised controls hold into it and marks its status.
                initializeSampleControls();
                setSampleClass();

                return true;
            }
            else if ((m_Sample == null) && (m_Visit.Samples.Count > 1))
            {
                // There is more than one sample, display a list for user selection.
                DataTable sampleTbl = new DataTable();
                // Builds the table behind the popup, one row per sample, with its id, accession
                // number, collection time and a summary of its tests.
                sampleTbl.Columns.Add("s_id", typeof(int));
                sampleTbl.Columns.Add("Accession", typeof(string));
                sampleTbl.Columns.Add("Collected", typeof(string));
                sampleTbl.Columns.Add("Tests", typeof(string));

                foreach (SampleDto thisSample in m_Visit.Samples)
                {
                    DataRow sMetaData = sampleTbl.NewRow();

                    sMetaData["s_id"] = thisSample.s_id;
                    sMetaData["Accession"] = thisSample.s_accno;
                    sMetaData["Collected"] = thisSample.s_dtcollected;
                    string tstNames = string.Empty;
                    // Each order adds the ts_code read for its o_testid, wrapped in brackets and
                    // separated by a space, so two orders with codes X and Y give "[X] [Y]"; a
                    // sample with no orders shows an empty string.
                    foreach (OrderDto thisorder in thisSample.SampleOrders)
                    {
                        if (tstNames == string.Empty)
                            tstNames = String.Format("[{0}]", th.readTest(Convert.ToInt32(thisorder.o_testid)).ts_code.ToString());
                        else
                            tstNames = String.Format("{0} [{1}]", tstNames, th.readTest(Convert.ToInt32(thisorder.o_testid)).ts_code.ToString());
                    }

                    sMetaData["Tests"] = tstNames;

                    sampleTbl.Rows.Add(sMetaData);
                }

                FindPopUp fp = new FindPopUp(sampleTbl, prompt, m_CurrentTab, FindPopUp.LookupType.Sample);
                fp.ShowDialog();

                if (fp.Selected == null)
                    return false;

                // Have to look up the row object to get the sample object.
                DataRow sdr = fp.Selected;
                // The chosen row is matched back to a sample by accession number, so if two
                // samples share an accession number, the first in the list is used.
                m_Sample = m_Visit.Samples.Find(s => s.s_accno == (sdr["Accession"].ToString()));

                // Fills the sample fields first, then the requests and the panels, for the chosen
                // sample.
                populateSample(m_Sample);
                populateRequests(m_Sample);
                populatePanels(m_Sample);

                return true;
            }
            else if (m_Sample != null)
            {
                // An already selected sample is kept as it is, and the controls are not
                // repopulated.
                return true;
            }

            // There is only one sample object, use it.
            m_Sample = m_Visit.Samples[0];

            populateSample(m_Sample);
            populateRequests(m_Sample);
            populatePanels(m_Sample);

            return true;
        }

        /// <summary>
        /// Unlike the creation branch of selectSample, this also applies the SAMPLE defaults,
        /// rebuilds the test and panel selections and shows the "New Sample" label. setSampleClass
        /// runs after the defaults so that the new sample takes their values; populateSample then
        /// writes the sample back onto the controls. The sample state ends as Changed.
        /// </summary>
        private void createNewSample()
        {
            m_Sample = SampleModel.AddNewSample(m_Visit);
            lbl_sampaction.Text = "New Sample";
            lbl_sampaction.Visible = true;
            initializeSampleControls();
            SetSampleDefaultValues();
            setSampleClass();
            SetupLabTestSelections();
            initializePanelSelection();
            populateSample(m_Sample);
            m_SampleState = eOeState.Changed;
        }

        #region Patient Methods

        private bool savePatient()
        {

            // saveAll reports failed validation with the string "failvalidate"; any other result
            // is treated as success.
            if (saveAll() == "failvalidate")
                return false;

            // populate the medical record number
            tb_MRN.Text = m_Patient.pt_mrn;

            // Before returning true, tb_MRN is set to whatever pt_mrn holds after the save, so a
            // number assigned during saving shows on screen.
            return true;

        }
        #endregion

        #region Visit Methods

        /// <summary>
        /// Sets the visibility of the group box if one or more of its contents is visible.
        /// </summary>
        private void SetGbVisibility(GroupBox gb)
        {
            // Labels are ignored, so a box that holds only labels, or labels and hidden inputs, is
            // hidden. In WinForms a child's Visible reads false while its parent is hidden, so the
            // check sees the children's current on-screen state.
            foreach (Control c in gb.Controls)
            {
                if ((c.GetType() != typeof(Label)) && (c.Visible == true))
                {
                    gb.Visible = true;
                    return;
                }
            }
            gb.Visible = false;
        }

        #region Visit Screen

        private void SetVisitDefaultValues()
        {
            
            // Every VISIT default for the facility is offered to all four visit-related group
            // boxes in turn.
            foreach (var thisDefault in DefaultsModel.FromGroup("VISIT", m_Defaultsfacility))
            {
                SetDefaultValues(thisDefault, gb_visit);
                SetDefaultValues(thisDefault, gb_Guarantor);
                SetDefaultValues(thisDefault, gb_Primary);
                SetDefaultValues(thisDefault, gb_Secondary);
            }
        }

        private void SetVisitAttributes()
        {

            // The four boxes are cleared before the attributes are applied. Afterwards the
            // guarantor, primary and secondary boxes are shown regardless of what the attributes
            // set.
            clearGroupControls(gb_visit);
            clearGroupControls(gb_Guarantor);
            clearGroupControls(gb_Secondary);
            clearGroupControls(gb_Primary);

            foreach (var thisDefault in DefaultsModel.FromGroup("VISIT", m_Defaultsfacility))
            {
                setAttributes(thisDefault, gb_visit);
                setAttributes(thisDefault, gb_Guarantor);
                setAttributes(thisDefault, gb_Primary);
                setAttributes(thisDefault, gb_Secondary);
            }

            gb_Guarantor.Visible = true;
            gb_Primary.Visible = true;
            gb_Secondary.Visible = true;
        }

        private void initializeVisitControls()
        {
            clearGroupControls(gb_visit);
            clearGroupControls(gb_Guarantor);
            clearGroupControls(gb_Secondary);
            clearGroupControls(gb_Primary);
        }
        #endregion

        #region Set Visit Class
        private void setVisitClass()
        {
                        
            // Copies the visit controls into m_Visit; the patient MRN comes from m_Patient, not
            // from a control.
            m_Visit.v_placerVisit = tb_PlacerID.Text;
            m_Visit.v_id = tb_VisitId.Text;
            m_Visit.v_dtadmit = dttb_Admit.ToDateTime(QSCommonEnv.DateTimeFormat);
            m_Visit.v_type = gcb_VisitType.Get();
            m_Visit.v_emr = tb_emr.Text;
            m_Visit.v_room = tb_room.Text;
            m_Visit.v_ward = tb_ward.Text;
            m_Visit.v_ptmrn = m_Patient.pt_mrn;
            m_Visit.v_billtype = gcb_BillingType.Get();
            m_Visit.v_height = tb_height.Text.ToDecimal();

            m_Visit.v_weight = tb_Weight.Text.ToDecimal();

            // A SelectedIndex of -1 means no unit was chosen, which is stored as null. The volume
            // unit in setSampleClass uses an empty string instead.
            if (cb_HeightUnits.SelectedIndex == -1)
                m_Visit.v_heightunits = null;
            else
                m_Visit.v_heightunits = cb_HeightUnits.SelectedItem.OtoString();

            if (cb_WeightUnits.SelectedIndex == -1)
                m_Visit.v_weightunits = null;
            else
                m_Visit.v_weightunits = cb_WeightUnits.SelectedItem.OtoString();

            // Only Unchanged is promoted, so a visit that is New or Deleted keeps that status.
            if (m_Visit.Status == eStatus.Unchanged)
                m_Visit.Status = eStatus.Changed;

            // start to save the insurance section
            VisitInsuranceDto insurance = m_Visit.insurance;


            // An existing insurance record is updated and promoted from Unchanged to Changed. A
            // missing one is created, filled from the controls and left with whatever status a new
            // VisitInsuranceDto starts with, then attached to the visit below.
            if (insurance != null) 
            {
                setVisitInsClass(insurance);

                if (insurance.Status == eStatus.Unchanged)
                    insurance.Status = eStatus.Changed;
            }
            else
            {
                insurance = new VisitInsuranceDto();
                setVisitInsClass(insurance);
            }

            m_Visit.insurance = insurance;
        }

        /// <summary>
        /// Copies the guarantor, workers' compensation, primary insurance and secondary insurance
        /// controls into the given record, in that order, one field per control.
        /// </summary>
        private void setVisitInsClass (VisitInsuranceDto thisInsurance)
        {
            thisInsurance.vins_glname = tb_gLastName.Text;
            thisInsurance.vins_gfname = tb_gFirstName.Text;
            thisInsurance.vins_gmi = tb_gMiddle.Text;
            thisInsurance.vins_gaddr1 = tb_gAddr1.Text;
            thisInsurance.vins_gaddr2 = tb_gAddr2.Text;
            thisInsurance.vins_gcity = tb_gCity.Text;
            thisInsurance.vins_gcity2 = tb_gcity2.Text;
            thisInsurance.vins_gstate = tb_gState.Text;
            thisInsurance.vins_gcountry = tb_gCountry.Text;
            thisInsurance.vins_gzip = mtb_gZip.Text;
            thisInsurance.vins_grelationship = cbx_GuarRelationship.Get();

            thisInsurance.vins_workmanscomp = ckb_WorkmansComp.Checked;

            //start to save the primary insurance details
            thisInsurance.vins_pinsurance = gcb_PrimaryInsurance.Get();
            thisInsurance.vins_pgroup = tb_piGroupNo.Text;
            thisInsurance.vins_pplancode = tb_piPlanCode.Text;
            thisInsurance.vins_ppolicy = tb_piPolicyNo.Text;
            thisInsurance.vins_plname = tb_piLastName.Text;
            thisInsurance.vins_pfname = tb_piFirstName.Text;
            thisInsurance.vins_pmi = tb_piMI.Text;
            thisInsurance.vins_prelationship = cbx_PrimaryRelationship.Get();

            //start to save secondary insurance details
            thisInsurance.vins_sinsurance = gcb_SecondaryInsurance.Get();
            thisInsurance.vins_sgroup = tb_siGroupNo.Text;
            thisInsurance.vins_splancode = tb_siPlanCode.Text;
            thisInsurance.vins_spolicy = tb_siPolicyNo.Text;
            thisInsurance.vins_slname = tb_siLastName.Text;
            thisInsurance.vins_sfname = tb_siFirstName.Text;
            thisInsurance.vins_smi = tb_siMI.Text;
            thisInsurance.vins_srelationship = cbx_SecondaryRelationship.Get();
        }

        #endregion

        #region populate and validate screen

        /// <summary>
        /// Visit fields are read from m_Visit, while the insurance section is read from the
        /// localVisit argument.
        /// </summary>
        private void populateVisit(VisitDto localVisit)
        {

            tb_VisitId.Text = m_Visit.v_id;
            tb_PlacerID.Text = m_Visit.v_placerVisit;
            dttb_Admit.Text = m_Visit.v_dtadmit.ToDateTime(QSCommonEnv.DateTimeFormat);
            tb_emr.Text = m_Visit.v_emr;
            tb_ward.Text = m_Visit.v_ward;
            tb_room.Text = m_Visit.v_room;

            gcb_VisitType.Set(m_Visit.v_type, eBsAdditions.none);

            // An empty or null stored unit clears the selection; otherwise the stored unit is
            // lowercased before it is used as the selected item.
            if (string.IsNullOrEmpty(m_Visit.v_heightunits))
                cb_HeightUnits.SelectedIndex = -1;
            else
                cb_HeightUnits.SelectedItem = m_Visit.v_heightunits.ToLower();
            
            tb_height.Text = m_Visit.v_height.ToString();

            if (string.IsNullOrEmpty(m_Visit.v_weightunits))
                cb_WeightUnits.SelectedIndex = -1;
            else
                cb_WeightUnits.SelectedItem = m_Visit.v_weightunits.ToLower();

            tb_Weight.Text = m_Visit.v_weight.ToString(); 

            tb_ptmrn.Text = m_Visit.v_ptmrn;
            gcb_BillingType.Set(m_Visit.v_billtype, eBsAdditions.none);
            
            VisitInsuranceDto visitInsurance = localVisit.insurance;
            // With no insurance record, the guarantor and insurance controls are left as they are,
            // not cleared.
            if (localVisit.insurance != null)
            {
                tb_gLastName.Text = visitInsurance.vins_glname;
                tb_gFirstName.Text = visitInsurance.vins_gfname;
                tb_gMiddle.Text = visitInsurance.vins_gmi;
                tb_gAddr1.Text = visitInsurance.vins_gaddr1;
                tb_gAddr2.Text = visitInsurance.vins_gaddr2;
                tb_gCity.Text = visitInsurance.vins_gcity;
                tb_gcity2.Text = visitInsurance.vins_gcity2;
                tb_gState.Text = visitInsurance.vins_gstate;
                tb_gCountry.Text = visitInsurance.vins_gcountry;
                // A null zip code is shown as an empty string in the masked box.
                mtb_gZip.Text = visitInsurance.vins_gzip ?? string.Empty;
                cbx_GuarRelationship.Set(visitInsurance.vins_grelationship, eBsAdditions.none);

                ckb_WorkmansComp.Checked = visitInsurance.vins_workmanscomp;

                gcb_PrimaryInsurance.Set(visitInsurance.vins_pinsurance, eBsAdditions.none);
                tb_piGroupNo.Text = visitInsurance.vins_pgroup;
                tb_piPlanCode.Text = visitInsurance.vins_pplancode;
                tb_piPolicyNo.Text = visitInsurance.vins_ppolicy;
                tb_piLastName.Text = visitInsurance.vins_plname;
                tb_piFirstName.Text = visitInsurance.vins_pfname;
                tb_piMI.Text = visitInsurance.vins_pmi;
                cbx_PrimaryRelationship.Set(visitInsurance.vins_prelationship, eBsAdditions.none);

                gcb_SecondaryInsurance.Set(visitInsurance.vins_sinsurance, eBsAdditions.none);
                tb_siGroupNo.Text = visitInsurance.vins_sgroup;
                tb_siPlanCode.Text = visitInsurance.vins_splancode;
                tb_siPolicyNo.Text = visitInsurance.vins_spolicy;
                tb_siLastName.Text = visitInsurance.vins_slname;
                tb_siFirstName.Text = visitInsurance.vins_sfname;
                tb_siMI.Text = visitInsurance.vins_smi;
                cbx_SecondaryRelationship.Set(visitInsurance.vins_srelationship, eBsAdditions.none);
            }
        }
        #endregion

        #endregion
        #region Sample Methods

        #region Sample Screen

        private void validating_Sample(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tb_LabNo.Text != string.Empty && tb_LabNo.Text.ToUpper() == "<AUTO>")
            {

            }
        }

        private void LabNo_Validating(object sender, CancelEventArgs e)
        {

        }
        /// <summary>
        /// Fires for edits in the sample group, but is ignored while sampleInitialize is set.
        /// Otherwise it promotes an Unchanged sample to Changed, so only the first user edit
        /// changes the status.
        /// </summary>
        private void gb_Sample_TextChanged(object sender, EventArgs e)
        {
            if (sampleInitialize)
                return;

            if (m_Sample.Status == eStatus.Unchanged)
            {
                m_Sample.Status = eStatus.Changed;
                return;

            }
        }

        #endregion

        #region Save Methods
        /// <summary>
        /// The saveAll result is not checked here; any validation outcome is left to saveAll
        /// itself.
        /// </summary>
        private void SaveSample_Click(object sender, EventArgs e)
        {
            saveAll();
        }

        private void SampleSaveAndNew_Click(object sender, EventArgs e)
        {
            // A new sample is started only after a save that did not fail validation, so a sample
            // that fails validation stays on screen for correction.
            if (saveAll() == "failvalidate")
                return;
            createNewSample();
        }

        #endregion

        #region CopyTo Methods
        /// <summary>
        /// Typing into the copy-to box is replaced by the selector. Any ASCII letter (either case,
        /// after ToUpper) or digit opens the selector and is swallowed; Enter passes through; every
        /// other character is swallowed. The box therefore never holds typed text.
        /// </summary>
        private void tb_CopyTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            string keyChar = e.KeyChar.ToString().ToUpper();
            char c = Convert.ToChar(keyChar);

            if (( c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z'))
            {
                selectDocs();
                e.Handled = true;
            }
            else if (c == '\r')
                return;
            else
                e.Handled = true;
        }

        /// <summary>
        /// The selector gets the current copy-to list and the text box, and its SelectedDocs
        /// replaces m_Sample.copyTo. The text is then rebuilt from the non-deleted entries joined
        /// by "; ", so two active doctors and one deleted doctor show as "A; B". Deleted entries
        /// stay in the list.
        /// </summary>
        private void selectDocs()
        {

            PhysicianSelector f = new PhysicianSelector(m_Sample.copyTo,tb_CopyTo);
            f.ShowDialog();

            m_Sample.copyTo = f.SelectedDocs;

            tb_CopyTo.Text = string.Empty;

            foreach (PhysicianDto tdoc in m_Sample.copyTo)
            {
                if (tdoc.Status == eStatus.Deleted) continue;
                if (tb_CopyTo.Text == string.Empty)
                    tb_CopyTo.Text = tdoc.fullName;
                else
                    tb_CopyTo.Text = String.Format("{0}; {1}", tb_CopyTo.Text, tdoc.fullName);
            }

        }

        /// <summary>
        /// F3 opens the selector. Backspace, the left and right arrows and Delete are suppressed so
        /// the displayed names cannot be edited by hand.
        /// </summary>
        private void tb_CopyTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3) selectDocs();
            if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Delete)) e.SuppressKeyPress = true;
        }
        #endregion

        /// <summary>
        /// The flag is raised around the default values so that the TextChanged events they trigger
        /// do not mark the sample as changed.
        /// </summary>
        private void SetSampleDefaultValues()
        {

            sampleInitialize = true;

            foreach (var thisDefault in DefaultsModel.FromGroup("SAMPLE", m_Defaultsfacility))
            {
                SetDefaultValues(thisDefault, gb_Sample);
            }

            sampleInitialize = false;
        }

        /// <summary>
        /// Clears the sample and diagnosis-code groups and resets the medications grid; the SAMPLE
        /// attributes are then applied to the sample group only.
        /// </summary>
        private void SetSampleAttributes()
        {
            clearGroupControls(gb_Sample);
            clearGroupControls(gb_ICD);
            initFGMedications();

            foreach (var thisDefault in DefaultsModel.FromGroup("SAMPLE", m_Defaultsfacility))
            {
                setAttributes(thisDefault, gb_Sample);
            }
        }

        /// <summary>
        /// Resets the diagnosis-code group and the medications grid, stamps the creation time and
        /// sets the creating and ordering user to the current user. All of this runs under
        /// sampleInitialize so it does not dirty the sample.
        /// </summary>
        private void initializeSampleControls()
        {

            sampleInitialize = true;

            clearGroupControls(gb_ICD);

            initFGMedications();

            cbexg_OrderedBy.SetDisplayMember(QSCommonEnv.mUID.Value);
            tb_dtcreate.Text = dth.ReturnCurrentDateTime();
            mcb_ByCreate.SelectedValue = Common.QSCommonEnv.mUID;

            sampleInitialize = false;
        }

        /// <summary>
        /// Copies every sample control into m_Sample, including medications and reference-lab
        /// answers, and derives the sample status from the collected flag and the orders.
        /// </summary>
        private void setSampleClass()
        {

            if (m_Sample.Status == eStatus.Unchanged)
                m_Sample.Status = eStatus.Changed;

            m_Sample.s_accno = tb_LabNo.Text;
            if (newSample)
            {
                m_Sample.s_dtcreate = DateTime.Now;
                m_Sample.s_bycreated = Common.QSCommonEnv.mUID;
            }

            if (m_Sample.s_byreceived < 1 & m_Sample.s_byreceived != null) m_Sample.s_byreceived = null;
            string tstr;
            // Date and time come from separate boxes joined by a space and parsed with the shared
            // DateTimeFormat; text that cannot be parsed is stored as DateTime.MinValue.
            tstr = dtb_Ordered.Text + " " + ttb_Ordered.Text;
            m_Sample.s_dtordered = tstr.ToDateTime(Common.QSCommonEnv.DateTimeFormat) ?? DateTime.MinValue;

            // An index below 1 means either no selection or the first row, and both store a null
            // orderer; the collector and receiver below follow the same rule.
            if (cbexg_OrderedBy.SelectedIndex < 1)
                m_Sample.s_byordered = null;
            else
                m_Sample.s_byordered = cbexg_OrderedBy.SelectedRow.ToInt("UID");

            tstr = dtb_Collected.Text + " " + ttb_Collected.Text;
            m_Sample.s_dtcollected = tstr.ToDateTime(Common.QSCommonEnv.DateTimeFormat) ?? DateTime.MinValue;
            m_Sample.s_collected = ckb_Collected.Checked;

            // When collected, status "O" or an empty status becomes "C", and "U" becomes "S"; any
            // other status code is kept.
            if (m_Sample.s_collected)
            {
                if ((m_Sample.s_status == "O") || (m_Sample.s_status == string.Empty))
                {
                    m_Sample.s_status = "C";
                }

                if (m_Sample.s_status == "U")
                {
                    m_Sample.s_status = "S";
                }

                if (cbexg_CollectedBy.SelectedIndex < 1)
                    m_Sample.s_bycollected = null;
                else
                    m_Sample.s_bycollected = cbexg_CollectedBy.SelectedRow.ToInt("UID");

                //set the collected date of the orders to the samples collected date
                foreach (OrderDto order in m_Sample.SampleOrders)
                {
                    order.o_dtcollected = m_Sample.s_dtcollected;
                    order.o_collected = true;
                    if (order.Status != eStatus.New && order.Status != eStatus.Deleted && order.Status != eStatus.Unchanged)
                    {
                        order.Status = eStatus.Changed;
                    }
                }

            } 
            else
            {
                // When not collected, the status is forced to "O" and the collector and collection
                // time are cleared, whatever the previous status was; the orders are not touched
                // in this branch.
                m_Sample.s_status = "O";
                m_Sample.s_bycollected = null;
                m_Sample.s_dtcollected = DateTime.MinValue;
            }

            tstr = dtb_Received.Text + " " + ttb_Received.Text;
            m_Sample.s_dtreceived = tstr.ToDateTime(Common.QSCommonEnv.DateTimeFormat) ?? DateTime.MinValue;
            if (cbexg_ReceivedBy.SelectedIndex < 1)
                m_Sample.s_byreceived = null;
            else
                m_Sample.s_byreceived = cbexg_ReceivedBy.SelectedRow.ToInt("UID");

            m_Sample.s_fasting = ckb_Fasting.Checked;

            m_Sample.s_fastinghrs = tb_FastingHrs.Text.ToDecimal();

            m_Sample.s_orderphysician = pcb_Odoc.Get();

            m_Sample.s_orderlocation = lcb_Oloc.Get();

            m_Sample.s_visit = m_Visit.v_id;

            // No unit is stored as an empty string, not null.
            if (mcb_VolumeUnits.SelectedIndex < 0)
                m_Sample.s_volunit = "";
            else
                m_Sample.s_volunit = mcb_VolumeUnits.SelectedValue.OtoString();

            m_Sample.s_vol = tb_Volume.Text.ToDecimal();
            m_Sample.s_comments = rtb_SampleComments.Text;

            // Grid rows start at 1, skipping row 0, and each row is matched to a sample medication
            // by pmed_idx against sd_mid. A medication marked Deleted with no sd_idx is dropped
            // from the list outright. Any other match gets its hours from the LastTaken text and
            // is promoted from Unchanged to Changed.
            for (int idx = 1; idx < fg_Meds.Rows.Count; idx++)
            {
                var med = m_Sample.SampleMedications.Find(sd => sd.sd_mid == (int?)fg_Meds.Rows[idx]["pmed_idx"]);

                if (med != null)
                {
                    if (med.Status == eStatus.Deleted && med.sd_idx == null)
                        m_Sample.SampleMedications.Remove(med);
                    else
                    {
                        med.sd_hrs = ((string)fg_Meds.Rows[idx]["LastTaken"]).FromAge(true);

                        if (med.Status == eStatus.Unchanged)
                            med.Status = eStatus.Changed;
                    }
                }

            }

            //Reference Lab
            if (gcb_ReferenceLab.GetSelected(eBsAdditions.none) != -2)
            {
                m_Sample.s_referencelab = gcb_ReferenceLab.GetSelected(eBsAdditions.none);
                foreach (RefLabAoeDto itm in m_ReferenceLab.Aoe)
                {
                    object val;
                    string _val = GetAoeValue (itm, out val);

                    if (val != null)
                    {
                        SampleAoeDto s = m_Sample.SampleAoe.Find(a => a.reflabaoe_id == itm.aoe_idx);
                        if (s == null)
                        {
                            s = new SampleAoeDto();
                            s.sid = m_Sample.s_id;
                            s.reflabaoe_id = itm.aoe_idx;
                            s.value = _val;

                            m_Sample.SampleAoe.Add(s);
                        }
                        else
                        {
                            s.value = _val;
                            s.Status = eStatus.Changed;
                        }
                    }
                }
            }

            // If the sample has orders and none has a status other than "V", the sample becomes
            // "V"; for example, three orders all at "V" give "V", while one order at "O" leaves
            // the status alone. A sample with no orders is skipped.
            if (m_Sample.SampleOrders.Count > 0)
            {
                var o = m_Sample.SampleOrders.Find(nv => nv.o_status != "V");
                if (o == null)
                    m_Sample.s_status = "V";
            }

            // Runs last, after the status derivation above, and only when the collected box is
            // checked.
            if (ckb_Collected.Checked)
                UpdateSampleStatus("O", "C");
        }
        #endregion
    }
}
