/*
 * Handles the delta ranges of the numeric result selected by currentResult, along with key filters
 * and validators shared with other result editors, and the add, update and remove steps for Alpha
 * results. Clicking a grid row loads a stored range into the edit boxes and into thisDeltaRng. The
 * Validating handlers of the two range boxes parse entries such as "10%" or "2V" into
 * thisDeltaRng, and the Add/Update click copies ages, sex and species into it. The range is then
 * written to deltaRangeList and the grid is rebuilt from that list. The shared state is
 * currentResult, currentDeltaRng (-1 when no stored range is being edited) and thisDeltaRng.
 * Removal drops an entry only while its status is New; otherwise it marks it Deleted.
 */
using C1.Win.C1FlexGrid;
using CommonLib;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using xWidgets;
using xLab.Enums;

namespace xLab
{
    public partial class cProcedures : UserControl, IControlInit
    {
        #region Delta Range
        /// <summary>
        /// Hides both reference range group boxes, the grid box and the edit box, so only the delta
        /// range controls stay in view.
        /// </summary>
        private void disableRefRange()
        {
            gb_DGVRefRng.Visible = false;
            gb_refrange.Visible = false;
        }

        private void DeltaSex_Enter(object sender, EventArgs e)
        {
            // The Enter handlers only change the hint in lbl_DeltaPrompt to match the box that has
            // focus; they do not check input.
            lbl_DeltaPrompt.Text = "'M'ale,'F'emale,'U'nspecified";
        }

        private void DeltaRange_Enter(object sender, EventArgs e)
        {
            lbl_DeltaPrompt.Text = "Result is Delta Flagged if result deviates more than entered value from previous Result. Enter % or 'V' for value";
        }

        private void DeltaAge_Enter(object sender, EventArgs e)
        {
            lbl_DeltaPrompt.Text = "Enter Age followed by modifier 'Y'ears,'M'onths, 'D'ays, or 'H'ours";
        }

        private void DeltaSex_KeyDown(object sender, KeyEventArgs e)
        {
            // Always checks against tb_DeltaSex, whichever control raised the event.
            checkKeySex(e, tb_DeltaSex);
        }

        private void DeltaRange_KeyDown(object sender, KeyEventArgs e)
        {
            // Shared by both range boxes; the sender is passed on so the filter can tell tb_RangeB
            // apart from the other box.
            checkDeltaRangeKey(e, (Control)sender);
        }

        /// <summary>
        /// Key filter for the delta range boxes: it lets through digits, the letter V and Shift+5
        /// ('%'), with the checks below. Editing and arrow keys are never blocked.
        /// </summary>
        private void checkDeltaRangeKey(KeyEventArgs e, Control control)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                case Keys.Return:
                case Keys.ShiftKey:
                case Keys.Left:
                case Keys.Right:
                    e.SuppressKeyPress = false;
                    break;
                default:
                    // Tab is swallowed only in tb_RangeB. In every other box it goes on to the
                    // digit/V test below.
                    if (e.KeyCode == Keys.Tab && control.Name == "tb_RangeB")
                    {
                        e.SuppressKeyPress = true;
                        return;
                    }

                    // The key code is read as a character. For the top-row digit keys this gives
                    // '0' to '9', and for the V key it gives 'V'.
                    char key = (char)e.KeyCode;
                    int ln = control.Text.Length;

                    // Shift+5 is '%'. It is blocked in an empty box, and also when the text is
                    // not a plain number.
                    if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.D5)
                    {
                        // For example, Shift+5 after "12.5" is allowed, after "" it is blocked,
                        // and after "12V" it is blocked because "12V" does not parse as a decimal.
                        if (ln == 0)
                        {
                            e.SuppressKeyPress = true;
                        }
                        else
                        {

                            decimal num;

                            if (!decimal.TryParse(control.Text, out num))
                            {
                                e.SuppressKeyPress = true;
                            }
                        }
                    }


                    // Shift+5 reaches this test as '5', so it passes here and only the check above
                    // can block it. Any other non-digit key apart from V is suppressed.
                    if (!Char.IsNumber(key) && key != 'V')
                    {
                        e.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Alternative range filter: digit keys on the top row (codes 48 to 57) and on the number
        /// pad (96 to 105) always pass. A whole-number entry may be followed by a suffix key.
        /// </summary>
        private void delta_keydown(object sender, KeyEventArgs e)
        {
            Control control = (Control)sender;

            char key = (char)e.KeyCode;
            int ln = control.Text.Length;

            if (((int)e.KeyCode >= 48 && ((int)e.KeyCode) <= 57) || ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105))
            {
                //skip all the switch
            }
            else
            {

                switch (e.KeyCode)
                {
                    case Keys.Back:
                    case Keys.Return:
                    case Keys.ShiftKey:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Delete:
                        return;
                    

                    default:
                        // A suffix key needs digits before it. With "", any non-digit key is
                        // blocked. With "12", the V key is allowed, and with "12V" nothing more
                        // can follow because the text no longer parses as an int.
                        if (ln == 0)
                        {
                            e.SuppressKeyPress = true;
                        }
                        else
                        {
                            int num;
                            if (!int.TryParse(control.Text, out num))
                            {
                                e.SuppressKeyPress = true;
                                return;
                            }

                            string s = key.ToString().ToUpper();
                            if (s != "%" && s != "V")
                            {
                                e.SuppressKeyPress = true;
                            }

                        }

                        break;
                }
            }
            

        }
        /// <summary>
        /// Button click event to add delta range, ony available for numeric 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddDeltaRange_Click(object sender, EventArgs e)
        {
            // The reference range box is hidden first so that only one edit box shows at a time.
            gb_refrange.Visible = false;
            initializeDeltaRange();
            // This must come after initializeDeltaRange, because that call rebuilds the grid and
            // setupDGVDelta hides gb_Deltarange at its end.
            gb_Deltarange.Visible = true;
            tb_DeltaAgeLow.Focus();
        }
        /// <summary>
        /// Add or update Delta Range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeltaAdd_Click(object sender, EventArgs e)
        {

            // The button caption picks the mode. initializeDeltaRange sets "Add", and
            // populateDeltaRange sets "Update" when a stored row has been loaded.
            if (btn_DeltaAdd.Text == "Add")
            {
                // setDeltaRange copies only ages, sex and species. The delta values and their
                // types were already written into thisDeltaRng by the range boxes' Validating
                // handlers.
                setDeltaRange();
                thisDeltaRng.status = eStatus.New;
                thistestdata.resultsList[currentResult].deltaRangeList.Add(thisDeltaRng);
            }
            else
            {
                setDeltaRange();
                // The entry at currentDeltaRng is removed and thisDeltaRng is appended, so an
                // updated range moves to the end of the list and to the last grid row.
                thistestdata.resultsList[currentResult].deltaRangeList.RemoveAt(currentDeltaRng);
                // Status becomes Update unless the range is still New, so a range added and
                // edited before saving is still marked New.
                if (thisDeltaRng.status != eStatus.New)
                {
                    thisDeltaRng.status = eStatus.Update;
                }
                thistestdata.resultsList[currentResult].deltaRangeList.Add(thisDeltaRng);
            }

            setupDGVDelta();
            // Clears the boxes, starts a fresh thisDeltaRng and resets currentDeltaRng to -1, so
            // the next click is treated as Add again.
            initializeDeltaRange();
            tb_DeltaAgeLow.Focus();
        }
        /// <summary>
        /// Remove Delta Range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DeltaRemove_Click(object sender, EventArgs e)
        {
            // currentDeltaRng must point at a list entry. The Remove button is shown only by
            // populateDeltaRange, which sets that index.
            if (thistestdata.resultsList[currentResult].deltaRangeList[currentDeltaRng].status == eStatus.New)
            {
                // A New range has its list entry removed outright. Any other range keeps its
                // entry, is marked Deleted and is drawn with the csDeleted style in the rebuilt
                // grid.
                thistestdata.resultsList[currentResult].deltaRangeList.RemoveAt(currentDeltaRng);
            }
            else
            {
                thistestdata.resultsList[currentResult].deltaRangeList[currentDeltaRng].status = eStatus.Deleted;
            }
            setupDGVDelta();
        }
        /// <summary>
        /// Populate Delta Range into Controls for editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fg_DeltaRng_MouseUp(object sender, MouseEventArgs e)
        {
            // Row 0 is the header, so grid row n maps to list index n - 1. For example, clicking
            // grid row 3 edits deltaRangeList[2].
            int row = fg_DeltaRng.MouseRow;

            // Clicks on the header or outside the data rows are ignored.
            if (row < 1 || row > fg_DeltaRng.Rows.Count - 1)
            {
                return;
            }

            populateDeltaRange(row == 0 ? row : row - 1);
        }
        /// <summary>
        /// Validation and error handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void DeltaAgeLow_Validating(object sender, CancelEventArgs e)
        {
            // The validators return true on a bad age pair, and that value is put into e.Cancel so
            // focus stays in the box.
            e.Cancel = validateAgeLow(tb_DeltaAgeLow, tb_DeltaAgeHigh, lbl_DeltaError);
        }

        private void DeltaAgeHigh_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = validateAgeHigh(tb_DeltaAgeLow, tb_DeltaAgeHigh, lbl_DeltaError);
        }

        /// <summary>
        /// An empty box passes without touching thisDeltaRng, so the stored delta_rnga and
        /// delta_typea keep their previous values.
        /// </summary>
        private void DeltaRangeA_Validating(object sender, CancelEventArgs e)
        {
            if (tb_RangeA.Text == String.Empty)
            {
                return;
            }

            // Upper-casing first means a typed "v" is accepted as "V".
            tb_RangeA.Text = tb_RangeA.Text.ToUpper();
            if (!tb_RangeA.Text.Contains('%') && !tb_RangeA.Text.Contains('V'))
            {
                lbl_DeltaError.Text = "Specify type of Delta Range with a number followed by '%' or 'V'";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            // V takes precedence over %. With "10%", loc is 2, number is "10" and the type is "%".
            // With "5%V", loc is 2 at the V, and the number "5%" fails the parse below.
            int loc = tb_RangeA.Text.IndexOf('V');

            if (loc == -1)
            {
                loc = tb_RangeA.Text.IndexOf('%');
            }
            string number = tb_RangeA.Text.Substring(0, loc);

            // A suffix with no number in front, such as "%" alone, gives loc 0 and an empty
            // number.
            if (number == String.Empty)
            {
                lbl_DeltaError.Text = "You must specify a number followed by '%' or 'V'";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            decimal ll;

            if (!decimal.TryParse(number, out ll))
            {
                lbl_DeltaError.Text = "You must have a Value";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            // The parsed value and the one-letter type are written straight into thisDeltaRng
            // here. This is the only place in this document where delta_rnga and delta_typea are
            // set from input.
            thisDeltaRng.delta_rnga = ll;
            thisDeltaRng.delta_typea = tb_RangeA.Text.Substring(loc, 1);

            lbl_DeltaError.Visible = false;
        }

        /// <summary>
        /// Same parsing as DeltaRangeA_Validating, but it fills delta_rngb and delta_typeb from
        /// tb_RangeB and shares the same error label.
        /// </summary>
        private void DeltaRangeB_Validating(object sender, CancelEventArgs e)
        {
            if (tb_RangeB.Text == String.Empty)
            {
                return;
            }


            tb_RangeB.Text = tb_RangeB.Text.ToUpper();
            if (!tb_RangeB.Text.Contains('%') && !tb_RangeB.Text.Contains('V'))
            {
                lbl_DeltaError.Text = "Specify type of Delta Range with a number followed by '%' or 'V'";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            int loc = tb_RangeB.Text.IndexOf('V');

            if (loc == -1)
            {
                loc = tb_RangeB.Text.IndexOf('%');
            }
            string number = tb_RangeB.Text.Substring(0, loc);

            if (number == String.Empty)
            {
                lbl_DeltaError.Text = "You must specify a number followed by '%' or 'V'";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            decimal ll;

            if (!decimal.TryParse(number, out ll))
            {
                lbl_DeltaError.Text = "You must have a Value";
                lbl_DeltaError.Visible = true;
                e.Cancel = true;
                return;
            }

            thisDeltaRng.delta_rngb = ll;
            thisDeltaRng.delta_typeb = tb_RangeB.Text.Substring(loc, 1);

            lbl_DeltaError.Visible = false;
        }
        /// <summary>
        /// Initialize all controls
        /// </summary>
        private void initializeDeltaRange()
        {
            tb_DeltaAgeLow.Text = "";
            tb_DeltaAgeHigh.Text = "";
            tb_RangeA.Text = "";
            tb_RangeB.Text = "";
            tb_DeltaSex.Text = "";
            cb_DeltaSpecies.SelectedIndex = -1;
            btn_DeltaAdd.Text = "Add";
            btn_DeltaRemove.Visible = false;
            lbl_DeltaPrompt.Text = "";
            lbl_DeltaPrompt.Visible = true;
            lbl_DeltaError.Text = "";
            thisDeltaRng = new DeltaRanges();
            // Rebuilding the grid also hides gb_Deltarange. Callers that need the edit box must
            // show it afterwards.
            setupDGVDelta();
            enableDeltaRanges();
            currentDeltaRng = -1;

        }
        /// <summary>
        /// Populate controls for editing
        /// </summary>
        /// <param name="row"></param>
        private void populateDeltaRange(int row)
        {
            currentDeltaRng = row;
            tb_DeltaAgeLow.Text = thistestdata.resultsList[currentResult].deltaRangeList[row].agelow;
            tb_DeltaAgeHigh.Text = thistestdata.resultsList[currentResult].deltaRangeList[row].agehigh;

            // The stored value and type are turned back into box text by
            // TestHelper.returnDeltaRange, using the result's rs_dp for the number of decimal
            // places.
            tb_RangeA.Text = TestHelper.returnDeltaRange(thistestdata.resultsList[currentResult].deltaRangeList[row].delta_rnga,
                thistestdata.resultsList[currentResult].deltaRangeList[row].delta_typea, thistestdata.resultsList[currentResult].res.rs_dp);

            tb_RangeB.Text = TestHelper.returnDeltaRange(thistestdata.resultsList[currentResult].deltaRangeList[row].delta_rngb,
                thistestdata.resultsList[currentResult].deltaRangeList[row].delta_typeb, thistestdata.resultsList[currentResult].res.rs_dp);

            tb_DeltaSex.Text = thistestdata.resultsList[currentResult].deltaRangeList[row].delta_sex;

            if (thistestdata.resultsList[currentResult].deltaRangeList[row].delta_species != null)
            {
                // A null species clears the combo so no earlier selection is carried over.
                cb_DeltaSpecies.SelectedValue = (int)thistestdata.resultsList[currentResult].deltaRangeList[row].delta_species;
            }
            else
            {
                cb_DeltaSpecies.SelectedIndex = -1;
            }
            // thisDeltaRng is set to the list entry, so an Update starts from the stored status.
            // That is what lets DeltaAdd_Click keep New ranges marked New.
            thisDeltaRng = thistestdata.resultsList[currentResult].deltaRangeList[row];
            btn_DeltaAdd.Text = "Update";
            btn_DeltaRemove.Visible = true;
            lbl_DeltaPrompt.Text = "";
            lbl_DeltaPrompt.Visible = true;
            lbl_DeltaError.Text = "";
            // setupDGVDelta hides the edit box, so gb_Deltarange is shown again at the end of this
            // method.
            setupDGVDelta();
            enableDeltaRanges();
            gb_Deltarange.Visible = true;
        }
        /// <summary>
        /// Initialize Flexgrid
        /// </summary>
        private void setupDGVDelta()
        {
            // Column 0 gets no name or caption; only columns 1 to 3 are filled.
            fg_DeltaRng.Rows.Count = 1;
            fg_DeltaRng.Cols.Count = 4;
            fg_DeltaRng.Cols[1].Name = "agelow";
            fg_DeltaRng.Cols[2].Name = "agehi";
            fg_DeltaRng.Cols[3].Name = "sex";

            fg_DeltaRng.Rows[0]["agelow"] = "Age Low";
            fg_DeltaRng.Rows[0]["agehi"] = "Age High";
            fg_DeltaRng.Rows[0]["sex"] = "Sex";



            // Deleted entries are still listed, only restyled. This keeps grid row n - 1 in line
            // with list index n for the mouse-click mapping.
            foreach (var rng in thistestdata.resultsList[currentResult].deltaRangeList)
            {
                fg_DeltaRng.Rows.Add();

                fg_DeltaRng.Rows[fg_DeltaRng.Rows.Count - 1]["agelow"] = rng.agelow;
                fg_DeltaRng.Rows[fg_DeltaRng.Rows.Count - 1]["agehi"] = rng.agehigh;
                fg_DeltaRng.Rows[fg_DeltaRng.Rows.Count - 1]["sex"] = rng.delta_sex;

                if (rng.status == eStatus.Deleted)
                {
                    fg_DeltaRng.Rows[fg_DeltaRng.Rows.Count - 1].Style = csDeleted;
                }

            }

            gb_Deltarange.Visible = false;
        }



        /// <summary>
        /// Save controls to object for add/update
        /// </summary>
        private void setDeltaRange()
        {

            thisDeltaRng.delta_agelow = TestHelper.convertAge(tb_DeltaAgeLow.Text);
            thisDeltaRng.delta_agehigh = TestHelper.convertAge(tb_DeltaAgeHigh.Text);
            thisDeltaRng.delta_sex = tb_DeltaSex.Text.ToUpper();
            // With no species selected, SelectedValue is null and the cast gives a null species.
            thisDeltaRng.delta_species = (int?)cb_DeltaSpecies.SelectedValue;

        }

        /// <summary>
        /// Enable/disable controls
        /// </summary>
        private void enableDeltaRanges()
        {
            gb_DGVDelta.Visible = true;
        }

        private void disableDeltaRanges()
        {
            gb_DGVDelta.Visible = false;
            gb_Deltarange.Visible = false;
        }


        /// <summary>
        /// Generic Evennt Handlers that might be used by all
        /// </summary>
        /// <param name="clow"></param>
        /// <param name="chigh"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private bool validateAgeLow(Control clow, Control chigh, Label error)
        {

            // Both boxes are upper-cased before conversion, so "6m" is read as "6M".
            clow.Text = clow.Text.ToUpper();
            chigh.Text = chigh.Text.ToUpper();
            if (clow.Text == String.Empty)
            {
                return false;
            }

            int? ll = TestHelper.convertAge(clow.Text);
            int? hh = TestHelper.convertAge(chigh.Text);

            if (ll == null || hh == null)
            {
                error.Visible = false;
                return false;
            }

            // Equal ages are also rejected. For example, a low of "5Y" with a high of "5Y" shows
            // the error and keeps focus.
            if (ll >= hh && ll != null && hh != null)
            {
                error.Text = "Low age cannot be greater then high age";
                error.Visible = true;
                return true;

            }
            error.Visible = false;
            return false;
        }

        /// <summary>
        /// Mirror of validateAgeLow, except that the check is skipped when the high box is empty.
        /// </summary>
        private bool validateAgeHigh(Control clow, Control chigh, Label error)
        {
            clow.Text = clow.Text.ToUpper();
            chigh.Text = chigh.Text.ToUpper();
            if (chigh.Text == String.Empty)
            {
                return false;
            }

            int? ll = TestHelper.convertAge(clow.Text);
            int? hh = TestHelper.convertAge(chigh.Text);

            if (ll == null || hh == null)
            {
                error.Visible = false;
                return false;
            }

            if (ll >= hh && ll != null && hh != null)
            {
                error.Text = "Low age cannot be greater then high age";
                error.Visible = true;
                return true;

            }
            error.Visible = false;
            return false;
        }



        /// <summary>
        /// A sex box left empty is filled with "U"; any other text is upper-cased. This handler
        /// never cancels.
        /// </summary>
        private void sex_Validating(object sender, CancelEventArgs e)
        {
            Control control = (Control)sender;

            if (control.Text == String.Empty)
            {
                control.Text = "U";
                return;
            }

            control.Text = control.Text.ToUpper();
            return;
        }

        /// <summary>
        /// Filters age keys: letter keys are allowed only after a whole number and only as D, H, M
        /// or Y. Non-letter keys pass, and the box text is upper-cased on each such key.
        /// </summary>
        private void checkKey(KeyEventArgs e, TextBox control)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                case Keys.Return:
                case Keys.ShiftKey:
                case Keys.Left:
                case Keys.Right:
                    e.SuppressKeyPress = false;
                    break;
                default:
                    char key = (char)e.KeyCode;
                    int ln = control.Text.Length;

                    if (char.IsLetter(key))
                    {
                        // For example, "12" followed by M passes, while "" followed by M and "12M"
                        // followed by D are blocked.
                        if (ln == 0)
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }

                        int num;
                        if (!int.TryParse(control.Text, out num))
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }

                        if (key != 'D' && key != 'H' && key != 'M' && key != 'Y')
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }
                    }
                    control.Text = control.Text.ToUpper();
                    break;
            }
        }

        /// <summary>
        /// Only F, M and U are accepted as letters; every other letter, and every non-letter key
        /// apart from the editing keys, is suppressed.
        /// </summary>
        private void checkKeySex(KeyEventArgs e, Control control)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                case Keys.Return:
                case Keys.ShiftKey:
                case Keys.Left:
                case Keys.Right:
                case Keys.Delete:
                    e.SuppressKeyPress = false;
                    break;
                default:

                    char key = (char)e.KeyCode;

                    if (!Char.IsLetter(key))
                    {
                        e.SuppressKeyPress = true;
                        return;
                    }

                    switch (key)
                    {
                        case 'F':
                        case 'M':
                        case 'U':
                            break;

                        default:
                            e.SuppressKeyPress = true;
                            break;
                    }


                    break;
            }

        }
        /// <summary>
        /// Utility for adding results based on type
        /// </summary>
        private void resetControls()
        {
            foreach (Control control in this.Controls)
            {
                if (control is GroupBox && control.Tag as string == "1")
                {
                    control.Visible = false;
                }
                if (control is DataGridView && control.Tag as string == "1")
                {
                    control.Visible = false;
                }
            }
            btn_AddResult.Visible = false;
            btn_UpdateResult.Visible = false;
        }


        /// <summary>
        /// Shows the controls for a result type. Text, Image and PDF change nothing, and a type not
        /// listed here is ignored.
        /// </summary>
        private void setControls(string type)
        {
            switch (type)
            {
                case "Numeric":
                    enableRefRng();
                    enableDeltaRanges();
                    enableResult();
                    gb_result.Visible = true;
                    gb_numeric.Visible = true;
                    btn_AddRefRng.Focus();
                    break;

                case "Alpha":
                    enableAlpha();
                    enableResult();
                    gb_result.Visible = true;
                    btn_AlphaAdd.Focus();
                    break;

                case "Calculated":
                    enableResult();
                    gb_result.Visible = true;
                    gb_Calculated.Visible = true;
                    gb_Calculation.Visible = true;
                    btn_View.Text = "Show Ranges";
                    break;

                case "Text":
                    break;

                case "Image":
                    break;

                case "PDF":
                    break;

                case "Drug":
                    enableResult();
                    break;

                case "Threshold":
                    enableResult();
                    break;
            }



        }

        /// <summary>
        /// Age key filter: after any digit key, a single unit letter Y, M, D or H may be typed, so
        /// "12M" is possible but "12MD" is not, because "12M" no longer parses as an int.
        /// </summary>
        private void age_KeyDown(object sender, KeyEventArgs e)
        {
            Control control = (Control)sender;



            char key = (char)e.KeyCode;
            int ln = control.Text.Length;

            if (((int)e.KeyCode >= 48 && ((int)e.KeyCode) <= 57) || ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105))
            {
                //skip all the switch
            }
            else
            {

                switch (e.KeyCode)
                {
                    case Keys.Back:
                    case Keys.Return:
                    case Keys.ShiftKey:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Delete:
                        return;

                    default:
                        if (ln == 0)
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }

                        int num;
                        if (!int.TryParse(control.Text, out num))
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }

                        string s = key.ToString().ToUpper();
                        if (s != "Y" && s != "M" && s != "D" && s != "H")
                        {
                            e.SuppressKeyPress = true;
                        }

                        break;
                }
            }


        }

        /// <summary>
        /// Numeric range boxes accept only digit keys, the editing keys and the number-pad decimal
        /// point; every other key is suppressed.
        /// </summary>
        private void range_KeyDown(object sender, KeyEventArgs e)
        {
            Control control = (Control)sender;

            if (((int)e.KeyCode >= 48 && ((int)e.KeyCode) <= 57) || ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105))
            {
                //skip all the switch
            }
            else
            {

                switch (e.KeyCode)
                {
                    case Keys.Back:
                    case Keys.Return:
                    case Keys.ShiftKey:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Delete:
                    case Keys.Decimal:
                        return;

                    default:
                        e.SuppressKeyPress = true;
                        return;
                }
            }


        }

        /// <summary>
        /// Alpha Result grid controls and event handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AlphaResultCode_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 opens a lookup of codes from alpharesultstatic. Other keys are left to the
            // control.
            if (e.KeyCode == Keys.F3)
            {
                MySQLHelper msql = null;

                try
                {
                    msql = new MySQLHelper();

                    string query = "Select ars_code AS Code, ars_desc AS Description FROM alpharesultstatic";

                    FindPopUp pop = new FindPopUp(query, "Select Alpha Result", tb_AlphaCode);
                    pop.ShowDialog(this);

                    // Selected stays null when the pop-up is closed without choosing a row, and
                    // then the boxes are left unchanged.
                    if (pop.Selected != null)
                    {
                        tb_AlphaCode.Text = pop.Selected["Code"].ToString();

                        // The code is escaped with the MySQL helper before it is placed in the
                        // query text.
                        query = String.Format("Select * from alpharesultstatic Where ars_code='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_AlphaCode.Text));

                        DataTable dt = new DataTable();
                        dt = msql.dtQuery(query);


                        // The first returned row is used. If the code returns no rows, the
                        // indexing throws, and the catch below only logs it.
                        thisAlphs.ars_id = Convert.ToInt32(dt.Rows[0]["ars_id"]);
                        thisAlphs.ars_code = dt.Rows[0]["ars_code"].ToString();
                        thisAlphs.ars_desc = dt.Rows[0]["ars_desc"].ToString();
                        tb_AlphaDescription.Text = thisAlphs.ars_desc;
                        thisAlphs.status = eStatus.Add;
                        tb_AlphaCode.Text = thisAlphs.ars_code;
                        tb_AlphaDescription.Text = thisAlphs.ars_desc;
                        // Selects flag 1 by default. skipAlphaValidate is set before focus leaves
                        // the code box, so a code chosen from the list skips the code validation.
                        mcb_Alphaflag.SelectedValue = 1;
                        skipAlphaValidate = true;
                        mcb_Alphaflag.Focus();
                    }




                }
                catch (Exception thisException)
                {
                    logger.logEvnt(xLogger.ErrorType.LogOnly, "Procedures", thisException.Message.ToString());
                }
                finally
                {
                    // Disconnect runs whether the lookup succeeded or threw, but only if the
                    // helper was created.
                    if (msql != null)
                    {
                        msql.Disconnect();
                    }
                }
            }



        }
        /// <summary>
        /// Alpha Result remove button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AlphaRemove_Click(object sender, EventArgs e)
        {
            // Same rule as delta ranges: a New entry is removed from the list, and any other entry
            // is marked Deleted. currentAlphaResult must point at a list entry.
            if (thistestdata.resultsList[currentResult].alphaResultList[currentAlphaResult].status == eStatus.New)
            {
                thistestdata.resultsList[currentResult].alphaResultList.RemoveAt(currentAlphaResult);
            }
            else
            {
                thistestdata.resultsList[currentResult].alphaResultList[currentAlphaResult].status = eStatus.Deleted;
            }
            setupDGVAlpha();
        }
        /// <summary>
        /// Alpha Result Add/Update Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AlphaAdd_Click(object sender, EventArgs e)
        {
            if (btn_AlphaAdd.Text == "Add")
            {
                setAlphaResult();
                thistestdata.resultsList[currentResult].alphaResultList.Add(thisAlphs);
            }
            else
            {
                setAlphaResult();
                thistestdata.resultsList[currentResult].alphaResultList.RemoveAt(currentAlphaResult);

                // Unlike delta ranges, an edited Alpha result becomes Update only from Original;
                // any other status, such as Add or New, is kept.
                if (thisAlphs.status == eStatus.Original)
                {
                    thisAlphs.status = eStatus.Update;
                }
                // Removing and then appending moves an updated Alpha result to the end of the
                // list.
                thistestdata.resultsList[currentResult].alphaResultList.Add(thisAlphs);
            }

            setupDGVAlpha();
            initializeAlpha();

            // The caption is read after initializeAlpha: Add keeps the box open for the next
            // entry, and any other caption hides it.
            if (btn_AlphaAdd.Text == "Add")
            {
                tb_AlphaCode.Focus();
            }
            else
            {
                gb_AlphaResult.Visible = false;
            }
        }
        /// <summary>
        /// Initialize Alpha Result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AllNew_Click(object sender, EventArgs e)
        {
            initializeAlpha();
            gb_AlphaResult.Visible = true;
            // Clears the flag set by an F3 lookup, so a code typed in by hand is validated.
            skipAlphaValidate = false;
            tb_AlphaCode.Focus();
        }
        /// <summary>
        /// Populate Alpha result for editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fg_Alpha_MouseUp(object sender, MouseEventArgs e)
        {
            // Same mapping as the delta grid: grid row n (row 0 is the header) edits
            // alphaResultList[n - 1].
            int row = fg_Alpha.MouseRow;

            if (row < 1 || row > fg_Alpha.Rows.Count - 1)
            {
                return;
            }

            populateAlpha(row == 0 ? row : row - 1);
        }
        #endregion
    }
}
