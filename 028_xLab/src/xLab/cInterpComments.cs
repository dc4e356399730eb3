/*
 * A Windows Forms control for editing rules that attach interpretive comment text to one result
 * code. Picking a code, by typing it and leaving the box or through the F3 lookup, sets
 * currentResult and calls setupExistingScript, which lists that result's stored rules in the grid.
 * Clicking a grid row or Create New puts a rule into interpComment and the script editor, where
 * the text is a condition, the word Then and the comment. Validation runs through scriptControl1's
 * validateFunction and popupFunction hooks and sets scriptValidated. Either save path splits the
 * script at its first THEN and writes it through IntCmtHelper. InitControl has to run before use,
 * since it builds the grid columns and attaches the editor handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using xLab.Common;
using TestHelper = xLabShared.TestHelper;
using System.Reflection;
using C1.Win.C1FlexGrid;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// Holds the result being edited, the rule under edit and the dirty and validated flags that
    /// the button handlers below read and reset.
    /// </summary>
    public class cInterpComments : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Set by any editor text change and cleared by a save or by answering No in isDirty's
        /// dialog.
        /// </summary>
        private bool mScriptDirty;
        /// <summary>
        /// Gates btn_SaveRule_Click. It is set by a successful validation or by loading a stored
        /// rule from the grid, and cleared by an edit or Cancel.
        /// </summary>
        private bool scriptValidated;
        /// <summary>
        /// The rule under edit. It stays null until a grid row is clicked or Create New is pressed,
        /// and both save paths and delete write through it.
        /// </summary>
        private xLabShared.InterpComments interpComment;
        /// <summary>
        /// The rs_id of the chosen result, -1 until a code is resolved. Saves store it in ic_rsid
        /// and setupExistingScript reads rules by it.
        /// </summary>
        int currentResult = -1;
        xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;
        xLabShared.xLogger logger = xLabShared.xLogger.Instance;
        public cInterpComments()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sets up the grid columns, the editor vocabulary and the handlers, and hides the editing
        /// controls until a result is chosen.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;
            // Column 0 is hidden by the designer's ColumnInfo and column 1 holds the
            // InterpComments object and is hidden too, so only Condition and Action show.
            fg_cmtlist.Cols.Count = 4;
            fg_cmtlist.Rows.Count = 1;
            fg_cmtlist.Cols[1].Name = "object";
            fg_cmtlist.Cols[2].Name = "Script";
            fg_cmtlist.Cols[3].Name = "Action";
            fg_cmtlist.Cols[1].Visible = false;
            fg_cmtlist.Rows[0][2] = "Condition";
            fg_cmtlist.Rows[0][3] = "Action";
            fg_cmtlist.MouseUp += new MouseEventHandler(fg_cmtlist_MouseUp);
            fg_cmtlist.Visible = false;
            tb_rCode.Text = string.Empty;
            tb_rName.Text = string.Empty;
            // Removing each handler before adding it keeps repeated InitControl calls from
            // stacking duplicate subscriptions. Removing a delegate that was never attached does
            // nothing.
            scriptControl1.validateFunction -= new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction -= new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.ScriptTextChanged -= new EventHandler(scriptControl1_ScriptTextChanged);
            scriptControl1.methods = new string[] { "Sex()","Race()","OrdDoc()", "OrdLoc()", "Age()", "DOB()", "Fasting()", "Result()", "Rflag()", "Dflag()", "Height()", "Weight()", 
                "Sqrt()", "Log()", "Po1()","Round()"};
            scriptControl1.keywords = new string[] { "LBS", "KG", "IN", "CM", "H", "M", "D", "Y" };
            scriptControl1.snippets = new string[] {  "Result('^')"
                                                    , "if(^Condition , T, F )"
                                                    , "Sex()","Race()"
                                                    , "OrdDoc()"
                                                    , "OrdLoc()"
                                                    , "Age()"
                                                    , "DOB()"
                                                    , "Fasting()"
                                                    , "Height(^)"
                                                    , "Weight(^)"
                                                    , "Age(^)"
                                                    , "Rflag(^Code)"
                                                    , "Result(^Code)"
                                                    , "Sqrt(^)"
                                                    , "Log10(^)"
                                                    , "Log(^,base)"
                                                    , "Exp(^)"
                                                    , "Pow(^,Power)"
                                                    , "Round(^,digits)"};
            scriptControl1.declarationSnippets = new string[] {};
            // One pipe-separated string of the words the editor highlights: the keywords plus the
            // function names used in methods and snippets.
            scriptControl1.keywordHighlight = "LBS|KG|IN|CM|H|M|D|Y|if|Sex|Race|OrdDoc|OrdLoc|Age|DOB|Fasting|Height|Weight|Rflag|Result|Sqrt|Log10|Log|Exp|Pow|Round";

            scriptControl1.validateFunction += new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction += new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.HelpPath = string.Format("{0}\\Help\\Utilities\\InterpComments.html", globalData.programDataPath);
            scriptControl1.initializeControl(true);
            // The text-changed handler is attached only after initializeControl, so a text change
            // raised during it, if any, does not mark the script dirty.
            scriptControl1.ScriptTextChanged += new EventHandler(scriptControl1_ScriptTextChanged);
            scriptControl1.Visible = false;
            btn_SaveRule.Visible = false;
            btn_CreateNew.Visible = false;
            btn_DeleteRule.Visible = false;
            btn_Cancel.Visible = false;
            mScriptDirty = false;
        }
        /// <summary>
        /// Returns true only when the user picks Cancel, meaning the caller should stay on this
        /// screen. No discards the edit by clearing mScriptDirty. Yes or any other answer returns
        /// false and leaves the flag as it is.
        /// </summary>
        public bool isDirty()
        {
            if (mScriptDirty == false)
            {
                return false;
            }

            CommonLib.MsgBoxExit dlg = new CommonLib.MsgBoxExit();
            dlg.ShowDialog();
            switch (dlg.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    mScriptDirty = false;
                    return false;
                case DialogResult.Yes:
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Any edit invalidates the earlier validation, so Save Rule asks for a new one.
        /// </summary>
        private void scriptControl1_ScriptTextChanged(object sender, EventArgs e)
        {
            mScriptDirty = true;
            scriptValidated = false;
            btn_SaveRule.Visible = true;
        }
        /// <summary>
        /// An empty ErrorTxt means validateScript succeeded. Args.Result then holds the generated
        /// comment, which is shown in a message box, and the script counts as validated. Otherwise
        /// a red error banner is returned.
        /// </summary>
        private void scriptControl1_popupFunction(vFunctionArgs Args, out CommonControls.ScriptControl.Feedback feedback)
        {
            feedback = new CommonControls.ScriptControl.Feedback();
            if (string.IsNullOrEmpty((string)Args.ErrorTxt))
            {
                feedback.msg = "Validation Complete: Syntax is correct";
                feedback.backcolor = Color.White;
                feedback.forecolor = Color.Black;
                MessageBox.Show(string.Format("Interperative Comment:\n{0}", Args.Result));
                scriptValidated = true;
            }
            else
            {
                feedback.msg = "Validation Error: " + (string)Args.ErrorTxt;
                feedback.backcolor = Color.Red;
                feedback.forecolor = Color.White;
            }
        }
        /// <summary>
        /// Called by the editor to check a script. It only sets scriptValidated, and the message
        /// and colours come from popupFunction.
        /// </summary>
        private void scriptControl1_validateFunction(string script, out vFunctionArgs Args)
        {
            if (validateScript(script, out Args))
            {
                scriptValidated = true;
            }
        }
        /// <summary>
        /// Checks that a THEN is present, collects the condition's variables, asks the user for
        /// test values and builds the comment from them. On success it returns true with Result set
        /// to the comment. Any other outcome returns false with ErrorTxt set.
        /// </summary>
        private bool validateScript(string script, out vFunctionArgs Args)
        {
            Args = new vFunctionArgs();
            Args.Result = null;
            Functions functions = new Functions();
            TestHelper th = new TestHelper();
            try
            {
                // Case-insensitive search for the first THEN. For "Age() > 50 Then High" CPos is
                // 11, and -1 means there is no action part.
                int CPos = script.ToUpper().IndexOf("THEN");
                if (CPos < 0)
                {
                    Args.ErrorTxt = "Missing 'Then' statement";
                    return false;
                }
                string Condition = script.Substring(0, CPos);

                // getVargList replaces Args. Any error text it reports is rethrown, so the catch
                // below records it with Result set to 1.
                List<Varg> VariableList = functions.getVargList(script, out Args, string.Empty); //gets the list of variables for the condition
                if (Args.ErrorTxt.ToString() != "")
                {
                    throw new Exception(Args.ErrorTxt.ToString());
                }
                // The dialog is built even when there are no variables, so that its _list can
                // always be passed to makeIntCmt. It is shown only when there are values to enter.
                dCalcValData CValData = new dCalcValData(VariableList); //present the values boxes
                if (VariableList.Count > 0)
                {
                    CValData.ShowDialog();
                    if (CValData.cancel)
                    {
                        Args.ErrorTxt = "Validation cancelled";
                        return false;
                    }
                }

                string Comment = functions.makeIntCmt(script, CValData._list, out Args,true);
                if ((Args.ErrorTxt == null) || (Args.ErrorTxt.ToString() == ""))
                {
                    Args.Result = Comment ;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            catch (Exception ex)
            {
                // Result set to 1 marks a failure, and ErrorTxt carries the exception message for
                // popupFunction.
                Args.Result = 1;
                Args.ErrorTxt = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// F3 opens a lookup over resultstatic, filtered by the typed prefix. For example "GLU"
        /// gives Where rs_code Like 'GLU%' Order By rs_code. Choosing a row fills the code and
        /// name, looks up its rs_id and reloads the rule list. Errors are logged, and the
        /// connection is closed in finally.
        /// </summary>
        private void tb_rCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                MySQLHelper mysql = null;
                try
                {
                    mysql = new MySQLHelper();
                    string sqlStr = "Select rs_code AS Code, rs_name AS Name FROM resultstatic ";
                    if (tb_rCode.Text != string.Empty)
                    {
                        sqlStr = string.Format("{0} Where rs_code Like '{1}%'", sqlStr, MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_rCode.Text));
                    }
                    sqlStr += " Order By rs_code";
                    FindPopUp findPopUp = new FindPopUp(sqlStr, "Select Result",tb_rCode);
                    findPopUp.ShowDialog(this);
                    if (findPopUp.Selected != null)
                    {
                        tb_rCode.Text = findPopUp.Selected["Code"].ToString();
                        tb_rName.Text = findPopUp.Selected["Name"].ToString();
                        sqlStr = "Select rs_id from resultstatic Where rs_code = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(findPopUp.Selected["Code"].ToString()) + "'";
                        currentResult = mysql.getScalarInt(sqlStr);
                        setupExistingScript();
                    }
                }
                catch (Exception ex)
                {
                    logger.logEvnt(xLogger.ErrorType.Error, "Interpretive", ex.Message.ToString());

                }
                finally
                {
                    if (mysql != null)
                    {
                        mysql.Disconnect();
                    }
                }
            }
        }
        /// <summary>
        /// An empty box is not checked. An unknown code shows an error and sets e.Cancel, which
        /// keeps focus in the box. A valid code sets the name and currentResult and reloads the
        /// rules.
        /// </summary>
        private void tb_rCode_Validating(object sender, CancelEventArgs e)
        {
            if (tb_rCode.Text != string.Empty)
            {
                TestHelper th = new TestHelper();
                Result result = th.readResultByID((int?)th.returnResultIDByCode(tb_rCode.Text));
                if (result == null || Convert.ToInt32(result.rs_id) < 0)
                {
                    err.SetError(tb_rCode, "Entered Result Code not a valid Result code");
                    e.Cancel = true;
                    return;
                }
                tb_rName.Text = result.rs_name;
                currentResult = Convert.ToInt32(result.rs_id);
                setupExistingScript();
            }
        }
        /// <summary>
        /// MouseRow is 0 on the header row and -1 off the rows, so both are ignored.
        /// </summary>
        void fg_cmtlist_MouseUp(object sender, MouseEventArgs e)
        {
            int row = fg_cmtlist.MouseRow;
            if (row < 1)
            {
                return;
            }
            interpComment = (InterpComments)fg_cmtlist.Rows[row]["Object"];
            // Rebuilds the editor text as condition + "Then" + newline + action, the same shape
            // the save paths split apart again.
            string scriptString = interpComment.ic_script.Get() + "Then" + Environment.NewLine + interpComment.ic_text.Get();
            scriptControl1.Fill(scriptString);
            lbl_feedback.Visible = false;
            scriptControl1.Visible = true;
            // A stored rule counts as already validated, so it can be saved again without editing.
            scriptValidated = true;
            btn_CreateNew.Visible = false;
            btn_Cancel.Visible = true;
            btn_DeleteRule.Visible = true;
            scriptControl1.Focus();
        }
        /// <summary>
        /// Clears the editor and rebuilds the grid from the stored rules of currentResult. The row
        /// count is reset to the header first so old rows go away, then one row is added per rule
        /// with the object in the hidden column.
        /// </summary>
        private void setupExistingScript()
        {
            scriptControl1.Clear();
            IntCmtHelper intCmtHelper = new IntCmtHelper();
            List<InterpComments> intComments = intCmtHelper.readIntComByRsid(currentResult);
            btn_CreateNew.Visible = true;
            fg_cmtlist.Rows.Count = 1;
            foreach (InterpComments intComm in intComments)
            {
                fg_cmtlist.Rows.Add();
                fg_cmtlist.Rows[fg_cmtlist.Rows.Count - 1]["object"] = intComm;
                fg_cmtlist.Rows[fg_cmtlist.Rows.Count - 1]["Script"] = intComm.ic_script.Get();
                fg_cmtlist.Rows[fg_cmtlist.Rows.Count - 1]["Action"] = intComm.ic_text.Get();
            }
            fg_cmtlist.AutoSizeCols();
            fg_cmtlist.AutoSizeRows();
            fg_cmtlist.ExtendLastCol = true;
            fg_cmtlist.Visible = true;
        }
        /// <summary>
        /// Starts an unsaved rule. Delete is hidden because there is nothing stored to remove yet.
        /// </summary>
        private void btn_CreateRule_Click(object sender, EventArgs e)
        {
            interpComment = new InterpComments();
            lbl_feedback.Visible = false;
            scriptControl1.Clear();
            scriptControl1.Visible = true;
            scriptControl1.Focus();
            btn_CreateNew.Visible = false;
            btn_DeleteRule.Visible = false;
            btn_Cancel.Visible = true;
            btn_SaveRule.Visible = true;
        }
        /// <summary>
        /// Needs scriptValidated, which is set only for text holding a THEN: validation fails
        /// without one and grid loading inserts one. So CPos is not checked here.
        /// </summary>
        private void btn_SaveRule_Click(object sender, EventArgs e)
        {
            if (!scriptValidated)
            {
                MessageBox.Show("Please validate your rule before saving", "Warning");
                scriptControl1.Focus();
                return;
            }
            string script = scriptControl1.Retrieve();
            int CPos = script.ToUpper().IndexOf("THEN");
            interpComment.ic_script.Set(script.Substring(0, CPos));
            // For "Age() > 50 Then\r\nHigh", CPos is 11 and ic_script becomes "Age() > 50 ". The
            // text after CPos+4 is "\r\nHigh", and stripping the leading newline leaves "High".
            string comment = script.Substring(CPos+4);
            // Drops just the line break that the editor puts after "Then".
            if (comment.IndexOf(Environment.NewLine) == 0)
            {
                comment = comment.Substring(Environment.NewLine.Length);
            }
            interpComment.ic_text.Set(comment);
            interpComment.ic_rsid.Set(currentResult);
            // Inprocess is turned into Update before writing. Any other status is passed to
            // writeIntCom as it is.
            if (interpComment.status == eStatus.Inprocess)
            {
                interpComment.status = eStatus.Update;
            }
            IntCmtHelper intCmtHelper = new IntCmtHelper();
            intCmtHelper.writeIntCom(interpComment);
            scriptControl1.Clear();
            scriptControl1.Visible = false;
            fg_cmtlist.Visible = false;
            lbl_feedback.Text = tb_rName.Text + " Interpretive comment saved";
            lbl_feedback.Visible = true;
            btn_Cancel.Visible = false;
            btn_CreateNew.Visible = true;
            btn_DeleteRule.Visible = false;
            btn_SaveRule.Visible = false;
            mScriptDirty = false;
            // Reloads the grid so the saved rule appears, and makes it visible again after the
            // hide above.
            setupExistingScript();
            
        }
        /// <summary>
        /// A rule with status Add was never stored, so it is only dropped from the screen.
        /// Otherwise it is marked Delete and written, and the list is then reloaded.
        /// </summary>
        private void btn_DeleteRule_Click(object sender, EventArgs e)
        {
            if (interpComment.status == eStatus.Add)
            {
                setupExistingScript();
                return;
            }
            interpComment.status = eStatus.Delete;
            IntCmtHelper intCmtHelper = new IntCmtHelper();
            intCmtHelper.writeIntCom(interpComment);
            setupExistingScript();
        }
        /// <summary>
        /// Leaves the grid and interpComment as they are, so clicking a row can resume editing.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            err.SetError(tb_rCode, "");
            scriptControl1.Visible = false;
            btn_SaveRule.Visible = false;
            btn_Cancel.Visible = false;
            btn_DeleteRule.Visible = false;
            btn_CreateNew.Visible = true;
            scriptValidated = false;
        }
        /// <summary>
        /// Any change to the code hides the editor and the grid until Validating or F3 resolves a
        /// result and reloads them.
        /// </summary>
        private void tb_rCode_TextChanged(object sender, EventArgs e)
        {
            err.SetError(tb_rCode, "");
            scriptControl1.Visible = false;
            fg_cmtlist.Visible = false;
            btn_SaveRule.Visible = false;
            btn_Cancel.Visible = false;
            btn_DeleteRule.Visible = false;
        }
        /// <summary>
        /// The F10 save. Unlike Save Rule it does not require validation, but it checks for THEN
        /// itself and ignores an empty editor. It splits the script the same way as
        /// btn_SaveRule_Click.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string script = scriptControl1.Retrieve();
            if (script == string.Empty)
            {
                return;
            }
            int CPos = script.ToUpper().IndexOf("THEN");
            if (CPos < 0)
            {
                MessageBox.Show("Missing 'Then' statement", "Warning");
                return;
            }
            interpComment.ic_script.Set(script.Substring(0, CPos));
            string comment = script.Substring(CPos + 4);
            if (comment.IndexOf(Environment.NewLine) == 0)
            {
                comment = comment.Substring(Environment.NewLine.Length);
            }
            interpComment.ic_text.Set(comment);
            interpComment.ic_rsid.Set(currentResult);
            if (interpComment.status == eStatus.Inprocess)
            {
                interpComment.status = eStatus.Update;
            }
            IntCmtHelper intCmtHelper = new IntCmtHelper();
            intCmtHelper.writeIntCom(interpComment);
            scriptControl1.Clear();
            scriptControl1.Visible = false;
            fg_cmtlist.Visible = false;
            lbl_feedback.Text = tb_rName.Text + " Interpretive comment saved";
            lbl_feedback.Visible = true;
            // Clearing the code raises tb_rCode_TextChanged, which hides the grid and the edit
            // buttons, and currentResult keeps its last value.
            tb_rCode.Text = string.Empty;
            tb_rName.Text = string.Empty;
            mScriptDirty = false;
        }
        private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private System.ComponentModel.IContainer components = null;
        private CommonControls.ScriptControl scriptControl1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_rCode;
        private System.Windows.Forms.TextBox tb_rName;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Label lbl_feedback;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_cmtlist;
        private System.Windows.Forms.Button btn_SaveRule;
        private System.Windows.Forms.Button btn_CreateNew;
        private System.Windows.Forms.Button btn_DeleteRule;
        private System.Windows.Forms.Button btn_Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also attaches the F10 and F1 shortcut keys and the TextChanged,
        /// KeyDown and Validating handlers on tb_rCode, and the column info that hides grid column
        /// 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_rCode = new System.Windows.Forms.TextBox();
            this.tb_rName = new System.Windows.Forms.TextBox();
            this.lbl_feedback = new System.Windows.Forms.Label();
            this.fg_cmtlist = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_SaveRule = new System.Windows.Forms.Button();
            this.btn_CreateNew = new System.Windows.Forms.Button();
            this.btn_DeleteRule = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.scriptControl1 = new CommonControls.ScriptControl();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_cmtlist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 52;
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
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "Interperative Comment for: ";
            // 
            // tb_rCode
            // 
            this.tb_rCode.Location = new System.Drawing.Point(185, 68);
            this.tb_rCode.Name = "tb_rCode";
            this.tb_rCode.Size = new System.Drawing.Size(75, 20);
            this.tb_rCode.TabIndex = 54;
            this.tb_rCode.TextChanged += new System.EventHandler(this.tb_rCode_TextChanged);
            this.tb_rCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_rCode_KeyDown);
            this.tb_rCode.Validating += new System.ComponentModel.CancelEventHandler(this.tb_rCode_Validating);
            // 
            // tb_rName
            // 
            this.tb_rName.Location = new System.Drawing.Point(282, 68);
            this.tb_rName.Name = "tb_rName";
            this.tb_rName.Size = new System.Drawing.Size(297, 20);
            this.tb_rName.TabIndex = 55;
            // 
            // lbl_feedback
            // 
            this.lbl_feedback.AutoSize = true;
            this.lbl_feedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_feedback.Location = new System.Drawing.Point(51, 41);
            this.lbl_feedback.Name = "lbl_feedback";
            this.lbl_feedback.Size = new System.Drawing.Size(41, 13);
            this.lbl_feedback.TabIndex = 56;
            this.lbl_feedback.Text = "label2";
            this.lbl_feedback.Visible = false;
            // 
            // fg_cmtlist
            // 
            this.fg_cmtlist.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_cmtlist.Location = new System.Drawing.Point(28, 113);
            this.fg_cmtlist.Name = "fg_cmtlist";
            this.fg_cmtlist.Rows.DefaultSize = 19;
            this.fg_cmtlist.Size = new System.Drawing.Size(966, 150);
            this.fg_cmtlist.TabIndex = 57;
            // 
            // btn_SaveRule
            // 
            this.btn_SaveRule.Location = new System.Drawing.Point(185, 285);
            this.btn_SaveRule.Name = "btn_SaveRule";
            this.btn_SaveRule.Size = new System.Drawing.Size(116, 23);
            this.btn_SaveRule.TabIndex = 58;
            this.btn_SaveRule.Text = "Save Rule";
            this.btn_SaveRule.UseVisualStyleBackColor = true;
            this.btn_SaveRule.Click += new System.EventHandler(this.btn_SaveRule_Click);
            // 
            // btn_CreateNew
            // 
            this.btn_CreateNew.Location = new System.Drawing.Point(28, 285);
            this.btn_CreateNew.Name = "btn_CreateNew";
            this.btn_CreateNew.Size = new System.Drawing.Size(103, 23);
            this.btn_CreateNew.TabIndex = 59;
            this.btn_CreateNew.Text = "Create New Rule";
            this.btn_CreateNew.UseVisualStyleBackColor = true;
            this.btn_CreateNew.Click += new System.EventHandler(this.btn_CreateRule_Click);
            // 
            // btn_DeleteRule
            // 
            this.btn_DeleteRule.Location = new System.Drawing.Point(339, 285);
            this.btn_DeleteRule.Name = "btn_DeleteRule";
            this.btn_DeleteRule.Size = new System.Drawing.Size(94, 23);
            this.btn_DeleteRule.TabIndex = 60;
            this.btn_DeleteRule.Text = "Delete Rule";
            this.btn_DeleteRule.UseVisualStyleBackColor = true;
            this.btn_DeleteRule.Click += new System.EventHandler(this.btn_DeleteRule_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(919, 285);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 61;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // scriptControl1
            // 
            this.scriptControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scriptControl1.declarationSnippets = null;
            this.scriptControl1.HelpPath = null;
            this.scriptControl1.keywordHighlight = null;
            this.scriptControl1.keywords = null;
            this.scriptControl1.Location = new System.Drawing.Point(28, 332);
            this.scriptControl1.methods = null;
            this.scriptControl1.Name = "scriptControl1";
            this.scriptControl1.ResultPopUp = false;
            this.scriptControl1.Size = new System.Drawing.Size(966, 343);
            this.scriptControl1.snippets = null;
            this.scriptControl1.TabIndex = 46;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // cInterpComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_DeleteRule);
            this.Controls.Add(this.btn_CreateNew);
            this.Controls.Add(this.btn_SaveRule);
            this.Controls.Add(this.fg_cmtlist);
            this.Controls.Add(this.lbl_feedback);
            this.Controls.Add(this.tb_rName);
            this.Controls.Add(this.tb_rCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.scriptControl1);
            this.Name = "cInterpComments";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_cmtlist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
