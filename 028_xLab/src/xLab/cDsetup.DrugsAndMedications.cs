/*
 * Drives a setup screen for drugs (analytes), their cutoff values per sample type, and prescribed
 * medications with their metabolite links, using C1FlexGrid lists beside detail panels. Each fill
 * method reloads a list from pmh or a helper into a grid, and a mouse handler on that grid marks a
 * row as selected, reloads that record and copies it into the detail controls. Save/Update buttons
 * read which branch to take from their own caption: "Save" builds a new object, and "Update"
 * changes the loaded one and marks it changed before writing it back. The handlers share the
 * fields currentDrugRow, currentMedRow, the current selections, the change flags and the
 * initialize flag, which holds back change handlers while the code itself sets control values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using C1.Win.C1FlexGrid;
using xLabShared;
using xWidgets;
using System.Linq;
using System.Data;
using xLab.Enums;

namespace xLab
{
    public partial class cDsetup : UserControl, IControlInit
    {
        /// <summary>
        /// Rebuilds the drug grid from pmh.readAllDrugs, storing the drug key in a hidden column so
        /// a clicked row can be matched back to drugList.
        /// </summary>
        private void fillFGDrugs()
        {
            drugsChanged = false;

            // The handler is detached while the rows are rebuilt and attached again at the end, so
            // calling this method more than once still leaves exactly one subscription.
            fg_drugs.MouseUp -= fg_drugs_MouseUp;

            drugList = pmh.readAllDrugs();

            // Setting the count to 1 drops every data row but keeps header row 0, so column names
            // and captions can be set before rows are added.
            fg_drugs.Rows.Count = 1;
            fg_drugs.Cols.Count = 4;

            fg_drugs.Cols[1].Name = "sdrug_idx";
            fg_drugs.Cols[2].Name = "rs_code";
            fg_drugs.Cols[3].Name = "rs_name";

            fg_drugs.Rows[0][2] = "Code";
            fg_drugs.Rows[0][3] = "Analyte Name";

            // Column 1 holds sdrug_idx, which the mouse handler reads to find the drug, so it
            // stays in the grid but is hidden.
            fg_drugs.Cols[1].Visible = false;

            fg_drugs.ExtendLastCol = true;

            foreach (var d in drugList)
            {
                fg_drugs.Rows.Add();
                fg_drugs.Rows[fg_drugs.Rows.Count - 1]["sdrug_idx"] = d.sdrug_idx.Get();
                fg_drugs.Rows[fg_drugs.Rows.Count - 1]["rs_code"] = d.analyte.rs_code.ToString();
                fg_drugs.Rows[fg_drugs.Rows.Count - 1]["rs_name"] = d.analyte.rs_name.ToString();
            }

            fg_drugs.ExtendLastCol = true;

            fg_drugs.AutoSizeCols();

            fg_drugs.MouseUp += fg_drugs_MouseUp;
        }

        /// <summary>
        /// Builds one cutoff row per sample type with an empty value, keyed by a hidden st_idx that
        /// populateFGCutOff matches against each drug's cutoff_st_idx.
        /// </summary>
        private void fillFGCutoff()
        {
            var ch = new ContainerHelper();
            sampleTypeList = ch.readSampleTypesAll();

            fg_Cutoff.Rows.Count = 1;
            fg_Cutoff.Cols.Count = 4;

            fg_Cutoff.Cols[1].Name = "st_idx";
            fg_Cutoff.Cols[2].Name = "st_name";
            fg_Cutoff.Cols[3].Name = "st_value";

            fg_Cutoff.Rows[0]["st_name"] = "Sample Type";
            fg_Cutoff.Rows[0]["st_value"] = "Cutoff Value";

            fg_Cutoff.Cols[1].Visible = false;

            foreach (var s in sampleTypeList)
            {
                fg_Cutoff.Rows.Add();
                fg_Cutoff.Rows[fg_Cutoff.Rows.Count - 1]["st_idx"] = s.st_idx.Get();
                fg_Cutoff.Rows[fg_Cutoff.Rows.Count - 1]["st_name"] = s.st_name.Get();
                fg_Cutoff.Rows[fg_Cutoff.Rows.Count - 1]["st_value"] = string.Empty;
            }

            fg_Cutoff.AutoSizeCols();
        }

        /// <summary>
        /// Starts a new drug entry: it clears the old selection highlight and the detail fields,
        /// then sets the shared button to "Save", which sends btn_DrugSaveUpdate_Click down its
        /// insert branch.
        /// </summary>
        private void btn_AddNewDrug_Click(object sender, EventArgs e)
        {
            // initialize is raised while fields are cleared so the handlers that check it ignore
            // these programmatic changes.
            initialize = true;

            if (currentDrugRow != -1)
            {
                fg_drugs.Rows[currentDrugRow].Style = csNotSelected;
            }

            // -1 means no drug row is selected; populateFGCutOff and the save handler test for
            // this value.
            currentDrugRow = -1;

            tb_Code.Text = string.Empty;
            tb_Name.Text = string.Empty;
            tb_Hrs.Text = string.Empty;
            tb_Detect_Low.Text = string.Empty;
            tb_Detect_High.Text = string.Empty;
            rtb_Detection.Clear();
            rtb_noana.Clear();
            rtb_norx.Clear();

            initializeCutOff();

            btn_DrugSaveUpdate.Text = "Save";
            // The button stays disabled until drugs_Changed runs on a user edit.
            btn_DrugSaveUpdate.Enabled = false;

            gb_detail.Visible = true;

            // The code can only be typed for a new drug; the row click handler disables it again,
            // because the Update branch finds the drug by this code.
            tb_Code.Enabled = true;
            tb_Code.Focus();

            drugsChanged = false;

            initialize = false;
        }

        private void initializeCutOff()
        {
            foreach (Row r in fg_Cutoff.Rows)
            {
                r["st_value"] = string.Empty;
            }
        }

        /// <summary>
        /// Selects a drug row: it restyles the old and new rows, reloads the drug from pmh so the
        /// detail and cutoff grid show stored values, and switches the button to "Update".
        /// </summary>
        private void fg_drugs_MouseUp(object sender, MouseEventArgs e)
        {
            int nRow = fg_drugs.MouseRow;

            // Row 0 is the header, so a click there or outside the rows returns without changing
            // the selection.
            if (nRow < 1 || nRow > fg_drugs.Rows.Count)
            {
                return;
            }

            if (currentDrugRow != -1)
            {
                fg_drugs.Rows[currentDrugRow].Style = csNotSelected;
            }

            currentDrugRow = nRow;

            // The hidden sdrug_idx cell is converted to an int and matched against drugList; when
            // nothing matches, the selection is reset to -1 and the panel is left unchanged.
            currentDrugSelection = drugList.Find(d => d.sdrug_idx.Get() == Convert.ToInt32(fg_drugs.Rows[nRow]["sdrug_idx"]));

            if (currentDrugSelection == null)
            {
                currentDrugRow = -1;
                return;
            }

            initialize = true;

            // The cached entry is swapped for a fresh read, so drugList and currentDrugSelection
            // point to the same reloaded object, whose cutoffList populateFGCutOff then reads.
            drugList.Remove(currentDrugSelection);

            var reloaded = pmh.readDrug(currentDrugSelection.sdrug_idx.Get());

            drugList.Add(reloaded);

            currentDrugSelection = reloaded;

            populateDetail(currentDrugSelection);

            // Must run after currentDrugRow and currentDrugSelection are set, because
            // populateFGCutOff takes its branch from currentDrugRow and reads that drug's cutoffs.
            populateFGCutOff();

            fg_drugs.Rows[currentDrugRow].Style = csSelected;

            // Loading the panel may have fired change handlers, so the flag is reset to show that
            // the user has made no edits yet.
            drugsChanged = false;

            btn_DrugSaveUpdate.Text = "Update";

            gb_detail.Visible = true;

            tb_Code.Enabled = false;

            tb_Name.Focus();

            initialize = false;
        }

        /// <summary>
        /// Hides the detail panel and empties its text fields and class choice, resetting the
        /// change flag so no pending edit is reported.
        /// </summary>
        private void clearDrug()
        {
            gb_detail.Visible = false;

            tb_Code.Text = string.Empty;
            tb_Name.Text = string.Empty;
            tb_Hrs.Text = string.Empty;
            rtb_Detection.Text = string.Empty;
            rtb_noana.Text = string.Empty;
            rtb_norx.Text = string.Empty;
            cb_Class.SelectedIndex = -1;
            drugsChanged = false;
        }

        /// <summary>
        /// Copies a drug into the detail controls; each nullable hour value becomes an empty box
        /// when null, or else text from TestHelper.returnAge, and the save handler parses that text
        /// back with TestHelper.convertAge.
        /// </summary>
        private void populateDetail(Drugs thisDrug)
        {
            tb_Code.Text = thisDrug.analyte.rs_code;
            tb_Name.Text = thisDrug.analyte.rs_name;

            if (!thisDrug.sdrug_hrs.Get().HasValue)
            {
                tb_Hrs.Text = string.Empty;
            }
            else
            {
                tb_Hrs.Text = TestHelper.returnAge(thisDrug.sdrug_hrs.Get(), false);
            }

            if (!thisDrug.sdrug_decttnglow.Get().HasValue)
            {
                tb_Detect_Low.Text = string.Empty;
            }
            else
            {
                tb_Detect_Low.Text = TestHelper.returnAge(thisDrug.sdrug_decttnglow.Get(), false);
            }

            if (!thisDrug.sdrug_dectrnghigh.Get().HasValue)
            {
                tb_Detect_High.Text = string.Empty;
            }
            else
            {
                tb_Detect_High.Text = TestHelper.returnAge(thisDrug.sdrug_dectrnghigh.Get(), false);
            }

            rtb_Detection.Text = thisDrug.sdrug_detectionwin.Get();
            rtb_noana.Text = thisDrug.sdrug_noana_rx.Get();
            rtb_norx.Text = thisDrug.sdrug_norx_ana.Get();

            btn_DrugSaveUpdate.Text = "Update";
            btn_DrugSaveUpdate.Visible = true;

            gb_detail.Visible = true;
        }

        /// <summary>
        /// Fills each cutoff row's value from the selected drug: a sample type with no matching
        /// cutoff gets an empty cell, so a drug with cutoffs only for st_idx 2 shows a value on
        /// that row and blanks on the others.
        /// </summary>
        private void populateFGCutOff()
        {
            if (currentDrugRow == -1)
            {
                foreach (Row row in fg_Cutoff.Rows)
                {
                    row["st_value"] = string.Empty;
                }
            }
            else
            {
                foreach (Row row in fg_Cutoff.Rows)
                {
                    var thisCutoff = currentDrugSelection.cutoffList.Find(c => c.cutoff_st_idx.Get() == Convert.ToInt32(row["st_idx"]));

                    if (thisCutoff == null)
                    {
                        row["st_value"] = string.Empty;
                    }
                    else
                    {
                        row["st_value"] = thisCutoff.cutoff_value.Get();
                    }
                }
            }
        }

        /// <summary>
        /// Any edit in the cutoff grid marks the drug as changed.
        /// </summary>
        private void fg_Cutoff_AfterEdit(object sender, RowColEventArgs e)
        {
            drugsChanged = true;
        }

        /// <summary>
        /// Ignored while initialize is set, so loading a drug does not mark it as edited.
        /// </summary>
        private void cb_DrugFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;
            drugsChanged = true;
        }

        /// <summary>
        /// Only a user click reaches initIsParent; initIsParent raises initialize itself when it
        /// sets the box, so the handler does not run it again.
        /// </summary>
        private void ckb_IsParent_CheckedChanged(object sender, EventArgs e)
        {
            if (initialize)
            {
                return;
            }

            initIsParent(ckb_IsParent.Checked);
        }

        /// <summary>
        /// Writes the detail panel to storage, inserting when the button reads "Save" and updating
        /// when it reads "Update", then hides the panel and clears the selection.
        /// </summary>
        private void btn_DrugSaveUpdate_Click(object sender, EventArgs e)
        {
            // Nothing is written unless drugCodeExists returns true.
            if (!drugCodeExists())
                return;

            var th = new TestHelper();

            Drugs newDrug;

            switch (btn_DrugSaveUpdate.Text)
            {
                case "Save":
                    newDrug = new Drugs();

                    // The result id is looked up from the typed code through
                    // TestHelper.returnResultIDByCode.
                    newDrug.sdrug_rsid.Set(th.returnResultIDByCode(tb_Code.Text));
                    newDrug.analyte.rs_code = tb_Code.Text;
                    newDrug.analyte.rs_name = tb_Name.Text;
                    newDrug.sdrug_noana_rx.Set(rtb_noana.Text);
                    newDrug.sdrug_norx_ana.Set(rtb_norx.Text);
                    newDrug.sdrug_detectionwin.Set(rtb_Detection.Text);
                    newDrug.sdrug_isparent.Set(ckb_IsParent.Checked);
                    newDrug.sdrug_hrs.Set(TestHelper.convertAge(tb_Hrs.Text));
                    newDrug.sdrug_decttnglow.Set(TestHelper.convertAge(tb_Detect_Low.Text));
                    newDrug.sdrug_dectrnghigh.Set(TestHelper.convertAge(tb_Detect_High.Text));

                    // writeDrug returns the new key, and it is placed in the hidden sdrug_idx cell
                    // so later clicks on this row can find the drug.
                    int newRefId = pmh.writeDrug(newDrug);

                    fg_drugs.Rows.Add();
                    fg_drugs.Rows[fg_drugs.Rows.Count - 1]["sdrug_idx"] = newRefId;
                    fg_drugs.Rows[fg_drugs.Rows.Count - 1]["rs_code"] = tb_Code.Text;
                    fg_drugs.Rows[fg_drugs.Rows.Count - 1]["rs_name"] = tb_Name.Text;

                    drugList.Add(newDrug);

                    break;

                case "Update":
                    // The drug is matched by code, which cannot be edited in update mode, so the
                    // match is the drug loaded by the row click.
                    var drug = drugList.Find(d => d.analyte.rs_code == tb_Code.Text);

                    if (drug != null)
                    {
                        drug.sdrug_noana_rx.Set(rtb_noana.Text);
                        drug.sdrug_norx_ana.Set(rtb_norx.Text);
                        drug.sdrug_detectionwin.Set(rtb_Detection.Text);
                        drug.sdrug_hrs.Set(TestHelper.convertAge(tb_Hrs.Text));
                        drug.sdrug_decttnglow.Set(TestHelper.convertAge(tb_Detect_Low.Text));
                        drug.sdrug_dectrnghigh.Set(TestHelper.convertAge(tb_Detect_High.Text));


                        var d1 = pmh.readDrug(drug.sdrug_idx.Get());

                        // The status is set to changed before writeDrug, which receives it on the
                        // drug object.
                        drug.status = eStatus.changed;
                        drug.sdrug_hrs.Set(TestHelper.convertAge(tb_Hrs.Text));

                        var ret = pmh.writeDrug(drug);

                        // Only the name cell of the selected row is refreshed in the grid; the
                        // code cell is left as it was.
                        fg_drugs.Rows[currentDrugRow]["rs_name"] = drug.analyte.rs_name;

                        fg_drugs.AutoSizeCols();
                        fg_drugs.Refresh();
                    }
                    break;

                default:
                    break;
            }

            gb_detail.Visible = false;

            if (currentDrugRow != -1)
            {
                fg_drugs.Rows[currentDrugRow].Style = csNotSelected;
            }

            currentDrugRow = -1;
            drugsChanged = false;
        }

        /// <summary>
        /// Shared change handler for the drug detail controls: it marks the drug as edited and
        /// enables the save button, without checking initialize.
        /// </summary>
        private void drugs_Changed(object sender, EventArgs e)
        {
            drugsChanged = true;
            btn_DrugSaveUpdate.Enabled = true;
        }

        /// <summary>
        /// Shows the class selector and the confirm box for a parent drug and hides them otherwise,
        /// clearing the class in both cases; ckb_IsParent is set inside an initialize window so its
        /// CheckedChanged handler returns at once.
        /// </summary>
        private void initIsParent(bool isparent)
        {
            if (isparent)
            {
                cb_Class.Visible = true;
                lbl_DrugClass.Visible = true;

                cb_Class.SelectedIndex = -1;

                ckb_DrugConfirm.Checked = true;
                ckb_DrugConfirm.Visible = true;

                initialize = true;
                ckb_IsParent.Checked = true;

                initialize = false;
            }
            else
            {
                cb_Class.Visible = false;
                lbl_DrugClass.Visible = false;
                cb_Class.SelectedIndex = -1;

                ckb_DrugConfirm.Visible = false;

                initialize = true;
                ckb_IsParent.Checked = false;

                initialize = false;
            }
        }

        /// <summary>
        /// Reloads the medication grid and creates the Selected and NotSelected styles, which the
        /// drug grid handlers also use, so this must run before any row is highlighted.
        /// </summary>
        private void fillFGMedications()
        {
            fg_Medication.MouseDown -= fg_Medication_MouseDown;

            // Rebuilding the grid discards any pending edit, so the flag is cleared.
            medicationChanged = false;

            medList = new List<Medications>();
            medList = pmh.readAllMedications();

            csSelected = fg_Medication.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            csNotSelected = fg_Medication.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            fg_Medication.Rows.Count = 1;
            fg_Medication.Cols.Count = 4;

            fg_Medication.Cols[1].Name = "pmed_idx";
            fg_Medication.Cols[2].Name = "pmed_name";
            // The third column shows each medication's count under the "Metabolites" header.
            fg_Medication.Cols[3].Name = "count";

            fg_Medication.Cols[1].Visible = false;
            fg_Medication.Rows[0][2] = "Prescribed Medication";
            fg_Medication.Rows[0][3] = "Metabolites";

            foreach (var m in medList)
            {
                fg_Medication.Rows.Add();
                fg_Medication.Rows[fg_Medication.Rows.Count - 1]["pmed_idx"] = m.pmed_idx.Get();
                fg_Medication.Rows[fg_Medication.Rows.Count - 1]["pmed_name"] = m.pmed_name.Get();
                fg_Medication.Rows[fg_Medication.Rows.Count - 1]["count"] = m.count;
            }

            fg_Medication.AutoSizeCols();

            fg_Medication.MouseDown += fg_Medication_MouseDown;
        }

        /// <summary>
        /// Selects a medication row, reloads it from pmh, and loads its name, consistency choice,
        /// class and metabolite list into the medication panel in update mode.
        /// </summary>
        private void fg_Medication_MouseDown(object sender, MouseEventArgs e)
        {
            int nRow = fg_Medication.MouseRow;

            // Valid data rows run from 1 to Rows.Count - 1; the header and anything past the last
            // row are ignored.
            if (nRow < 1 || nRow > fg_Medication.Rows.Count - 1)
            {
                return;
            }

            // The old highlight is cleared before the lookup, so a failed lookup leaves no row
            // selected.
            if (currentMedRow != -1)
            {
                fg_Medication.Rows[currentMedRow].Style = csNotSelected;
                currentMedRow = -1;
            }

            currentMedSelected = medList.Find(m => m.pmed_idx.Get() == Convert.ToInt32(fg_Medication.Rows[nRow]["pmed_idx"]));

            if (currentMedSelected == null)
            {
                return;
            }

            fg_Medication.Rows[nRow].Style = csSelected;

            currentMedRow = nRow;

            currentMedSelected = pmh.readMedication(currentMedSelected.idx);

            tb_Medication.Text = currentMedSelected.pmed_name.Get();

            // The consistency selector uses index 1 for pmed_all true and index 0 for false; the
            // save handler reads it back the same way.
            if (currentMedSelected.pmed_all.Get())
            {
                cb_MedicationConsistent.SelectedIndex = 1;
            }
            else
            {
                cb_MedicationConsistent.SelectedIndex = 0;
            }

            // Index 0 of cb_Class means no class. When mClass is set, the class is chosen by the
            // _drgf_idx of the family pmh returns, and index 0 is used if no family is found.
            if (currentMedSelected.mClass == null)
            {
                cb_Class.SelectedIndex = 0;
            }
            else
            {
                DrugFamily df = pmh.readDrugFamily(currentMedSelected.mClass);

                if (df != null)
                {
                    cb_Class.SelectedValue = df._drgf_idx;
                }
                else
                {
                    cb_Class.SelectedIndex = 0;
                }
            }

            // The add-metabolites button stays hidden until medication_Changed runs on an edit
            // with a non-empty name.
            btn_AddMetabolites.Visible = false;

            btn_SaveMedications.Text = "Update";
            medicationChanged = false;

            initMedicationPositiveMetabolites(currentMedSelected.name);

            gb_Medication.Visible = true;
            ar_MetabolitesItems.Visible = true;
        }

        /// <summary>
        /// Empties the medication name, unticks every "Select" row in dtMed2Drug, hides the panel
        /// and drops the current medication.
        /// </summary>
        private void clearMedications()
        {
            tb_Medication.Text = string.Empty;

            foreach (DataRow r in dtMed2Drug.Rows)
            {
                r["Select"] = false;
            }

            gb_Medication.Visible = false;
            medicationChanged = false;
            currentMedSelected = null;
        }

        /// <summary>
        /// Prepares an empty medication panel in "Save" mode, dropping any selected row and hiding
        /// the metabolite picker until a name is entered.
        /// </summary>
        private void btn_AddNewMed_Click(object sender, EventArgs e)
        {
            if (currentMedRow != -1)
            {
                fg_Medication.Rows[currentMedRow].Style = csNotSelected;
                currentMedRow = -1;
                currentMedSelected = null;
            }

            cb_MedicationConsistent.SelectedIndex = 0;
            tb_Medication.Text = string.Empty;
            cb_Class.SelectedIndex = 0;
            gb_Medication.Visible = true;
            medicationChanged = false;
            tb_Medication.Focus();
            currentMedRow = -1;
            currentMedSelected = null;
            btn_SaveMedications.Text = "Save";

            btn_SaveMedications.Enabled = false;

            btn_AddMetabolites.Visible = false;
            ar_MetabolitesItems.Visible = false;
        }

        /// <summary>
        /// Save and add-metabolites are available only while the name box has text; any edit also
        /// clears an earlier duplicate-name error.
        /// </summary>
        private void medication_Changed(object sender, EventArgs e)
        {
            medicationChanged = true;
            err.SetError(tb_Medication, "");

            if (tb_Medication.Text != string.Empty)
            {
                btn_SaveMedications.Enabled = true;
                btn_AddMetabolites.Visible = true;
            }
            else
            {
                btn_SaveMedications.Enabled = false;
                btn_AddMetabolites.Visible = false;
            }
        }

        /// <summary>
        /// Writes the medication panel and its chosen metabolites (the picker's destination list,
        /// read as Drugs) as a new medication or over the loaded one, then rebuilds the grid.
        /// </summary>
        private void btn_SaveMedications_Click(object sender, EventArgs e)
        {
            List<object> metabolitesList = ar_MetabolitesItems.GetDestination();
            Medications newMed;

            switch (btn_SaveMedications.Text)
            {
                case "Save":
                    //check if already exists
                    newMed = medList.Find(m => m.name == tb_Medication.Text);
                    // A duplicate name sets the error icon and returns, so the panel stays open
                    // for correction.
                    if (newMed != null)
                    {
                        err.SetError(tb_Medication, "Medication already exists");
                        return;
                    }

                    newMed = new Medications();

                    newMed.pmed_name.Set(tb_Medication.Text);

                    // An index of 0 means no class, so mClass is set only for a real selection.
                    if (cb_Class.SelectedIndex > 0)
                    {
                        newMed.mClass = (int)cb_Class.SelectedValue;
                    }

                    newMed.pmed_all.Set(cb_MedicationConsistent.SelectedIndex == 1);

                    // Each picked drug becomes a link that holds only its sdrug_idx as met.
                    foreach (Drugs metabolite in metabolitesList)
                    {
                        MedToMetabolite mm = new MedToMetabolite
                        {
                            met = metabolite.sdrug_idx.Get().Value,
                        };
                        newMed.medToMetabolite.Add(mm);
                    }

                    int newRefId = pmh.writeMedications(newMed);

                    // The grid is rebuilt so the new medication appears with its count.
                    fillFGMedications();

                    break;

                // Updates the loaded medication: links still picked are kept, new picks are added,
                // and the rest are marked for deletion, all in a single write.
                case "Update":
                    currentMedSelected.status = eStatus.changed;
                    currentMedSelected.pmed_name.Set(tb_Medication.Text);

                    if (cb_Class.SelectedIndex > 0)
                    {
                        currentMedSelected.mClass = (int)cb_Class.SelectedValue;
                    }
                    else
                    {
                        currentMedSelected.mClass = null;
                    }

                    currentMedSelected.pmed_all.Set(cb_MedicationConsistent.SelectedIndex == 1);

                    // Every existing link is first marked delete; the loop below turns each one
                    // still in the picker back to unchanged. For example, with links to drugs 5
                    // and 7 and picks 7 and 9, link 5 stays delete, 7 becomes unchanged and 9 is
                    // added.
                    foreach (MedToMetabolite mm in currentMedSelected.medToMetabolite)
                    {
                        mm.status = eStatus.delete;
                    }

                    //save any metabolites that are new
                    foreach (Drugs metabolite in metabolitesList)
                    {
                        MedToMetabolite mm = currentMedSelected.medToMetabolite.Find(mtm => mtm.med == currentMedSelected.idx.Value && mtm.met == metabolite.sdrug_idx.Get().Value);

                        if (mm == null)
                        {
                            mm = new MedToMetabolite
                            {
                                met = metabolite.sdrug_idx.Get().Value,
                            };
                            currentMedSelected.medToMetabolite.Add(mm);
                        }
                        else
                        {
                            mm.status = eStatus.unchanged;
                        }
                    }

                    pmh.writeMedications(currentMedSelected);

                    fillFGMedications();

                    // fillFGMedications has rebuilt the rows, so the old row index is only used to
                    // clear its style before the selection is reset.
                    fg_Medication.Rows[currentMedRow].Style = csNotSelected;
                    currentMedRow = -1;
                    currentMedSelected = null;
                    break;

                default:
                    break;
            }

            // Both branches end by hiding the panel and clearing the change flag; a duplicate-name
            // return in "Save" skips this.
            gb_Medication.Visible = false;
            btn_AddMetabolites.Visible = false;
            medicationChanged = false;
        }

        /// <summary>
        /// Deletes the selected medication only when no sampledrug row refers to it through sd_mid;
        /// otherwise it warns and changes nothing.
        /// </summary>
        private void btn_RemoveMedication_Click(object sender, EventArgs e)
        {
            PatientHelper ph = new PatientHelper();

            int nCount = ph.genericCountQuery($"Select Count(*) From sampledrug Where sd_mid = {currentMedSelected.idx}");

            if (nCount > 0)
            {
                MessageBox.Show("You cannot remove " + currentMedSelected.name + " as it is prescribed for one or more patients", "Warning", MessageBoxButtons.OK);
                return;
            }

            //remove individual medication and any binding metabolites
            pmh.deleteMedication(currentMedSelected);

            //remove from the grid
            fillFGMedications();

            gb_Medication.Visible = false;
            currentMedRow = -1;
            currentMedSelected = null;
        }

        private void initRelationships()
        {
            // Loads the relationship data and clears the relationship selection before
            // initFgRmedications builds its grid, so that grid starts with nothing selected and
            // its panel hidden.
            relationships = pmh.getRelationships();
            currentRelationshipRow = -1;
            currentRelationshipSelection = null;

            initFgRmedications();

            gb_MedRelationship.Visible = false;
        }
    }
}
