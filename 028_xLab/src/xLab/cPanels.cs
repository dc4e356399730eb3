/*
 * Lets the user edit panel definitions. The left grid lists every panel that PanelHelper reads,
 * and the right grid lists the tests from the teststatic table. Choosing a panel row fills the
 * edit group box and ticks that panel's tests. Edits, new panels and test ticks change the
 * in-memory thisAllPanels list and mark status flags on it, and PanelHelper.writePanelsAll is
 * called only from the Save menu handler, which isDirty may also call. InitControl must run before
 * any handler, because it creates panh, loads the panels, builds both grids and sets
 * lastSelectedRow to -1.
 */
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;


namespace xLab
{
    public partial class cPanels : UserControl, IControlInit
    {
        private xLogger logger = xLogger.Instance;
        private GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// Holds every panel that was loaded, plus panels added on this screen; the whole object is
        /// handed back to PanelHelper on save.
        /// </summary>
        private PANELSALL thisAllPanels;
        private PanelHelper panh;
        /// <summary>
        /// Points to the panel being edited. It is set when a row is entered, replaced by a new
        /// PANELS on Add New, and null until one of these happens, so PanelsTextChanged ignores
        /// typing before then.
        /// </summary>
        private xLabShared.PANELS currentPanel;

        /// <summary>
        /// Backing table for fg_Tests; its Selected column is the only editable cell, the tick box.
        /// </summary>
        private DataTable dtDispTest;

        /// <summary>
        /// Set by typing in the group box or by ticking a test, and cleared by row entry, Add New,
        /// save, update and clear; isDirty only prompts when it is true.
        /// </summary>
        bool dataChanged;
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        /// <summary>
        /// Index of the highlighted fg_Panels row, or -1 when none is selected, as for a new panel;
        /// row 0 is the header.
        /// </summary>
        int lastSelectedRow;
        //================================================================================================

        public cPanels()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            panh = new PanelHelper();
            thisAllPanels = panh.readPanelsAll();
            dtDispTest = new DataTable();

            setupfgPanels();
            setupfgTests();
            fg_Tests.Visible = false;
            gb_Panel.Visible = false;
            lastSelectedRow = -1;
        }

        /// <summary>
        /// Returns true only when the user cancels, so the caller should stay on this screen. Yes
        /// saves first and returns false, and No discards and returns false.
        /// </summary>
        public bool isDirty()
        {
            if (!dataChanged) { return false; }

            CommonLib.MsgBoxExit msgE = new CommonLib.MsgBoxExit();
            msgE.ShowDialog();
            switch (msgE.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    saveToolStripMenuItem_Click(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// If the query fails, the error is logged and the display table still gets its columns, so
        /// the grid binds with no rows.
        /// </summary>
        private void setupfgTests()
        {

            MySQLHelper mysqlHelper = null;
            DataTable dtCodes = new DataTable();
            string sqlQuery = string.Empty;
            try
            {
                mysqlHelper = new MySQLHelper();
                sqlQuery = "Select ts_id,ts_code,ts_name from teststatic Order By ts_code";
                dtCodes = mysqlHelper.dtQuery(sqlQuery);
            }
            catch (Exception e)
            {
                logger.logEvnt(xLogger.ErrorType.Error, "cPanels", e.Message.ToString());
            }
            finally
            {
                if (mysqlHelper != null) { mysqlHelper.Disconnect(); }
            }

            dtDispTest.Columns.Add("Selected", typeof(bool));
            // New rows default to false, so every test starts unticked.
            dtDispTest.Columns["Selected"].DefaultValue = false;
            dtDispTest.Columns.Add("ts_id", typeof(int));
            dtDispTest.Columns.Add("Code", typeof(string));
            dtDispTest.Columns.Add("Name", typeof(string));
            foreach (DataRow dr in dtCodes.Rows)
            {
                DataRow drNew = dtDispTest.NewRow();
                drNew["ts_id"] = dr["ts_id"];
                drNew["Code"] = dr["ts_code"].ToString();
                drNew["Name"] = dr["ts_name"].ToString();
                dtDispTest.Rows.Add(drNew);
            }

            fg_Tests.AutoResize = true;
            fg_Tests.DataSource = dtDispTest;
            fg_Tests.ExtendLastCol = true;
            fg_Tests.Cols["ts_id"].Visible = false;
            fg_Tests.Cols["Code"].AllowEditing = false;
            fg_Tests.Cols["Name"].AllowEditing = false;
        }

        /// <summary>
        /// Clears every tick first so the previous panel's tests do not stay ticked. With no
        /// selected row, as after Add New, it returns with all boxes cleared.
        /// </summary>
        private void refreshfgTests()
        {
            foreach (C1.Win.C1FlexGrid.Row fgRows in fg_Tests.Rows)
            {
                fgRows["Selected"] = false;
            }
            if (lastSelectedRow == -1) { return; }
            // Looks up the panel again by its Code cell, which also resets currentPanel to the
            // list entry for that code.
            string panid = fg_Panels.Rows[lastSelectedRow]["Code"].ToString();
            currentPanel = thisAllPanels.panels.Find(p => p.pan_code.Get() == panid);
            if (currentPanel == null) { return; }
            foreach (xLabShared.PANELTESTS aTest in currentPanel.testlist)
            {
                // Searches from row 1, skipping the header, in column 2 for the test id; tests
                // that are not in the grid are skipped.
                int foundRow = fg_Tests.FindRow(aTest.ts_id.Get(), 1, 2, true);
                if (foundRow != -1)
                {
                    fg_Tests.Rows[foundRow]["Selected"] = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the panel grid from thisAllPanels. It is called at start and after every Add or
        /// Update. Rows are appended in list order, so a panel just added to the list ends up in
        /// the last row.
        /// </summary>
        private void setupfgPanels()
        {
            // Initializing - event creates errors
            fg_Panels.EnterCell -= new EventHandler(this.fg_Panels_EnterCell);
            // Set the number of rows: 
            fg_Panels.Rows.Count = 1;
            // Column 0 is the fixed column; columns 1 to 6 hold the named panel fields, and only
            // Code and Name stay visible.
            fg_Panels.Cols.Count = 7;
            fg_Panels.Cols[1].Name = "pan_id";
            fg_Panels.Cols[2].Name = "Code";
            fg_Panels.Cols[3].Name = "Name";
            fg_Panels.Cols[4].Name = "UID";
            fg_Panels.Cols[5].Name = "Loinc";
            fg_Panels.Cols[6].Name = "CPT";
            fg_Panels.ExtendLastCol = true;
            // With no panel list, this returns before the cell styles are created and before
            // EnterCell is attached again.
            if (thisAllPanels == null) { return; }

            foreach (xLabShared.PANELS aPanel in thisAllPanels.panels)
            {
                fg_Panels.Rows.Add();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["pan_id"] = aPanel.pan_id.Get();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Code"] = aPanel.pan_code.Get();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Name"] = aPanel.pan_name.Get();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["UID"] = aPanel.pan_uid.Get();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["Loinc"] = aPanel.pan_loinc.Get();
                fg_Panels.Rows[fg_Panels.Rows.Count - 1]["CPT"] = aPanel.pan_cpt.Get();
            }
            fg_Panels.AutoSizeCols();
            fg_Panels.Cols["pan_id"].Visible = false;
            fg_Panels.Cols["UID"].Visible = false;
            fg_Panels.Cols["Loinc"].Visible = false;
            fg_Panels.Cols["CPT"].Visible = false;

            csSelected = fg_Panels.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);
            csNotSelected = fg_Panels.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);


            fg_Panels.EnterCell += new EventHandler(this.fg_Panels_EnterCell);

        }

        /// <summary>
        /// Ignores entry into the header row or the fixed column. Otherwise it moves the highlight,
        /// loads the panel into the group box and ticks its tests.
        /// </summary>
        private void fg_Panels_EnterCell(object sender, EventArgs e)
        {
            if (fg_Panels.Row < 1 || fg_Panels.Col < 1) { return; }
            if (lastSelectedRow != -1)
            {
                fg_Panels.Rows[lastSelectedRow].Style = csNotSelected;
            }
            lastSelectedRow = fg_Panels.Row;
            fg_Panels.Rows[fg_Panels.Row].Style = csSelected;
            string panid = fg_Panels.Rows[lastSelectedRow]["Code"].ToString();
            // currentPanel is set before the text boxes are filled, because filling them raises
            // PanelsTextChanged, which reads currentPanel.
            currentPanel = thisAllPanels.panels.Find(p => p.pan_code.Get() == panid);
            setupgbPanel();
            refreshfgTests();
            btn_SaveUpdate.Text = "Update";
            fg_Tests.Visible = true;
            // Filling the text boxes has just set dataChanged through PanelsTextChanged, so it is
            // cleared here; only merely viewing a panel does not count as a change.
            dataChanged = false;
        }

        /// <summary>
        /// The Enabled = false lines come after the text assignments, so they override the buttons
        /// that PanelsTextChanged just enabled. Code is locked because panels are found by their
        /// code.
        /// </summary>
        private void setupgbPanel()
        {
            tb_PanelCode.Text = fg_Panels.Rows[lastSelectedRow]["Code"].ToString();
            tb_PanelName.Text = fg_Panels.Rows[lastSelectedRow]["Name"].ToString();
            tb_PanelCPT.Text = fg_Panels.Rows[lastSelectedRow]["CPT"].ToString();
            gb_Panel.Text = "Editing Panel";
            btn_SaveUpdate.Text = "Update";
            btn_SaveUpdate.Enabled = false;
            btn_Cancel.Enabled = false;
            gb_Panel.Visible = true;
            tb_PanelCode.Enabled = false;
            tb_PanelName.Focus();
        }

        /// <summary>
        /// Toggles the test's membership in currentPanel. A test not in the list is added. An
        /// isAdded test is removed outright, an isDeleted test goes back to isNotChanged, and any
        /// other status becomes isDeleted. For example, ticking a stored test twice goes
        /// isNotChanged, then isDeleted, then isNotChanged.
        /// </summary>
        private void fg_Tests_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col != fg_Tests.Cols.IndexOf("Selected")) { return; }
            dataChanged = true;
            int testID = Convert.ToInt32(fg_Tests.Rows[e.Row]["ts_id"]);
            PANELTESTS existingTest = currentPanel.testlist.Find(p => p.ts_id.Get() == testID);
            if (existingTest == null)
            {
                PANELTESTS newPanelTest = new PANELTESTS();
                newPanelTest.ts_id.Set(fg_Tests.Rows[e.Row]["ts_id"]);
                newPanelTest.ts_code.Set(fg_Tests.Rows[e.Row]["Code"]);
                newPanelTest.ts_name.Set(fg_Tests.Rows[e.Row]["Name"]);
                currentPanel.testlist.Add(newPanelTest);
            }
            else
            {
                if (existingTest.status == eStatus.isAdded)
                {
                    currentPanel.testlist.Remove(existingTest);
                }
                else if (existingTest.status == eStatus.isDeleted)
                {
                    existingTest.status = eStatus.isNotChanged;
                }
                else
                {
                    existingTest.status = eStatus.isDeleted;
                }
            }
            // A panel that was unchanged is marked isChanged; new or added panels keep their
            // status.
            if(currentPanel.status == eStatus.isNotChanged)
            {
                currentPanel.status = eStatus.isChanged;
            }
        }

        /// <summary>
        /// The button text chooses the path. For Add, a panel still marked isNew is appended to the
        /// list and marked isAdded, and the test grid is shown so tests can be ticked. The second
        /// check cannot also run, because the text is still Add at that point.
        /// </summary>
        private void SaveUpdate_Click(object sender, EventArgs e)
        {
            if (btn_SaveUpdate.Text == "Add")
            {
                updatePanel(currentPanel);
                if (currentPanel.status == eStatus.isNew)
                {
                    thisAllPanels.panels.Add(currentPanel);
                    currentPanel.status = eStatus.isAdded;
                    fg_Tests.Visible = true;
                }
                dataChanged = false;
            }
            if (btn_SaveUpdate.Text == "Update")
            {
                updatePanel(currentPanel);
                dataChanged = false;
            }
            setupfgPanels();
            if(lastSelectedRow != -1)
            {
                fg_Panels.Rows[lastSelectedRow].Style = csNotSelected;
            }
            // Highlights the last grid row, which is where a panel just appended by Add appears
            // after the rebuild.
            lastSelectedRow = fg_Panels.Rows.Count - 1;
            fg_Panels.Rows[lastSelectedRow].Style = csSelected;
            btn_Cancel.Enabled = false;
            btn_SaveUpdate.Enabled = false;
            btn_SaveUpdate.Text = "Update";

            lbl_Feedback.Visible = false;
        }

        /// <summary>
        /// Copies the three text boxes into the panel. Only an isNotChanged status moves to
        /// isChanged, so isNew and isAdded stay visible to the Add path.
        /// </summary>
        private void updatePanel(xLabShared.PANELS localPanel)
        {
            localPanel.pan_code.Set(tb_PanelCode.Text);
            localPanel.pan_name.Set(tb_PanelName.Text);
            localPanel.pan_cpt.Set(tb_PanelCPT.Text);
            if (localPanel.status == eStatus.isNotChanged)
            {
                localPanel.status = eStatus.isChanged;
            }
        }

        /// <summary>
        /// lastSelectedRow is set to -1 before refreshfgTests, so that call only clears the ticks.
        /// The test grid stays hidden until the panel is added to the list.
        /// </summary>
        private void AddNew_Click(object sender, EventArgs e)
        {
            if(lastSelectedRow != -1)
            {
                fg_Panels.Rows[lastSelectedRow].Style = csNotSelected;
            }
            lastSelectedRow = -1;
            currentPanel = new xLabShared.PANELS();
            currentPanel.status = eStatus.isNew;
            // Clearing the boxes raises PanelsTextChanged, but with an empty code it enables
            // nothing.
            tb_PanelCode.Text = string.Empty;
            tb_PanelCPT.Text = string.Empty;
            tb_PanelName.Text = string.Empty;
            tb_PanelCode.Enabled = true;
            btn_SaveUpdate.Text = "Add";
            gb_Panel.Text = "Adding New Panel";
            refreshfgTests();
            gb_Panel.Visible = true;
            btn_Cancel.Enabled = false;
            btn_SaveUpdate.Enabled = false;
            fg_Tests.Visible = false;
            tb_PanelCode.Focus();
            dataChanged = false;
        }

        /// <summary>
        /// Enables Save and Cancel and sets dataChanged only when both Code and Name are non-empty;
        /// CPT is optional. Emptying a box afterwards does not disable them again.
        /// </summary>
        private void PanelsTextChanged(object sender, EventArgs e)
        {
            if (currentPanel == null) { return; }
            if (tb_PanelCode.Text != string.Empty &&
                tb_PanelName.Text != string.Empty
                )
            {
                if (currentPanel.status == eStatus.isNew)
                {
                    btn_SaveUpdate.Text = "Add";
                }
                else
                {
                    btn_SaveUpdate.Text = "Update";
                }
                btn_SaveUpdate.Enabled = true;
                btn_Cancel.Enabled = true;
                dataChanged = true;
            }
        }

        private void tb_PanelCode_Validating(object sender, CancelEventArgs e)
        {
            lbl_Feedback.Visible = false;
            // Only new panels are checked, because an existing panel's code box is disabled.
            if (lastSelectedRow != -1) { return; }
            string newCode = tb_PanelCode.Text;
            // Checks both the stored panels and the in-memory list, so a code added but not yet
            // saved is also rejected. For example, entering an existing code ABC shows "ABC
            // Already exists, enter new code".
            if (panh.panelExist(newCode) ||
                (thisAllPanels != null && thisAllPanels.panels.Find(p => p.pan_code.Get() == newCode) != null))
            {
                // Cancelling the validation keeps focus in the code box until a unique code is
                // entered.
                e.Cancel = true;
                lbl_Feedback.Text = string.Format("{0} Already exists, enter new code", tb_PanelCode.Text);
                lbl_Feedback.ForeColor = Color.Red;
                lbl_Feedback.Visible = true;
            }
        }
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string cPan = string.Format(@"{0}\Help\Utilities\Panels.html", globalData.programDataPath);
            try
            {
                // Opens the help page with its associated program.
                Process.Start(cPan);
            }
            catch (Win32Exception win32Exception)
            {
                // Other Win32Exception error codes are caught without any message.
                if (win32Exception.ErrorCode == -2147467259)
                {
                    MessageBox.Show(win32Exception.Message);
                }
            }
            catch (Exception otherException)
            {
                MessageBox.Show(otherException.Message);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Commits any pending tick edit in fg_Tests to its bound table before the panels are
            // written.
            System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)this.BindingContext[fg_Tests.DataSource, fg_Tests.DataMember];
            cm.EndCurrentEdit();
            panh.writePanelsAll(thisAllPanels);
            gb_Panel.Visible = false;
            fg_Tests.Visible = false;
            if (lastSelectedRow != -1)
            {
                fg_Panels.Rows[lastSelectedRow].Style = csNotSelected;
            }
            lbl_Feedback.Text = "Panels Saved!";
            lbl_Feedback.ForeColor = Color.DarkGreen;
            lbl_Feedback.Visible = true;
            dataChanged = false;
        }

        /// <summary>
        /// Drops the selection and hides the group box. Edits already applied to thisAllPanels stay
        /// in memory, but because dataChanged is cleared, isDirty will no longer prompt for them.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lastSelectedRow != -1)
            {
                fg_Panels.Rows[lastSelectedRow].Style = csNotSelected;
            }
            lastSelectedRow = -1;
            gb_Panel.Visible = false;
            dataChanged = false;
        }
    }
}
