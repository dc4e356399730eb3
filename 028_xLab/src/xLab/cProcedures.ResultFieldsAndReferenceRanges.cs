/*
 * Loads a chosen result of the current procedure into the editing controls and edits that result's
 * reference ranges. populateResultFields reads thistestdata.resultsList at currentResult and shows
 * a panel chosen by the type name it finds in dtResultTypes. The reference range handlers then
 * work on that result's referenceRangeList through currentRefRng and thisRefRng. Ranges are listed
 * in fg_RefRange, loaded into the editor by populateRefRange, checked field by field by
 * compareRefRng, and saved by btn_refrange_Click only when no other range has the same age, sex
 * and species. Removing a range that is not New marks it Deleted instead of dropping it, so grid
 * rows stay aligned with list positions.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Enums;

#endregion

namespace xLab
{/// <summary>
    /// This class is used to Setup/Update/Delete Procedures.  Procedures are used as building blocks for orderables.
    /// Procedures can be single result or multi-result.  
    /// </summary>
    public partial class cProcedures : UserControl, IControlInit
    {
        /// <summary>
        /// This method is used to populate result information when the user selects a result from the results list.
        /// </summary>
        /// <param name="index">The result position in the list</param>
        private void populateResultFields(int index)
        {
            // initialize is raised for the whole method and lowered at the end, so every control
            // change made here happens while it is true.
            initialize = true;
            // Every later result and reference range handler indexes resultsList with
            // currentResult, so it is set before any panel is filled.
            currentResult = index;
            tb_ResultCode.Text = thistestdata.resultsList[index].res.rs_code;
            tb_resultName.Text = thistestdata.resultsList[index].res.rs_name;
            mtb_Order.Text = thistestdata.resultsList[index].res.x_order.ToString();
            tb_LOINC.Text = thistestdata.resultsList[index].res.rs_loinc;
            ckb_ResultRequired.Checked = thistestdata.resultsList[index].res.rs_resultrequired;
            mcb_ResultType.SelectedValue = thistestdata.resultsList[index].res.rs_type;
            // thisResult points at the list entry itself, so later reads such as rs_dp in
            // RegRngValues_Validating see this result's values.
            thisResult = thistestdata.resultsList[index].res;
            // Code and type are locked for an existing result, and Remove replaces Add;
            // initializeResults reverses all of this for a new result.
            tb_ResultCode.Enabled = false;
            mcb_ResultType.Enabled = false;
            btn_RemoveResult.Visible = true;
            btn_AddResult.Visible = false;
            // The type id is mapped to its name through dtResultTypes. rs_type must have a
            // matching rts_id row there, because rows[0] throws when the match is empty.
            var rows = dtResultTypes.Select(string.Format("rts_id={0}", thistestdata.resultsList[index].res.rs_type));


            switch (rows[0]["rts_name"].ToString())
            {
                case "Threshold":
                    // Threshold always formats its single value with one decimal place, unlike
                    // Drug and Numeric, which use the stored rs_dp.
                    tb_Threshold.Text = TestHelper.returnTechnicalRange(returnDecimal(thistestdata.resultsList[index].res.rs_techrnglow.ToString()), 1);
                    tb_Threshold_Units.Text = thistestdata.resultsList[index].res.rs_units;
                    // With no stored class, the selection is cleared so a value left from the
                    // previous result does not carry over.
                    if (thistestdata.resultsList[index].res.rs_class == null)
                        cb_Threshold_Class.SelectedIndex = -1;
                    else
                        cb_Threshold_Class.SelectedValue = thistestdata.resultsList[index].res.rs_class;
                    // resetResultGroupBoxes runs before this branch shows its own boxes, so only
                    // the Threshold panel ends up visible.
                    resetResultGroupBoxes();
                    gb_result.Visible = true;
                    gb_Threshold.Visible = true;
                    break;
                case "Drug":
                    tb_Drug_Units.Text = thistestdata.resultsList[index].res.rs_units;
                    // The DP box is filled first because the next two lines parse it back with
                    // Convert.ToInt32 to format the cut-off and upper limit; for example, rs_dp 2
                    // gives both values two decimal places.
                    tb_Drugs_DP.Text = thistestdata.resultsList[index].res.rs_dp.ToString();
                    tb_Drug_CutOff.Text = TestHelper.returnTechnicalRange(returnDecimal(thistestdata.resultsList[index].res.rs_techrnglow.ToString()), Convert.ToInt32(tb_Drugs_DP.Text));
                    tb_Drugs_UpperLimit.Text = TestHelper.returnTechnicalRange(returnDecimal(thistestdata.resultsList[index].res.rs_techrnghigh.ToString()), Convert.ToInt32(tb_Drugs_DP.Text));
                    resetResultGroupBoxes();
                    gb_result.Visible = true;
                    gb_Drugs.Visible = true;
                    break;
                case "Numeric":
                    tb_numeric_Units.Text = thistestdata.resultsList[index].res.rs_units;
                    // As in the Drug branch, the DP text must be set before the tech range lines
                    // parse it back.
                    tb_Numeric_DP.Text = thistestdata.resultsList[index].res.rs_dp.ToString();
                    tb_Numeric_Tech_Low.Text = TestHelper.returnTechnicalRange(returnDecimal(thistestdata.resultsList[index].res.rs_techrnglow.ToString()), Convert.ToInt32(tb_Numeric_DP.Text));
                    tb_Numeric_Tech_High.Text = TestHelper.returnTechnicalRange(returnDecimal(thistestdata.resultsList[index].res.rs_techrnghigh.ToString()), Convert.ToInt32(tb_Numeric_DP.Text));
                    resetResultGroupBoxes();
                    // The reference range and delta grids are rebuilt from this result's lists.
                    // setupDGVRefRange also hides the range editor until a row is picked or Add is
                    // pressed.
                    setupDGVRefRange();
                    enableRefRng();
                    setupDGVDelta();
                    enableDeltaRanges();
                    gb_result.Visible = true;
                    gb_numeric.Focus();
                    gb_numeric.Visible = true;
                    gb_Calculated.Visible = false;

                    enableRefRng();
                    enableDeltaRanges();
                    break;
                // Alpha results use an alpha list instead of reference ranges, so delta ranges are
                // disabled here.
                case "Alpha":
                    tb_AlphaUnits.Text = thistestdata.resultsList[index].res.rs_units;
                    tb_AlphaRange.Text = thistestdata.resultsList[index].res.rs_alpharange;

                    resetResultGroupBoxes();
                    setupDGVAlpha();
                    enableAlpha();
                    disableDeltaRanges();
                    gb_result.Visible = true;
                    gb_Alpha.Visible = true;
                    break;
                case "Calculated":
                    tb_Calculated_Units.Text = thistestdata.resultsList[index].res.rs_units;
                    tb_Calculated_DP.Text = thistestdata.resultsList[index].res.rs_dp.ToString();
                    // The stored calculation text is loaded into the script editor. This branch
                    // also rebuilds the range grids, but they are reached through btn_View, whose
                    // label is set to Show Ranges.
                    scriptControl1.Fill(thistestdata.resultsList[index].calculation.calc_cal);
                    resetResultGroupBoxes();
                    setupDGVRefRange();
                    setupDGVDelta();
                    enableCalculation();
                    btn_View.Text = "Show Ranges";
                    btn_View.Visible = true;
                    gb_result.Visible = true;
                    gb_Calculated.Visible = true;
                    disableAlpha();
                    break;
                // Text, Image, PDF, NoResult and unknown type names fill only the common fields
                // above. resetResultGroupBoxes is not called for them, so panels shown before stay
                // as they were.
                case "Text":
                    break;
                case "Image":
                    break;
                case "PDF":
                    break;
                case "NoResult":
                    break;
                default:
                    break;

            }
            initialize = false;
        }

        /// <summary>
        /// This method is used to clear/initialize the results information.
        /// </summary>
        private void initializeResults()
        {
            // Puts the screen into the state for entering a new result. Each working object is
            // replaced with a new instance, and currentResult becomes -1 to mark that no list
            // entry is selected.
            initialize = true;
            resetControls();
            tb_ResultCode.Text = string.Empty;
            tb_resultName.Text = string.Empty;
            tb_AlphaUnits.Text = string.Empty;
            tb_AlphaRange.Text = string.Empty;
            tb_LOINC.Text = string.Empty;
            // A new result starts with Result Required checked.
            ckb_ResultRequired.Checked = true;
            mcb_ResultType.SelectedIndex = -1;
            mtb_Order.Text = "";
            tb_ResultCode.Enabled = true;
            tb_resultName.Enabled = true;
            mcb_ResultType.Enabled = true;
            btn_RemoveResult.Visible = false;
            thisResult = new Result();
            thisRefRng = new ReferenceRanges();
            thisDeltaRng = new DeltaRanges();
            thisAlphs = new AlphaResults();
            thisCalc = new Calculated();
            scriptControl1.Clear();
            thisResults = new Results();
            currentResult = -1;
            initialize = false;
            // enableResult runs after initialize is lowered, and focus goes to the code box, which
            // is enabled again for entry.
            enableResult();
            tb_ResultCode.Focus();

        }


        /// <summary>
        /// This method is used to enable the result section of the screen.
        /// </summary>
        private void enableResult()
        {
            gb_result.Visible = true;
            gb_DGVResult.Visible = true;
        }

            /// <summary>
        /// This method is used to set up the flexgrid to display the results of the current procedure.
        /// </summary>
        private void setup_FGResults()
        {
            // A row count of 1 keeps only the header row, so the list is rebuilt from scratch on
            // every call.
            fg_Results.Rows.Count = 1;
            fg_Results.Cols.Count = 3;
            fg_Results.Cols[0].Name = "idx";
            fg_Results.Cols[1].Name = "code";
            fg_Results.Cols[2].Name = "name";
            fg_Results.Rows[0]["code"] = "Code";
            fg_Results.Rows[0]["name"] = "Result Name";

            // index counts every entry in resultsList, including Deleted ones that get no row. The
            // idx column therefore holds the real list position; for example, with [A, B(Deleted),
            // C], the rows are A with idx 0 and C with idx 2.
            int index = 0;

            // With no procedure loaded, only the header row is shown.
            if (thistestdata != null)
            {
                foreach (Results result in thistestdata.resultsList)
                {
                    if (result.status != eStatus.Deleted)
                    {
                        fg_Results.Rows.Add();
                        fg_Results.Rows[fg_Results.Rows.Count - 1]["idx"] = index;
                        fg_Results.Rows[fg_Results.Rows.Count - 1]["code"] = result.res.rs_code;
                        fg_Results.Rows[fg_Results.Rows.Count - 1]["name"] = result.res.rs_name;
                    }
                    index++;
                }
            }
            fg_Results.AutoSizeCols();
            gb_DGVResult.Text = "RESULTS - Click on a Result to Edit";
            fg_Results.Refresh();
            // Clears the remembered grid row because the rows were just recreated.
            currentResultRow = -1;
        }


        /// <summary>
        /// Sets the result object with the entered numeric values
        /// </summary>
        private void setNumericResultsItems()
        {
            // Writes the numeric panel back into resultsList at currentResult, so it needs a
            // selected result (currentResult >= 0).
            thistestdata.resultsList[currentResult].res.rs_units = tb_numeric_Units.Text;
            thistestdata.resultsList[currentResult].res.rs_dp = TypeConvert.To<int>(tb_Numeric_DP.Text);
            // The tech limits are nullable. TypeConvert.ToOrOther is given null as its
            // alternative, which is stored as the limit when no value is produced.
            thistestdata.resultsList[currentResult].res.rs_techrnglow = TypeConvert.ToOrOther<decimal?>(tb_Numeric_Tech_Low.Text, null);
            thistestdata.resultsList[currentResult].res.rs_techrnghigh = TypeConvert.ToOrOther<decimal?>(tb_Numeric_Tech_High.Text, null);
        }

        /// <summary>
        /// Each Enter handler below replaces lbl_RefRangePrompt with a hint for the range field
        /// that just got focus. The texts describe the flagging bands: critical low at or below its
        /// value, low below low, high above high, and critical high at or above its value.
        /// </summary>
        private void AgeLow_Enter(object sender, EventArgs e)
        {

            lbl_RefRangePrompt.Text = "Enter Age followed by modifier 'Y'ears,'M'onths, 'D'ays, or 'H'ours";
        }


        private void Sex_Enter(object sender, EventArgs e)
        {
            lbl_RefRangePrompt.Text = "'M'ale,'F'emale,'U'nspecified";

        }

        private void RefCritLow_Enter(object sender, EventArgs e)
        {
            lbl_RefRangePrompt.Text = "Result Values Less Than or Equal to this value will be flagged as Critical Low. Leave blank for no Critical Low.";

        }

        private void RefRngLow_Enter(object sender, EventArgs e)
        {
            lbl_RefRangePrompt.Text = "Results less then this value and Greater Than Critical Low (if Specified) will be flagged as Low.";

        }

        private void RegRangeHigh_Enter(object sender, EventArgs e)
        {
            lbl_RefRangePrompt.Text = "Results Greater Than this value and Less Than Critical High (if specified) will be flagged as High.";

        }

        private void RefCritHigh_Enter(object sender, EventArgs e)
        {
            lbl_RefRangePrompt.Text = "Results Greater Than or Equal to this Value will be flagged as Critical High.  Leave blank for no Critical High.";

        }

        private void sex_keydown(object sender, KeyEventArgs e)
        {

            // Key handling for the sex box is left to checkKeySex, which receives the key event
            // and tb_sex.
            checkKeySex(e, tb_sex);


        }
        /// <summary>
        /// This method is called when the add ranges button is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddRefRange_Click(object sender, EventArgs e)
        {
            // The delta range panel is hidden so the reference range editor is the only one shown.
            // initializeRefRange then clears the editor and sets the button to Add mode.
            gb_Deltarange.Visible = false;
            initializeRefRange();
            tb_AgeLow.Focus();
        }

        /// <summary>
        /// This method is called when the Add or Update button is selected for reference ranges
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_refrange_Click(object sender, EventArgs e)
        {

            // The mode comes from the button text: initializeRefRange sets Add, and
            // populateRefRange sets Update after a grid row is picked.
            if (btn_refrange.Text == "Add")
            {
                // The duplicate check uses a candidate with defaults filled in: a blank age low
                // counts as "0", a blank age high as "120" and a blank sex as "U". setRefRange
                // stores the raw text instead, so FindRefRangeIndex reads a stored blank with the
                // same defaults.
                int index = FindRefRangeIndex(setTempRefRange());

                // -1 means no range in the list, including Deleted ones, shares this age, sex and
                // species. Only then is the new range appended with status New.
                if (index < 0)
                {
                    setRefRange();
                    thisRefRng.status = eStatus.New;
                    thistestdata.resultsList[currentResult].referenceRangeList.Add(thisRefRng);
                }
                else
                {
                    MessageBox.Show("You have entered an Age/Species/Sex range that is a duplicate of an existing range for this result.  This would result in an ambiguity when calculating reference ranges and is not allowd");
                    return;
                }
            }
            else
            {
                // An update is allowed when no range matches or the only match is the range being
                // edited, so saving an edit without changing age, sex or species works.
                int index = FindRefRangeIndex(setTempRefRange());
                if (index == -1 || index == currentRefRng)
                {
                    // thisRefRng is the list entry loaded by populateRefRange, so setRefRange
                    // edits it in place. It is then removed from its position and appended, which
                    // moves an edited range to the end of the list, and it is marked Changed
                    // whatever its earlier status.
                    setRefRange();
                    thistestdata.resultsList[currentResult].referenceRangeList.RemoveAt(currentRefRng);
                    thisRefRng.status = eStatus.Changed;
                    thistestdata.resultsList[currentResult].referenceRangeList.Add(thisRefRng);
                }
                else
                {
                    MessageBox.Show("You have entered an Age/Species/Sex range that is a duplicate of an existing range for this result.  This would result in an ambiguity when calculating reference ranges and is not allowd");
                    return;
                }
            }

            // After a save, setupDGVRefRange rebuilds the grid and hides the editor.
            // initializeRefRange must run after it to clear the fields and show the editor again
            // for the next entry.
            dgv_RefRange.DataSource = null;
            setupDGVRefRange();
            initializeRefRange();
            tb_AgeLow.Focus();
            dgv_RefRange.Refresh();
        }

        /// <summary>
        /// This method is called to remove/reinstate a reference range.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_RegRangeRemove_Click(object sender, EventArgs e)
        {

            // Remove and Reinstate act on the range at currentRefRng, which populateRefRange set;
            // the button is only made visible there.
            switch (btn_RefRemove.Text)
            {
                case "Remove":
                    // A range still marked New is dropped from the list. Any other range is only
                    // marked Deleted, so it stays in the grid with the deleted style and can be
                    // reinstated.
                    if (thistestdata.resultsList[currentResult].referenceRangeList[currentRefRng].status == eStatus.New)
                        thistestdata.resultsList[currentResult].referenceRangeList.RemoveAt(currentRefRng);
                    else
                        thistestdata.resultsList[currentResult].referenceRangeList[currentRefRng].status = eStatus.Deleted;
                    break;
                case "Reinstate":
                    thistestdata.resultsList[currentResult].referenceRangeList[currentRefRng].status = eStatus.Reinstated;
                    break;
            }

            // The grid is rebuilt so a removed row disappears or a marked row shows its new style.
            // This also hides the editor.
            setupDGVRefRange();
        }

                /// <summary>
        /// This method is called when the user selects a reference range from the flexgrid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fg_RefRange_MouseUp(object sender, MouseEventArgs e)
        {
            // Row 0 is the header, so data row r maps to list index r - 1. This holds only because
            // setupDGVRefRange lists every range, Deleted ones included, in list order.
            var indexRow = fg_RefRange.MouseRow;
            if ((indexRow < 1) || (indexRow > fg_RefRange.Rows.Count - 1))
                return;
            populateRefRange(indexRow - 1);


        }

        private void dgv_RefRange_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // A click past the last range, such as on a trailing empty row, starts a new entry
            // instead of loading one.
            if (e.RowIndex > thistestdata.resultsList[currentResult].referenceRangeList.Count - 1)
            {
                initializeRefRange();
                return;
            }
            populateRefRange(e.RowIndex);


        }
        /// <summary>
        /// This method is called when the Age Low field is validated
        /// </summary>
        private void AgeLow_Validating(object sender, CancelEventArgs e)
        {
            // e.Cancel takes the returned flag, so true keeps focus in the age box. Both age boxes
            // and the error label are passed so the check can see the pair.
            e.Cancel = validateAgeLow(tb_AgeLow, tb_AgeHigh, lbl_refrangeError);
        }

        /// <summary>
        /// This method is called when the Age High field is validated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgeHigh_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = validateAgeHigh(tb_AgeLow, tb_AgeHigh, lbl_refrangeError);
        }

        /// <summary>
        /// This method is called when the Reference Range field is validated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegRngValues_Validating(object sender, CancelEventArgs e)
        {
            string errorMessage;
            Control control = sender as Control;

            // The sender's Tag names which of the four range fields is being validated. It must be
            // CritLow, Low, High or CritHigh for compareRefRng to check order.
            string rangeName = (sender as Control).Tag as string;

            if (compareRefRng(rangeName, out errorMessage))
            {
                lbl_refrangeError.Visible = false;
                // compareRefRng has already confirmed that every non-empty range box parses as a
                // decimal, so Convert.ToDecimal can run here. The value is then reformatted with
                // the result's rs_dp.
                if (control.Text != string.Empty)
                    control.Text = TestHelper.returnRefRange(Convert.ToDecimal(control.Text), thisResult.rs_dp);
            }
            else
            {
                lbl_refrangeError.Text = errorMessage;
                lbl_refrangeError.Visible = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This method is used to validate the reference ranges for erroneous entries.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private bool compareRefRng(string item, out string error)
        {
            // These stay at zero for empty boxes, but each comparison below checks the box text
            // first, so an empty field never takes part in a comparison.
            decimal critlow = default(decimal);
            decimal low = default(decimal);
            decimal high = default(decimal);
            decimal crithigh = default(decimal);
            error = "";
            // Non-numeric text in any of the four fields fails validation, whichever one is being
            // validated.
            if (tb_CritLow.Text != string.Empty && !decimal.TryParse(tb_CritLow.Text, out critlow)) { error = "Reference range values must be numeric"; return false; }

            if (tb_low.Text != string.Empty && !decimal.TryParse(tb_low.Text, out low)) { error = "Reference range values must be numeric"; return false; }

            if (tb_high.Text != string.Empty && !decimal.TryParse(tb_high.Text, out high)) { error = "Reference range values must be numeric"; return false; }

            if (tb_CritHigh.Text != string.Empty && !decimal.TryParse(tb_CritHigh.Text, out crithigh)) { error = "Reference range values must be numeric"; return false; }

            // Only comparisons involving the named field are checked, so each field is tested
            // against the other three when it loses focus. The required order is CritLow < Low <
            // High < CritHigh, with equality rejected. For example, CritLow 2, Low 5, High 10 and
            // CritHigh 15 pass, while Low 5 with CritLow 5 fails.
            switch (item)
            {
                case "CritLow":
                    if (tb_CritLow.Text != string.Empty)
                    {
                        if (tb_low.Text != string.Empty)
                            if (low <= critlow)
                            {
                                error = "Critical Range Low cannot be Greater Than or Eaual to Low";
                                return false;
                            }
                        if (tb_high.Text != string.Empty)
                            if (high <= critlow)
                            {
                                error = "Critical Range Low cannot be Greater Than or Equal to High";
                                return false;
                            }
                        if (tb_CritHigh.Text != string.Empty)
                            if (crithigh <= critlow)
                            {
                                error = "Critical Range Low cannot be Greater Than or Equal to Critical High";
                                return false;
                            }
                    }
                    break;
                // For Low, the check fails when Critical Low is at or above it, or when High or
                // Critical High is at or below it.
                case "Low":
                    if (tb_low.Text != string.Empty)
                    {
                        if (tb_CritLow.Text != string.Empty)
                            if (critlow >= low)
                            {
                                error = "Low Range cannot be less than or Equal to Critical Low";
                                return false;
                            }
                        if (tb_high.Text != string.Empty)
                            if (high <= low)
                            {
                                error = "Low Range cannot be Greater Than or Equal to High";
                                return false;
                            }
                        if (tb_CritHigh.Text != string.Empty)
                            if (crithigh <= low)
                            {
                                error = "Low Range cannot be Greater Than or Equal to Critical High";
                                return false;
                            }
                    }
                    break;
                // A High equal to Low fails here because low >= high is tested.
                case "High":
                    if (tb_high.Text != string.Empty)
                    {
                        if (tb_low.Text != string.Empty)
                            if (low >= high)
                            {
                                error = "High Range cannot be Less Then or Equal to Low";
                                return false;
                            }
                        if (tb_CritLow.Text != string.Empty)
                            if (critlow >= high)
                            {
                                error = "High Range cannot be Less Than or Equal to Critical Low";
                                return false;
                            }
                        if (tb_CritHigh.Text != string.Empty)
                            if (crithigh <= high)
                            {
                                error = "High Range cannot be Greater Than or Equal to Critical High";
                                return false;
                            }

                    }
                    break;
                // A Critical High equal to High fails because high >= crithigh is tested, even
                // though the message speaks only of less than.
                case "CritHigh":
                    if (tb_CritHigh.Text != string.Empty)
                    {
                        if (tb_low.Text != string.Empty)
                            if (low >= crithigh)
                            {
                                error = "Critical High Range cannot be Less Than Low";
                                return false;
                            }
                        if (tb_high.Text != string.Empty)
                            if (high >= crithigh)
                            {
                                error = "Critica High Range cannot be Less Than High";
                                return false;
                            }
                        if (tb_CritLow.Text != string.Empty)
                            if (critlow >= crithigh)
                            {
                                error = "Critical High Ranges cannot be Less Than Critical Low";
                                return false;
                            }
                    }
                    break;
            }
            // Returns true when every applicable comparison holds, or when the field being
            // validated is empty.
            return true;
        }

        /// <summary>
        /// This method is used to initialize the reference ranges data.
        /// </summary>
        private void initializeRefRange()
        {
            // Clears the editor for a new range. currentRefRng -1 and the Add label tell
            // btn_refrange_Click to append, not replace. thisRefRng becomes a new object detached
            // from the list.
            tb_AgeLow.Text = "";
            tb_AgeHigh.Text = "";
            tb_CritLow.Text = "";
            tb_CritHigh.Text = "";
            tb_low.Text = "";
            tb_high.Text = "";
            tb_sex.Text = "";
            cb_species.SelectedIndex = -1;
            btn_refrange.Text = "Add";
            btn_RefRemove.Visible = false;
            gb_refrange.Visible = true;
            lbl_RefRangePrompt.Text = "";
            lbl_RefRangePrompt.Visible = true;
            lbl_refrangeError.Text = "";
            thisRefRng = new ReferenceRanges();
            currentRefRng = -1;

        }

        /// <summary>
        /// This method is used to populate a reference range when the user selects it from the flexgrid
        /// </summary>
        /// <param name="rwIndex">The index of the range in the result collection.</param>
        private void populateRefRange(int rwIndex)
        {
            // rwIndex is a position in referenceRangeList, kept in currentRefRng for the Update
            // and Remove handlers.
            currentRefRng = rwIndex;
            tb_AgeLow.Text = TestHelper.returnAge(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_agelow, false);
            tb_AgeHigh.Text = TestHelper.returnAge(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_agehigh, false);
            // The four range values are shown with the result's rs_dp, the same decimal places
            // RegRngValues_Validating uses when reformatting.
            tb_CritLow.Text = TestHelper.returnRefRange(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_critlow, thistestdata.resultsList[currentResult].res.rs_dp);
            tb_CritHigh.Text = TestHelper.returnRefRange(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_crithigh, thistestdata.resultsList[currentResult].res.rs_dp);
            tb_low.Text = TestHelper.returnRefRange(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_low, thistestdata.resultsList[currentResult].res.rs_dp);
            tb_high.Text = TestHelper.returnRefRange(thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_high, thistestdata.resultsList[currentResult].res.rs_dp);
            tb_sex.Text = thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_sex;
            // A null species clears the combo box selection.
            if (thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_species != null)
                cb_species.SelectedValue = thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].refrng_species;
            else
                cb_species.SelectedIndex = -1;
            // thisRefRng is the list object itself, not a copy, so setRefRange on Update changes
            // this entry directly.
            thisRefRng = thistestdata.resultsList[currentResult].referenceRangeList[rwIndex];

            btn_refrange.Text = "Update";
            // The remove button offers Reinstate for a Deleted range and Remove for any other
            // status.
            if (thistestdata.resultsList[currentResult].referenceRangeList[rwIndex].status == eStatus.Deleted)
                btn_RefRemove.Text = "Reinstate";
            else
                btn_RefRemove.Text = "Remove";
            btn_RefRemove.Visible = true;
            gb_refrange.Visible = true;
            lbl_RefRangePrompt.Text = "";
            lbl_RefRangePrompt.Visible = true;
            lbl_refrangeError.Text = "";
        }

        /// <summary>
        /// This method is used to set the reference range object to the entered values.
        /// </summary>
        private void setRefRange()
        {
            // Stores the conversions of the raw box text with no defaults. Only the sex is
            // changed, being uppercased, so m and M compare the same in FindRefRangeIndex.
            thisRefRng.refrng_agelow = TestHelper.convertAge(tb_AgeLow.Text);
            thisRefRng.refrng_agehigh = TestHelper.convertAge(tb_AgeHigh.Text);
            thisRefRng.refrng_crithigh = TestHelper.convertRefRange(tb_CritHigh.Text);
            thisRefRng.refrng_critlow = TestHelper.convertRefRange(tb_CritLow.Text);
            thisRefRng.refrng_low = TestHelper.convertRefRange(tb_low.Text);
            thisRefRng.refrng_high = TestHelper.convertRefRange(tb_high.Text);
            // An empty species selection is stored as a null species.
            thisRefRng.refrng_species = (int?)cb_species.SelectedValue;
            thisRefRng.refrng_sex = tb_sex.Text.ToString().ToUpper();
        }

        /// <summary>
        /// This method is used to return a temporary reference range object to check for duplicates.
        /// </summary>
        /// <returns></returns>
        private ReferenceRanges setTempRefRange()
        {
            // Builds a candidate used only for the duplicate search; it is never added to the
            // list.
            var retVal = new ReferenceRanges();
            if (tb_AgeLow.Text == string.Empty)
            {
                retVal.refrng_agelow = TestHelper.convertAge("0");
            }
            else
            {
                retVal.refrng_agelow = TestHelper.convertAge(tb_AgeLow.Text);
            }

            if (tb_AgeHigh.Text == string.Empty)
            {
                // Example: blank ages and sex with species 3 give convertAge("0"),
                // convertAge("120"), "U" and 3. This matches a stored range with null ages, empty
                // sex and species 3.
                retVal.refrng_agehigh = TestHelper.convertAge("120");
            }
            else
            {
                retVal.refrng_agehigh = TestHelper.convertAge(tb_AgeHigh.Text);
            }
            retVal.refrng_crithigh = TestHelper.convertRefRange(tb_CritHigh.Text);
            retVal.refrng_critlow = TestHelper.convertRefRange(tb_CritLow.Text);
            retVal.refrng_low = TestHelper.convertRefRange(tb_low.Text);
            retVal.refrng_high = TestHelper.convertRefRange(tb_high.Text);
            retVal.refrng_species = (int?)cb_species.SelectedValue;
            if (tb_sex.Text == string.Empty)
            {
                retVal.refrng_sex = "U";
            }
            else
            {
                retVal.refrng_sex = tb_sex.Text.ToString().ToUpper();
            }
            return retVal;
        }

        /// <summary>
        /// This method is used to find a reference range in the list based on certain fields.
        /// </summary>
        /// <param name="temprr">A temporary reference range object to search on.</param>
        /// <returns></returns>
        private int FindRefRangeIndex(ReferenceRanges temprr)
        {
            // Only age high, age low, sex and species are compared, so two ranges that differ only
            // in their low, high or critical values still count as duplicates. Status is not
            // checked, so a Deleted range also blocks a match. Stored null ages and an empty sex
            // take the same defaults as setTempRefRange. Species must be equal, including both
            // null.
            var index = thistestdata.resultsList[currentResult].referenceRangeList.Find(rr => ((rr.refrng_agehigh ?? TestHelper.convertAge("120")) == temprr.refrng_agehigh)
                       && ((rr.refrng_agelow ?? TestHelper.convertAge("0")) == temprr.refrng_agelow)
                       && ((string.IsNullOrEmpty(rr.refrng_sex) ? "U" : rr.refrng_sex) == temprr.refrng_sex)
                       && (rr.refrng_species == temprr.refrng_species));
            // Find returns null when nothing matches. Otherwise, the position of the first
            // matching range is returned.
            if (index == null)
            {
                return -1;
            }
            else
            {
                return thistestdata.resultsList[currentResult].referenceRangeList.IndexOf(index);
            }
        }

        /// <summary>
        /// This method is used to bind the flexgrid to the reference range collection.
        /// </summary>
        private void setupDGVRefRange()
        {
            // A row count of 1 keeps only the header. Column 0 is left unnamed, and columns 1 to 3
            // carry age low, age high and sex.
            fg_RefRange.Rows.Count = 1;
            fg_RefRange.Cols.Count = 4;
            fg_RefRange.Cols[1].Name = "agelow";
            fg_RefRange.Cols[2].Name = "agehi";
            fg_RefRange.Cols[3].Name = "sex";

            fg_RefRange.Rows[0]["agelow"] = "Age Low";
            fg_RefRange.Rows[0]["agehi"] = "Age High";
            fg_RefRange.Rows[0]["sex"] = "Sex";
            // Every range is listed, Deleted ones included, in list order, so grid row i + 1 is
            // list index i. fg_RefRange_MouseUp depends on this.
            foreach (var rr in thistestdata.resultsList[currentResult].referenceRangeList)
            {
                fg_RefRange.Rows.Add();
                fg_RefRange.Rows[fg_RefRange.Rows.Count - 1]["agelow"] = rr.agelow;
                fg_RefRange.Rows[fg_RefRange.Rows.Count - 1]["agehi"] = rr.agehigh;
                fg_RefRange.Rows[fg_RefRange.Rows.Count - 1]["sex"] = rr.refrng_sex;
                // Deleted ranges stay visible but take the csDeleted style so they can be picked
                // and reinstated.
                if (rr.status == eStatus.Deleted)
                    fg_RefRange.Rows[fg_RefRange.Rows.Count - 1].Style = csDeleted;
            }
            // The editor is hidden after each rebuild. Callers that want it open, such as
            // btn_refrange_Click, call initializeRefRange afterwards.
            gb_refrange.Visible = false;
        }

        /// <summary>
        /// This method is used to enable the Reference Range section of data.
        /// </summary>
        private void enableRefRng()
        {
            gb_DGVRefRng.Visible = true;
        }
    }
}
