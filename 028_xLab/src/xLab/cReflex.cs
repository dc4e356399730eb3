/*
 * Edits reflex rules, each a named script of the form "condition THEN actions", and persists them
 * through ReflexHelper. InitControl must run first: it creates the helper and the grid styles,
 * configures the script editor and fills the grid. Clicking a grid row loads that rule's script
 * into the editor, while New Reflex Rule asks for a unique name before showing an empty editor.
 * Any edit clears scriptValidated and keeps Save disabled until validateScript succeeds.
 * validateScript evaluates the condition and, when it is true, the actions, routing every function
 * call through xlFunction, which answers with fixed values and records Order/Delete requests in
 * actionList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
    public partial class cReflex : UserControl , CommonLib.IControlInit 
    {
        xLabShared.GlobalData      globalData           = xLabShared.GlobalData.Instance;
        xLabShared.xLogger         logger               = xLabShared.xLogger.Instance;
        /// <summary>
        /// Set by every edit in the editor and cleared after a row load, a save, a delete, a cancel
        /// or a "No" answer in isDirty.
        /// </summary>
        bool                       mScriptDirty         = false;
        /// <summary>
        /// True only after validateScript succeeds or an unedited stored rule is loaded;
        /// btn_Save_Click refuses to save while it is false.
        /// </summary>
        bool                       scriptValidated      = false;
        /// <summary>
        /// Created in InitControl; it stays null until then, so the grid and button handlers need
        /// InitControl to have run.
        /// </summary>
        xLabShared.ReflexHelper    rf                   = null;
        C1.Win.C1FlexGrid.CellStyle csSelected           = null;
        C1.Win.C1FlexGrid.CellStyle csNotSelected        = null;
        /// <summary>
        /// Filled by xlFunction's Order and Delete cases during evaluation and emptied by
        /// scriptControl1_popupFunction after each validation.
        /// </summary>
        List<Actions>              actionList           = new List<Actions>();
        /// <summary>
        /// Grid row index of the rule loaded in the editor; -1 means no row is selected, which
        /// makes Save insert a new rule.
        /// </summary>
        int                        CurrentRule          = -1;

        public cReflex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds state that the other handlers depend on: the helper, both grid styles, the editor
        /// vocabulary and the grid contents.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = Color.Transparent;
            rf = new xLabShared.ReflexHelper();
            // Both styles use a bold font; only the colours mark which row is selected.
            csSelected                         = fg_ReflexList.Styles.Add("Selected");
            csSelected.BackColor               = Color.Blue;
            csSelected.ForeColor               = Color.White;
            csSelected.Font                    = new Font(this.Font, FontStyle.Bold);

            csNotSelected                      = fg_ReflexList.Styles.Add("NotSelected");
            csNotSelected.BackColor            = Color.White;
            csNotSelected.ForeColor            = Color.Black;
            csNotSelected.Font                 = new Font(this.Font, FontStyle.Bold);

            // Removing each handler before adding it keeps exactly one subscription per handler
            // even when InitControl is called again.
            scriptControl1.validateFunction    -= new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction       -= new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.ScriptTextChanged   -= new EventHandler(scriptControl1_ScriptTextChanged);
            // Function names, keywords and snippets offered by the editor; keywordHighlight is a
            // single pipe-separated pattern of the words to colour.
            scriptControl1.methods             =  new string[] { "Sex()" , "Race()" , "OrdDoc()" , "OrdLoc()" , "Age()" , "DOB()", "Fasting()", "Result()", "Rflag()", "Dflag()", "Height()", "Weight()",  "Sqrt()", "Log()", "Po1()", "Round()"};
            scriptControl1.keywords            =  new string[] { "LBS" , "KG" , "IN" , "CM" , "H" , "M" , "D" , "Y"};
            scriptControl1.snippets            =  new string[] { "Result('^Code')" , "if(^Condition , T, F )" , "Sex()", "Race()", "OrdDoc()", "OrdLoc()", "Age()", "DOB()", "Fasting()", "Height(^)", "Weight(^)",  "Age(^)" , "Rflag('^Code')" , "Sqrt(^)", "Log10(^)", "Log(^,base)" , "Exp(^)" , "Pow(^,Power)" , "Round(^,digits)" , "IsOrdered('^Code')" , "IsNotOrdered('^Code')" , "Order('^Code')" , "Delete('^Code')"};
            scriptControl1.declarationSnippets = new string[] {};
            scriptControl1.keywordHighlight    = ("LBS|KG|IN|CM|H|M|D|Y|" 
                                                 + @"if|"
                                                 + @"Sex|Race|OrdDoc|OrdLoc|"
                                                 + @"Age|DOB|Fasting|Height|"
                                                 + @"Weight|Rflag|Result|Sqrt|"
                                                 + @"Log10|Log|Exp|Pow|"
                                                 + @"Round|IsOrdered|Order|IsNotOrdered|Delete");
            scriptControl1.validateFunction   += new CommonControls.ScriptControl.ValidateFunctionHandler(scriptControl1_validateFunction);
            scriptControl1.popupFunction      += new CommonControls.ScriptControl.ValidationPopUpHandler(scriptControl1_popupFunction);
            scriptControl1.ScriptTextChanged  += new System.EventHandler(scriptControl1_ScriptTextChanged);  
            scriptControl1.HelpPath            = string.Format("{0}\\Help\\Utilities\\ReflexTools.html", globalData.programDataPath);
            scriptControl1.initializeControl(true);
            // Starts in list-only mode: the editor and the Save, Delete, Cancel and
            // validation-hint controls stay hidden until a rule is picked or created.
            scriptControl1.Visible             = false;
            btn_Save.Visible                   = false;
            lbl_ValidateRule.Visible           = false;
            btn_NewRule.Visible                = true;
            btn_Delete.Visible                 = false;
            btn_Cancel.Visible                 = false;
            initReflexFG();
            gb_RuleName.Visible                = false;
            mScriptDirty                       = false;
        }

        /// <summary>
        /// Returns true when the caller should abort its action. With no unsaved edits it returns
        /// false without asking; otherwise it shows MsgBoxExit and maps the answer.
        /// </summary>
        public bool isDirty()
        {
            if (!mScriptDirty)
                return false;
            CommonLib.MsgBoxExit msg = new CommonLib.MsgBoxExit();
            msg.ShowDialog();
            // Cancel blocks the caller; No discards the edits by clearing the flag; Yes leaves the
            // flag set but still lets the caller proceed.
            switch (msg.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    mScriptDirty = false;
                    break;
                case DialogResult.Yes:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds the grid from the database, so it runs after every save and delete as well as
        /// at start.
        /// </summary>
        private void initReflexFG()
        {
            // Row indices can change on reload, so the previous selection is dropped.
            CurrentRule              = -1;
            // Detached during the rebuild and attached again at the end, so clicks cannot act on a
            // half-built grid.
            fg_ReflexList.MouseDown -= new MouseEventHandler(Fg_ReflexList_MouseDown);
            fg_ReflexList.Cols.Count = 3;
            // Keeping one row leaves only the header, whose Name cell is relabelled below.
            fg_ReflexList.Rows.Count = 1;
            fg_ReflexList.Cols[0].Name = "idx";
            fg_ReflexList.Cols[1].Name = "Name";
            fg_ReflexList.Cols[2].Name = "object";
            fg_ReflexList.Rows[0]["Name"] = "Rule Name";
            fg_ReflexList.Cols[0].Visible = false;
            fg_ReflexList.Cols[2].Visible = false;
            // Each rule adds a row holding its idx, its name and the Reflex object itself; the
            // hidden "object" column is what row clicks, saves and deletes read.
            List<xLabShared.Reflex> rfList = rf.ReadAll();
            foreach (xLabShared.Reflex rfe in rfList)
            {
                fg_ReflexList.Rows.Add();
                fg_ReflexList.Rows[fg_ReflexList.Rows.Count - 1]["idx"] = rfe.idx;
                fg_ReflexList.Rows[fg_ReflexList.Rows.Count - 1]["Name"] = rfe.name;
                fg_ReflexList.Rows[fg_ReflexList.Rows.Count - 1]["object"] = rfe;
            }
            fg_ReflexList.AutoSizeCols();
            fg_ReflexList.MouseDown += new MouseEventHandler(Fg_ReflexList_MouseDown);
        }
        

        /// <summary>
        /// Loads the clicked rule into the editor and switches the buttons to edit mode.
        /// </summary>
        private void Fg_ReflexList_MouseDown(object sender, MouseEventArgs e)
        {

            int row = fg_ReflexList.MouseRow;
            // MouseRow is 0 for the header and negative outside the rows, so both are ignored.
            if (row < 1)
                return;
            // The user may cancel here to keep the unsaved edits of the current rule.
            if (isDirty())
                return;
            if (CurrentRule != -1)
                fg_ReflexList.Rows[CurrentRule].Style = csNotSelected;
            
            CurrentRule = row;
            fg_ReflexList.Rows[CurrentRule].Style = csSelected;
            // Filling the editor may raise ScriptTextChanged, so the dirty and validated flags are
            // reset only after this call.
            scriptControl1.Fill((fg_ReflexList.Rows[CurrentRule]["object"] as Reflex).script);
            scriptControl1.Visible = true;
            mScriptDirty = false;
            // A stored rule counts as valid, so it can be deleted or saved without validating
            // again.
            scriptValidated = true;
            btn_NewRule.Visible = false;
            btn_Delete.Visible = true;
            btn_Cancel.Visible = true;
            btn_Save.Visible = false;
            lbl_ValidateRule.Visible = false;
            scriptControl1.Focus();
        }

        /// <summary>
        /// Every edit invalidates any earlier validation: Save becomes visible but disabled and the
        /// hint to validate is shown.
        /// </summary>
        private void scriptControl1_ScriptTextChanged(object sender, EventArgs e)
        {
            mScriptDirty = true;
            scriptValidated = false;
            btn_Save.Visible = true;
            btn_Save.Enabled = false;
            lbl_ValidateRule.Visible = true;
           
        }

        /// <summary>
        /// Turns the validation outcome into the editor's popup: an empty ErrorTxt gives a white
        /// success message, anything else a red error. Either way actionList is emptied, so
        /// recorded actions never carry over to the next validation.
        /// </summary>
        private void scriptControl1_popupFunction(xLab.Common.vFunctionArgs Args, out CommonControls.ScriptControl.Feedback feedback)
        {
            feedback = new CommonControls.ScriptControl.Feedback();
            if (String.IsNullOrEmpty((string)Args.ErrorTxt))
            {
                feedback.msg = "Validation Complete: Syntax is correct";
                feedback.backcolor = Color.White;
                feedback.forecolor = Color.Black;
            }
            else
            {
                feedback.msg = "Validation Error: " + Args.ErrorTxt;
                feedback.backcolor = Color.Red;
                feedback.forecolor = Color.White;
                actionList.Clear();
                return;
            }
            
            actionList.Clear();
        }

        /// <summary>
        /// Called by the editor to validate its text; validateScript also sets scriptValidated and
        /// enables Save when it succeeds.
        /// </summary>
        private void scriptControl1_validateFunction(string script, out  xLab.Common.vFunctionArgs Args)
        {
            if (validateScript(script, out  Args))
            {
                scriptValidated = true;
            }     
        }
        /// <summary>
        /// Returns true only if comment removal succeeds, a THEN is found and both parts evaluate
        /// without error; Args carries the result and error text back to the popup.
        /// </summary>
        private bool validateScript(string script, out  xLab.Common.vFunctionArgs Args)
        {
            Args = new xLab.Common.vFunctionArgs();
            Args.Result = null;
            xLab.Common.Functions funcs = new xLab.Common.Functions();
            xLabShared.TestHelper test = new xLabShared.TestHelper();

            try
            {
                // RemoveComments reports its own errors through Args, which replaces the Args
                // created above.
                string scriptStripped = funcs.RemoveComments(script, out Args);
                if (!String.IsNullOrEmpty((string)Args.ErrorTxt))
                    return false;
                // Finds the first "THEN" in any letter case, anywhere in the stripped text.
                int thenPos = scriptStripped.ToUpper().IndexOf("THEN");

                if (thenPos < 0)
                {
                    Args.ErrorTxt = "Missing 'Then' statement";
                    return false;
                }
                // For "Age() > 18 then Order('GLU')", thenPos is 11, the condition is "Age() > 18
                // " and the actions are " Order('GLU')"; adding 4 skips the keyword itself.
                string condition = scriptStripped.Substring(0, thenPos);
                string actions = scriptStripped.Substring(thenPos + 4);

                object res = null;
                // On failure res holds the evaluator's error message rather than a value.
                if (evaulateCondition(condition, out res))
                {
                    Args.Result = true;
                    // A condition that does not evaluate to a bool throws here and ends in the
                    // catch below; a false condition skips the actions, so they are not checked.
                    if ((bool)res)
                    {
                        if (!evaluateActions(actions, out res))
                        {
                            Args.ErrorTxt = (string)res;
                            return false; // result is an error string
                        }
                    }
                    else
                    {
                        Args.Result = false;
                        Args.ErrorTxt = string.Empty;
                    }
                }
                else
                {
                    Args.Result = false;
                    Args.ErrorTxt = (string)res; // result is an error string
                    return false;
                }

            }
            catch (Exception e)
            {
                // Any other exception, such as an invalid cast or a missing parameter inside
                // xlFunction, becomes the error text.
                Args.Result = 1;
                Args.ErrorTxt = e.Message;
                return false;
            }
            // Only a fully successful run reaches this point and unlocks Save.
            scriptValidated = true;
            btn_Save.Enabled = true;
            lbl_ValidateRule.Visible = false;
            return true;
        }

        // Evaluate the 'then' clause
        private bool evaluateActions(string expression, out object res)
        {
            // Every function name in the expression is resolved through xlFunction; both evaluator
            // and argument errors come back as false with the message in res.
            Evaluant.Calculator.Expression exp = new Evaluant.Calculator.Expression(expression);
            exp.EvaluateFunction += new Evaluant.Calculator.EvaluateFunctionHandler(this.xlFunction);
            res = null;
            try
            {
                res = exp.Evaluate();
            }
            catch (Evaluant.Calculator.EvaluationException e)
            {
                res = e.Message;
                return false;
            }
            catch (System.ArgumentException e)
            {
                res = e.Message;
                return false;
            }
            return true;
        }

        // Evaluate the 'if' clause
        private  bool evaulateCondition(string expression, out object res)
        {
            // Same evaluation as evaluateActions, used for the text before THEN.
            Evaluant.Calculator.Expression exp = new Evaluant.Calculator.Expression(expression);
            exp.EvaluateFunction += new Evaluant.Calculator.EvaluateFunctionHandler(this.xlFunction);
            res = null;
            try
            {
                res = exp.Evaluate();
            }
            catch (Evaluant.Calculator.EvaluationException e)
            {
                res = e.Message;
                return false;
            }
            catch (System.ArgumentException e)
            {
               res = e.Message;
               return false;
            }
            return true;
        }

        /// <summary>
        /// Drops any selection so that CurrentRule is -1, which makes a later save insert a new
        /// rule, and shows the name prompt; Save stays disabled.
        /// </summary>
        private void btn_NewRule_Click(object sender, EventArgs e)
        {
            if (CurrentRule != -1)
            {
                fg_ReflexList.Rows[CurrentRule].Style = csNotSelected;
                CurrentRule = -1;
            }
            gb_RuleName.Visible = true;
            tb_RuleName.Text = string.Empty;
            btn_NewRule.Visible = false;
            btn_Cancel.Visible = true;
            btn_Save.Visible = true;
            btn_Save.Enabled = false;
            btn_Delete.Visible = false;
            tb_RuleName.Focus();

        }

        /// <summary>
        /// Saves only a validated script; the branch on CurrentRule decides between updating the
        /// loaded rule and inserting a new one named from tb_RuleName.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            if (!scriptValidated)
            {
                MessageBox.Show("Please validate your rule before saving", "Warning");
                scriptControl1.Focus();
                return;
            }
            string script = scriptControl1.Retrieve();
            // The grid row's Reflex object is updated in place and written back with its existing
            // idx.
            if (CurrentRule != -1)
            {
                xLabShared.Reflex rfe = fg_ReflexList.Rows[CurrentRule]["object"] as Reflex;
                rfe.script = script;
                rf.InsertOrUpdate(rfe);
            }
            else
            {
                xLabShared.Reflex rfe = new Reflex();
                rfe.name = tb_RuleName.Text;
                rfe.script = script;
                rf.InsertOrUpdate(rfe);
            }
            gb_RuleName.Visible = false;
            scriptControl1.Visible = false;
            btn_NewRule.Visible = true;
            btn_Save.Visible = false;
            btn_Cancel.Visible = false;
            btn_Delete.Visible = false;
            mScriptDirty = false;
            // Reloading the grid also resets CurrentRule to -1, ending edit mode.
            initReflexFG();
        }

        /// <summary>
        /// Deletes the rule of the selected row; Delete is visible only after a row click has set
        /// CurrentRule.
        /// </summary>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
           
            // The hidden "object" column supplies the stored Reflex to delete.
            xLabShared.Reflex rfe = fg_ReflexList.Rows[CurrentRule]["object"] as Reflex;
            rf.Delete(rfe);
            gb_RuleName.Visible = false;
            scriptControl1.Visible = false;
            btn_NewRule.Visible = true;
            mScriptDirty = false;
            btn_Delete.Visible = false;
            btn_Save.Visible = false;
            btn_Cancel.Visible = false;
            lbl_ValidateRule.Visible = false;
            initReflexFG();
        }

        /// <summary>
        /// Checks the new rule name before opening an empty editor: blank names are rejected and
        /// the database is read for an existing rule of that name.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(tb_RuleName.Text))
            {
                lbl_RuleNameError.Text = "Rule name cannot be blank";
                lbl_RuleNameError.ForeColor = System.Drawing.Color.Red;
                lbl_RuleNameError.Visible = true;
                tb_RuleName.Focus();
                return;
            }
            // check that Rule no already exist
            xLabShared.Reflex rfe = rf.Read(tb_RuleName.Text);
            // The code treats null as a failed read and an idx other than -1 as a name already in
            // use.
            if (rfe == null)
            {
                setRuleError("Database Read Error");
                return;
            }
            if (rfe.idx != -1)
            {
                setRuleError(tb_RuleName.Text + " is already used");
                return;
            }

            lbl_RuleNameError.Visible = false;
            scriptControl1.Clear();
            scriptControl1.Visible = true;
            scriptControl1.Focus();
            btn_NewRule.Visible = false;
            btn_Delete.Visible = false;
            // Clearing the editor may raise ScriptTextChanged, so the flag is set afterwards; the
            // new script must pass validation before Save accepts it.
            scriptValidated = false; // force to have to validate
        }

        /// <summary>
        /// Leaves edit mode without saving: the editor and action buttons are hidden and pending
        /// edits are discarded by clearing the dirty flag.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            gb_RuleName.Visible = false;
            scriptControl1.Visible = false;
            btn_NewRule.Visible = true;
            btn_Save.Visible = false;
            btn_Cancel.Visible = false;
            btn_Delete.Visible = false;
            mScriptDirty = false;
        }
        /// <summary>
        /// Shows err_ in red under the name prompt and returns focus to the name box for
        /// correction.
        /// </summary>
        private void setRuleError(string err_)
        {
            lbl_RuleNameError.Text = err_;
            lbl_RuleNameError.ForeColor = System.Drawing.Color.Red;
            lbl_RuleNameError.Visible = true;
            tb_RuleName.Focus();
        }
        /// <summary>
        /// Evaluator callback for every function call in a script. Most names return fixed values
        /// instead of patient data; test codes are checked against the database, and an unknown
        /// name throws EvaluationException, which the evaluate methods report as the validation
        /// error.
        /// </summary>
        public void xlFunction(string name, Evaluant.Calculator.FunctionArgs Args)
        {
            // Fixed age used for validation: 365*24*30 = 262800, giving 262800/8760 = 30 years,
            // 262800/730 = 360 months and 262800/24 = 10950 days.
            int totMins = (365 * 24 * 30);
            decimal totYears = totMins / (decimal)(365 * 24);
            decimal totMonths = totMins / (decimal)(730);
            decimal totDays = totMins / (decimal)(24);
            TestHelper test = new TestHelper();
            PatientHelper pat = new PatientHelper();
            PhysicianHelper phy = new PhysicianHelper();
            LocationsHelper loc = new LocationsHelper();

            switch (name)
            {
                case "Sex":
                    Args.Result = "M";
                    return;

                // With no parameter, Age() returns "30" (years); "H" returns the unconverted
                // 262800, "D" 10950, "M" 360 and "Y" 30. Any other unit leaves Result unset.
                case "Age":
                    if  (Args.Parameters.Length == 0)
                        Args.Result = Math.Truncate(totYears).ToString();
                    else
                    {
                        string age = Args.Parameters[0].ToString();
                        switch (age)
                        {
                            case "H":
                                Args.Result = totMins.ToString();
                                break;
                            case "D":
                                Args.Result = Math.Truncate(totDays).ToString();
                                break;
                            case "M":
                                Args.Result = Math.Truncate(totMonths).ToString();
                                break;
                            case "Y":
                                Args.Result = Math.Truncate(totYears).ToString();
                                break;
                        }
                    }
                    return;

                case "Race":
                    Args.Result = "AA";
                    return;

                case "DOB":
                    Args.Result = "03/24/1966";
                    return;

                case "OrdDoc":
                    Args.Result = "Doc";
                    return;

                case "OrdLoc":
                    Args.Result = "Loc";
                    return;

                case "Fasting" :
                    Args.Result = true;
                    return;

                case "Rflag":
                    Args.Result = "H";
                    return;

                case "Tflag":
                    Args.Result = " ";
                    return;

                // The result is always true; the lookup only makes an unknown test code a
                // validation error.
                case "IsOrdered" :
                    Args.Result = true;
                    int opt_id = test.returnTestIDByCode((string)Args.Parameters[0]);
                    if (opt_id == -1)
                        throw new Evaluant.Calculator.EvaluationException("Test Code " + (string)Args.Parameters[0] + " not valid");
                    return;

                case "IsNotOrdered":
                    Args.Result = false;
                    opt_id = test.returnTestIDByCode((string)Args.Parameters[0]);
                    if (opt_id == -1)
                        throw new Evaluant.Calculator.EvaluationException("Test Code " + (string)Args.Parameters[0] + " not valid");
                    return;

                // A result code that cannot be found is an error; otherwise the stored field type
                // picks a sample value, "Positive" for NegPos or MeqL types and 5.5 for every
                // other type.
                case "Result" :
                    int res_id = test.ReadResult((string)Args.Parameters[0]);
                    if (res_id == -1)
                        throw new Evaluant.Calculator.EvaluationException("Cannot find Result code: " + (string)Args.Parameters[0]);
                    xLabShared.Result res = test.readResultByID (res_id);
                    if (res.rs_type == (int)xLabShared.LabInterface.eResultFieldType.eNegPos || res.rs_type == (int)xLabShared.LabInterface.eResultFieldType.eMeqL)
                        Args.Result = "Positive";
                    else
                        Args.Result = 5.5;
                    return;

                case "Ln":
                        Args.Result = Math.Log(Convert.ToDouble( Args.Parameters[0]));
                        return;

                // A known test code records an Add action in actionList and evaluates to true; an
                // unknown code is a validation error.
                case "Order":
                    xLabShared.TestData td = null;
                    td = test.readTestData((string)Args.Parameters[0]);
                    if (td == null)
                    {
                        throw new Evaluant.Calculator.EvaluationException("Cannot find Test code:" + (string)Args.Parameters[0] + " ");

                    }
                    else
                    {
                        // ts_id is cast to int; the code is stored as written in the script.
                        Actions act = new Actions() { action = eActions.Add, testid = (int)td.ts_id, code = (string)Args.Parameters[0] };
                        actionList.Add(act);
                    }
                    Args.Result = true;
                    return;

                case "Delete":
                    td = test.readTestData((string)Args.Parameters[0]);
                    if (td == null)
                    {
                        throw new Evaluant.Calculator.EvaluationException("Cannot find Test code:" + (string)Args.Parameters[0] + " ");

                    }
                    else
                    {
                        Actions act = new Actions() { action = eActions.Delete, testid = (int)td.ts_id, code = (string)Args.Parameters[0] };
                        actionList.Add(act);
                    }
                    Args.Result = true;
                    return;

                // Height and Weight return without setting Args.Result.
                case "Height":
                    return;
                    

                case "Weight":
                    return;


                // Reached by any name without a case, including names the editor offers such as
                // Sqrt, Pow or Round.
                default:
                    throw new Evaluant.Calculator.EvaluationException("Invalid Token " + name);
            }
        }

        /// <summary>
        /// One Order or Delete request collected while a script is evaluated: the kind of action,
        /// the test's id and the code as written.
        /// </summary>
        public class Actions
        {
            public eActions action { get; set; }
            public int      testid { get; set; }
            public string   code   { get; set; }
        }
        /// <summary>
        /// Kind of change an Actions entry requests; xlFunction creates only Add and Delete.
        /// </summary>
        public enum eActions
        {
            None = 0,
            Add = 1,
            Delete = 2

        }

    }
}
