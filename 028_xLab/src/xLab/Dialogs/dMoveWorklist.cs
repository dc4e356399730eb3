/*
 * Runs a borderless dialog that moves selected cups from one source workstation to a chosen
 * destination workstation. When it is shown, it fills a grid with one row per cup from the
 * supplied list and wires the destination combo. Picking a destination builds a
 * source-to-alternate test map and may open dAlternateTest when the destination does not run every
 * source test. Move then locks and reads each selected cup's patient, rewrites the cup, its tests,
 * results, container and sample (moving tests as-is or swapping in alternate orders), saves the
 * sample and releases the lock. Progress and skip messages go to rtb_Errors through m_LogP.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1SuperTooltip;
using LoggingAndProgress;
using ManagerTextStyle;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using xLab.Enums;
using xWidgets;
namespace xLab.Dialogs
{
    /// <summary>
    /// The dialog keeps the cup list and source workstation from its constructor, and the
    /// destination and test map from the combo handler; btn_Move_Click reads all four.
    /// </summary>
    public class dMoveWorklist : Form
    {
        /// <summary>
        /// Cups offered for moving; CreateFG builds grid rows from it and btn_Move_Click walks it
        /// again to find the selected cups by cup_idx.
        /// </summary>
        List<MoveWorkStation> list;
        /// <summary>
        /// One entry per test of the source workstation, rebuilt on each destination change;
        /// btn_Move_Click looks entries up by SrcTest.ts_id for each cup test.
        /// </summary>
        List<AltTests> m_AltTests = new List<AltTests>();
        private WorkstationDto m_SourceWorkstation;
        /// <summary>
        /// Set by the combo handler, or cleared to null when the combo reports -2.
        /// </summary>
        private WorkstationDto m_DestinationWorkstation;

        public dMoveWorklist(List<MoveWorkStation> list_, WorkstationDto sourceWs_)
        {
            InitializeComponent();
            list = list_;
            m_SourceWorkstation = sourceWs_;
        }
        private ManagerTextStyle.TextStyleManager tsm;
        private LoggingAndProgress.LogProg m_LogP = new LoggingAndProgress.LogProg();
        /// <summary>
        /// Hides the grid, buttons and log box until a destination is picked, then builds the grid
        /// and the log output.
        /// </summary>
        private void dMoveWorklist_Shown(object sender, EventArgs e)
        {

            fg_ReDownload.Visible = false;
            btn_SelectAll.Visible = false;
            btn_DeselectAll.Visible = false;
            btn_Move.Visible = false;
            btn_Done.Visible = false;
            rtb_Errors.Visible = false;

            FlexGridHelper.Initialize();
            FlexGridHelper.SetFgStyles(fg_ReDownload);

            //setup draw mode to owner drawn
            fg_ReDownload.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // Needed so the Tests column can be painted as formatted text by
            // fg_ReDownload_OwnerDrawCell.
            fg_ReDownload.OwnerDrawCell += fg_ReDownload_OwnerDrawCell;

            lbl_MoveMsg.Text = "Move Cups from Workstation: " + m_SourceWorkstation.Name;
            // The handler is detached while the combo is filled, so any selection change raised
            // during filling does not run it, and is attached again afterwards.
            gcb_DestinationWorkstation.SelectedIndexChanged-= Gcb_DestinationWorkstation_SelectedIndexChanged;
            ModelBs.SetComboEx(gcb_DestinationWorkstation, WorkstationModel.MakeCbOptions(),
                System.Windows.Forms.AutoCompleteMode.SuggestAppend);
            gcb_DestinationWorkstation.SelectedIndexChanged += Gcb_DestinationWorkstation_SelectedIndexChanged;

            CreateFG();

            tsm = new TextStyleManager(rtb_Errors);
            m_LogP = new LoggingAndProgress.LogProg();
            // Progress messages from btn_Move_Click are written to rtb_Errors through this logger.
            m_LogP.rtb_Progress = rtb_Errors;
        }

        /// <summary>
        /// Reads the chosen destination and rebuilds m_AltTests: a source test the destination runs
        /// maps to itself, while one it does not run gets only SrcTest and needs an alternate. For
        /// example, if the source runs tests A and B and the destination runs only A, the list
        /// holds {A to A} and {B to unset} and dAlternateTest is opened.
        /// </summary>
        private void Gcb_DestinationWorkstation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On -2 the destination is cleared and the grid and buttons keep their current
            // visibility.
            if (gcb_DestinationWorkstation.GetSelected() == -2)
            {
                m_DestinationWorkstation = null;
                return;
            }
            m_DestinationWorkstation = WorkstationModel.ReadWorkstation(gcb_DestinationWorkstation.GetSelected());

            // Cleared before the loop so entries from an earlier destination do not remain when
            // the user changes the choice.
            m_AltTests.Clear();
            bool needAlt = false;
            foreach (var test in m_SourceWorkstation.testlist)
            {
                if (!WorkstationModel.WorkListRunsTest(m_DestinationWorkstation, test.TestId))
                {

                    needAlt = true;
                    m_AltTests.Add(new AltTests{SrcTest=TestModel.FromTid(test.TestId)});
                }
                else
                {
                    m_AltTests.Add(new AltTests { AltTest = TestModel.FromTid(test.TestId), SrcTest = TestModel.FromTid(test.TestId) });
                }
            }
            if (needAlt)
            {
                // The dialog gets the same m_AltTests list and the destination; its AltTestlist is
                // checked after it closes.
                dAlternateTest dialog = new dAlternateTest(m_AltTests, m_DestinationWorkstation);
                dialog.ShowDialog();

                // An empty AltTestlist hides the grid and move buttons and returns, so Move cannot
                // be pressed without alternates.
                if(dialog.AltTestlist.Count == 0)
                {
                    MessageBox.Show("You must select alternate tests", "WARNING");
                    fg_ReDownload.Visible = false;
                    btn_SelectAll.Visible = false;
                    btn_DeselectAll.Visible = false;
                    btn_Move.Visible = false;
                    return;
                }
            }


            // Reached when every test maps directly or alternates were returned; shows both names
            // and reveals the grid, buttons and a cleared log.
            lbl_MoveMsg.Text = "Move Cups from Workstation: " + m_SourceWorkstation.Name + " To: Workstation " + m_DestinationWorkstation.Name;

            fg_ReDownload.Visible = true;
            btn_SelectAll.Visible = true;
            btn_DeselectAll.Visible = true;
            btn_Move.Visible = true;
            rtb_Errors.Clear();
            rtb_Errors.Visible = true;

        }

        /// <summary>
        /// Rebuilds the grid: row 0 is the header, and each item in list adds one data row below
        /// it.
        /// </summary>
        private void CreateFG()
        {
            // Setting Rows.Count to 1 leaves only the header row, so calling this again does not
            // keep old cup rows.
            fg_ReDownload.Rows.Count = 1;
            fg_ReDownload.Cols.Count = 11;

            fg_ReDownload.Cols[0].Name = "cup_idx";
            fg_ReDownload.Cols[1].Name = "cup_sid";
            fg_ReDownload.Cols[2].Name = "Select";
            fg_ReDownload.Cols[3].Name = "Accession";
            fg_ReDownload.Cols[4].Name = "MRN";
            fg_ReDownload.Cols[5].Name = "Patient";
            fg_ReDownload.Cols[6].Name = "DOB";
            fg_ReDownload.Cols[7].Name = "Sex";
            fg_ReDownload.Cols[8].Name = "Collected";
            fg_ReDownload.Cols[9].Name = "ContaineriD";
            fg_ReDownload.Cols[10].Name = "Tests";


            fg_ReDownload.Rows[0]["Select"] = "Select";
            fg_ReDownload.Rows[0]["Accession"] = "Accession";
            fg_ReDownload.Rows[0]["MRN"] = "MRN";
            fg_ReDownload.Rows[0]["Patient"] = "Patient";
            fg_ReDownload.Rows[0]["DOB"] = "DOB";
            fg_ReDownload.Rows[0]["Sex"] = "Sex";
            fg_ReDownload.Rows[0]["Collected"] = "Collected";
            fg_ReDownload.Rows[0]["ContainerId"] = "Container ID";
            fg_ReDownload.Rows[0]["Tests"] = "Tests";

            // A bool column makes the Select cells checkboxes, and btn_Move_Click casts them back
            // to bool.
            fg_ReDownload.Cols[2].DataType = typeof(bool);

            // cup_idx and cup_sid stay hidden but are read back by btn_Move_Click to find and lock
            // each selected cup.
            fg_ReDownload.Cols[0].Visible = false;
            fg_ReDownload.Cols[1].Visible = false;


            // Each Rows.Add appends at the end, so Rows.Count - 1 is the new row; the first cup
            // makes Count 2 and fills row 1.
            foreach (var item in list)
            {
                fg_ReDownload.Rows.Add();

                // Every row starts unchecked, which keeps the (bool) cast in btn_Move_Click valid
                // for all data rows.
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Select"] = false;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["cup_idx"] = item.cup_idx;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["cup_sid"] = item.cup_sid;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Accession"] = item.Accession;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["MRN"] = item.Mrn;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Patient"] = item.Patient;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["DOB"] = item.DOB;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Sex"] = item.Sex;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Collected"] = item.Collected;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["ContainerId"] = item.ContainerId;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Tests"] = item.Tests;
            }

            fg_ReDownload.ExtendLastCol = true;
            fg_ReDownload.AllowAddNew = false;
            fg_ReDownload.AllowDelete = false;
            fg_ReDownload.AllowDelete = false;
            fg_ReDownload.AutoSizeCols();
        }

        /// <summary>
        /// One label is reused to render every Tests cell, its Text being replaced before each
        /// draw.
        /// </summary>
        private C1.Win.C1SuperTooltip.C1SuperLabel _html = new C1.Win.C1SuperTooltip.C1SuperLabel();
        /// <summary>
        /// Draws only data cells of the Tests column, rendering the cell's display text through
        /// _html; all other cells use the grid's normal drawing.
        /// </summary>
        private void fg_ReDownload_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (fg_ReDownload.Cols[e.Col].Name == "Tests" && e.Row > 0)
            {
                // A zero-width or zero-height cell is not rendered, but Handled is still set so
                // default drawing is skipped for it.
                if (e.Bounds.Width > 0 && e.Bounds.Height > 0)
                {
                    _html.Text = fg_ReDownload.GetDataDisplay(e.Row, e.Col);
                    _html.DrawToGraphics(e.Graphics, e.Bounds);
                }
                e.Handled = true;
            }
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Moves every checked cup to the combo's destination, one patient lock, edit, save and
        /// unlock per cup.
        /// </summary>
        private void btn_Move_Click(object sender, EventArgs e)
        {
            // With no destination (-2) nothing happens and buttons stay enabled.
            if (gcb_DestinationWorkstation.GetSelected() == -2)
            {
                return;
            }

            //disable buttons til we are 
            btn_Move.Enabled = false;
            btn_Done.Enabled = false;
            btn_Cancel.Enabled = false;
            rtb_Errors.Clear();

            // This local list of checked cup_idx values hides the list field, so the loop below
            // reaches the cups through this.list.
            var list = new List<int>();
            // Starts at 1 to skip the header row.
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
            {
                if ((bool)fg_ReDownload.Rows[i]["Select"])
                {
                    list.Add((int)fg_ReDownload.Rows[i]["cup_idx"]);
                }
            }
            // With no checks only Move is re-enabled; Done and Cancel stay disabled as set above.
            if (list.Count == 0)
            {
                MessageBox.Show("You have not selected any cups to move");
                btn_Move.Enabled = true;
                return;
            }

            string lockedBy = string.Empty;
            WorkstationDto Destination = WorkstationModel.ReadWorkstation(gcb_DestinationWorkstation.GetSelected());
            foreach (var cup in
                this.list)
            {
                if (list.Contains(cup.cup_idx))
                {
                    LockingDto lockdto;
                    PatientDto p;
                    // Cups whose patient record cannot be locked for writing are skipped and
                    // reported instead of changed.
                    if (PatientModel.LockAndRead(cup.cup_sid, LockType.UserWrite,
                   UserModel.FromId(QSCommonEnv.mUID),
                   ePatientRead.LockSampleRead,
                   eModelFlags.Read | eModelFlags.LockRead | eModelFlags.FollowChildren, out lockdto, out p))
                    {
                        // Only the first visit's first sample is edited, and the cup is found in
                        // its cuplist by cup_idx.
                        SampleDto s = p.Visits[0].Samples[0];
                        var oCup = s.cuplist.Find(c => c.cup_idx == cup.cup_idx);
                        m_LogP.rtbAdd("Moving Cup " + oCup.cup_id + " from " + m_SourceWorkstation.Name + " to " + m_DestinationWorkstation.Name);

                        //change the cup WS of the moved cup, as well as status and facility
                        int numT = oCup.ctlist.Count;
                        // Each test on the cup is handled through its m_AltTests entry; the move
                        // details depend on whether SrcTest and AltTest compare equal.
                        for (int c = 0; c < numT; c++)
                        {
                            AltTests altTests = m_AltTests.Find(t => t.SrcTest.ts_id == oCup.ctlist[c].ct_tsid);
                            // Same-test branch: the cup, its container, the cup test and every cup
                            // result of that test are pointed at the destination, with download
                            // dates reset to DateTime.MinValue and rows marked Replace.
                            if (altTests.SrcTest == altTests.AltTest) //don't need to mess with anything
                            {
                                oCup.cup_wid = Destination.Id;
                                oCup.cup_instrument = Destination.InstrumentId;
                                oCup.container.facility = Destination.WsFacility;
                                oCup.container.Status = eStatus.Replace;
                                oCup.Status = eStatus.Replace;
                                var ctTest = oCup.ctlist.Find(ct => ct.ct_tsid == altTests.SrcTest.ts_id.Value);
                                ctTest.ct_wid = Destination.Id;
                                ctTest.ct_dtdwn = DateTime.MinValue;
                                ctTest.Status = eStatus.Replace;
                                foreach (var resultDto in oCup.crlist.FindAll(cr => cr.cr_ctest == ctTest.ct_tsid))
                                {
                                    resultDto.cr_wid = Destination.Id;
                                    resultDto.cr_dtdwn = DateTime.MinValue;
                                    resultDto.Status = eStatus.Replace;
                                }

                                // The sample's own container entry with the same cont_idx also
                                // gets the destination facility, when one is found.
                                var oContainer = s.containerList.Find(c2 => c2.cont_idx == oCup.container.cont_idx);
                                if (oContainer != null)
                                {
                                    oContainer.facility = Destination.WsFacility;
                                    oContainer.Status = eStatus.Replace;
                                }

                                s.Status = eStatus.Replace;
                            }
                            else // we need to rerun a new test, as well as remove the old
                            {
                                oCup.cup_wid = Destination.Id;
                                oCup.cup_instrument = Destination.InstrumentId;
                                oCup.container.facility = Destination.WsFacility;
                                oCup.container.Status = eStatus.Replace;
                                oCup.Status = eStatus.Replace;
                                var oContainer = s.containerList.Find(c2 => c2.cont_idx == oCup.container.cont_idx);
                                if (oContainer != null)
                                {
                                    oContainer.facility = Destination.WsFacility;
                                    oContainer.Status = eStatus.Replace;
                                }

                                s.Status = eStatus.Replace;

                                //
                                //the Destination test will be tha alternate test!
                                //
                                var oOrder = s.SampleOrders.Find(o => o.o_testid == altTests.SrcTest.ts_id.Value);

                                // Each result attached to the source order is marked deleted
                                // ("D").
                                foreach (var r in oOrder.Results)
                                {
                                    r.r_status = "D";
                                    r.Status = eStatus.Replace;
                                }

                                var ctTest = oCup.ctlist.Find(ct => ct.ct_tsid == altTests.SrcTest.ts_id.Value);
                                // The source cup test and its cup results get Delete status, so
                                // InsertOrUpdate can remove them.
                                ctTest.Status = eStatus.Delete;
                                foreach (var resultDto in oCup.crlist.FindAll(cr => cr.cr_ctest == ctTest.ct_tsid))
                                {
                                    resultDto.Status = eStatus.Delete;
                                }

                                //the oResult that has a value of 1 for r_tests can now be deleted
                                //all the rest should have a count decrement
                                foreach (var res in oOrder.Results)
                                {
                                    //decrement the table and the Result
                                    foreach (var osr in s.resultList.FindAll(r => r.r_rsid == res.r_rsid))
                                    {
                                        // A result already at "R" is set to "D" directly without
                                        // touching its count.
                                        if (osr.r_status == "R")
                                        {
                                            osr.r_status = "D";
                                        }
                                        else
                                        {

                                            osr.r_ctests = osr.r_ctests - 1;
                                            if (osr.r_ctests < 1)
                                            {
                                                osr.r_status = "D";
                                            }

                                            // Keeps the order's result count equal to the sample
                                            // result just changed.
                                            res.r_ctests = osr.r_ctests;

                                        }

                                        osr.Status = eStatus.Replace;
                                    }
                                }

                                // The new order copies collection, ordering, priority, container
                                // and sample type fields from the retired order but uses AltTest's
                                // id, code and name.
                                OrderModel op = new OrderModel();
                                op.Dto = new OrderDto();
                                op.Dto.o_testid = altTests.AltTest.ts_id;
                                op.Dto.o_status = oOrder.o_status;
                                op.Dto.o_dtcollected = oOrder.o_dtcollected;
                                op.Dto.o_collectedby = oOrder.o_collectedby;
                                op.Dto.o_collected = oOrder.o_collected;
                                op.Dto.o_dtordered = oOrder.o_dtordered;
                                op.Dto.o_orderedby = oOrder.o_orderedby;
                                op.Dto.o_placer = oOrder.o_placer;
                                op.Dto.o_priority = oOrder.o_priority;
                                op.Dto.o_containerid = oOrder.o_containerid;
                                op.Dto.SampleType = oOrder.SampleType;
                                op.Dto.SampleTypeId = oOrder.SampleTypeId;
                                op.Dto.ts_code = altTests.AltTest.ts_code;
                                op.Dto.ts_name = altTests.AltTest.ts_name;
                                op.Dto.o_sid = s.s_id;
                                op.Dto.o_vid = s.s_visit;

                                s.SampleOrders.Add(op.Dto);

                                //add the test to the cup
                                var ctst = oCup.ctlist.Find(ctt => ctt.ct_tsid == altTests.AltTest.ts_id.Value);
                                if (ctst == null)
                                {
                                    ctst = new CtestsDto();
                                    ctst.ct_tsid = altTests.AltTest.ts_id;
                                    ctst.ct_cup = oCup.cup_idx;
                                    ctst.ct_status = oOrder.o_status;
                                    ctst.ct_wid = this.m_DestinationWorkstation.Id;
                                    ctst.ct_dtdwn = DateTime.MinValue;
                                    ctst.Status = eStatus.Add;
                                    oCup.ctlist.Add(ctst);
                                }

                                //add the results to the cup and the samples and to the order
                                foreach (var resId in TestModel.readAllResultsForTest(altTests.AltTest.ts_id))
                                {
                                    ResultsDto res = TestModel.FromRid(resId.rs_id);

                                    // Only sample results not marked "D" are reused, so results
                                    // retired above are not revived.
                                    var oderSample = s.resultList.FindAll(dr => dr.r_rsid == resId.rs_id && dr.r_status != "D");
                                    DResultDto oSampleResult = null;

                                    // With no active match a new sample result is created with
                                    // r_ctests 1 and added to both the sample and the new order.
                                    if (oderSample.Count == 0)
                                    {
                                        oSampleResult = new DResultDto();
                                        oSampleResult.r_rsid = resId.rs_id;
                                        oSampleResult.r_status = oOrder.o_status;
                                        oSampleResult.r_sid = s.s_id;
                                        oSampleResult.r_units = res.rs_units;
                                        oSampleResult.r_type = (ResultTypes)res.rs_type.Value;
                                        oSampleResult.r_resultrequired = res.rs_resultrequired;
                                        oSampleResult.r_ctests = 1;
                                        oSampleResult.dtoResult = resId;
                                        oSampleResult.rs_name = resId.rs_name;
                                        oSampleResult.rs_code = resId.rs_code;
                                        oSampleResult.rs_dp = resId.rs_dp;
                                        oSampleResult.Status = eStatus.Add;
                                        s.resultList.Add(oSampleResult);
                                        op.Dto.Results.Add(oSampleResult);
                                    }
                                    else
                                    {
                                        foreach (var dResult in oderSample)
                                        {
                                            // An active match is shared by one more test, so 1
                                            // becomes 2; only Unchanged rows become Replace, so a
                                            // row added earlier in this move keeps Add.
                                            dResult.r_ctests = dResult.r_ctests + 1;
                                            if (dResult.Status == eStatus.Unchanged)
                                            {
                                                dResult.Status = eStatus.Replace;
                                            }
                                        }
                                        // The new order links to the first matching sample result.
                                        op.Dto.Results.Add(oderSample[0]);
                                    }

                                    var oc2Result = new CresultsDto();
                                    oc2Result.cr_cup = oCup.cup_idx;
                                    oc2Result.cr_rstatus = oOrder.o_status;
                                    oc2Result.cr_ctest = altTests.AltTest.ts_id;
                                    oc2Result.cr_rsid = resId.rs_id;
                                    oc2Result.cr_wid = this.m_DestinationWorkstation.Id;
                                   oc2Result.cr_dtdwn = DateTime.MinValue;
                                    oc2Result.Status = eStatus.Add;

                                    oCup.crlist.Add(oc2Result);
                                }

                                // The retired order is set to "D" last, after its fields were
                                // copied into the new order above.
                                oOrder.o_status = "D";
                                oOrder.Status = eStatus.Replace;
                                s.Status = eStatus.Replace;
                                
                            }
                        }

                        // The sample is saved before the lock is released, so the edits are
                        // written while the record is still held.
                        SampleModel.InsertOrUpdate(s);
                        LockingModel.releaseLock(lockdto);
                        m_LogP.rtbAdd("Cup " + oCup.cup_id + " Moved from " + m_SourceWorkstation.Name + " to " + m_DestinationWorkstation.Name);


                    }
                    else
                    {
                        // The skip message names the lock holder read from lockdto.Lockedby.
                        if (string.IsNullOrWhiteSpace(lockedBy))
                        {
                            var user = UserModel.FromId(lockdto.Lockedby);
                            m_LogP.rtbAdd(cup.Accession + " skipped, reserved by " + user.UFname + " " + user.ULname, tsm.Error);
                        }
                    }
                }
            }
 
            // Done is shown only after a move pass and closes the dialog.
            btn_Done.Visible = true;
            btn_Done.Enabled = true;
            btn_Cancel.Enabled = true;

        }

        /// <summary>
        /// Checks every data row, skipping header row 0.
        /// </summary>
        private void btn_SelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
            {
                fg_ReDownload.Rows[i]["Select"] = true;
            }
        }

        /// <summary>
        /// Unchecks every data row, skipping header row 0.
        /// </summary>
        private void btn_DeselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
            {
                fg_ReDownload.Rows[i]["Select"] = false;
            }
        }

        private void btn_Done_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btn_DeselectAll;
        private System.Windows.Forms.Button btn_SelectAll;
        private System.Windows.Forms.Label lbl_MoveMsg;
        private xWidgets.GenericComboBoxEx gcb_DestinationWorkstation;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ReDownload;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Move;
        private System.Windows.Forms.RichTextBox rtb_Errors;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Standard form disposal of designer components before the base class cleans up.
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
        /// Designer layout: creates and places the controls, hooks the button Click handlers and
        /// the Shown handler, and starts Done hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dMoveWorklist));
            this.btn_DeselectAll = new System.Windows.Forms.Button();
            this.btn_SelectAll = new System.Windows.Forms.Button();
            this.lbl_MoveMsg = new System.Windows.Forms.Label();
            this.gcb_DestinationWorkstation = new xWidgets.GenericComboBoxEx();
            this.fg_ReDownload = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Move = new System.Windows.Forms.Button();
            this.rtb_Errors = new System.Windows.Forms.RichTextBox();
            this.btn_Done = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_DeselectAll
            // 
            this.btn_DeselectAll.Location = new System.Drawing.Point(635, 50);
            this.btn_DeselectAll.Name = "btn_DeselectAll";
            this.btn_DeselectAll.Size = new System.Drawing.Size(75, 23);
            this.btn_DeselectAll.TabIndex = 12;
            this.btn_DeselectAll.Text = "Deselect All";
            this.btn_DeselectAll.UseVisualStyleBackColor = true;
            this.btn_DeselectAll.Click += new System.EventHandler(this.btn_DeselectAll_Click);
            // 
            // btn_SelectAll
            // 
            this.btn_SelectAll.Location = new System.Drawing.Point(524, 50);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Size = new System.Drawing.Size(75, 23);
            this.btn_SelectAll.TabIndex = 11;
            this.btn_SelectAll.Text = "Select All";
            this.btn_SelectAll.UseVisualStyleBackColor = true;
            this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
            // 
            // lbl_MoveMsg
            // 
            this.lbl_MoveMsg.AutoSize = true;
            this.lbl_MoveMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_MoveMsg.Location = new System.Drawing.Point(12, 18);
            this.lbl_MoveMsg.Name = "lbl_MoveMsg";
            this.lbl_MoveMsg.Size = new System.Drawing.Size(188, 16);
            this.lbl_MoveMsg.TabIndex = 9;
            this.lbl_MoveMsg.Text = "Move Cups to Workstation";
            // 
            // gcb_DestinationWorkstation
            // 
            this.gcb_DestinationWorkstation.CodeWidth = 0;
            this.gcb_DestinationWorkstation.DisplayMember = "Text";
            this.gcb_DestinationWorkstation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_DestinationWorkstation.FacilityColumn = null;
            this.gcb_DestinationWorkstation.FacilityId = null;
            this.gcb_DestinationWorkstation.FormattingEnabled = true;
            this.gcb_DestinationWorkstation.ItemHeight = 14;
            this.gcb_DestinationWorkstation.Location = new System.Drawing.Point(191, 50);
            this.gcb_DestinationWorkstation.Name = "gcb_DestinationWorkstation";
            this.gcb_DestinationWorkstation.NameWidth = 0;
            this.gcb_DestinationWorkstation.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_DestinationWorkstation.Opts")));
            this.gcb_DestinationWorkstation.SelectedRow = null;
            this.gcb_DestinationWorkstation.Size = new System.Drawing.Size(286, 20);
            this.gcb_DestinationWorkstation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_DestinationWorkstation.TabIndex = 13;
            // 
            // fg_ReDownload
            // 
            this.fg_ReDownload.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ReDownload.Location = new System.Drawing.Point(23, 84);
            this.fg_ReDownload.Name = "fg_ReDownload";
            this.fg_ReDownload.Rows.DefaultSize = 19;
            this.fg_ReDownload.Size = new System.Drawing.Size(846, 404);
            this.fg_ReDownload.TabIndex = 14;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(31, 634);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 16;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Move
            // 
            this.btn_Move.Location = new System.Drawing.Point(782, 634);
            this.btn_Move.Name = "btn_Move";
            this.btn_Move.Size = new System.Drawing.Size(87, 23);
            this.btn_Move.TabIndex = 15;
            this.btn_Move.Text = "Move";
            this.btn_Move.UseVisualStyleBackColor = true;
            this.btn_Move.Click += new System.EventHandler(this.btn_Move_Click);
            // 
            // rtb_Errors
            // 
            this.rtb_Errors.Location = new System.Drawing.Point(25, 504);
            this.rtb_Errors.Name = "rtb_Errors";
            this.rtb_Errors.Size = new System.Drawing.Size(822, 109);
            this.rtb_Errors.TabIndex = 17;
            this.rtb_Errors.Text = "";
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(651, 634);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 18;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Visible = false;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "Select Destination WorkStation:";
            // 
            // dMoveWorklist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(893, 690);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.rtb_Errors);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Move);
            this.Controls.Add(this.fg_ReDownload);
            this.Controls.Add(this.gcb_DestinationWorkstation);
            this.Controls.Add(this.btn_DeselectAll);
            this.Controls.Add(this.btn_SelectAll);
            this.Controls.Add(this.lbl_MoveMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dMoveWorklist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dMoveWorklist";
            this.Shown += new System.EventHandler(this.dMoveWorklist_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReDownload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
