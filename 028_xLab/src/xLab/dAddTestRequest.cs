/*
 * Shows a borderless dialog where the user adds or removes tests on one existing sample. Tests are
 * laid out as clickable cells across three tabbed grids (Lab, Micro, Send Out), and a side grid
 * holds up to four ICD codes per selected test. On load, the form reads the order-entry test
 * layout and builds one LabOrder list per tab. It then marks the tests already ordered on the
 * sample, adds their ICD rows, and draws the grids. Each cell click adds or removes the order on
 * the shared m_Sample, updates the ICD grid, and re-runs reflex evaluation, which can add or
 * remove further tests. Save applies business rules, marks the sample SAVE and writes it with
 * SampleModel.InsertOrUpdate; Cancel only closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1Command;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using xLab.Xml;
using xLabShared;
using xLab.Enums;
using xLab.Common;
using prineTia.Framework;
using xWidgets;
using System.Management;
using System.Runtime.InteropServices;


namespace xLab
{
    public class dAddTestRequest : Form
    {
        /// <summary>
        /// One entry per order-entry cell of a tab. It holds the cell's test identity, its layout
        /// position and the selection and worklist flags that drive the cell's style.
        /// </summary>
        private class LabOrder
        {
            /// <summary>
            /// Set to -1 for placeholder entries whose code starts with "!". Otherwise it is the id
            /// of the test resolved from the code, and clicks and reflex actions look entries up by
            /// this id.
            /// </summary>
            public int? TestId { get; set; }

            public string TestCode { get; set; }

            public string TestName { get; set; }

            /// <summary>
            /// Layout position copied from xoe_order. SetupFgTests reads the cell position from
            /// xoe_order itself, so this value is not used for placement.
            /// </summary>
            public int? Order { get; set; }

            /// <summary>
            /// Starts as NOTSPECIFIED. fg_Request_MouseUp turns SAVE into ADD when a selected cell
            /// is deselected.
            /// </summary>
            public eStatus Status { get; set; }

            public bool Selected { get; set; }

            /// <summary>
            /// Set true by SetupFgTests only when the cell gets a selectable style, or when the
            /// test is flagged no-report.
            /// </summary>
            public bool TestOnWorklist { get; set; }

            public bool AllResultsOnWorklist { get; set; }
            public LabOrder() { }
        }

        private eOeState m_EncounterState;
        private eOeState m_SampleState;
        private eOeState m_AoeState;

        /// <summary>
        /// The selection state for each tab lives here, not in the grid. Grids are rebuilt from
        /// these lists, so the Selected flags survive a filter change.
        /// </summary>
        private List<LabOrder> m_LabOrders = new List<LabOrder>();
        private List<LabOrder> m_MicroOrders = new List<LabOrder>();
        private List<LabOrder> m_SendOutOrders = new List<LabOrder>();

        /// <summary>
        /// The current filter text of each tab. An empty or whitespace value makes SetupFgTests use
        /// the stored layout instead of the packed filter view.
        /// </summary>
        private string m_LabOrdersFilter = string.Empty;
        private string m_MicroOrdersFilter = string.Empty;
        private string m_SendOutOrdersFilter = string.Empty;
        private string m_RefLabOrdersFilter = string.Empty;

        // styles
        private C1.Win.C1FlexGrid.CellStyle csSelected;
        /// <summary>
        /// These style fields are reassigned by every SetRequestFgStyles call. After Load, they
        /// refer to the styles created in fg_SendOutRequest, the last grid set up.
        /// fg_Request_MouseUp compares styles by Name, so checks still work in all three grids.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csNotSelected;
        private C1.Win.C1FlexGrid.CellStyle csNoReimburse;
        private C1.Win.C1FlexGrid.CellStyle csNoWorklist;
        private C1.Win.C1FlexGrid.CellStyle csPlaceHolder;
        private C1.Win.C1FlexGrid.CellStyle cspSelected;
        private C1.Win.C1FlexGrid.CellStyle cspNotSelected;
        private C1.Win.C1FlexGrid.CellStyle cspNoReimburse;
        private C1.Win.C1FlexGrid.CellStyle cspNoWorklist;

        /// <summary>
        /// The order-entry layout rows for the facility read at load. They are filtered by xoe_tab
        /// to build each tab's list and grid.
        /// </summary>
        private List<OETestDto> m_OeTests;

        /// <summary>
        /// The workstation's facility. It is passed to the worklist checks and to every
        /// SampleModel.AddOrderToSample call.
        /// </summary>
        private int? m_facility;

        public PatientDto m_Patient;
        public VisitDto m_Visit;
        public SampleDto m_Sample;
        public CupDto m_Cup;
        public WorkstationDto m_Workstation;
        private ReferenceLabDto m_ReferenceLab;

        /// <summary>
        /// The grid cell the tooltip was last set for. It lets fg_Request_MouseMove change the
        /// tooltip only when the pointer enters a new cell.
        /// </summary>
        private int TTLastrow;
        private int TTLastcol;

        /// <summary>
        /// Tests added by reflex actions that belong to no tab. Tracking them keeps a repeated Add
        /// action from adding the order twice, and lets a later Delete action remove only tests
        /// that reflex added.
        /// </summary>
        private List<int> reflexTestList = new List<int>();

        private xLab.Common.PatientHelper ph;
        private xLabShared.TestHelper th;
        private xLab.Common.DateTimeHandler dth;
        # region Controls
        private IContainer components;

        private Syncfusion.Windows.Forms.Tools.TabControlAdv Tab_Control;
        private TabPageAdv tab_LabOrder;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_LabRequest;
        private System.Windows.Forms.Button btn_meds_icd;
        private System.Windows.Forms.TextBox tb_LabFilter;
        private TabPageAdv tab_MicroOrder;
        private System.Windows.Forms.TextBox tb_MicroFilter;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_MicroRequest;
        private TabPageAdv tab_SendOutOrder;
        private System.Windows.Forms.TextBox tb_SendOutFilter;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SendOutRequest;

        private GroupBox gb_icdTest;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_TestICD;
        private ToolTip TT;
        private System.Windows.Forms.PictureBox pb_Clear;
        private MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private GroupBox groupBox1;
        private System.Windows.Forms.TextBox tb_Container;
        private System.Windows.Forms.TextBox tb_Sample;
        private System.Windows.Forms.TextBox tb_Patient;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem cancelF11ToolStripMenuItem;
        #endregion

        private enum eOeState
        {
            Notchanged,
            Changed
        }

        private enum icdValidating
        {
            None,
            Valid,
            Failed
        }

        /// <summary>
        /// Stores the caller's objects by reference, so ICD changes made here land on the caller's
        /// sample even if the dialog is cancelled. The workstation must be non-null because its
        /// facility is read before the controls are built.
        /// </summary>
        public dAddTestRequest
        (
            PatientDto patient_,
            VisitDto visit_,
            SampleDto sample_,
            CupDto cup_,
            WorkstationDto workstation_
        )
        {
            m_Patient = patient_;
            m_Visit = visit_;
            m_Sample = sample_;
            m_Cup = cup_;
            m_Workstation = workstation_;
            m_facility = m_Workstation.WsFacility;
            InitializeComponent();
            this.Readable();
        }

        /// <summary>
        /// The order of steps matters here. Styles must exist before any cell is painted, and
        /// m_OeTests must be read before the three order lists are built from it. The ICD grid
        /// columns must also be defined before populateRequests appends rows to them.
        /// </summary>
        private void dAddTestRequest_Load(object sender, EventArgs e)
        {
            tb_Patient.Text = $"{m_Patient.pt_lname},{m_Patient.pt_fname} {m_Patient.pt_mi}";
            tb_Sample.Text = $"{m_Sample.s_accno}";
            tb_Container.Text = $"{m_Cup.container.cont_id}";

            SetRequestFgStyles(fg_LabRequest);
            SetRequestFgStyles(fg_MicroRequest);
            SetRequestFgStyles(fg_SendOutRequest);

            // Reads the layout for the facility that FacilityModel.FromType(0) returns. It does
            // not use the workstation's m_facility.
            var f = FacilityModel.FromType(0);
            m_OeTests = OETestModel.Read(f.fid.Value);

            m_LabOrders   = SetupOrdersList(eOeTab.LAB);
            m_MicroOrders = SetupOrdersList(eOeTab.MICRO);
            m_SendOutOrders = SetupOrdersList(eOeTab.SENDOUT);

            setupfgTestICD();

            populateRequests(m_Sample);                      // Populate buttons from the sample

           
        }

        /// <summary>
        /// Adds five named cell styles to the given grid's style collection. The names
        /// "NoWorklist", "PlaceHolder" and "Selected" are what fg_Request_MouseUp tests to decide
        /// whether a click selects, deselects or is ignored.
        /// </summary>
        private void SetRequestFgStyles(C1.Win.C1FlexGrid.C1FlexGrid fg_)
        {
            csSelected = fg_.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font      = new Font(Font, FontStyle.Bold);

            csPlaceHolder = fg_.Styles.Add("PlaceHolder");
            csPlaceHolder.BackColor = Color.DarkGray;
            csPlaceHolder.ForeColor = Color.White;
            csPlaceHolder.Font      = new Font(Font, FontStyle.Bold);

            csNotSelected = fg_.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font      = new Font(Font, FontStyle.Bold);

            csNoWorklist = fg_.Styles.Add("NoWorklist");
            csNoWorklist.BackColor = Color.White;
            csNoWorklist.ForeColor = Color.Gray;

            csNoReimburse = fg_.Styles.Add("NoReimburse");
            csNoReimburse.BackColor = Color.Gray;
            csNoReimburse.ForeColor = Color.Gold;
        }

        /// <summary>
        /// Builds the LabOrder list for one tab, with every entry unselected. Codes starting with
        /// "!" become placeholders with TestId -1. Other codes are resolved through
        /// TestModel.FromTcode, and entries whose code finds no test are dropped, so the list can
        /// be shorter than the layout.
        /// </summary>
        private List<LabOrder> SetupOrdersList(eOeTab tab_)
        {
            List<LabOrder> list = new List<LabOrder>();

            var orders = m_OeTests.FindAll(o => o.xoe_tab == (int)tab_);
            
            list = new List<LabOrder>();

            foreach (var order in orders)
            {
                if (order.xoe_tscode.StartsWith("!"))
                {
                    LabOrder local = new LabOrder()
                    {
                        TestId = -1,
                        TestCode = order.xoe_tscode,
                        TestName = order.xoe_tsname,
                        Order = order.xoe_order,
                        Status = eStatus.NOTSPECIFIED,
                        Selected = false,
                        TestOnWorklist = false,
                        AllResultsOnWorklist = false
                    };
                    list.Add(local);
                }
                else
                {
                    var t = TestModel.FromTcode(order.xoe_tscode, false);

                    if (t != null)
                    {
                        LabOrder local = new LabOrder()
                        {
                            TestId          = t.ts_id,
                            TestCode        = t.ts_code,
                            TestName        = t.ts_name,
                            Order           = order.xoe_order,
                            Status          = eStatus.NOTSPECIFIED,
                            Selected        = false,
                            TestOnWorklist  = false,
                            AllResultsOnWorklist = false
                        };
                        list.Add(local);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Picks the tab's list by the grid's Name and clears every Selected flag. A grid with an
        /// unrecognised name gets an empty list, so nothing changes.
        /// </summary>
        private void ResetSelected(C1.Win.C1FlexGrid.C1FlexGrid fg_)
        {
            List<LabOrder> orders = new List<LabOrder>();

            string fgName = fg_.Name;
            switch (fgName)
            {
                case "fg_LabRequest":
                    orders = m_LabOrders;
                    break;

                case "fg_MicroRequest":
                    orders = m_MicroOrders;
                    break;

                case "fg_SendOutRequest":
                    orders = m_SendOutOrders;
                    break;
            }
            
            foreach (LabOrder order in orders)
            {
                order.Selected = false;
            }
        }
     
        /// <summary>
        /// Clears the selection flags, then paints every cell in rows 1 onward as NotSelected. This
        /// includes the hidden column 0 and placeholder cells, covering all seven columns set by
        /// SetupFgTests.
        /// </summary>
        private void ClearTestSelections(C1.Win.C1FlexGrid.C1FlexGrid fg_)
        {
            ResetSelected(fg_);

            for (int nRow = 1; nRow < fg_.Rows.Count; ++nRow)
            {
                for (int nCol = 0; nCol < 7; ++nCol)
                {
                    fg_.SetCellStyle(nRow, nCol, csNotSelected);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds one tab grid from scratch. Column 0 is hidden and columns 1-6 hold test codes,
        /// with each cell's tooltip text stored as user data. With no filter, cells go where the
        /// layout puts them. With a filter, matching tests plus all selected tests are packed left
        /// to right. Cell style shows selection, or that the test lacks worklist coverage.
        /// </summary>
        private void SetupFgTests(C1.Win.C1FlexGrid.C1FlexGrid fg_, eOeTab tab_, string filter_, List<LabOrder> list_ )
        {
            // Handlers are detached first and re-attached at the end. This method runs on every
            // filter keystroke, and without this step each rebuild would add another copy of each
            // handler.
            fg_.MouseMove -= new MouseEventHandler(fg_Request_MouseMove);
            fg_.MouseUp -= new MouseEventHandler(fg_Request_MouseUp);

            fg_.Cols[0].Visible = false;
            fg_.Cols.DefaultSize = 90;

            // Dropping to one row discards the previous cells and leaves only header row 0, which
            // is hidden at the end.
            fg_.Rows.Count = 1;
            fg_.Cols.Count = 7;

            var oelist = m_OeTests.FindAll(o => o.xoe_tab == (int)tab_);
            string testLabel = string.Empty;
            string tsCode = string.Empty;
            string tsName = string.Empty;
            string tsNote = string.Empty;
            string csNote = string.Empty;
            TestsDto t = null;

            if (!string.IsNullOrWhiteSpace(filter_))
            {
                int nRow = 1;
                int nCol = 1;

                var selectedTests = list_.FindAll(s => s.Selected);

                // Case-insensitive substring match against either the test code or the test name.
                // For example, the filter "glu" matches a code "GLU" and a name "Glucose".
                var filtered = oelist.FindAll(o => o.xoe_tscode.ToUpper().Contains(filter_.ToUpper()) || o.xoe_tsname.ToUpper().Contains(filter_.ToUpper()));

                // Don't change the button set
                if (filtered.Count == 0)
                {
                    return;
                }

                // Selected tests are appended so they stay visible and can be deselected while a
                // filter hides their normal position. Any selected test that also matches the
                // filter is added a second time.
                foreach (var selected in selectedTests)
                {
                    var test = oelist.Find(o => o.xoe_tscode == selected.TestCode);

                    if ( test != null)
                    {
                        filtered.Add(test);
                    }
                }

                // The filtered view ignores layout positions. For example, 8 matches fill row 1,
                // columns 1-6, then row 2, columns 1-2. Entries whose code resolves to no test,
                // such as placeholders, take no cell.
                foreach (var test in filtered)
                {
                    if (nRow > fg_.Rows.Count - 1)
                    {
                        fg_.Rows.Add();
                    }
                    t = TestModel.FromTcode(test.xoe_tscode, false);

                    if (t != null)
                    {
                        tsCode = t.ts_code;
                        tsName = t.ts_name;
                        csNote = t.cs_notes;
                        tsNote = t.ts_note == null ? string.Empty : t.ts_note;

                        testLabel = $"{tsCode} - {tsName}";

                        LabOrder o = list_.Find(s => s.TestCode == tsCode);
                        fg_.Rows[nRow][nCol] = tsCode;

                        // Reportable tests must be on some worklist, with all their results
                        // covered. If not, they get the NoWorklist style and an explanatory
                        // tooltip line, which makes them unclickable. No-report tests skip this
                        // check.
                        if (!t.ts_noreport)
                        {
                            if (!WorkstationModel.TestOnAnyWorklist(t, m_facility))
                            {
                                testLabel = $"{testLabel} \n Test is not assigned to any Workstation";
                                fg_.SetCellStyle(nRow, nCol, csNoWorklist);
                            }
                            else if (!WorkstationModel.AllResultsOnAnyWorklist(t, m_facility))
                            {
                                fg_.SetCellStyle(nRow, nCol, csNoWorklist);
                                testLabel = $"{testLabel} \n Not all results of test are assigned to a Workstation";
                            }
                            else
                            {
                                o.TestOnWorklist = true;
                                o.AllResultsOnWorklist = true;

                                if (o.Selected == true)
                                {
                                    fg_.SetCellStyle(nRow, nCol, csSelected);
                                }
                                else
                                {
                                    fg_.SetCellStyle(nRow, nCol, csNotSelected);
                                }
                            }
                        }
                        else
                        {
                            o.TestOnWorklist       = true;
                            o.AllResultsOnWorklist = true;

                            if (o.Selected == true)
                            {
                                fg_.SetCellStyle(nRow, nCol, csSelected);
                            }
                            else
                            {
                                fg_.SetCellStyle(nRow, nCol, csNotSelected);
                            }
                        }

                        // The tooltip text is built from the code and name, plus the worklist
                        // warning, the test note and cs_notes, one per line.
                        if (!string.IsNullOrWhiteSpace(tsNote))
                        {
                            testLabel = $"{testLabel}\n{tsNote}";
                        }

                        if (!string.IsNullOrWhiteSpace(t.cs_notes))
                        {
                            testLabel = $"{testLabel}\n{csNote}";
                        }

                        fg_.SetUserData(nRow, nCol, testLabel);

                        // Wraps to the next row after column 6, because the grid has seven columns
                        // and column 0 is hidden.
                        if (++nCol == 7)
                        {
                            nRow++;
                            nCol = 1;
                        }
                    }
                }
            }
            else
            {
                foreach (var order in oelist)
                {
                    testLabel = string.Empty;

                    if (order.xoe_tscode.StartsWith("!"))
                    {
                        tsCode  = order.xoe_tscode;
                        tsName = order.xoe_tsname;
                        csNote = string.Empty;
                        tsNote = string.Empty;
                        testLabel = $"{tsCode} - {tsName}";
                    }
                    else
                    {
                        t = TestModel.FromTcode(order.xoe_tscode, false);
                        if (t == null)
                        {
                            continue;
                        }
                        else
                        {
                            tsCode = t.ts_code;
                            tsName = t.ts_name;
                            csNote = t.cs_notes;
                            tsNote = t.ts_note == null ? string.Empty : t.ts_note;
                            testLabel = $"{tsCode} - {tsName}";
                        }
                    }

                    // The layout position comes from xoe_order through OeRowCol.FromOrder, so the
                    // stored layout decides where each button sits.
                    OeRowCol.FromOrder(order.xoe_order.Value, out int nRow, out int nCol);

                    LabOrder o = list_.Find(s => s.TestCode == tsCode);

                    // Add row
                    while (nRow > fg_.Rows.Count - 1)
                    {
                        fg_.Rows.Add();
                    }

                    fg_.Rows[nRow][nCol] = tsCode;

                    // Placeholder cells get the PlaceHolder style and no user data, so they show
                    // no tooltip and fg_Request_MouseUp ignores them.
                    if (tsCode.StartsWith("!"))
                    {
                        fg_.SetCellStyle(nRow, nCol, csPlaceHolder);
                    }
                    else
                    {
                        if (!t.ts_noreport)
                        {
                            if (!WorkstationModel.TestOnAnyWorklist(t, m_facility))
                            {
                                testLabel = $"{testLabel} \n Test is not assigned to any Workstation";
                                fg_.SetCellStyle(nRow, nCol, csNoWorklist);
                            }
                            else if (!WorkstationModel.AllResultsOnAnyWorklist(t, m_facility))
                            {
                                fg_.SetCellStyle(nRow, nCol, csNoWorklist);
                                testLabel = $"{testLabel} \n Not all results of test are assigned to a Workstation";
                            }
                            else
                            {
                                o.TestOnWorklist = true;
                                o.AllResultsOnWorklist = true;

                                if (o.Selected == true)
                                {
                                    fg_.SetCellStyle(nRow, nCol, csSelected);
                                }
                                else
                                {
                                    fg_.SetCellStyle(nRow, nCol, csNotSelected);
                                }
                            }
                        }
                        else
                        {
                            o.TestOnWorklist = true;
                            o.AllResultsOnWorklist = true;

                            if (o.Selected == true)
                            {
                                fg_.SetCellStyle(nRow, nCol, csSelected);
                            }
                            else
                            {
                                fg_.SetCellStyle(nRow, nCol, csNotSelected);
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(tsNote))
                        {
                            testLabel = $"{testLabel}\n{tsNote}";
                        }

                        if (!string.IsNullOrWhiteSpace(t.cs_notes))
                        {
                            testLabel = $"{testLabel}\n{csNote}";
                        }
                        fg_.SetUserData(nRow, nCol, testLabel);
                    }
                }
            }

            // Rows 0 and column 0 are hidden, and editing, filtering and sorting are off. The grid
            // acts only as a button panel driven by the mouse handlers.
            fg_.MouseMove += new MouseEventHandler(fg_Request_MouseMove);
            fg_.MouseUp   += new MouseEventHandler(fg_Request_MouseUp);

            fg_.AllowEditing = false;
            fg_.AllowFiltering = false;
            fg_.AllowSorting = AllowSortingEnum.None;

            fg_.Rows[0].Visible = false;
        }

        /// <summary>
        /// Redraws all three tabs whenever any one filter changes. This also repaints selections
        /// that reflex processing may have changed in other tabs.
        /// </summary>
        private void SetupLabTestSelections()
        {
            SetupFgTests(fg_LabRequest, eOeTab.LAB, m_LabOrdersFilter, m_LabOrders);
            SetupFgTests(fg_MicroRequest, eOeTab.MICRO, m_MicroOrdersFilter, m_MicroOrders);
            SetupFgTests(fg_SendOutRequest, eOeTab.SENDOUT, m_SendOutOrdersFilter, m_SendOutOrders);
        }

        /// <summary>
        /// Toggles the clicked test. The tab's list is chosen by grid Name, and the cell's current
        /// style decides the direction: a Selected cell is deselected, and any other selectable
        /// cell is selected. The test id comes from the code text in the cell.
        /// </summary>
        private void fg_Request_MouseUp(object sender, MouseEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid aFg = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            int nRow = aFg.MouseRow;
            int  nCol = aFg.MouseCol;
            List<LabOrder> list = new List<LabOrder>();

            switch (aFg.Name)
            {
                case "fg_LabRequest":
                    list = m_LabOrders;
                    break;
                case "fg_MicroRequest":
                    list = m_MicroOrders;
                    break;
                case "fg_SendOutRequest":
                    list = m_SendOutOrders;
                    break;
            }

            // Clicks on the hidden header row, the hidden column 0 or outside the grid are
            // ignored.
            if (nRow < 1 || nCol < 1 || nRow > (aFg.Rows.Count - 1) || nCol > (aFg.Cols.Count - 1))
            {
                return;
            }

            int iorder = ((nCol - 1) * (aFg.Rows.Count - 1)) + (nRow - 1);

            // Unstyled cells, cells without worklist coverage and placeholders cannot be toggled.
            if (aFg.GetCellStyle(nRow, nCol) == null || aFg.GetCellStyle(nRow, nCol).Name == "NoWorklist" || aFg.GetCellStyle(nRow, nCol).Name == "PlaceHolder" )
            {
                return;
            }

            int testId = TestModel.FromTcode(aFg[nRow, nCol].OtoString(), false).ts_id.Value;

            // Style names are compared case-insensitively against the name of the Selected style,
            // not the style object. This is because csSelected belongs to a different grid's
            // collection.
            if (aFg.GetCellStyle(nRow, nCol).Name.ToUpper() == csSelected.Name.ToUpper())
            {
                // Remove all dependent tests.  No parents allowed.
                if (!deselectTest(testId))
                {
                    MessageBox.Show($"{aFg[nRow, nCol].OtoString()}\nCannot remove");
                    return;
                }

                LabOrder labOrder = list.Find(o => o.TestId == testId);

                // A SAVE status flips to ADD when the test is deselected. This happens only after
                // the sample model has accepted the removal.
                if ( labOrder.Selected == true )
                {
                    if (labOrder.Status == eStatus.SAVE)
                    {
                        labOrder.Status = eStatus.ADD;
                    }

                    labOrder.Selected = false;
                }

                aFg.SetCellStyle(nRow, nCol, csNotSelected);
            }
            else
            {
                // Select a new test - make sure no accessions already created
                if (!selectTest(testId))
                {
                    return;
                }

                // selectTest always returns true, so this branch always paints the cell and marks
                // the entry selected.
                aFg.SetCellStyle(nRow, nCol, csSelected);

                LabOrder labOrder = list.Find(o => o.TestId == testId);
                labOrder.Selected = true;
            }

            aFg.Redraw = true;
        }

        /// <summary>
        /// Removes the test's order from the sample. If the sample model refuses, it returns false
        /// and nothing else changes. On success it drops the test's ICD row, then re-evaluates
        /// reflex tests, since the removal may cancel reflexes it triggered.
        /// </summary>
        private bool deselectTest(int testid)
        {
            // Remove all dependent tests.  No parents allowed.
            var order = m_Sample.SampleOrders.Find(o => o.o_testid == testid);
            
            if (!SampleModel.RemoveOrderFromSample(m_Sample, testid))
            {
                return false;
            }

            removeICD(testid);
            selectReflex(testid);

            return true;
        }

        /// <summary>
        /// Adds the order to the sample, appends an ICD row for it, and re-evaluates reflexes,
        /// which may add or remove other tests. It returns true in every case.
        /// </summary>
        private bool selectTest(int testid)
        {
            var rtsl = ReferenceLabModel.FromTid(testid);

            SampleModel.AddOrderToSample(m_Sample, testid, m_facility);

            addICD(testid);
            selectReflex(testid);
            return true;
        }
        
        /// <summary>
        /// Asks the shared reflex logic for Add and Delete actions across the whole current sample,
        /// then applies each one. The testId argument does not limit which actions are applied.
        /// Tests that sit on a tab are kept in sync with their cell, flag and ICD row; off-tab
        /// reflex tests are tracked in reflexTestList.
        /// </summary>
        private void selectReflex(int testId)
        {
            bool has_reflex = false;

            xLab.Common.Functions oFunc = new Functions(QSCommonEnv.Facility);
            var workout = oFunc.selectReflex(m_Patient, m_Visit, m_Sample, out has_reflex, true);

            LabOrder labOrder = null;
            C1.Win.C1FlexGrid.C1FlexGrid aFg = null;

            // Finds the tab that owns the action's test, checking Lab, then Micro, then Send Out.
            // aFg is used only when an owning entry is found.
            foreach (var action in workout)
            {
                labOrder = m_LabOrders.Find(s => s.TestId == action.testid);
                if (labOrder != null)
                {
                    aFg = fg_LabRequest;
                }
                else
                {
                    labOrder = m_MicroOrders.Find(s => s.TestId == action.testid);

                    if (labOrder != null)
                    {
                        aFg = fg_MicroRequest;
                    }
                    else
                    {
                        labOrder = m_SendOutOrders.Find(s => s.TestId == action.testid);

                        if (labOrder != null)
                        {
                            aFg = fg_SendOutRequest;
                        }
                    }
                }

                if (action.action == eActions.Add)
                {
                    // An off-tab test is added once. reflexTestList blocks a second add when the
                    // same Add action comes back on a later evaluation.
                    if (labOrder == null)
                    {
                        if (!reflexTestList.Contains(action.testid))
                        {
                            reflexTestList.Add(action.testid);
                            SampleModel.AddOrderToSample(m_Sample, action.testid, m_facility);
                        }
                    }
                    else if (!labOrder.Selected)
                    {
                        // For a tab test not yet selected, the order is added, the entry is marked
                        // selected, every cell showing its code is painted Selected, and an ICD
                        // row is appended. An already-selected tab test is left alone.
                        SampleModel.AddOrderToSample(m_Sample, action.testid, m_facility);

                        labOrder.Selected = true;
                        SetOrderCellStyle(aFg, labOrder.TestCode, csSelected);
                        addICD(action.testid);
                    }
                }
                else if (action.action == eActions.Delete)
                {
                    if (labOrder == null)
                    {
                        // Only off-tab tests that reflex itself added are removed. They stay
                        // tracked if the sample model refuses the removal.
                        if (reflexTestList.Contains(action.testid))
                        {
                            // Do not remove if any orders reference this test
                            if (SampleModel.RemoveOrderFromSample(m_Sample, action.testid))
                            {
                                reflexTestList.Remove(action.testid);
                            }
                        }
                    }
                    else
                    {
                        // Do not remove if any orders reference this test
                        // A tab test is removed only while it is marked selected.
                        if (labOrder.Selected)
                        {
                            // The cell, flag and ICD row change only when the sample model accepts
                            // the removal.
                            if (SampleModel.RemoveOrderFromSample(m_Sample, action.testid))
                            {
                                removeICD(labOrder.TestId.Value);
                                labOrder.Selected = false;
                                SetOrderCellStyle(aFg, labOrder.TestCode, csNotSelected);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every cell in rows and columns from 1 onward, and styles each cell whose text
        /// equals the code. Every copy of a test shown in the grid is repainted. Convert.ToString
        /// turns empty cells into an empty string, so they never match.
        /// </summary>
        private void SetOrderCellStyle(C1.Win.C1FlexGrid.C1FlexGrid fg_, string tsCode_, C1.Win.C1FlexGrid.CellStyle style_)
        {
            for (int nRow = 1; nRow < fg_.Rows.Count; ++nRow)
            {
                for (int nCol = 1; nCol < fg_.Cols.Count; ++nCol)
                {
                    if (Convert.ToString(fg_[nRow, nCol]) == tsCode_)
                    {
                        fg_.SetCellStyle(nRow, nCol, style_);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tab list that contains the test id, checking Lab, then Micro, then Send Out.
        /// It returns null when no tab has it.
        /// </summary>
        private List<LabOrder> FromTestId(int? tsid_)
        {
            LabOrder labOrder = null;

            labOrder = m_LabOrders.Find(s => s.TestId == tsid_);
            if (labOrder != null)
            {
                return m_LabOrders;
            }

            labOrder = m_MicroOrders.Find(s => s.TestId == tsid_);
            if (labOrder != null)
            {
                return m_MicroOrders;
            }

            labOrder = m_SendOutOrders.Find(s => s.TestId == tsid_);
            if (labOrder != null)
            {
                return m_SendOutOrders;
            }

            return null;
        }
        
        /// <summary>
        /// Loads the sample's existing orders into the form state before the first draw. It sets
        /// Selected on matching tab entries, adds an ICD row per such order and fills that row from
        /// the order's ICD list. It ends with SetupLabTestSelections, so the grids are painted from
        /// these flags.
        /// </summary>
        private void populateRequests(SampleDto localSample)
        {
            repeatOff();

            foreach (OrderDto localOrder in localSample.SampleOrders)
            {
                // Orders with status "D" are skipped and stay unselected.
                if (localOrder.o_status != "D")
                {
                    int? testId = localOrder.o_testid;

                    var list = FromTestId(testId);

                    // Orders for tests on no tab are skipped entirely and get no ICD row.
                    if (list != null)
                    {
                        LabOrder labOrder = list.Find(l => l.TestId == testId);
                        labOrder.Selected = true;

                        // Set ICD text
                        OETestDto oeTest = m_OeTests.Find(o => o.xoe_tscode == localOrder.ts_code);
                        // The row must be appended before the codes are copied, because addICDCode
                        // always writes into the last row of the ICD grid.
                        addICD(testId.Value);

                        int col = 0;

                        // col counts the order's ICD entries from 0. addICDCode drops any from the
                        // fifth onward, since the grid has only four ICD columns.
                        foreach (var orderICD in localOrder.ICDlist)
                        {
                            addICDCode(orderICD.icd.icd_code, col );
                            col++;
                        }
                    }
                }
            }

            SetupLabTestSelections();
        }

        /**************************************************************************//**
         * @fn      fg_Request_MouseMove(object sender, MouseEventArgs e)
         * 
         * @brief   Tooltip event handler 
         * 
         *****************************************************************************/
        private void fg_Request_MouseMove(object sender, MouseEventArgs e)
        {
            String strTest;
            C1FlexGrid aFg = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            int nRow = aFg.MouseRow;
            int nCol = aFg.MouseCol;

            // The pointer is over the header or the hidden column, so the tooltip is cleared. The
            // position is still recorded so that entering a real cell later counts as a new cell.
            if (aFg.MouseRow < 1 || aFg.MouseCol < 1)
            {
                TT.RemoveAll();
                TTLastcol = nCol;
                TTLastrow = nRow;
                return;
            }

            // Check if the mouse is on a new cell
            if ((nRow != TTLastrow || nCol != TTLastcol))
            {
                // The tooltip text is the user data that SetupFgTests stored for the cell.
                // Placeholder and empty cells have none.
                strTest = (String)aFg.GetUserData(nRow, nCol);
                TT.SetToolTip(aFg, strTest);
                TTLastcol = nCol;
                TTLastrow = nRow;
            }
        }

        private void repeatOff()
        {
        }

        private void repeatOn()
        {
        }

        /// <summary>
        /// Defines the ICD grid with 12 columns. Column 1 holds o_id, column 2 ts_id, and column 3
        /// the test code. Columns 4-7 are the editable ICD-1 to ICD-4 codes. Columns 8-11 are
        /// hidden and keep, for each of 4-7, the code currently stored on the order, always at
        /// visible column + 4.
        /// </summary>
        private void setupfgTestICD()
        {
            fg_TestICD.Cols.Count = 12;
            fg_TestICD.Rows.Count = 1;

            fg_TestICD.Cols[1].Name = "o_id";
            fg_TestICD.Cols[2].Name = "ts_id";
            fg_TestICD.Cols[3].Name = "Test";
            fg_TestICD.Cols[4].Name = "ICD1";
            fg_TestICD.Cols[5].Name = "ICD2";
            fg_TestICD.Cols[6].Name = "ICD3";
            fg_TestICD.Cols[7].Name = "ICD4";
            // Valid Flags
            fg_TestICD.Cols[8].Name  = "IDC1_C";
            fg_TestICD.Cols[9].Name  = "IDC2_C";
            fg_TestICD.Cols[10].Name = "IDC3_C";
            fg_TestICD.Cols[11].Name = "IDC4_C";

            fg_TestICD.Rows[0][3] = "Test";
            fg_TestICD.Rows[0][4] = "ICD-1";
            fg_TestICD.Rows[0][5] = "ICD-2";
            fg_TestICD.Rows[0][6] = "ICD-3";
            fg_TestICD.Rows[0][7] = "ICD-4";

            // Only the test code and the four ICD columns are shown. The id columns and the
            // stored-code columns stay hidden.
            fg_TestICD.Cols[1].Visible = false;
            fg_TestICD.Cols[2].Visible = false;
            fg_TestICD.Cols[8].Visible = false;
            fg_TestICD.Cols[9].Visible = false;
            fg_TestICD.Cols[10].Visible = false;
            fg_TestICD.Cols[11].Visible = false;

            fg_TestICD.Cols[3].AllowEditing = false;
            fg_TestICD.Cols[3].TextAlign = TextAlignEnum.LeftCenter;

            fg_TestICD.Cols[4].TextAlign = TextAlignEnum.LeftCenter;
            fg_TestICD.Cols[5].TextAlign = TextAlignEnum.LeftCenter;
            fg_TestICD.Cols[6].TextAlign = TextAlignEnum.LeftCenter;
            fg_TestICD.Cols[7].TextAlign = TextAlignEnum.LeftCenter;

            fg_TestICD.KeyActionTab = KeyActionEnum.MoveAcross;
            fg_TestICD.KeyActionEnter = KeyActionEnum.MoveAcross;

            // Columns 0-3 are fixed, so they cannot be edited. Only the ICD columns 4-7 take
            // input, and Tab and Enter move across them.
            fg_TestICD.Cols.Fixed = 4;
            fg_TestICD.AutoResize = true;
        }

        /// <summary>
        /// Runs while a cell editor is open in ICD columns 4-7 of a data row. Delete empties the
        /// editor text. The Control key opens the ICD picker seeded with the editor text, and a
        /// picked code goes into the editor. ValidateEdit then checks and saves that code when the
        /// edit ends.
        /// </summary>
        private void fg_TestICD_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            int nRow = fg_TestICD.Row;
            int nCol = fg_TestICD.Col;

            if (nRow < 1 || nCol < 4 || nCol > 7 || nRow > (fg_TestICD.Rows.Count-1))
            {
                return;
            }

            if ( e.KeyCode == Keys.Delete )
            {
                fg_TestICD.Editor.Text = string.Empty;
                return;
            }

            if (e.KeyCode == Keys.ControlKey)
            {
                CommonLib.ICDSelector f = new CommonLib.ICDSelector(this, fg_TestICD.Editor.Text);
                f.ShowDialog();

                // An empty selection from the picker leaves the editor text unchanged.
                if (f.selectedICD == string.Empty)
                {
                    return;
                }

                fg_TestICD.Editor.Text = f.selectedICD;
            }
        }

        /// <summary>
        /// Runs when no editor is open. The Control key opens the ICD picker seeded with the cell's
        /// value. A picked code is written to the cell and saved through updateICD directly,
        /// because no ValidateEdit follows outside an edit.
        /// </summary>
        private void fg_TestICD_KeyDown(object sender, KeyEventArgs e)
        {
            int nRow = fg_TestICD.Row;
            int nCol = fg_TestICD.Col;

            if (nRow < 1 || nCol < 4 || nCol > 7 || nRow > (fg_TestICD.Rows.Count - 1))
            {
                return;
            }

            if (e.KeyCode == Keys.ControlKey )
            {
                CommonLib.ICDSelector f = new CommonLib.ICDSelector(this, (string)fg_TestICD.Rows[nRow][nCol]);
                f.ShowDialog();

                if ( f.selectedICD == string.Empty )
                {
                    return;
                }

                fg_TestICD.Rows[nRow][nCol] = f.selectedICD;

                updateICD(nRow, nCol, f.selectedICD);
            }
        }

        /// <summary>
        /// Commits an edited ICD cell. An empty value is accepted and removes the code. A non-empty
        /// code must exist according to IcdModel.Exists, otherwise the edit is cancelled and the
        /// cell is not changed.
        /// </summary>
        private void fg_TestICD_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            int nRow = e.Row;
            int nCol = e.Col;

            // Ignore rows without a test
            if (fg_TestICD.Rows[nRow]["ts_id"] == null)
            {
                return;
            }

            string newCode = fg_TestICD.Editor.Text;

            if (newCode != string.Empty)
            {
                if (!IcdModel.Exists(newCode))
                {
                    e.Cancel = true;
                    return;
                }
            }
            updateICD(nRow, nCol, newCode);
        }

        /// <summary>
        /// Replaces the code stored for one ICD cell. The old code, read from the hidden column, is
        /// removed or marked first, then the new code is added if it is not empty. For example,
        /// changing column 5 from "A" to "B" removes or marks "A" based on column 9, adds "B" to
        /// the order and writes "B" into column 9.
        /// </summary>
        private void updateICD(int nRow, int nCol, string code)
        {
            deleteICD(nRow, nCol);
            if (code != string.Empty)
            {
                addNewICD(nRow, nCol, code);
            }
        }

        /// <summary>
        /// Finds the order for the row's test and the ICD entry matching the code in the hidden
        /// column nCol + 4. It returns without change if there is no stored code, no order or no
        /// match.
        /// </summary>
        private void deleteICD(int nRow, int nCol)
        {
            // Nothing to delete
            if (fg_TestICD.Rows[nRow][nCol + 4] == null)
            {
                return;
            }

            // Sample ICD
            OrderDto o = m_Sample.SampleOrders.Find(or => or.o_testid == Convert.ToInt32(fg_TestICD.Rows[nRow]["ts_id"]));
            if (o == null)
            {
                return;
            }

            OrderIcdDto oi = o.ICDlist.Find(ic => ic.icd.icd_code == fg_TestICD.Rows[nRow][nCol + 4].ToString());
            if (oi == null)
            {
                return;
            }

            // An entry still in ADD status is removed from the list outright. Any other entry
            // stays in the list, marked DELETE.
            if (oi.Status == eStatus.ADD)
            {
                o.ICDlist.Remove(oi);
            }
            else
            {
                oi.Status = eStatus.DELETE;
            }
        }


        /// <summary>
        /// Appends a new ICD entry to the order for the row's test, linked by the order's o_id. It
        /// then records the code in the hidden column, so a later edit of this cell can find and
        /// remove it. It does nothing if the sample has no order for the test.
        /// </summary>
        private void addNewICD(int nRow, int nCol, string code)
        {
            OrderDto o = m_Sample.SampleOrders.Find(or => or.o_testid == Convert.ToInt32(fg_TestICD.Rows[nRow]["ts_id"]));
            if (o == null)
            {
                return;
            }

            IcdDto icd = IcdModel.FromCode(code);
            OrderIcdDto oi = new OrderIcdDto
            {
                x_oid = o.o_id,
                x_icd = icd.icd_code,
                icd = icd
            };

            o.ICDlist.Add(oi);
            fg_TestICD.Rows[nRow][nCol + 4] = code;
        }

        /// <summary>
        /// Appends an ICD row for the test at the bottom of the grid. The row carries its ts_id and
        /// test code, and its ICD cells start empty. populateRequests depends on the new row being
        /// last.
        /// </summary>
        private void addICD(int testId)
        {
            // add to fg_TestICD
            fg_TestICD.Rows.Add();

            fg_TestICD.Rows[fg_TestICD.Rows.Count - 1]["ts_id"] = testId;
            fg_TestICD.Rows[fg_TestICD.Rows.Count - 1]["Test"]   = TestModel.FromTid(testId, false).ts_code;
            fg_TestICD.AutoSizeCols();
        }

        /// <summary>
        /// Copies an existing order ICD code into the last row. Index 0-3 maps to visible columns
        /// 4-7 and hidden stored-code columns 8-11, so deleteICD can later find the code on the
        /// order. An index above 3 is ignored.
        /// </summary>
        private void addICDCode(string code, int col)
        {
            if (col > 3)
            {
                return;
            }
            fg_TestICD.Rows[fg_TestICD.Rows.Count - 1][col + 4] = code;
            fg_TestICD.Rows[fg_TestICD.Rows.Count - 1][col + 8] = code;
        }

        private void removeICD(int testId)
        {
            // Searches column 2 (ts_id) from row 1 without wrapping. Only the first row found for
            // the test is removed; a result below 1 means there is no such row.
            int r = fg_TestICD.FindRow(testId, 1, 2, false);

            if (r < 1)
            {
                return;
            }

            fg_TestICD.Rows.Remove(r);
            fg_TestICD.AutoSizeCols();
        }

        private void setupSampleICD()
        {
        }

        /************************event processing routines*************************/
        private void tb_LabFilter_TextChanged(object sender, EventArgs e)
        {
            // Any change to the filter text rebuilds all three grids. Clearing the box restores
            // the stored layout.
            if (string.IsNullOrEmpty(tb_LabFilter.Text))
            {
                m_LabOrdersFilter = string.Empty;
            }
            else
            {
                m_LabOrdersFilter = tb_LabFilter.Text;
            }
            SetupLabTestSelections();
        }

        private void tb_MicroFilter_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text is kept as entered; SetupFgTests treats it as no filter.
            m_MicroOrdersFilter = tb_MicroFilter.Text;
            SetupLabTestSelections();
        }

        private void tb_SendOutFilter_TextChanged(object sender, EventArgs e)
        {
            m_SendOutOrdersFilter = tb_SendOutFilter.Text;
            SetupLabTestSelections();
        }

        private void pb_Clear_Click(object sender, EventArgs e)
        {
            // Setting the text fires tb_LabFilter_TextChanged, which clears the Lab filter and
            // redraws. Only the Lab tab has this clear button.
            tb_LabFilter.Text = string.Empty;
        }

        /// <summary>
        /// Runs the business rules on the patient, visit and sample. It then marks the sample SAVE,
        /// writes it through SampleModel.InsertOrUpdate and closes the dialog. Order and ICD
        /// changes made while the form was open go to storage only through this path.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var aoes = BusinessRules.ApplyBusinessRules(m_Patient, m_Visit, m_Sample);
            var count = aoes.Count;

            m_Sample.Status = eStatus.SAVE;

            SampleModel.InsertOrUpdate(m_Sample);
            Close();
        }

        /// <summary>
        /// Closes without writing. Changes already made in memory to the passed-in sample stay on
        /// that object.
        /// </summary>
        private void cancelF11ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the components container, which owns the tooltip, before the base form disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. It wires the Load handler, the three filter
        /// TextChanged handlers, the ICD grid key and validation handlers, the clear button, and
        /// Save (F10) and Cancel (F11). The request grids' mouse handlers are attached in
        /// SetupFgTests instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dAddTestRequest));
            this.Tab_Control = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
            this.tab_LabOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.fg_LabRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_meds_icd = new System.Windows.Forms.Button();
            this.tb_LabFilter = new System.Windows.Forms.TextBox();
            this.tab_MicroOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tb_MicroFilter = new System.Windows.Forms.TextBox();
            this.fg_MicroRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_SendOutOrder = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tb_SendOutFilter = new System.Windows.Forms.TextBox();
            this.fg_SendOutRequest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_icdTest = new System.Windows.Forms.GroupBox();
            this.fg_TestICD = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.pb_Clear = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_Patient = new System.Windows.Forms.TextBox();
            this.tb_Sample = new System.Windows.Forms.TextBox();
            this.tb_Container = new System.Windows.Forms.TextBox();
            this.cancelF11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).BeginInit();
            this.Tab_Control.SuspendLayout();
            this.tab_LabOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).BeginInit();
            this.tab_MicroOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroRequest)).BeginInit();
            this.tab_SendOutOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutRequest)).BeginInit();
            this.gb_icdTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestICD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Clear)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tab_Control
            // 
            this.Tab_Control.ActiveTabColor = System.Drawing.Color.Teal;
            this.Tab_Control.ActiveTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.Tab_Control.BeforeTouchSize = new System.Drawing.Size(542, 366);
            this.Tab_Control.Controls.Add(this.tab_LabOrder);
            this.Tab_Control.Controls.Add(this.tab_MicroOrder);
            this.Tab_Control.Controls.Add(this.tab_SendOutOrder);
            this.Tab_Control.Location = new System.Drawing.Point(17, 122);
            this.Tab_Control.Name = "Tab_Control";
            this.Tab_Control.Size = new System.Drawing.Size(542, 366);
            this.Tab_Control.TabIndex = 120;
            this.Tab_Control.ThemeStyle.PrimitiveButtonStyle.DisabledNextPageImage = null;
            // 
            // tab_LabOrder
            // 
            this.tab_LabOrder.Controls.Add(this.pb_Clear);
            this.tab_LabOrder.Controls.Add(this.fg_LabRequest);
            this.tab_LabOrder.Controls.Add(this.btn_meds_icd);
            this.tab_LabOrder.Controls.Add(this.tb_LabFilter);
            this.tab_LabOrder.Image = null;
            this.tab_LabOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_LabOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_LabOrder.Name = "tab_LabOrder";
            this.tab_LabOrder.ShowCloseButton = true;
            this.tab_LabOrder.Size = new System.Drawing.Size(539, 339);
            this.tab_LabOrder.TabIndex = 1;
            this.tab_LabOrder.Text = "Lab Order";
            this.tab_LabOrder.ThemesEnabled = false;
            // 
            // fg_LabRequest
            // 
            this.fg_LabRequest.ColumnInfo = "10,1,0,0,0,100,Columns:0{Visible:False;}\t1{Style:\"Font:Verdana, 7pt;\";}\t";
            this.fg_LabRequest.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_LabRequest.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.fg_LabRequest.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_LabRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_LabRequest.Name = "fg_LabRequest";
            this.fg_LabRequest.Rows.DefaultSize = 20;
            this.fg_LabRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_LabRequest.StyleInfo = resources.GetString("fg_LabRequest.StyleInfo");
            this.fg_LabRequest.TabIndex = 74;
            // 
            // btn_meds_icd
            // 
            this.btn_meds_icd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_meds_icd.Location = new System.Drawing.Point(792, 3);
            this.btn_meds_icd.Name = "btn_meds_icd";
            this.btn_meds_icd.Size = new System.Drawing.Size(161, 23);
            this.btn_meds_icd.TabIndex = 116;
            this.btn_meds_icd.Text = "button1";
            this.btn_meds_icd.UseVisualStyleBackColor = true;
            // 
            // tb_LabFilter
            // 
            this.tb_LabFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_LabFilter.Name = "tb_LabFilter";
            this.tb_LabFilter.Size = new System.Drawing.Size(222, 20);
            this.tb_LabFilter.TabIndex = 117;
            this.tb_LabFilter.TextChanged += new System.EventHandler(this.tb_LabFilter_TextChanged);
            // 
            // tab_MicroOrder
            // 
            this.tab_MicroOrder.Controls.Add(this.tb_MicroFilter);
            this.tab_MicroOrder.Controls.Add(this.fg_MicroRequest);
            this.tab_MicroOrder.Image = null;
            this.tab_MicroOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_MicroOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_MicroOrder.Name = "tab_MicroOrder";
            this.tab_MicroOrder.ShowCloseButton = true;
            this.tab_MicroOrder.Size = new System.Drawing.Size(539, 339);
            this.tab_MicroOrder.TabIndex = 2;
            this.tab_MicroOrder.Text = "Micro";
            this.tab_MicroOrder.ThemesEnabled = false;
            // 
            // tb_MicroFilter
            // 
            this.tb_MicroFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_MicroFilter.Name = "tb_MicroFilter";
            this.tb_MicroFilter.Size = new System.Drawing.Size(134, 20);
            this.tb_MicroFilter.TabIndex = 118;
            this.tb_MicroFilter.TextChanged += new System.EventHandler(this.tb_MicroFilter_TextChanged);
            // 
            // fg_MicroRequest
            // 
            this.fg_MicroRequest.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_MicroRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_MicroRequest.Name = "fg_MicroRequest";
            this.fg_MicroRequest.Rows.DefaultSize = 19;
            this.fg_MicroRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_MicroRequest.TabIndex = 0;
            // 
            // tab_SendOutOrder
            // 
            this.tab_SendOutOrder.Controls.Add(this.tb_SendOutFilter);
            this.tab_SendOutOrder.Controls.Add(this.fg_SendOutRequest);
            this.tab_SendOutOrder.Image = null;
            this.tab_SendOutOrder.ImageSize = new System.Drawing.Size(16, 16);
            this.tab_SendOutOrder.Location = new System.Drawing.Point(1, 25);
            this.tab_SendOutOrder.Name = "tab_SendOutOrder";
            this.tab_SendOutOrder.ShowCloseButton = true;
            this.tab_SendOutOrder.Size = new System.Drawing.Size(539, 339);
            this.tab_SendOutOrder.TabIndex = 3;
            this.tab_SendOutOrder.Text = "Send Out";
            this.tab_SendOutOrder.ThemesEnabled = false;
            // 
            // tb_SendOutFilter
            // 
            this.tb_SendOutFilter.Location = new System.Drawing.Point(42, 6);
            this.tb_SendOutFilter.Name = "tb_SendOutFilter";
            this.tb_SendOutFilter.Size = new System.Drawing.Size(134, 20);
            this.tb_SendOutFilter.TabIndex = 119;
            this.tb_SendOutFilter.TextChanged += new System.EventHandler(this.tb_SendOutFilter_TextChanged);
            // 
            // fg_SendOutRequest
            // 
            this.fg_SendOutRequest.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_SendOutRequest.Location = new System.Drawing.Point(3, 30);
            this.fg_SendOutRequest.Name = "fg_SendOutRequest";
            this.fg_SendOutRequest.Rows.DefaultSize = 19;
            this.fg_SendOutRequest.Size = new System.Drawing.Size(533, 294);
            this.fg_SendOutRequest.TabIndex = 0;
            // 
            // gb_icdTest
            // 
            this.gb_icdTest.Controls.Add(this.fg_TestICD);
            this.gb_icdTest.Location = new System.Drawing.Point(569, 147);
            this.gb_icdTest.Name = "gb_icdTest";
            this.gb_icdTest.Size = new System.Drawing.Size(235, 283);
            this.gb_icdTest.TabIndex = 121;
            this.gb_icdTest.TabStop = false;
            this.gb_icdTest.Text = "Diagnostic Codes";
            // 
            // fg_TestICD
            // 
            this.fg_TestICD.ColumnInfo = "10,1,0,0,0,85,Columns:0{Visible:False;}\t";
            this.fg_TestICD.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Heavy;
            this.fg_TestICD.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            this.fg_TestICD.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_TestICD.Location = new System.Drawing.Point(2, 19);
            this.fg_TestICD.Name = "fg_TestICD";
            this.fg_TestICD.Rows.DefaultSize = 17;
            this.fg_TestICD.Size = new System.Drawing.Size(227, 305);
            this.fg_TestICD.StyleInfo = resources.GetString("fg_TestICD.StyleInfo");
            this.fg_TestICD.TabIndex = 75;
            this.fg_TestICD.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.fg_TestICD_KeyDownEdit);
            this.fg_TestICD.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_TestICD_ValidateEdit);
            this.fg_TestICD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_TestICD_KeyDown);
            // 
            // pb_Clear
            // 
            this.pb_Clear.BackColor = System.Drawing.Color.Transparent;
            this.pb_Clear.BackgroundImage = global::xLab.Properties.Resources._2010ButtonCloseH;
            this.pb_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_Clear.Location = new System.Drawing.Point(264, 6);
            this.pb_Clear.Name = "pb_Clear";
            this.pb_Clear.Size = new System.Drawing.Size(20, 20);
            this.pb_Clear.TabIndex = 130;
            this.pb_Clear.TabStop = false;
            this.pb_Clear.Click += new System.EventHandler(this.pb_Clear_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.cancelF11ToolStripMenuItem,
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(355, 24);
            this.menuStrip1.TabIndex = 122;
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
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tb_Container);
            this.groupBox1.Controls.Add(this.tb_Sample);
            this.groupBox1.Controls.Add(this.tb_Patient);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(17, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(793, 66);
            this.groupBox1.TabIndex = 123;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tests to add to sample";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Patient";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(358, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Sample";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(562, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Container";
            // 
            // tb_Patient
            // 
            this.tb_Patient.Location = new System.Drawing.Point(64, 23);
            this.tb_Patient.Name = "tb_Patient";
            this.tb_Patient.Size = new System.Drawing.Size(267, 20);
            this.tb_Patient.TabIndex = 3;
            // 
            // tb_Sample
            // 
            this.tb_Sample.Location = new System.Drawing.Point(406, 23);
            this.tb_Sample.Name = "tb_Sample";
            this.tb_Sample.Size = new System.Drawing.Size(100, 20);
            this.tb_Sample.TabIndex = 4;
            // 
            // tb_Container
            // 
            this.tb_Container.Location = new System.Drawing.Point(620, 23);
            this.tb_Container.Name = "tb_Container";
            this.tb_Container.Size = new System.Drawing.Size(100, 20);
            this.tb_Container.TabIndex = 5;
            // 
            // cancelF11ToolStripMenuItem
            // 
            this.cancelF11ToolStripMenuItem.Name = "cancelF11ToolStripMenuItem";
            this.cancelF11ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.cancelF11ToolStripMenuItem.Size = new System.Drawing.Size(84, 20);
            this.cancelF11ToolStripMenuItem.Text = "Cancel (F11)";
            this.cancelF11ToolStripMenuItem.Click += new System.EventHandler(this.cancelF11ToolStripMenuItem_Click);
            // 
            // dAddTestRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(827, 501);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gb_icdTest);
            this.Controls.Add(this.Tab_Control);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dAddTestRequest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dAddTestRequest";
            this.Load += new System.EventHandler(this.dAddTestRequest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).EndInit();
            this.Tab_Control.ResumeLayout(false);
            this.tab_LabOrder.ResumeLayout(false);
            this.tab_LabOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LabRequest)).EndInit();
            this.tab_MicroOrder.ResumeLayout(false);
            this.tab_MicroOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MicroRequest)).EndInit();
            this.tab_SendOutOrder.ResumeLayout(false);
            this.tab_SendOutOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SendOutRequest)).EndInit();
            this.gb_icdTest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestICD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Clear)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
