/*
 * Edits one laboratory test and its results. It covers the coded text ("alpha") result messages,
 * the calculation script and the save and clear steps for the whole test. All the handlers share
 * state on the control: thistestdata holds the loaded test, currentResult picks the result being
 * edited, and thisResult, thisAlphs and thisCalc are the items in the editors. Edits move an
 * item's status from Valid to Modified. New and Existing items keep their status, and
 * isResultModified reads these statuses to detect unsaved work. Calculation edits are tracked on
 * their own: gb_Calculation_Enter records which result's script is open, and checkCalcChanged
 * copies the editor text back before updates or saves. Save_Click first clears output mappings for
 * deleted results, then saves the test and resets the screen through clearTest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using xWidgets;

using CommonControls;

using CommonLib;

using Evaluant.Calculator;
using GhostViewer;
using xLabShared;
using xLab.Common;
using TestHelper = xLabShared.TestHelper;
using PatientHelper = xLabShared.PatientHelper;
using xLab.Enums;

namespace xLab
{
    public partial class cProcedures : UserControl, IControlInit
    {
        #region AlphaResult Methods  //===============================================================
        /// <summary>
        /// Runs when focus leaves the alpha code box. If the code already exists in
        /// alpharesultstatic, the user chooses between reusing it and typing another code. If the
        /// code is not found, nothing changes and the entry stays a new message. Exceptions are
        /// logged and do not cancel validation, so focus can still leave.
        /// </summary>
        private void AlphaCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Set after the user accepts a stored message, so that later validations skip the
            // lookup and the prompt. initializeAlpha clears it again.
            if (skipAlphaValidate) return;
            MySQLHelper ml = null;
            try
            {
                ml = new MySQLHelper();
                // The typed code goes through EscapeString before it is placed inside the quoted
                // SQL literal.
                string SQL = string.Format("Select * From alpharesultstatic Where ars_code='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_AlphaCode.Text));
                DataTable dt = new DataTable();
                dt = ml.dtQuery(SQL);
                if (dt.Rows.Count != 0)
                {
                    DialogResult result = MessageBox.Show(string.Format("{0} is an existing Alpha Result Message.\nUse this message?", tb_AlphaCode.Text), "Warning", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {
                        // Cancelling the validation keeps focus in the code box so the user can
                        // type another code.
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        // Only the first matching row is used. The stored id, code and description
                        // replace the editor's values, and the item is marked Existing.
                        thisAlphs.ars_id = System.Convert.ToInt32(dt.Rows[0]["ars_id"]);
                        thisAlphs.ars_code = dt.Rows[0]["ars_code"].ToString();
                        thisAlphs.ars_desc = dt.Rows[0]["ars_desc"].ToString();
                        thisAlphs.status = eStatus.Existing;
                        tb_AlphaDescription.Text = thisAlphs.ars_desc;
                        skipAlphaValidate = true;
                        mcb_Alphaflag.Focus(); //Move focus from code if system initiated
                    }
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Fatal, "Procedures", ex.Message.ToString());
                return;
            }
            finally
            {
                // ml is still null if the MySQLHelper constructor threw. The connection is closed
                // on every path, including the early return after "No".
                if (ml != null)
                {
                    ml.Disconnect();
                }
            }
        }

        /// <summary>
        /// Resets the alpha editor for adding a new message. currentAlphaResult of -1 means no grid
        /// row is being edited, the button reads "Add", Remove is hidden, and the grid is rebuilt
        /// from the current result.
        /// </summary>
        private void initializeAlpha()
        {
            tb_AlphaCode.Text = "";
            tb_AlphaDescription.Text =  "";
            tb_AlphaUnits.Text = string.Empty;
            tb_AlphaRange.Text = string.Empty;
            // The flag combo goes back to the item whose value is 1.
            mcb_Alphaflag.SelectedValue = 1;
            thisAlphs = new AlphaResults();
            skipAlphaValidate = false;
            thisAlphs.newflag = true;
            currentAlphaResult = -1;
            btn_AlphaAdd.Text = "Add";
            btn_AlphaRemove.Visible = false;
            setupDGVAlpha();
            enableAlpha();
            tb_AlphaCode.Focus();
        }
        /// <summary>
        /// Loads an alpha message into the editor. row is used directly as an index into the
        /// alphaResultList of resultsList[currentResult].
        /// </summary>
        private void populateAlpha(int row)
        {
            currentAlphaResult = row;
            tb_AlphaCode.Text = thistestdata.resultsList[currentResult].alphaResultList[row].ars_code;
            tb_AlphaDescription.Text = thistestdata.resultsList[currentResult].alphaResultList[row].ars_desc;
            // When the stored flag is null, the combo keeps whatever it showed before.
            if (thistestdata.resultsList[currentResult].alphaResultList[row].ars_flag.HasValue)
            { 
                mcb_Alphaflag.SelectedValue = thistestdata.resultsList[currentResult].alphaResultList[row].ars_flag;
            }
            // Later edits through setAlphaResult go to thisAlphs, which now holds this list entry.
            thisAlphs = thistestdata.resultsList[currentResult].alphaResultList[row];
            // Units are read from the parent result, not from the alpha message.
            tb_AlphaUnits.Text = thistestdata.resultsList[currentResult].res.rs_units;
            btn_AlphaAdd.Text = "Update";
            btn_AlphaRemove.Visible = true;
            gb_Alpha.Visible = true;
            gb_AlphaResult.Visible = true;
        }

        /// <summary>
        /// Copies the editor fields into thisAlphs. The item's status is not changed here.
        /// </summary>
        private void setAlphaResult()
        {
            thisAlphs.ars_code = tb_AlphaCode.Text;
            thisAlphs.ars_desc = tb_AlphaDescription.Text;
            // A null SelectedValue gives a null flag.
            thisAlphs.ars_flag = (int?)mcb_Alphaflag.SelectedValue;
        }

        /// <summary>
        /// Rebuilds the alpha grid from the current result. Row 0 is the header, and each message
        /// adds one row in list order. Nothing happens while no result is selected.
        /// </summary>
        private void setupDGVAlpha()
        {
            if (currentResult < 0) return;

            // Setting the count to 1 removes all data rows and keeps only the header row.
            fg_Alpha.Rows.Count = 1;
            fg_Alpha.Cols.Count = 3;
            // Columns are named so that cells can be set by name below. Column 0 is kept but
            // hidden.
            fg_Alpha.Cols[0].Name = "object";
            fg_Alpha.Cols[1].Name = "Code";
            fg_Alpha.Cols[2].Name = "Message";

            fg_Alpha.Rows[0]["Code"] = "Code";
            fg_Alpha.Rows[0]["Message"] = "Message";

            fg_Alpha.Cols[0].Visible = false;  //Don't show index column

            foreach (AlphaResults ars in thistestdata.resultsList[currentResult].alphaResultList)
            { 
                fg_Alpha.Rows.Add();
                // Rows.Count - 1 is the row just added. For example, after the header and two
                // messages the count is 3, so the new row has index 2.
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["Code"] = ars.ars_code;
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["Message"] = ars.ars_desc;
                // Messages marked Delete stay in the grid and are drawn with the csDeleted style
                // until the test is saved.
                if (ars.status == eStatus.Delete)
                {
                    fg_Alpha.Rows[fg_Alpha.Rows.Count - 1].Style = csDeleted;
                }
            }
        }

        private void enableAlpha()
        {
            gb_DGVAlpha.Visible = true;
        }
        private void disableAlpha()
        {
            gb_DGVAlpha.Visible = false;
        }

        /// <summary>
        /// Copies the script editor text back into the result whose calculation box was entered.
        /// changedCalculation is used instead of currentResult because the selection may have moved
        /// since then. Only Valid becomes Modified, so New stays New.
        /// </summary>
        private void checkCalcChanged()
        {
            // Both conditions are needed. The flag shows the editor was entered, and
            // changedCalculation is the index of the result it belonged to.
            if (calculationChanged == true && changedCalculation != -1)
            {
                // A result with no calculation yet gets thisCalc attached before the text is
                // stored.
                if (thistestdata.resultsList[changedCalculation].calculation == null)
                {
                    thistestdata.resultsList[changedCalculation].calculation = thisCalc;
                }
                thistestdata.resultsList[changedCalculation].calculation.calc_cal = scriptControl1.Retrieve();
                if (thistestdata.resultsList[changedCalculation].calculation.status == eStatus.Valid)
                {
                    thistestdata.resultsList[changedCalculation].calculation.status = eStatus.Modified;
                }
                // Clearing the flag stops later calls from writing the text again until the
                // calculation box is entered once more.
                calculationChanged = false;
            }
        }
        #endregion
        #region Calculation Methods  //===============================================================
        private void Calculation_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Checks the script in two passes before storing it. getVargList parses the script for the
        /// current result code and lists its variables. dCalcValData lets the user supply test
        /// values for those variables. validateExpression then evaluates the script with those
        /// values. Any error text is turned into an exception, and cancelling the dialog leaves
        /// everything unchanged.
        /// </summary>
        private void Calculation_Save(object sender, EventArgs e)
        {
            //Check for calcutation errors
            vFunctionArgs vfa = new vFunctionArgs();
            Functions f = new Functions();
            vfa.Result = null;

            Functions dll = new Functions();
            try
            {
                List<Varg> vargs = dll.getVargList(scriptControl1.Retrieve(), out vfa, tb_ResultCode.Text);
                if (vfa.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(vfa.ErrorTxt.ToString());
                }

                dCalcValData dPop = new dCalcValData(vargs);
                dPop.ShowDialog(this);
                if (dPop.cancel == true)
                {
                    return;
                }
                // The values the user entered in the dialog are passed in as the variable list.
                vfa = dll.validateExpression(scriptControl1.Retrieve(), dPop._list);
                if (vfa.ErrorTxt != null && vfa.ErrorTxt.ToString() != string.Empty)
                {
                    throw new Exception(vfa.ErrorTxt.ToString());
                }
            }
            catch (Exception x)
            {
                // On failure the error is shown to the user; nothing is written to the model.
                vfa.Result = 1;
                vfa.ErrorTxt = x.Message;
                MessageBox.Show(x.Message, "Warning");
                return;
            }

            // thisCalc gets the text first. If the result has no calculation, thisCalc itself
            // becomes that calculation. The last line then writes the same text into whichever
            // object is attached.
            thisCalc.calc_cal = scriptControl1.Retrieve();
            if (thistestdata.resultsList[currentResult].calculation == null)
            {
                thistestdata.resultsList[currentResult].calculation = thisCalc;
            }
            // Only Valid becomes Modified, so a calculation that is New stays New and will still
            // be inserted.
            if (thistestdata.resultsList[currentResult].calculation.status == eStatus.Valid)
            {
                thistestdata.resultsList[currentResult].calculation.status = eStatus.Modified;
            }
            thistestdata.resultsList[currentResult].calculation.calc_cal = thisCalc.calc_cal;
        }
        private void enableCalculation()
        {
            gb_Calculation.Visible = true;
        }
        private void disableCalculation()
        {
            gb_Calculation.Visible = false;
        }
        /// <summary>
        /// Does a light syntax check. First the counts of '(' and ')' must match. Each count is the
        /// number of Split pieces minus one; for example, "a(b(c))" splits into 3 pieces on '(',
        /// giving 2. Then each line is scanned. Spaces, '\n' and the four operators are skipped,
        /// and any other character starts a token checked by validateKeyWord.
        /// </summary>
        private bool validateCalculation(string calc)
        {
            string[] lines;
            int calcptr = 0;

            int leftparenthis = calc.Split('(').Length - 1;
            int rightparenthis = calc.Split(')').Length - 1;

            if (leftparenthis != rightparenthis) { return false; }

            // Lines are split on '\r' only, so any '\n' left at the start of a line is skipped by
            // the switch below.
            lines = calc.Split('\r');

            foreach (string thisline in lines)
            {
                for (int x = 0; x < thisline.Length; x++)
                {
                    switch (thisline[x])
                    {
                        case ' ':
                            continue;           //If whitespace move next
                        case '\n':
                            continue;           //If return move next
                        case '*':
                            continue;           //If multiplication move next    
                        case '-':
                            continue;           //If minuse move next       
                        case '+':
                            continue;           //If plus move next   
                        case '/':
                            continue;           //if division move next
                        // '.' and ',' get the same handling as any other character.
                        case '.':
                        case ',':
                        default:
                            calcptr = validateKeyWord(thisline, x);
                            if (calcptr == -1) { return false; }
                            // validateKeyWord returns the index of the character that ended the
                            // token. The loop's x++ then resumes the scan just after it. For "2 *
                            // 3", the token "2" ends at the space at index 1, and scanning goes on
                            // at '*' at index 2.
                            x = calcptr;
                            break;


                    }
                }
            }
            return true;

        }
        /// <summary>
        /// Collects characters from index i until a '(', space, '\n' or operator. x is left at that
        /// ending character, or at the last index if none is found. A token that parses as a
        /// decimal returns x. Any other token must be followed directly by '(', as in "SQRT("
        /// starting at 0, which returns 4. Otherwise the result is -1.
        /// </summary>
        private int validateKeyWord(string thisline, int i)
        {
            string key = string.Empty; bool breakpoint = false;
            int x = 0;
            for (int y = i; y < thisline.Length; y++)
            {

                x = y;
                switch (thisline[y])
                {
                    case '(':
                        breakpoint = true;
                        break;
                    case ' ':
                        breakpoint = true;
                        break;
                    case '\n':
                        breakpoint = true;
                        break;
                    case '*':
                        breakpoint = true;
                        break;
                    case '+':
                        breakpoint = true;
                        break;
                    case '-':
                        breakpoint = true;
                        break;
                    case '/':
                        breakpoint = true;
                        break;
                    default:
                        key += thisline[y];
                        break;
                } 
                // Stopping here leaves x on the ending character. That character is not added to
                // key.
                if (breakpoint == true)
                {
                    break;
                }
            }

            try
            {
                decimal val;
                val = 0;
                // A '(' at index i gives an empty key. That fails to parse, but because
                // thisline[x] is '(' the index is returned as valid.
                if (decimal.TryParse(key, out val))
                { return x; }
                else if (thisline[x] != '(')
                {
                    throw new Exception(string.Format("{0} missing opening (", key));
                }
            }
            catch (Exception)
            {
                // The thrown exception is only a way to reach this line, where -1 tells
                // validateCalculation the check failed.
                x = -1;  //Error in missing opening parenthesis
            }

            return x;
        }

        #endregion
        // -------------------------------------------------------------
        private bool isResultModified()
        {
            if (thistestdata == null) { return false; }

            if (thistestdata.status == eStatus.Modified) { return true; }

            foreach (Results r in thistestdata.resultsList)
            {
                // This checks r.res.status, the inner Result, not r.status. Delete is not counted
                // at this level.
                if (r.res.status == eStatus.Modified || r.res.status == eStatus.New || r.res.status == eStatus.Existing) { return true; }
                foreach (ReferenceRanges rr in r.referenceRangeList)
                {
                    if (rr.status == eStatus.Modified || rr.status == eStatus.New || rr.status == eStatus.Existing || rr.status == eStatus.Delete)
                    {
                        return true;
                    }
                }
                foreach (DeltaRanges dr in r.deltaRangeList)
                {
                    if (dr.status == eStatus.Modified || dr.status == eStatus.New || dr.status == eStatus.Existing || dr.status == eStatus.Delete)
                    {
                        return true;
                    }
                }
                foreach (AlphaResults ar in r.alphaResultList)
                {
                    if (ar.status == eStatus.Modified || ar.status == eStatus.New || ar.status == eStatus.Existing || ar.status == eStatus.Delete)
                    {
                        return true;
                    }
                }
                if (r.calculation != null)
                {
                    if (r.calculation.status == eStatus.Modified || r.calculation.status == eStatus.New || r.calculation.status == eStatus.Existing || r.calculation.status == eStatus.Delete)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Unloads the test and resets every selection index to -1. Selection handlers that check
        /// initialize ignore the field resets made while it is true. Volume goes back to 0.01, and
        /// mTestDirty is cleared last.
        /// </summary>
        private void clearTest()
        {
            thistestdata = null;
            disableDelete();
            currentAlphaResult = -1;
            currentDeltaRng = -1;
            currentRefRng = -1;
            currentResult = -1;
            skipAlphaValidate = false;
            resetControls();
            btn__SaveTest.Visible = false;
            initialize = true;
            tb_TestCode.Text = string.Empty;
            tb_TestName.Text = string.Empty;
            nud_Volume.Value = (decimal)0.01;
            tb_Note.Text = string.Empty;
            mcb_containers.SelectedIndex = -1;
            ck_confidential.Checked = false;
            ckb_NoReport.Checked = false;
            initialize = false;
            tb_TestCode.Enabled = true;
            mcb_containers.SelectedIndex = -1;
            tb_TestCode.Focus();
            mTestDirty = false;
        }

        /****************************************************************
         * Basic Test Properties
         ***************************************************************/
        private void TestCode_Leave(object sender, EventArgs e)
        {
            lbl_FeedBack.Visible = false;
        }

        /// <summary>
        /// Builds a new TestData holding one result from the values in the result editor. It then
        /// opens dNewTest with it; nothing is saved here. Convert.ToInt32 throws FormatException if
        /// the decimal-places or order box does not hold a whole number.
        /// </summary>
        private void CreateTest_Click(object sender, EventArgs e)
        {
            TestData test = new TestData();
            test.ts_code = tb_ResultCode.Text;
            test.ts_name = tb_resultName.Text;
            test.ts_type = (int)TestType.NORMAL_TEST;
            test.ts_primarycontainer = mcb_containers.SelectedValue as int?;
            Result result;
            Results res = new Results();
            result = new Result();
            result.rs_code = tb_ResultCode.Text;
            result.rs_name = tb_resultName.Text;
            result.rs_type = Convert.ToInt32(mcb_ResultType.SelectedValue);
            result.rs_units = tb_numeric_Units.Text;
            result.rs_dp = Convert.ToInt32(tb_Numeric_DP.Text);
            result.rs_techrnghigh = returnDecimal(tb_Numeric_Tech_High.Text);
            result.rs_techrnglow = returnDecimal(tb_Numeric_Tech_Low.Text);
            result.x_order = Convert.ToInt32(mtb_Order.Text);
            res.res = result;
            res.status = result.status = eStatus.Existing;
            // The new entry keeps the source rs_id and Existing status, so it refers to the same
            // result row and neither creates a new one nor rewrites it.
            res.res.rs_id = thistestdata.resultsList[currentResult].res.rs_id;
            test.resultsList.Add(res);

            dNewTest testCopy = new dNewTest(test);
            testCopy.ShowDialog();
        }

        /// <summary>
        /// Saves the loaded test. checkCalcChanged runs first so any open script edit reaches the
        /// model. Then setTestItems runs and the database work follows. If saveTestData returns
        /// false, the test stays loaded; on success a "Saved!" note is shown and the screen is
        /// cleared.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            checkCalcChanged();
            if (thistestdata == null) { return; }
            if (thistestdata.status == eStatus.Valid) { thistestdata.status = eStatus.Modified; }  //Changed from Valid To Modified
            setTestItems();
            Cursor.Current = Cursors.WaitCursor;

            foreach (Results result in thistestdata.resultsList)
            {
                // For each result marked Delete, the cup results linked to this test and result id
                // are found. Each linked patient result gets status 'D', and its cresults row is
                // deleted. This happens before the test itself is saved.
                if (result.status == eStatus.Delete)
                {
                    //Remove output mapping
                    string sql = "Select cup_id, cup_sid, cr_rstatus, cr_rsid, cr_rid, cr_idx from cups Left Join ctests on ct_cup = cup_idx left join cresults on cr_cup = cup_idx " +
                        string.Format("Where ct_tsid = {0} and cr_rsid = {1}", thistestdata.ts_id, result.res.rs_id);
                    PatientHelper ph = new PatientHelper();
                    DataTable dt = ph.genericDtQuery(sql);
                    foreach (DataRow dr in dt.Rows)
                    {
                        ph.genericNonQuery(string.Format("Update results set r_status = 'D' where r_id = {0}", (int)dr["cr_rid"]));
                        ph.genericNonQuery(string.Format("Delete From cresults where cr_idx = {0}", (int)dr["cr_idx"]));
                    }
                } //End setp results out as deleted
            }

            if (th.saveTestData(thistestdata) == false)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            lbl_FeedBack.Text = string.Format("{0} Saved!", thistestdata.ts_name.ToString());
            lbl_FeedBack.Visible = true;
            clearTest();
            Cursor.Current = Cursors.Default;
        }

        private void Clear_Click(object sender, EventArgs e)
        {
            if (thistestdata != null)
            {
                // Asks before clearing if the test is New or Modified, if any child item is
                // changed, or if mTestDirty is set.
                if (thistestdata.status == eStatus.New || thistestdata.status == eStatus.Modified || isResultModified() ||  mTestDirty == true)
                {
                    DialogResult dr = MessageBox.Show("Save your changes before clearing screen?", "Warning", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        // Saving goes through SaveTest_Click, not Save_Click.
                        SaveTest_Click(sender, e);
                        // A save that is refused or fails keeps the test on screen.
                        if (thistestdata != null && (thistestdata.status != eStatus.Valid || lbl_TestError.Visible)) { return; }
                    }
                }
            }
            clearTest();
            mTestDirty = false;
        }
  

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help page is read from the Help folder under programDataPath.
            string filepath = String.Format("{0}\\Help\\Utilities\\Procedures.html", globalData.programDataPath);
            try
            {
                Process.Start(filepath);
            }
            catch (System.ComponentModel.Win32Exception win32ex)
            {
                // Only a Win32Exception with this error code shows its message. Other Win32 errors
                // show nothing.
                if (win32ex.ErrorCode == -2147467259)
                {
                    MessageBox.Show(win32ex.Message);
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }

        }

        private void hL7FileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dImportProcedures dWS = new dImportProcedures();
            // The import dialog is opened with FileType set to "LabPak".
            dWS.FileType = "LabPak";
            dWS.ShowDialog();
        }

   
        //--------------------------------------------------
        private void btn_View_Click(object sender, EventArgs e)
        {
            // The button text decides which view is shown next, so both texts must match exactly.
            // Showing ranges rebuilds both range grids before they are made visible.
            if (btn_View.Text == "Show Ranges")
            {
                disableCalculation();
                setupDGVRefRange();
                setupDGVDelta();
                enableDeltaRanges();
                enableRefRng();
                btn_View.Text = "Show Calculation";
                return;
            }
            if (btn_View.Text == "Show Calculation")
            {
                disableRefRange();
                disableDeltaRanges();
                enableCalculation();
                btn_View.Text = "Show Ranges";
                return;
            }
        }

        /// <summary>
        /// Marks the calculation as being edited and records which result it belongs to.
        /// checkCalcChanged then writes back to that result even if another result is selected
        /// later. When currentResult is -1, changedCalculation keeps its earlier value.
        /// </summary>
        private void gb_Calculation_Enter(object sender, EventArgs e)
        {
            calculationChanged = true;
            if (currentResult != -1)
            {
                changedCalculation = currentResult;
                if (thistestdata.resultsList[currentResult].status == eStatus.Valid)
                {
                    thistestdata.resultsList[currentResult].status = eStatus.Modified;
                }
            }
        }

        private void reflagRangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dReflag dr = new dReflag();
            dr.ShowDialog();
        }

        private void createEMRCompendiumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dTestCompendium dtc = new dTestCompendium();
            dtc.ShowDialog();
        }

        private void displayTestListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dPrintProcedures dpp = new dPrintProcedures();
            dpp.ShowDialog();
        }

        private void numeric_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The Leave handlers below copy one textbox into thisResult. Only a Valid result becomes
        /// Modified, so New or Existing results keep their status. They do nothing while no result
        /// is loaded.
        /// </summary>
        private void tb_AlphaRange_Leave(object sender, EventArgs e)
        {
            if (thisResult != null)
            {
                TextBox tb = (TextBox)sender;
                thisResult.rs_alpharange = tb.Text;
                if (thisResult.status == eStatus.Valid)
                {
                    thisResult.status = eStatus.Modified;
                }
            }
        }

        private void tb_numeric_Units_Leave(object sender, EventArgs e)
        {
            if (thisResult != null)
            {
                TextBox tb = (TextBox)sender;
                // The threshold units box writes to the same rs_units field in
                // tb_Threshold_Units_Validating.
                thisResult.rs_units = tb.Text;
                if (thisResult.status == eStatus.Valid)
                {
                    thisResult.status = eStatus.Modified;
                }
            }
        }

        private void tb_resultName_Leave(object sender, EventArgs e)
        {
            if (thisResult != null)
            {
                TextBox tb = (TextBox)sender;
                thisResult.rs_name = tb.Text;
                if (thisResult.status == eStatus.Valid)
                {
                    thisResult.status = eStatus.Modified;
                }
            }
        }

        private void tb_LOINC_Leave(object sender, EventArgs e)
        {
            if (thisResult != null)
            {
                TextBox tb = (TextBox)sender;
                thisResult.rs_loinc = tb.Text;
                if (thisResult.status == eStatus.Valid)
                {
                    thisResult.status = eStatus.Modified;
                }
            }
        }



        /// <summary>
        /// Works only when deletion is allowed and a test is loaded. Any non-empty message from
        /// deleteTest is shown as a warning, and the screen is cleared in either case.
        /// </summary>
        private void deleteTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (allowDelete == false) { return; }
            if (thistestdata == null) { return; }
            TestHelper th = new TestHelper();
            string msg = th.deleteTest(thistestdata.ts_id);
            if (msg != string.Empty)
            {
                MessageBox.Show(msg, "WARNING");
            }
            clearTest();
        }

        /// <summary>
        /// Hides every GroupBox placed directly on this control, except the results grid and the
        /// test box. Only top-level controls are checked, and the exact type must be GroupBox, so
        /// subclasses are not hidden.
        /// </summary>
        private void resetResultGroupBoxes()
        {
            foreach (Control c in this.Controls)
            {
                if (c.GetType().Equals(typeof(GroupBox)))
                {
                    GroupBox gb = (GroupBox)c;
                    if (gb.Name != gb_DGVResult.Name && gb.Name != gb_test.Name)
                    {
                        gb.Visible = false;
                    }
                }
            }
        }
        private void btn_UpdateResult_Click(object sender, EventArgs e)
        {
            // Pending script edits are copied back before the result editors are hidden.
            checkCalcChanged();
            resetResultGroupBoxes();
            btn_UpdateResult.Visible = false;
            btn_AddResult.Visible = false;
        }

        /// <summary>
        /// Copies the threshold units into thisResult and marks a Valid result as Modified. Unlike
        /// the Leave handlers, there is no null check on thisResult.
        /// </summary>
        private void tb_Threshold_Units_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            thisResult.rs_units = tb_Threshold_Units.Text;
            if (thisResult.status == eStatus.Valid)
            {
                thisResult.status = eStatus.Modified;
            }
        }

        private void cb_Threshold_Class_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while a test is being loaded or cleared are ignored.
            if (initialize == true) { return; }
            if (cb_Threshold_Class.SelectedIndex == -1)
            {
                // No selection stores a null class.
                thisResult.rs_class = null;
            }
            else
            {
                thisResult.rs_class = (int)cb_Threshold_Class.SelectedValue;
            }
            if (thisResult.status == eStatus.Valid)
            {
                thisResult.status = eStatus.Modified;
            }
        }

        /// <summary>
        /// Opens the LOINC lookup seeded with the result code and name. A non-empty choice is put
        /// into the box, and the box's Leave handler is called directly so the model is updated
        /// without a focus change.
        /// </summary>
        private void btn_LOINC_Click(object sender, EventArgs e)
        {
            dLoinc loinc = new dLoinc(tb_ResultCode.Text, tb_resultName.Text);
            loinc.ShowDialog();
            if (string.IsNullOrEmpty(loinc.selected_Loinc))
            { return; }
            else
            {
                tb_LOINC.Text = loinc.selected_Loinc;
                tb_LOINC_Leave(tb_LOINC, EventArgs.Empty);
            }
        }

        private void ckb_ResultRequired_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while no result is loaded or while fields are being set by code. The value
            // is read from ckb_ResultRequired itself, not from sender.
            if ((thisResult != null) && (!initialize))
            {
                CheckBox cb = (CheckBox)sender;
                thisResult.rs_resultrequired = ckb_ResultRequired.Checked;
                if (thisResult.status == eStatus.Valid)
                {
                    thisResult.status = eStatus.Modified;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit Dispose, then lets the
        /// base control release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
