/*
 * Handles the patient side of matching a sample on this form. It loads a patient record under a
 * lock into the patient group controls. It tracks whether the typed patient is None, New or
 * Existing in m_patient. The patientInitialize flag keeps edits made by the code from marking the
 * record dirty. processIntention acts on a FindPatient result, and each branch runs
 * initializePatientControls and then populatePatient before it reads visits or samples, because
 * those steps read thisPatient. AddSample_Click and addSample attach a sample to thisVisit and
 * refresh the sample tab, sharing thisPatient, thisVisit, thisSample and the lock objects across
 * these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using CommonLib;
using prineTia.Framework;

using eStatus = xLabShared.eStatus;
using Color = System.Drawing.Color;

namespace xLab
{
	public partial class dMatchSample : Form
	{
		/// <summary>
		/// Returns false when the lock is refused or no record comes back, and callers such as
		/// processIntention and checkMRN stop there before touching visits or samples.
		/// </summary>
		private bool populatePatient(string mrn)
		{
			// Set before any control is filled so that gb_Patient_TextChanged ignores these
			// programmatic edits and does not mark the record dirty. It is reset only at the end,
			// so both early returns leave it set.
			patientInitialize = true;
			// The lock result is checked before thisPatient, so a record held by another user is
			// reported as locked rather than treated as missing.
			thisPatient = ph.readPatientLock(mrn, out oPatientLock);
			if (oPatientLock.lockstatus != LockStatus.LOCK_SUCCESS)
			{
				UserHelper uh = new UserHelper();
				// lockedby holds a user id, and readUserName turns it into the name shown in the
				// warning.
				MessageBox.Show(string.Format("{0} is currently being edited by {1}, Try again later", mrn, uh.readUserName(oPatientLock.lockedby.Get())), "Warning");
				// Clears the patient box so that no data from the refused record stays on screen.
				initializePatientControls();
				return false;
			}

			if (thisPatient == null)
				return false;

			tb_MRN.Text = thisPatient.pt_mrn.Get();
			tb_Addr1.Text = thisPatient.pt_addr1.Get();
			tb_Addr2.Text = thisPatient.pt_addr2.Get();
			tb_city.Text = thisPatient.pt_city.Get();
			tb_city2.Text = thisPatient.pt_city2.Get();
			tb_state.Text = thisPatient.pt_state.Get();			
			mtb_zip.Text = thisPatient.pt_zip.Get();
			tb_country.Text = thisPatient.pt_country.Get();
 			// Stored date and time values go through dth to become the text the masked boxes
 			// display.
 			mtb_dob.Text = dth.convertdbDate2str(thisPatient.pt_dob.Get());
			mtb_tob.Text = dth.convertdbTime2str(thisPatient.pt_tob.Get(), false);
			mcb_Sex.SelectedValue = thisPatient.pt_sex.Get();
			mtb_ssn.Text = thisPatient.pt_ssn.Get();
			tb_MaidenName.Text = thisPatient.pt_maidenname.Get();			
			tb_Lname.Text = thisPatient.pt_lname.Get();
			tb_Fname.Text = thisPatient.pt_fname.Get();
			tb_Middle.Text = thisPatient.pt_mi.Get();
			// A missing value clears the combo with SelectedIndex -1 instead of assigning an empty
			// SelectedValue, and the same pattern repeats for species, location and physician.
			if (!thisPatient.pt_race.Get().HasValue)
				mcb_race.SelectedIndex = -1;
			else
				mcb_race.SelectedValue = thisPatient.pt_race.Get();
			if (!thisPatient.pt_species.Get().HasValue)
				mcb_Species.SelectedIndex = -1;
			else
				mcb_Species.SelectedValue = thisPatient.pt_species.Get();
			if (!thisPatient.pt_primarylocation.Get().HasValue)
				mcb_Primarylocation.SelectedIndex = -1;
			else
				mcb_Primarylocation.SelectedValue = thisPatient.pt_primarylocation.Get();
			if (!thisPatient.pt_primaryphysician.Get().HasValue)
				mcb_Primaryphysician.SelectedIndex = -1;
			else
				mcb_Primaryphysician.SelectedValue = thisPatient.pt_primaryphysician.Get();
			mtb_hphone.Text = thisPatient.pt_hphone.Get();
			mtb_wphone.Text = thisPatient.pt_wphone.Get();
			mtb_cell.Text = thisPatient.pt_cell.Get();
			tb_Email.Text = thisPatient.pt_email.Get();
			rtb_comments.Text = thisPatient.pt_comments.Get();

			// A loaded patient may go on to lab-number creation.
			gb_CreatLabNo.Enabled = true;
            
			patientInitialize = false;

			return true;
		}

		/// <summary>
		/// F3 opens the comment lookup limited to patient, general and online comment types, and
		/// the result is merged into rtb_comments.
		/// </summary>
		private void PatientComment_KeyDown(object sender, KeyEventArgs e)
		{
			ABList<CommType> filter = new ABList<CommType>();
			if (e.KeyCode == Keys.F3)
			{
				filter.Add(CommType.ctPatient);
				filter.Add(CommType.ctGeneral);
				filter.Add(CommType.ctOnline);
				dCommentLookup lookupPCom = new dCommentLookup(filter, "Select Patient Comments", rtb_comments);
				lookupPCom.BringToFront();
				lookupPCom.ShowDialog();
				if (lookupPCom.returnValue != null)
				{
					// With concat the pick is glued straight on, so "A" plus "B" gives "AB".
					// Otherwise a non-empty box gets a new line between them, giving "A", a line
					// break, then "B".
					if (lookupPCom.concat)
					{
						rtb_comments.Text = string.Format("{0}{1}",
								rtb_comments.Text,
								lookupPCom.returnValue);
					}
					else
					{
						if (rtb_comments.Text == string.Empty)
							rtb_comments.Text = lookupPCom.returnValue;
						else
							rtb_comments.Text = string.Format("{0}{1}{2}", rtb_comments.Text, System.Environment.NewLine, lookupPCom.returnValue);
					}
				}
			}

		}

		private void tb_gLastName_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData must equal exactly Ctrl+C, so Ctrl+Shift+C does not trigger the copy.
			if ((e.KeyData == (Keys.C | Keys.Control)))
			{
				//copy to signer
				tb_gLastName.Text = tb_Lname.Text;
				// Only name, both address lines, city, state, country and zip are copied; city2
				// and maiden name are not.
				tb_gFirstName.Text = tb_Fname.Text;
				tb_gMiddle.Text = tb_Middle.Text;
				tb_gAddr1.Text = tb_Addr1.Text;
				tb_gAddr2.Text = tb_Addr2.Text;
				tb_gCity.Text = tb_city.Text;
				tb_gState.Text = tb_state.Text;
				tb_gCountry.Text = tb_country.Text;
				mtb_gZip.Text = mtb_zip.Text;
			}
		}

		private void validating_Patient(object sender, CancelEventArgs e)
		{
			// Enables lab-number creation whenever the MRN box holds any text, including the
			// placeholder.
			if ((tb_MRN.Text != string.Empty) || (tb_MRN.Text == "<Auto>"))
			{
				gb_CreatLabNo.Enabled = true;
			}
		}

		private void PatientName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3)
			{
				//do the look
				LookUp_Click(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Decides m_patient from the MRN box. Blank gives None, the placeholder gives New, a known
		/// MRN gives Existing, and any other MRN gives New.
		/// </summary>
		private void mrn_Validating(object sender, CancelEventArgs e)
		{
			if (tb_MRN.Text == string.Empty)
			{
				//the thing is blank - assume it is an automatically created number
				m_patient = patientMatchStatus.None;
				// The blank box is filled with the placeholder, so the next validation takes the
				// New branch below.
				tb_MRN.Text = "<AUTO>";
				err.SetError(this.tb_MRN, "You must enter a MRN or look up a patient");
				gb_CreatLabNo.Enabled = false;
				return;
			}
			else if(tb_MRN.Text.ToUpper() == "<AUTO>")
			{
				m_patient = patientMatchStatus.New;
				gb_CreatLabNo.Enabled = true;
				return;
			}

			// An Existing patient returns early, so checkMRN and its visit dialog do not run again
			// on each later edit of the MRN.
			if (m_patient == patientMatchStatus.Existing)
			{
				gb_CreatLabNo.Enabled = true;	//already established - edit change
				return;
			}

			if (checkMRN())
			{
				m_patient = patientMatchStatus.Existing;
			}
			else
			{
				m_patient = patientMatchStatus.New;
			}
			//Existing or new, we have to have visit information
			gb_CreatLabNo.Enabled = true;
		}

		/// <summary>
		/// Returns false when the MRN is not on file, so mrn_Validating treats an unknown MRN as
		/// New, as it does a known one with no chosen visit. The existence query runs twice
		/// when the MRN is found.
		/// </summary>
		private bool checkMRN()
		{
			if (!ph.mrnExists(tb_MRN.Text))
				return false;

			// The visit chooser only opens when no patient is loaded yet (BL_EMPTY). Any other
			// status falls through to the final false.
			if (ph.mrnExists(tb_MRN.Text) && thisPatient.status == eStatus.BL_EMPTY)  //Pop up the Visit Chooser
				if(this.populatePatient(tb_MRN.Text))
				{
					List<Visit> retVisits = ph.readVisits(thisPatient.pt_mrn.Get());

					// When the SYSUseVisit parameter is absent, the visit selector is treated as
					// switched on.
					Parms parm = sysparms.getParms(sysparms.SYSUseVisit);
					if (parm == null)
					{
						parm = new Parms();
						parm.sys_bool.Set(true);
					}
                    // Selector off with one visit picks that visit silently. Selector off with two
                    // visits still opens the chooser because Count > 1. With zero visits neither
                    // branch runs, and the method returns false with the patient loaded but no
                    // visit.
                    if (!parm.sys_bool.Get() && retVisits.Count == 1)	//don't display visit service if the visit selector is off
                    {                       
                        initializeVisitControls();
                        thisVisit = retVisits[0];
                        this.populateVisit(thisVisit);      
                        return true;
                    }
                    else if ((parm.sys_bool.Get() && retVisits.Count == 1) || (retVisits.Count > 1))
					{
						VisitSelector chooser = new VisitSelector(thisPatient, retVisits, tb_MRN);
						chooser.ShowDialog();
						if (chooser.selectedVisit != null)
						{
							thisVisit = chooser.selectedVisit;
							this.initializeVisitControls();
							this.populateVisit(thisVisit);

							return true;
						}
						else
						{
							// Cancel releases the locks and discards the loaded patient. Closing
							// without a pick but without cancelling returns true and leaves
							// thisVisit as it was.
							if (chooser.dialogCancel)
							{
 								clearLocks();
								thisPatient = new Patient();
								this.initializePatientControls();
								return false;
							}
							else
								return true;
						}
					}
				}
			return false;
		}

		/// <summary>
		/// Only a loaded, unchanged record (BL_UNLOADED) is promoted to BL_DIRTY; empty or already
		/// dirty records keep their status.
		/// </summary>
		private void gb_Patient_TextChanged(object sender, EventArgs e)
		{
			if (patientInitialize)
				return;

			if (thisPatient == null)
				return;

			if (thisPatient.status == eStatus.BL_UNLOADED)
			{
				thisPatient.status = eStatus.BL_DIRTY;
				return;
			}
		}

		/// <summary>
		/// Builds a new sample for the current patient from the template in uPatient. Patient
		/// status decides the path: BL_UNLOADED, or a loaded record that has since been edited and
		/// is BL_DIRTY, means Existing, and any other status takes the New path, which
		/// builds a fresh Patient from the controls.
		/// </summary>
		private void AddSample_Click(object sender, EventArgs e)
		{
            // The patient box must satisfy the required fields listed in the configured patient
            // defaults before anything is built.
            if (!this.validateRequired(gb_Patient, this.defaults.patientDefaults))
                return;

			if (!rb_UseAuto.Checked && !rb_UseEntered.Checked && !rb_UseUnmatched.Checked )
			{
				MessageBox.Show("Please indicate how the lab number should be created");
				return;
			}

			//set up the two cases
			if (thisPatient.status == eStatus.BL_UNLOADED || thisPatient.status == eStatus.BL_DIRTY)
				m_patient = patientMatchStatus.Existing;
			else
				m_patient = patientMatchStatus.New;

            // When a sample already exists, no new one is made. Only the lab number of the last
            // sample on the first visit is reset to match the chosen radio button, and the sample
            // tab is shown.
            if (thisSample != null)
			{
				if (rb_UseAuto.Checked)
				{
					// Every sample step here addresses visits[0] and its last sample, which is the
					// sample just appended when that visit is first in the list.
					thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set("<AUTO>");
					tb_LabNo.Text = "<AUTO>";
				}
				else
					if (rb_UseEntered.Checked)
					{
						thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(string.Empty);
						tb_LabNo.Text = string.Empty;
					}
					else
						if (rb_UseUnmatched.Checked)
						{
							thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(_uSampleId);
							tb_LabNo.Text = _uSampleId;
						}

				tabContol_OrderEntry.SelectTab(tab_Sample);
				return;
			}

			switch (m_patient)
			{
				case patientMatchStatus.None:
					return;

				case patientMatchStatus.Existing:
					//the visit I just entered is a visit to an existing patient
					if (thisVisit == null)
					{
						// With no visit chosen, a new visit is created for the patient and the
						// visit controls are loaded from it.
						thisVisit = ph.addNewVisit(thisPatient);
						this.initializeVisitControls();

						setVisitClass();	//Converts visit data controls to set visit variables for input or update
						populateVisit(thisVisit);
					}
					else
                    {
                        ((List<Visit>)thisPatient.visits).Add(thisVisit);
                    }
                    ((List<Sample>)thisVisit.samples).Add(uPatient.visits[0].samples[0]);		//Empty Sample Template from Demographics singletons

					// "<AUTO>" marks the number as one to be generated, an empty value leaves it
					// for the user to type, and _uSampleId carries over the unmatched sample's id.
					if (rb_UseAuto.Checked)
						thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set("<AUTO>");
					else
						if (rb_UseEntered.Checked)
							thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(string.Empty);
						else
							if (rb_UseUnmatched.Checked)
								thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(_uSampleId);

					// Links the new sample to its visit by the visit id.
					thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_visit.Set(thisPatient.visits[0].v_id.Get());
					thisVisit = thisPatient.visits[0];
					populateVisit(thisVisit);

					// thisSample is the last sample of the first visit and is also recorded in the
					// patient's samplist.
					thisSample = thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1];
					thisSample.s_visit.Set(thisVisit.v_id.Get());
					thisSample.status = eStatus.BL_DIRTY;
					thisPatient.samplist.Add(thisSample);

                    // The sample, its first cup, orders, results, container tests and container
                    // results all get status "S" and the BL_DIRTY flag. The first cup must exist
                    // at cuplist[0].
                    thisSample.cuplist[0].cup_status.Set("S");
					thisSample.cuplist[0].status = eStatus.BL_DIRTY;			//might also be the templates from demographics

					foreach (Order thisOrder in thisSample.orders)
					{
						thisOrder.o_status.Set("S");
						thisOrder.status = eStatus.BL_DIRTY;
                    }

					foreach (DResult thisResult in thisSample.resultList)
					{
						thisResult.r_status.Set("S");
						thisResult.status = eStatus.BL_DIRTY;
                    }

					foreach (ctests thisCtest in thisSample.cuplist[0].ctlist)
					{
						thisCtest.ct_status.Set("S");
						thisCtest.status = eStatus.BL_DIRTY;
                    }

					foreach (cresults thisResult in thisSample.cuplist[0].crlist)
					{
						thisResult.cr_rstatus.Set("S");
						thisResult.resultdata.r_status.Set("S");
						thisResult.status = eStatus.BL_DIRTY;
						thisResult.resultdata.status = eStatus.BL_DIRTY;
                    }

					thisSample.s_status.Set("S");
					thisSample.status = eStatus.BL_DIRTY;

					// The sample tab is refreshed in a fixed order: clear the controls, then fill
					// the sample, requests and FG results.
					initializeSampleControls();
					populateSample(thisSample);
					populateRequests(thisSample);
					populateFGResults(thisSample);

					tabContol_OrderEntry.SelectTab(tab_Sample);
					break;

				case patientMatchStatus.New:
					// A New patient is built entirely from the controls by setPatientClass,
					// discarding whatever thisPatient held before.
					thisPatient = new Patient();
					setPatientClass();

					((List<Visit>)thisPatient.visits).Add(uPatient.visits[0]);
					thisPatient.visits[0].v_ptmrn.Set(thisPatient.pt_mrn.Get());
					thisPatient.visits[0].v_dtadmit.Set(DateTime.Now);

                    thisVisit = thisPatient.visits[0];
					populateVisit(thisVisit);

					// The visit is the template visit itself, which may already hold the template sample.
					if (!thisPatient.visits[0].samples.Contains(uPatient.visits[0].samples[0]))
						((List<Sample>)thisPatient.visits[0].samples).Add(uPatient.visits[0].samples[0]);

					if (rb_UseAuto.Checked)
						thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set("<AUTO>");	//a flag to the routine that uses it;
					else
						if (rb_UseEntered.Checked)
							thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(string.Empty);
						else
							if (rb_UseUnmatched.Checked)
								thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_accno.Set(_uSampleId);

					thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1].s_visit.Set(thisPatient.visits[0].v_id.Get());
					thisVisit = thisPatient.visits[0];
					populateVisit(thisVisit);

					thisSample = thisPatient.visits[0].samples[thisPatient.visits[0].samples.Count - 1];
					thisSample.s_visit.Set(thisVisit.v_id.Get());
					thisSample.status = eStatus.BL_DIRTY;
					thisPatient.samplist.Add(thisSample);

                    thisSample.cuplist[0].cup_status.Set("S");
					thisSample.cuplist[0].status = eStatus.BL_DIRTY;

					foreach (Order thisOrder in thisSample.orders)
					{
						thisOrder.o_status.Set("S");
						thisOrder.status = eStatus.BL_DIRTY;
                    }

					foreach (DResult thisResult in thisSample.resultList)
					{
						thisResult.r_status.Set("S");
						thisResult.status = eStatus.BL_DIRTY;
                    }

					foreach (ctests thisCtest in thisSample.cuplist[0].ctlist)
					{
						thisCtest.ct_status.Set("S");
						thisCtest.status = eStatus.BL_DIRTY;
                    }

					foreach (cresults thisResult in thisSample.cuplist[0].crlist)
					{
						thisResult.cr_rstatus.Set("S");
						thisResult.resultdata.r_status.Set("S");
						thisResult.status = eStatus.BL_DIRTY;
						thisResult.resultdata.status = eStatus.BL_DIRTY;
                    }

					thisSample.s_status.Set("S");
					thisSample.status = eStatus.BL_DIRTY;

					initializeSampleControls();
					populateSample(thisSample);
					populateRequests(thisSample);
					populateFGResults(thisSample);
                    
					tabContol_OrderEntry.SelectTab(tab_Sample);
					break;
			}
		}

		private void Patient_TextChanged(object sender, EventArgs e)
		{
			// Any edit marks the patient dirty and clears the MRN error set by mrn_Validating.
			this.mPatientDirty = true;
			err.SetError(this.tb_MRN, "");

			// None moves to New on the first edit; an Existing patient keeps its status and is
			// left alone.
			if (m_patient == patientMatchStatus.None)
			{
				m_patient = patientMatchStatus.New;
				gb_CreatLabNo.Enabled = true;
				return;
			}

			if (m_patient == patientMatchStatus.New)
			{
				gb_CreatLabNo.Enabled = true;
				return;
			}
		}
		#region ICD lookup 
		private void tb_DG1_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			// Pressing Ctrl opens the ICD selector seeded with the box's text. An empty selection
			// leaves the text unchanged.
			if (e.KeyCode == Keys.ControlKey)
			{
				ICDSelector selectICD = new ICDSelector(tb, tb.Text);
				selectICD.ShowDialog();
				if (selectICD.selectedICD == string.Empty)
					return;
				tb.Text = selectICD.selectedICD;
			}
		}
		#endregion

		#region initializeSystemValues
		/// <summary>
		/// Each branch that loads data first clears the patient controls and stops if
		/// populatePatient fails. The link intentions return without loading anything.
		/// </summary>
		private void processIntention(FindPatient fp)
		{
			PatientHelper ph = new PatientHelper();

			switch (fp.selected_intention)
			{
				case intention.linkTest:
				case intention.linkPanel:
				case intention.linkContainerTest:
				case intention.linkContainerPanel:
				case intention.linkAliquoted:
					return;

				case intention.editDemographics:
					initializePatientControls();
					if (!populatePatient(fp.selected_Mrn))
						return;

					// Editing demographics drops any current visit and sample, so later steps work
					// on the patient alone.
					thisVisit = null;
					thisSample = null;
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					thisState = intention.editDemographics;
					lbl_UserFeedback.Text = string.Format("{0}, {1} {2} {3}", this.tb_MRN.Text, tb_Fname.Text, tb_Lname.Text, tb_Middle.Text);
					lbl_UserFeedback.Visible = true;
					m_patient = patientMatchStatus.Existing;
					break;

				case intention.lookupPatient:
					initializePatientControls();
					if (!populatePatient(fp.selected_Mrn))
						return;

					// Looking up a patient always starts a new visit and opens the insurance tab.
					thisVisit = ph.addNewVisit(thisPatient);
					initializeVisitControls();
					setVisitClass();	//Converts visit data controls to set visit variables for input or update
					populateVisit(thisVisit);

					thisSample = null;
					tabContol_OrderEntry.SelectedTab = this.tabPage_Insurance;
					thisState = intention.lookupPatient;
					// The new text is appended to the current label text, which keeps what is
					// already shown there.
					lbl_UserFeedback.Text = string.Format("{0} VISIT:NEW SAMPLE:NEW", this.lbl_UserFeedback.Text);
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					break;

				case intention.lookupVisit:
					initializePatientControls();
					if (!populatePatient(fp.selected_Mrn))
						return;

					initializeVisitControls();
					// The visit is read before the id is checked, and an empty id replaces it with
					// a newly added visit.
					thisVisit = ph.readVisit(fp.selected_Visit, thisPatient);
					if (fp.selected_Visit != string.Empty)
					{
						populateVisit(thisVisit);
						setVisitClass();	//Converts visit data controls to set visit variables for input or update
					}
					else
					{
						thisVisit = ph.addNewVisit(thisPatient);
						initializeVisitControls();
						setVisitClass();	//Converts visit data controls to set visit variables for input or update
						populateVisit(thisVisit);
					}

					m_patient = patientMatchStatus.Existing;
					break;

				case intention.addSample:
					initializePatientControls();
					if (!populatePatient(fp.selected_Mrn))
						return;

					initializeVisitControls();
					thisVisit = ph.readVisit(fp.selected_Visit, thisPatient);
					populateVisit(thisVisit);
					setVisitClass();	//Converts visit data controls to set visit variables for input or update
					// addSample asks the user to pick a visit if needed and creates the new
					// sample; copyToDocs is cleared for it afterwards.
					addSample();
					copyToDocs.Clear();
					thisState = intention.addSample;
					lbl_UserFeedback.Text = string.Format("{0} VISIT:{1}, NEW SAMPLE", this.lbl_UserFeedback.Text, thisVisit.v_id.Get());
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					tabContol_OrderEntry.SelectedTab = this.tab_Sample;
					break;

				case intention.editSample:
					initializePatientControls();
					if (!populatePatient(fp.selected_Mrn))
						return;

					initializeVisitControls();
					thisVisit = ph.readVisit(fp.selected_Visit, thisPatient);
					populateVisit(thisVisit);
					// The sample is read under its own lock. On refusal the locks are released and
					// the visit controls cleared, while the patient stays loaded.
					thisSample = ph.readSampleLock(fp.selected_Accno, thisPatient, out oSampleLock);

					if (oSampleLock.lockstatus != LockStatus.LOCK_SUCCESS)
					{
						UserHelper uh = new UserHelper();
						MessageBox.Show(string.Format("{0} is currently being edited by {1}, Try again later", fp.selected_Accno, uh.readUserName(oSampleLock.lockedby.Get())), "Warning");
						clearLocks();
						initializeVisitControls();
						return;
					}

					populateSample(thisSample);
					// Cups and orders are read after populateSample and before populateRequests,
					// which shows them.
					ph.readCups4Sample(thisSample);
					ph.readOrders(fp.selected_Accno, thisPatient);
					populateRequests(thisSample);
					populateCopyTo(thisSample);

					lbl_UserFeedback.Text = string.Format("{0} VISIT:{1}, SAMPLE:{2}", this.lbl_UserFeedback.Text, thisVisit.v_id.Get(), thisSample.s_accno.Get());
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					thisState = intention.editSample;
					gb_Sample.Visible = true;
					this.fg_Request.Visible = true;
                    tabContol_OrderEntry.SelectedTab = tab_Sample;
					break;
			}
		}
		#endregion

		#region intialize Group Controls
		/// <summary>
		/// Sets the guard flag while clearing the box so the TextChanged handlers ignore the
		/// cleared values. It then reapplies the refreshed field defaults and disables lab-number
		/// creation.
		/// </summary>
		private void initializePatientControls()
		{
			this.patientInitialize = true;
			clearGroupControls(gb_Patient);
			defaults.refreshDefaults();

			foreach (Defaults.fields fieldItem in defaults.patientDefaults)
				setAttributes(fieldItem, gb_Patient);

			gb_CreatLabNo.Enabled = false;
			patientInitialize = false;
		}

		/// <summary>
		/// Copies the controls back into thisPatient, the reverse of populatePatient.
		/// </summary>
		private void setPatientClass()
		{
			thisPatient.pt_mrn.Set(this.tb_MRN.Text);
			thisPatient.pt_addr1.Set(this.tb_Addr1.Text);
			thisPatient.pt_addr2.Set(this.tb_Addr2.Text);
			thisPatient.pt_city.Set(this.tb_city.Text);
			thisPatient.pt_city2.Set(this.tb_city2.Text);
			thisPatient.pt_state.Set(this.tb_state.Text);
			thisPatient.pt_zip.Set(this.mtb_zip.Text);
			thisPatient.pt_country.Set(this.tb_country.Text);
			thisPatient.pt_ssn.Set(this.mtb_ssn.Text);
			thisPatient.pt_maidenname.Set(this.tb_MaidenName.Text);
			thisPatient.pt_fname.Set(this.tb_Fname.Text);
			thisPatient.pt_lname.Set(this.tb_Lname.Text);
			thisPatient.pt_mi.Set(tb_Middle.Text);
			thisPatient.pt_sex.Set(mcb_Sex.SelectedValue);
			thisPatient.pt_dob.Set(dth.ReturnDatabaseDateTime(this.mtb_dob.Text));
			thisPatient.pt_tob.Set(this.mtb_tob.Text);

			// Creation time and creating user are stamped only on an empty (BL_EMPTY) record,
			// never on a loaded one.
			if (thisPatient.status == eStatus.BL_EMPTY)
			{
				thisPatient.pt_dtcreate.Set(DateTime.Now);
				thisPatient.pt_createby.Set(globalData.mUID);
			}

			// Physician and location store null when nothing is selected, while race and species
			// take SelectedValue as it stands.
			if (mcb_Primaryphysician.SelectedIndex == -1)
				thisPatient.pt_primaryphysician.Set(null);
			else
				thisPatient.pt_primaryphysician.Set(mcb_Primaryphysician.SelectedValue);

			if (mcb_Primarylocation.SelectedIndex == -1)
				thisPatient.pt_primarylocation.Set(null);
			else
				thisPatient.pt_primarylocation.Set(mcb_Primarylocation.SelectedValue);

			thisPatient.pt_hphone.Set(this.mtb_hphone.Text);
			thisPatient.pt_wphone.Set(this.mtb_wphone.Text);
			thisPatient.pt_email.Set(this.tb_Email.Text);
			thisPatient.pt_cell.Set(this.mtb_cell.Text);
			thisPatient.pt_race.Set(this.mcb_race.SelectedValue);
			thisPatient.pt_species.Set(this.mcb_Species.SelectedValue);
			thisPatient.pt_comments.Set(this.rtb_comments.Text);

			// Writing the controls into a loaded record marks it BL_DIRTY.
			if (thisPatient.status == eStatus.BL_UNLOADED)
				thisPatient.status = eStatus.BL_DIRTY;
		}

		private bool addSample()
		{
			bool ok = true;
			// Repeats visit selection until a visit is chosen; answering No returns false without
			// creating a sample.
			while (ok)
			{
				if (!selectVisit("Select Visit to add Sample to"))	//sets up the visit class anyways
				{
					if (MessageBox.Show("You have not selected a Visit to which to add a new Sample. Try again?", "Warning", MessageBoxButtons.YesNo) != DialogResult.Yes)
						return false;
				}
				else
				{
					ok = false;
				}
			}

			createNewSample();

			gb_Sample.Visible = true;
			this.fg_Request.Visible = true;
			tabContol_OrderEntry.SelectedTab = tab_Sample;
			tb_LabNo.Focus();
			// newSample records that the sample on screen was created here rather than loaded.
			newSample = true;

			return true;
		}

		private bool selectVisit(string prompt)
		{
			// With no current visit and no visits on record, a new visit is created and counts as
			// selected.
			if (thisVisit == null && thisPatient.visits.Count == 0)
			{
				//add a new visit
				thisVisit = ph.addNewVisit(thisPatient);
				this.initializeVisitControls();
				setVisitClass();	//Converts visit data controls to set visit variables for input or update
				return true;
			}
			else if (thisVisit == null && thisPatient.visits.Count > 1)
			{
				//Ask them which one
				string sql = string.Format("Select v_id As Visit, v_dtadmit as 'Admit Date' From visit Where v_ptmrn = '{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(thisPatient.pt_mrn.Get() ?? string.Empty));
				FindPopUp fp = new FindPopUp(sql, prompt, currentTab);
				fp.ShowDialog();

				if (fp.Selected == null)
					return false;

				DataRow vdr = fp.Selected;		//always ["Visit"] 

				// Matches the chosen row's Visit column against each visit id. List.Find returns
				// null when nothing matches, so thisVisit would then be null.
				thisVisit = thisPatient.visits.Find(v => v.v_id.Get() == vdr["Visit"].ToString());
				populateVisit(thisVisit);
				return true;
			}
			else if (thisVisit != null)
				return true;
			else
			{
				// Reached only with no current visit and exactly one visit on record, which is
				// taken without asking.
				thisVisit = ((List<Visit>)thisPatient.visits)[0];
				populateVisit(thisVisit);

				return true;
			}
		}
		#endregion
	}
}
