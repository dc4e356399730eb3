/*
 * Handles the results section of the test editor: picking a result in the grid, checking and
 * attaching result codes, adding a result by type, removing one, and checking the per-type numeric
 * fields as the user leaves them. The handlers share thistestdata.resultsList, the index
 * currentResult (where -1 means no result is selected), and the working objects thisResult and
 * thisResults. Most edits first check currentResult and then write into the selected list entry.
 * They also move its status from Updated or New to Changed, or to Removed, and that status is what
 * the save acts on. Each MySQL lookup opens its own MySQLHelper and disconnects it in finally; any
 * exception is logged, not rethrown.
 */
using xLabShared;

using C1.Win.C1FlexGrid;
using CommonControls.Common;
using CommonLib;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evaluant.Calculator;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using C1.Win.C1Command; //for popup menu
using xWidgets;
using xLab.Enums;

namespace xLab
{
    public partial class cProcedures : UserControl, IControlInit
    {
        #region Support Method

        /// <summary>
        /// Builds one message naming every missing test field, or returns an empty string when all
        /// four are present. Each name is appended behind a space, so an empty code and zero volume
        /// give " Test Code Volume Missing", with the leading space included.
        /// </summary>
        private string verifyTestFields()
        {
            string error = string.Empty;
            if(tb_TestCode.Text == string.Empty)
            {
                error = String.Format("{0} Test Code", error);
            }
            if(tb_TestName.Text == string.Empty)
            {
                error = String.Format("{0} Test Name", error);
            }
            if(nud_Volume.Value == 0)
            {
                error = String.Format("{0} Volume", error);
            }
            if(mcb_containers.SelectedIndex == -1)
            {
                error = String.Format("{0} Container", error);
            }
            if(error != string.Empty)
            {
                error = String.Format("{0} Missing", error);
            }
            return error;
        }
        #endregion
        #region Event Methods

        #region Results
        /// <summary>
        /// Selects the clicked result row. It restyles the previous and new rows, loads the
        /// result's fields, and decides whether to offer creating a test from the result's code.
        /// </summary>
        private void fg_Results_MouseUp(object sender, MouseEventArgs e)
        {
            // MouseRow is -1 outside the cells and 0 on the header row, so both are rejected along
            // with rows past the end.
            int selectRow = fg_Results.MouseRow;
            if(selectRow < 1 || selectRow > fg_Results.Rows.Count - 1)
            {
                return;
            }
            // remove the style from the current row if there is one.
            if(currentResultRow != -1)
            {
                // currentResultRow holds the grid row (not the list index) that carries
                // csSelected, and -1 means no row is styled yet.
                fg_Results.Rows[currentResultRow].Style = csNotSelected;
            }
            
            int testid = -1;
            currentResultRow = selectRow;
            fg_Results.Rows[currentResultRow].Style = csSelected;
            // Runs before populateResultFields replaces the field contents, so it still sees the
            // previously selected result.
            checkCalcChanged();
            gb_refrange.Visible = false;
            // The hidden idx column maps the grid row to its position in resultsList, because grid
            // order need not match list order.
            int idx = Convert.ToInt32(fg_Results.Rows[currentResultRow]["idx"]);
            populateResultFields(idx);
            // does result exist in ts_code.  if yes, don't show button
            MySQLHelper con = null;
            try
            {
                con = new MySQLHelper();
                // The lookup indexes resultsList by currentResult, not idx, so it expects
                // currentResult to point at the clicked result once populateResultFields returns.
                // A null code is sent as an empty string.
                testid = con.getScalarInt(String.Format("Select ts_id from teststatic Where ts_code='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(thistestdata.resultsList[currentResult].res.rs_code ?? string.Empty)));
                // -1 is taken as no test using this result's code, and only then is Create Test
                // offered.
                if(testid == -1)
                {
                    btn_CreateTest.Visible = true;
                }
                else
                {
                    btn_CreateTest.Visible = false;
                }
            }
            catch(Exception er)
            {
                logger.logEvnt(xLabShared.xLogger.ErrorType.Fatal, "Procedures", er.Message.ToString());
                // If the lookup fails, the button stays hidden, so a test is never offered from an
                // unknown state.
                btn_CreateTest.Visible = false;
            }
            finally
            {
                if(con != null)
                    con.Disconnect();
            }
            // Update is shown whatever the lookup outcome, since the selected result can always be
            // edited.
            btn_UpdateResult.Visible = true;
        }

        /// <summary>
        /// Rejects a typed result code that already exists in resultstatic. Existing codes must be
        /// attached through the F3 picker, not created again.
        /// </summary>
        private void ResultCode_Validating(object sender, CancelEventArgs e)
        {
            // Skipped while the form is being filled programmatically and for an empty code, so
            // loading a result or clearing the box never triggers the check.
            if(tb_ResultCode.Text == string.Empty || initialize)
            {
                return;
            }
            MySQLHelper con = null;
            try
            {
                con = new MySQLHelper();
                // check if result exist
                string query = string.Format("Select rs_code From resultstatic Where rs_code='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_ResultCode.Text));
                // An empty string from getScalarString means no matching row, so validation
                // passes.
                if(con.getScalarString(query) == string.Empty)
                {
                    return;
                }
                MessageBox.Show(string.Format("Entered Result Code: {0} already exists.\nEnter a non-eixsting Result Code or F3 to used an existing Result for this test", tb_ResultCode.Text));
                // Cancelling keeps focus in the code box until the user changes the code.
                e.Cancel = true;
            }
            catch(Exception er)
            {
                // On a database error the check is only logged and validation passes, because
                // Cancel is not set.
                logger.logEvnt(xLabShared.xLogger.ErrorType.Fatal, "Procedures", er.Message.ToString());
            }
            finally
            {
                if(con != null)
                    con.Disconnect();
            }
        }
        /// <summary>
        /// On F3, opens a lookup of existing results, filtered by whatever prefix is typed. A
        /// chosen result is attached to the current test.
        /// </summary>
        private void ResultCode_KeyDown(object sender, KeyEventArgs e)
        {
            // display pop-up
            if(e.KeyCode == Keys.F3)
            {
                MySQLHelper mysql = null;

                try
                {
                    mysql = new MySQLHelper();
                    string query = "Select rs_code AS Code, rs_name AS Name FROM resultstatic ";
                    if(tb_ResultCode.Text != string.Empty)
                    {
                        // The typed text is a prefix: "GLU" matches every code starting with GLU.
                        query = String.Format("{0} Where rs_code Like '{1}%'", query, MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_ResultCode.Text));
                    }
                    query = String.Format("{0} Order By rs_code", query);
                    FindPopUp pop = new FindPopUp(query, "Select Result", tb_ResultCode);

                    pop.ShowDialog(this);
                    // Selected stays null when the dialog closes without a choice, and nothing is
                    // changed.
                    if(pop.Selected != null)
                    {
                        tb_ResultCode.Text = pop.Selected["Code"].ToString();
                        // addResultsData reports whether the result was attached. On success the
                        // new entry is the last in resultsList, which is why the index Count - 1
                        // is loaded next.
                        if(th.addResultsData(thistestdata, tb_ResultCode.Text))
                        {
                            // What happens when result being added to existing test
                            populateResultFields(thistestdata.resultsList.Count - 1);

                            // This result is being added to an existing test.  if all ready used, worklists will be updated.
                            if(thistestdata.status != eStatus.New)
                            {
                                // Only tests that already exist can have orders, so new tests skip
                                // the worklist check.
                                if(UsedByCup(thistestdata.ts_id))
                                {
                                    DialogResult re = MessageBox.Show("Some samples have " + thistestdata.ts_name + " already ordered."
                                        + "\nThis new Result will not be available on any sample that has " + thistestdata.ts_name + " already ordered."
                                        + "\nOnly orders placed for " + thistestdata.ts_name + " after this has been saved will include this Result.\n", "Warning", MessageBoxButtons.OK);
                                }
                            }
                            setup_FGResults();
                            btn_AddResult.Focus();
                        }
                    }
                }
                catch(Exception er)
                {
                    logger.logEvnt(xLabShared.xLogger.ErrorType.Fatal, "Procedures", er.Message.ToString());
                }
                finally
                {
                    if(mysql != null)
                        mysql.Disconnect();
                }
            }
        }
        /// <summary>
        /// Hides Update and clears the working result objects, so the next Add builds a fresh
        /// entry.
        /// </summary>
        private void NewResult_Click(object sender, EventArgs e)
        {
            btn_UpdateResult.Visible = false;
            initializeResults();            // from thisResults, thisCalc, thisResult
            btn_CreateTest.Visible = false; // turn off as this is a new result
            gb_result.Visible = true;
        }
        /// <summary>
        /// Copies the form into thisResult and appends a new entry to the test, with per-type
        /// handling. It acts only while the button reads "Add Result".
        /// </summary>
        private void AddResult_Click(object sender, EventArgs e)
        {
            // x is reused by every TryParse below; text that fails to parse leaves it at 0.
            int x = 0;
            if(btn_AddResult.Text == "Add Result")
            {
                // Marking the test dirty before the type switch means even the Text, Image and PDF
                // cases, which add nothing, flag the test.
                mTestDirty = true;
                thisResult.rs_code = tb_ResultCode.Text;
                thisResult.rs_name = tb_resultName.Text;
                thisResult.rs_loinc = tb_LOINC.Text;
                thisResult.rs_type = Convert.ToInt32(mcb_ResultType.SelectedValue);
                // Order defaults to 0 for the types that have no order field (Threshold and Drug).
                thisResult.x_order = 0;

                // even if new result, this message applies as results have been added since this test was added
                if(UsedByCup(thistestdata.ts_id))
                {
                    DialogResult re = MessageBox.Show("Some samples have " + thistestdata.ts_name + " already ordered."
                        + "\nThis new Result will not be available on any sample that has " + thistestdata.ts_name + " already ordered."
                        + "\nOnly orders placed for " + thistestdata.ts_name + " after this has been saved will include this Result.\n", "Warning", MessageBoxButtons.OK);
                }

                switch(th.GetResultTypeName((int)mcb_ResultType.SelectedValue))
                {
                    case "Threshold":
                        // everything is simple
                        thisResult.rs_techrnglow = returnDecimal(tb_Threshold.Text);
                        thisResults.res = thisResult;
                        thisResults.status = eStatus.New;
                        thistestdata.resultsList.Add(thisResults);
                        setup_FGResults();
                        // Threshold and Drug are complete after this step, so the selection is
                        // cleared and the group boxes reset for the next result.
                        currentResult = -1;
                        resetResultGroupBoxes();
                        break;
                    case "Drug":
                        int.TryParse(tb_Drugs_DP.Text, out x);
                        thisResult.rs_dp = x;
                        thisResult.rs_units = tb_Drug_Units.Text;
                        thisResult.rs_techrnghigh = returnDecimal(tb_Drugs_UpperLimit.Text);
                        thisResult.rs_techrnglow = returnDecimal(tb_Drug_CutOff.Text);

                        thisResults.res = thisResult;
                        thisResults.status = eStatus.New;
                        thistestdata.resultsList.Add(thisResults);
                        setup_FGResults();
                        currentResult = -1;
                        resetResultGroupBoxes();
                        break;
                    case "Numeric":
                        int.TryParse(tb_Numeric_DP.Text, out x);
                        thisResult.rs_dp = x;
                        thisResult.rs_units = tb_numeric_Units.Text;
                        thisResult.rs_techrnghigh = returnDecimal(tb_Numeric_Tech_High.Text);
                        thisResult.rs_techrnglow = returnDecimal(tb_Numeric_Tech_Low.Text);
                        int.TryParse(mtb_Order.Text, out x);
                        thisResult.x_order = x;
                        thisResults.res = thisResult;
                        thisResults.status = eStatus.New;
                        thistestdata.resultsList.Add(thisResults);
                        thisResult.rs_resultrequired = ckb_ResultRequired.Checked;
                        setup_FGResults();
                        // Numeric keeps the new entry selected, because its reference ranges and
                        // deltas can only be edited once it is in the list. The form switches to
                        // Update mode for that.
                        currentResult = thistestdata.resultsList.Count - 1;
                        setControls("Numeric");
                        setupDGVRefRange();
                        setupDGVDelta();
                        btn_AddResult.Visible = false;
                        btn_UpdateResult.Visible = true;
                        break;
                    case "Alpha":
                        int.TryParse(mtb_Order.Text, out x);
                        thisResult.x_order = x;
                        thisResults.res = thisResult;
                        thisResults.status = eStatus.New;
                        thistestdata.resultsList.Add(thisResults);
                        setup_FGResults();
                        // Alpha likewise stays selected so its alpha values can be entered against
                        // the new entry.
                        currentResult = thistestdata.resultsList.Count - 1;
                        gb_AlphaResult.Visible = true;
                        setControls("Alpha");
                        setupDGVAlpha();
                        enableAlpha();
                        btn_AddResult.Visible = false;
                        btn_UpdateResult.Visible = true;
                        break;
                    case "Calculated":
                        int.TryParse(tb_Calculated_DP.Text, out x);
                        thisResult.rs_dp = x;
                        thisResult.rs_units = tb_Calculated_Units.Text;
                        int.TryParse(mtb_Order.Text, out x);
                        thisResult.x_order = x;
                        // The script text from the script editor is stored with the calculation;
                        // for this type the calculation travels on the entry alongside res.
                        thisCalc.calc_cal = scriptControl1.Retrieve(); // retrieve script
                        thisResults.calculation = thisCalc;
                        thisResults.res = thisResult;
                        thisResults.status = eStatus.New;
                        thistestdata.resultsList.Add(thisResults);
                        setup_FGResults();
                        currentResult = thistestdata.resultsList.Count - 1;
                        gb_Calculation.Visible = true;
                        btn_View.Text = "Show Ranges";
                        setControls("Calculated");
                        setupDGVRefRange();
                        setupDGVDelta();
                        // Show Ranges is enabled only now, after the type was picked, since ranges
                        // need the entry to exist.
                        btn_View.Enabled = true;
                        btn_AddResult.Visible = false;
                        btn_UpdateResult.Visible = true;
                        break;
                    case "Text":
                        // The file types do not append anything to resultsList; they only reset
                        // the controls.
                        resetControls();
                        break;
                    case "Image":
                        resetControls();
                        break;
                    case "PDF":
                        resetControls();
                        break;
                }
            }
        }
        /// <summary>
        /// Reports whether any cup has an order for the test. A null id, as on an unsaved test, is
        /// treated as unused without querying.
        /// </summary>
        private bool UsedByCup(Int32? testid)
        {
            if(testid == null)
            {
                return false;
            }
            PatientHelper phelp = new PatientHelper();
            // Cups with no matching ctests row have a null ct_tsid and fail the WHERE, so only
            // cups with an order for this test are counted.
            string query = "SELECT COUNT(*) FROM cups LEFT JOIN ctests ON ct_cup = cup_idx " +
                String.Format("WHERE ct_tsid = {0}", testid);
            if(phelp.genericCountQuery(query) > 0)
            {
                return true;
            }
            return false;
        }
        private void RemoveResult_Click(object sender, EventArgs e)
        {
            mTestDirty = true;
            // A new result (New) was never saved, so it is removed from the list outright; any
            // other (a loaded one, whose inner result's status is New too, or an existing one
            // added) is marked Removed, and the save unlinks it.
            if(thistestdata.resultsList[currentResult].status == eStatus.New || thistestdata.resultsList[currentResult].status == eStatus.Uninitialized)
            {
                // Removing the entry shifts later indexes down, which is why currentResult is
                // reset to -1 rather than left pointing into the list.
                thistestdata.resultsList.RemoveAt(currentResult);
                // get rid of extra controls
                resetControls();
                setup_FGResults();
                gb_DGVResult.Visible = true;
                btn_NewResult.Focus();
                currentResult = -1;
            }

            else
            {
                // currently in testresult table
                if(UsedByCup(thistestdata.ts_id))
                {
                    // Declining returns before any status changes, so the result stays linked.
                    DialogResult dg = MessageBox.Show("This Result is currently on one or more Worklists, some of which may have values!."
                        + "\nRemoving this Result will cause them to be perminantly removed."
                        + "\nTHIS WILL BE NON-RECOVERABLE."
                        + "\nSELECTING YES WILL PERMINANTLY REMOVE THIS RESULT FROM THIS TEST AND ANY SAMPLES ON THE WORKLIST!"
                        + "\n\nARE YOU SURE YOU WISH TO PROCEED?", "Warning", MessageBoxButtons.YesNo);
                    if(dg == DialogResult.No)
                    {
                        return;
                    }
                }
                // Both the entry and its inner result are marked, and the entry stays in the list
                // so the save can see what to unlink.
                thistestdata.resultsList[currentResult].status = eStatus.Removed;
                thistestdata.resultsList[currentResult].res.status = eStatus.Removed;
                setup_FGResults();
                resetControls();
                gb_DGVResult.Visible = true;
                btn_NewResult.Focus();
                currentResult = -1;
            }
        }
        /// <summary>
        /// Shows the field group for the chosen result type after checking that a type may be
        /// chosen now. Inputs are cleared so values from an earlier type do not carry over.
        /// </summary>
        private void ResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while loading a result must not open groups or show prompts.
            if(initialize)
            {
                return;
            }

            // Resetting the index to -1 below fires this handler again, and this guard makes that
            // re-entry return at once.
            if(mcb_ResultType.SelectedIndex == -1)
            {
                return;
            }

            if(tb_ResultCode.Text == string.Empty)
            {
                MessageBox.Show("You must specify a Result Code before selecting a Result Type");
                mcb_ResultType.SelectedIndex = -1;
                tb_ResultCode.Focus();
                return;
            }
            if(tb_resultName.Text == string.Empty)
            {
                MessageBox.Show("Result Name cannot be blank");
                mcb_ResultType.SelectedIndex = -1;
                tb_resultName.Focus();
                return;
            }
            // An entry is selected, so it already exists in the list; its stored type is put back
            // instead of switching.
            if(currentResult != -1)
            {
                MessageBox.Show("You cannot change the Result Type on an existing Result");
                mcb_ResultType.SelectedValue = thisResult.rs_type;
                mcb_ResultType.Focus();
                return;
            }
            switch(th.GetResultTypeName((int)mcb_ResultType.SelectedValue))
            {
                case "Numeric":
                    gb_numeric.Visible = true;
                    tb_numeric_Units.Text = "";
                    tb_Numeric_DP.Text = "";
                    tb_Numeric_Tech_High.Text = "";
                    tb_Numeric_Tech_Low.Text = "";
                    btn_AddResult.Visible = true;
                    break;
                case "Alpha":
                    gb_Alpha.Visible = true;
                    btn_AddResult.Visible = true;
                    btn_AlphaAdd.Text = "Add";
                    break;
                case "Calculated":
                    gb_Calculated.Visible = true;
                    setControls("Calculated");
                    tb_Calculated_DP.Text = "";
                    tb_Calculated_Units.Text = "";
                    gb_Calculation.Visible = true;
                    // View stays disabled until the result is added, matching the Calculated case
                    // in AddResult_Click, which enables it.
                    btn_View.Enabled = false;
                    btn_AddResult.Visible = true;
                    break;
                case "Text":
                    resetControls();
                    break;
                case "Image":
                    resetControls();
                    break;
                case "PDF":
                    resetControls();
                    break;
                // The image formats share the same reset as Text, Image and PDF.
                case "Jpg":
                case "Tiff":
                case "BMP":
                case "Dicom":
                    resetControls();
                    break;
                case "Drug":
                    gb_Drugs.Visible = true;
                    tb_Drug_Units.Text = "";
                    tb_Drugs_DP.Text = "";
                    tb_Drug_CutOff.Text = "";
                    tb_Drugs_UpperLimit.Text = "";
                    btn_AddResult.Visible = true;
                    break;
                case "Threshold":
                    gb_Threshold.Visible = true;
                    tb_Threshold.Text = "";
                    tb_Threshold_Units.Text = "";
                    cb_Threshold_Class.SelectedIndex = -1;
                    btn_AddResult.Visible = true;
                    break;
                case "NoResult":
                    gb_NoResult.Visible = true;
                    rtb_NoResult.Clear();
                    btn_AddResult.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// On leaving the calculated group, copies units and decimal places into the selected entry
        /// and marks it Changed. Nothing happens if no entry is selected.
        /// </summary>
        private void gbcalculates_leave(object sender, EventArgs e)
        {
            if(currentResult == -1)
            {
                return;
            }
            // process changes
            // if existing result and changes were made.  Existing results can't be renamed so can ignore
            if(thistestdata.resultsList[currentResult].res.status == eStatus.Updated)
            {
                // if any changes, mark for update
                if(thistestdata.resultsList[currentResult].res.rs_units != tb_Calculated_Units.Text || thistestdata.resultsList[currentResult].res.rs_dp != TypeConvert.To<int>(tb_Calculated_DP.Text))
                {
                    thistestdata.resultsList[currentResult].res.status = eStatus.Changed;
                    thistestdata.resultsList[currentResult].res.rs_units = tb_Calculated_Units.Text;
                    thistestdata.resultsList[currentResult].res.rs_dp = TypeConvert.To<int>(tb_Calculated_DP.Text);
                }
            }
            // just a regular change, always set it as changed.  At this point, if existing new, updated or changed, always just change it.
            if(thistestdata.resultsList[currentResult].res.status == eStatus.Changed || thistestdata.resultsList[currentResult].res.status == eStatus.New)
            {
                thistestdata.resultsList[currentResult].res.status = eStatus.Changed;
                thistestdata.resultsList[currentResult].res.rs_units = tb_Calculated_Units.Text;
                thistestdata.resultsList[currentResult].res.rs_dp = TypeConvert.To<int>(tb_Calculated_DP.Text);
                return;
            }
        }
        /// <summary>
        /// Restricts decimal-place input to the digits 0 through 4 on either keyboard, plus a few
        /// editing keys.
        /// </summary>
        private void DP_KeyDown(object sender, KeyEventArgs e)
        {
            // don't accept letters
            if(e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                if(e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                     
                    switch(e.KeyCode)
                    {
                        // Backspace, Return, Shift, the arrow keys and Delete pass so the text can
                        // still be edited.
                        case Keys.Back: // still want to backspace and delete
                        case Keys.Return:
                        case Keys.ShiftKey:
                        case Keys.Left:
                        case Keys.Right:
                        case Keys.Delete:
                            break;
                        default:
                            e.SuppressKeyPress = true;
                            break;
                    }
                }
                else
                {
                    int test = (int)e.KeyCode;
                    // NumPad0 is 96, so subtracting gives the digit: NumPad6 (102) becomes 6,
                    // which is over 4 and is suppressed.
                    test = test - 96; //converts keycode to numeric
                    if(test > 4)
                    {
                        e.SuppressKeyPress = true;
                        return;
                    }
                }
            }
            else
            {
                // Top-row digits start at D0 = 48, so 52 is '4'; '3' (51) passes and '7' (55) is
                // suppressed.
                if(e.KeyValue > 52)
                {
                    e.SuppressKeyPress = true;
                    return;
                }
            }
        }
        // gb_Drugs
        private void tb_Drugs_DP_Validating(object sender, CancelEventArgs e)
        {
            // An empty box becomes "0" before conversion, because Convert.ToInt32 would throw on
            // empty text.
            if(tb_Drugs_DP.Text == string.Empty)
            {
                tb_Drugs_DP.Text = "0";
            }
            if(currentResult < 0)
            {
                return;
            }
            // The Drug dp goes straight into the selected entry; with nothing selected, only the
            // textbox default applies.
            thistestdata.resultsList[currentResult].res.rs_dp = Convert.ToInt32(tb_Drugs_DP.Text);
        }
        // gb_calculated
        private void tb_Calculated_DP_Validating(object sender, CancelEventArgs e)
        {
            if(tb_Calculated_DP.Text == string.Empty)
            {
                tb_Calculated_DP.Text = "0";
            }
            if(currentResult < 0)
            {
                return;
            }
            thistestdata.resultsList[currentResult].res.rs_dp = Convert.ToInt32(tb_Calculated_DP.Text);
        }
        // gb_Numeric
        private void tb_Numeric_DP_Validating(object sender, CancelEventArgs e)
        {
            // The same empty-to-"0" default as the other dp boxes; unlike them, this one writes to
            // thisResult rather than the list entry.
            if(tb_Numeric_DP.Text == string.Empty)
            {
                tb_Numeric_DP.Text = "0";
            }
            if(currentResult < 0)
            {
                return;
            }
            if(thisResult != null)
            {
                thisResult.rs_dp = Convert.ToInt32(tb_Numeric_DP.Text);
                // A saved result whose dp is edited must become Changed for the save to pick it
                // up.
                if(thisResult.status == eStatus.Updated)
                {
                    thisResult.status = eStatus.Changed;
                }
            }
        }
        /// <summary>
        /// Parses the drug upper limit and dp, stores them on the selected entry, and rewrites the
        /// box in the formatted form.
        /// </summary>
        private void UpperLimit_Validating(object sender, CancelEventArgs e)
        {
            // An empty upper limit takes the value 99999999, and that default is both stored and
            // written back into the box.
            decimal upperlimit = 99999999;
            int dp = 0;
            if(tb_Drugs_DP.Text != string.Empty)
            {
                dp = Convert.ToInt32(tb_Drugs_DP.Text);
            }
            if(tb_Drugs_UpperLimit.Text != string.Empty)
            {
                upperlimit = Convert.ToDecimal(tb_Drugs_UpperLimit.Text);
            }
            
            // This could be before DP is set
            if(currentResult >= 0)
            {
                thistestdata.resultsList[currentResult].res.rs_dp = dp;
                thistestdata.resultsList[currentResult].res.rs_techrnghigh = upperlimit;
            }
            
            // The box is rewritten from the value and dp by returnTechnicalRange, so what is
            // displayed follows the chosen decimal places.
            tb_Drugs_UpperLimit.Text = TestHelper.returnTechnicalRange(upperlimit, dp);
            if(thisResult.status == eStatus.Updated)
            {
                thisResult.status = eStatus.Changed;
            }
        }
        /// <summary>
        /// Formats the threshold with a fixed one decimal place and stores it as the low technical
        /// limit on thisResult. An empty box is stored as 0.
        /// </summary>
        private void Threshold_Validating(object sender, CancelEventArgs e)
        {
            decimal threshold = 0;
            int dp = 1;
            if(tb_Threshold.Text != string.Empty)
            {
                threshold = Convert.ToDecimal(tb_Threshold.Text);
            }
            tb_Threshold.Text = TestHelper.returnTechnicalRange(threshold, dp);
            thisResult.rs_techrnglow = threshold;
            if(thisResult.status == eStatus.Updated)
            {
                thisResult.status = eStatus.Changed;
            }
        }
        /// <summary>
        /// Same flow as the upper limit, for the drug cut-off. An empty box defaults to 0 and is
        /// stored as the low technical limit on the selected entry.
        /// </summary>
        private void CutOff_Validating(object sender, CancelEventArgs e)
        {
            decimal cutoff = 0;
            int dp = 0;
            if(tb_Drugs_DP.Text != string.Empty)
            {
                dp = Convert.ToInt32(tb_Drugs_DP.Text);
            }
            if(tb_Drug_CutOff.Text != string.Empty)
            {
                cutoff = Convert.ToDecimal(tb_Drug_CutOff.Text);
            }
            if(currentResult >= 0)
            {
                thistestdata.resultsList[currentResult].res.rs_dp = dp;
                thistestdata.resultsList[currentResult].res.rs_techrnglow = cutoff;
            }
            tb_Drug_CutOff.Text = TestHelper.returnTechnicalRange(cutoff, dp);
            if(thisResult.status == eStatus.Updated)
            {
                thisResult.status = eStatus.Changed;
            }
        }

        private void AlphaRange_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Checks the numeric technical low against the high and, when valid, stores dp and the
        /// formatted low. Cancelling keeps focus here while the error label is shown.
        /// </summary>
        private void Technicallow_Validating(object sender, CancelEventArgs e)
        {
            decimal low = 0;
            decimal high = 99999999;
            int dp = 0;
            if(tb_Numeric_DP.Text != string.Empty)
            {
                dp = Convert.ToInt32(tb_Numeric_DP.Text);
            }
            if(tb_Numeric_Tech_Low.Text != string.Empty)
            {
                low = Convert.ToDecimal(tb_Numeric_Tech_Low.Text);
            }
            else
            {
                // A blank low skips both the check and the store, leaving the existing low
                // untouched.
                return;
            }
            // A blank high is treated as 99999999, so any low below that passes; low 10 with high
            // 5 is rejected.
            if(tb_Numeric_Tech_High.Text != string.Empty)
            {
                high = Convert.ToDecimal(tb_Numeric_Tech_High.Text);
            }
            if(low >= high)
            {
                lbl_NumericError.Text = "Technical Low >= High";
                lbl_NumericError.Visible = true;
                e.Cancel = true;
                return;
            }
            lbl_NumericError.Visible = false;
            if(currentResult >= 0)
            {
                thistestdata.resultsList[currentResult].res.rs_dp = dp;
            }
            tb_Numeric_Tech_Low.Text = TestHelper.returnTechnicalRange(low, dp);
            if(thisResult != null)
            {
                // The low is parsed back from the formatted text, so the stored value matches what
                // the box shows after rounding to dp.
                thisResult.rs_techrnglow = Convert.ToDecimal(tb_Numeric_Tech_Low.Text);
                if(thisResult.status == eStatus.Updated)
                {
                    thisResult.status = eStatus.Changed;
                }
            }
        }
        /// <summary>
        /// Mirror of the low check for the high limit. A blank high returns without checking, and a
        /// blank low is compared as 0.
        /// </summary>
        private void Technicalhigh_validating(object sender, CancelEventArgs e)
        {
            decimal low = 0;
            decimal high = 99999999;
            int dp = 0;
            if(tb_Numeric_DP.Text != string.Empty)
            {
                dp = Convert.ToInt32(tb_Numeric_DP.Text);
            }
            if(tb_Numeric_Tech_Low.Text != string.Empty)
            {
                low = Convert.ToDecimal(tb_Numeric_Tech_Low.Text);
            }
            if(tb_Numeric_Tech_High.Text != string.Empty)
            {
                high = Convert.ToDecimal(tb_Numeric_Tech_High.Text);
            }
            else
            {
                return;
            }
            // Equal limits are rejected as well: low 5 and high 5 cancels, the same as in the low
            // handler.
            if(low >= high)
            {
                lbl_NumericError.Text = "Technical High <= Low";
                lbl_NumericError.Visible = true;
                e.Cancel = true;
                return;
            }
            lbl_NumericError.Visible = false;
            if(currentResult >= 0)
            {
                thistestdata.resultsList[currentResult].res.rs_dp = dp;
            }
            tb_Numeric_Tech_High.Text = TestHelper.returnTechnicalRange(high, dp);
            if(thisResult != null)
            {
                // As with the low, the high is parsed back from its formatted text so storage and
                // display agree.
                thisResult.rs_techrnghigh = Convert.ToDecimal(tb_Numeric_Tech_High.Text);
                if(thisResult.status == eStatus.Updated)
                {
                    thisResult.status = eStatus.Changed;
                }
            }
        }

        /// <summary>
        /// This methods runs anytime the groupbox is closed whether by clicking on the Results line or another result on the DataGridView
        /// Checks for changes and sets the correct flags.
        /// Athough this was built for New Results, this will work for existing tries, set the correct flags and then write the change or removes the exists flag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gbnumeric_Leave(object sender, EventArgs e)
        {
            if(currentResult == -1)
            {
                return;
            }
            // is this a change on an existing thistestdata.resultsList
            // results that were previous put in the database will be of type Updated
            if(thistestdata.resultsList[currentResult].res.status == eStatus.Updated)
            {
                // if any changes, mark for update
                if(thistestdata.resultsList[currentResult].res.rs_units == tb_numeric_Units.Text && thistestdata.resultsList[currentResult].res.rs_dp == tb_Numeric_DP.Text.ToOrOther<int>(0) && thistestdata.resultsList[currentResult].res.rs_techrnglow == tb_Numeric_Tech_Low.Text.ToOrOther<decimal?>(null) && thistestdata.resultsList[currentResult].res.rs_techrnghigh == tb_Numeric_Tech_High.Text.ToOrOther<decimal?>(null))
                {
                    return;
                }
                // Marking Changed before copying matters, because setNumericResultsItems is also
                // reached by New entries, which keep their own status here.
                thistestdata.resultsList[currentResult].res.status = eStatus.Changed;
                // save them off
                setNumericResultsItems();

                return;
            }
            // just a regular change, always set it as changed.
            if(thistestdata.resultsList[currentResult].res.status == eStatus.Changed || thistestdata.resultsList[currentResult].res.status == eStatus.New)
            {
                // save them off
                setNumericResultsItems();
                return;
            }
        }


        /// <summary>
        /// Turns optional limit text into a nullable decimal: empty stays null, so an unset limit
        /// is not saved as 0. Text that is not a number makes Convert.ToDecimal throw.
        /// </summary>
        private decimal? returnDecimal(string value)
        {
            if(value == string.Empty)
            {
                return null;
            }
            else
            {
                return Convert.ToDecimal(value);
            }
        }

        #endregion Results

        #endregion Event Methods
    }
}
