/*
 * Lets the user create user groups and choose which main-menu entries each group may open, using a
 * grid of groups beside a checkbox tree of menu items. InitControl must run after construction; it
 * loads the grid from GroupHelper and builds the tree from the mainmenu table. Picking a grid row
 * checks the tree nodes found in xgrptomenu for that group. Save then inserts a Groups row plus
 * one xgrptomenu row per checked node, while Update deletes the group's xgrptomenu rows and writes
 * them again. The handlers share lastRowSelected, the dirty flag gbGroupChanged and tv_checkFlag,
 * which stops AfterCheck from reacting to check changes the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommonLib;
using C1.Win.C1FlexGrid;
using xLabShared;

namespace xLab
{
    public class cGroups : System.Windows.Forms.UserControl, IControlInit
    {
        readonly xLogger logger = xLogger.Instance;
        readonly GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// Styles created in InitControl and swapped onto grid rows to mark the group being edited;
        /// null until InitControl runs.
        /// </summary>
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        DataTable dtList = new System.Data.DataTable();
        DataTable dtDGV = new System.Data.DataTable();
        /// <summary>
        /// Every mainmenu row with text, filled by filltvNodes; addChildNodes queries it with
        /// Select, so it must be loaded before the tree is built.
        /// </summary>
        DataTable dtMenu = new System.Data.DataTable();
        GroupHelper gh;
        xLabShared.ABList<Group> groupList;
        /// <summary>
        /// Grid row index of the group being edited, or -1 when none is; row 0 is the header, so
        /// real values start at 1.
        /// </summary>
        int lastRowSelected;

        /// <summary>
        /// Dirty flag: set by typing a name or by a user check change that is kept, and cleared
        /// after each save, clear or row switch.
        /// </summary>
        Boolean gbGroupChanged;
        /// <summary>
        /// While true, tv_menu_AfterCheck returns at once, so check changes made by code neither
        /// cascade nor mark the form dirty.
        /// </summary>
        Boolean tv_checkFlag;
        /// <summary>
        /// Warning text built by checkNoteUsed; it stays empty when no user blocks the uncheck.
        /// </summary>
        String prompt;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView tv_menu;
        private System.Windows.Forms.Label lbl_FeedBack;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.TextBox tb_grpName;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Groups;
        private System.Windows.Forms.GroupBox gb_Tree;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.Button Btn_AddNew;
        private System.Windows.Forms.ErrorProvider err;

        public cGroups()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Styles are added before any row can be highlighted. AfterCheck is hooked only after the
        /// tree is built, and the dirty flag is cleared last so setup counts as clean.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            gh = new GroupHelper();
            //We'll use this for highlighting
            csSelected = this.fg_Groups.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = this.fg_Groups.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

            lastRowSelected = -1;

            gb_Tree.Visible = false;
            lbl_FeedBack.Visible = false;

            fillGroupfg();
            filltvNodes();
            tv_menu.ExpandAll();
            tv_menu.AfterCheck +=
                new System.Windows.Forms.TreeViewEventHandler(tv_menu_AfterCheck);
            gbGroupChanged = false;
        }

        /// <summary>
        /// Returns true only when the user cancels, telling the caller to stay on this screen. Yes
        /// runs the save path and then reports false, and No reports false without saving.
        /// </summary>
        public Boolean isDirty()
        {
            if (!this.gbGroupChanged) return false;
            //If we get here groupChanged is true  Ask to save.
            MsgBoxExit msgBoxExit = new MsgBoxExit();
            msgBoxExit.ShowDialog();

            switch (msgBoxExit.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    btn_SaveUpdate_Click((Object)this, EventArgs.Empty);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Setting Rows.Count to 1 drops every data row and keeps only the header. Column 0 is
        /// hidden by the designer's ColumnInfo and GID (column 1) is hidden here, so only Name
        /// shows. Each group is appended at the last row index.
        /// </summary>
        private void fillGroupfg()
        {
            fg_Groups.Rows.Count = 1;
            fg_Groups.Cols.Count = 3;
            fg_Groups.Cols[1].Name = "GID";
            fg_Groups.Cols[2].Name = "Name";
            fg_Groups.Rows[0][2] = "User Group Name";
            fg_Groups.ExtendLastCol = true;
            fg_Groups.Cols[1].Visible = false;

            groupList = gh.readGroupsAll();

            foreach (Group grp in groupList)
            {
                fg_Groups.Rows.Add();
                fg_Groups.Rows[fg_Groups.Rows.Count - 1]["GID"] = grp.grp_id.Get();
                fg_Groups.Rows[fg_Groups.Rows.Count - 1]["Name"] = grp.grp_name.Get();
            }

            fg_Groups.AutoSizeCols();
        }

        /// <summary>
        /// Clicks on the header, past the last row or in column 0 are ignored. Unsaved edits are
        /// offered to Save_Click before the new row is loaded.
        /// </summary>
        private void fg_Groups_MouseUp(object sender, MouseEventArgs e)
        {
            int nRow = fg_Groups.MouseRow;
            int nCol = fg_Groups.MouseCol;
            if (nRow < 1 || nRow > fg_Groups.Rows.Count - 1 || nCol < 1) return;
            if (gbGroupChanged && System.Windows.Forms.MessageBox.Show("Your Changes have not been saved,Save them now?"
                , "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) Save_Click(sender, e);
            //unhighlight the last row selected
            if (lastRowSelected != -1) fg_Groups.Rows[lastRowSelected].Style = csNotSelected;
            lastRowSelected = nRow;
            Row fgRow = fg_Groups.Rows[nRow];
            fg_Groups.Rows[nRow].Style = csSelected;
            tb_grpName.Text = fg_Groups.Rows[nRow]["Name"].ToString();
            // populateGBGroup clears the tree checks and then checks the nodes stored for this
            // group's GID.
            populateGBGroup(fgRow);
            btn_SaveUpdate.Text = "Update";
            tv_menu.Visible = true;
            gb_Tree.Visible = true;
            // The name box is locked in update mode, so only the menu checks can be edited.
            tb_grpName.Enabled = false;
            // Reset last because setting tb_grpName.Text above raises TextChanged, which marks the
            // form dirty.
            gbGroupChanged = false;
            return;
        }

        /// <summary>
        /// clearFields runs first so checks left from the previous group do not carry over.
        /// </summary>
        private void populateGBGroup(Row fgRow)
        {
            clearFields();
            populateNodes(Convert.ToInt32(fgRow["GID"]));
            lbl_FeedBack.Visible = false;
            tb_grpName.Text = fgRow["Name"].ToString();
        }

        /// <summary>
        /// Starts a blank group. The tree stays hidden and Save stays disabled until
        /// tb_grpName_Validating accepts the name.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e)
        {
            if (gbGroupChanged)
            {
                if (System.Windows.Forms.MessageBox.Show("Your Changes have not been saved,Save them now?"
                    , "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) btn_SaveUpdate_Click(sender, e);
                clearFields();
            }

            if (lastRowSelected != -1) fg_Groups.Rows[lastRowSelected].Style = csNotSelected;
            lastRowSelected = -1;
            gbGroupChanged = false;
            clearFields();
            gb_Tree.Text = "Creating New User Group";
            btn_SaveUpdate.Text = "Save";
            btn_SaveUpdate.Enabled = false;
            btn_SaveUpdate.Visible = true;
            tv_menu.Visible = false;
            gb_Tree.Visible = true;
            tb_grpName.Enabled = true;
            tb_grpName.Focus();
            // Cleared again because clearFields empties the name box, and that raises TextChanged.
            gbGroupChanged = false;
            return;
        }

        /// <summary>
        /// Chooses Save or Update from the button caption set by btn_AddNew_Click or
        /// fg_Groups_MouseUp. After either succeeds, permissions are reloaded and the main menu is
        /// refreshed so changed rights appear.
        /// </summary>
        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            xMainMenu mMenu = (xMainMenu)globalData.main.Controls["xMainMenu"];
            switch (btn_SaveUpdate.Text)
            {
                case "Save":
                    // On failure the method returns early, leaving the panel, the fields and the
                    // dirty flag as they were so the user can retry.
                    if (!trySave(Save)) return;
                    gb_Tree.Visible = false;
                    lastRowSelected = -1;
                    lbl_FeedBack.Text = "New User Group Saved";
                    lbl_FeedBack.Visible = true;
                    clearFields();
                    globalData.setPermissions();
                    mMenu.mmRefresh();
                    mMenu.Refresh();
                    globalData.main.Refresh();
                    break;
                case "Update":
                    // Update needs a selected row for its GID; without one nothing is written and
                    // only the dirty flag is cleared.
                    if (lastRowSelected == -1) break;
                    if (!trySave(update)) return;
                    gb_Tree.Visible = false;
                    lbl_FeedBack.Text = "User Group Updated";
                    lbl_FeedBack.Visible = true;
                    clearFields();
                    if (lastRowSelected != -1) fg_Groups.Rows[lastRowSelected].Style = csNotSelected;
                    globalData.setPermissions();
                    mMenu.mmRefresh();
                    mMenu.Refresh();
                    globalData.main.Refresh();
                    lastRowSelected = -1;
                    break;
            }
            gbGroupChanged = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return;
        }

        /// <summary>
        /// Runs Save or update. A failure is shown and false returned, so the caller leaves the
        /// form as it is.
        /// </summary>
        private bool trySave(Action save_)
        {
            try
            {
                save_();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning");
                // Reset here because a failed save makes the caller return before it reaches its
                // own cursor reset.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
        }

        /// <summary>
        /// Replaces the selected group's menu rights: every xgrptomenu row for its GID is deleted,
        /// then visitChildNodes inserts one row per checked node. Errors are logged and rethrown so
        /// trySave can show them.
        /// </summary>
        private void update()
        {
            Int32 group_id = Convert.ToInt32(fg_Groups.Rows[lastRowSelected]["GID"]);
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                String SQL = string.Format("Delete From xgrptomenu Where x_grp={0}", group_id);
                if (!dbSQL.NonQuery(SQL)) throw new Exception("Could not save: " + SQL);

                for (int j = 0; j < tv_menu.Nodes.Count; j++) visitChildNodes(tv_menu.Nodes[j], group_id, dbSQL);
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.ERROR, "Groups", ex.Message.ToString());
                throw;
            }
            finally
            {
                if (dbSQL != null) dbSQL.Disconnect();
            }
        }

        /// <summary>
        /// Inserts the group name, escaped with MySqlHelper.EscapeString because it goes inside
        /// quotes, and uses the new id returned by InsertQuery. A grid row for the group is
        /// appended before visitChildNodes writes the menu rows.
        /// </summary>
        private void Save()
        {
            MySQLHelper dbSQL = null;
            int group_id = -1;
            try
            {
                dbSQL = new MySQLHelper();
                String SQL = String.Format("Insert into Groups (grp_name) Values ('{0}');",
                    MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_grpName.Text));
                group_id = dbSQL.InsertQuery(SQL);
                // InsertQuery returns -1 when the insert fails; the throw reports it.
                if (group_id == -1) throw new Exception("Could not save: " + SQL);
                fg_Groups.Rows.Add();
                fg_Groups.Rows[fg_Groups.Rows.Count - 1]["GID"] = group_id;
                fg_Groups.Rows[fg_Groups.Rows.Count - 1]["Name"] = tb_grpName.Text;
                for (int j = 0; j < tv_menu.Nodes.Count; j++) visitChildNodes(tv_menu.Nodes[j], group_id, dbSQL);
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.ERROR, "Groups", ex.Message.ToString());
                throw;
            }
            finally
            {
                if (dbSQL != null) dbSQL.Disconnect();
            }
        }

        /// <summary>
        /// Ordering by m_Parent lists root rows (parent 0) first. The loop creates only root nodes,
        /// and addChildNodes builds each subtree from dtMenu. A query error is logged and not
        /// rethrown, so the tree can end up empty.
        /// </summary>
        private void filltvNodes()
        {
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                String SQL = "Select m_id,m_Text, m_Parent from mainmenu Where m_Text IS NOT NULL Order By m_Parent";
                dtMenu = dbSQL.dtQuery(SQL);
                foreach (DataRow row in dtMenu.Rows)
                {
                    if (Convert.ToInt32(row["m_Parent"]) == 0)
                    {
                        TreeNode node = tv_menu.Nodes.Add(row["m_Text"].ToString());
                        // The node key holds the menu id; populateNodes finds nodes by it and
                        // visitChildNodes turns it back into an integer. The m_id column is read
                        // as m_ID, which works because DataRow lookup by name falls back to a
                        // case-insensitive match.
                        node.Name = row["m_ID"].ToString();
                        addChildNodes(node, row);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.ERROR, "Groups", ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null) dbSQL.Disconnect();
            }
            tv_menu.Visible = false;
        }

        /// <summary>
        /// Checking a node also checks its ancestors, so a submenu is never granted without its
        /// parent. Unchecking is refused, and the node re-checked, when checkUsed finds users that
        /// depend on it. Otherwise every descendant is unchecked as well.
        /// </summary>
        private void tv_menu_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (tv_checkFlag) return;
            if (e.Node.Checked)
            {
                checkParents(e.Node);
            }
            else if (!e.Node.Checked)
            {
                prompt = String.Empty;
                checkUsed(e.Node);
                if (prompt != String.Empty)
                {
                    MessageBox.Show(prompt, "Warning"
                        , MessageBoxButtons.OK);
                    // Re-checking under the flag keeps this handler from running again. The return
                    // also leaves the dirty flag unchanged.
                    tv_checkFlag = true;
                    e.Node.Checked = true;
                    tv_checkFlag = false;
                    return;
                }
                UnCheckChildNodes(e.Node);
            }
            gbGroupChanged = true;
        }

        /// <summary>
        /// Walks the subtree depth first and inserts one xgrptomenu row for each checked node;
        /// children are visited even when their parent is unchecked. For example, a checked root
        /// with two checked children writes three rows. A failed insert throws, stopping the walk.
        /// </summary>
        private void visitChildNodes(TreeNode node, Int32 group_id, MySQLHelper dbSQL)
        {
            if (node.Checked)
            {
                String SQL = String.Format("insert Into xgrptomenu set x_grp={0}, x_menu={1}"
                    , group_id, Convert.ToInt32(node.Name));
                if (!dbSQL.NonQuery(SQL)) throw new Exception("Could not save: " + SQL);
            }

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                visitChildNodes(node.Nodes[i], group_id, dbSQL);
            }
        }

        /// <summary>
        /// Adds as children every dtMenu row whose m_Parent equals this row's m_ID, then recurses,
        /// so the tree is as deep as the menu table's nesting.
        /// </summary>
        private void addChildNodes(TreeNode thisNode, DataRow thisRow)
        {
            TreeNode newNode;
            DataRow[] dr = dtMenu.Select(String.Format("m_Parent = {0}",
                            Convert.ToInt32(thisRow["m_ID"])));

            if (dr.Length == 0) return;
            foreach (DataRow row in dr)
            {
                newNode = thisNode.Nodes.Add(row["m_Text"].ToString());
                newNode.Name = row["m_ID"].ToString();
                addChildNodes(newNode, row);
            }
            return;
        }

        /// <summary>
        /// Each call sets the flag before changing its own node, so every uncheck in the subtree is
        /// silent. The flag is false once the outermost call returns.
        /// </summary>
        private void UnCheckChildNodes(TreeNode node)
        {
            tv_checkFlag = true;
            node.Checked = false;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                UnCheckChildNodes(node.Nodes[i]);
            }
            tv_checkFlag = false;
        }

        /// <summary>
        /// The argument is a group id and not a grid row. Each stored x_menu value is searched for
        /// as a node key across the whole tree, and the first match is checked under the flag. Ids
        /// with no node are skipped, and a query error is logged and leaves the tree unchecked.
        /// </summary>
        private void populateNodes(Int32 rowindex)
        {
            DataTable dtnodes = new DataTable();
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                String SQL = String.Format("Select * from xgrptomenu where x_grp={0}", rowindex);
                dtnodes = dbSQL.dtQuery(SQL);
                if (dtnodes.Rows.Count > 0)
                {
                    foreach (DataRow row in dtnodes.Rows)
                    {
                        TreeNode[] mnuNode = tv_menu.Nodes.Find(row["x_menu"].ToString(), true);
                        if (mnuNode.Length != 0)
                        {
                            tv_checkFlag = true;
                            mnuNode[0].Checked = true;
                            tv_checkFlag = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.ERROR, "Groups", ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null) dbSQL.Disconnect();
            }
        }

        /// <summary>
        /// Checks each ancestor up to the root under the flag, so those changes do not raise more
        /// cascades.
        /// </summary>
        private void checkParents(TreeNode thisNode)
        {
            tv_checkFlag = true;
            TreeNode parentNode = thisNode.Parent;
            if (parentNode != null)
            {
                parentNode.Checked = true;
                checkParents(parentNode);
            }
            tv_checkFlag = false;
        }

        /// <summary>
        /// Tests the node and its direct children only; grandchildren are not tested, even though
        /// UnCheckChildNodes clears them too.
        /// </summary>
        private void checkUsed(TreeNode thisNode)
        {
            //check this node
            checkNoteUsed(thisNode);
            //now check its children
            for (int i = 0; i < thisNode.Nodes.Count; i++)
            {
                checkNoteUsed(thisNode.Nodes[i]);
            }
        }


        /// <summary>
        /// Does nothing for a new group (lastRowSelected is -1). Otherwise it asks UserHelper for
        /// the users tied to this menu id and the selected group, and if there are any it builds
        /// the warning text listing their names.
        /// </summary>
        private void checkNoteUsed(TreeNode thisNode)
        {
            if (lastRowSelected == -1) return;
            ABList<User> usersUsing;
            Int32 group_id = Convert.ToInt32(fg_Groups.Rows[lastRowSelected]["GID"]);
            UserHelper uh = new UserHelper();
            usersUsing = uh.readUsersAll(Convert.ToInt32(thisNode.Name), group_id);
            if (usersUsing.Count != 0)
            {
                prompt = String.Format("Some users have {0} as their Start Up Screen.", thisNode.Text);
                prompt = String.Format("{0}{1}You must first change the Following Users Start Up Screen before you can", prompt, Environment.NewLine);
                prompt = String.Format("{0}{1}disable {2}", prompt, Environment.NewLine, thisNode.Text);
                foreach (User user in usersUsing)
                {
                    prompt = String.Format("{0}{1}{2}{3}", prompt, Environment.NewLine, user.UFname.Get(), user.ULname.Get());
                }
            }
        }

        /// <summary>
        /// Setting the name to empty raises TextChanged and marks the form dirty, so callers clear
        /// gbGroupChanged after calling this.
        /// </summary>
        private void clearFields()
        {
            tb_grpName.Text = "";
            for (int j = 0; j < tv_menu.Nodes.Count; j++)
            {
                UnCheckChildNodes(tv_menu.Nodes[j]);
            }
        }

        /// <summary>
        /// Opens the HTML help page through the shell. A Win32Exception is shown only when it
        /// carries the error code tested below; any other Win32Exception is dropped without a
        /// message.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string helpPath = string.Format(@"{0}\Help\Utilities\UserGroups.html", globalData.programDataPath);

            try
            {
                System.Diagnostics.Process.Start(helpPath);
            }
            catch (System.ComponentModel.Win32Exception win32Ex)
            {
                if (win32Ex.ErrorCode == -2147467259)
                {
                    MessageBox.Show(win32Ex.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Offers to save unsaved edits, then empties and hides the edit panel.
        /// </summary>
        private void Clear_Click(object sender, EventArgs e)
        {
            if(gbGroupChanged)
                if (System.Windows.Forms.MessageBox.Show("Your Changes have not been saved,Save them now?"
                    , "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) btn_SaveUpdate_Click(sender, e);
            clearFields();
            lbl_FeedBack.Visible = false;
            gb_Tree.Visible = false;
            tv_menu.Visible = false;
            gbGroupChanged = false;
        }

        /// <summary>
        /// Used by the F10 menu item and by fg_Groups_MouseUp. It saves only while the panel is
        /// shown and either the new name passed validation (the button is enabled) or an existing
        /// group is being updated.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            if (gb_Tree.Visible && (btn_SaveUpdate.Enabled || btn_SaveUpdate.Text == "Update"))
                btn_SaveUpdate_Click(sender, e);
        }
        
        private void tb_grpName_TextChanged(object sender, EventArgs e)
        {
            gbGroupChanged = true;
        }

        /// <summary>
        /// Runs when focus leaves the name box and checks the trimmed name against existing groups.
        /// A duplicate shows an error, disables Save and puts focus back, while a free name reveals
        /// the tree and enables Save.
        /// </summary>
        private void tb_grpName_Validating(object sender, CancelEventArgs e)
        {
            err.SetError(tb_grpName, "");
            if (gh.exists(tb_grpName.Text.Trim()))
            {
                err.SetError(tb_grpName, "Group name already exists. Try a different name.");
                btn_SaveUpdate.Enabled = false;
                tb_grpName.Focus();
            }
            else
            {
                tv_menu.Visible = true;
                btn_SaveUpdate.Enabled = true;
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
        /// Designer layout. The tree shows checkboxes without plus/minus glyphs, the name is
        /// limited to 30 characters, and F10, F11 and F1 are wired to Save_Click, Clear_Click and
        /// the help handler. The tree's AfterCheck handler is hooked in InitControl, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cGroups));
            this.tv_menu = new System.Windows.Forms.TreeView();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_grpName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gb_Tree = new System.Windows.Forms.GroupBox();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.Btn_AddNew = new System.Windows.Forms.Button();
            this.fg_Groups = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.gb_Tree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Groups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // tv_menu
            // 
            this.tv_menu.CheckBoxes = true;
            this.tv_menu.Location = new System.Drawing.Point(47, 57);
            this.tv_menu.Name = "tv_menu";
            this.tv_menu.ShowPlusMinus = false;
            this.tv_menu.Size = new System.Drawing.Size(416, 471);
            this.tv_menu.TabIndex = 44;
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FeedBack.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_FeedBack.Location = new System.Drawing.Point(26, 82);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(55, 15);
            this.lbl_FeedBack.TabIndex = 42;
            this.lbl_FeedBack.Text = "label17";
            this.lbl_FeedBack.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Group Name";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(226, 24);
            this.menuStrip1.TabIndex = 40;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.Save_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.Clear_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // tb_grpName
            // 
            this.tb_grpName.Location = new System.Drawing.Point(143, 18);
            this.tb_grpName.MaxLength = 30;
            this.tb_grpName.Name = "tb_grpName";
            this.tb_grpName.Size = new System.Drawing.Size(178, 20);
            this.tb_grpName.TabIndex = 39;
            this.tb_grpName.Tag = "grp_name";
            this.tb_grpName.TextChanged += new System.EventHandler(this.tb_grpName_TextChanged);
            this.tb_grpName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_grpName_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label3.Location = new System.Drawing.Point(26, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 17);
            this.label3.TabIndex = 45;
            this.label3.Text = "User Groups";
            // 
            // gb_Tree
            // 
            this.gb_Tree.Controls.Add(this.btn_SaveUpdate);
            this.gb_Tree.Controls.Add(this.tv_menu);
            this.gb_Tree.Controls.Add(this.label1);
            this.gb_Tree.Controls.Add(this.tb_grpName);
            this.gb_Tree.Location = new System.Drawing.Point(401, 43);
            this.gb_Tree.Name = "gb_Tree";
            this.gb_Tree.Size = new System.Drawing.Size(532, 600);
            this.gb_Tree.TabIndex = 47;
            this.gb_Tree.TabStop = false;
            this.gb_Tree.Text = "groupBox1";
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(388, 557);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveUpdate.TabIndex = 45;
            this.btn_SaveUpdate.Text = "button1";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // Btn_AddNew
            // 
            this.Btn_AddNew.Location = new System.Drawing.Point(29, 600);
            this.Btn_AddNew.Name = "Btn_AddNew";
            this.Btn_AddNew.Size = new System.Drawing.Size(146, 23);
            this.Btn_AddNew.TabIndex = 48;
            this.Btn_AddNew.Text = "Add New User Group";
            this.Btn_AddNew.UseVisualStyleBackColor = true;
            this.Btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            // 
            // fg_Groups
            // 
            this.fg_Groups.BackColor = System.Drawing.Color.Transparent;
            this.fg_Groups.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Groups.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Groups.Location = new System.Drawing.Point(26, 110);
            this.fg_Groups.Name = "fg_Groups";
            this.fg_Groups.Rows.DefaultSize = 19;
            this.fg_Groups.Size = new System.Drawing.Size(267, 474);
            this.fg_Groups.StyleInfo = resources.GetString("fg_Groups.StyleInfo");
            this.fg_Groups.TabIndex = 46;
            this.fg_Groups.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Groups_MouseUp);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // cGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Btn_AddNew);
            this.Controls.Add(this.gb_Tree);
            this.Controls.Add(this.fg_Groups);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbl_FeedBack);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cGroups";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Tree.ResumeLayout(false);
            this.gb_Tree.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Groups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
