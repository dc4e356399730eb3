/*
 * Edits the calculation scripts of calculated results: the results are loaded through TestHelper
 * into a grid, and clicking a row loads that result's script into the script editor. The user can
 * test the script against values entered in a dialog, then save it back as validated. The
 * constructor only builds the layout; InitControl creates the helper, registers the editor
 * handlers, builds the row styles and fills the grid, so it must run before the grid or save paths
 * are used. The grid selection, editor and save steps share lastRowSelected, currentResult and
 * mScriptDirty, and isDirty reads the flag to offer saving pending edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLabShared;
using xLab.Common;
using TestHelper = xLabShared.TestHelper;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// Maintenance for calculated results
    /// </summary>
    public class cCalcResults : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Row styles created in InitControl: the clicked row gets csSelected and the previously
        /// clicked row is set back to csNotSelected.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        /// <summary>
        /// Set by every script text change and cleared after a row is loaded or saved; isDirty
        /// prompts only while it is true.
        /// </summary>
        private bool mScriptDirty;

        /// <summary>
        /// The entry of list whose rs_id matches the clicked row; it is null until the first row
        /// click, and btn_update_Click writes the edited script into it.
        /// </summary>
        private Results currentResult;

        /// <summary>
        /// Assigned in InitControl; setupFG and btn_update_Click both depend on it.
        /// </summary>
        TestHelper helper;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gb_Selected;
        private System.Windows.Forms.Button btn_update;
        private System.Windows.Forms.TextBox tb_ResultName;
        private System.Windows.Forms.TextBox tb_resultCode;
        private CommonControls.ScriptControl scriptControl1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_CalcResults;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hL7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Intro;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_WebNext;
        private System.Windows.Forms.Label label2;

        xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;

        /// For reference
        public List<Results> list { get; set; }

        /// <summary>
        /// Grid index of the highlighted row, or -1 before any row has been clicked;
        /// btn_update_Click does nothing while it is -1.
        /// </summary>
        int lastRowSelected = -1;

        public cCalcResults()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup user control
        /// </summary>
        public void InitControl()
        {
            helper = new TestHelper();
            MenuColors.SetScreenToolStrip(menuStrip1);

            this.BackColor = Color.Transparent;

            // Removing a delegate that is not attached has no effect, so unsubscribing first keeps
            // a repeated InitControl call from attaching each handler twice.
            scriptControl1.validateFunction -= new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction -= new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.ScriptTextChanged -= new EventHandler(scriptControl1_ScriptTextChanged);

            scriptControl1.methods = new String[] { "Sex()", "Race()", "OrdDoc()", "OrdLoc()", "Age()", "DOB()", "Fasting()", };
            scriptControl1.keywords = new String[] { "RJSF", "LJ", "RJZF", "LBS", "KG", "IN", "CM", "H", "M", "D", "Y" };
            scriptControl1.snippets = new String[] { 
                                        @"Result('^')"
                                        ,@"if(^Condition , T, F )"
                                        ,"Sex()"
                                        ,"Race()"
                                        ,"OrdDoc()"
                                        ,"OrdLoc()"
                                        ,"Age()"
                                        ,"DOB()"
                                        ,"Fasting()"
                                        ,"Height(^)"
                                        ,"Weight(^)"
                                        ,"Age(^)"
                                        ,"Rflag(^Code)"
                                        ,"Result(^Code)"
                                        ,"Sqrt(^)"
                                        ,"Log10(^)"
                                        ,"Log(^,base)"
                                        ,"Exp(^)"
                                        ,"Pow(^,Power)"
                                        ,"Round(^,digits)"
                                    };
            scriptControl1.declarationSnippets = new String[] { };
            // A '|'-separated list of the keywords and function names from the lists above plus
            // "if".
            scriptControl1.keywordHighlight = "RJSF|LJ|RJZF|LBS|KG|IN|CM|H|M|D|Y|if|Sex|Race|OrdDoc|OrdLoc|Age|DOB|Fasting|Height|Weight|Rflag|Result|Sqrt|Log10|Log|Exp|Pow|Round";

            scriptControl1.validateFunction += new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction += new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.ScriptTextChanged += new EventHandler(scriptControl1_ScriptTextChanged);

            scriptControl1.HelpPath = string.Format(@"{0}\Help\Utilities\CalcResults.html", globalData.programDataPath);

            // The editor stays hidden until Next is pressed or a row is clicked.
            scriptControl1.initializeControl(false);
            this.scriptControl1.Visible = false;

            // Both styles are bold and differ only in colors: white on blue for the selected row,
            // black on white otherwise.
            csSelected = fg_CalcResults.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_CalcResults.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

            // Must follow the helper assignment above, because setupFG reads its data through
            // helper.
            this.setupFG();

            fg_CalcResults.MouseUp += new MouseEventHandler(fg_CalcResults_MouseUp);

            this.gb_Selected.Visible = false;
            this.fg_CalcResults.Visible = false;

            // The intro box is moved and enlarged over the grid area; it is the only part shown
            // until btn_WebNext_Click hides it.
            this.gb_Intro.Location = new Point(15, 47);
            this.gb_Intro.Size = new System.Drawing.Size(829, 263);
            this.gb_Intro.Visible = true;

            // Cleared last, so a freshly initialized control reports no pending script edits.
            mScriptDirty = false;
        }

        /// <summary>
        /// Returns true only when the user picks Cancel in the exit prompt; Yes saves through
        /// btn_update_Click and No drops the edits, both returning false, and with no edits no
        /// prompt is shown.
        /// </summary>
        public bool isDirty()
        {
            if (mScriptDirty)
            {
                CommonLib.MsgBoxExit msg = new CommonLib.MsgBoxExit();
                msg.ShowDialog();



                switch (msg.DialogResult)
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        return true;
                    case DialogResult.Yes:
                        btn_update_Click(this, EventArgs.Empty);
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Initlaize flex grid
        /// </summary>
        private void setupFG()
        {
            // Layout: column 0 is the fixed column hidden by the designer's ColumnInfo, column 1
            // holds the hidden rs_id, and columns 2 and 3 hold code and name under header row 0.
            // Each entry is appended as the new last row, so list[i] lands in grid row i + 1; an
            // empty list leaves only the header.
            list = helper.readCalcResults();

            fg_CalcResults.Rows.Count = 1;
            fg_CalcResults.Cols.Count = 4;

            fg_CalcResults.Cols[1].Name = "rs_id";
            fg_CalcResults.Cols[2].Name = "rs_code";
            fg_CalcResults.Cols[3].Name = "rs_name";

            fg_CalcResults.Rows[0][2] = "Code";
            fg_CalcResults.Rows[0][3] = "Name";

            fg_CalcResults.Cols["rs_id"].Visible = false;
            fg_CalcResults.ExtendLastCol = true;

            foreach (Results result in list)
            {
                fg_CalcResults.Rows.Add();
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_id"] = result.res.rs_id;
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_code"] = result.res.rs_code;
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_name"] = result.res.rs_name;
            }
        }


        /// <summary>
        /// Follows the same steps as scriptControl1_validateFunction but leaves the evaluated
        /// result as returned, without the decimal-place conversion.
        /// </summary>
        private void scriptControl1_testFunction(string script, out vFunctionArgs Args)
        {
            Args = new vFunctionArgs();
            Args.Result = null;

            xLab.Common.Functions f = new xLab.Common.Functions();

            try
            {
                List<Varg> lst = f.getVargList(script, out Args, tb_resultCode.Text);

                if (Args.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(Args.ErrorTxt.ToString());
                }

                dCalcValData val = new dCalcValData(lst);

                val.ShowDialog();

                if (val.cancel)
                {
                    return;
                }

                Args = f.validateExpression(script, val._list);
            }
            catch (Exception ex)
            {
                Args.Result = 1;
                Args.ErrorTxt = ex.Message;
            }
        }

        /// <summary>
        /// Null or empty error text counts as success and shows the result in black on white; any
        /// error text is shown in white on red.
        /// </summary>
        private void scriptControl1_popupFunction(vFunctionArgs Args, out CommonControls.ScriptControl.Feedback feedback)
        {
            feedback = new CommonControls.ScriptControl.Feedback();
            if (String.IsNullOrEmpty((string)Args.ErrorTxt))
            {
                feedback.msg = string.Format("Validation Complete: Result = {0}", (object)Args.Result);
                feedback.backcolor = Color.White;
                feedback.forecolor = Color.Black;
            }
            else
            {
                feedback.msg = "Validation Error: " + Args.ErrorTxt;
                feedback.backcolor = Color.Red;
                feedback.forecolor = Color.White;
            }
        }

        /// <summary>
        /// getVargList collects the values the script needs, using the code in tb_resultCode, and
        /// any error text it reports is thrown so the catch sets Result to 1 with the message. If
        /// the value dialog is cancelled, the method returns the Args from getVargList. Otherwise
        /// validateExpression evaluates the script with the entered values.
        /// </summary>
        private void scriptControl1_validateFunction(string script, out vFunctionArgs Args)
        {
            Args = new vFunctionArgs();
            Args.Result = null;
            Functions f = new Functions();
            TestHelper th = new TestHelper();

            try
            {
                List<Varg> lst = f.getVargList(script, out Args, tb_resultCode.Text);

                if (Args.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(Args.ErrorTxt.ToString());
                }

                dCalcValData val = new dCalcValData(lst);

                val.ShowDialog();

                if (val.cancel)
                {
                    return;
                }

                Args = f.validateExpression(script, val._list);

                // On success the raw value is passed through returnNumericResult, using the
                // decimal places configured for the result whose code is in tb_resultCode, and its
                // sResult replaces Result.
                if (Args.ErrorTxt == null || Args.ErrorTxt.ToString() == string.Empty)
                {
                    numericResult nr = TestHelper.returnNumericResult(Args.Result.ToString(), th.returnDP(th.returnResultIDByCode(tb_resultCode.Text)));
                    Args.Result = nr.sResult;
                }
            }
            catch (Exception ex)
            {
                Args.Result = 1;
                Args.ErrorTxt = ex.Message;
            }
        }

        private void scriptControl1_ScriptTextChanged(object sender, EventArgs e)
        {
            mScriptDirty = true;
        }

        private void fg_CalcResults_MouseUp(object sender, MouseEventArgs e)
        {
            int mouseRow = fg_CalcResults.MouseRow;
            int mouseCol = fg_CalcResults.MouseCol;

            // No selection on details bar
            if (mouseRow < 1 || mouseRow > fg_CalcResults.Rows.Count - 1 || mouseCol < 1)
            {
                return;
            }

            if (lastRowSelected != -1)
            {
                fg_CalcResults.Rows[lastRowSelected].Style = csNotSelected;
            }

            // For example, clicking grid row 3 stores 3 here, and the next click restores row 3 to
            // csNotSelected.
            lastRowSelected = mouseRow;

            Row sRow = fg_CalcResults.Rows[mouseRow];
            sRow.Style = csSelected;

            tb_resultCode.Text = sRow["rs_code"].ToString();
            tb_ResultName.Text = sRow["rs_name"].ToString();

            scriptControl1.Clear();

            // The hidden rs_id cell links the grid row back to its Results entry, so row order and
            // list order need not match.
            currentResult = list.Find(delegate(Results r) { return r.res.rs_id == Convert.ToInt32(sRow["rs_id"]); });

            scriptControl1.Fill(currentResult.calculation.calc_cal);

            this.gb_Selected.Visible = true;
            this.scriptControl1.Visible = true;

            // Reset after Clear and Fill, so switching rows drops the previous script's flag and
            // the loaded text counts as unedited.
            mScriptDirty = false;
        }

        /// <summary>
        /// Shows the grid and editor; the selected-result box appears only after a row is clicked.
        /// </summary>
        private void btn_WebNext_Click(object sender, EventArgs e)
        {
            this.gb_Intro.Visible = false;

            this.fg_CalcResults.Visible = true;
            this.scriptControl1.Visible = true;
        }

        /// <summary>
        /// Used by the Update button, the Save (F10) menu item and isDirty. It writes the editor
        /// text into the current result, marks both the result and its calculation VALIDATED, saves
        /// through helper and hides the editor until another row is clicked.
        /// </summary>
        private void btn_update_Click(object sender, EventArgs e)
        {
            if (lastRowSelected == -1)
            {
                return;
            }

            currentResult.calculation.calc_cal = scriptControl1.Retrieve();
            currentResult.status = eStatus.VALIDATED;
            currentResult.calculation.status = eStatus.VALIDATED;

            helper.saveResults(currentResult, true);

            this.gb_Selected.Visible = false;
            this.scriptControl1.Visible = false;

            mScriptDirty = false;
        }

        /// <summary>
        /// Disposes the designer component container along with the control.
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
        /// Designer layout; gb_Intro's position and size here are replaced in InitControl, and
        /// label1's text comes from the control's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cCalcResults));
            this.gb_Selected = new System.Windows.Forms.GroupBox();
            this.btn_update = new System.Windows.Forms.Button();
            this.tb_ResultName = new System.Windows.Forms.TextBox();
            this.tb_resultCode = new System.Windows.Forms.TextBox();
            this.scriptControl1 = new CommonControls.ScriptControl();
            this.fg_CalcResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Intro = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_WebNext = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.gb_Selected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_CalcResults)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.gb_Intro.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Selected
            // 
            this.gb_Selected.Controls.Add(this.btn_update);
            this.gb_Selected.Controls.Add(this.tb_ResultName);
            this.gb_Selected.Controls.Add(this.tb_resultCode);
            this.gb_Selected.Location = new System.Drawing.Point(528, 98);
            this.gb_Selected.Name = "gb_Selected";
            this.gb_Selected.Size = new System.Drawing.Size(398, 151);
            this.gb_Selected.TabIndex = 46;
            this.gb_Selected.TabStop = false;
            this.gb_Selected.Text = "Selected Calculated Result";
            // 
            // btn_update
            // 
            this.btn_update.Location = new System.Drawing.Point(254, 104);
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new System.Drawing.Size(75, 23);
            this.btn_update.TabIndex = 2;
            this.btn_update.Text = "Update";
            this.btn_update.UseVisualStyleBackColor = true;
            this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
            // 
            // tb_ResultName
            // 
            this.tb_ResultName.Location = new System.Drawing.Point(16, 45);
            this.tb_ResultName.Name = "tb_ResultName";
            this.tb_ResultName.Size = new System.Drawing.Size(366, 20);
            this.tb_ResultName.TabIndex = 1;
            // 
            // tb_resultCode
            // 
            this.tb_resultCode.Location = new System.Drawing.Point(16, 19);
            this.tb_resultCode.Name = "tb_resultCode";
            this.tb_resultCode.Size = new System.Drawing.Size(100, 20);
            this.tb_resultCode.TabIndex = 0;
            // 
            // scriptControl1
            // 
            this.scriptControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scriptControl1.declarationSnippets = null;
            this.scriptControl1.HelpPath = null;
            this.scriptControl1.keywordHighlight = null;
            this.scriptControl1.keywords = null;
            this.scriptControl1.Location = new System.Drawing.Point(21, 312);
            this.scriptControl1.methods = null;
            this.scriptControl1.Name = "scriptControl1";
            this.scriptControl1.Size = new System.Drawing.Size(889, 384);
            this.scriptControl1.snippets = null;
            this.scriptControl1.TabIndex = 45;
            // 
            // fg_CalcResults
            // 
            this.fg_CalcResults.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_CalcResults.Location = new System.Drawing.Point(21, 100);
            this.fg_CalcResults.Name = "fg_CalcResults";
            this.fg_CalcResults.Rows.DefaultSize = 19;
            this.fg_CalcResults.Size = new System.Drawing.Size(419, 193);
            this.fg_CalcResults.TabIndex = 44;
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
            this.menuStrip1.TabIndex = 51;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.btn_update_Click);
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
            // 
            // gb_Intro
            // 
            this.gb_Intro.Controls.Add(this.label1);
            this.gb_Intro.Controls.Add(this.btn_WebNext);
            this.gb_Intro.Location = new System.Drawing.Point(965, 220);
            this.gb_Intro.Name = "gb_Intro";
            this.gb_Intro.Size = new System.Drawing.Size(152, 263);
            this.gb_Intro.TabIndex = 52;
            this.gb_Intro.TabStop = false;
            this.gb_Intro.Text = "Introduction";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(560, 72);
            this.label1.TabIndex = 45;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // btn_WebNext
            // 
            this.btn_WebNext.Location = new System.Drawing.Point(508, 134);
            this.btn_WebNext.Name = "btn_WebNext";
            this.btn_WebNext.Size = new System.Drawing.Size(75, 23);
            this.btn_WebNext.TabIndex = 44;
            this.btn_WebNext.Text = "Next";
            this.btn_WebNext.UseVisualStyleBackColor = true;
            this.btn_WebNext.Click += new System.EventHandler(this.btn_WebNext_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(18, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(169, 16);
            this.label2.TabIndex = 53;
            this.label2.Text = "Edit Calculated Results";
            // 
            // cCalcResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gb_Intro);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gb_Selected);
            this.Controls.Add(this.scriptControl1);
            this.Controls.Add(this.fg_CalcResults);
            this.Name = "cCalcResults";
            this.Size = new System.Drawing.Size(1027, 720);
            this.gb_Selected.ResumeLayout(false);
            this.gb_Selected.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_CalcResults)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Intro.ResumeLayout(false);
            this.gb_Intro.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
