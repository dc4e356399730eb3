/*
 * Edits the order-entry configuration of one facility at a time. It covers the field defaults for
 * the patient, visit and sample sections, the facility's system parameters, and a six-column
 * layout of orderable tests on the Lab, Micro and SendOut tabs. InitControl builds the lookup
 * tables and the facility combos, then either loads the user's own facility or waits for a super
 * user to pick one. Every load ends in SetUp, which rebinds the orderable-test list and rebuilds
 * each grid from the shared lists m_Defaults, m_SysParams and m_OeTests. Grid clicks, the lookup
 * list box and Copy From change those lists in memory, marking each entry with an eStatus. Save
 * copies the grids back into the lists, writes them through the local models, and mirrors required
 * fields, billing types and tests into the facility's portal client database when xPortalHelper
 * finds one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using MySqlClient;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using xLab.Properties;
using xLabShared;
using xWidgets;
using Syncfusion.Windows.Forms.Tools;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// InitControl must run before the control is used: the constructor only builds the designer
    /// controls, while every lookup table, the DataSets and the portal helper wph are created in
    /// InitControl.
    /// </summary>
    public class cSetupOrderEntry : UserControl, IControlInit
    {
        /// <summary>
        /// Records a test placed on an order grid together with the name shown for it. tab holds
        /// the grid's Name when the record comes from AddToSelectedTestList, and the tab page name
        /// when it comes from a click in the orderable list.
        /// </summary>
        private class SelectedTest
        {
            /// <summary>
            /// Stays null for records made by AddToSelectedTestList; only records from the
            /// orderable list carry the test id.
            /// </summary>
            public int? ts_id { get; set; }
            public string tab { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Passed to SetInstruction; every call in this class passes Clear.
        /// </summary>
        private enum eInstruction
        {
            Clear,
            Add
        }

        /// <summary>
        /// initializeFG reassigns csSelected and csNotSelected for each defaults grid, and
        /// SetupFgTests reassigns csPlaceHolder for each order grid. Each field therefore holds the
        /// style from the most recent call.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        private CellStyle csPlaceHolder;
        /// <summary>
        /// Codes and display names of the tests placed on the order grids, looked up by code plus
        /// tab. UpdateFromFg takes test names from here at save time, and Copy From empties the
        /// list before SetUp refills it from the source layout.
        /// </summary>
        private readonly List<SelectedTest> m_SelectedTestList = new List<SelectedTest>();
        private TabPage currentTab;
        /// <summary>
        /// Row highlighted in the current defaults grid, or -1 when none is. All three defaults
        /// grids share it, and lb_General writes into this row of m_currentFG.
        /// </summary>
        private int lastRowSelected = -1;
        /// <summary>
        /// Held true while setListBox rebinds lb_General, so the SelectedIndexChanged events raised
        /// by the rebinding do not write a value back into the grid.
        /// </summary>
        private bool lbGeneralInit = true;
        /// <summary>
        /// Blocks Gcb_CopyFrom_SelectedIndexChanged in three cases: while the control loads, while
        /// that handler resets its own combo, and while Save clears the combos.
        /// </summary>
        private bool initialize = true;

        private List<DefaultDto> demographicsList = new List<DefaultDto>();

        private List<DefaultDto> encounterList = new List<DefaultDto>();
        private List<DefaultDto> sampleList = new List<DefaultDto>();

        private List<DefaultDto> currentList = new List<DefaultDto>();

        private List<SysParamDto> m_SysParams = new List<SysParamDto>();

        /// <summary>
        /// Facility being edited; -2 until one is chosen. During Copy From it holds the source
        /// facility until SetUp has run.
        /// </summary>
        private int m_facility = -2;
        private List<DefaultDto> m_defaultDtos = new List<DefaultDto>();
        /// <summary>
        /// Field defaults for m_facility. The defaults grids show only entries whose def_facility
        /// equals m_facility, and UpdateDefault copies grid edits back here before saving.
        /// </summary>
        private List<DefaultDto> m_Defaults = new List<DefaultDto>();
        /// <summary>
        /// Test placements for all three order tabs, told apart by xoe_tab. xoe_order is the cell
        /// position, which OeRowCol converts to and from a grid row and column.
        /// </summary>
        private List<OETestDto> m_OeTests = new List<OETestDto>();

        private List<DefaultDto> m_BackupDefaults = new List<DefaultDto>();
        private List<OETestDto> m_BackupOeTests = new List<OETestDto>();

        private List<TestsDto> m_TestList = new List<TestsDto>();

        private TabPageAdv m_CurrentTab;
        private SelectedTest m_CurrentSelectedOrder;
        private C1FlexGrid m_currentFG;
        private List<string> requestedList;

        /// <summary>
        /// RowFilter for the orderable-test view. Every value assigned after load contains Visible
        /// = True, so tests already placed on a grid stay out of the list.
        /// </summary>
        private string m_OrderableFilter = string.Empty;
        private xPortalHelper wph;

        /// <summary>
        /// Nonzero only after Copy From, when it holds the facility receiving the copy. Save then
        /// deletes that facility's stored defaults and test layout before writing the copies.
        /// Choosing a facility resets it to 0.
        /// </summary>
        private int m_ToFacility;
        /// <summary>
        /// Set by Insert Cell. The next click on a cell of an order grid inserts the typed code
        /// there instead of placing or removing a test.
        /// </summary>
        private bool m_CellInsert;

        /// <summary>
        /// Lookup tables for the default-value list box, each with ID, Item and Value string
        /// columns. selectListBox picks one according to a field's Ptype.
        /// </summary>
        private DataTable dtAuto;
        private DataTable dtSex;
        private DataTable dtDate;
        private DataTable dtRace;
        private DataTable dtSpecies;
        private DataTable dtTrueFalse;
        private DataTable dtUser;
        private DataTable dtPhysician;
        private DataTable dtoPhysician;
        private DataTable dtLocation;
        private DataTable dtoLocation;
        private DataTable dtVisitType;
        private DataTable dtInsurance;
        private DataTable dtRelationship;
        private DataTable dtBilltype;
        /// <summary>
        /// Holds the lookup tables under their table names. selectListBox finds them by those
        /// names, not by the field names.
        /// </summary>
        private DataSet ds;

        /// <summary>
        /// ds_Orderable keeps dt_OrderList as its only table, so a DataViewManager can filter it
        /// under the name Orderable.
        /// </summary>
        private DataSet ds_Orderable;
        private DataTable dt_OrderList;

        public cSetupOrderEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the per-load state, builds the lookup tables and fills both facility combos. It
        /// then either loads the user's own facility or leaves the tabs hidden for a super user to
        /// choose one. initialize stays true until the end, so the combo changes made here cannot
        /// start a copy.
        /// </summary>
        public void InitControl()
        {
            initialize = true;
            MenuColors.SetScreenToolStrip(menuStrip1);

            BackColor = Color.Transparent;
            wph = new xPortalHelper();

            // Replaces m_OeTests with a new empty list, so no placements from an earlier load
            // remain.
            InitDefaults();
            ds_Orderable = new DataSet("TestSelect");
            dt_OrderList = new DataTable("Orderable");

            m_OeTests.Clear();

            gcb_Facilities.Visible = false;
            m_currentFG = fg_Demographics;
            currentList = demographicsList;

            ds = new DataSet();
            dtAuto = new DataTable("dtAuto");
            dtSex = new DataTable("dtSex");
            dtDate = new DataTable("dtDate");
            dtRace = new DataTable("dtRace");
            dtSpecies = new DataTable("dtSpecies");
            dtTrueFalse = new DataTable("dtTrueFalse");
            dtUser = new DataTable("dtUser");
            dtPhysician = new DataTable("dtPhysician");
            dtoPhysician = new DataTable("dtoPhysician");
            dtLocation = new DataTable("dtLocation");
            dtoLocation = new DataTable("dtoLocations");
            dtVisitType = new DataTable("dtVisitType");
            dtInsurance = new DataTable("dtInsurance");
            dtRelationship = new DataTable("dtRelationship");
            dtBilltype = new DataTable("dtBilltype");
            ds.Tables.Add(dtAuto);
            ds.Tables.Add(dtSex);
            ds.Tables.Add(dtDate);
            ds.Tables.Add(dtRace);
            ds.Tables.Add(dtSpecies);
            ds.Tables.Add(dtUser);
            ds.Tables.Add(dtPhysician);
            ds.Tables.Add(dtoPhysician);
            ds.Tables.Add(dtLocation);
            ds.Tables.Add(dtoLocation);
            ds.Tables.Add(dtVisitType);
            ds.Tables.Add(dtInsurance);
            ds.Tables.Add(dtRelationship);
            ds.Tables.Add(dtBilltype);

            // Gives the fourteen tables added so far the same three columns. dtTrueFalse is not in
            // ds yet, which is why it gets its columns separately below.
            foreach (DataTable dataTable in ds.Tables)
            {
                dataTable.Columns.Add("ID", typeof(string));
                dataTable.Columns.Add("Item", typeof(string));
                dataTable.Columns.Add("Value", typeof(string));
            }

            // A null table adds the row to every table now in ds, so the fourteen lookups start
            // with a None row whose ID is empty. dtTrueFalse is added afterwards and has no None
            // row. The two o-prefixed tables then get a Primary row with ID P ahead of their
            // physicians or locations.
            addItem(null, "", "None", "");
            addItem(dtoPhysician, "P", "Primary Physician", "P");
            addItem(dtoLocation, "P", "Primary Location", "P");


            // Added only after the None row was spread across ds, so the true/false lookup offers
            // just True and False.
            ds.Tables.Add(dtTrueFalse);
            ds.Tables["dtTrueFalse"].Columns.Add("ID", typeof(string));
            ds.Tables["dtTrueFalse"].Columns.Add("Item", typeof(string));
            ds.Tables["dtTrueFalse"].Columns.Add("Value", typeof(string));


            // Fixed one-row lookups: automatic numbering, the current time and, next, the two
            // booleans. Their ID and Value are the same text.
            addItem(dtAuto, "<AUTO>", "<AUTO>", "<AUTO>");
            addItem(dtDate, "NOW", "NOW", "NOW");
            addItem(dtTrueFalse, "true", "True", "true");
            addItem(dtTrueFalse, "false", "False", "false");
            // dtUser begins with None, then a Current User row (ID D, Value Current), then the
            // real users, whose Value is their numeric id.
            addItem(dtUser, "D", "Current User", "Current");

            var sexHelper = new SexHelper();
            var sexes = sexHelper.readSexAll();
            foreach (var sex in sexes)
            {
                addItem(dtSex, sex.sex_code.Get(), sex.sex_desc.Get(), sex.sex_code.Get());
            }

            var raceHelper = new RaceHelper();
            var races = raceHelper.readRaceAll();

            foreach (var race in races)
            {
                // Race and species rows use sr_idx as Value, while sex rows use the code itself as
                // both ID and Value.
                addItem(dtRace, race.sr_code.Get(), race.sr_desc.Get(), race.sr_idx.ToString());
            }

            races = raceHelper.readSpeciesAll();
            foreach (var race in races)
            {
                addItem(dtSpecies, race.sr_code.Get(), race.sr_desc.Get(), race.sr_idx.ToString());
            }

            var users = UserModel.ReadUsers(false);
            foreach (var user in users)
            {
                addItem(dtUser, user.ucode, string.Format("{0} {1}", user.UFname, user.ULname), user.UID.ToString());
            }

            var physicians = PhysicianModel.ReadPhysicians();
            foreach (var physician in physicians)
            {
                addItem(dtPhysician, physician.doc_code,
                    string.Format("{0} {1}", physician.doc_fname, physician.doc_lname), physician.doc_id.ToString());
            }

            // The same physicians go into both tables; the o-prefixed table differs only by its
            // leading Primary Physician row. The locations below follow the same pattern.
            foreach (var physician in physicians)
            {
                addItem(dtoPhysician, physician.doc_code,
                    string.Format("{0} {1}", physician.doc_fname, physician.doc_lname), physician.doc_id.ToString());
            }

            var locations = LocationModel.ReadLocations();
            foreach (var location in locations)
            {
                addItem(dtLocation, location.loc_code, location.loc_name, location.loc_id.ToString());
            }

            foreach (var location in locations)
            {
                addItem(dtoLocation, location.loc_code, location.loc_name, location.loc_id.ToString());
            }

            // Billing-type IDs are bt_code values; UpdateBillingTypes later reads them back from
            // this table to sync the portal.
            var billTypes = BillingTypeModel.Persistent;
            foreach (var bill in billTypes)
            {
                addItem(dtBilltype, bill.bt_code, bill.bt_description, bill.bt_id.ToString());
            }

            var visitTypes = VisitTypeModel.Persistent;
            foreach (var visitType in visitTypes)
            {
                addItem(dtVisitType, visitType.vt_code, visitType.vt_desc, visitType.vt_id.ToString());
            }

            // The handler is detached while the option list and selection are set, so filling the
            // combo cannot run a copy. initialize blocks it as well.
            gcb_CopyFrom.SelectedIndexChanged -= Gcb_CopyFrom_SelectedIndexChanged;
            gcb_CopyFrom.SetComboEx(FacilityModel.MakeCbOptions((int?)null, null, null, null,
                new List<FacilityDto>()
                {
                    FacilityDto.Select,
                    FacilityDto.Default
                }), AutoCompleteMode.SuggestAppend);
            gcb_CopyFrom.Set((int?)null, eBsAdditions.NoDefault);
            gcb_CopyFrom.SelectedIndexChanged += Gcb_CopyFrom_SelectedIndexChanged;

            // Detached for the same reason, so building the facility list does not load a
            // facility.
            gcb_Facilities.SelectedIndexChanged -= Gcb_Facilities_SelectedIndexChanged;
            gcb_Facilities.SetComboEx(FacilityModel.MakeCbOptions((int?)null, null, null, null,
                new List<FacilityDto>() { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
            gcb_Facilities.SelectedIndexChanged += Gcb_Facilities_SelectedIndexChanged;


            // The two side panels are moved to nearly the same spot, replacing the designer
            // layout. tabControlAdv1_SelectedIndexChanged shows one or the other depending on the
            // tab.
            gb_LabOrders.Location = new Point(628, 120);
            gb_LabOrders.Size = new Size(367, 567);
            gb_LabOrders.Visible = false;

            gb_AvailableDefaults.Location = new Point(626, 120);
            gb_AvailableDefaults.Size = new Size(369, 450);
            gb_AvailableDefaults.Visible = false;

            // A super user starts with the tabs hidden and m_facility at -2; choosing a facility
            // in gcb_Facilities loads it. Anyone else is fixed to QSCommonEnv.Facility, with the
            // facility combo and its label hidden.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                tabControlAdv1.Visible = false;
                gb_LabOrders.Visible = false;
                gcb_Facilities.Visible = true;
                gcb_Facilities.Set((int?)null, eBsAdditions.NoDefault);
                m_Defaults.Clear();
            }
            else
            {
                // The combo is set to the user's facility even though it stays hidden; its handler
                // is still attached at this point.
                m_facility = (int)QSCommonEnv.Facility;
                gcb_Facilities.Set(m_facility, eBsAdditions.NoDefault);

                gcb_Facilities.Visible = false;
                lbl_facility.Visible = false;

                SetUp();
            }

            // From here on, a change to the Copy From combo runs the copy.
            initialize = false;
        }

        /// <summary>
        /// Loads the chosen facility: its stored test layout, or one built from the portal's test
        /// list when it has none and a portal client exists. It then loads the facility's defaults
        /// and rebuilds the screen. Choosing -2 hides the tabs and drops all loaded entries
        /// instead.
        /// </summary>
        private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any earlier Copy From target so a later Save does not delete stored rows, and
            // removes the error left by a refused Copy From.
            m_ToFacility = 0;
            err.SetError(gcb_Facilities, "");
            if (gcb_Facilities.GetSelected(eBsAdditions.NoDefault) == -2)
            {
                tabControlAdv1.Visible = false;
                gb_LabOrders.Visible = false;
                m_facility = -2;
                m_Defaults.Clear();
                m_OeTests.Clear();
                return;
            }

            m_facility = gcb_Facilities.GetSelected(eBsAdditions.NoDefault);

            m_OeTests = OETestModel.Read(m_facility);
            // An empty layout is seeded from the portal only when the facility has a portal
            // client; otherwise the order grids start empty.
            if (m_OeTests.Count == 0)
            {
                var pclient = wph.GetFacilityClient(FacilityModel.FromId(m_facility));
                if (pclient != null)
                {
                    var portalTests = PortalSysTestModel.Read(pclient.clientDb);
                    foreach (var x in portalTests)
                    {
                        // Every seeded portal test goes onto tab value 1 with its portal order as
                        // xoe_order.
                        m_OeTests.Add(new OETestDto()
                        {
                            xoe_facility = m_facility,
                            xoe_tscode = x.ts_code,
                            xoe_order = x.ts_order,
                            xoe_tab = 1,
                            lastmodified = DateTime.Now
                        });
                    }
                }
            }

            // The sort reads xoe_order.Value, so every entry must have an order; a null order
            // throws InvalidOperationException.
            m_OeTests.Sort((x, y) => x.xoe_order.Value.CompareTo(y.xoe_order.Value));

            // InitFacilityDefaults, called from SetUp, may replace these with template copies when
            // DefaultsModel reports no defaults for the facility.
            m_Defaults = DefaultsModel.ReadFacilityDefault(m_facility);

            SetUp();
        }

        /// <summary>
        /// Rebuilds the whole screen from the current lists. The orderable list must be loaded and
        /// bound before the order grids are set up, because SetupFgTests hides each placed test in
        /// dt_OrderList and rebinds the view. Defaults and system parameters are settled before the
        /// defaults grids are filled from m_Defaults.
        /// </summary>
        private void SetUp()
        {
            tabControlAdv1.SelectedTab = tab_Demograpics;
            tabControlAdv1.Visible = true;

            GetOrderableTests();
            SetUpFgTestSelection();

            lbl_ConfigurationSaved.Visible = false;
            InitFacilityDefaults();
            InitSysParams();
            initializeDemographics();
            initializeEncounter();
            initializeSample();
            SetUpFgLabTests();
            SetUpFgMicroTests();
            SetUpFgSendOutTests();
        }

        /// <summary>
        /// Loads m_SysParams for m_facility. When the facility has none, it clones the entries
        /// stored under facility -3, retargets them to m_facility and marks them Create. A positive
        /// Copy From selection skips the whole step, keeping the parameters the copy loaded.
        /// </summary>
        private void InitSysParams()
        {
            if (gcb_CopyFrom.GetSelected(eBsAdditions.NoDefault) > 0)
            {
                return;
            }

            m_SysParams = SysParamsModel.ReadSysParams(m_facility);
            if (m_SysParams.Count == 0)
            {
                m_SysParams = SysParamsModel.Clone(SysParamsModel.ReadSysParams(-3));
                foreach (var param in m_SysParams)
                {
                    param.facility = m_facility;
                    param.Status = eStatus.Create;
                }
            }
        }

        /// <summary>
        /// Picks the defaults for m_facility. Stored ones are used when DefaultsModel has any.
        /// Otherwise, and only when a portal client exists, it copies the facility -3 entries and
        /// overlays the portal's default value, required and visible flags. With neither,
        /// m_Defaults is left as it was. A positive Copy From selection skips this, as in
        /// InitSysParams.
        /// </summary>
        private void InitFacilityDefaults()
        {
            if (gcb_CopyFrom.GetSelected(eBsAdditions.NoDefault) > 0)
            {
                return;
            }

            if (DefaultsModel.HasDefaults(m_facility))
            {
                m_Defaults = DefaultsModel.ReadFacilityDefault(m_facility);
                return;
            }
      
            var pclient = wph.GetFacilityClient(FacilityModel.FromId(m_facility));
            if (pclient == null)
            {
                return;
            }

            var rb = PortalRequiredModel.Read(pclient.clientDb);

            m_Defaults = DefaultsModel.Clone(DefaultsModel.ReadFacilityDefault(-3));
            foreach (var d in m_Defaults)
            {
                d.def_facility = m_facility;
            }

            // Portal rows are matched by ftag to def_field. Portal rows with no matching template
            // field are ignored, and template fields the portal lacks keep their template values.
            foreach (var itm in rb)
            {
                var dto = m_Defaults.Find(d => d.def_field == itm.ftag);
                if (dto != null)
                {
                    dto.def_dvalue = itm.fdefault;
                    dto.def_required = itm.frequired;
                    dto.def_visable = itm.fvisible;
                }
            }
        }

        /// <summary>
        /// Copies another facility's layout, defaults and system parameters into the facility being
        /// edited. m_facility points to the source while SetUp runs, so the grids show the source
        /// entries. Afterwards each copied entry is retargeted to m_ToFacility, marked Create with
        /// its id cleared, and m_facility is restored. Nothing is stored until Save.
        /// </summary>
        private void Gcb_CopyFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
            {
                return;
            }

            // Without a chosen facility the copy is refused and the combo is reset. initialize is
            // raised around the reset so the reset does not re-enter this handler.
            if (m_facility == -2)
            {
                err.SetError(gcb_Facilities, "You must select a Facility before you can use Copy From");
                initialize = true;
                gcb_CopyFrom.Set(-2, eBsAdditions.NoDefault);
                initialize = false;
                return;
            }

            m_ToFacility = 0;
            var cfacility = gcb_CopyFrom.GetSelected(eBsAdditions.NoDefault);
            // Choosing -2 leaves the loaded data as it is, and m_ToFacility stays 0, so Save
            // deletes nothing.
            if (cfacility == -2)
            {
                return;
            }

            // From here until the end of the handler, m_facility is the source and m_ToFacility
            // the target.
            m_ToFacility = m_facility;
            m_facility = gcb_CopyFrom.GetSelected(eBsAdditions.NoDefault);

            // SetUp re-records every placed test while it rebuilds the grids, so the list starts
            // empty for the source layout.
            m_SelectedTestList.Clear();

            var tests = OETestModel.Read(m_facility);
            // A source's own entries replace those already loaded for the target; a source without
            // any (the template -3 has no layout) leaves the target's. When two entries share an order,
            // ShiftRequired moves the later one to the next free cell.
            if (tests.Count > 0)
            {
                m_OeTests.Clear();
            }
            foreach (var v in tests)
            {
                m_OeTests.Add(v.Clone(v));
            }

            var defs = DefaultsModel.ReadFacilityDefault(m_facility);
            if (defs.Count > 0)
            {
                m_Defaults.Clear();
            }
            foreach (var v in defs)
            {
                m_Defaults.Add(v.Clone(v));
            }

            // System parameters are always replaced, even by an empty list, and retargeted at
            // once. Defaults and tests are retargeted only after SetUp, because fillFG shows only
            // defaults whose def_facility equals m_facility, which is still the source.
            m_SysParams = SysParamsModel.Clone(SysParamsModel.ReadSysParams(m_facility));
            foreach (var sp in m_SysParams)
            {
                sp.facility = m_ToFacility;
                sp.Status = eStatus.Create;
            }

            SetUp();

            // Must follow SetUp. Retargeted earlier, fillFG would match no defaults for the source
            // facility, and the grids would come up empty.
            foreach (var df in m_Defaults)
            {
                df.Status = eStatus.Create;
                df.def_facility = m_ToFacility;
                df.def_id = null;
            }

            // Clearing xoe_idx and marking Create makes each copied placement a new entry for the
            // target, not a change to the source's stored rows.
            foreach (var oe in m_OeTests)
            {
                oe.xoe_facility = m_ToFacility;
                oe.Status = eStatus.Create;
                oe.xoe_idx = null;
            }

            // Restores the target as the facility being edited; Save later stamps grid edits with
            // this value.
            m_facility = m_ToFacility;
        }

        /// <summary>
        /// Returns false whatever has been edited.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        /// <summary>
        /// The three wrappers differ only in grid and tab value; SetupFgTests does the work.
        /// </summary>
        private void SetUpFgLabTests()
        {
            var tab_ = eOeTab.Lab;
            SetupFgTests(fg_LabRequest, tab_);
        }

        private void SetUpFgMicroTests()
        {
            var tab_ = eOeTab.Micro;
            SetupFgTests(fg_MicroOrders, tab_);
        }

        private void SetUpFgSendOutTests()
        {
            var tab_ = eOeTab.SendOut;
            SetupFgTests(fg_SendOutOrders, tab_);
        }

        /// <summary>
        /// Finds the first empty cell at or after (row, col), reading left to right and wrapping
        /// from column 6 to column 1 of the next row, and adds rows as needed. Example: with (2,5)
        /// and (2,6) filled, a start at (2,5) steps to column 7, wraps to (3,1) and returns it if
        /// it is empty.
        /// </summary>
        private void ShiftRequired(C1FlexGrid fg_, int row, int col, out int srow, out int scol)
        {
            srow = row;
            scol = col;
            // Row 0 is the header, so a target row equal to Rows.Count needs one more row added
            // before it can be read.
            while (srow > fg_.Rows.Count - 1)
            {
                fg_.Rows.Add();
            }

            for (; ; )
            {
                // The wrap is tested before the cell, so a start in column 7 moves to column 1 of
                // the next row without reading column 7.
                if (scol == 7)
                {
                    scol = 1;
                    ++srow;
                    while (srow > fg_.Rows.Count - 1)
                    {
                        fg_.Rows.Add();
                    }
                }

                if (string.IsNullOrWhiteSpace(fg_[srow, scol].OtoString()))
                {
                    break;
                }

                ++scol;
            }
        }
        /// <summary>
        /// Rebuilds one order grid from the m_OeTests entries of one tab. The grid is reset to a
        /// header row and seven columns with column 0 hidden, and each entry is placed at the cell
        /// its order maps to, or the next free cell. A tab with no entries returns early, so the
        /// editing, sorting and header settings at the end are not applied.
        /// </summary>
        private void SetupFgTests(C1FlexGrid fg_, eOeTab tab_)
        {
            fg_.Cols[0].Visible = false;
            fg_.Cols.DefaultSize = 90;

            fg_.Rows.Count = 1;
            fg_.Cols.Count = 7;

            // Each call adds a style named Selected to this grid and points csPlaceHolder at it.
            csPlaceHolder = fg_.Styles.Add("Selected");
            csPlaceHolder.BackColor = Color.DarkGray;
            csPlaceHolder.ForeColor = Color.White;
            csPlaceHolder.Font = new Font(Font, FontStyle.Bold);

            // Only entries whose xoe_tab equals this grid's tab value are placed.
            var tests = m_OeTests.FindAll(o => o.xoe_tab == (int)tab_);
            if (tests.Count == 0)
            {
                return;
            }

            foreach (var test in tests)
            {
                int srow;
                int scol;
                int modifier = 0;
                // A code that TestModel resolves is recorded under this grid with the test's own
                // name.
                var tdto = TestModel.FromTcode(test.xoe_tscode, false);
                OeRowCol.FromOrder(test.xoe_order.Value + modifier, out srow, out scol);
                // The cell a placement is moved to is not written back to xoe_order. UpdateFromFg
                // recomputes every order from its cell at save time.
                ShiftRequired(fg_, srow, scol, out srow, out scol);
                fg_[srow, scol] = test.xoe_tscode;
                if (tdto != null)
                {
                    AddToSelectedTestList(fg_, tdto.ts_code, tdto.ts_name);
                }

                // Codes starting with ! are placeholders. They are shown in grey and recorded with
                // their stored name, or Place Holder when that is blank.
                if (test.xoe_tscode.StartsWith("!"))
                {
                    var name = test.xoe_tsname;
                    fg_.SetCellStyle(srow, scol, csPlaceHolder);

                    if (string.IsNullOrWhiteSpace(name))
                    {
                        name = "Place Holder";
                    }

                    AddToSelectedTestList(fg_, test.xoe_tscode, name);
                }
                else
                {
                    // Placed real tests are hidden from the orderable list so they cannot be
                    // picked twice. The rebinding below applies the change.
                    OrderableVisibility(test.xoe_tscode, false);
                }
            }

            // Users cannot edit the order grids in place; cells change only through the click
            // handlers and the rebuild methods.
            fg_.AllowEditing = false;
            fg_.AllowFiltering = false;
            fg_.AllowSorting = AllowSortingEnum.None;
            fg_.Rows[0].Visible = false;

            SetInstruction(eInstruction.Clear, " ");
            UpdateFgTestSelection();
        }

        /// <summary>
        /// Loads every test with its group name into dt_OrderList, sorted by code, with a Visible
        /// column that starts true. The LEFT JOIN leaves Group null when the test has no group row.
        /// SetUp ignores the return value and uses the field.
        /// </summary>
        private DataTable GetOrderableTests()
        {
            using (var p = new MySqlClientProxy())
            {
                var qr = @"
SELECT
    ts.ts_id, ts.ts_code AS 'Code',ts.ts_name AS 'Name', tg.gname AS 'Group',TRUE AS 'Visible'
FROM teststatic ts
LEFT JOIN testgroup tg ON tg.idx = ts.ts_group
ORDER BY ts.ts_code 
";
                dt_OrderList = p.DtQuery(qr);
                dt_OrderList.TableName = "Orderable";
                return dt_OrderList;
            }
        }

        /// <summary>
        /// Swaps the freshly loaded dt_OrderList into ds_Orderable and binds fg_Orderable to a view
        /// filtered by Visible = True, which is the text string.Format produces from true.
        /// MouseDown is detached first and attached again at the end, so repeated SetUp calls leave
        /// exactly one subscription.
        /// </summary>
        private void SetUpFgTestSelection()
        {
            fg_Orderable.MouseDown -= Fg_Orderable_MouseDown;
            m_OrderableFilter = string.Empty;
            // Only one table is kept. Adding a second table named Orderable to the DataSet would
            // fail, so the previous load is removed first.
            if (ds_Orderable.Tables.Count > 0)
            {
                ds_Orderable.Tables.RemoveAt(0);
            }

            ds_Orderable.Tables.Add(dt_OrderList);
            m_OrderableFilter = string.Format("Visible = {0}", true);
            var dv = new DataViewManager(ds_Orderable);
            fg_Orderable.AutoResize = true;
            fg_Orderable.ExtendLastCol = true;
            dv.DataViewSettings["Orderable"].RowFilter = m_OrderableFilter;

            fg_Orderable.SetDataBinding(dv, "Orderable");
            fg_Orderable.Cols["ts_id"].Visible = false;
            fg_Orderable.Cols["Visible"].Visible = false;
            fg_Orderable.MouseDown += Fg_Orderable_MouseDown;
        }

        /// <summary>
        /// Shows or hides a test in the orderable list by setting Visible on the first dt_OrderList
        /// row with that code; the view's RowFilter then does the hiding. Blank or unknown codes
        /// change nothing.
        /// </summary>
        private void OrderableVisibility(string code_, bool fVisible_)
        {
            if (string.IsNullOrWhiteSpace(code_))
            {
                return;
            }

            // Quotes are doubled for the filter syntax. Example: code O'X gives Code = 'O''X'.
            var filter = "Code = '" + code_.Replace("'", "''") + "'";
            var dr_l = dt_OrderList.Select(filter);
            if (dr_l.Length == 0)
            {
                return;
            }

            dr_l[0]["Visible"] = fVisible_;
        }

        /// <summary>
        /// Rebinds fg_Orderable through a new view with the current filter. The ts_id and Visible
        /// columns are hidden again after each binding.
        /// </summary>
        private void UpdateFgTestSelection()
        {
            var dv = new DataViewManager(ds_Orderable);
            dv.DataViewSettings["Orderable"].RowFilter = m_OrderableFilter;
            fg_Orderable.SetDataBinding(dv, "Orderable");
            fg_Orderable.Cols["ts_id"].Visible = false;
            fg_Orderable.Cols["Visible"].Visible = false;
        }

        /// <summary>
        /// Fills the current order tab's code and name boxes with the placeholder code. The leading
        /// ! is how the grids and the portal sync tell placeholders from real tests.
        /// </summary>
        private void btn_Placeholder_Click(object sender, EventArgs e)
        {
            switch (m_CurrentTab.Name)
            {
                case "tab_LabOrders":
                    tb_LabTestCode.Text = "!PLHOLDER";
                    tb_LabTestName.Text = "Place Holder";
                    break;
                case "tab_MicroOrders":
                    tb_MicroTestCode.Text = "!PLHOLDER";
                    tb_MicroTestName.Text = "Place Holder";
                    break;
                case "tab_SendOutOrders":
                    tb_SendOutTestCode.Text = "!PLHOLDER";
                    tb_SendOutTestName.Text = "Place Holder";
                    break;
            }
        }

        /// <summary>
        /// Copies the clicked test into the current order tab's code and name boxes and hides it
        /// from the list. The user then places it by clicking an empty cell of the order grid.
        /// Clicks on the header row or outside the rows (MouseRow below 1) are ignored.
        /// </summary>
        private void Fg_Orderable_MouseDown(object sender, MouseEventArgs e)
        {
            var selectedRow = fg_Orderable.MouseRow;
            if (selectedRow < 1)
            {
                return;
            }

            m_CurrentSelectedOrder = new SelectedTest()
            {
                ts_id = (int?)fg_Orderable.Rows[selectedRow]["ts_id"],
                Code = (string)fg_Orderable.Rows[selectedRow]["Code"],
                Name = (string)fg_Orderable.Rows[selectedRow]["Name"]
            };

            var code = (string)fg_Orderable.Rows[selectedRow]["Code"];

            switch (m_CurrentTab.Name)
            {
                case "tab_LabOrders":
                    tb_LabTestCode.Text = m_CurrentSelectedOrder.Code;
                    tb_LabTestName.Text = m_CurrentSelectedOrder.Name;
                    m_CurrentSelectedOrder.tab = "tab_LabOrders";
                    break;

                case "tab_MicroOrders":
                    tb_MicroTestCode.Text = m_CurrentSelectedOrder.Code;
                    tb_MicroTestName.Text = m_CurrentSelectedOrder.Name;
                    m_CurrentSelectedOrder.tab = "tab_MicroOrders";
                    break;

                case "tab_SendOutOrders":
                    tb_SendOutTestCode.Text = m_CurrentSelectedOrder.Code;
                    tb_SendOutTestName.Text = m_CurrentSelectedOrder.Name;
                    m_CurrentSelectedOrder.tab = "tab_SendOutOrders";
                    break;
            }


            // The record is added only when no record with the same code and tab page name exists.
            if (
                m_SelectedTestList.Find(
                    l => l.Code == m_CurrentSelectedOrder.Code && l.tab == m_CurrentSelectedOrder.tab) == null)
            {
                m_SelectedTestList.Add(m_CurrentSelectedOrder);
            }

            OrderableVisibility(code, false);
        }

        /// <summary>
        /// Appends an ID/Item/Value row to one table or, when dt is null, to every table already in
        /// ds.
        /// </summary>
        private void addItem(DataTable dt, string id, string item, string value)
        {
            if (dt == null)
            {
                foreach (var dtbl in ds.Tables)
                {
                    var row = ((DataTable)dtbl).NewRow();
                    row["Item"] = item;
                    row["ID"] = id;
                    row["Value"] = value;
                    ((DataTable)dtbl).Rows.Add(row);
                }
            }
            else
            {
                var row = dt.NewRow();
                row["Item"] = item;
                row["ID"] = id;
                row["Value"] = value;
                dt.Rows.Add(row);
            }
        }

        /// <summary>
        /// Takes a copy of the general defaults into m_defaultDtos and starts an empty placement
        /// list.
        /// </summary>
        private void InitDefaults()
        {
            m_defaultDtos = DefaultsModel.Clone(DefaultsModel.ReadDefault());
            m_OeTests = new List<OETestDto>();
        }

        /// <summary>
        /// The three defaults grids differ only in the def_group they show: PATIENT, VISIT or
        /// SAMPLE.
        /// </summary>
        private void initializeDemographics()
        {
            initializeFG(fg_Demographics);
            fillFG(fg_Demographics, "PATIENT");
        }

        private void initializeEncounter()
        {
            initializeFG(fg_Encounter);
            fillFG(fg_Encounter, "VISIT");
        }

        private void initializeSample()
        {
            initializeFG(fg_Sample);
            fillFG(fg_Sample, "SAMPLE");
        }
        /// <summary>
        /// Adds the highlight and plain row styles to the grid and points csSelected and
        /// csNotSelected at them. The grids are set up in turn, so the fields end up holding
        /// fg_Sample's styles. It also clears the row selection and hides the lookup list.
        /// </summary>
        private void initializeFG(C1FlexGrid thisGrid)
        {
            csSelected = thisGrid.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);

            csNotSelected = thisGrid.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Regular);

            lastRowSelected = -1;

            lb_General.Visible = false;
        }

        /// <summary>
        /// Rebuilds a defaults grid with fifteen named columns and one row for each m_Defaults
        /// entry that matches the group, has a name and belongs to m_facility. The column names,
        /// including the spellings Visable and Lable, are the keys read by UpdateDefault and the
        /// mouse handlers, so they must stay in step.
        /// </summary>
        private void fillFG(C1FlexGrid thisGrid, string group)
        {
            thisGrid.Rows.Count = 1;
            thisGrid.Cols.Count = 15;
            thisGrid.Cols[1].Name = "Name";
            thisGrid.Cols[2].Name = "Field";
            thisGrid.Cols[3].Name = "Required";
            thisGrid.Cols[4].Name = "Type";
            thisGrid.Cols[5].Name = "DValue";
            thisGrid.Cols[6].Name = "Visable";
            thisGrid.Cols[7].Name = "Order";
            thisGrid.Cols[8].Name = "Lable";
            thisGrid.Cols[9].Name = "Error";
            thisGrid.Cols[10].Name = "Ptype";
            thisGrid.Cols[11].Name = "Value";
            thisGrid.Cols[12].Name = "ID";
            thisGrid.Cols[13].Name = "status";
            thisGrid.Cols[14].Name = "group";

            thisGrid.Rows[0][1] = "Field Name";
            thisGrid.Rows[0][3] = "Required";
            thisGrid.Rows[0][5] = "Default Value";
            thisGrid.Rows[0][6] = "Visable";
            thisGrid.Rows[0][7] = "Tab Order";
            thisGrid.Rows[0][8] = "Prompt";
            thisGrid.Rows[0][9] = "Error Text";

            thisGrid.ExtendLastCol = true;

            // The hidden columns carry the values needed at save time: field, type, Ptype, lookup
            // Value, id, status and group.
            thisGrid.Cols[2].Visible = false;
            thisGrid.Cols[4].Visible = false;
            thisGrid.Cols[10].Visible = false;
            thisGrid.Cols[11].Visible = false;
            thisGrid.Cols[12].Visible = false;
            thisGrid.Cols[13].Visible = false;
            thisGrid.Cols[14].Visible = false;

            // The default value is set only through lb_General, so its cell is read-only, as is
            // the field name.
            thisGrid.Cols[5].AllowEditing = false;
            thisGrid.Cols[1].AllowEditing = false;

            // Typing these two columns as bool makes the grid show checkboxes centred in the cell.
            var c = thisGrid.Cols["Required"];
            c.DataType = typeof(bool);
            c.ImageAlign = ImageAlignEnum.CenterCenter;

            c = thisGrid.Cols["Visable"];
            c.DataType = typeof(bool);
            c.ImageAlign = ImageAlignEnum.CenterCenter;


            // Resetting to the header row above keeps repeated SetUp calls from stacking duplicate
            // rows.
            foreach (var def in m_Defaults.FindAll(d => (d.def_group == @group) && (d.def_name != null) && (d.def_facility == m_facility)))
            {
                thisGrid.Rows.Add();
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Name"] = def.def_name;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Field"] = def.def_field;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Required"] = def.def_required;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Type"] = def.def_type;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["DValue"] = def.def_dvalue;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Visable"] = def.def_visable;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Order"] = def.def_order;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Lable"] = def.def_labeltext;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Error"] = def.def_errortext;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Ptype"] = def.def_ptype;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["Value"] = def.def_value;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["ID"] = def.def_id;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["group"] = def.def_group;
                thisGrid.Rows[thisGrid.Rows.Count - 1]["status"] = def.Status;

                // Null names were filtered out above, so only empty or whitespace names are hidden
                // here.
                if (string.IsNullOrWhiteSpace(def.def_name))
                {
                    thisGrid.Rows[thisGrid.Rows.Count - 1].Visible = false;
                }
            }
            thisGrid.AutoSizeCols();
        }

        /// <summary>
        /// Highlights the clicked row and removes the highlight from lastRowSelected. It then opens
        /// the lookup list for the row's Ptype, preselecting its stored Value. Clicks on the header
        /// row or outside the rows are ignored.
        /// </summary>
        private void fg_Demographics_MouseUp(object sender, MouseEventArgs e)
        {
            var row = fg_Demographics.MouseRow;
            if (row < 1 || row > fg_Demographics.Rows.Count)
            {
                return;
            }

            lbl_ConfigurationSaved.Visible = false;
            // lastRowSelected always refers to this grid here, because tab changes reset it to -1
            // before another grid becomes current.
            if (lastRowSelected != -1)
            {
                fg_Demographics.Rows[lastRowSelected].Style = csNotSelected;
            }

            lastRowSelected = row;
            fg_Demographics.Rows[lastRowSelected].Style = csSelected;
            // Only this grid hides the lookup panel for a row without a Ptype; the Sample and
            // Encounter handlers just return.
            if (fg_Demographics.Rows[lastRowSelected]["Ptype"] == null)
            {
                gb_AvailableDefaults.Visible = false;
                return;
            }

            selectListBox(fg_Demographics.Rows[lastRowSelected]["Ptype"].ToString(),
                Convert.ToString(fg_Demographics.Rows[lastRowSelected]["Value"]));
        }

        /// <summary>
        /// Same steps as the demographics handler, but it tests Ptype through OtoString and leaves
        /// the panel as it was when Ptype is missing.
        /// </summary>
        private void fg_Sample_MouseUp(object sender, MouseEventArgs e)
        {
            var row = fg_Sample.MouseRow;
            if (row < 1 || row > fg_Sample.Rows.Count)
            {
                return;
            }

            lbl_ConfigurationSaved.Visible = false;
            if (lastRowSelected != -1)
            {
                fg_Sample.Rows[lastRowSelected].Style = csNotSelected;
            }

            lastRowSelected = row;
            fg_Sample.Rows[lastRowSelected].Style = csSelected;
            if (fg_Sample.Rows[lastRowSelected]["Ptype"].OtoString() == null)
            {
                return;
            }

            selectListBox(fg_Sample.Rows[lastRowSelected]["Ptype"].OtoString(),
                fg_Sample.Rows[lastRowSelected]["Value"].OtoString());
        }

        /// <summary>
        /// Same steps as the demographics handler, except that a row without a Ptype leaves the
        /// lookup panel unchanged.
        /// </summary>
        private void fg_Encounter_MouseUp(object sender, MouseEventArgs e)
        {
            var row = fg_Encounter.MouseRow;

            if (row < 1 || row > fg_Encounter.Rows.Count)
            {
                return;
            }

            lbl_ConfigurationSaved.Visible = false;
            if (lastRowSelected != -1)
            {
                fg_Encounter.Rows[lastRowSelected].Style = csNotSelected;
            }

            lastRowSelected = row;
            fg_Encounter.Rows[lastRowSelected].Style = csSelected;

            if (fg_Encounter.Rows[lastRowSelected]["Ptype"] == null)
            {
                return;
            }

            selectListBox(fg_Encounter.Rows[lastRowSelected]["Ptype"].ToString(),
                Convert.ToString(fg_Encounter.Rows[lastRowSelected]["Value"]));
        }

        /// <summary>
        /// Maps a field's Ptype code to the lookup shown in lb_General, using the table names given
        /// in InitControl; oLh therefore uses dtoLocations. Any other Ptype hides the panel.
        /// Example: Usr lists None, then Current User, then each user.
        /// </summary>
        private void selectListBox(string ptype, string value)
        {
            switch (ptype)
            {
                case "Aut":
                    setListBox(ds.Tables["dtAuto"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "DT":
                    setListBox(ds.Tables["dtDate"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "TF":
                    setListBox(ds.Tables["dtTrueFalse"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Rac":
                    setListBox(ds.Tables["dtRace"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Spc":
                    setListBox(ds.Tables["dtSpecies"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Sex":
                    setListBox(ds.Tables["dtSex"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Usr":
                    setListBox(ds.Tables["dtUser"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Phy":
                    setListBox(ds.Tables["dtPhysician"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "oPh":
                    setListBox(ds.Tables["dtoPhysician"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Loc":
                    setListBox(ds.Tables["dtLocation"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "oLh":
                    setListBox(ds.Tables["dtoLocations"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Vty":
                    setListBox(ds.Tables["dtVisitType"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Ins":
                    setListBox(ds.Tables["dtInsurance"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Rel":
                    setListBox(ds.Tables["dtRelationship"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                case "Bil":
                    setListBox(ds.Tables["dtBilltype"], value);
                    gb_AvailableDefaults.Visible = true;
                    break;
                default:
                    gb_AvailableDefaults.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Binds lb_General to the table, showing Item and using ID as the value, then preselects
        /// value. lbGeneralInit stays true throughout, so the change events fired by binding are
        /// ignored.
        /// </summary>
        private void setListBox(DataTable source, string value)
        {
            lbGeneralInit = true;

            lb_General.DataSource = source;
            lb_General.DisplayMember = "Item";
            lb_General.ValueMember = "ID";
            // An empty value selects None, except in dtTrueFalse, which has no None row and
            // receives the value unchanged.
            if ((value == string.Empty) && (source != dtTrueFalse))
            {
                lb_General.SelectedValue = "None";
            }
            else
            {
                lb_General.SelectedValue = value;
            }

            lb_General.Visible = true;
            lbGeneralInit = false;
        }

        /// <summary>
        /// Writes the picked entry into the highlighted row of m_currentFG: its ID into the visible
        /// DValue column and its Value into the hidden Value column. Example: picking Current User
        /// gives DValue D and Value Current.
        /// </summary>
        private void lb_General_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbGeneralInit)
            {
                return;
            }

            if (lb_General.SelectedValue == null || lastRowSelected < 1)
            {
                return;
            }

            m_currentFG.Rows[lastRowSelected]["DValue"] = lb_General.SelectedValue.ToString();
            var dt_ = (DataTable)lb_General.DataSource;
            // The row is read by SelectedIndex, so lb_General must list the table's rows in table
            // order.
            m_currentFG.Rows[lastRowSelected]["Value"] = dt_.Rows[lb_General.SelectedIndex]["Value"];
        }

        /// <summary>
        /// Saves the whole configuration. UpdateDefault must copy the grid edits into m_Defaults
        /// before the defaults are saved and mirrored to the portal. saveRequests rebuilds
        /// m_OeTests from the order grids before writing them. initialize is raised so that
        /// clearing a super user's combos does not start a copy.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Only after Copy From: the target's stored defaults and layout are deleted so the
            // Create copies take their place.
            if (m_ToFacility != 0)
            {
                DefaultsModel.Delete(m_ToFacility);
                OETestModel.Delete(m_ToFacility);
            }

            // UpdateDefault runs for all three defaults grids before DefaultsModel.InsertOrUpdate,
            // so every grid edit reaches the saved list.
            initialize = true;
            UpdateDefault(fg_Demographics);
            UpdateDefault(fg_Encounter);
            UpdateDefault(fg_Sample);
            DefaultsModel.InsertOrUpdate(m_Defaults);
            UpdateClientDefaults();
            SysParamsModel.InsertOrUpdate(m_SysParams);
            UpdateBillingTypes();
            saveRequests();
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                gcb_Facilities.Set((int?)null, eBsAdditions.NoDefault);
                gcb_CopyFrom.Set((int?)null, eBsAdditions.NoDefault);
            }
            Cursor = Cursors.Default;
            lbl_ConfigurationSaved.Visible = true;
            gb_AvailableDefaults.Visible = false;
            initialize = false;
        }

        /// <summary>
        /// Mirrors m_OeTests into the portal client's test list. Each real test that TestModel
        /// resolves is added or updated with its name, container and instructions. Portal tests
        /// without a matching entry are hidden. Placeholders and unresolved codes are not sent.
        /// </summary>
        private void UpdateClientTests()
        {
            var pclient = wph.GetFacilityClient(FacilityModel.FromId(m_facility));
            if (pclient == null)
            {
                return;
            }

            var existingTests = PortalSysTestModel.Read(pclient.clientDb);
            // maxOrder starts at the highest Lab order, or 0 when there are no Lab entries, and
            // grows by one after each Micro or SendOut entry. Example: with a highest Lab order of
            // 12, Micro orders 3 and 4 become 15 and 17.
            var maxOrder = 0;

            var orderTests = m_OeTests.FindAll(o => o.xoe_tab == (int)eOeTab.Lab);
            if (orderTests.Count > 0)
            {
                maxOrder = orderTests.Where(r => r.xoe_order != null).Max(r => (int)r.xoe_order);
            }

            foreach (var itm in m_OeTests)
            {
                if (itm.xoe_tscode.StartsWith("!"))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(itm.xoe_tscode))
                {
                    continue;
                }


                // Codes that do not resolve through TestModel are skipped. The primary container
                // must resolve through ContainerModel. The container notes are appended to the
                // test note as instructions.
                var dto = TestModel.FromTcode(itm.xoe_tscode, false);
                if (dto == null)
                {
                    continue;
                }

                
                var cntr = ContainerModel.FromId(dto.ts_primarycontainer);
                var instructions = dto.ts_note + Environment.NewLine + cntr.Notes;
                var pdto = existingTests.Find(t => t.ts_code == itm.xoe_tscode);

                // A new portal test takes the local order. An existing one keeps its portal order
                // unless it is Micro or SendOut, which are reset past the Lab orders.
                if (pdto == null)
                {
                    pdto = new WebPortalSysTests()
                    {
                        ts_order = itm.xoe_order.Value,
                        ts_code = itm.xoe_tscode,
                        ts_name = itm.xoe_tsname,
                        ts_container = cntr.Name,
                        ts_instructions = instructions
                    };
                    if (itm.xoe_tab == (int)eOeTab.Micro)
                    {
                        pdto.ts_order = itm.xoe_order.Value + maxOrder++;
                    }
                    else if (itm.xoe_tab == (int)eOeTab.SendOut)
                    {
                        pdto.ts_order = itm.xoe_order.Value + maxOrder++;
                    }
                    existingTests.Add(pdto);
                }
                else
                {
                    if (itm.xoe_tab == (int)eOeTab.Micro)
                    {
                        pdto.ts_order = itm.xoe_order.Value + maxOrder++;
                    }
                    else if (itm.xoe_tab == (int)eOeTab.SendOut)
                    {
                        pdto.ts_order = itm.xoe_order.Value + maxOrder++;
                    }
                    pdto.ts_code = itm.xoe_tscode;
                    pdto.ts_name = itm.xoe_tsname;
                    pdto.ts_container = cntr.Name;
                    pdto.ts_instructions = instructions;
                    pdto.Status = eStatus.Update;
                }

                // Tests flagged ts_noreport are sent to the portal hidden.
                bool visible = true;
                if (dto.ts_noreport)
                {
                    visible = false;
                }
                pdto.ts_visable = visible;
            }

            // Portal tests whose code is on no tab are hidden rather than removed, and a
            // SystemDefault one is switched to Update.
            foreach (var itm in existingTests)
            {
                var oet = m_OeTests.Find(t => t.xoe_tscode == itm.ts_code);
                if (oet == null)
                {
                    itm.ts_visable = false;
                    if (itm.Status == eStatus.SystemDefault)
                    {
                        itm.Status = eStatus.Update;
                    }
                }
            }

            PortalSysTestModel.InsertOrUpdate(pclient.clientDb, existingTests);
        }

        /// <summary>
        /// Syncs the billing types in dtBilltype into the portal client. A code the portal lacks is
        /// added when it equals this client's ClientId or belongs to no portal client. An existing
        /// code owned by another client is kept as oldDefault; other existing codes are refreshed.
        /// When both a new own-code entry and an oldDefault occur, visits are repointed and the old
        /// entry deleted.
        /// </summary>
        private void UpdateBillingTypes()
        {
            var pclient = wph.GetFacilityClient(FacilityModel.FromId(m_facility));
            if (pclient == null)
            {
                return;
            }

            WebPortalBillingType newDefault = null;
            WebPortalBillingType oldDefault = null;

            var clients = wph.ReadxPortalClients();
            var localbiltypes = PortalBillingTypeModel.Read(pclient.clientDb);
            foreach (DataRow dr in ds.Tables["dtBilltype"].Rows)
            {
                var code = dr.ToDbString("ID");
                // The None row that addItem put in every lookup has an empty ID and is skipped
                // here.
                if (string.IsNullOrWhiteSpace(code))
                {
                    continue;
                }

                var localbiltype = localbiltypes.Find(b => b.code == code);
                if (localbiltype == null)
                {
                    // A billing type whose code equals this portal client's ClientId is created
                    // and kept as newDefault.
                    if (code == pclient.ClientId)
                    {
                        var description = dr.ToDbString("Item");
                        newDefault = new WebPortalBillingType
                        {
                            code = code,
                            desc = description,
                            req_insurance = false,
                            Status = eStatus.Create
                        };
                        localbiltypes.Add(newDefault);
                        continue;
                    }

                    // Codes equal to another portal client's ClientId are not added.
                    if (clients.Find(c => c.ClientId == code) == null)
                    {
                        var description = dr.ToDbString("Item");
                        localbiltypes.Add(new WebPortalBillingType
                        {
                            code = code,
                            desc = description,
                            req_insurance = false,
                            Status = eStatus.Create
                        });
                    }
                }
                else
                {
                    // An existing entry whose code is another portal client's ClientId becomes
                    // oldDefault. An entry for this client's own code, or a code no client owns,
                    // gets its description refreshed and req_insurance cleared.
                    var client = clients.Find(c => c.ClientId == code);
                    if ((client != null) && (client.ClientId != pclient.ClientId))
                    {
                        oldDefault = localbiltype;
                    }
                    else
                    {
                        var description = dr.ToDbString("Item");
                        localbiltype.desc = description;
                        localbiltype.req_insurance = false;

                        localbiltype.Status = eStatus.Update;
                    }
                }
            }

            // The list is written before the visits are repointed; oldDefault is then deleted in a
            // second call.
            PortalBillingTypeModel.InsertOrUpdate(pclient.clientDb, localbiltypes);
            if ((oldDefault != null) && (newDefault != null))
            {
                UpdateVisitBilling(pclient.clientDb, oldDefault.idx, newDefault.idx);
                oldDefault.Status = eStatus.Delete;
                PortalBillingTypeModel.InsertOrUpdate(pclient.clientDb, new List<WebPortalBillingType> { oldDefault });
            }
        }

        /// <summary>
        /// Moves every visit in the client database from one billing index to another with a
        /// parameterised update. Any exception is caught and dropped, so the caller still deletes
        /// the old billing type.
        /// </summary>
        private void UpdateVisitBilling(string clientdb_, int? fromIdx_, int? toIdx_)
        {
            const string qr = @"
UPDATE 
    `visit`
SET
    `billingcode` = @ToCode
WHERE
    `BillingCode` = @FromCode";
            try
            {
                using (var p_ = new MySqlClientProxy(clientdb_))
                {
                    p_.ClearParameters();
                    p_.SetAndAdd("@ToCode", toIdx_, p_);
                    p_.SetAndAdd("@FromCode", fromIdx_, p_);
                    p_.Update(qr);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors m_Defaults into the portal's required-field rows, matched by group and field
        /// name without regard to case. Defaults with no match become new rows, and matched rows
        /// are updated.
        /// </summary>
        private void UpdateClientDefaults()
        {
            var pclient = wph.GetFacilityClient(FacilityModel.FromId(m_facility));
            if (pclient == null)
            {
                return;
            }

            var existingDefaults = PortalRequiredModel.Read(pclient.clientDb);

            foreach (var itm in m_Defaults)
            {
                var fndDefault =
                    existingDefaults.Find(d => (d.fdto.ToUpper() == itm.def_group.ToUpper()) && (d.ftag.ToLower() == itm.def_field.ToLower()));
                if (fndDefault == null)
                {
                    var newDefault = new WebRequiredFields
                    {
                        fdefault = itm.def_value,
                        frequired = itm.def_required,
                        fvisible = itm.def_visable,
                        fdto = itm.def_group,
                        ftag = itm.def_field
                    };
                    existingDefaults.Add(newDefault);
                }
                else
                {
                    // The portal default takes def_value, the lookup Value picked in lb_General,
                    // not the displayed DValue.
                    fndDefault.fdefault = itm.def_value;
                    fndDefault.frequired = itm.def_required;
                    fndDefault.fvisible = itm.def_visable;
                    fndDefault.Status = eStatus.Update;
                }
            }

            PortalRequiredModel.InsertOrUpdate(pclient.clientDb, existingDefaults);
        }

        /// <summary>
        /// A row counts as empty only when columns 1 to 6 are all blank or whitespace; column 0 is
        /// ignored.
        /// </summary>
        private bool IsRowEmpty(C1FlexGrid fg_, int row_)
        {
            var retval = true;
            for (var i = 1; i < 7; i++)
            {
                if (!string.IsNullOrWhiteSpace(fg_.Rows[row_][i].OtoString()))
                {
                    retval = false;
                    break;
                }
            }

            return retval;
        }
        /// <summary>
        /// Rebuilds m_OeTests from the three order grids, saves it, then mirrors it to the portal.
        /// The grid pass must come first so both writes see the current layout.
        /// </summary>
        private void saveRequests()
        {
            UpdateFromFg(fg_LabRequest, eOeTab.Lab);
            UpdateFromFg(fg_MicroOrders, eOeTab.Micro);
            UpdateFromFg(fg_SendOutOrders, eOeTab.SendOut);
            OETestModel.InsertOrUpdate(m_OeTests);
            UpdateClientTests();
        }

        /// <summary>
        /// Brings one tab's m_OeTests entries in line with its grid. Each code found on the grid
        /// updates its entry or adds a new one, so only entries no longer on the grid stay Delete.
        /// Orders come from cell positions after empty rows are removed, so removing a row changes
        /// the orders of the rows below it.
        /// </summary>
        private void UpdateFromFg(C1FlexGrid fg_, eOeTab tab_)
        {
            for (var i = 1; i < fg_.Rows.Count; i++)
            {
                if (IsRowEmpty(fg_, i))
                {
                    fg_.RemoveItem(i);
                }
            }
            // Every stored entry of the tab is flagged Delete first; entries in Create state keep
            // that state.
            var orderTests = m_OeTests.FindAll(o => o.xoe_tab == (int) tab_);
            foreach (var itm in orderTests)
            {
                if (itm.Status != eStatus.Create)
                {
                    itm.Status = eStatus.Delete;
                }
            }

            // Cells are read column by column, but each order comes from the cell's row and
            // column, not from the reading sequence.
            for (var ncol = 1; ncol < 7; ncol++)
            {
                for (var nrow = 1; nrow < fg_.Rows.Count; nrow++)
                {
                    var code = string.Empty;
                    var name = string.Empty;
                    if (fg_.Rows[nrow][ncol].OtoString() != string.Empty)
                    {
                        var oeTest = orderTests.Find(o => o.xoe_tscode == fg_.Rows[nrow][ncol].OtoString());

                        // The name comes from the m_SelectedTestList record for this grid, falling
                        // back to the name already stored on the entry.
                        var cfgTest = GetFromSelectedTestList(fg_, fg_.Rows[nrow][ncol].OtoString());
                        if (cfgTest != null)
                        {
                            code = cfgTest.Code;
                            name = cfgTest.Name;
                        }
                        else
                        {
                            code = fg_.Rows[nrow][ncol].OtoString();
                            name = oeTest != null ? oeTest.xoe_tsname : null;
                        }

                        if (oeTest != null)
                        {
                            oeTest.xoe_tscode = code;
                            oeTest.xoe_tsname = name;
                            oeTest.xoe_order = OeRowCol.FromRC(nrow, ncol);
                            oeTest.xoe_facility = m_facility;
                            oeTest.xoe_tab = (int)tab_;

                            // A code still on the grid revives its entry from Delete to Update.
                            if (oeTest.Status == eStatus.Delete)
                            {
                                oeTest.Status = eStatus.Update;
                            }
                        }
                        else
                        {
                            oeTest = new OETestDto
                            {
                                xoe_tscode = code,
                                xoe_tsname = name,
                                xoe_order = OeRowCol.FromRC(nrow, ncol),
                                xoe_facility = m_facility,
                                xoe_tab = (int)tab_
                            };
                            m_OeTests.Add(oeTest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each grid row's editable values back into the m_Defaults entry with the same
        /// group and name, and stamps it with m_facility. Rows with no matching entry are skipped.
        /// </summary>
        private void UpdateDefault(C1FlexGrid thisFG)
        {
            foreach (Row row in thisFG.Rows)
            {
                var theDefault =
                    m_Defaults.Find(
                        d => (d.def_group == row["group"].OtoString()) && (d.def_name == row["name"].OtoString()));

                if (theDefault != null)
                {
                    theDefault.def_errortext = row["Error"].OtoString();
                    theDefault.def_labeltext = row["Lable"].OtoString();
                    theDefault.def_order = row["Order"].OtoInt();
                    theDefault.def_required = row["Required"].OtoBool();
                    theDefault.def_value = row["Value"].OtoString();
                    theDefault.def_visable = row["Visable"].OtoBool();
                    theDefault.def_dvalue = row["DValue"].OtoString();
                    theDefault.def_facility = m_facility;

                    // A SystemDefault entry that passes through the grid is switched to Update.
                    if (theDefault.Status == eStatus.SystemDefault)
                    {
                        theDefault.Status = eStatus.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the OEDefaults help page under programDataPath through the shell. A Win32Exception
        /// is shown only when its ErrorCode equals the tested value; other Win32Exceptions pass
        /// silently, and any other exception is shown.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var fileToOpen = string.Format("{0}\\Help\\OEDefaults.html", QSCommonEnv.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(fileToOpen);
            }
            catch (System.ComponentModel.Win32Exception ew)
            {
                if (ew.ErrorCode == -2147467259)
                {
                    MessageBox.Show(ew.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes a checkbox change straight into the m_Defaults entry found by the row's name in
        /// m_currentFG. Column 6 is Visable and column 3 is Required, as laid out by fillFG.
        /// </summary>
        private void fg_Demographics_CellChecked(object sender, RowColEventArgs e)
        {
            var theDefault = m_Defaults.Find(df => df.def_name == m_currentFG.Rows[e.Row]["Name"].ToString());
            var value = ((C1FlexGrid) sender).GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
            if (e.Col == 6)
            {
                theDefault.def_visable = value;
            }
            if (e.Col == 3)
            {
                theDefault.def_required = value;
            }
        }

        /// <summary>
        /// Handles a click on an order grid. In insert mode, a click on a cell inserts the typed
        /// code there and ends insert mode. Otherwise, clicking a filled cell clears it and returns
        /// the test to the orderable list. Clicking an empty cell places the code from tbCode_ and
        /// creates or moves its m_OeTests entry.
        /// </summary>
        private void SetFgRequest(C1FlexGrid fg_, TextBox tbCode_, TextBox tbName_, eOeTab tab)
        {
            var row = fg_.MouseRow;
            var col = fg_.MouseCol;
            if (m_CellInsert)
            {
                // A click outside the cells leaves insert mode on, so the next cell click still
                // inserts.
                if (row < 1 || col < 1)
                {
                    return;
                }

                var order = OeRowCol.FromRC(row, col);
                AddCell(fg_, order);
                m_CellInsert = false;
                btn_InsertCell.BackColor = Color.LightGray;
                btn_InsertCell.ForeColor = Color.Black;
                return;
            }

            if (row < 1 || col < 1)
            {
                // With no row under the mouse and a code typed, a row is added so the next click
                // has an empty cell to place the code in.
                if (row == -1 && !string.IsNullOrWhiteSpace(tbCode_.Text))
                {
                    fg_.Rows.Add();
                }

                return;
            }

            var tstCode = fg_.Rows[row][col].OtoString();
            if (tstCode != string.Empty)
            {
                if (!tstCode.StartsWith("!"))
                {
                    OrderableVisibility(fg_.Rows[row][col].OtoString(), true);
                }
                else
                {
                    // Placeholders were never hidden from the orderable list, so only their grey
                    // style is undone.
                    fg_.SetCellStyle(row, col, csNotSelected);
                }
                fg_.Rows[row][col] = string.Empty;
                // Besides dropping the record, this flags the matching entry Delete, or removes it
                // outright when it is still in Create state.
                RemoveFromSelectedTestList(fg_, tstCode);
            }
            else
            {
                fg_.Rows[row][col] = tbCode_.Text;
                var order = OeRowCol.FromRC(row, col);

                // The entry is looked up by code across all tabs, so a code already on another tab
                // has its order moved instead of getting a new entry.
                var oeTest = m_OeTests.Find(t => t.xoe_tscode == tbCode_.Text);
                if (oeTest != null)
                {
                    oeTest.xoe_order = order;
                    if (oeTest.Status == eStatus.Delete)
                    {
                        oeTest.Status = eStatus.Update;
                    }
                }
                else
                {
                    var o = new OETestDto
                    {
                        xoe_order = order,
                        xoe_tab = (int)tab,
                        xoe_facility = m_facility,
                        xoe_tscode = tbCode_.Text
                    };
                    m_OeTests.Add(o);
                }

                // Both branches record the code for this grid; only a placeholder also gets the
                // grey style.
                if (tbCode_.Text.StartsWith("!"))
                {
                    AddToSelectedTestList(fg_, tbCode_.Text, tbName_.Text);
                    fg_.SetCellStyle(row, col, csPlaceHolder);
                }
                else
                {
                    AddToSelectedTestList(fg_, tbCode_.Text, tbName_.Text);
                }
            }

            tbCode_.Text = string.Empty;
            tbName_.Text = string.Empty;
            SetInstruction(eInstruction.Clear, " ");
        }

        /// <summary>
        /// Makes room at order_ on fg_'s tab: the entry at that order and every entry after it move
        /// up by one. A new entry with tb_LabTestCode's code then takes order_, and the grid is
        /// rebuilt. Example: entries at 5, 6 and 7 with order_ 6 end at 5, 7 and 8, with the new
        /// one at 6. When no entry has order_, nothing moves.
        /// </summary>
        private void AddCell(C1FlexGrid fg_, int order_)
        {
            List<OETestDto> tests = new List<OETestDto>();
            eOeTab tab_ = eOeTab.None;
            int index;
            switch (fg_.Name)
            {
                case "fg_LabRequest":
                    tests = m_OeTests.FindAll(o => o.xoe_tab == (int)eOeTab.Lab);
                    tab_ = eOeTab.Lab;
                    break;
                case "fg_MicroOrders":
                    tests = m_OeTests.FindAll(o => o.xoe_tab == (int)eOeTab.Micro);
                    tab_ = eOeTab.Micro;
                    break;
                case "fg_SendOutOrders":
                    tests = m_OeTests.FindAll(o => o.xoe_tab == (int)eOeTab.SendOut);
                    tab_ = eOeTab.SendOut;
                    break;
            }

            tests = tests.OrderBy(x => x.xoe_order).ToList();
            index = tests.IndexOf(tests.Where(p => p.xoe_order == order_).FirstOrDefault());
            for (int i = index; i >= 0 && i < tests.Count; i++)
            {
                OETestDto t = tests[i];
                t.xoe_order = t.xoe_order + 1;
            }

            // The new entry has no name yet; UpdateFromFg sets one at save time.
            var o = new OETestDto
            {
                xoe_order = order_,
                xoe_tab = (int)tab_,
                xoe_facility = m_facility,
                xoe_tscode = tb_LabTestCode.Text
            };
            m_OeTests.Add(o);
            tb_LabTestCode.Text = string.Empty;
            tb_LabTestName.Text = string.Empty;

            SetupFgTests(fg_, tab_);
        }

        /// <summary>
        /// Records a placed code and name under the grid's Name and makes the record
        /// m_CurrentSelectedOrder. A matching m_OeTests entry, found by code on any tab, is revived
        /// from Delete to Update. The list is not checked for duplicates here.
        /// </summary>
        private void AddToSelectedTestList(C1FlexGrid fg_, string code_, string name_)
        {
            m_CurrentSelectedOrder = new SelectedTest()
            {
                Code = code_,
                Name = name_,
                tab = fg_.Name
            };


            m_SelectedTestList.Add(m_CurrentSelectedOrder);

            var oeTest = m_OeTests.Find(t => t.xoe_tscode == code_);
            if (oeTest == null)
            {
                return;
            }

            if (oeTest.Status == eStatus.Delete)
            {
                oeTest.Status = eStatus.Update;
            }
        }

        /// <summary>
        /// Creates or repositions the entry for a code on one tab, then rebuilds that grid; a
        /// repositioned entry flagged Delete becomes Update.
        /// </summary>
        private void AddToOeTest(C1FlexGrid fg_, string code_, int order_, eOeTab tab_)
        {
            var oeTest = m_OeTests.Find(o => (o.xoe_tscode == code_) && (o.xoe_tab == (int)tab_));
            if (oeTest == null)
            {
                oeTest = new OETestDto()
                {
                    xoe_tscode = code_,
                    xoe_order = order_,
                    xoe_facility = m_facility,
                    lastmodified = DateTime.Now
                };
                m_OeTests.Add(oeTest);
            }
            else
            {
                oeTest.xoe_order = order_;
                if (oeTest.Status == eStatus.Delete)
                {
                    oeTest.Status = eStatus.Update;
                }
            }

            SetupFgTests(fg_, tab_);
        }

        /// <summary>
        /// Clears the grid cell at the code's stored order on that tab. An entry still in Create
        /// state is removed from the list; any other is flagged Delete.
        /// </summary>
        private void RemoveFromOeTest(C1FlexGrid fg_, string code_, eOeTab tab_)
        {
            var oeTest = m_OeTests.Find(o => (o.xoe_tscode == code_) && (o.xoe_tab == (int)tab_));
            if (oeTest != null)
            {
                int row, col;
                OeRowCol.FromOrder((int)oeTest.xoe_order, out row, out col);
                fg_.Rows[row][col] = string.Empty;

                if (oeTest.Status == eStatus.Create)
                {
                    m_OeTests.Remove(oeTest);
                    return;
                }

                oeTest.Status = eStatus.Delete;
            }
        }

        /// <summary>
        /// Drops the first record for the code on this grid, then retires the matching m_OeTests
        /// entry, searched by code across tabs. Create entries are removed from the list; others
        /// are flagged Delete.
        /// </summary>
        private void RemoveFromSelectedTestList(C1FlexGrid fg_, string code_)
        {
            var itm = m_SelectedTestList.FindAll(l => (l.Code == code_) && (l.tab == fg_.Name));
            if (itm.Count > 0)
            {
                m_SelectedTestList.Remove(itm[0]);
            }

            var oeTest = m_OeTests.Find(t => t.xoe_tscode == code_);
            if (oeTest == null)
            {
                return;
            }

            if (oeTest.Status == eStatus.Create)
            {
                m_OeTests.Remove(oeTest);
                return;
            }

            oeTest.Status = eStatus.Delete;
        }

        /// <summary>
        /// Returns the first record for the code on this grid, or null when there is none.
        /// </summary>
        private SelectedTest GetFromSelectedTestList(C1FlexGrid fg_, string code_)
        {
            return m_SelectedTestList.Find(l => (l.Code == code_) && (l.tab == fg_.Name));
        }

        /// <summary>
        /// The three order grids share SetFgRequest, each passing its own code box, name box and
        /// tab.
        /// </summary>
        private void fg_LabRequest_MouseUp(object sender, MouseEventArgs e)
        {
            SetFgRequest(fg_LabRequest, tb_LabTestCode, tb_LabTestName, eOeTab.Lab);
        }

        private void fg_MicroOrders_MouseUp(object sender, MouseEventArgs e)
        {
            SetFgRequest(fg_MicroOrders, tb_MicroTestCode, tb_MicroTestName, eOeTab.Micro);
        }

        private void fg_SendOutOrders_MouseUp(object sender, MouseEventArgs e)
        {
            SetFgRequest(fg_SendOutOrders, tb_SendOutTestCode, tb_SendOutTestName, eOeTab.SendOut);
        }

        private void SetInstruction(eInstruction inst, string value = " ")
        {
            if (inst == eInstruction.Clear)
            {
                return;
            }
        }

        private void fg_Demographics_AfterSort(object sender, SortColEventArgs e)
        {
            var c = e.Col;
        }

        /// <summary>
        /// Converts an edited Tab Order cell to an integer so UpdateDefault reads a number. Text
        /// that is not a whole number makes Convert.ToInt32 throw FormatException, and a null value
        /// gives 0.
        /// </summary>
        private void fg_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == ((C1FlexGrid)sender).Cols.IndexOf("Order"))
            {
                var fg = (C1FlexGrid)sender;
                fg.Rows[e.Row][e.Col] = Convert.ToInt32(fg.Rows[e.Row][e.Col]);
            }
        }

        /// <summary>
        /// Rebuilds the orderable filter from the search text, keeping Visible = True and matching
        /// the text anywhere in Code or Name. Example: ab gives Visible = True AND (Code LIKE
        /// '*ab*' OR Name LIKE '*ab*').
        /// </summary>
        private void tb_Search_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tb_Search.Text))
            {
                m_OrderableFilter = string.Format("Visible = {0}", true);
            }
            else
            {
                var search = EscapeLikeValue(tb_Search.Text);
                m_OrderableFilter = string.Format("Visible = {0} AND (Code LIKE '*{1}*' OR Name LIKE '*{2}*')", true,
                    search, search);
            }

            UpdateFgTestSelection();
        }

        /// <summary>
        /// Prepares text for a DataView LIKE pattern: each of *, %, [ and ] is wrapped in brackets,
        /// and quotes are doubled. Example: 50% becomes 50[%].
        /// </summary>
        private static string EscapeLikeValue(string value_)
        {
            var sb = new StringBuilder();
            foreach (var ch in value_)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                {
                    sb.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }

        private void btn_ClearSearch_Click(object sender, EventArgs e)
        {
            tb_Search.Text = string.Empty;
        }

        /// <summary>
        /// Appends a row whose first cell holds a grey placeholder code. UpdateFromFg therefore
        /// does not drop the row as empty at save and stores it as a placeholder entry.
        /// </summary>
        private void AddMoreRow(C1FlexGrid fg_)
        {
            fg_.Rows.Add();
            fg_.Rows[fg_.Rows.Count - 1][1] = "!PLHOLDER";
            fg_.SetCellStyle(fg_.Rows.Count - 1, 1, csPlaceHolder);
        }

        private void btn_LabAddMoreRows_Click(object sender, EventArgs e)
        {
            AddMoreRow(fg_LabRequest);
        }

        /// <summary>
        /// Abandons the picked test: it reappears in the orderable list and the code and name boxes
        /// are cleared.
        /// </summary>
        private void btn_LabCancel_Click(object sender, EventArgs e)
        {
            OrderableVisibility(tb_LabTestCode.Text, true);
            tb_LabTestCode.Text = string.Empty;
            tb_LabTestName.Text = string.Empty;
        }

        private void btn_MicroAddMoreRows_Click(object sender, EventArgs e)
        {
            AddMoreRow(fg_MicroOrders);
        }

        private void btn_MicroCancel_Click(object sender, EventArgs e)
        {
            OrderableVisibility(tb_MicroTestCode.Text, true);
            tb_MicroTestCode.Text = string.Empty;
            tb_MicroTestName.Text = string.Empty;
        }

        private void btn_SendOutAddMoreRows_Click(object sender, EventArgs e)
        {
            AddMoreRow(fg_SendOutOrders);
        }

        private void btn_SendOutCancel_Click(object sender, EventArgs e)
        {
            OrderableVisibility(tb_SendOutTestCode.Text, true);
            tb_SendOutTestCode.Text = string.Empty;
            tb_SendOutTestName.Text = string.Empty;
        }

        /// <summary>
        /// Wired only to the lab code box. Backspace with the caret at position 1 is blocked, which
        /// keeps the first character. Once the caret is past position 9, every key is suppressed,
        /// including arrows and Backspace.
        /// </summary>
        private void tb_LabTestCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Disable Backspace
            var tbx = (TextBox)sender;
            if (e.KeyCode == Keys.Back && tbx.SelectionStart == 1)
            {
                e.SuppressKeyPress = true;
                return;
            }

            if (tbx.SelectionStart > 9)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Puts the caret after the second character when the box gains focus.
        /// </summary>
        private void tb_LabTestCode_Enter(object sender, EventArgs e)
        {
            var tbx = (TextBox)sender;
            tbx.SelectionStart = 2;
        }

        /// <summary>
        /// Arms insert mode and colours the button; SetFgRequest disarms it and restores the
        /// colours after the next cell click.
        /// </summary>
        private void btn_InsertCell_Click(object sender, EventArgs e)
        {
            m_CellInsert = true;
            btn_InsertCell.BackColor = Color.DarkGreen;
            btn_InsertCell.ForeColor = Color.White;
        }

        /// <summary>
        /// Tracks the selected tab and its grid. Order tabs show the orderable-test panel, and
        /// defaults tabs show the lookup panel. m_CurrentTab decides which code boxes
        /// Fg_Orderable_MouseDown and the Place Holder button fill.
        /// </summary>
        private void tabControlAdv1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_CurrentTab = tabControlAdv1.SelectedTab;

            switch (m_CurrentTab.Name)
            {
                case "tab_LabOrders":
                    gb_LabOrders.Visible = true;
                    gb_AvailableDefaults.Visible = false;
                    m_currentFG = fg_LabRequest;
                    break;
                case "tab_MicroOrders":
                    gb_LabOrders.Visible = true;
                    gb_AvailableDefaults.Visible = false;
                    m_currentFG = fg_MicroOrders;
                    break;
                case "tab_SendOutOrders":
                    gb_LabOrders.Visible = true;
                    gb_AvailableDefaults.Visible = false;
                    m_currentFG = fg_SendOutOrders;
                    break;
                case "tab_Demograpics":
                    gb_LabOrders.Visible = false;
                    gb_AvailableDefaults.Visible = true;
                    m_currentFG = fg_Demographics;
                    break;
                case "tab_Encounter":
                    gb_LabOrders.Visible = false;
                    gb_AvailableDefaults.Visible = true;
                    m_currentFG = fg_Encounter;
                    break;
                case "tab_Sample":
                    gb_LabOrders.Visible = false;
                    gb_AvailableDefaults.Visible = true;
                    m_currentFG = fg_Sample;
                    break;
                default:
                    gb_LabOrders.Visible = false;
                    gb_AvailableDefaults.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Removes the highlight from the row in the grid being left. lastRowSelected is shared by
        /// all grids, so it is reset to -1 so that a row index from one grid is not used on the
        /// next.
        /// </summary>
        private void tabControlAdv1_SelectedIndexChanging(object sender, SelectedIndexChangingEventArgs args)
        {
            var row = lastRowSelected;
            if (row != -1)
            {
                if (m_currentFG != null)
                {
                    m_currentFG.Rows[lastRowSelected].Style = csNotSelected;
                }
            }

            lastRowSelected = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Encounter;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Sample;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Demographics;
        private System.Windows.Forms.ListBox lb_General;
        private System.Windows.Forms.Label lbl_FeedBack;
        private System.Windows.Forms.TextBox tb_LabTestCode;
        private System.Windows.Forms.TextBox tb_LabTestName;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_LabRequest;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private System.Windows.Forms.Label lbl_CopyFrom;
        private System.Windows.Forms.Label lbl_facility;
        private xWidgets.GenericComboBoxEx gcb_CopyFrom;
        private System.Windows.Forms.Label lbl_ConfigurationSaved;
        private Syncfusion.Windows.Forms.Tools.TabControlAdv tabControlAdv1;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_Demograpics;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_Encounter;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_Sample;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_LabOrders;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Orderable;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_MicroOrders;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tab_SendOutOrders;
        private System.Windows.Forms.GroupBox gb_LabOrders;
        private System.Windows.Forms.TextBox tb_MicroTestName;
        private System.Windows.Forms.TextBox tb_MicroTestCode;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_MicroOrders;
        private System.Windows.Forms.Button btn_ClearSearch;
        private System.Windows.Forms.TextBox tb_Search;
        private System.Windows.Forms.TextBox tb_SendOutTestName;
        private System.Windows.Forms.TextBox tb_SendOutTestCode;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SendOutOrders;
        private System.Windows.Forms.Button btn_LabAddMoreRows;
        private System.Windows.Forms.Button btn_LabCancel;
        private System.Windows.Forms.GroupBox gb_AvailableDefaults;
        private System.Windows.Forms.Button btn_MicroCancel;
        private System.Windows.Forms.Button btn_MicroAddMoreRows;
        private System.Windows.Forms.Button btn_SendOutCancel;
        private System.Windows.Forms.Button btn_SendOutAddMoreRows;
        private System.Windows.Forms.Button btn_Placeholder;
        private System.Windows.Forms.Button btn_InsertCell;
        private System.Windows.Forms.ErrorProvider err;

        /// <summary>
        /// Lays out the controls and wires their events. The three defaults grids share
        /// fg_AfterEdit, and each order grid's MouseUp reaches SetFgRequest through its wrapper.
        /// fg_Orderable's MouseDown is attached later by SetUpFgTestSelection. The positions and
        /// sizes given here for gb_LabOrders and gb_AvailableDefaults are replaced in InitControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cSetupOrderEntry));
            this.fg_Demographics = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Encounter = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Sample = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tb_LabTestName = new System.Windows.Forms.TextBox();
            this.tb_LabTestCode = new System.Windows.Forms.TextBox();
            this.fg_LabRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lb_General = new System.Windows.Forms.ListBox();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.lbl_CopyFrom = new System.Windows.Forms.Label();
            this.lbl_facility = new System.Windows.Forms.Label();
            this.gcb_CopyFrom = new xWidgets.GenericComboBoxEx();
            this.lbl_ConfigurationSaved = new System.Windows.Forms.Label();
            this.tabControlAdv1 = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
            this.tab_Demograpics = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tab_Encounter = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tab_Sample = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tab_LabOrders = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.btn_InsertCell = new System.Windows.Forms.Button();
            this.btn_LabCancel = new System.Windows.Forms.Button();
            this.btn_LabAddMoreRows = new System.Windows.Forms.Button();
            this.tab_MicroOrders = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.btn_MicroCancel = new System.Windows.Forms.Button();
            this.btn_MicroAddMoreRows = new System.Windows.Forms.Button();
            this.tb_MicroTestName = new System.Windows.Forms.TextBox();
            this.tb_MicroTestCode = new System.Windows.Forms.TextBox();
            this.fg_MicroOrders = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_SendOutOrders = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.btn_SendOutCancel = new System.Windows.Forms.Button();
            this.btn_SendOutAddMoreRows = new System.Windows.Forms.Button();
            this.tb_SendOutTestName = new System.Windows.Forms.TextBox();
            this.tb_SendOutTestCode = new System.Windows.Forms.TextBox();
            this.fg_SendOutOrders = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Orderable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_LabOrders = new System.Windows.Forms.GroupBox();
            this.btn_Placeholder = new System.Windows.Forms.Button();
            this.btn_ClearSearch = new System.Windows.Forms.Button();
            this.tb_Search = new System.Windows.Forms.TextBox();
            this.gb_AvailableDefaults = new System.Windows.Forms.GroupBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Demographics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Encounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Sample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlAdv1)).BeginInit();
            this.tabControlAdv1.SuspendLayout();
            this.tab_Demograpics.SuspendLayout();
            this.tab_Encounter.SuspendLayout();
            this.tab_Sample.SuspendLayout();
            this.tab_LabOrders.SuspendLayout();
            this.tab_MicroOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroOrders)).BeginInit();
            this.tab_SendOutOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orderable)).BeginInit();
            this.gb_LabOrders.SuspendLayout();
            this.gb_AvailableDefaults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // fg_Demographics
            // 
            this.fg_Demographics.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t2{Visible:False;}\t";
            this.fg_Demographics.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Demographics.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Demographics.Location = new System.Drawing.Point(8, 19);
            this.fg_Demographics.Name = "fg_Demographics";
            this.fg_Demographics.Rows.DefaultSize = 19;
            this.fg_Demographics.Size = new System.Drawing.Size(588, 534);
            this.fg_Demographics.StyleInfo = resources.GetString("fg_Demographics.StyleInfo");
            this.fg_Demographics.TabIndex = 0;
            this.fg_Demographics.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.fg_Demographics_AfterSort);
            this.fg_Demographics.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_AfterEdit);
            this.fg_Demographics.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Demographics_MouseUp);
            // 
            // fg_Encounter
            // 
            this.fg_Encounter.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Encounter.Location = new System.Drawing.Point(5, 14);
            this.fg_Encounter.Name = "fg_Encounter";
            this.fg_Encounter.Rows.DefaultSize = 19;
            this.fg_Encounter.Size = new System.Drawing.Size(591, 555);
            this.fg_Encounter.TabIndex = 0;
            this.fg_Encounter.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_AfterEdit);
            this.fg_Encounter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Encounter_MouseUp);
            // 
            // fg_Sample
            // 
            this.fg_Sample.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Sample.Location = new System.Drawing.Point(5, 10);
            this.fg_Sample.Name = "fg_Sample";
            this.fg_Sample.Rows.DefaultSize = 19;
            this.fg_Sample.Size = new System.Drawing.Size(591, 560);
            this.fg_Sample.TabIndex = 0;
            this.fg_Sample.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_AfterEdit);
            this.fg_Sample.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Sample_MouseUp);
            // 
            // tb_LabTestName
            // 
            this.tb_LabTestName.Location = new System.Drawing.Point(113, 3);
            this.tb_LabTestName.Name = "tb_LabTestName";
            this.tb_LabTestName.Size = new System.Drawing.Size(233, 20);
            this.tb_LabTestName.TabIndex = 2;
            // 
            // tb_LabTestCode
            // 
            this.tb_LabTestCode.Location = new System.Drawing.Point(7, 3);
            this.tb_LabTestCode.Name = "tb_LabTestCode";
            this.tb_LabTestCode.Size = new System.Drawing.Size(100, 20);
            this.tb_LabTestCode.TabIndex = 1;
            this.tb_LabTestCode.Enter += new System.EventHandler(this.tb_LabTestCode_Enter);
            this.tb_LabTestCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_LabTestCode_KeyDown);
            // 
            // fg_LabRequest
            // 
            this.fg_LabRequest.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_LabRequest.Location = new System.Drawing.Point(7, 71);
            this.fg_LabRequest.Name = "fg_LabRequest";
            this.fg_LabRequest.Rows.DefaultSize = 19;
            this.fg_LabRequest.Size = new System.Drawing.Size(553, 479);
            this.fg_LabRequest.TabIndex = 0;
            this.fg_LabRequest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_LabRequest_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label1.Location = new System.Drawing.Point(26, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Order Entry Setup";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.importToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 53;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.importToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.importToolStripMenuItem.Text = "Help (F1)";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // lb_General
            // 
            this.lb_General.FormattingEnabled = true;
            this.lb_General.Location = new System.Drawing.Point(8, 29);
            this.lb_General.Name = "lb_General";
            this.lb_General.Size = new System.Drawing.Size(346, 407);
            this.lb_General.TabIndex = 54;
            this.lb_General.SelectedIndexChanged += new System.EventHandler(this.lb_General_SelectedIndexChanged);
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(598, 50);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(35, 13);
            this.lbl_FeedBack.TabIndex = 55;
            this.lbl_FeedBack.Text = "label2";
            this.lbl_FeedBack.Visible = false;
            // 
            // gcb_Facilities
            // 
            this.gcb_Facilities.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.gcb_Facilities.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.gcb_Facilities.CodeWidth = 0;
            this.gcb_Facilities.DisplayMember = "Text";
            this.gcb_Facilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Facilities.FacilityColumn = null;
            this.gcb_Facilities.FacilityId = null;
            this.gcb_Facilities.FormattingEnabled = true;
            this.gcb_Facilities.ItemHeight = 15;
            this.gcb_Facilities.Location = new System.Drawing.Point(85, 68);
            this.gcb_Facilities.MaxDropDownItems = 20;
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(318, 21);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Facilities.TabIndex = 57;
            // 
            // lbl_CopyFrom
            // 
            this.lbl_CopyFrom.AutoSize = true;
            this.lbl_CopyFrom.Location = new System.Drawing.Point(413, 73);
            this.lbl_CopyFrom.Name = "lbl_CopyFrom";
            this.lbl_CopyFrom.Size = new System.Drawing.Size(60, 13);
            this.lbl_CopyFrom.TabIndex = 58;
            this.lbl_CopyFrom.Text = "Copy From:";
            // 
            // lbl_facility
            // 
            this.lbl_facility.AutoSize = true;
            this.lbl_facility.Location = new System.Drawing.Point(37, 72);
            this.lbl_facility.Name = "lbl_facility";
            this.lbl_facility.Size = new System.Drawing.Size(42, 13);
            this.lbl_facility.TabIndex = 59;
            this.lbl_facility.Text = "Facility:";
            // 
            // gcb_CopyFrom
            // 
            this.gcb_CopyFrom.CodeWidth = 0;
            this.gcb_CopyFrom.DisplayMember = "Text";
            this.gcb_CopyFrom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_CopyFrom.FacilityColumn = null;
            this.gcb_CopyFrom.FacilityId = null;
            this.gcb_CopyFrom.FormattingEnabled = true;
            this.gcb_CopyFrom.ItemHeight = 14;
            this.gcb_CopyFrom.Location = new System.Drawing.Point(479, 69);
            this.gcb_CopyFrom.Name = "gcb_CopyFrom";
            this.gcb_CopyFrom.NameWidth = 0;
            this.gcb_CopyFrom.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_CopyFrom.Opts")));
            this.gcb_CopyFrom.SelectedRow = null;
            this.gcb_CopyFrom.Size = new System.Drawing.Size(267, 20);
            this.gcb_CopyFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_CopyFrom.TabIndex = 60;
            // 
            // lbl_ConfigurationSaved
            // 
            this.lbl_ConfigurationSaved.AutoSize = true;
            this.lbl_ConfigurationSaved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ConfigurationSaved.Location = new System.Drawing.Point(191, 46);
            this.lbl_ConfigurationSaved.Name = "lbl_ConfigurationSaved";
            this.lbl_ConfigurationSaved.Size = new System.Drawing.Size(122, 13);
            this.lbl_ConfigurationSaved.TabIndex = 61;
            this.lbl_ConfigurationSaved.Text = "Configuration Saved";
            this.lbl_ConfigurationSaved.Visible = false;
            // 
            // tabControlAdv1
            // 
            this.tabControlAdv1.ActiveTabColor = System.Drawing.Color.Teal;
            this.tabControlAdv1.ActiveTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlAdv1.BackColor = System.Drawing.SystemColors.Control;
            this.tabControlAdv1.BeforeTouchSize = new System.Drawing.Size(602, 594);
            this.tabControlAdv1.Controls.Add(this.tab_Demograpics);
            this.tabControlAdv1.Controls.Add(this.tab_Encounter);
            this.tabControlAdv1.Controls.Add(this.tab_Sample);
            this.tabControlAdv1.Controls.Add(this.tab_LabOrders);
            this.tabControlAdv1.Controls.Add(this.tab_MicroOrders);
            this.tabControlAdv1.Controls.Add(this.tab_SendOutOrders);
            this.tabControlAdv1.Location = new System.Drawing.Point(20, 95);
            this.tabControlAdv1.Name = "tabControlAdv1";
            this.tabControlAdv1.Size = new System.Drawing.Size(602, 594);
            this.tabControlAdv1.TabIndex = 62;
            this.tabControlAdv1.ThemeStyle.PrimitiveButtonStyle.DisabledNextPageImage = null;
            this.tabControlAdv1.SelectedIndexChanged += new System.EventHandler(this.tabControlAdv1_SelectedIndexChanged);
            this.tabControlAdv1.SelectedIndexChanging += new Syncfusion.Windows.Forms.Tools.SelectedIndexChangingEventHandler(this.tabControlAdv1_SelectedIndexChanging);
            // 
            // tab_Demograpics
            // 
            this.tab_Demograpics.Controls.Add(this.fg_Demographics);
            this.tab_Demograpics.Image = null;
            this.tab_Demograpics.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_Demograpics.Location = new System.Drawing.Point(1, 25);
            this.tab_Demograpics.Name = "tab_Demograpics";
            this.tab_Demograpics.ShowCloseButton = true;
            this.tab_Demograpics.Size = new System.Drawing.Size(599, 567);
            this.tab_Demograpics.TabIndex = 1;
            this.tab_Demograpics.Text = "Demographics";
            this.tab_Demograpics.ThemesEnabled = false;
            // 
            // tab_Encounter
            // 
            this.tab_Encounter.Controls.Add(this.fg_Encounter);
            this.tab_Encounter.Image = null;
            this.tab_Encounter.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_Encounter.Location = new System.Drawing.Point(1, 25);
            this.tab_Encounter.Name = "tab_Encounter";
            this.tab_Encounter.ShowCloseButton = true;
            this.tab_Encounter.Size = new System.Drawing.Size(599, 567);
            this.tab_Encounter.TabIndex = 2;
            this.tab_Encounter.Text = "Encounter";
            this.tab_Encounter.ThemesEnabled = false;
            // 
            // tab_Sample
            // 
            this.tab_Sample.Controls.Add(this.fg_Sample);
            this.tab_Sample.Image = null;
            this.tab_Sample.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_Sample.Location = new System.Drawing.Point(1, 25);
            this.tab_Sample.Name = "tab_Sample";
            this.tab_Sample.ShowCloseButton = true;
            this.tab_Sample.Size = new System.Drawing.Size(599, 567);
            this.tab_Sample.TabIndex = 3;
            this.tab_Sample.Text = "Sample";
            this.tab_Sample.ThemesEnabled = false;
            // 
            // tab_LabOrders
            // 
            this.tab_LabOrders.Controls.Add(this.btn_InsertCell);
            this.tab_LabOrders.Controls.Add(this.btn_LabCancel);
            this.tab_LabOrders.Controls.Add(this.btn_LabAddMoreRows);
            this.tab_LabOrders.Controls.Add(this.tb_LabTestName);
            this.tab_LabOrders.Controls.Add(this.tb_LabTestCode);
            this.tab_LabOrders.Controls.Add(this.fg_LabRequest);
            this.tab_LabOrders.Image = null;
            this.tab_LabOrders.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_LabOrders.Location = new System.Drawing.Point(1, 25);
            this.tab_LabOrders.Name = "tab_LabOrders";
            this.tab_LabOrders.ShowCloseButton = true;
            this.tab_LabOrders.Size = new System.Drawing.Size(599, 567);
            this.tab_LabOrders.TabIndex = 4;
            this.tab_LabOrders.Text = "Lab Orders";
            this.tab_LabOrders.ThemesEnabled = false;
            // 
            // btn_InsertCell
            // 
            this.btn_InsertCell.Location = new System.Drawing.Point(7, 42);
            this.btn_InsertCell.Name = "btn_InsertCell";
            this.btn_InsertCell.Size = new System.Drawing.Size(75, 23);
            this.btn_InsertCell.TabIndex = 5;
            this.btn_InsertCell.Text = "Insert Cell";
            this.btn_InsertCell.UseVisualStyleBackColor = true;
            this.btn_InsertCell.Click += new System.EventHandler(this.btn_InsertCell_Click);
            // 
            // btn_LabCancel
            // 
            this.btn_LabCancel.Location = new System.Drawing.Point(352, 3);
            this.btn_LabCancel.Name = "btn_LabCancel";
            this.btn_LabCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_LabCancel.TabIndex = 4;
            this.btn_LabCancel.Text = "Cancel";
            this.btn_LabCancel.UseVisualStyleBackColor = true;
            this.btn_LabCancel.Click += new System.EventHandler(this.btn_LabCancel_Click);
            // 
            // btn_LabAddMoreRows
            // 
            this.btn_LabAddMoreRows.Location = new System.Drawing.Point(481, 42);
            this.btn_LabAddMoreRows.Name = "btn_LabAddMoreRows";
            this.btn_LabAddMoreRows.Size = new System.Drawing.Size(79, 23);
            this.btn_LabAddMoreRows.TabIndex = 3;
            this.btn_LabAddMoreRows.Text = "Add Rows";
            this.btn_LabAddMoreRows.UseVisualStyleBackColor = true;
            this.btn_LabAddMoreRows.Click += new System.EventHandler(this.btn_LabAddMoreRows_Click);
            // 
            // tab_MicroOrders
            // 
            this.tab_MicroOrders.Controls.Add(this.btn_MicroCancel);
            this.tab_MicroOrders.Controls.Add(this.btn_MicroAddMoreRows);
            this.tab_MicroOrders.Controls.Add(this.tb_MicroTestName);
            this.tab_MicroOrders.Controls.Add(this.tb_MicroTestCode);
            this.tab_MicroOrders.Controls.Add(this.fg_MicroOrders);
            this.tab_MicroOrders.Image = null;
            this.tab_MicroOrders.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_MicroOrders.Location = new System.Drawing.Point(1, 25);
            this.tab_MicroOrders.Name = "tab_MicroOrders";
            this.tab_MicroOrders.ShowCloseButton = true;
            this.tab_MicroOrders.Size = new System.Drawing.Size(599, 567);
            this.tab_MicroOrders.TabIndex = 5;
            this.tab_MicroOrders.Text = "Micro Orders";
            this.tab_MicroOrders.ThemesEnabled = false;
            // 
            // btn_MicroCancel
            // 
            this.btn_MicroCancel.Location = new System.Drawing.Point(356, 5);
            this.btn_MicroCancel.Name = "btn_MicroCancel";
            this.btn_MicroCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_MicroCancel.TabIndex = 6;
            this.btn_MicroCancel.Text = "Cancel";
            this.btn_MicroCancel.UseVisualStyleBackColor = true;
            this.btn_MicroCancel.Click += new System.EventHandler(this.btn_MicroCancel_Click);
            // 
            // btn_MicroAddMoreRows
            // 
            this.btn_MicroAddMoreRows.Location = new System.Drawing.Point(473, 5);
            this.btn_MicroAddMoreRows.Name = "btn_MicroAddMoreRows";
            this.btn_MicroAddMoreRows.Size = new System.Drawing.Size(103, 23);
            this.btn_MicroAddMoreRows.TabIndex = 5;
            this.btn_MicroAddMoreRows.Text = "Add More Rows";
            this.btn_MicroAddMoreRows.UseVisualStyleBackColor = true;
            this.btn_MicroAddMoreRows.Click += new System.EventHandler(this.btn_MicroAddMoreRows_Click);
            // 
            // tb_MicroTestName
            // 
            this.tb_MicroTestName.Location = new System.Drawing.Point(117, 7);
            this.tb_MicroTestName.Name = "tb_MicroTestName";
            this.tb_MicroTestName.Size = new System.Drawing.Size(233, 20);
            this.tb_MicroTestName.TabIndex = 4;
            // 
            // tb_MicroTestCode
            // 
            this.tb_MicroTestCode.Location = new System.Drawing.Point(11, 7);
            this.tb_MicroTestCode.Name = "tb_MicroTestCode";
            this.tb_MicroTestCode.Size = new System.Drawing.Size(100, 20);
            this.tb_MicroTestCode.TabIndex = 3;
            // 
            // fg_MicroOrders
            // 
            this.fg_MicroOrders.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_MicroOrders.Location = new System.Drawing.Point(8, 33);
            this.fg_MicroOrders.Name = "fg_MicroOrders";
            this.fg_MicroOrders.Rows.DefaultSize = 19;
            this.fg_MicroOrders.Size = new System.Drawing.Size(588, 524);
            this.fg_MicroOrders.TabIndex = 0;
            this.fg_MicroOrders.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_MicroOrders_MouseUp);
            // 
            // tab_SendOutOrders
            // 
            this.tab_SendOutOrders.Controls.Add(this.btn_SendOutCancel);
            this.tab_SendOutOrders.Controls.Add(this.btn_SendOutAddMoreRows);
            this.tab_SendOutOrders.Controls.Add(this.tb_SendOutTestName);
            this.tab_SendOutOrders.Controls.Add(this.tb_SendOutTestCode);
            this.tab_SendOutOrders.Controls.Add(this.fg_SendOutOrders);
            this.tab_SendOutOrders.Image = null;
            this.tab_SendOutOrders.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_SendOutOrders.Location = new System.Drawing.Point(1, 25);
            this.tab_SendOutOrders.Name = "tab_SendOutOrders";
            this.tab_SendOutOrders.ShowCloseButton = true;
            this.tab_SendOutOrders.Size = new System.Drawing.Size(599, 567);
            this.tab_SendOutOrders.TabIndex = 6;
            this.tab_SendOutOrders.Text = "SendOut Orders";
            this.tab_SendOutOrders.ThemesEnabled = false;
            // 
            // btn_SendOutCancel
            // 
            this.btn_SendOutCancel.Location = new System.Drawing.Point(361, 3);
            this.btn_SendOutCancel.Name = "btn_SendOutCancel";
            this.btn_SendOutCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_SendOutCancel.TabIndex = 8;
            this.btn_SendOutCancel.Text = "Cancel";
            this.btn_SendOutCancel.UseVisualStyleBackColor = true;
            this.btn_SendOutCancel.Click += new System.EventHandler(this.btn_SendOutCancel_Click);
            // 
            // btn_SendOutAddMoreRows
            // 
            this.btn_SendOutAddMoreRows.Location = new System.Drawing.Point(478, 3);
            this.btn_SendOutAddMoreRows.Name = "btn_SendOutAddMoreRows";
            this.btn_SendOutAddMoreRows.Size = new System.Drawing.Size(103, 23);
            this.btn_SendOutAddMoreRows.TabIndex = 7;
            this.btn_SendOutAddMoreRows.Text = "Add More Rows";
            this.btn_SendOutAddMoreRows.UseVisualStyleBackColor = true;
            this.btn_SendOutAddMoreRows.Click += new System.EventHandler(this.btn_SendOutAddMoreRows_Click);
            // 
            // tb_SendOutTestName
            // 
            this.tb_SendOutTestName.Location = new System.Drawing.Point(110, 3);
            this.tb_SendOutTestName.Name = "tb_SendOutTestName";
            this.tb_SendOutTestName.Size = new System.Drawing.Size(233, 20);
            this.tb_SendOutTestName.TabIndex = 6;
            // 
            // tb_SendOutTestCode
            // 
            this.tb_SendOutTestCode.Location = new System.Drawing.Point(4, 3);
            this.tb_SendOutTestCode.Name = "tb_SendOutTestCode";
            this.tb_SendOutTestCode.Size = new System.Drawing.Size(100, 20);
            this.tb_SendOutTestCode.TabIndex = 5;
            // 
            // fg_SendOutOrders
            // 
            this.fg_SendOutOrders.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_SendOutOrders.Location = new System.Drawing.Point(8, 29);
            this.fg_SendOutOrders.Name = "fg_SendOutOrders";
            this.fg_SendOutOrders.Rows.DefaultSize = 19;
            this.fg_SendOutOrders.Size = new System.Drawing.Size(588, 499);
            this.fg_SendOutOrders.TabIndex = 0;
            this.fg_SendOutOrders.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_SendOutOrders_MouseUp);
            // 
            // fg_Orderable
            // 
            this.fg_Orderable.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Orderable.Location = new System.Drawing.Point(6, 45);
            this.fg_Orderable.Name = "fg_Orderable";
            this.fg_Orderable.Rows.DefaultSize = 19;
            this.fg_Orderable.Size = new System.Drawing.Size(355, 512);
            this.fg_Orderable.TabIndex = 3;
            // 
            // gb_LabOrders
            // 
            this.gb_LabOrders.Controls.Add(this.btn_Placeholder);
            this.gb_LabOrders.Controls.Add(this.btn_ClearSearch);
            this.gb_LabOrders.Controls.Add(this.tb_Search);
            this.gb_LabOrders.Controls.Add(this.fg_Orderable);
            this.gb_LabOrders.Location = new System.Drawing.Point(628, 212);
            this.gb_LabOrders.Name = "gb_LabOrders";
            this.gb_LabOrders.Size = new System.Drawing.Size(367, 402);
            this.gb_LabOrders.TabIndex = 63;
            this.gb_LabOrders.TabStop = false;
            // 
            // btn_Placeholder
            // 
            this.btn_Placeholder.Location = new System.Drawing.Point(244, 18);
            this.btn_Placeholder.Name = "btn_Placeholder";
            this.btn_Placeholder.Size = new System.Drawing.Size(90, 23);
            this.btn_Placeholder.TabIndex = 7;
            this.btn_Placeholder.Text = "Place Holder";
            this.btn_Placeholder.UseVisualStyleBackColor = true;
            this.btn_Placeholder.Click += new System.EventHandler(this.btn_Placeholder_Click);
            // 
            // btn_ClearSearch
            // 
            this.btn_ClearSearch.BackgroundImage = global::xLab.Properties.Resources.x_mark_256;
            this.btn_ClearSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_ClearSearch.Location = new System.Drawing.Point(189, 17);
            this.btn_ClearSearch.Name = "btn_ClearSearch";
            this.btn_ClearSearch.Size = new System.Drawing.Size(28, 23);
            this.btn_ClearSearch.TabIndex = 6;
            this.btn_ClearSearch.UseVisualStyleBackColor = true;
            this.btn_ClearSearch.Click += new System.EventHandler(this.btn_ClearSearch_Click);
            // 
            // tb_Search
            // 
            this.tb_Search.Location = new System.Drawing.Point(6, 19);
            this.tb_Search.Name = "tb_Search";
            this.tb_Search.Size = new System.Drawing.Size(184, 20);
            this.tb_Search.TabIndex = 5;
            this.tb_Search.TextChanged += new System.EventHandler(this.tb_Search_TextChanged);
            // 
            // gb_AvailableDefaults
            // 
            this.gb_AvailableDefaults.Controls.Add(this.lb_General);
            this.gb_AvailableDefaults.Location = new System.Drawing.Point(626, 120);
            this.gb_AvailableDefaults.Name = "gb_AvailableDefaults";
            this.gb_AvailableDefaults.Size = new System.Drawing.Size(369, 75);
            this.gb_AvailableDefaults.TabIndex = 64;
            this.gb_AvailableDefaults.TabStop = false;
            this.gb_AvailableDefaults.Text = "Available Defaults";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // cSetupOrderEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_AvailableDefaults);
            this.Controls.Add(this.gb_LabOrders);
            this.Controls.Add(this.tabControlAdv1);
            this.Controls.Add(this.lbl_ConfigurationSaved);
            this.Controls.Add(this.gcb_CopyFrom);
            this.Controls.Add(this.lbl_facility);
            this.Controls.Add(this.lbl_CopyFrom);
            this.Controls.Add(this.gcb_Facilities);
            this.Controls.Add(this.lbl_FeedBack);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label1);
            this.Name = "cSetupOrderEntry";
            this.Size = new System.Drawing.Size(1024, 720);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Demographics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Encounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Sample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlAdv1)).EndInit();
            this.tabControlAdv1.ResumeLayout(false);
            this.tab_Demograpics.ResumeLayout(false);
            this.tab_Encounter.ResumeLayout(false);
            this.tab_Sample.ResumeLayout(false);
            this.tab_LabOrders.ResumeLayout(false);
            this.tab_LabOrders.PerformLayout();
            this.tab_MicroOrders.ResumeLayout(false);
            this.tab_MicroOrders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroOrders)).EndInit();
            this.tab_SendOutOrders.ResumeLayout(false);
            this.tab_SendOutOrders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orderable)).EndInit();
            this.gb_LabOrders.ResumeLayout(false);
            this.gb_LabOrders.PerformLayout();
            this.gb_AvailableDefaults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
