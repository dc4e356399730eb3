/*
 * Lets the user review and edit the calculation scripts of results read through TestHelper. When
 * the form is first shown, the script editor is configured, the grid is filled from
 * helper.readCalcResults, and an introduction help page covers the form until Next reveals the
 * grid. Clicking a grid row highlights it, copies its code and name into the text boxes, and loads
 * that result's calculation into the script editor. Update writes the edited script back, marks
 * both the result and its calculation Modified, saves through the helper, and hides the editor
 * again. Script validation parses the script, asks for test values in a dCalcValData dialog, then
 * evaluates it.
 */
using C1.Win.C1FlexGrid;
using xLabShared;
using xLab.Common;
using TestHelper = xLabShared.TestHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using xLab.Enums;

namespace xLab
{
    public class dImportCalc : Form
    {

        CellStyle csSelected, csNotSelected;
        /// <summary>
        /// Filled by setupFG; each grid row maps back to an entry here through the hidden rs_id
        /// column.
        /// </summary>
        public List<Results> list { get; set; }

        /// <summary>
        /// The result whose row was last clicked; btn_update_Click writes into it, so it is only
        /// set once a row has been clicked.
        /// </summary>
        Results currentResult;

        /// <summary>
        /// Created in dImportCalc_Shown, so setupFG and btn_update_Click rely on the Shown event
        /// having run first.
        /// </summary>
        TestHelper helper;
        GlobalData globalData = GlobalData.Instance;

        private IContainer components;
        private Label label2;
        private CommonControls.ScriptControl scriptControl1;
        private GroupBox gb_Selected;
        private Button btn_update;
        private TextBox tb_ResultName;
        private TextBox tb_resultCode;
        private C1FlexGrid fg_CalcResults;
        private WebBrowser Web_Help;
        private GroupBox gb_Intro;
        private Button btn_WebNext;
        private Button btn_Done;

        /// <summary>
        /// Grid row that currently carries csSelected; -1 means no row has been highlighted yet.
        /// </summary>
        int lastRowSelected = -1;
        public dImportCalc()
        {
            InitializeComponent();
        }

        private void setupFG() {
            list = helper.readCalcResults();

            // A count of 1 keeps only the header row and drops any earlier data rows; four columns
            // give fixed column 0, the hidden id in 1, the code in 2 and the name in 3.
            fg_CalcResults.Rows.Count = 1;
            fg_CalcResults.Cols.Count = 4;
            fg_CalcResults.Cols[1].Name = "rs_id";
            fg_CalcResults.Cols[2].Name = "rs_code";
            fg_CalcResults.Cols[3].Name = "rs_name";
            
            fg_CalcResults.Rows[0][2] = "Code";
            fg_CalcResults.Rows[0][3] = "Name";
            fg_CalcResults.Cols[1].Visible = false;
            fg_CalcResults.ExtendLastCol = true;
            foreach (Results r in list) {
                // Each new row is appended at the end, so Rows.Count - 1 addresses it.
                fg_CalcResults.Rows.Add();
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_id"] = r.res.rs_id;
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_code"] = r.res.rs_code;
                fg_CalcResults.Rows[fg_CalcResults.Rows.Count - 1]["rs_name"] = r.res.rs_name;
            }
        }

        private void dImportCalc_Shown(object sender, EventArgs e)
        {
            helper = new TestHelper();
            
            scriptControl1.methods  = new string[] { "Sex()", "Race()", "OrdDoc()", "OrdLoc()", "Age()", "DOB()", "Fasting()"};
            scriptControl1.keywords = new string[] { "RJSF", "LJ", "RJZF", "LBS", "KG", "IN", "CM", "H", "M", "D", "Y"};
            scriptControl1.snippets = new string[] { "Result('^')", "if(^Condition , T, F )", "Sex()", "Race()", "OrdDoc()", "OrdLoc()", "Age()", "DOB()", "Fasting()",
                                                            "Height(^)", "Weight(^)", "Age(^)", "Rflag(^Code)", 
                                                            "Result(^Code)", "Sqrt(^)", "Log10(^)", "Log(^,base)", "Exp(^)", "Pow(^,Power)", "Round(^,digits)"};
            scriptControl1.declarationSnippets = new string[] { };

            // Repeats the keywords and function names as one pipe-separated pattern for
            // highlighting.
            scriptControl1.keywordHighlight = "RJSF|LJ|RJZF|LBS|KG|IN|CM|H|M|D|Y|if|Sex|Race|OrdDoc|OrdLoc|Age|DOB|Fasting|Height|Weight|Rflag|Result|Sqrt|Log10|Log|Exp|Pow|Round";
            scriptControl1.validateFunction += new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            
            
            scriptControl1.HelpPath = globalData.programDataPath + @"\Help\Utilities\CalsResults.html";
            scriptControl1.initializeControl(false);

            // Both styles use a bold copy of the form font and differ only in colour: blue on
            // white text for the highlighted row, white with black text otherwise.
            csSelected = fg_CalcResults.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);

            csNotSelected = fg_CalcResults.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Bold);

            // Must follow the creation of helper above, since setupFG reads its data through it.
            setupFG();
            fg_CalcResults.MouseUp += fg_CalcResults_MouseUp;

            // The grid and selection panel stay hidden until Next; the intro group is moved to
            // (12,38) and enlarged to 984x620, taking up most of the 1008x662 client area.
            gb_Selected.Visible = false;
            fg_CalcResults.Visible = false;

            gb_Intro.Location = new Point(12, 38);
            gb_Intro.Size = new Size(984, 620);
            String url = globalData.programDataPath + @"\Help\Utilities\iProcedures.html";
            Web_Help.Navigate(url);
        }

        /// <summary>
        /// Follows the same steps as scriptControl1_validateFunction, writing its outcome into
        /// args.
        /// </summary>
        private void scriptControl1_testFunction(string evalText, out vFunctionArgs args)
        {
            args = new vFunctionArgs();
            args.Result = null;
            Functions funcs = new Functions();

            try
            {
                List<Varg> vargList = funcs.getVargList(evalText, out args, tb_resultCode.Text);

                if (args.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(args.ErrorTxt.ToString());
                }
                dCalcValData cv = new dCalcValData(vargList);
                cv.ShowDialog();

                if (cv.cancel == true)
                {
                    return;
                }

                args = funcs.validateExpression(evalText, cv._list);

            }
            catch (Exception ex)
            {
                args.Result = 1;
                args.ErrorTxt = ex.Message;
            }
        }

        /// <summary>
        /// Handler for the editor's validation request. getVargList parses the script against the
        /// current result code and fills Args; any error text is rethrown so the catch reports it
        /// as Result 1 with the message. Otherwise the variables go to dCalcValData for test
        /// values. On cancel, Args stays as getVargList left it; on OK, validateExpression
        /// evaluates the script with the entered values and replaces Args.
        /// </summary>
        private void scriptControl1_validateFunction(string script, out vFunctionArgs Args)
        {
            Args = new vFunctionArgs();
            Args.Result = null;
            Functions funcs = new Functions();

            try
            {
                List<Varg> vargList = funcs.getVargList(script, out Args, tb_resultCode.Text);

                if (Args.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(Args.ErrorTxt.ToString());
                }
                dCalcValData cv = new dCalcValData(vargList);
                cv.ShowDialog();

                if (cv.cancel == true)
                {
                    return;
                }

                Args = funcs.validateExpression(script, cv._list);

            }
            catch (Exception ex)
            {
                Args.Result = 1;
                Args.ErrorTxt = ex.Message;
            }
        }

        private void fg_CalcResults_MouseUp(object sender, MouseEventArgs e)
        {
            int row = fg_CalcResults.MouseRow;
            int col = fg_CalcResults.MouseCol;

            // if the cell is outside valid range, then return
            if (row < 1 || row > fg_CalcResults.Rows.Count - 1 || col < 1) return;

            // The previous highlight is reset before the new one is applied, so only one row shows
            // csSelected at a time.
            if (lastRowSelected != -1)
                fg_CalcResults.Rows[lastRowSelected].Style = csNotSelected;

            lastRowSelected = row;

            Row fgRow = fg_CalcResults.Rows[row];

            fgRow.Style = csSelected;

            tb_resultCode.Text = fgRow["rs_code"].ToString();
            tb_ResultName.Text = fgRow["rs_name"].ToString();

            scriptControl1.Clear();

            // The hidden rs_id cell links the grid row back to its Results entry; for example, a
            // row holding rs_id 5 loads the entry whose res.rs_id is 5.
            currentResult = list.Find(r => r.res.rs_id == Convert.ToInt32(fgRow["rs_id"]));
            scriptControl1.Fill(currentResult.calculation.calc_cal);

            gb_Selected.Visible = true;
            scriptControl1.Visible = true;
        }

        private void btn_WebNext_Click(object sender, EventArgs e)
        {
            // This is the only shown path that makes the grid visible, switching from the intro
            // page to the list.
            gb_Intro.Visible = false;
            fg_CalcResults.Visible = true;
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            // Status is set on both the result and its calculation before saving. The panel and
            // editor are hidden afterwards, so another row must be clicked before the next update.
            currentResult.calculation.calc_cal = scriptControl1.Retrieve();
            currentResult.status = eStatus.Modified;
            currentResult.calculation.status = eStatus.Modified;
            helper.saveResults(currentResult, true);

            gb_Selected.Visible = false;
            scriptControl1.Visible = false;
        }

        private void btn_Done_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called from Dispose rather than from the
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout; the position and size given here for gb_Intro are overridden in
        /// dImportCalc_Shown, and the Shown handler is wired near the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.scriptControl1 = new CommonControls.ScriptControl();
            this.gb_Selected = new System.Windows.Forms.GroupBox();
            this.btn_update = new System.Windows.Forms.Button();
            this.tb_ResultName = new System.Windows.Forms.TextBox();
            this.tb_resultCode = new System.Windows.Forms.TextBox();
            this.Web_Help = new System.Windows.Forms.WebBrowser();
            this.gb_Intro = new System.Windows.Forms.GroupBox();
            this.btn_WebNext = new System.Windows.Forms.Button();
            this.fg_CalcResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Done = new System.Windows.Forms.Button();
            this.gb_Selected.SuspendLayout();
            this.gb_Intro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_CalcResults)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 16);
            this.label2.TabIndex = 37;
            this.label2.Text = "Update Imported Calculations";
            // 
            // scriptControl1
            // 
            this.scriptControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scriptControl1.declarationSnippets = null;
            this.scriptControl1.HelpPath = null;
            this.scriptControl1.keywordHighlight = null;
            this.scriptControl1.keywords = null;
            this.scriptControl1.Location = new System.Drawing.Point(15, 219);
            this.scriptControl1.methods = null;
            this.scriptControl1.Name = "scriptControl1";
            this.scriptControl1.Size = new System.Drawing.Size(889, 384);
            this.scriptControl1.snippets = null;
            this.scriptControl1.TabIndex = 39;
            // 
            // gb_Selected
            // 
            this.gb_Selected.Controls.Add(this.btn_update);
            this.gb_Selected.Controls.Add(this.tb_ResultName);
            this.gb_Selected.Controls.Add(this.tb_resultCode);
            this.gb_Selected.Location = new System.Drawing.Point(522, 61);
            this.gb_Selected.Name = "gb_Selected";
            this.gb_Selected.Size = new System.Drawing.Size(398, 151);
            this.gb_Selected.TabIndex = 40;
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
            // Web_Help
            // 
            this.Web_Help.IsWebBrowserContextMenuEnabled = false;
            this.Web_Help.Location = new System.Drawing.Point(6, 19);
            this.Web_Help.MinimumSize = new System.Drawing.Size(20, 20);
            this.Web_Help.Name = "Web_Help";
            this.Web_Help.Size = new System.Drawing.Size(941, 474);
            this.Web_Help.TabIndex = 41;
            // 
            // gb_Intro
            // 
            this.gb_Intro.Controls.Add(this.btn_WebNext);
            this.gb_Intro.Controls.Add(this.Web_Help);
            this.gb_Intro.Location = new System.Drawing.Point(938, 245);
            this.gb_Intro.Name = "gb_Intro";
            this.gb_Intro.Size = new System.Drawing.Size(237, 184);
            this.gb_Intro.TabIndex = 42;
            this.gb_Intro.TabStop = false;
            this.gb_Intro.Text = "Introduction";
            // 
            // btn_WebNext
            // 
            this.btn_WebNext.Location = new System.Drawing.Point(749, 528);
            this.btn_WebNext.Name = "btn_WebNext";
            this.btn_WebNext.Size = new System.Drawing.Size(75, 23);
            this.btn_WebNext.TabIndex = 42;
            this.btn_WebNext.Text = "Next";
            this.btn_WebNext.UseVisualStyleBackColor = true;
            this.btn_WebNext.Click += new System.EventHandler(this.btn_WebNext_Click);
            // 
            // fg_CalcResults
            // 
            this.fg_CalcResults.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_CalcResults.Location = new System.Drawing.Point(15, 63);
            this.fg_CalcResults.Name = "fg_CalcResults";
            this.fg_CalcResults.Rows.DefaultSize = 19;
            this.fg_CalcResults.Size = new System.Drawing.Size(419, 150);
            this.fg_CalcResults.TabIndex = 38;
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(829, 627);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 43;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // dImportCalc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.ControlBox = false;
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.gb_Intro);
            this.Controls.Add(this.gb_Selected);
            this.Controls.Add(this.scriptControl1);
            this.Controls.Add(this.fg_CalcResults);
            this.Controls.Add(this.label2);
            this.Name = "dImportCalc";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Calculations";
            this.Shown += new System.EventHandler(this.dImportCalc_Shown);
            this.gb_Selected.ResumeLayout(false);
            this.gb_Selected.PerformLayout();
            this.gb_Intro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_CalcResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
