/*
 * A WinForms user control that lists canned comments in a grid and lets the user add new ones or
 * edit existing ones in a side panel. InitControl must run before anything else, because it
 * creates the CommentHelper and the row styles and loads the grid. Clicking a grid row loads that
 * comment into the panel in "Update" mode, while Add New clears the panel into "Save" mode. The
 * save handler branches on the button's text. The mDirty flag is set by edits and cleared after
 * loads and saves, and it drives the save prompts in checkOnChange and isDirty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using xLabShared;
using C1.Win.C1FlexGrid;
using xLab.Enums;

namespace xLab {
    public class cComments : UserControl, IControlInit {
        CommentHelper ch;
        /// <summary>
        /// Comments loaded from the helper. The grid and the panel find entries here by their code,
        /// so each grid row's Code cell must match an entry in this list.
        /// </summary>
        xLabShared.ABList<COMMENT> listOfComments;
        GlobalData globalData = GlobalData.Instance;

        /// <summary>
        /// Both styles are created in InitControl and stay null until it runs.
        /// </summary>
        CellStyle csSelected, csNotSelected;
        /// <summary>
        /// -1 means the panel is creating a new comment or no row is chosen. Otherwise it is the
        /// grid row being edited, and it also turns off the duplicate-code checks.
        /// </summary>
        int lastRowSelected = -1;
        bool mDirty;

        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private Label label1;
        private Label label2;
        private TextBox tb_Code;
        private RichTextBox rtb_Description;
        private Label label3;
        private ComboBox cb_Type;
        private GroupBox gb_comment;
        private Button btn_AddNew;
        private C1FlexGrid fg_Comments;
        private Button btn_Save_Update;
        private Label lbl_gbFeeback;
        private Label label4;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem hL7ToolStripMenuItem;
        private ToolStripMenuItem cSVFileToolStripMenuItem;
        private ToolStripMenuItem excelFileToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem;
        private ErrorProvider err;

        #region Constructor
        public cComments() {
            InitializeComponent();
        }
        #endregion

        #region Implementations
        /// <summary>
        /// Combo items are added in Enum.GetValues order. The save code casts the selected index
        /// straight to CommType, and populateGBComment converts the enum back to an index, so this
        /// order is what ties each index to its value.
        /// </summary>
        public void InitControl() {
            ch = new CommonLib.CommentHelper();
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = Color.Transparent;

            cb_Type.Items.Clear();
            foreach(var c in Enum.GetValues(typeof(CommType)))
                cb_Type.Items.Add(c.ToString());
            cb_Type.SelectedIndex = -1;

            //setup Styles for selecting a row
            csSelected = fg_Comments.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_Comments.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

            gb_comment.Visible = false;
            fillCommentfg();
            // Clears anything the setup steps may have flagged, so a freshly shown screen reports
            // no unsaved changes.
            mDirty = false;
        }


        /// <summary>
        /// Returns true when the caller should stay on this screen. If nothing is dirty it returns
        /// false at once. Cancel returns true. No drops the changes and returns false. Yes runs the
        /// save and returns mDirty, which is still true if validation failed, because the save
        /// handler returns before clearing it.
        /// </summary>
        public bool isDirty() {
            if(mDirty==false)
                return false;

            MsgBoxExit frm = new MsgBoxExit();
            frm.ShowDialog();
            switch(frm.DialogResult) {
                case DialogResult.Cancel:   // stay
                    return true;
                case DialogResult.No:           // don't save, clear mDirty flag
                    mDirty = false;
                    break;
                case DialogResult.Yes:
                    btn_Save_Update_Click(this, EventArgs.Empty);
                    return mDirty;
            }
            return false;
        }

        #endregion
        #region Helper functions
        private void fillCommentfg() {
            // Setting the row count to 1 keeps only the header row, so a reload such as the one
            // after an import does not duplicate rows. Column 0 is hidden by the designer's
            // ColumnInfo.
            fg_Comments.Rows.Count = 1;
            fg_Comments.Cols.Count = 4;
            fg_Comments.Cols[1].Name = "Code";
            fg_Comments.Cols[2].Name = "Desc";
            fg_Comments.Cols[3].Name = "Type";

            fg_Comments.Rows[0][1] = "Code";
            fg_Comments.Rows[0][2] = "Description";
            fg_Comments.Rows[0][3] = "Type";

            fg_Comments.ExtendLastCol = true;

            // A reload also replaces the in-memory list, not just the grid.
            listOfComments = ch.readCommentsAll();
            foreach(COMMENT c in listOfComments)
            {
                fg_Comments.Rows.Add();
                fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Code"] = c.cmt_code.Get();
				// Text under 40 characters is shown whole. Anything longer is cut to its first 40
				// characters plus "....", so a 45-character comment shows 40 characters and the
				// dots. An exact 40-character comment is shown whole with "...." added.
				if(c.cmt_cmt.Get().Length < 40)		{
					fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Desc"] = c.cmt_cmt.Get();
				} else {
					fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Desc"] = string.Format("{0}....", c.cmt_cmt.Get().Substring(0,40));
				}
				fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Type"] = c.cmt_type.ToString();
            }
            fg_Comments.AutoSizeCols();
        }

        #endregion

        #region Events and associated methods
        /// <summary>
        /// checkOnChange runs first, so unsaved edits to the current comment can be saved before
        /// the fields are cleared. Clearing the text raises TextChanged, which sets mDirty, so the
        /// flag is reset at the end.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e) {
            checkOnChange();
            tb_Code.Text = string.Empty;
            rtb_Description.Text = string.Empty;
            cb_Type.SelectedIndex = -1;
            gb_comment.Text = "Creating new Comment";
            btn_Save_Update.Text = "Save";
            btn_Save_Update.Enabled = false;
            lbl_gbFeeback.Visible = false;
            gb_comment.Visible = true;
            lastRowSelected = -1;
            mDirty = false;
        }

        /// <summary>
        /// Reached from the panel button, the Save (F10) menu item, isDirty and checkOnChange.
        /// Button text other than "Save" or "Update" does nothing after validation passes.
        /// </summary>
        private void btn_Save_Update_Click(object sender, EventArgs e) {
            if(!validateComment()) {
                lbl_gbFeeback.Text = "Check for errors";
                lbl_gbFeeback.Visible = true;
                return;
            }
            COMMENT newComment;
            switch(btn_Save_Update.Text) {
                case "Save":
                    newComment = new COMMENT();
                    newComment.cmt_code.Set(tb_Code.Text);
                    newComment.cmt_cmt.Set(rtb_Description.Text);
                    newComment.cmt_type = (CommType)cb_Type.SelectedIndex;
                    ch.saveComment(newComment);
                    // Appends the new comment to both the grid and the list rather than reloading
                    // from the helper. lastRowSelected stays -1 and the button stays "Save", so a
                    // second click with the same code fails the duplicate check.
                    fg_Comments.Rows.Add();
                    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Code"] = newComment.cmt_code.Get();
				    if(newComment.cmt_cmt.Get().Length > 39) { 
					    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Desc"] = string.Format("{0}....",newComment.cmt_cmt.Get().Substring(0,40));
				    } else {
					    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Desc"] = newComment.cmt_cmt.Get();
				    }
				    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Type"] = newComment.cmt_type.ToString();
                    listOfComments.Add(newComment);
                    fg_Comments.Refresh();
                    lbl_gbFeeback.Text = "Comment Updated!";
                    lbl_gbFeeback.ForeColor = Color.DarkGreen;
                    lbl_gbFeeback.Visible = true;
                    mDirty = false;
                break;

                case "Update":
                //edit and resave
                string originalCode = fg_Comments.Rows[lastRowSelected]["Code"].ToString();
                // The entry is found by the code in the selected grid row. Only the description
                // and type are copied onto it, and the grid's Desc and Type cells are left as they
                // were.
                newComment = listOfComments.Find(c => c.cmt_code.Get() == originalCode);
                    newComment.cmt_cmt.Set(rtb_Description.Text);
                    newComment.cmt_type = (CommType)cb_Type.SelectedIndex;
                    newComment.status = eStatus.isEdited;
                    ch.saveComment(newComment);
                    lbl_gbFeeback.Text = "Comment Saved!";
                    lbl_gbFeeback.ForeColor = Color.DarkGreen;
                    lbl_gbFeeback.Visible = true;
                    mDirty = false;
                break;
            }
        }

        /// <summary>
        /// MouseRow and MouseCol fall outside the accepted range when the click misses a data cell.
        /// Row 0 is the header and column 0 is hidden.
        /// </summary>
        private void fg_Comments_MouseUp(object sender, MouseEventArgs e) {
            int row = fg_Comments.MouseRow;
            int col = fg_Comments.MouseCol;
            //exit if empty, heading row or first col
            if(row < 1 || row > fg_Comments.Rows.Count-1 || col < 1 )
                return;
            // Runs while lastRowSelected still points at the previous row, so any save it triggers
            // updates the comment that was being edited.
            checkOnChange();
            //highlight selected row
            if(lastRowSelected != -1)
                fg_Comments.Rows[lastRowSelected].Style = csNotSelected;
            lastRowSelected = row;
            Row fgRow = fg_Comments.Rows[row];
            fgRow.Style = csSelected;
            gb_comment.Text = string.Format("Editing {0}", fgRow["Code"].ToString());
            populateGBComment(fgRow);
            gb_comment.Visible = true;
            mDirty = false; //the form has not been edited.
        }

        /// <summary>
        /// The existence check applies only to new comments. Setting e.Cancel keeps focus in the
        /// field until the code is changed. The Save button is enabled once all three fields are
        /// filled and is never disabled here.
        /// </summary>
        private void tb_Code_Validating(object sender, CancelEventArgs e) {
            lbl_gbFeeback.Visible = false;
            COMMENT c = ch.readComment(tb_Code.Text);
            if (c!=null && lastRowSelected == -1) { //if the code already exists, warn and stay in the field
                lbl_gbFeeback.Text = "The Code you entered already exists, try another";
                lbl_gbFeeback.ForeColor = Color.Red;
                lbl_gbFeeback.Font = new Font(lbl_gbFeeback.Font, FontStyle.Bold);
                lbl_gbFeeback.Visible = true;
                e.Cancel = true;
            }
            if(tb_Code.Text != string.Empty
                && rtb_Description.Text != string.Empty
                && cb_Type.SelectedIndex != -1) {
                btn_Save_Update.Enabled = true;
            }
        }

        private void rtb_Description_Validating(object sender, CancelEventArgs e) {
            if(tb_Code.Text != string.Empty
                && rtb_Description.Text != string.Empty
                && cb_Type.SelectedIndex != -1) {
                btn_Save_Update.Enabled = true;
            }
        }

        /// <summary>
        /// Choosing a type counts as an edit and uses the same rule as the Validating handlers for
        /// enabling the button.
        /// </summary>
        private void cb_Type_SelectedIndexChanged(object sender, EventArgs e) {
            mDirty = true;
            if(tb_Code.Text != string.Empty
            && rtb_Description.Text != string.Empty
            && cb_Type.SelectedIndex != -1) {
                btn_Save_Update.Enabled = true;
            }
        }

        private void rtb_Description_TextChanged(object sender, EventArgs e)
        {
            mDirty=true;
        }

        private void tb_Code_TextChanged(object sender, EventArgs e) {
            mDirty = true;
        }


        /// <summary>
        /// Clears old error icons first, then runs every check, so every bad field is marked at
        /// once instead of one field per attempt. The duplicate lookup runs only in new-comment
        /// mode.
        /// </summary>
        private bool validateComment() {
            bool valid = true;
            err.Clear();
            if(tb_Code.Text == string.Empty) {
                err.SetError(tb_Code, "You must have a code");
                valid = false;
            }
            if(rtb_Description.TextLength == 0) {
                err.SetError(rtb_Description, "You must provide text for the comment");
                valid = false;
            }
            if(cb_Type.SelectedIndex == -1) {
                err.SetError(cb_Type, "You must select a Type of comment");
                valid = false;
            }
            if(lastRowSelected == -1) {
                COMMENT c = ch.readComment(tb_Code.Text);
                if(c != null) {
                    err.SetError(tb_Code, "Duplicate Code, try another code");
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// The prompt offers only Yes or No. On No, mDirty stays true, and the callers reset it
        /// after they finish. If the save fails validation, the caller still goes on.
        /// </summary>
        private void checkOnChange() {
            if(mDirty == false)
                return;

            if(MessageBox.Show("Your Changes have not been saved,Save them now?", "Warning",MessageBoxButtons.YesNo) == DialogResult.Yes) {
                btn_Save_Update_Click(this, EventArgs.Empty);
            }
        }

        private void populateGBComment(Row fgRow) {
            tb_Code.Text = fgRow["Code"].ToString();
            // Converting the enum back to an int reverses the index cast used when saving. The
            // button stays disabled until a Validating or type-change handler enables it.
            COMMENT c = listOfComments.Find(a => a.cmt_code.Get() == fgRow["Code"].ToString());
            rtb_Description.Text = c.cmt_cmt.Get() ;
            cb_Type.SelectedIndex = Convert.ToInt32(c.cmt_type);
            lbl_gbFeeback.Visible = false;
            btn_Save_Update.Text = "Update";
            btn_Save_Update.Enabled = false;
            mDirty = false;//this is to reset isDirty so that it doses not prompt to save when one of the comment fields are updated
        }
        #endregion
        #region HelpIcon
        private void helpToolStripMenuItem_Click(object sender, EventArgs e) {
            // The help path is built under the program data path from GlobalData.
            string helpfile = String.Format("{0}\\Help\\Utilities\\Comments.html", globalData.programDataPath);
            try {
                Process.Start(helpfile);
            } catch(System.ComponentModel.Win32Exception ex) {
                // Win32 failures with any other ErrorCode are dropped without a message. Any other
                // exception type is shown.
                if(ex.ErrorCode == -2147467259) {
                    MessageBox.Show(ex.Message);
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// When the import dialog reports success, the grid and the list are rebuilt from the
        /// helper. The panel and lastRowSelected are left unchanged.
        /// </summary>
        private void hL7ToolStripMenuItem_Click(object sender, EventArgs e) {
            dImportComments frm = new dImportComments();
            frm.FileType = "LabPak";
            frm.ShowDialog();
            if(frm.success) {
                fillCommentfg();
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Wires the handlers that matter to the logic. The Save (F10) item and the panel button
        /// share one handler, Help (F1) opens the help page, and HL-7 runs the import. The designer
        /// also limits the code to 10 characters and the description to 4096.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cComments));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.rtb_Description = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.gb_comment = new System.Windows.Forms.GroupBox();
            this.lbl_gbFeeback = new System.Windows.Forms.Label();
            this.btn_Save_Update = new System.Windows.Forms.Button();
            this.btn_AddNew = new System.Windows.Forms.Button();
            this.fg_Comments = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.gb_comment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(206, 24);
            this.menuStrip1.TabIndex = 50;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.btn_Save_Update_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hL7ToolStripMenuItem,
            this.cSVFileToolStripMenuItem,
            this.excelFileToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.helpToolStripMenuItem.Text = "Import";
            // 
            // hL7ToolStripMenuItem
            // 
            this.hL7ToolStripMenuItem.Name = "hL7ToolStripMenuItem";
            this.hL7ToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.hL7ToolStripMenuItem.Text = "HL-7";
            this.hL7ToolStripMenuItem.Click += new System.EventHandler(this.hL7ToolStripMenuItem_Click);
            // 
            // cSVFileToolStripMenuItem
            // 
            this.cSVFileToolStripMenuItem.Name = "cSVFileToolStripMenuItem";
            this.cSVFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.cSVFileToolStripMenuItem.Text = "CSV File";
            // 
            // excelFileToolStripMenuItem
            // 
            this.excelFileToolStripMenuItem.Name = "excelFileToolStripMenuItem";
            this.excelFileToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.excelFileToolStripMenuItem.Text = "Excel File";
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 52;
            this.label1.Text = "Code:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Description";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(112, 54);
            this.tb_Code.MaxLength = 10;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(100, 20);
            this.tb_Code.TabIndex = 54;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Code_Validating);
            // 
            // rtb_Description
            // 
            this.rtb_Description.Location = new System.Drawing.Point(32, 108);
            this.rtb_Description.MaxLength = 4096;
            this.rtb_Description.Name = "rtb_Description";
            this.rtb_Description.Size = new System.Drawing.Size(403, 108);
            this.rtb_Description.TabIndex = 55;
            this.rtb_Description.Text = "";
            this.rtb_Description.TextChanged += new System.EventHandler(this.rtb_Description_TextChanged);
            this.rtb_Description.Validating += new System.ComponentModel.CancelEventHandler(this.rtb_Description_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 289);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 56;
            this.label3.Text = "Type";
            // 
            // cb_Type
            // 
            this.cb_Type.FormattingEnabled = true;
            this.cb_Type.Location = new System.Drawing.Point(112, 286);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(165, 21);
            this.cb_Type.TabIndex = 57;
            this.cb_Type.SelectedIndexChanged += new System.EventHandler(this.cb_Type_SelectedIndexChanged);
            // 
            // gb_comment
            // 
            this.gb_comment.Controls.Add(this.lbl_gbFeeback);
            this.gb_comment.Controls.Add(this.btn_Save_Update);
            this.gb_comment.Controls.Add(this.cb_Type);
            this.gb_comment.Controls.Add(this.label3);
            this.gb_comment.Controls.Add(this.rtb_Description);
            this.gb_comment.Controls.Add(this.tb_Code);
            this.gb_comment.Controls.Add(this.label2);
            this.gb_comment.Controls.Add(this.label1);
            this.gb_comment.Location = new System.Drawing.Point(564, 109);
            this.gb_comment.Name = "gb_comment";
            this.gb_comment.Size = new System.Drawing.Size(440, 376);
            this.gb_comment.TabIndex = 58;
            this.gb_comment.TabStop = false;
            this.gb_comment.Text = "groupBox1";
            // 
            // lbl_gbFeeback
            // 
            this.lbl_gbFeeback.AutoSize = true;
            this.lbl_gbFeeback.Location = new System.Drawing.Point(29, 20);
            this.lbl_gbFeeback.Name = "lbl_gbFeeback";
            this.lbl_gbFeeback.Size = new System.Drawing.Size(35, 13);
            this.lbl_gbFeeback.TabIndex = 60;
            this.lbl_gbFeeback.Text = "label4";
            this.lbl_gbFeeback.Visible = false;
            // 
            // btn_Save_Update
            // 
            this.btn_Save_Update.Location = new System.Drawing.Point(313, 326);
            this.btn_Save_Update.Name = "btn_Save_Update";
            this.btn_Save_Update.Size = new System.Drawing.Size(75, 23);
            this.btn_Save_Update.TabIndex = 58;
            this.btn_Save_Update.Text = "button2";
            this.btn_Save_Update.UseVisualStyleBackColor = true;
            this.btn_Save_Update.Click += new System.EventHandler(this.btn_Save_Update_Click);
            // 
            // btn_AddNew
            // 
            this.btn_AddNew.Location = new System.Drawing.Point(26, 669);
            this.btn_AddNew.Name = "btn_AddNew";
            this.btn_AddNew.Size = new System.Drawing.Size(121, 23);
            this.btn_AddNew.TabIndex = 59;
            this.btn_AddNew.Text = "Add New Comment";
            this.btn_AddNew.UseVisualStyleBackColor = true;
            this.btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            // 
            // fg_Comments
            // 
            this.fg_Comments.AllowEditing = false;
            this.fg_Comments.AllowFiltering = true;
            this.fg_Comments.BackColor = System.Drawing.Color.Transparent;
            this.fg_Comments.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Comments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Comments.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Comments.Location = new System.Drawing.Point(26, 110);
            this.fg_Comments.Name = "fg_Comments";
            this.fg_Comments.Rows.DefaultSize = 19;
            this.fg_Comments.Size = new System.Drawing.Size(532, 553);
            this.fg_Comments.StyleInfo = resources.GetString("fg_Comments.StyleInfo");
            this.fg_Comments.TabIndex = 51;
            this.fg_Comments.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Comments_MouseUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(26, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(176, 16);
            this.label4.TabIndex = 60;
            this.label4.Text = "Canned Comments List";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // cComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_AddNew);
            this.Controls.Add(this.gb_comment);
            this.Controls.Add(this.fg_Comments);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cComments";
            this.Size = new System.Drawing.Size(1027, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_comment.ResumeLayout(false);
            this.gb_comment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
