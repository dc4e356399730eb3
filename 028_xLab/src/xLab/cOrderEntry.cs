/*
 * Drives an order-entry screen in a fixed order: picking a facility sets the facility-wide state
 * and reloads the label printer list, and picking a label printer records it globally and then
 * runs Setup. Setup fills every lookup combo and grid and sets the grid styles. It reads system
 * parameters that decide which tabs and group boxes show, and builds the per-tab order lists from
 * m_OeTests. It ends by either opening the current sample for matchup or starting a new entry. The
 * remaining handlers keep dependent fields in step with combo choices, such as insurance plan
 * codes and the sample's reference lab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using Evaluant.Calculator;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using CommonLib;
using xLabShared;
using prineTia.Framework;
using xWidgets;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using PatientHelper = xLab.Common.PatientHelper;
using TestHelper = xLabShared.TestHelper;
using DateTimeHandler = xLab.Common.DateTimeHandler;

namespace xLab
{
    public partial class cOrderEntry : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Can run more than once, because each label printer choice calls it again. Any exception
        /// inside the try only shows a message. The code after the catch still runs, so the menu
        /// colours, the label count, the cleared dirty flags and the reset initialize flag apply
        /// even after a failed load.
        /// </summary>
        private void Setup()
        {
            // Stays true while the controls are being filled and is cleared on the last line,
            // which sits outside the try so it resets even when loading fails.
            initialize = true;
            try
            {
                ph = new PatientHelper();
                th = new TestHelper();
                dth = new DateTimeHandler();
                panh = new PanelHelper();

                FirstTab = new Dictionary<string, Control>();

                // The Contains check keeps Remove from being called on a page that is not in the
                // tab control.
                if (tabContol_OrderEntry.TabPages.Contains(tab_Containers))
                {
                    tabContol_OrderEntry.TabPages.Remove(tab_Containers);
                }

                // The single units column serves as both the display and the value, so the stored
                // value is the unit text itself.
                String qry = @"Select units from volumeunits";
                dtUnits = GenericQuery.DtQuery(qry);

                mcb_VolumeUnits.DataSource = dtUnits;
                mcb_VolumeUnits.DisplayMember = "units";
                mcb_VolumeUnits.ValueMember = "units";
                mcb_VolumeUnits.AutoComplete = true;
                mcb_VolumeUnits.AutoDropdown = true;
                // Empty text plus index -1 leaves no unit preselected, so the user must choose
                // one.
                mcb_VolumeUnits.Text = "";
                mcb_VolumeUnits.ColumnWidths = "150";
                mcb_VolumeUnits.SelectedIndex = -1;

                ModelBs.SetComboEx(gcb_VisitType, VisitTypeModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                ModelBs.SetComboEx(gcb_BillingType, BillingTypeModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                ModelBs.SetComboEx(gcb_SalesRep, SalesRepModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                dtRace = RaceSpeciesModel.ReadRaces().ToDataTable();
                dtSpecies = RaceSpeciesModel.ReadSpecies().ToDataTable();
                dtSex = SexModel.ReadGenderDt();
                mcb_Sex.DataSource = dtSex;
                mcb_Sex.DisplayMember = "sex_desc";
                mcb_Sex.ValueMember = "sex_code";
                mcb_Sex.AutoComplete = true;
                mcb_Sex.AutoDropdown = true;
                mcb_Sex.Text = "";
                mcb_Sex.ColumnWidths = "20;150";
                mcb_Sex.SelectedIndex = -1;

                SysParamDto sp = SysParamsModel.GetParam(SysParamsModel.SYSCollectAll, m_facility)
                ;
                // A missing parameter counts the same as a false one, so the container tab shows
                // only when the collect-all flag exists and is set.
                if (sp == null || !sp.sys_bool)
                {
                    tabContol_OrderEntry.TabPages.Remove(tab_Containers);
                }

                string physby = string.Empty;
                string locby = string.Empty;
                string primarycomment = string.Empty;

                // Starts as true but is always overwritten below: it becomes false when the
                // parameter is missing or false, otherwise true.
                m_FacilitySpecificLocsDocs = true;
                SysParamDto fsld = SysParamsModel.GetParam(SysParamsModel.SysLocFacilitySpecific, m_facility);
                if (fsld == null || !fsld.sys_bool)
                {
                    m_FacilitySpecificLocsDocs = false;
                }
                else
                {
                    m_FacilitySpecificLocsDocs = true;
                }

                // Only the exact value "name" switches a list to names; any other value, including
                // the "code" default used when the key is absent, shows codes.
                xParamDictionary dict = ParamSysModel.FromType(cParams.SectionTypes.lookup_params.ToString(), m_facility);

                if (dict.ParamString(cParams.Physician.physicianby.ToString(), "code") == "name")
                {
                    physby = "PhysicianName";
                }
                else
                {
                    physby = "PhysicianCode";
                }

                // Stays null unless locations and doctors are facility-specific, and only the two
                // location lists receive it; both physician lists are built with null.
                int? fac = null;
                if (m_FacilitySpecificLocsDocs)
                    fac = m_facility;

                // Detaching before SetOptions keeps the reload from firing the handler. Detaching
                // before attaching also means a repeated Setup does not leave the handler
                // subscribed twice, since -= removes one matching delegate and does nothing when
                // none is attached.
                this.pcb_Doc.SelectedIndexChanged -= new System.EventHandler(this.Pcb_Doc_SelectedIndexChanged);
                this.pcb_Doc.SetOptions(PhysicianModel.MakeCbOptions(null, physby, "", "", null, false));
                this.pcb_Doc.SelectedIndexChanged += new System.EventHandler(this.Pcb_Doc_SelectedIndexChanged);

                this.pcb_Odoc.SelectedIndexChanged -= new System.EventHandler(this.Pcb_Odoc_SelectedIndexChanged);
                this.pcb_Odoc.SetOptions(PhysicianModel.MakeCbOptions(null, physby, "", "", null, false));
                this.pcb_Odoc.SelectedIndexChanged += new System.EventHandler(this.Pcb_Odoc_SelectedIndexChanged);

                if (dict.ParamString(cParams.Location.locationby.ToString(), "code") == "name")
                {
                    locby = "LocationName";
                }
                else
                {
                    locby = "LocationCode";
                }
                this.lcb_Ploc.SelectedIndexChanged -= new System.EventHandler(this.Lcb_Ploc_SelectedIndexChanged);
                this.lcb_Oloc.SelectedIndexChanged -= new System.EventHandler(this.Lcb_Oloc_SelectedIndexChanged);
                lcb_Ploc.SetOptions( LocationModel.MakeCbOptions(fac, locby, "", "", null, false));
                lcb_Oloc.SetOptions(LocationModel.MakeCbOptions(fac, locby, "", "", null, false) );
                this.lcb_Ploc.SelectedIndexChanged += new System.EventHandler(this.Lcb_Ploc_SelectedIndexChanged);
                this.lcb_Oloc.SelectedIndexChanged += new System.EventHandler(this.Lcb_Oloc_SelectedIndexChanged);
                // The three time boxes follow the environment's short time pattern and accept an
                // empty value, so a missing time is allowed.
                ttb_Ordered.TimeFormat = QSCommonEnv.DateTimeFormat.ShortTimePattern;
                ttb_Ordered.AllowEmpty = true;
                ttb_Collected.TimeFormat = QSCommonEnv.DateTimeFormat.ShortTimePattern;
                ttb_Collected.AllowEmpty = true;
                ttb_Received.TimeFormat = QSCommonEnv.DateTimeFormat.ShortTimePattern;
                ttb_Received.AllowEmpty = true;

                ModelBs.SetComboEx(cbx_Race, RaceSpeciesModel.MakeCbOptions(RaceType.Race), AutoCompleteMode.SuggestAppend);
                // Both combos start on the Select entry rather than a real race or species.
                cbx_Race.SelectedValue = RaceSpeciesDto.Select.sr_idx;

                ModelBs.SetComboEx(cbx_Species, RaceSpeciesModel.MakeCbOptions(RaceType.Species), AutoCompleteMode.SuggestAppend);
                cbx_Species.SelectedValue = RaceSpeciesDto.Select.sr_idx;

                ModelBs.SetComboEx(cbx_EthnicGroup, EthnicityModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                cbx_EthnicGroup.Set(null, eBsAdditions.select);
                ModelBs.SetComboEx(cbx_GuarRelationship, RelationshipModel.MakeCbOptions(m_facility), AutoCompleteMode.SuggestAppend);
                ModelBs.SetComboEx(cbx_PrimaryRelationship, RelationshipModel.MakeCbOptions(m_facility), AutoCompleteMode.SuggestAppend);
                ModelBs.SetComboEx(cbx_SecondaryRelationship, RelationshipModel.MakeCbOptions(m_facility), AutoCompleteMode.SuggestAppend);
                // Uses the same detach, reload and reattach pattern, so filling the insurer list
                // does not overwrite the plan code box.
                this.gcb_PrimaryInsurance.SelectedIndexChanged -= new System.EventHandler(this.Gcb_PrimaryInsurance_SelectedIndexChanged);
                ModelBs.SetComboEx(gcb_PrimaryInsurance, InsuranceCompanyModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                gcb_PrimaryInsurance.DropDownWidth = 400;
                this.gcb_PrimaryInsurance.SelectedIndexChanged += new System.EventHandler(this.Gcb_PrimaryInsurance_SelectedIndexChanged);
                this.gcb_SecondaryInsurance.SelectedIndexChanged -= new System.EventHandler(this.Gcb_SecondaryInsurance_SelectedIndexChanged);
                ModelBs.SetComboEx(gcb_SecondaryInsurance, InsuranceCompanyModel.MakeCbOptions(), AutoCompleteMode.SuggestAppend);
                gcb_SecondaryInsurance.DropDownWidth = 400;
                this.gcb_SecondaryInsurance.SelectedIndexChanged += new System.EventHandler(this.Gcb_SecondaryInsurance_SelectedIndexChanged);
                this.gcb_ReferenceLab.SelectedIndexChanged -= new System.EventHandler(this.Gcb_ReferenceLab_SelectedIndexChanged);
                // The reference lab list is limited to the environment facility, and a Select
                // entry is supplied so that no lab can be chosen.
                ModelBs.SetComboEx(gcb_ReferenceLab, ReferenceLabModel.MakeCbOptions(QSCommonEnv.Facility, null, null, null, new List<ReferenceLabDto> { ReferenceLabDto.Select }), AutoCompleteMode.SuggestAppend);
                this.gcb_ReferenceLab.SelectedIndexChanged += new System.EventHandler(this.Gcb_ReferenceLab_SelectedIndexChanged);
                // One row remains as the header and column 0 stays unnamed. Naming columns 1 to 6
                // lets the loop below write cells by name instead of by position.
                fg_Panels.Rows.Count = 1;
                fg_Panels.Cols.Count = 7;
                fg_Panels.Cols[1].Name = "pan_id";
                fg_Panels.Cols[2].Name = "Code";
                fg_Panels.Cols[3].Name = "Name";
                fg_Panels.Cols[4].Name = "UID";
                fg_Panels.Cols[5].Name = "Loinc";
                fg_Panels.Cols[6].Name = "CPT";
                fg_Panels.ExtendLastCol = true;

                // Each panel gets a new row, and Rows.Count - 1 addresses it. For example, with
                // only the header present, the first Add makes the count 2, so the cells go to row
                // 1.
                foreach (PanelDto p in PanelModel.Read(m_facility))
                {
                    fg_Panels.Rows.Add();
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["pan_id"] = p.pan_id;
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Code"] = p.pan_code;
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Name"] = p.pan_name;
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["UID"] = p.pan_uid;
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Loinc"] = p.pan_loinc;
                    fg_Panels.Rows[fg_Panels.Rows.Count - 1]["CPT"] = p.pan_cpt;
                }
                // Columns are sized while all of them are still visible; afterwards only Name
                // stays shown, and the other columns keep their values as hidden data.
                fg_Panels.AutoSizeCols();

                fg_Panels.Cols["pan_id"].Visible = false;
                fg_Panels.Cols["UID"].Visible = false;
                fg_Panels.Cols["Loinc"].Visible = false;
                fg_Panels.Cols["CPT"].Visible = false;
                fg_Panels.Cols["Code"].Visible = false;

                // Each request grid gets its own copy of the same named styles, because a style
                // lives in the Styles collection of one grid.
                SetRequestFgStyles(fg_LabRequest);
                SetRequestFgStyles(fg_MicroRequest);
                SetRequestFgStyles(fg_SendOutRequest);

                // The panel grid has its own styles, distinct from those of the request grids. The
                // Selected and NotSelected styles also set bold or regular weight, derived from
                // the control's font.
                cspSelected = fg_Panels.Styles.Add("Selected");
                cspSelected.BackColor = Color.Blue;
                cspSelected.ForeColor = Color.White;
                cspSelected.Font = new Font(this.Font, FontStyle.Bold);
                cspNotSelected = fg_Panels.Styles.Add("NotSelected");
                cspNotSelected.BackColor = Color.White;
                cspNotSelected.ForeColor = Color.Black;
                cspNotSelected.Font = new Font(this.Font, FontStyle.Regular);
                cspNoWorklist = fg_Panels.Styles.Add("NoWorklist");
                cspNoWorklist.BackColor = Color.White;
                cspNoWorklist.ForeColor = Color.Gray;
                cspNoReimburse = fg_Panels.Styles.Add("NoReimburse");
                cspNoReimburse.BackColor = Color.Gray;
                cspNoReimburse.ForeColor = Color.Gold;

                // The Deleted style keeps a removed medication visible in the grid but grey and
                // struck through.
                csMedSelected = fg_Meds.Styles.Add("Selected");
                csMedSelected.BackColor = Color.Blue;
                csMedSelected.ForeColor = Color.White;
                csMedNotSelected = fg_Meds.Styles.Add("NotSeleted");
                csMedNotSelected.BackColor = Color.White;
                csMedNotSelected.ForeColor = Color.Black;
                csMedDeleted = fg_Meds.Styles.Add("Deleted");
                csMedDeleted.BackColor = Color.White;
                csMedDeleted.ForeColor = Color.Gray;
                csMedDeleted.Font = new Font(this.Font, FontStyle.Strikeout);


                TTD.SetToolTip(tb_MRN, "F3 to find patient by MRN");
                TTD.SetToolTip(tb_LabNo, "F3 to Find Sample");
                TTD.SetToolTip(tb_Lname, "F3 to Find Patient by Name");
                TTD.SetToolTip(dtb_Ordered, "Ctrl-D to insert today's date");
                TTD.SetToolTip(dtb_Received, "Ctrl-D to insert today's date");
                TTD.SetToolTip(dtb_Collected, "Ctrl-D to insert today's date");

                // Both group boxes sit at the same position and size, so they overlap. Which one
                // shows depends on the PM parameter below. The screen has already been scaled to
                // its font (by AutoScaleDimensions / 6x13), so their place is scaled the same way.
                Point at = (Point)this.Scaled(735, 257);
                Size size = this.Scaled(235, 283);
                gb_icdTest.Location = at;
                gb_icdTest.Size = size;
                gb_icdTest.Visible = true;
                gb_Meds.Location = at;
                gb_Meds.Size = size;
                gb_Meds.Visible = false;
                // Both boxes share one place, and the ICD box was already made visible above. With
                // the PM parameter on, the meds box is shown as well and the toggle button
                // appears. With it off or missing, the button is hidden and only the ICD box is
                // meant to show.
                SysParamDto pm = SysParamsModel.GetParam(SysParamsModel.SYSUsePM, m_facility)
                ;
                if (pm != null && pm.sys_bool)
                {
                    btn_meds_icd.Text = "Show ICDs";
                    btn_meds_icd.Visible = true;
                    gb_Meds.Visible = true;
                }
                else
                {
                    btn_meds_icd.Visible = false;
                    gb_icdTest.Visible = true;
                }

                // The calls that follow depend on their order: m_OeTests must be read before the
                // three SetupOrdersList calls, because each of them filters that list by tab.
                enableLookup();
                initColors();
                resetChangedFlags();
                // Tests are read for m_Defaultsfacility, which the facility handler copies from
                // the chosen facility before the printer choice triggers Setup.
                m_OeTests = OETestModel.Read(m_Defaultsfacility);
                m_LabOrders = SetupOrdersList(eOeTab.Lab);
                m_MicroOrders = SetupOrdersList(eOeTab.Micro);
                m_SendOutOrders = SetupOrdersList(eOeTab.Sendout);
                initializePanelSelection();
                setupfgTestICD();
                SetPatientAttributes();
                SetPatientDefaults();
                SetVisitAttributes();
                SetVisitDefaultValues();
                SetSampleAttributes();
                SetSampleDefaultValues();
                m_LabOrdersFilter = string.Empty;

                ClearSampleIcd();


                // In unmatched mode m_Sample must already hold a sample, because its accession
                // number drives a Matchup lookup. The menu and the save and add buttons are
                // hidden, so this mode cannot create new records.
                if (m_IsUnmatched)
                {
                    this.menuStrip1.Visible = false;
                    processIntention(new dPatientSampleLookup() { selected_Accno = m_Sample.s_accno, selected_Intention = PSLookupIntention.Matchup });
                    this.btn_AddSample.Visible = false;
                    this.btn_PatientSave.Visible = false;
                    this.btn_PatientSaveAndNew.Visible = false;   
                }
                else
                {
                    this.btn_AddSample.Visible = true;
                    this.btn_PatientSave.Visible = false;
                    this.btn_PatientSaveAndNew.Visible = false;
                      InitializeNew();
                }

                // Tab-changed handlers are attached only after the data is loaded, and the three
                // states are then reset to Notchanged, so the load itself does not count as an
                // edit.
                AddTabChangedEvents();
                m_EncounterState = eOeState.Notchanged;
                m_SampleState = eOeState.Notchanged;
                m_AoeState = eOeState.Notchanged;
            }
            catch (Exception ex)
            {
                // No rethrow happens here, so a failed load leaves a partly filled screen that
                // stays usable.
                MessageBox.Show(string.Format("Order Entry Fault: {0}", ex.Message.ToString()));
            }

            MenuColors.SetScreenToolStrip(this.menuStrip1);
            // Picking index 0 needs the label count combo to hold at least one item.
            this.cb_NumLabels.SelectedIndex = 0;
            mPatientDirty= false;
            mSampleDirty= false;
            mEncounterDirty= false;

            initialize = false;
        }

        private void Pcb_Odoc_SelectedIndexChanged(object sender, EventArgs e)
        {
          int index = pcb_Odoc.SelectedIndex;
        }

        private void Pcb_Doc_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = pcb_Doc.SelectedIndex;
        }

        /// <summary>
        /// Double-clicking the meds box hands its space to the ICD box: the ICD box grows to
        /// 235x330 and the meds box shrinks to a 13-pixel-high strip.
        /// </summary>
        private void Gb_Meds_DoubleClick(object sender, EventArgs e)
        {
            gb_icdTest.Size = new Size(235, 330);
            gb_Meds.Size = new Size(235, 13);
        }

        /// <summary>
        /// Does the opposite of the meds double-click: it collapses the ICD box to a 13-pixel strip
        /// and gives the meds box 202x259.
        /// </summary>
        private void Gb_icdTest_DoubleClick(object sender, EventArgs e)
        {
            gb_icdTest.Size = new Size(235, 13);
            gb_Meds.Size = new Size(202, 259);
        }

        /// <summary>
        /// Adds five named styles to the given grid. The cs fields are overwritten on each call, so
        /// after Setup's three calls they refer to the styles of the last grid passed in,
        /// fg_SendOutRequest.
        /// </summary>
        private void SetRequestFgStyles(C1FlexGrid fg_)
        {
            csSelected = fg_.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csPlaceHolder = fg_.Styles.Add("PlaceHolder");
            csPlaceHolder.BackColor = Color.DarkGray;
            csPlaceHolder.ForeColor = Color.White;
            csPlaceHolder.Font = new Font(this.Font, FontStyle.Bold);
            csNotSelected = fg_.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);
            csNoWorklist = fg_.Styles.Add("NoWorklist");
            csNoWorklist.BackColor = Color.White;
            csNoWorklist.ForeColor = Color.Gray;
            csNoReimburse = fg_.Styles.Add("NoReimburse");
            csNoReimburse.BackColor = Color.Gray;
            csNoReimburse.ForeColor = Color.Gold;
        }

        /// <summary>
        /// Keeps only the m_OeTests entries for the given tab, in their stored order, and copies
        /// each entry's order number. A code starting with "!" becomes a placeholder row with
        /// TestId -1 and the entry's own name. Any other code is resolved through TestModel and is
        /// dropped when no test matches. For example, three entries where one placeholder, one
        /// known code and one unknown code are present yield two orders.
        /// </summary>
        private List<LabOrder> SetupOrdersList(eOeTab tab_)
        {
            List<LabOrder> lox = new List<LabOrder>();
            List<OETestDto> dot = m_OeTests.FindAll(o => o.xoe_tab == (int)tab_);
            // Replaces the list created above with a new empty one, so the returned list holds
            // only the entries added in the loop.
            lox = new List<LabOrder>();
                foreach (OETestDto e in dot)
                {
                    LabOrder lo;
                    if (e.xoe_tscode.StartsWith("!"))
                    {
                        lo = new LabOrder()
                        {
                            TestId = -1, TestCode = e.xoe_tscode, TestName = e.xoe_tsname,
                            Order = e.xoe_order, Status = eStatus.Empty, Selected = false,
                            TestOnWorklist = false,
                            AllResultsOnWorklist = false
                        };
                    }
                    else
                    {
                        TestsDto ts = TestModel.FromTcode(e.xoe_tscode, false);
                        if (ts == null)
                            continue;

                        lo = new LabOrder()
                        {
                            TestId = ts.ts_id,
                            TestCode = ts.ts_code,
                            TestName = ts.ts_name,
                            Order = e.xoe_order,
                            Status = eStatus.Empty,
                            Selected = false,
                            TestOnWorklist = false,
                            AllResultsOnWorklist = false
                        };
                    }

                    lox.Add(lo);
                }
                return lox;
   
        }

         /// <summary>
         /// Choosing Select hides the whole tab control. Any real printer stores its dev_alias as
         /// the client label printer, rebuilds the screen through Setup and then shows the tabs.
         /// </summary>
         private void Gcb_CurrentLabelPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gcb_CurrentLabelPrinter.GetSelected(eBsAdditions.select) == (int)eBsAdditions.select)
            {
                this.tabContol_OrderEntry.Visible = false;
                return;
            }
            DataRow drLabelPrinter = gcb_CurrentLabelPrinter.SelectedRow;
            QSCommonEnv.xClientLabelPrinter = drLabelPrinter.ToDbString("dev_alias");
            Setup();
            this.tabContol_OrderEntry.Visible = true;
        }

        /// <summary>
        /// Choosing Select hides the tabs and turns off lookup. A real facility is stored both
        /// locally and in the environment, and it also becomes the defaults facility that Setup
        /// uses to read tests.
        /// </summary>
        private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gcb_Facilities.GetSelected(eBsAdditions.select) == (int)eBsAdditions.select)
            {
                this.tabContol_OrderEntry.Visible = false;
                disableLookup();
                return;
            }
            m_facility = gcb_Facilities.GetSelected(eBsAdditions.select);
            QSCommonEnv.Facility = m_facility;
            m_Defaultsfacility = m_facility.Value;
            
            // The printer handler is detached while the printer list reloads, so picking a
            // facility never runs Setup directly; the user has to choose a printer next.
            gcb_CurrentLabelPrinter.SelectedIndexChanged -= new System.EventHandler(this.Gcb_CurrentLabelPrinter_SelectedIndexChanged);

            ModelBs.SetComboEx(gcb_CurrentLabelPrinter, LabelPrinterModel.MakeCbOptions(null, null, null, null, new List<LabelPrinterDto> { LabelPrinterDto.Select }), AutoCompleteMode.SuggestAppend);
            enableLookup();
            gcb_CurrentLabelPrinter.SelectedIndexChanged += new System.EventHandler(this.Gcb_CurrentLabelPrinter_SelectedIndexChanged);
        }

        private void Gcb_ReferenceLab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous lab is captured before the combo value is acted on, because
            // AlterReferenceLab needs both the old and the new lab.
            int? oldlab = m_Sample.s_referencelab;

            // Choosing Select clears m_ReferenceLab and returns before the sample is altered, so
            // the sample keeps its previous reference lab.
            if ((int)gcb_ReferenceLab.SelectedValue == (int)eBsAdditions.select)
            {
                m_ReferenceLab = null;
                return;
            }

            // Looks the lab up in the persisted lab list by index; the AOE questions are then
            // rebuilt for it before the sample is moved to the new lab.
            m_ReferenceLab = ReferenceLabModel.Persistent.Find(p => p.ref_idx == (int)gcb_ReferenceLab.SelectedValue);
            PopulateAOE();
            xLab.Common.SampleModel.AlterReferenceLab(m_Sample, oldlab, (int)this.gcb_ReferenceLab.SelectedValue);
        }

        private void Gcb_SecondaryInsurance_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The plan code follows the carrier code of the chosen insurer, and a null row leaves
            // the existing text in place.
            DataRow dr = gcb_SecondaryInsurance.SelectedRow;
            if (dr != null)
                tb_siPlanCode.Text = dr.ToDbString("ins_carriercode");
        }

        private void Gcb_PrimaryInsurance_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow dr = gcb_PrimaryInsurance.SelectedRow;
            if (dr != null)
                tb_piPlanCode.Text = dr.ToDbString("ins_carriercode");
        }


        /// <summary>
        /// The ordered-by and collected-by lists are limited to the given facility, while the
        /// received-by list is built without a facility argument.
        /// </summary>
        private void UpdateByTech(int? facility_)
        {
          ModelBs.SetComboEx(cbexg_OrderedBy, UserModel.MakeCbOptions(facility_, includeNames: true), AutoCompleteMode.SuggestAppend);
          ModelBs.SetComboEx(cbexg_ReceivedBy, UserModel.MakeCbOptions(includeNames: true), AutoCompleteMode.SuggestAppend);
          ModelBs.SetComboEx(cbexg_CollectedBy, UserModel.MakeCbOptions(facility_, includeNames: true), AutoCompleteMode.SuggestAppend);
        }
    }
}
