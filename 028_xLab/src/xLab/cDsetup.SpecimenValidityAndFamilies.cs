/*
 * Manages two setup panels: specimen validity results with their range-based interpretation
 * comments, and drug families (classes) with the medications assigned to them. Each interpretation
 * row in fg_Interp keeps its SpecimeValidityInterp in a hidden "object" column. Selecting, adding,
 * editing, removing and restoring all act on the row held in currentInterpRow, and a row's style
 * marks it as deleted or selected. Families are loaded into fg_Family and copied into dtFamily,
 * which backs the cb_Class combo. The text of the Save/Update button decides whether a family is
 * inserted, or updated together with its medication membership from ar_ClassItem, and removing a
 * class unassigns its medications before deleting the class.
 */
using CommonLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using xLabShared;
using C1.Win.C1FlexGrid;
using xLab.Enums;

namespace xLab
{
    public partial class cDsetup : UserControl,IControlInit
    {
        #region Specimen Validity
        /// <summary>
        /// Builds a new SpecimenValidity from every data row of fg_Interp, starting at 1 because
        /// row 0 is the header, with a fresh SpecimeValidityInterp made from each row's cell values
        /// rather than from the object in the hidden column.
        /// </summary>
        private void btn_SV_Save_Click(object sender, EventArgs e)
        {
            SpecimenValidity sv = new SpecimenValidity();
            // With only the header row present, the interpretation list stays empty and the result
            // is written with no comments.
            if (fg_Interp.Rows.Count > 1)
            {
                for (int i=1;i<fg_Interp.Rows.Count;i++)
                {
                    SpecimeValidityInterp svi = new SpecimeValidityInterp();
                    svi.dsvi_rnglow.Set(fg_Interp.Rows[i]["dsvi_rnglow"]);
                    svi.dsvi_rnghigh.Set(fg_Interp.Rows[i]["dsvi_rnghigh"]);
                    svi.dsvi_comment.Set(fg_Interp.Rows[i]["dsvi_comment"]);
                    sv.interpretation.Add(svi);
                }
            }
            // The result id comes from currentSVidx, which is set outside this file.
            sv.dsv_rsid.Set(currentSVidx);
            pmh.writeSpecimenValidity(sv);
            // The form is reset and the grid reloaded after writing, so what is shown afterwards
            // is what was read back.
            InitSpecimenValidity();
            fillFGSpecimenValidity();
        }

        /// <summary>
        /// Starts a blank result: the form is reset, the result group is shown, the name box is
        /// enabled and focused, and any open comment editor is hidden.
        /// </summary>
        private void btn_AddNewResult_Click(object sender, EventArgs e)
        {
            InitSpecimenValidity();
            gb_SpecimenValidity.Visible = true;
            tb_SpecimenValidity.Enabled = true;
            gb_newComment.Visible = false;
            tb_SpecimenValidity.Focus();
            btn_SV_Save.Enabled = true;
        }
        private void btn_AddNewComment_Click(object sender, EventArgs e)
        {
            // Before the selection is dropped, the previously selected row gets back its
            // unselected look: a selected deleted row returns to the strike-through style, and any
            // other row returns to the plain style.
            if (currentInterpRow != -1)
            {
                if (fg_Interp.Rows[currentInterpRow].Style.Name == "DeletedSelected")
                {
                    fg_Interp.Rows[currentInterpRow].Style = csDeleted;
                }
                else
                {
                    fg_Interp.Rows[currentInterpRow].Style = csInterpNotSelected;
                }
            }
            // Setting -1 makes btn_SaveComment_Click append a new row instead of editing an
            // existing one.
            currentInterpRow = -1;
            initGbInterp();
            gb_newComment.Visible = true;
            dtb_RngLow.Focus();
        }

        /// <summary>
        /// Undoes a soft delete by marking the row's object clean again and giving the row its
        /// plain style.
        /// </summary>
        private void btn_RestoreComment_Click(object sender, EventArgs e)
        {
            if (currentInterpRow == -1) return;
            SpecimeValidityInterp svi = (SpecimeValidityInterp)fg_Interp.Rows[currentInterpRow]["object"];
            // The null check skips rows that carry no object in the hidden column.
            if (svi != null) svi.status = eStatus.clean;
            fg_Interp.Rows[currentInterpRow].Style = csInterpNotSelected;
        }

        private void btn_RemoveComment_Click(object sender, EventArgs e)
        {
            if (currentInterpRow == -1) return;
            // When no specimen validity row is selected, the row is dropped from the grid.
            // Otherwise it stays in the grid, struck through, and its object is flagged deleted.
            if (currentSVRow == -1)
            {
                fg_Interp.Rows.Remove(currentInterpRow);
            }
            else
            {
                fg_Interp.Rows[currentInterpRow].Style = csDeleted;
                SpecimeValidityInterp svi = (SpecimeValidityInterp)fg_Interp.Rows[currentInterpRow]["object"];
                svi.status = eStatus.deleted;
            }
            currentInterpRow = -1;
            btn_RemoveComment.Visible = false;
            gb_newComment.Visible = false;
        }

        private void btn_SaveComment_Click(object sender, EventArgs e)
        {
            // The low value must be strictly below the high value: low 10 with high 5 fails here,
            // and low 5 with high 5 fails at the next check. The check compares Value, but the
            // Text of each box is what gets stored.
            if (dtb_RngLow.Value > dtb_RngHigh.Value)
            {
                err.SetError(dtb_RngLow, "Low range cannot be greater than High Range");
                return;
            }
            if (dtb_RngLow.Value == dtb_RngHigh.Value)
            {
                err.SetError(dtb_RngLow, "Low range and High range cannot be the same");
                return;
            }
            // A currentInterpRow of -1 means a new comment, which is appended as the last grid row
            // along with its new object.
            if (currentInterpRow == -1)
            {
                SpecimeValidityInterp svi = new SpecimeValidityInterp();
                svi.dsvi_rnglow.Set(dtb_RngLow.Text);
                svi.dsvi_rnghigh.Set(dtb_RngHigh.Text);
                svi.dsvi_comment.Set(tb_Comment.Text);

                fg_Interp.Rows.Add();
                fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_rnglow"] = dtb_RngLow.Text;
                fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_rnghigh"] = dtb_RngHigh.Text;
                fg_Interp.Rows[fg_Interp.Rows.Count - 1]["dsvi_comment"] = tb_Comment.Text;
                fg_Interp.Rows[fg_Interp.Rows.Count - 1]["object"] = svi;
                fg_Interp.Rows[fg_Interp.Rows.Count - 1].Style = csInterpNotSelected;
                
            }
            else
            {
                // For an existing row, the object is updated first, and the range cells are then
                // refilled from the object's Get() values, so the grid shows whatever the setters
                // stored.
                SpecimeValidityInterp svi = (SpecimeValidityInterp)fg_Interp.Rows[currentInterpRow]["object"];
                svi.dsvi_rnglow.Set(dtb_RngLow.Text);
                svi.dsvi_rnghigh.Set(dtb_RngHigh.Text);
                svi.dsvi_comment.Set(tb_Comment.Text);

                fg_Interp.Rows[currentInterpRow]["dsvi_rnglow"] = svi.dsvi_rnglow.Get();
                fg_Interp.Rows[currentInterpRow]["dsvi_rnghigh"] = svi.dsvi_rnghigh.Get();
                fg_Interp.Rows[currentInterpRow]["dsvi_comment"] = tb_Comment.Text;
                fg_Interp.Rows[currentInterpRow].Style = csInterpNotSelected;
            }
            gb_newComment.Visible = false;
        }
        
        /// <summary>
        /// Resets the grid to the header row with five columns. Column 0 has no header text, and
        /// column 4 stays hidden because it holds the row's object.
        /// </summary>
        private void initFGInterp()
        {
            fg_Interp.Rows.Count = 1;
            fg_Interp.Cols.Count = 5;
            fg_Interp.Cols[0].Name = "dsvi_idx";
            fg_Interp.Cols[1].Name = "dsvi_rnglow";
            fg_Interp.Cols[2].Name = "dsvi_rnghigh";
            fg_Interp.Cols[3].Name = "dsvi_comment";
            fg_Interp.Cols[4].Name = "object";
            fg_Interp.Cols[4].Visible = false;
            fg_Interp.Rows[0]["dsvi_rnglow"] = "Rng Low";
            fg_Interp.Rows[0]["dsvi_rnghigh"] = "Rng High";
            fg_Interp.Rows[0]["dsvi_comment"] = "Comment";
            fg_Interp.KeyActionTab = KeyActionEnum.MoveAcross;
            fg_Interp.ExtendLastCol = true;
            fg_Interp.AutoSizeRows();
            fg_Interp.MouseUp += new MouseEventHandler(Fg_Interp_MouseUp);
            // The "Deleted" and "DeletedSelected" style names are the ones the click handlers
            // compare Style.Name against to tell soft-deleted rows apart.
            csDeleted = fg_Interp.Styles.Add("Deleted");
            csDeleted.ForeColor = Color.Gray;
            csDeleted.Font = new Font(this.Font, FontStyle.Strikeout);

            csDeletedSelected = fg_Interp.Styles.Add("DeletedSelected");
            csDeletedSelected.BackColor = Color.Blue;
            csDeletedSelected.ForeColor = Color.White;
            csDeletedSelected.Font = new Font(this.Font, FontStyle.Strikeout);

            csInterpNotSelected = fg_Interp.Styles.Add("NotSeleted");
            csInterpNotSelected.BackColor = Color.White;
            csInterpNotSelected.ForeColor = Color.Black;

            csInterpSelected = fg_Interp.Styles.Add("Selected");
            csInterpSelected.BackColor = Color.Blue;
            csInterpSelected.ForeColor = Color.White;
        }

        private void Fg_Interp_MouseUp(object sender, MouseEventArgs e)
        {
            int nRow = fg_Interp.MouseRow;
            // MouseRow is 0 on the header and -1 outside the rows, so both of those clicks are
            // ignored.
            if (nRow < 1 || nRow > fg_Interp.Rows.Count - 1) return; // no row selected
            if (currentInterpRow != -1)
            {
                if (fg_Interp.Rows[currentInterpRow].Style.Name == "DeletedSelected")
                {
                    fg_Interp.Rows[currentInterpRow].Style = csDeleted;
                }
                else
                {
                    fg_Interp.Rows[currentInterpRow].Style = csInterpNotSelected;
                }
            }
            currentInterpRow = nRow;
            // A click on a soft-deleted row only highlights it and offers Restore. The editor
            // stays hidden, so a deleted comment can't be edited until it is restored.
            if (fg_Interp.Rows[currentInterpRow].Style.Name == "Deleted")
            {
                fg_Interp.Rows[currentInterpRow].Style = csDeletedSelected;
                btn_RestoreComment.Visible = true;
                gb_newComment.Visible = false;
                return;
            }
            btn_RestoreComment.Visible = false;
            fg_Interp.Rows[nRow].Style = csSelected;
            btn_RemoveComment.Visible = true;
            initGbInterp();
            // For a live row, the editor is cleared and then filled from the row's object, not
            // from the grid cells.
            SpecimeValidityInterp svi = (SpecimeValidityInterp)fg_Interp.Rows[currentInterpRow]["object"];
            dtb_RngLow.Text = svi.dsvi_rnglow.Get().ToString();
            dtb_RngHigh.Text = svi.dsvi_rnghigh.Get().ToString();
            tb_Comment.Text = svi.dsvi_comment.Get();
            btn_RemoveComment.Visible = true;
            if (fg_Interp.Rows[currentInterpRow].Style.Name != "DeletedSelected")
            {
                gb_newComment.Visible = true;
            }
        }

        /// <summary>
        /// Prepares the comment editor: both range boxes get the numeric format from getFormat for
        /// the current result's decimal places, and all three fields are emptied.
        /// </summary>
        private void initGbInterp()
        {
            String format = getFormat();
            dtb_RngLow.Format = format;
            dtb_RngLow.Text = string.Empty;

            dtb_RngHigh.Format = format;
            dtb_RngHigh.Text = string.Empty;

            tb_Comment.Text = string.Empty;
            gb_newComment.Visible = true;
            dtb_RngLow.Focus();
        }

        /// <summary>
        /// Builds the display format from currentSVdp: with 2 the loop appends two zeros, giving
        /// "#,###.00", and with 0 or less the format is just "#,###".
        /// </summary>
        private string getFormat()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("#,###");
            if (currentSVdp>0)
            {
                sb.Append(".");
                for (int i =currentSVdp;i>0;i--)
                {
                    sb.Append("0");
                }
            }
            return sb.ToString();
        }


        #endregion

        #region DrugFamilies

        /// <summary>
        /// Removing the handler here and adding it back at the end means repeated reloads leave
        /// exactly one MouseUp subscription.
        /// </summary>
        private void fillFGFamily()
        {
            fg_Family.MouseUp-=new MouseEventHandler (fg_Family_MouseUp);
            familyChanged = false;
            familyList = new List<DrugFamily>();
            familyList = pmh.readAllDrugFamilies();
            fg_Family.Rows.Count = 1;
            // Column 0 is left unnamed, and column 1 holds the family id and is hidden. The id is
            // later used to find the matching DrugFamily.
            fg_Family.Cols.Count = 5;
            fg_Family.Cols[1].Name = "drgf_idx";
            fg_Family.Cols[2].Name = "drgf_name";
            fg_Family.Cols[3].Name = "drgf_order";
            fg_Family.Cols[4].Name = "parentCount";
            fg_Family.Rows[0]["drgf_name"] = "Drug Class Name";
            fg_Family.Rows[0]["drgf_order"] = "Report Order";
            fg_Family.Rows[0]["parentCount"] = "Medications";
            fg_Family.Cols[1].Visible = false;
            // Row 0 is the "Not Defined" entry added at start; only the classes after it are refilled.
            while (dtFamily.Rows.Count > 1) dtFamily.Rows.RemoveAt(1);

            foreach (DrugFamily family in familyList)
            {
                fg_Family.Rows.Add();
                fg_Family.Rows[fg_Family.Rows.Count -1]["drgf_idx"] = family.drgf_idx.Get();
                fg_Family.Rows[fg_Family.Rows.Count - 1]["drgf_name"] = family.drgf_name.Get();
                // A family with no report order is given "0" on the object itself, so the grid,
                // dtFamily and later writes all see 0.
                if (!family.drgf_order.Get().HasValue)family.drgf_order.Set("0");
                fg_Family.Rows[fg_Family.Rows.Count - 1]["drgf_order"] = family.drgf_order.Get();
                fg_Family.Rows[fg_Family.Rows.Count - 1]["parentCount"] = family.parentCount;

                // Each family is added both to the grid and to dtFamily, so the combo lists the
                // same classes in the same order.
                DataRow dr = dtFamily.NewRow(); // fill dtFamily also used in populating comboBox
                dr["drgf_idx"] = family.drgf_idx.Get();
                dr["drgf_name"] = family.drgf_name.Get();
                dr["drgf_order"] = family.drgf_order.Get();
                dr["parentCount"] = family.parentCount;
                dtFamily.Rows.Add(dr);
            }
            fg_Family.AutoSizeCols();
            // The DataSource is detached and the items cleared before rebinding, so the combo
            // rebuilds from the refilled table. Index 0 selects the table's first row.
            cb_Class.DataSource = null;
            cb_Class.Items.Clear();
            cb_Class.DataSource = dtFamily;
            cb_Class.DisplayMember = "drgf_name";
            cb_Class.ValueMember = "drgf_idx";
            cb_Class.SelectedIndex = 0;
            fg_Family.MouseUp += new MouseEventHandler(fg_Family_MouseUp);
        }

        private void fg_Family_MouseUp(object sender, MouseEventArgs e)
        {
            // Header and out-of-grid clicks are ignored, in the same way as in the interpretation
            // grid.
            int nRow = fg_Family.MouseRow;
            if (nRow <1  || nRow > fg_Family.Rows.Count - 1) return; // no row selected
            if (currentFamilyRow != -1) 
                fg_Family.Rows[currentFamilyRow].Style = csNotSelected;
            currentFamilyRow = nRow;
            fg_Family.Rows[currentFamilyRow].Style = csSelected;
            // The clicked row is matched to its DrugFamily by the id in the hidden column. Find
            // returns null when no family has that id.
            currentFamilySelection = familyList.Find(df => df.drgf_idx.Get() == Convert.ToInt32(fg_Family.Rows[currentFamilyRow]["drgf_idx"]));
            initClassItem();
            populateFamilyDetail(nRow);
            gb_DrugFamilyDetail.Visible = true;
            // A clicked row always opens in Update mode. familyChanged is cleared at the end,
            // after the detail fields have been filled.
            btn_familySaveUpdate.Text = "Update";
            btn_familySaveUpdate.Enabled = true;
            tb_FamilyName.Focus();
            familyChanged = false;
        }

        /// <summary>
        /// Hides and clears the family detail and drops the row selection, so the next edit goes
        /// through Save.
        /// </summary>
        private void clearDrugFamily()
        {
            gb_DrugFamilyDetail.Visible = false;
            tb_FamilyName.Text = string.Empty;
            tb_FamilyOrder.Text = string.Empty;
            familyChanged = false;
            currentFamilyRow = -1;
            err.SetError(tb_FamilyName, "");
        }

        private void populateFamilyDetail(int nRow)
        {
            tb_FamilyName.Text = fg_Family.Rows[nRow]["drgf_name"].ToString();
            tb_FamilyOrder.Text = fg_Family.Rows[nRow]["drgf_order"].ToString();
            familyChanged = false;
        }

        /// <summary>
        /// Starts a new family with no selected row or family. When initClassItem builds the lists
        /// here, it adds no destination items. family_Changed later sets the button to "Save"
        /// because currentFamilyRow is -1.
        /// </summary>
        private void btn_AddNewFamily_Click(object sender, EventArgs e)
        {
            if (currentFamilyRow != -1) 
                fg_Family.Rows[currentFamilyRow].Style = csNotSelected;
            currentFamilyRow = -1;
            tb_FamilyName.Text = string.Empty;
            tb_FamilyOrder.Text = string.Empty;
            currentFamilySelection = null;
            initClassItem();
            gb_DrugFamilyDetail.Visible = true;
            btn_familySaveUpdate.Enabled = true;
            tb_FamilyName.Focus();
            familyChanged = false;

        }

        private void btn_familySaveUpdate_Click(object sender, EventArgs e)
        {
            // The button text selects the action. Any other text skips both branches but still
            // hides the detail and resizes the grid.
            switch (btn_familySaveUpdate.Text)
            {
                case "Save":
                    // The duplicate check is an exact, case-sensitive match against the names
                    // already loaded into familyList.
                    DrugFamily df = familyList.Find(dfam => dfam.drgf_name.Get() == tb_FamilyName.Text);
                    if (df != null)
                    {
                        err.SetError(tb_FamilyName, "Name already exists, duplicate names are not allowed");
                        return;
                    }
                    else
                    {
                        DrugFamily famNew = new DrugFamily();
                        famNew.drgf_name.Set(tb_FamilyName.Text);
                        // An empty order is stored as 0. Convert.ToInt32 throws on text that isn't
                        // a whole number.
                        if (tb_FamilyOrder.Text == string.Empty)
                        {
                            tb_FamilyOrder.Text = "0";
                        }
                        famNew.drgf_order.Set(Convert.ToInt32(tb_FamilyOrder.Text));
                        // writeDrugFamily returns the stored family, including its id. A null
                        // return stops the save before any medication is reassigned.
                        famNew = pmh.writeDrugFamily(famNew);
                        if (famNew == null) return;
                        // Every medication in the control's destination list is given the new
                        // family id, marked dirty, and written on its own.
                        List<object> destination = this.ar_ClassItem.GetDestination();
                        foreach (Medications med in destination)
                        {
                            med.mClass = famNew._drgf_idx;
                            med.status = eStatus.dirty;
                            pmh.writeMedications(med);
                        }
                        famNew = pmh.readDrugFamily(famNew.drgf_idx.Get());  // to populate parent count
                        familyList.Add(famNew);
                        currentFamilySelection = famNew;
                        // The new family is appended to both the grid and dtFamily, so the combo
                        // shows it without a full reload.
                        fg_Family.Rows.Add();
                        fg_Family.Rows[fg_Family.Rows.Count - 1]["drgf_idx"] = famNew.drgf_idx.Get();
                        fg_Family.Rows[fg_Family.Rows.Count - 1]["drgf_name"] = famNew.drgf_name.Get();
                        fg_Family.Rows[fg_Family.Rows.Count - 1]["drgf_order"] = famNew.drgf_order.Get();
                        fg_Family.Rows[fg_Family.Rows.Count - 1]["parentCount"] = famNew.parentCount;
                        
                        DataRow dr = dtFamily.NewRow(); // also used in populating comboBox
                        dr["drgf_idx"] = famNew.drgf_idx.Get();
                        dr["drgf_name"] = famNew.drgf_name.Get();
                        dr["drgf_order"] = famNew.drgf_order.Get();
                        dr["parentCount"] = famNew.parentCount;
                        dtFamily.Rows.Add(dr);
                        
                    }
                    break;
                case "Update":
                    // The edited name and order are written first, and then the grid row and the
                    // dtFamily row with the same id are updated to the stored values.
                    currentFamilySelection.status = eStatus.dirty;
                    currentFamilySelection.drgf_name.Set(tb_FamilyName.Text);
                    currentFamilySelection.drgf_order.Set(tb_FamilyOrder.Text);
                    currentFamilySelection = pmh.writeDrugFamily(currentFamilySelection);
                    fg_Family.Rows[currentFamilyRow]["drgf_name"] = currentFamilySelection.drgf_name.Get();
                    fg_Family.Rows[currentFamilyRow]["drgf_order"] = currentFamilySelection.drgf_order.Get();
                    DataRow[] drs = dtFamily.Select(string.Format("drgf_idx={0}", currentFamilySelection.drgf_idx.Get()));
                    if (drs.Length > 0)
                    {
                        drs[0]["drgf_name"] = currentFamilySelection.drgf_name.Get();
                        drs[0]["drgf_order"] = currentFamilySelection.drgf_order.Get();
                    }
                    {
                        // Membership is rebuilt from the destination list. Current members are
                        // first all cleared and marked dirty. Any that are still in the
                        // destination get their class back and are marked clean, and destination
                        // items that were not members are added as dirty. Example: members A and B
                        // with destination B and C give A cleared, B kept and C added, so the
                        // count is 2.
                        List<Medications> medsByFamily = pmh.readMedicationsByClass((int)currentFamilySelection._drgf_idx);
                        foreach (Medications m in medsByFamily)
                        {
                            m.status = eStatus.dirty;
                            m.mClass = null;
                        }
                        List<object> destination = this.ar_ClassItem.GetDestination();
                        foreach (Medications med in destination)
                        {
                            Medications moveTo = medsByFamily.Find(m => m.idx == med.idx);
                            if (moveTo != null)
                            {
                                moveTo.status = eStatus.clean;
                                moveTo.mClass = currentFamilySelection._drgf_idx;
                            }
                            else
                            {
                                med.mClass = currentFamilySelection._drgf_idx;
                                med.status = eStatus.dirty;
                                medsByFamily.Add(med);
                            }
                        }
                        // Every medication in the working list is passed to writeMedications,
                        // including those left with no class and those marked clean.
                        foreach (Medications med in medsByFamily)
                        {
                            pmh.writeMedications(med);
                        }
                        // The Medications count shown in the grid is the number of list entries
                        // whose class equals this family's id.
                        List<Medications> famMeds = medsByFamily.FindAll(m => m.mClass == currentFamilySelection._drgf_idx);
                        fg_Family.Rows[currentFamilyRow]["parentCount"] = famMeds.Count;
                    }
                    break;
                default:
                    break;
            }
            fg_Family.AutoSizeCols();
            fg_Family.Refresh();
            this.gb_DrugFamilyDetail.Visible = false;
            this.familyChanged = false;
        }

        /// <summary>
        /// Any edit to the detail fields sets the button to Save for a new family or Update for a
        /// selected row, and clears the duplicate-name error.
        /// </summary>
        private void family_Changed(object sender, EventArgs e)
        {
            if (currentFamilyRow == -1)
            {
                btn_familySaveUpdate.Text = "Save";
            }
            else
            {
                btn_familySaveUpdate.Text = "Update";
            }
            btn_familySaveUpdate.Enabled = true;
            familyChanged = true;
            err.SetError(tb_FamilyName, "");
        }

        private void initClassItem()
        {
            // When the flag is set, the lists are not reloaded; the method only shows a control
            // and returns.
            if (ar_ClassItemsInitialized)
            {
                ar_MetabolitesItems.Visible = true;
                return;
            }
            else
            {
                // On the first build, every medication goes into the source list, with an empty
                // label when it has no name. When a family is selected, its current members also
                // go into the destination list.
                this.ar_ClassItem.initializeControl("Medications ", "For This Class", "");
                this.ar_ClassItem.Clear();
                this.ar_ClassItem.EnableAll(false);
                List<Medications> medsAll = pmh.readAllMedications();
                foreach (Medications m in medsAll)
                {
                    this.ar_ClassItem.AddToSource(m.name ?? "", m);
                }
                if (currentFamilySelection != null)
                {
                    List<Medications> meds = pmh.readMedicationsByClass((int)currentFamilySelection._drgf_idx);
                    foreach (Medications m in meds)
                    {
                        this.ar_ClassItem.AddToDestination(m.name ?? "", m);
                    }
                }
            }
        }


        private void btn_RemoveClass_Click(object sender, EventArgs e)
        {
            // This needs a selected family and an OK in the confirmation dialog. The wait cursor
            // covers the database work that follows.
            if (currentFamilySelection == null) return;
            DialogResult res =MessageBox.Show("Removing a Class will remove all Medications from the Class and Delete the Class\nTHIS IS IRREVESRABLE!\nOnce done you cannot un-do this change,be sure this is what you want to do", "CAUTION", MessageBoxButtons.OKCancel);
            if (res== DialogResult.Cancel) return;
            Cursor.Current = Cursors.WaitCursor;
            // Each medication in the class has its class cleared, is marked dirty and is written
            // before the class itself is deleted.
            List<Medications> medsByFamily = pmh.readMedicationsByClass((int)currentFamilySelection._drgf_idx);
            foreach (Medications m in medsByFamily)
            {
                m.mClass = null;
                m.status = eStatus.dirty;
                pmh.writeMedications(m);
            }
            // Now remove any drug orders in the database drugOrder tables that have this class as the class

            PatientHelper ph = new PatientHelper();
            ph.genericNonQuery(string.Format("Delete From drugorder Where class_idx = {0}", currentFamilySelection._drgf_idx));
            // The drug orders are deleted before the family is removed. Clearing the selection and
            // refilling the grid then rebuilds fg_Family and every dtFamily row after the first.
            pmh.deleteFamily(currentFamilySelection._drgf_idx);
            this.currentFamilySelection = null;
            currentFamilyRow = -1;
            this.gb_DrugFamilyDetail.Visible = false;
            this.familyChanged = false;
            fillFGFamily();
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
