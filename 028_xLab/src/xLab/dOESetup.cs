/*
 * A WinForms control for editing order-entry defaults. It shows three grids, for the PATIENT,
 * VISIT and SAMPLE groups, loaded through defaultHelper, plus a shared lookup list box fed from an
 * in-memory DataSet. When the database has an xoets table, it adds a 96-slot test-request grid
 * that is saved through OeRequestHelper. InitControl must run before any interaction, because it
 * fills the grids, builds the lookup tables and decides whether the Test Selection tab survives.
 * The fields currentFG, currentList and lastRowSelected tell the list box which grid row it edits,
 * and each tab switch repoints them.
 */
using C1.Win.C1FlexGrid;
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
	public class dOESetup : UserControl, CommonLib.IControlInit
	{
		public dOESetup()
		{
			InitializeComponent();
		}

		xLogger logger = xLogger.Instance;

		/// <summary>
		/// Each initializeFG call overwrites these two fields. After InitControl they hold the
		/// styles created on fg_Sample, and row highlighting on all three grids goes through them.
		/// </summary>
		private CellStyle csSelected, csNotSelected;

		private GlobalData globalData = GlobalData.Instance;
		private Defaults defaults = Defaults.Instance;
		private TabPage currentTab = null;
		private C1FlexGrid currentFG = null;
		/// <summary>
		/// -1 means no row is highlighted; otherwise it is a row index in currentFG.
		/// lb_General_SelectedIndexChanged writes into that row, and the three grids share this one
		/// index.
		/// </summary>
		private int lastRowSelected = -1;
		/// <summary>
		/// While true, lb_General_SelectedIndexChanged ignores events, so rebinding the list box in
		/// setListBox does not overwrite the selected grid row.
		/// </summary>
		private bool lbGeneralInit = true;

		/// <summary>
		/// Test codes currently placed in fg_Request. It stays null unless setupTestSelection runs,
		/// and the save handler relies on that.
		/// </summary>
		private List<String> requestedList;

		private ABList<DEFAULTS> demographicsList;
		private ABList<DEFAULTS> encounterList;
		private ABList<DEFAULTS> sampleList;
		private ABList<DEFAULTS> currentList;

		private defaultHelper dh;
		/// <summary>
		/// Each lookup table has string columns ID, Item and Value. The list box shows Item and
		/// selects by ID, and the chosen row's Value is copied into the grid's hidden Value column.
		/// </summary>
		private DataTable dtAuto, dtSex, dtDate, dtRace, dtSpecies, dtTrueFalse, dtUser, dtPhysician, dtoPhysician, dtLocation, dtVisitType, dtInsurance, dtRelationship, dtBilltype, dtTests, dtAllTests;
		private DataSet ds;

		/// <summary>
		/// While true, lb_Tests_SelectedIndexChanged returns at once, so binding the test list does
		/// not stage a test.
		/// </summary>
		private bool initialize = true;

		private IContainer components = null;
		private TabControl tab_Control;
		private TabPage tab_Demographics;
		private TabPage tab_Encounter;
		private TabPage tab_Sample;
		private C1FlexGrid fg_Encounter;
		private C1FlexGrid fg_Sample;
		private Label label1;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem importToolStripMenuItem;
		private C1FlexGrid fg_Demographics;
		private ListBox lb_General;
		private Label lbl_FeedBack;
		private TabPage tab_TestSelection;
		private TextBox tb_currentTest;
		private ListBox lb_Tests;
		private TextBox tb_TestName;
		private Label lbl_Warning;
		private C1FlexGrid fg_Request;
		private Label lbl_instruction;

		public void InitControl()
		{
			MenuColors.SetScreenToolStrip(this.menuStrip1);

			this.BackColor = Color.Transparent;

			// dh must exist before the three initialize calls, because fillFG reads the defaults
			// through it.
			dh = new defaultHelper();

			initializeDemographics();

			initializeEncounter();

			initializeSample();

			// Demographics is the tab selected below, so the shared state starts on its grid and
			// list.
			currentFG = fg_Demographics;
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
			ds.Tables.Add(dtVisitType);
			ds.Tables.Add(dtInsurance);
			ds.Tables.Add(dtRelationship);
			ds.Tables.Add(dtBilltype);

			// Only the 13 tables added so far get columns here. dtTrueFalse is added afterwards
			// with its own columns, so it also misses the "None" row added next.
			foreach (DataTable dt in ds.Tables)
			{
				dt.Columns.Add("ID", typeof(System.String));
				dt.Columns.Add("Item", typeof(System.String));
				dt.Columns.Add("Value", typeof(System.String));
			}

			// A null table sends this row to every table in ds, so each of the 13 lookup tables
			// begins with a "None" entry whose ID and Value are empty.
			addItem(null, "", "None", "");
			// The order-physician table also offers "Primary Physician" with code P, right after
			// None and before the real physicians.
			addItem(dtoPhysician, "P", "Primary Physician", "P");

			ds.Tables.Add(dtTrueFalse);
			ds.Tables["dtTrueFalse"].Columns.Add("ID", typeof(System.String));
			ds.Tables["dtTrueFalse"].Columns.Add("Item", typeof(System.String));
			ds.Tables["dtTrueFalse"].Columns.Add("Value", typeof(System.String));

			addItem(dtAuto, "<AUTO>", "<AUTO>", "<AUTO>");
			addItem(dtDate, "NOW", "NOW", "NOW");
			addItem(dtTrueFalse, "true", "True", "true");
			addItem(dtTrueFalse, "false", "False", "false");

			SexHelper sh = new SexHelper();
			ABList<SEX> slSex = sh.readSexAll();

			foreach (SEX sex in slSex)
			{
				addItem(dtSex, sex.sex_code.Get(), sex.sex_desc.Get(), sex.sex_code.Get());
			}

			RaceHelper rh = new RaceHelper();
			ABList<RACE> alRace = rh.readRaceAll();

			foreach (RACE race in alRace)
			{
				addItem(dtRace, race.sr_code.Get(), race.sr_desc.Get(), race.sr_idx.Get().ToString());
			}

			alRace = new ABList<RACE>();

			alRace = rh.readSpeciesAll();

			foreach (RACE race in alRace)
			{
				addItem(dtSpecies, race.sr_code.Get(), race.sr_desc.Get(), race.sr_idx.Get().ToString());
			}

			UserHelper uh = new UserHelper();
			ABList<User> alUser = uh.readUsersAll();

			foreach (User user in alUser)
			{
				// For users, ID is the user code, Item is "first last", and Value is the numeric
				// UID as a string, so the grid's DValue and Value columns end up holding different
				// identifiers.
				addItem(dtUser, user.ucode.Get(), $"{user.UFname.Get()} {user.ULname.Get()}", user.UID.Get().ToString());
			}

			PhysicianHelper ph = new PhysicianHelper();
			ABList<PHYSICIANS> slPhysician = new ABList<PHYSICIANS>();

			slPhysician = ph.readPhysiciansAll();

			foreach (PHYSICIANS phys in slPhysician)
			{
				addItem(dtPhysician, phys.doc_code.Get().ToString(), $"{phys.doc_fname.Get()} {phys.doc_lname.Get()}", phys.doc_id.Get().ToString());
			}

			// The same physician rows are appended to dtoPhysician after its P entry. dtInsurance
			// and dtRelationship get nothing here beyond None.
			foreach (PHYSICIANS phys in slPhysician)
			{
				addItem(dtoPhysician, phys.doc_code.Get().ToString(), $"{phys.doc_fname.Get()} {phys.doc_lname.Get()}", phys.doc_id.Get().ToString());
			}

			LocationsHelper lh = new LocationsHelper();
			ABList<LOCATIONS> alLocation = lh.readLocationsAll();

			foreach (LOCATIONS loc in alLocation)
			{
				addItem(dtLocation, loc.loc_code.Get().ToString(), loc.loc_name.Get(), loc.loc_id.Get().ToString());
			}

			BillingHelper bh = new BillingHelper();
			ABList<BillType> alBilltype = bh.readBillTypeAll();

			foreach (BillType bt in alBilltype)
			{
				addItem(dtBilltype, bt.bt_code.Get(), bt.bt_description.Get(), bt.bt_id.Get().ToString());
			}

			VisitHelper vh = new VisitHelper();
			List<VisitType> vtl = vh.readVisitTypes();

			foreach (var visitype in vtl)
			{
				addItem(dtVisitType, visitype.vt_code, visitype.vt_descr, visitype.vt_id.ToString());
			}

			currentTab = tab_Demographics;
			tab_Control.SelectedTab = tab_Demographics;

			// Both list boxes get the same bounds to the right of the tab control, so visibility
			// alone decides which one is seen.
			lb_General.Size = new Size(218, 589);
			lb_General.Location = new Point(763, 105);

			lb_General.Visible = false;

			PatientHelper ptH = new PatientHelper();
			// The Test Selection tab is kept only when an xoets table exists in the xlab schema.
			// If the count is 0, the tab is removed and requestedList stays null, so saving skips
			// the requests.
			if (ptH.genericCountQuery("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'xlab' AND table_name = 'xoets'") == 0)
			{
				this.tab_Control.TabPages.Remove(this.tab_TestSelection);
			}
			else
			{
				lb_Tests.Size = new Size(218, 589);
				lb_Tests.Location = new Point(763, 105);

				lb_Tests.Visible = false;

				setupTestSelection();
			}

			tb_currentTest.Text = string.Empty;
			lbl_Warning.Visible = false;
		}

		public bool isDirty()
		{
			return false;
		}

		/// <summary>
		/// Builds the source list of all tests and lays saved test requests into fg_Request as 96
		/// slots, 6 columns of 16 rows.
		/// </summary>
		private void setupTestSelection()
		{
			initialize = true;
			requestedList = new List<string>();

			PatientHelper ptH = new PatientHelper();

			String sql = "SELECT ts_code, ts_name FROM teststatic ORDER BY ts_name";		

			dtAllTests = ptH.genericDtQuery(sql);

			// DataSource is cleared first because a ListBox's Items collection cannot be modified
			// while it is data-bound.
			lb_Tests.DataSource = null;
			lb_Tests.Items.Clear();

			lb_Tests.DataSource = dtAllTests;
			lb_Tests.DisplayMember = "ts_name";
			lb_Tests.ValueMember = "ts_code";

			// One row per saved request, joined to its test, container notes and workstation link.
			// xoe_order is the slot index used below.
			sql = "SELECT ts_id,ts_code,ts_name,ts_note,cs_notes, x_wid, xoe_order FROM xoets LEFT JOIN teststatic ON ts_code = xoe_tscode LEFT JOIN containerstatic ON cs_id = ts_primarycontainer  LEFT JOIN xref_wstotest ON x_testid = ts_id  ORDER BY xoe_order ";

			DataTable dtTS = new DataTable();

			dtTS = ptH.genericDtQuery(sql);

			int itemcount = 96;

			// Clone copies only the schema, so dtTests starts empty with the query's columns.
			dtTests = dtTS.Clone();

			for (int i = 0; i <itemcount; i++)
			{
				DataRow dr = dtTests.NewRow();

				dr["ts_id"] = Convert.DBNull;
				dr["ts_code"] = string.Empty;
				dr["ts_name"] = string.Empty;
				dr["ts_note"] = string.Empty;
				dr["cs_notes"] = string.Empty;
				dr["x_wid"] = Convert.DBNull;
				dr["xoe_order"] = Convert.DBNull;

				// Slot i takes the first saved row whose xoe_order equals i and otherwise gets a
				// blank row. A saved order of 20 therefore lands in slot 20.
				var savedRows = dtTS.Select($"xoe_order = {i}");

				if (savedRows.Length == 0)
				{
					dtTests.Rows.Add(dr);
				}
				else
				{
					dtTests.Rows.Add(savedRows[0].ItemArray);
					requestedList.Add(savedRows[0]["ts_code"].ToString());
				}
			}

			// Fills column 1 down rows 1–16, then adds a column and restarts at row 1. Slot i goes
			// to row (i % 16) + 1, column (i / 16) + 1; for example, slot 20 goes to row 5, column
			// 2. After 96 slots the grid has columns 1–6, which matches the loop bounds in
			// saveRequests.
			int colcnt = 1;
			int rowcnt = 1;

			fg_Request.Rows.Count = 1;
			fg_Request.Cols.Count = 2;

			for (int i = 0; i < dtTests.Rows.Count; i++)
			{
				if (fg_Request.Rows.Count < 17)
				{
					fg_Request.Rows.Add(1);
				}
				else if (rowcnt == 17)
				{
					fg_Request.Cols.Add(1);
					colcnt++;
					rowcnt = 1;
				}

				fg_Request[rowcnt, colcnt] = dtTests.Rows[i]["ts_code"].ToString();

				rowcnt++;
			}

			// Editing is off, so cells change only through fg_Request_MouseUp.
			fg_Request.AllowEditing = false;
			fg_Request.AllowFiltering = false;
			fg_Request.AllowSorting = AllowSortingEnum.None;

			// Row 0 is never filled; hiding it leaves only the 16 slot rows visible.
			fg_Request.Rows[0].Visible = false;

			SetInstruction(eInstruction.Clear);
			
			initialize = false;

		}

		/// <summary>
		/// Appends one ID/Item/Value row. A null table means every table currently in ds.
		/// </summary>
		private void addItem(DataTable dt, String id, String item, String value)
		{
			if (dt == null)
			{
				foreach (DataTable dti in ds.Tables)
				{
					DataRow dr = dti.NewRow();
					dr["Item"] = item;
					dr["ID"] = id;
					dr["Value"] = value;
					dti.Rows.Add(dr);
				}
			}
			else
			{
				DataRow dr = dt.NewRow();
				dr["Item"] = item;
				dr["ID"] = id;
				dr["Value"] = value;
				dt.Rows.Add(dr);
			}
		}

		private void initializeDemographics()
		{
			initializeFG(fg_Demographics);

			fillFG(fg_Demographics, "PATIENT", out demographicsList);
		}

		private void initializeEncounter()
		{
			initializeFG(fg_Encounter);

			fillFG(fg_Encounter, "VISIT", out encounterList);
		}

		private void initializeSample()
		{
			initializeFG(fg_Sample);

			fillFG(fg_Sample, "SAMPLE", out sampleList);
		}

		/// <summary>
		/// Registers the highlight and normal styles on the grid, resets the row selection and
		/// hides the lookup list.
		/// </summary>
		private void initializeFG(C1FlexGrid thisGrid)
		{
			csSelected = thisGrid.Styles.Add("Selected");
			csSelected.BackColor = System.Drawing.Color.Blue;
			csSelected.ForeColor = System.Drawing.Color.White;
			csSelected.Font = new Font(this.Font, FontStyle.Bold);

			csNotSelected = thisGrid.Styles.Add("NotSelected");

			csNotSelected.BackColor = System.Drawing.Color.White;
			csNotSelected.ForeColor = System.Drawing.Color.Black;
			csNotSelected.Font = new Font(this.Font, FontStyle.Regular);

			lastRowSelected = -1;
			lb_General.Visible = false;
		}

		/// <summary>
		/// Lays out 13 named columns and adds one row per DEFAULTS record of the group, in list
		/// order. Field, Type, Ptype, Value and ID are hidden but carry data: Ptype picks the
		/// lookup table, Value and DValue are set by the list box, and ID marks the rows that
		/// saveDefault writes.
		/// </summary>
		private void fillFG(C1FlexGrid thisGrid, String group, out ABList<DEFAULTS> thisList)
		{
			thisGrid.Rows.Count = 1;
			thisGrid.Cols.Count = 13;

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

			thisGrid.Rows[0][1] = "Field Name";
			thisGrid.Rows[0][3] = "Required";
			thisGrid.Rows[0][5] = "Default Value";
			thisGrid.Rows[0][6] = "Visable";
			thisGrid.Rows[0][7] = "Tab Order";
			thisGrid.Rows[0][8] = "Prompt";
			thisGrid.Rows[0][9] = "Error Text";

			thisGrid.ExtendLastCol = true;

			thisGrid.Cols[2].Visible = false;
			thisGrid.Cols[4].Visible = false;
			thisGrid.Cols[10].Visible = false;
			thisGrid.Cols[11].Visible = false;
			thisGrid.Cols[12].Visible = false;

			// Name and Default Value are read-only, so DValue changes only through lb_General.
			thisGrid.Cols[5].AllowEditing = false;
			thisGrid.Cols[1].AllowEditing = false;

			// Boolean data type makes Required and Visable show as centred check boxes.
			Column clmRequired = thisGrid.Cols["Required"];
			clmRequired.DataType = typeof(System.Boolean);
			clmRequired.ImageAlign = ImageAlignEnum.CenterCenter;

			Column clmVisable = thisGrid.Cols["Visable"];
			clmVisable.DataType = typeof(System.Boolean);
			clmVisable.ImageAlign = ImageAlignEnum.CenterCenter;

			thisList = dh.readDefaultsAll(group);

			foreach (DEFAULTS def in thisList)
			{
				thisGrid.Rows.Add();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Name"] = def.def_name.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Field"] = def.def_field.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Required"] = def.def_required.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Type"] = def.def_type.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["DValue"] = def.def_dvalue.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Visable"] = def.def_visable.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Order"] = def.def_order.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Lable"] = def.def_labeltext.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Error"] = def.def_errortext.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Ptype"] = def.def_ptype.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["Value"] = def.def_value.Get();
				thisGrid.Rows[thisGrid.Rows.Count - 1]["ID"] = def.def_id.Get();
			}

			thisGrid.AutoSizeCols();
		}

		/// <summary>
		/// Removes the highlight from the outgoing tab's grid, then points the shared state at the
		/// incoming tab. The test tab changes only currentTab and currentFG, leaving currentList
		/// and lastRowSelected as they were.
		/// </summary>
		private void tab_Control_Selecting(object sender, TabControlCancelEventArgs e)
		{
			lb_General.Visible = false;
			switch (currentTab.Name)
			{
				case "tab_Demographics":
					{
						if (lastRowSelected != -1)
						{
							fg_Demographics.Rows[lastRowSelected].Style = csNotSelected;
						}
					}
					break;

				case "tab_Encounter":
					{
						if (lastRowSelected != -1)
						{
							fg_Encounter.Rows[lastRowSelected].Style = csNotSelected;
						}
					}
					break;

				case "tab_Sample":
					{
						if (lastRowSelected != -1)
						{
							fg_Sample.Rows[lastRowSelected].Style = csNotSelected;
						}
					}
					break;

				case "tab_TestSelection":
					{

					}
					break;

				default:
					break;

			}


			switch (e.TabPage.Name)
			{
				case "tab_Demographics":
					{
						currentTab = tab_Demographics;
						currentFG = fg_Demographics;
						currentList = demographicsList;
						lastRowSelected = -1;

						lb_Tests.Visible = false;
					}
					break;

				case "tab_Encounter":
					{
						currentTab = tab_Encounter;
						currentFG = fg_Encounter;
						currentList = encounterList;
						lastRowSelected = -1;

						lb_Tests.Visible = false;
					}
					break;

				case "tab_Sample":
					{
						currentTab = tab_Sample;
						currentFG = fg_Sample;
						currentList = sampleList;
						lastRowSelected = -1;

						lb_Tests.Visible = false;
					}
					break;

				case "tab_TestSelection":
					{
						currentTab = tab_TestSelection;
						currentFG = fg_Request;

						lb_General.Visible = false;
						lb_Tests.Visible = true;
					}
					break;

				default:
					break;

			}
		}

		/// <summary>
		/// MouseRow is -1 outside the cells and 0 on the header, and both return early. Otherwise
		/// the clicked row is highlighted and the lookup list opens for its Ptype, preselecting its
		/// Value.
		/// </summary>
		private void fg_Demographics_MouseUp(object sender, MouseEventArgs e)
		{
			if (fg_Demographics.MouseRow < 1 || fg_Demographics.MouseRow > fg_Demographics.Rows.Count)
			{
				return;
			}

			int currentRow = fg_Demographics.MouseRow;

			if (lastRowSelected != -1)
			{
				fg_Demographics.Rows[lastRowSelected].Style = csNotSelected;
			}

			lastRowSelected = currentRow;
			fg_Demographics.Rows[lastRowSelected].Style = csSelected;

			selectListBox(fg_Demographics.Rows[lastRowSelected]["Ptype"].ToString(), fg_Demographics.Rows[lastRowSelected]["Value"].ToString());
		}

		/// <summary>
		/// Same steps as the demographics handler, applied to fg_Sample.
		/// </summary>
		private void fg_Sample_MouseUp(object sender, MouseEventArgs e)
		{
			if (fg_Sample.MouseRow < 1 || fg_Sample.MouseRow > fg_Sample.Rows.Count)
			{
				return;
			}

			int currentRow = fg_Sample.MouseRow;

			if (lastRowSelected != -1)
			{
				fg_Sample.Rows[lastRowSelected].Style = csNotSelected;
			}

			lastRowSelected = currentRow;
			fg_Sample.Rows[lastRowSelected].Style = csSelected;

			selectListBox(fg_Sample.Rows[lastRowSelected]["Ptype"].ToString(), fg_Sample.Rows[lastRowSelected]["Value"].ToString());
		}

		/// <summary>
		/// Same steps as the demographics handler, applied to fg_Encounter.
		/// </summary>
		private void fg_Encounter_MouseUp(object sender, MouseEventArgs e)
		{
			if (fg_Encounter.MouseRow < 1 || fg_Encounter.MouseRow > fg_Encounter.Rows.Count)
			{
				return;
			}

			int currentRow = fg_Encounter.MouseRow;

			if (lastRowSelected != -1)
			{
				fg_Encounter.Rows[lastRowSelected].Style = csNotSelected;
			}

			lastRowSelected = currentRow;
			fg_Encounter.Rows[lastRowSelected].Style = csSelected;

			selectListBox(fg_Encounter.Rows[lastRowSelected]["Ptype"].ToString(), fg_Encounter.Rows[lastRowSelected]["Value"].ToString());
		}

		/// <summary>
		/// Maps a row's three-letter type code to its lookup table; for example, "Aut" shows dtAuto
		/// with None and &lt;AUTO&gt;. Any other code hides the list, so that field gets no picker.
		/// </summary>
		private void selectListBox(String ptype, String value)
		{
			switch (ptype)
			{
				case "Aut":
					{
						setListBox(ds.Tables["dtAuto"], value);
					}
					break;

				case "DT":
					{
						setListBox(ds.Tables["dtDate"], value);
					}
					break;

				case "TF":
					{
						setListBox(ds.Tables["dtTrueFalse"], value);
					}
					break;

				case "Rac":
					{
						setListBox(ds.Tables["dtRace"], value);
					}
					break;

				case "Spc":
					{
						setListBox(ds.Tables["dtSpecies"], value);
					}
					break;

				case "Sex":
					{
						setListBox(ds.Tables["dtSex"], value);
					}
					break;

				case "Usr":
					{
						setListBox(ds.Tables["dtUser"], value);
					}
					break;

				case "Phy":
					{
						setListBox(ds.Tables["dtPhysician"], value);
					}
					break;

				case "oPh":
					{
						setListBox(ds.Tables["dtoPhysician"], value);
					}
					break;

				case "Loc":
					{
						setListBox(ds.Tables["dtLocation"], value);
					}
					break;

				case "Vty":
					{
						setListBox(ds.Tables["dtVisitType"], value);
					}
					break;

				case "Ins":
					{
						setListBox(ds.Tables["dtInsurance"], value);
					}
					break;

				case "Rel":
					{
						setListBox(ds.Tables["dtRelationship"], value);
					}
					break;

				case "Bil":
					{
						setListBox(ds.Tables["dtBilltype"], value);
					}
					break;

				default:
					lb_General.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Rebinding raises SelectedIndexChanged, so lbGeneralInit is raised around the binding. An
		/// empty value selects "None", except for the true/false table, which has no None row.
		/// </summary>
		private void setListBox(DataTable source, String value)
		{
			lbGeneralInit = true;
			lb_General.DataSource = source;
			lb_General.DisplayMember = "Item";
			lb_General.ValueMember = "ID";
			if (value == string.Empty && source != dtTrueFalse)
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

		private void lb_General_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbGeneralInit)
			{
				return;
			}

			if (lb_General.SelectedValue == null)
			{
				return;
			}

			// DValue receives the ID, the list's ValueMember, and Value receives the lookup row's
			// Value column. Picking a user, for example, stores the user code in DValue and the
			// UID in Value.
			currentFG.Rows[lastRowSelected]["DValue"] = lb_General.SelectedValue.ToString();

			DataTable dt = (DataTable)lb_General.DataSource;

			currentFG.Rows[lastRowSelected]["Value"] = dt.Rows[lb_General.SelectedIndex]["Value"];
		}

		/// <summary>
		/// Writes the three grids, then the request slots, and then refreshes the shared Defaults
		/// instance so later screens read the saved values.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			saveDefault(fg_Demographics);

			saveDefault(fg_Encounter);

			saveDefault(fg_Sample);

			// The test grid is set up only when the Test Selection tab is kept.
			if (requestedList != null)
			{
				saveRequests();
			}

			Cursor = Cursors.Default;

			lbl_FeedBack.Text = "Defaults Saved";
			defaults.refreshDefaults();
			lbl_FeedBack.Visible = true;
		}

		/// <summary>
		/// Walks the 6×16 slot grid column by column. The order is (j-1)*16 + (i-1), the inverse of
		/// the layout, so row 5, column 2 saves as order 20. Empty cells are skipped, so only
		/// filled slots are saved.
		/// </summary>
		private void saveRequests()
		{
			List<xOets> xoel = new List<xOets>();

			for (int j = 1; j < 7; j++)
			{
				for (int i = 1; i < 17; i++)
				{

					if (fg_Request.Rows[i][j].ToString() != string.Empty)
					{
						xOets xoe = new xOets();

						xoe.xoe_tscode = fg_Request.Rows[i][j].ToString();
						xoe.xor_order = ((j-1)*16)+(i-1);

						xoel.Add(xoe);
					}
				}
			}

			OeRequestHelper orh = new OeRequestHelper();
			orh.saveXoe(xoel);
		}

		/// <summary>
		/// Row 0 has no ID value and is skipped. Only the editable values and the ID are written;
		/// Name, Field, Type and Ptype are not sent back.
		/// </summary>
		private void saveDefault(C1FlexGrid thisFG)
		{
			foreach (Row row in thisFG.Rows)
			{
				if (row["ID"] != null)
				{
					DEFAULTS df = new DEFAULTS();

					df.def_id.Set(row["ID"]);
					df.def_errortext.Set(row["Error"]);
					df.def_labeltext.Set(row["Lable"]);
					df.def_order.Set(row["Order"]);
					df.def_required.Set(row["Required"]);
					df.def_value.Set(row["Value"]);
					df.def_visable.Set(row["Visable"]);
					df.def_dvalue.Set(row["DValue"]);

					dh.writeDefault(df);
				}
			}
		}

		/// <summary>
		/// Opens the help page through the shell. A Win32Exception is shown only for the one error
		/// code checked, and other codes of that type pass silently.
		/// </summary>
		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			String productionPath = string.Format("{0}\\Help\\OEDefaults.html", globalData.programDataPath);

			try
			{
				Process.Start(productionPath);
			}
			catch (System.ComponentModel.Win32Exception ep)
			{
				if (ep.ErrorCode == -2147467259)
				{
					MessageBox.Show(ep.Message);
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Wired only to fg_Demographics, but it reads currentFG and currentList. It finds the
		/// DEFAULTS entry by Name and updates Visable (column 6) or Required (column 3) in memory;
		/// saveDefault rebuilds its records from the grid cells.
		/// </summary>
		private void fg_Demographics_CellChecked(object sender, RowColEventArgs e)
		{
			DEFAULTS df = currentList.Find(item => item.def_name.Get() == currentFG.Rows[e.Row]["Name"].ToString());
			bool value;

			C1FlexGrid thisGrid = (C1FlexGrid)sender;

			if (thisGrid.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
			{
				value = true;
			}
			else
			{
				value = false;
			}

			if (e.Col == 6)
			{
				df.def_visable.Set(value);
			}

			if (e.Col == 3)
			{
				df.def_required.Set(value);
			}
		}

		/// <summary>
		/// A code already on the grid shows a warning and leaves any previously staged test in
		/// place. Otherwise the code and name are staged in the text boxes for the next grid click.
		/// </summary>
		private void lb_Tests_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (initialize)
			{
				return;
			}

			if (requestedList.Contains(lb_Tests.SelectedValue.ToString()))
			{
				lbl_Warning.Text = lb_Tests.SelectedValue.ToString() + " already selected";
				lbl_Warning.Visible = true;
				SetInstruction(eInstruction.Clear, " ");
				return;
			}
			else
			{
				lbl_Warning.Visible = false;
				SetInstruction(eInstruction.Add, lb_Tests.SelectedValue.ToString());
			}
			
			tb_currentTest.Text = lb_Tests.SelectedValue.ToString();

			DataRowView drv = (DataRowView)lb_Tests.SelectedItem;

			tb_TestName.Text = drv.Row["ts_name"].ToString();
		}

		/// <summary>
		/// Writes the staged code into the clicked cell and drops the cell's old code from
		/// requestedList. With nothing staged it writes an empty string, which is how a test is
		/// removed.
		/// </summary>
		private void fg_Request_MouseUp(object sender, MouseEventArgs e)
		{
			int row = fg_Request.MouseRow;
			int col = fg_Request.MouseCol;

			if (row < 1 || col < 1)
			{
				return;
			}
			else
			{
				if (fg_Request.Rows[row][col].ToString() != string.Empty)
				{
					if (requestedList.Contains(fg_Request.Rows[row][col].ToString()))
					{
						requestedList.Remove(fg_Request.Rows[row][col].ToString());
					}
				}

				fg_Request.Rows[row][col] = tb_currentTest.Text;

				requestedList.Add(tb_currentTest.Text);

				tb_currentTest.Text = string.Empty;

				tb_TestName.Text = string.Empty;

				SetInstruction(eInstruction.Clear, " ");
			}
		}

		enum eInstruction
		{
			Clear,
			Add,
		}

		/// <summary>
		/// The Add text names the test list's current selection, read directly from lb_Tests.
		/// </summary>
		void SetInstruction(eInstruction inst,String value=" ")
		{
			switch(inst)
			{

				case eInstruction.Clear:
					lbl_instruction.Text = "Click a Cell to remove a Test";
					break;

				case eInstruction.Add: 
					lbl_instruction.Text = "Click on the Cell where you wish to add " + lb_Tests.SelectedValue.ToString();
					break;

			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. InitControl later overrides the list boxes' bounds,
		/// and only fg_Demographics has a CellChecked handler.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(dOESetup));
			this.tab_Control = new TabControl();
			this.tab_Demographics = new TabPage();
			this.fg_Demographics = new C1FlexGrid();
			this.tab_Encounter = new TabPage();
			this.fg_Encounter = new C1FlexGrid();
			this.tab_Sample = new TabPage();
			this.fg_Sample = new C1FlexGrid();
			this.tab_TestSelection = new TabPage();
			this.fg_Request = new C1FlexGrid();
			this.lbl_Warning = new Label();
			this.tb_TestName = new TextBox();
			this.tb_currentTest = new TextBox();
			this.label1 = new Label();
			this.menuStrip1 = new MenuStrip();
			this.saveToolStripMenuItem = new ToolStripMenuItem();
			this.importToolStripMenuItem = new ToolStripMenuItem();
			this.lb_General = new ListBox();
			this.lbl_FeedBack = new Label();
			this.lb_Tests = new ListBox();
			this.lbl_instruction = new Label();
			this.tab_Control.SuspendLayout();
			this.tab_Demographics.SuspendLayout();
			((ISupportInitialize)(this.fg_Demographics)).BeginInit();
			this.tab_Encounter.SuspendLayout();
			((ISupportInitialize)(this.fg_Encounter)).BeginInit();
			this.tab_Sample.SuspendLayout();
			((ISupportInitialize)(this.fg_Sample)).BeginInit();
			((ISupportInitialize)(this.fg_Request)).BeginInit();
			this.tab_TestSelection.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tab_Control
			// 
			this.tab_Control.Controls.Add(this.tab_Demographics);
			this.tab_Control.Controls.Add(this.tab_Encounter);
			this.tab_Control.Controls.Add(this.tab_Sample);
			this.tab_Control.Controls.Add(this.tab_TestSelection);
			this.tab_Control.Location = new Point(12, 83);
			this.tab_Control.Name = "tab_Control";
			this.tab_Control.SelectedIndex = 0;
			this.tab_Control.Size = new Size(703, 611);
			this.tab_Control.TabIndex = 0;
			this.tab_Control.Selecting += new TabControlCancelEventHandler(this.tab_Control_Selecting);
			// 
			// tab_Demographics
			// 
			this.tab_Demographics.Controls.Add(this.fg_Demographics);
			this.tab_Demographics.Location = new Point(4, 22);
			this.tab_Demographics.Name = "tab_Demographics";
			this.tab_Demographics.Padding = new Padding(3);
			this.tab_Demographics.Size = new Size(695, 585);
			this.tab_Demographics.TabIndex = 0;
			this.tab_Demographics.Text = "Demographics";
			this.tab_Demographics.UseVisualStyleBackColor = true;
			// 
			// fg_Demographics
			// 
			this.fg_Demographics.BackColor = Color.Transparent;
			this.fg_Demographics.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t2{Visible:False;}\t";
			this.fg_Demographics.HighLight = HighLightEnum.Never;
			this.fg_Demographics.Location = new Point(17, 33);
			this.fg_Demographics.Name = "fg_Demographics";
			this.fg_Demographics.Rows.DefaultSize = 19;
			this.fg_Demographics.Size = new Size(654, 546);
			this.fg_Demographics.StyleInfo = resources.GetString("fg_Demographics.StyleInfo");
			this.fg_Demographics.TabIndex = 0;
			this.fg_Demographics.CellChecked += new RowColEventHandler(this.fg_Demographics_CellChecked);
			this.fg_Demographics.MouseUp += new MouseEventHandler(this.fg_Demographics_MouseUp);
			// 
			// tab_Encounter
			// 
			this.tab_Encounter.Controls.Add(this.fg_Encounter);
			this.tab_Encounter.Location = new Point(4, 22);
			this.tab_Encounter.Name = "tab_Encounter";
			this.tab_Encounter.Padding = new Padding(3);
			this.tab_Encounter.Size = new Size(695, 585);
			this.tab_Encounter.TabIndex = 1;
			this.tab_Encounter.Text = "Encounter";
			this.tab_Encounter.UseVisualStyleBackColor = true;
			// 
			// fg_Encounter
			// 
			this.fg_Encounter.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
			this.fg_Encounter.Location = new Point(6, 15);
			this.fg_Encounter.Name = "fg_Encounter";
			this.fg_Encounter.Rows.DefaultSize = 19;
			this.fg_Encounter.Size = new Size(673, 555);
			this.fg_Encounter.TabIndex = 0;
			this.fg_Encounter.MouseUp += new MouseEventHandler(this.fg_Encounter_MouseUp);
			// 
			// tab_Sample
			// 
			this.tab_Sample.Controls.Add(this.fg_Sample);
			this.tab_Sample.Location = new Point(4, 22);
			this.tab_Sample.Name = "tab_Sample";
			this.tab_Sample.Padding = new Padding(3);
			this.tab_Sample.Size = new Size(695, 585);
			this.tab_Sample.TabIndex = 2;
			this.tab_Sample.Text = "Sample";
			this.tab_Sample.UseVisualStyleBackColor = true;
			// 
			// fg_Sample
			// 
			this.fg_Sample.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
			this.fg_Sample.Location = new Point(6, 19);
			this.fg_Sample.Name = "fg_Sample";
			this.fg_Sample.Rows.DefaultSize = 19;
			this.fg_Sample.Size = new Size(647, 560);
			this.fg_Sample.TabIndex = 0;
			this.fg_Sample.MouseUp += new MouseEventHandler(this.fg_Sample_MouseUp);
			// 
			// fg_Request
			// 
			this.fg_Request.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
			this.fg_Request.Location = new Point(22, 86);
			this.fg_Request.Name = "fg_Request";
			this.fg_Request.Rows.DefaultSize = 19;
			this.fg_Request.Size = new Size(646, 479);
			this.fg_Request.TabIndex = 0;
			this.fg_Request.MouseUp += new MouseEventHandler(this.fg_Request_MouseUp);
			// 
			// tab_TestSelection
			// 
			this.tab_TestSelection.Controls.Add(this.lbl_instruction);
			this.tab_TestSelection.Controls.Add(this.lbl_Warning);
			this.tab_TestSelection.Controls.Add(this.tb_TestName);
			this.tab_TestSelection.Controls.Add(this.tb_currentTest);
			this.tab_TestSelection.Controls.Add(this.fg_Request);
			this.tab_TestSelection.Location = new Point(4, 22);
			this.tab_TestSelection.Name = "tab_TestSelection";
			this.tab_TestSelection.Padding = new Padding(3);
			this.tab_TestSelection.Size = new Size(695, 585);
			this.tab_TestSelection.TabIndex = 3;
			this.tab_TestSelection.Text = "Test Selection";
			this.tab_TestSelection.UseVisualStyleBackColor = true;
			// 
			// lbl_Warning
			// 
			this.lbl_Warning.AutoSize = true;
			this.lbl_Warning.Location = new Point(20, 29);
			this.lbl_Warning.Name = "lbl_Warning";
			this.lbl_Warning.Size = new Size(35, 13);
			this.lbl_Warning.TabIndex = 3;
			this.lbl_Warning.Text = "label2";
			// 
			// tb_TestName
			// 
			this.tb_TestName.Location = new Point(129, 57);
			this.tb_TestName.Name = "tb_TestName";
			this.tb_TestName.Size = new Size(233, 20);
			this.tb_TestName.TabIndex = 2;
			// 
			// tb_currentTest
			// 
			this.tb_currentTest.Location = new Point(23, 57);
			this.tb_currentTest.Name = "tb_currentTest";
			this.tb_currentTest.Size = new Size(100, 20);
			this.tb_currentTest.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = Color.FromArgb(255, 102, 0);
			this.label1.Location = new Point(26, 43);
			this.label1.Name = "label1";
			this.label1.Size = new Size(138, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Order Entry Setup";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Dock = DockStyle.None;
			this.menuStrip1.GripStyle = ToolStripGripStyle.Visible;
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
			this.saveToolStripMenuItem,
			this.importToolStripMenuItem});
			this.menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(151, 24);
			this.menuStrip1.TabIndex = 53;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = Keys.F10;
			this.saveToolStripMenuItem.Size = new Size(72, 20);
			this.saveToolStripMenuItem.Text = "Save (F10)";
			this.saveToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
			this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// importToolStripMenuItem
			// 
			this.importToolStripMenuItem.Name = "importToolStripMenuItem";
			this.importToolStripMenuItem.ShortcutKeys = Keys.F1;
			this.importToolStripMenuItem.Size = new Size(67, 20);
			this.importToolStripMenuItem.Text = "Help (F1)";
			this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
			// 
			// lb_General
			// 
			this.lb_General.FormattingEnabled = true;
			this.lb_General.Location = new Point(752, 50);
			this.lb_General.Name = "lb_General";
			this.lb_General.Size = new Size(218, 30);
			this.lb_General.TabIndex = 54;
			this.lb_General.SelectedIndexChanged += new EventHandler(this.lb_General_SelectedIndexChanged);
			// 
			// lbl_FeedBack
			// 
			this.lbl_FeedBack.AutoSize = true;
			this.lbl_FeedBack.Location = new Point(13, 67);
			this.lbl_FeedBack.Name = "lbl_FeedBack";
			this.lbl_FeedBack.Size = new Size(35, 13);
			this.lbl_FeedBack.TabIndex = 55;
			this.lbl_FeedBack.Text = "label2";
			this.lbl_FeedBack.Visible = false;
			// 
			// lb_Tests
			// 
			this.lb_Tests.FormattingEnabled = true;
			this.lb_Tests.Location = new Point(752, 100);
			this.lb_Tests.Name = "lb_Tests";
			this.lb_Tests.Size = new Size(228, 589);
			this.lb_Tests.TabIndex = 56;
			this.lb_Tests.SelectedIndexChanged += new EventHandler(this.lb_Tests_SelectedIndexChanged);
			// 
			// lbl_instruction
			// 
			this.lbl_instruction.AutoSize = true;
			this.lbl_instruction.Location = new Point(397, 61);
			this.lbl_instruction.Name = "lbl_instruction";
			this.lbl_instruction.Size = new Size(35, 13);
			this.lbl_instruction.TabIndex = 4;
			this.lbl_instruction.Text = "label2";
			// 
			// dOESetup
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lb_Tests);
			this.Controls.Add(this.lbl_FeedBack);
			this.Controls.Add(this.lb_General);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tab_Control);
			this.Name = "dOESetup";
			this.Size = new Size(1024, 720);
			this.tab_Control.ResumeLayout(false);
			this.tab_Demographics.ResumeLayout(false);
			((ISupportInitialize)(this.fg_Demographics)).EndInit();
			this.tab_Encounter.ResumeLayout(false);
			((ISupportInitialize)(this.fg_Encounter)).EndInit();
			this.tab_Sample.ResumeLayout(false);
			((ISupportInitialize)(this.fg_Sample)).EndInit();
			((ISupportInitialize)(this.fg_Request)).EndInit();
			this.tab_TestSelection.ResumeLayout(false);
			this.tab_TestSelection.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
