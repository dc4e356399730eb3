/*
 * Loads a patient, visit and sample into the order entry screen according to the lookup intention,
 * and keeps the test ICD grid in step with the sample's orders. processIntention is the entry
 * point: it resets the reject button and the containers tab, then switches on the intention. Every
 * branch that shows a record first calls populatePatient, which takes the patient edit lock and
 * fills the patient controls, before it fills the visit and sample. setPatientClass writes the
 * patient controls back into m_Patient, and populatePatientTabValues does the reverse. The ICD
 * helpers match each fg_TestICD row to a sample order by its ts_id cell, and keep ICD codes from
 * column 4 onward.
 */
using CommonControls;
using CommonLib;
using MakarovDev.ExpandCollapsePanel;
using MySqlClient;
using Reporting;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Xml;
using XL = xLab.Common;
using static CommonLib.DataControlProvider;
using Path = System.IO.Path;
using xLab.Types;
using xLabShared;
using PatientHelper = xLab.Common.PatientHelper;

namespace xLab
{
	public partial class cOrderEntry : System.Windows.Forms.UserControl, IControlInit
	{
		/// <summary>
		/// Doubles backslashes and single quotes so the text can sit inside a single-quoted SQL
		/// literal, and turns null into an empty string; for example O'Brien becomes O''Brien.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Drops the ICD code in column nCol + 4 of the given row from the matching order. A code
		/// whose status is still add is taken out of ICDlist entirely. Any other code stays in the
		/// list, flagged with the remove status. The grid cell itself is not cleared here, and the
		/// method simply returns if the cell, order or code is not found.
		/// </summary>
		private void deleteICD(int nRow, int nCol)
		{
			// Remove Code
			if (this.fg_TestICD.Rows[nRow][nCol + 4] == null) {
				return;
			}
			// The order is the first one in the sample whose o_testid equals this row's ts_id
			// value.
			OrderDto or = m_Sample.SampleOrders.Find(or => or.o_testid == Convert.ToInt32(this.fg_TestICD.Rows[nRow]["ts_id"]));
			if (or == null) { return; }
			OrderIcdDto oi = or.ICDlist.Find(ic => ic.icd.icd_code == this.fg_TestICD.Rows[nRow][nCol + 4].ToString());
			if (oi == null) { return; }

			if (oi.Status == xLab.Enums.eStatus.enum_status_add) {
				or.ICDlist.Remove(oi);
			}
			else {
				oi.Status = xLab.Enums.eStatus.enum_status_remove;
			}
			return;
		}

		/// <summary>
		/// Builds an OrderIcdDto that links the order id to the looked-up ICD and appends it to the
		/// order's ICDlist. The code is then written into grid column nCol + 4. If no order matches
		/// the row's test, neither the list nor the grid changes.
		/// </summary>
		private void addNewICD(int nRow, int nCol, string code)
		{
			// Add New Code

			OrderDto or = m_Sample.SampleOrders.Find(or => or.o_testid == Convert.ToInt32(this.fg_TestICD.Rows[nRow]["ts_id"]));
			if (or == null) {
				return;
			}
			IcdDto icd = IcdModel.FromCode(code);
			OrderIcdDto oicd = new OrderIcdDto() {
				x_oid = or.o_id,
				x_icd = icd.icd_code,
				icd = icd
			};
			or.ICDlist.Add(oicd);
			fg_TestICD.Rows[nRow][nCol + 4] = code;
		}

		/// <summary>
		/// Appends a grid row for the test, filling its ts_id cell and its Test cell with the
		/// test's code, then resizes the columns to fit.
		/// </summary>
		private void addICD(int testId)
		{
			fg_TestICD.Rows.Add();
			fg_TestICD.Rows[fg_TestICD.Rows.Count - 1]["ts_id"] = testId;
			fg_TestICD.Rows[fg_TestICD.Rows.Count - 1]["Test"] = TestModel.FromTid(testId).ts_code;
			fg_TestICD.AutoSizeCols();
		}

		/// <summary>
		/// Only slots 0 to 3 are accepted. The code goes into the last grid row twice, at col + 4
		/// and col + 8, so slot 2 fills columns 6 and 10.
		/// </summary>
		private void addICDCode(string code, int col)
		{
			if (col > 3) { return; }
			this.fg_TestICD.Rows[this.fg_TestICD.Rows.Count - 1][col + 4] = code;
			this.fg_TestICD.Rows[this.fg_TestICD.Rows.Count - 1][col + 8] = code;
		}

		private void removeICD(int testId)
		{
			// A result below 1, meaning no row or row 0, leaves the grid unchanged.
			int nR = this.fg_TestICD.FindRow(testId, 1, 2);
			if (nR < 1) { return; }

			this.fg_TestICD.Rows.Remove(nR);
			this.fg_TestICD.AutoSizeCols();
		}

		private void setupSampleICD()
		{
			return;
		}

		/// <summary>
		/// Holds initialize true during the whole dispatch and clears it only after
		/// resetChangedFlags at the end. The reject button is reset to gray and the containers tab
		/// is removed first, so only the EditSample branch shows that tab again.
		/// </summary>
		private void processIntention(dPatientSampleLookup psl)
		{
			thisState = psl.selected_Intention;
			PatientHelper ph = new();
			initialize = true;
			m_SampleRejectEdit = false;
			btn_RejectSample.BackColor = System.Drawing.Color.Gray;
			btn_RejectSample.ForeColor = System.Drawing.Color.Black;
			btn_RejectSample.Text = "Reject Sample";

			if (this.tabContol_OrderEntry.TabPages.Contains(tab_Containers)) {
				this.tabContol_OrderEntry.TabPages.Remove(tab_Containers);
			}
			// The not-found and no-action intentions have nothing to show, so they only clear the
			// screen.
			switch (psl.selected_Intention) {
				case PSLookupIntention.NoAction:
				case PSLookupIntention.PatientNotFound:
				case PSLookupIntention.VisitNotFound:
				case PSLookupIntention.SampleNotFound:
				case PSLookupIntention.OrderNotFound:
					clearScreen();
					break;

				case PSLookupIntention.EditDemographics:

					// populatePatient returns false when another user holds the patient lock; the
					// screen is then cleared rather than shown.
					if (!populatePatient()) {
						clearScreen();
						break;
					}
					// With no visit or sample held, only the patient fields are in play.
					m_Visit = null;
					m_Sample = null;
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					this.thisState = PSLookupIntention.EditDemographics;
					// Shows the MRN followed by the first, last and middle names, for example
					// "123, Ann Lee B".
					lbl_UserFeedback.Text = string.Format("{0}, {1} {2} {3}", tb_MRN.Text, tb_Fname.Text, tb_Lname.Text, tb_Middle.Text);
					lbl_UserFeedback.Visible = true;
					this.m_PrimaryLocationFacility = m_Patient.pt_facility;
					UpdateByTech(this.m_PrimaryLocationFacility);


					break;
				case PSLookupIntention.EditDemographicsWithVisit:
					if (!populatePatient()) {
						clearScreen();
						break;
					}
					// The visit is picked from the patient's visits by the id chosen in the
					// lookup. Note that thisState is then set to plain EditDemographics.
					m_Visit = m_Patient.Visits.Find(v => v.v_id == psl.selected_Visit);

					populateVisit(m_Visit);
					m_Sample = null;
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					this.thisState = PSLookupIntention.EditDemographics;
					lbl_UserFeedback.Text = string.Format("{0}, {1} {2} {3}", tb_MRN.Text, tb_Fname.Text, tb_Lname.Text, tb_Middle.Text);
					lbl_UserFeedback.Visible = true;
					this.m_PrimaryLocationFacility = m_Patient.pt_facility;
					UpdateByTech(this.m_PrimaryLocationFacility);
					break;

				case PSLookupIntention.NewVisit:
					if (!populatePatient()) {
						clearScreen();
						break;
					}

					initializeVisitControls();
					SetVisitDefaultValues();

					// The new visit is created and filled from the controls before the
					// carry-forward check, so the insurance copy has a target.
					m_Visit = VisitModel.AddNewVisit(m_Patient);
					setVisitClass();

					// The insurance carry-forward parameter for the defaults facility decides
					// whether the newest earlier visit's insurance is copied. Both a missing
					// parameter and a false value skip the copy.
					SysParamDto defaultSample = SysParamsModel.GetParam(SysParamsModel.SysInsCarryForward, m_Defaultsfacility);
					if (defaultSample != null) {
						if (defaultSample.sys_bool) {
							// A patient still in add status has no stored visits to copy from.
							if (m_Patient.status != xLab.Enums.eStatus.enum_status_add) {
								using (var mc = new MySqlClientProxy()) {
									// Lists every visit of this MRN joined to its insurance rows,
									// newest admit date first, so row 0 comes from the most recent
									// visit.
									string q =
										@"
SELECT * FROM visit v
LEFT JOIN visitins vi ON vi.vins_vid = v.v_id
WHERE v.v_ptmrn = '"
										+ EscapeSql(m_Patient.pt_mrn)
										+ @"'
ORDER BY v.v_dtadmit DESC;
";
									DataTable dt1 = mc.DtQuery(q);
									if (dt1.Rows.Count > 0) {
										VisitDto vDefault = VisitModel.FromVid(dt1.Rows[0].ToDbString("v_id"));
										// Insurance, ward and room come from the earlier visit.
										// The visit id, admit time and type are taken again from
										// the new visit's controls.
										m_Visit.insurance = vDefault.insurance.Clone(vDefault.insurance);
										m_Visit.v_id = tb_VisitId.Text;
										m_Visit.v_dtadmit = dttb_Admit.ToDateTime(QSCommonEnv.DateTimeFormat);
										m_Visit.v_type = gcb_VisitType.Get();
										m_Visit.v_ward = vDefault.v_ward;
										m_Visit.v_room = vDefault.v_room;
									}
								}
							}
						}
					}
					// Filling the controls after the copy makes the carried insurance visible, and
					// the Insurance tab is selected next.
					populateVisit(m_Visit);
					m_Sample = null;
					tabContol_OrderEntry.SelectedTab = tabPage_Insurance;
					thisState = PSLookupIntention.NewVisit;
					// Appends to the feedback text that populatePatient already set.
					lbl_UserFeedback.Text = string.Format("{0} VISIT:NEW SAMPLE:NEW", lbl_UserFeedback.Text);
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					m_PrimaryLocationFacility = m_Patient.pt_facility;
					UpdateByTech(this.m_PrimaryLocationFacility);
					break;
				// After the sample defaults are applied and the visit controls are written to
				// m_Visit, addSample asks for a visit if needed and creates the sample.
				case PSLookupIntention.NewSample:

					if (!populatePatient()) {
						clearScreen();
						break;
					}
					m_Visit = m_Patient.Visits.Find(v => v.v_id == psl.selected_Visit);
					populateVisit(m_Visit);

					SetSampleDefaultValues();

					setVisitClass();
					addSample();
					thisState = PSLookupIntention.NewSample;
					lbl_UserFeedback.Text = lbl_UserFeedback.Text + " VISIT:" + m_Visit.v_id + ", NEW SAMPLE";
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					m_PrimaryLocationFacility = m_Patient.pt_facility;
					UpdateByTech(this.m_PrimaryLocationFacility);
					break;
				// This branch expects m_Sample to already hold the sample to edit, because it is
				// shown and read without being assigned here.
				case PSLookupIntention.EditSample:

					if (!populatePatient()) {
						clearScreen();
						// This case breaks like the others, so resetChangedFlags and the reset of
						// initialize still run after a lock failure.
						break;
					}

					// The patient's facility is used only when no primary facility is already set
					// and the patient has one.
					if (this.m_PrimaryLocationFacility == null) {
						if (m_Patient.pt_facility != null) {
							this.m_PrimaryLocationFacility = m_Patient.pt_facility;
							UpdateByTech(this.m_PrimaryLocationFacility);
						}
					}

					m_Visit = m_Patient.Visits.Find(v => v.v_id == psl.selected_Visit);

					populateVisit(m_Visit);
					populateSample(m_Sample);

					// An order location id above zero gives the ordering facility. That facility
					// drives UpdateByTech only when there is still no primary facility.
					if (m_Sample.s_orderlocation > 0) {
						m_OrderingLocationFacility = LocationModel.FromId(m_Sample.s_orderlocation).loc_facility;
					}
					newSample = false;

					if (this.m_PrimaryLocationFacility == null && this.m_OrderingLocationFacility != null) {
						UpdateByTech(this.m_OrderingLocationFacility);
					}

					populateRequests(m_Sample);
					populatePanels(m_Sample);
					populateCopyTo(m_Sample);
					lbl_UserFeedback.Text = lbl_UserFeedback.Text + " VISIT:" + m_Visit.v_id + ", SAMPLE:" + m_Sample.s_accno;
					lbl_action.Text = "Editing Patient";
					lbl_action.Visible = true;
					lbl_sampaction.Text = "Editing Sample";
					lbl_sampaction.Visible = true;
					thisState = PSLookupIntention.EditSample;
					gb_Sample.Visible = true;
					fg_LabRequest.Visible = true;
					fg_Panels.Visible = true;
					tabContol_OrderEntry.SelectedTab = tab_Sample;
					InitSampleIcd(m_Sample);

					// Only the edit-sample path adds the containers tab back and fills its grid.
					tabContol_OrderEntry.TabPages.Add(tab_Containers);
					PopulateFgContainers();
					// A sample counts as rejected when any of its orders has the test code
					// SampReject. The button then turns green and switches to editing the reject
					// message.
					if (m_Sample.SampleOrders.Find(o => o.ts_code == "SampReject") != null) {
						btn_RejectSample.BackColor = System.Drawing.Color.Green;
						btn_RejectSample.ForeColor = System.Drawing.Color.White;
						btn_RejectSample.Text = "Edit Reject Message";
						m_SampleRejectEdit = true;
					}
					else {
						btn_RejectSample.BackColor = System.Drawing.Color.LightGray;
						btn_RejectSample.ForeColor = System.Drawing.Color.Black;
						btn_RejectSample.Text = "Reject Sample";
						m_SampleRejectEdit = false;
					}
					break;
				// Matchup shows the m_Visit and m_Sample already held. Unlike EditSample, it does
				// not update facilities, add the containers tab or select a tab.
				case PSLookupIntention.Matchup:
					// populatePatient takes the edit lock on the patient. When it fails the screen
					// is cleared, so nothing can be matched without the lock.
					if (!populatePatient()) {
						clearScreen();
						break;
					}

					populateVisit(m_Visit);
					populateSample(m_Sample);
					newSample = false;
					populateRequests(m_Sample);
					populatePanels(m_Sample);
					populateCopyTo(m_Sample);
					lbl_UserFeedback.Text = lbl_UserFeedback.Text + " VISIT:" + m_Visit.v_id + ", SAMPLE:" + m_Sample.s_accno;
					lbl_action.Text = "Match Patient";
					lbl_action.Visible = true;
					lbl_sampaction.Text = "Match Sample";
					lbl_sampaction.Visible = true;
					thisState = PSLookupIntention.Matchup;
					gb_Sample.Visible = true;
					fg_LabRequest.Visible = true;
					fg_Panels.Visible = true;
					InitSampleIcd(m_Sample);
					if (m_Sample.SampleOrders.Find(o => o.ts_code == "SampReject") != null) {
						btn_RejectSample.BackColor = System.Drawing.Color.Green;
						btn_RejectSample.ForeColor = System.Drawing.Color.White;
						btn_RejectSample.Text = "Edit Reject Message";
						m_SampleRejectEdit = true;
					}
					else {
						btn_RejectSample.BackColor = System.Drawing.Color.LightGray;
						btn_RejectSample.ForeColor = System.Drawing.Color.Black;
						btn_RejectSample.Text = "Reject Sample";
						m_SampleRejectEdit = false;
					}
					break;
			}
			// Runs after every branch, including the ones that only cleared the screen.
			resetChangedFlags();
			initialize = false;
		}

		/// <summary>
		/// Clears the patient group and applies each PATIENT default's attributes to its control;
		/// setAttributes returns a tab index, or -1.
		/// </summary>
		private void SetPatientAttributes()
		{
			patientInitialize = true;
			clearGroupControls(gb_Patient);
			List<DefaultDto> defaults = DefaultsModel.FromGroup("PATIENT", m_Defaultsfacility);
			int nSmallestTabIndex = 99999;
			Control c = null;
			foreach (DefaultDto def in defaults) {
				int tabIndex = setAttributes(def, gb_Patient);
				if (tabIndex != -1 && tabIndex < nSmallestTabIndex) {
					nSmallestTabIndex = tabIndex;
					c = findControlByTag(def.def_field, gb_Patient);
				}
			}
			// The control of the first visible default becomes the group's FirstTab entry,
			// replacing any earlier one. If no default is visible, the entry is left as it was.
			foreach (DefaultDto def in defaults) {
				if (def.def_visable == true) {
					Control ctrlFirstTab = findControlByTag(def.def_field, gb_Patient);
					if (FirstTab.ContainsKey(gb_Patient.Name)) {
						// This is to account for attempts to re-add a view key
						FirstTab[gb_Patient.Name] = ctrlFirstTab;
						break;
					}
					else {
						FirstTab.Add(gb_Patient.Name, ctrlFirstTab);
						break;
					}
				}
			}

			patientInitialize = false;
		}
		/// <summary>
		/// Writes each PATIENT default's value into its control, with initialize held true during
		/// the loop.
		/// </summary>
		private void SetPatientDefaults()
		{
			List<DefaultDto> defaults = DefaultsModel.FromGroup("PATIENT", m_Defaultsfacility);
			initialize = true;
			foreach (DefaultDto def in defaults) {
				SetDefaultValues(def, gb_Patient);
			}
			initialize = false;
		}
		/// <summary>
		/// Applies the same attributes and FirstTab entry as SetPatientAttributes, then enables
		/// adding a sample and hides both patient save buttons.
		/// </summary>
		private void initializePatientControls()
		{
			patientInitialize = true;
			clearGroupControls(gb_Patient);
			List<DefaultDto> defaults = DefaultsModel.FromGroup("PATIENT", m_Defaultsfacility);
			int nSmallestTabIndex = 99999;
			Control c = null;
			foreach (DefaultDto def in defaults) {
				int tabIndex = setAttributes(def, gb_Patient);
				if (tabIndex != -1 && tabIndex < nSmallestTabIndex) {
					nSmallestTabIndex = tabIndex;
					c = findControlByTag(def.def_field, gb_Patient);
				}
			}
			foreach (DefaultDto def in defaults) {
				if (def.def_visable == true) {
					Control ctrlFirstTab = findControlByTag(def.def_field, gb_Patient);
					if (FirstTab.ContainsKey(gb_Patient.Name)) {
						// This is to account for attempts to re-add a view key
						FirstTab[gb_Patient.Name] = ctrlFirstTab;
						break;
					}
					else {
						FirstTab.Add(gb_Patient.Name, ctrlFirstTab);
						break;
					}
				}
			}
			btn_AddSample.Enabled = true;
			btn_PatientSave.Visible = false;
			btn_PatientSaveAndNew.Visible = false;
			patientInitialize = false;
		}

		/// <summary>
		/// Copies every patient control into m_Patient. The creation time and user are stamped only
		/// while the patient is still in add status.
		/// </summary>
		private void setPatientClass()
		{
			m_Patient.pt_mrn = this.tb_MRN.Text;
			m_Patient.pt_addr1 = this.tb_Addr1.Text;
			m_Patient.pt_addr2 = this.tb_Addr2.Text;
			m_Patient.pt_city = this.tb_city.Text;
			m_Patient.pt_city2 = this.tb_city2.Text;
			m_Patient.pt_state = this.tb_state.Text;
			m_Patient.pt_zip = this.mtb_zip.Text;
			m_Patient.pt_country = this.tb_country.Text;
			m_Patient.pt_ssn = this.mtb_ssn.Text;
			m_Patient.pt_maidenname = this.tb_MaidenName.Text;
			m_Patient.pt_fname = this.tb_Fname.Text;
			m_Patient.pt_lname = this.tb_Lname.Text;
			m_Patient.pt_mi = this.tb_Middle.Text;
			m_Patient.pt_sex = mcb_Sex.SelectedValue.OtoString();
			m_Patient.pt_dob = dtb_Dob.ToDate(QSCommonEnv.DateTimeFormat);
			m_Patient.pt_tob = ttb_Tob.ToTime(QSCommonEnv.DateTimeFormat);
			if (m_Patient.status == xLab.Enums.eStatus.enum_status_add) {
				m_Patient.pt_dtcreate = DateTime.Now;
				m_Patient.pt_createby = QSCommonEnv.mUID;
			}
			m_Patient.pt_primaryphysician = pcb_Doc.Get();
			m_Patient.pt_primarylocation = lcb_Ploc.Get();
			m_Patient.pt_salesrep = gcb_SalesRep.Get();
			// With facility-specific locations and doctors, the current facility is used.
			// Otherwise the facility comes from the selected primary location, falling back to
			// m_facility when there is no location row.
			if (this.m_FacilitySpecificLocsDocs) {
				m_Patient.pt_facility = QSCommonEnv.Facility;
			}
			else {
				LocationDto ld = LocationModel.FromDataRow(lcb_Ploc.SelectedRow);
				m_Patient.pt_facility = ld?.loc_facility ?? m_facility;
			}
			m_Patient.pt_hphone = mtb_hphone.Text;
			m_Patient.pt_wphone = mtb_wphone.Text;
			m_Patient.pt_email = tb_Email.Text;
			m_Patient.pt_cell = mtb_cell.Text;
			// Race and species are written only when a selection above 0 exists, so otherwise the
			// stored values are kept.
			if (this.cbx_Race.GetSelected() > 0) { m_Patient.pt_race = cbx_Race.SelectedRow.ToInt("sr_idx", true); }
			if (this.cbx_Species.GetSelected() > 0) { m_Patient.pt_species = cbx_Species.SelectedRow.ToInt("sr_idx", true); }
			m_Patient.pt_ethnicgroup = cbx_EthnicGroup.GetSelected();
			m_Patient.pt_comments = rtb_comments.Text;

			// A pending patient becomes changed, while one in add status stays in add status.
			if (m_Patient.status == xLab.Enums.eStatus.enum_status_pending) {
				m_Patient.status = xLab.Enums.eStatus.enum_status_change;
			}
		}

		/// <summary>
		/// Fills the patient controls from m_Patient, using empty strings for the masked fields
		/// when their values are null. At the end it sets patientInitialize false, which
		/// populatePatient set true.
		/// </summary>
		private void populatePatientTabValues()
		{
			tb_MRN.Text = m_Patient.pt_mrn;
			tb_Addr1.Text = m_Patient.pt_addr1;
			tb_Addr2.Text = m_Patient.pt_addr2;
			tb_city.Text = m_Patient.pt_city;
			tb_city2.Text = m_Patient.pt_city2;
			tb_state.Text = m_Patient.pt_state;
			mtb_zip.Text = m_Patient.pt_zip ?? string.Empty;
			tb_country.Text = m_Patient.pt_country;
			dtb_Dob.Text = m_Patient.pt_dob.ToDate(QSCommonEnv.DateTimeFormat);
			ttb_Tob.Text = m_Patient.pt_tob.ToTime(QSCommonEnv.DateTimeFormat);
			mcb_Sex.SelectedValue = m_Patient.pt_sex;
			mtb_ssn.Text = m_Patient.pt_ssn ?? string.Empty;
			tb_MaidenName.Text = m_Patient.pt_maidenname;
			tb_Lname.Text = m_Patient.pt_lname;
			tb_Fname.Text = m_Patient.pt_fname;
			tb_Middle.Text = m_Patient.pt_mi;
			cbx_Race.Set(m_Patient.pt_race);
			cbx_Species.Set(m_Patient.pt_species);
			cbx_EthnicGroup.Set(m_Patient.pt_ethnicgroup);
			lcb_Ploc.Set(m_Patient.pt_primarylocation);
			pcb_Doc.Set(m_Patient.pt_primaryphysician);
			gcb_SalesRep.Set(m_Patient.pt_salesrep);
			mtb_hphone.Text = m_Patient.pt_hphone ?? string.Empty;
			mtb_wphone.Text = m_Patient.pt_wphone ?? string.Empty;
			mtb_cell.Text = m_Patient.pt_cell ?? string.Empty;
			tb_Email.Text = m_Patient.pt_email;
			rtb_comments.Text = m_Patient.pt_comments;

			// An unmatched patient hides Add Sample and is labelled as matching; otherwise the
			// patient is labelled as being edited.
			if (m_IsUnmatched) {
				btn_AddSample.Visible = false;
				btn_PatientSave.Visible = false;
				btn_PatientSaveAndNew.Visible = false;
				lbl_UserFeedback.Text = string.Format("Matching: MRN {0}, Patient {1} {2}", m_Patient.pt_mrn, m_Patient.pt_fname, m_Patient.pt_lname);
				lbl_UserFeedback.Visible = true;
			}
			else {
				btn_AddSample.Visible = true;
				btn_PatientSave.Visible = false;
				btn_PatientSaveAndNew.Visible = false;
				lbl_UserFeedback.Text = string.Format("EDITING: MRN {0}, Patient {1} {2}", m_Patient.pt_mrn, m_Patient.pt_fname, m_Patient.pt_lname);
				lbl_UserFeedback.Visible = true;
			}
			patientInitialize = false;
		}

		/// <summary>
		/// Requires m_Patient to be set. The lock is taken for the current user, and on failure the
		/// message names the user in oPatientLock who holds it.
		/// </summary>
		private bool populatePatient()
		{
			patientInitialize = true;
			if (!PatientModel.Lock(xLab.Common.LockType.Patient, UserModel.FromId(QSCommonEnv.mUID), m_Patient, out oPatientLock)) {
				MessageBox.Show(string.Format(@"{0} is currently being edited by
                    {1}.  Try again later", m_Patient.pt_mrn, UserModel.FromId(oPatientLock.Lockedby).FullName), "Warning");
				return false;
			}
			populatePatientTabValues();
			patientInitialize = false;
			return true;
		}

		/// <summary>
		/// Repeats the visit prompt until a visit is chosen. If the user declines to try again, it
		/// returns false with no sample created. Otherwise it creates the sample, shows the sample
		/// controls, focuses the lab number and marks the sample as new.
		/// </summary>
		private bool addSample()
		{
			bool b = true;
			while (b) {
				if (!selectVisit("Select Visit to add Sample to")) {
					if (MessageBox.Show("You have not selected a Visit to which to add a new Sample. Try again?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) {
						continue;
					}
					else {
						return false;
					}
				}
				else {
					b = false;
				}
			}
			createNewSample();
			gb_Sample.Visible = true;
			fg_LabRequest.Visible = true;
			fg_Panels.Visible = true;
			tabContol_OrderEntry.SelectedTab = tab_Sample;
			tb_LabNo.Focus();
			newSample = true;
			return true;
		}
		/// <summary>
		/// Resolves m_Visit in one of four ways. A patient with no visits gets a new one built from
		/// the visit controls. An unset visit with more than one candidate is chosen from a popup,
		/// and cancelling it returns false. An already set visit is kept. A single visit is taken
		/// as is.
		/// </summary>
		private bool selectVisit(string prompt)
		{
			if (m_Visit == null && m_Patient.Visits.Count == 0) {
				m_Visit = VisitModel.AddNewVisit(m_Patient);
				initializeVisitControls();
				setVisitClass();
				return true;
			}
			else if (m_Visit == null && m_Patient.Visits.Count > 1) {
				// The popup lists each visit id with its admit date, and the chosen row's Visit
				// column is matched back to the patient's visits.
				string sql = string.Format("Select v_id As Visit, v_dtadmit as 'Admit Date' From visit Where v_ptmrn = '{0}'", EscapeSql(m_Patient.pt_mrn));

				FindPopUp dlg = new(sql, prompt, m_CurrentTab);
				dlg.ShowDialog();
				if (dlg.Selected == null) {
					return false;
				}
				else {
					DataRow dr = dlg.Selected;
					m_Visit = m_Patient.Visits.Find(v => v.v_id == dr["Visit"].ToString());
					populateVisit(m_Visit);
					return true;
				}
			}
			else if (m_Visit != null) {
				return true;
			}
			else {
				// Reached only when m_Visit is null and the patient has exactly one visit.
				m_Visit = m_Patient.Visits[0];
				populateVisit(m_Visit);
				return true;
			}
		}
	}
}
