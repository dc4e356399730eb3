/*
 * Implements the sample side of the order-entry control: it fills the sample fields, medications
 * and ICD boxes from a Sample, and keeps the panel grid (fg_Panels), the test grid (fg_Request)
 * and the sample's panel and order lists in step. dtTests is the per-sample table behind
 * fg_Request; row i of it is drawn column by column, with Rows.Count - 1 data rows per grid
 * column, and every index-to-cell conversion here relies on that layout. Panel clicks drive
 * selectTest and deselectTest, which add or remove orders through ph and update ICD entries.
 * checkPanelTests then drops selected panels that no longer have any selected test. selectReflex
 * applies reflex actions to the same structures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Reports;
using xWidgets;
using Evaluant.Calculator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using prineTia.Framework;

namespace xLab
{
    public partial class cCompOrderEntry : UserControl, IControlInit
    {
        private void populateSample(Sample localSample)
        {
            // sampleInitialize stays true for the whole fill and is cleared only after the ICD
            // boxes are written.
            sampleInitialize = true;

            tb_LabNo.Text = localSample.s_accno.Get();
            tb_dtcreate.Text = dth.convertdbDate2str(localSample.s_dtcreate.Get());
            ckb_Fasting.Checked = localSample.s_fasting.Get();
            tb_FastingHrs.Text = localSample.s_fastinghrs.Get().ToString();
            tb_Volume.Text = localSample.s_vol.Get().ToString();
            tb_Placer.Text = localSample.s_placersample.Get();
            // A null unit clears the combo selection through SelectedIndex = -1 instead of
            // assigning a null SelectedValue; the by-user and location combos below follow the
            // same pattern.
            if (localSample.s_volunit.Get() == null)
                mcb_VolumeUnits.SelectedIndex = -1;
            else
                mcb_VolumeUnits.SelectedValue = localSample.s_volunit.Get();
            this.SetDateTime(localSample.s_dtordered.Get(), mtb_OrderedDate, dtp_OrderedTime);
            if (thisSample.s_byordered.Get() == null)
                mcb_OrderedBy.SelectedIndex = -1;
            else
                mcb_OrderedBy.SelectedValue = thisSample.s_byordered.Get();
            // For a New sample the Collected checkbox keeps whatever state it already has.
            if (thisSample.status != eStatus.New)
                ckb_Collected.Checked = thisSample.s_collected.Get();
            this.SetDateTime(localSample.s_dtcollected.Get(), mtb_CollectedDate, dtp_CollectedTime);
            if (thisSample.s_bycollected.Get() == null)
                mcb_CollectedBy.SelectedIndex = -1;
            else
                mcb_CollectedBy.SelectedValue = thisSample.s_bycollected.Get();
            this.SetDateTime(localSample.s_dtreceived.Get(), mtb_ReceivedDate, dtp_ReceivedTime);
            if (thisSample.s_byreceived.Get() == null)
                mcb_ReceivedBy.SelectedIndex = -1;
            else
                mcb_ReceivedBy.SelectedValue = thisSample.s_byreceived.Get();
            if (thisSample.s_orderlocation.Get() == null)
                lcb_Oloc.SelectedIndex = -1;
            else
            {
                // The physician list is filtered to the order location here, before the physician
                // is set below.
                lcb_Oloc.SetDisplayMember((int)thisSample.s_orderlocation.Get());
                pcb_Odoc.Filter((int)thisSample.s_orderlocation.Get());
            }
            if (thisSample.s_orderphysician.Get() == null)
                pcb_Odoc.SelectedIndex = -1;
            else
            {
                pcb_Odoc.SetDisplayMember((int)thisSample.s_orderphysician.Get());
            }
            rtb_SampleComments.Text = thisSample.s_comments.Get();
            updateLbMedications();
            foreach (ICD icd in thisSample.ICDlist)
            {
                populateSampleICD(icd);
            }
            sampleInitialize = false;
        }

        /// <summary>
        /// Resets fg_Meds to the header row alone, with three named columns: the medication id, the
        /// name and the last-taken text.
        /// </summary>
        private void initFGMedications()
        {
            fg_Meds.Rows.Count = 1;
            fg_Meds.Cols.Count = 3;
            fg_Meds.Cols[0].Name = "pmed_idx";
            fg_Meds.Cols[1].Name = "medication";
            fg_Meds.Cols[2].Name = "LastTaken";
            fg_Meds.Rows[0]["medication"] = "Medication";
            fg_Meds.Rows[0]["LastTaken"] = "Last Taken";
            // The LastTaken column gets an ageTextBox editor, matching the age-style text that
            // updateLbMedications writes into it.
            fg_Meds.Cols[2].Editor = new ageTextBox();
            fg_Meds.AutoSizeCols();
        }

        /// <summary>
        /// Rebuilds fg_Meds from thisSample.sampleMeds, adding one row per drug whose medication
        /// record pmh can read. Drugs with no record are skipped.
        /// </summary>
        private void updateLbMedications()
        {
            initFGMedications();
            foreach (SampleDrugs drug in thisSample.sampleMeds)
            {
                String takenText = string.Empty;
                Medications localDrug = pmh.readMedication(drug.sd_mid.Get());
                if (localDrug != null)
                {
                    // A null hour count is shown as "Not Defined"; otherwise TestHelper.returnAge
                    // formats the hours.
                    if (drug.sd_hrs.Get() == null)
                    {
                        takenText = "Not Defined";
                    }
                    else
                    {
                        takenText = TestHelper.returnAge(drug.sd_hrs.Get(), false);
                    }
                    fg_Meds.Rows.Add();
                    fg_Meds.Rows[fg_Meds.Rows.Count - 1]["pmed_idx"] = drug.sd_mid.Get();
                    fg_Meds.Rows[fg_Meds.Rows.Count - 1]["Medication"] = localDrug.name;
                    fg_Meds.Rows[fg_Meds.Rows.Count - 1]["LastTaken"] = takenText;
                    // Drugs marked Delete stay in the grid but get the deleted style, so pending
                    // removals stay visible until saved.
                    if(drug.status == eStatus.Delete)
                        fg_Meds.SetCellStyle(fg_Meds.Rows.Count - 1, fg_Meds.Cols.IndexOf("Medication"), csMedDeleted);    
                    else
                        fg_Meds.SetCellStyle(fg_Meds.Rows.Count - 1, fg_Meds.Cols.IndexOf("Medication"), csMedNotSelected);    

                }
            }
        }

        /// <summary>
        /// Writes the ICD code into the gb_ICD text box whose Tag, read as an integer, equals the
        /// code's seq. Only the first match is filled. Every TextBox checked before the match needs
        /// a numeric Tag, or the conversion throws.
        /// </summary>
        private void populateSampleICD(ICD icd)
        {
            foreach (Control c in gb_ICD.Controls)
            {
                if (c.GetType() == typeof(TextBox))
                {
                    TextBox tb = (TextBox)c;
                    if (Convert.ToInt32(tb.Tag.ToString()) == icd.seq.Get())
                    {
                        tb.Text = icd.icd_code.Get();
                        break;
                    }
                }
            }
        }

        private void initializePanelSelection()
        {
            foreach (Row row in fg_Panels.Rows)
            {
                row.Style = cspNotSelected;
            }
        }
        /// <summary>
        /// Toggles a panel on click. Clicks outside the data area (row 0, column 0 or beyond the
        /// grid) are ignored, and the row's display style name decides whether the click deselects
        /// or selects.
        /// </summary>
        private void fg_Panels_MouseUp(object sender, MouseEventArgs e)
        {
            int nRow = fg_Panels.MouseRow;
            int nCol = fg_Panels.MouseCol;
            if (nRow < 1 || nCol < 1 || nRow > fg_Panels.Rows.Count - 1 || nCol > fg_Panels.Cols.Count - 1)
                return;
            PANELS panel = panh.readPanel(Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]));
            Row row = fg_Panels.Rows[nRow];
            if ((row.StyleDisplay.Name == "Selected"))
            {
                // On deselect, the panel is first dropped from the sample: removed outright if
                // still New, otherwise marked Delete so it can be removed on save. This has to
                // happen before the loop below, because isTestUsed skips Delete panels and would
                // otherwise count this panel's own tests as still in use.
                SPANELS localPanel = thisSample.panels.Find(p => p.pan_id.Get() == Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]));
                if (localPanel.status == eStatus.New)
                {
                    thisSample.panels.Remove(localPanel);
                }
                else
                {
                    localPanel.status = eStatus.Delete;
                }
                foreach (PANELTESTS test in panel.testlist)
                {
                    // A test shared with another panel that is still active stays selected.
                    if (!isTestUsed(Convert.ToInt32(test.ts_id.Get())))
                        deselectTest(Convert.ToInt32(test.ts_id.Get()));
                }
                row.Style = cspNotSelected;
            }
            else
            {
                // Reselecting a panel the sample had marked Delete restores it to None instead of
                // adding a second SPANELS entry.
                SPANELS localSPanel = thisSample.panels.Find(p => p.pan_id.Get() == Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]));
                if (localSPanel != null && localSPanel.status == eStatus.Delete)
                    localSPanel.status = eStatus.None;
                // A panel is refused as a whole if any of its tests has no worklist.
                if (!allTestsOnWorklist(panel))
                {
                    MessageBox.Show(string.Format("One or more Tests in {0} are not assigned to a Worklist, you cannot select {0}", panel.pan_name.Get()), "Warning", MessageBoxButtons.OK);
                    return;
                }
                foreach (PANELTESTS test in panel.testlist)
                {
                    // selectTest returns early for tests that are already selected, so overlapping
                    // panels do not add duplicate orders.
                    selectTest(Convert.ToInt32(test.ts_id.Get()));
                }
                
                if (localSPanel == null)
                {
                    localSPanel = new SPANELS();
                    localSPanel.pan_id.Set(fg_Panels.Rows[nRow]["pan_id"]);
                    thisSample.panels.Add(localSPanel);
                }
                row.Style = cspSelected;
            }
            
        }

        /// <summary>
        /// Clears every panel row's style, then marks as selected each row whose pan_id, searched
        /// in column 1 from row 1, matches a panel in the sample. Panels not found in the grid are
        /// skipped.
        /// </summary>
        private void populatePanels(Sample thisSample)
        {
            initializePanelSelection();
            foreach(SPANELS sPanel in thisSample.panels)
            {
                int nRow = fg_Panels.FindRow(sPanel.pan_id.Get(), 1, 1, true);
                if(nRow > 0)
                {
                    Row row = fg_Panels.Rows[nRow];
                    row.Style = cspSelected;
                }
            }
        }

        /// <summary>
        /// Joins the copy-to doctor names with semicolons; for example, names A and B give "A;B".
        /// </summary>
        private void populateCopyTo(Sample thisSample)
        {
            tb_CopyTo.Text = string.Empty;
            foreach(DOCSELECT doc in thisSample.copyTo)
            {
                if (tb_CopyTo.Text == string.Empty)
                {
                    tb_CopyTo.Text = doc.doc_name;
                }
                else
                {
                    tb_CopyTo.Text = string.Format("{0};{1}", tb_CopyTo.Text, doc.doc_name);
                }
            }
        }
        
        /// <summary>
        /// Drops every selected panel that no longer has any selected test in dtTests. A panel
        /// stays while at least one of its tests is selected. Panels with no SPANELS entry in the
        /// sample keep their selected style.
        /// </summary>
        private void checkPanelTests()
        {
            bool deselectPanel;
            foreach(Row thisRow in fg_Panels.Rows)
            {
                deselectPanel = true;
                if(thisRow.StyleDisplay.Name != "Selected")
                {
                    continue;
                }
                PANELS thisPanel = panh.readPanel(Convert.ToInt32(thisRow["pan_id"]));
                foreach(PANELTESTS pTest in thisPanel.testlist)
                {
                    DataRow[] dr = dtTests.Select(string.Format("ts_id = {0}", Convert.ToInt32(pTest.ts_id.Get())));
                    if(dr.Length > 0 && dr[0]["Selected"].Equals(true))
                    {
                        deselectPanel = false;
                        break;
                    }
                }
                if(deselectPanel)
                {
                    SPANELS localPanel = thisSample.panels.Find(p => p.pan_id.Get() == Convert.ToInt32(thisRow["pan_id"]));
                    if (localPanel != null)
                    {

                        if (localPanel.status == eStatus.New)
                        {
                            thisSample.panels.Remove(localPanel);
                        }
                        else
                        {
                            localPanel.status = eStatus.Delete;
                        }
                        thisRow.Style = cspNotSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any sample panel not marked Delete includes the test. Each panel
        /// definition is re-read through panh.
        /// </summary>
        private bool isTestUsed(int testid)
        {
            foreach(SPANELS sPanel in thisSample.panels)
            {
                if(sPanel.status != eStatus.Delete)
                {
                    PANELS panel = panh.readPanel(Convert.ToInt32(sPanel.pan_id.Get()));
                    foreach(PANELTESTS test in panel.testlist)
                    {
                        if (test.ts_id.Get() == testid)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when a test of the panel is missing from dtTests or its cell carries the
        /// NoWorklist style. The cell is found by the column-major mapping: with Rows.Count 17 (16
        /// data rows), index 53 gives column 53/16+1 = 4 and row 53-3*16+1 = 6.
        /// </summary>
        private bool allTestsOnWorklist(PANELS thisPanel)
        {
            foreach(PANELTESTS pTest in thisPanel.testlist)
            {
                DataRow[] dr = dtTests.Select(String.Format("ts_id={0}", pTest.ts_id.Get()));
                if (dr.Count() == 0)
                    return false;
                int idx = dtTests.Rows.IndexOf(dr[0]);
                int col = (idx / (fg_Request.Rows.Count - 1)) + 1;
                int row = idx - (col - 1) * (fg_Request.Rows.Count - 1) + 1;
                if (fg_Request.GetCellStyle(row, col).Name == "NoWorklist")
                    return false;
            }
            return true;
        }

        private void initializeTestSelection()
        {
            // The mouse handlers are detached while the grid is rebuilt and attached again at the
            // end. Removing them first also keeps repeated calls from subscribing twice.
            WorkstationHelper wsh = new WorkstationHelper();
            fg_Request.MouseMove -= fg_Request_MouseMove;
            fg_Request.MouseUp -= fg_Request_MouseUp;
            
            int col = 1;
            int row = 0;
            // dtTests is a copy of dtRepeat, so the Selected flags changed per sample do not write
            // back into dtRepeat.
            this.dtTests = this.dtRepeat.Copy();
            fg_Request.Rows.Count = 1;
            fg_Request.Cols.Count = 2;

            fg_Request.Cols.DefaultSize = 90;
            String userdataString;
            for (int ctr = 0; ctr < dtTests.Rows.Count; ctr++)
            {
                // The grid grows to 17 rows (header plus 16). After that, each time row reaches 17
                // a new column is added and row restarts at 1.
                if (fg_Request.Rows.Count < 17)
                {
                    fg_Request.Rows.Add(1);
                    row++;
                }
                else
                {
                    // Trace: for ctr 0..15 a row is added each time; when Rows.Count reaches 17 at
                    // ctr 15, the increment at the loop's end pushes row to 17. So ctr 16 opens
                    // column 2 at row 1, and later tests fill downward because of that same
                    // increment.
                    if (row == 17)
                    {
                        fg_Request.Cols.Add(1);
                        col++;
                        row = 1;
                    }
                }

                fg_Request[row, col] = dtTests.Rows[ctr]["ts_code"].ToString();
                userdataString = string.Format("{0}\n{1}", dtTests.Rows[ctr]["ts_name"].ToString(), dtTests.Rows[ctr]["ts_note"].ToString());

                if (dtTests.Rows[ctr]["cs_notes"] != System.DBNull.Value)
                {
                    userdataString = string.Format("{0}\n{1}", userdataString, dtTests.Rows[ctr]["cs_notes"].ToString());
                }

                // Only tests with a type other than Company get a style. Unstyled cells return a
                // null style, which fg_Request_MouseUp treats as not clickable.
                if ((dtTests.Rows[ctr]["ts_type"] != System.DBNull.Value) && ((int)dtTests.Rows[ctr]["ts_type"] != (int)eTestType.Company))
                {
                    if (dtTests.Rows[ctr]["x_wid"].Equals(System.DBNull.Value))
                    {
                        fg_Request.SetCellStyle(row, col, csNoWorklist);
                        // A row with no ts_id loses its tooltip text entirely.
                        if(dtTests.Rows[ctr]["ts_id"].Equals(System.DBNull.Value))
                        {
                            userdataString = string.Empty;
                        }
                        else
                        {
                            userdataString = string.Format("{0} \n Test is not assigned to any Workstation", userdataString);
                        }
                    }
                    else if (!wsh.allTestResultsOnWorkstation(dtTests.Rows[ctr]["ts_id"]))
                    {
                        fg_Request.SetCellStyle(row, col, csNoWorklist);
                        userdataString = string.Format("{0} \n Not all results of test are assigned to a Workstation", userdataString);
                    }
                    else
                    {
                        if (dtTests.Rows[ctr]["Selected"].Equals(true))
                        {
                            fg_Request.SetCellStyle(row, col, csSelected);
                        }
                        else
                        {
                            fg_Request.SetCellStyle(row, col, csNotSelected);
                        }
                    }
                }
                fg_Request.SetUserData(row, col, userdataString);
                if (fg_Request.Rows.Count == 17)
                {
                    row++;
                }
            }
            fg_Request.AllowEditing = false;
            fg_Request.AllowFiltering = false;
            fg_Request.AllowSorting = AllowSortingEnum.None;
            fg_Request.MouseMove += fg_Request_MouseMove;
            fg_Request.MouseUp += fg_Request_MouseUp;
            // Row 0 is the header row and stays hidden, so the grid shows only test codes.
            fg_Request.Rows[0].Visible = false;
            
        }

        private void fg_Request_MouseUp(object sender, MouseEventArgs e)
        {
            int nRow = fg_Request.MouseRow;
            int nCol = fg_Request.MouseCol;

            if (nRow < 1 || nCol < 1 || nRow > fg_Request.Rows.Count - 1 || nCol > fg_Request.Cols.Count - 1)
                return;
            // This is the inverse of the column-major layout: row 6, column 4 with 16 data rows
            // gives 3*16 + 5 = 53.
            int nIndex = (nCol - 1) * (fg_Request.Rows.Count - 1) + (nRow - 1);
            // Cells past the last test in the final column also have no style, so this check keeps
            // nIndex inside dtTests as well as skipping Company tests.
            if (fg_Request.GetCellStyle(nRow, nCol) == null)
                return;
            if (fg_Request.GetCellStyle(nRow, nCol).Name == "NoWorklist")
                return;
            if ((bool)dtTests.Rows[nIndex]["Selected"])
            {
                // deselectTest returns false when the user cancels its warning. The flag is then
                // left true and the method returns without redrawing.
                if (!deselectTest(Convert.ToInt32(dtTests.Rows[nIndex]["ts_id"])))
                {
                    dtTests.Rows[nIndex]["Selected"] = true;
                    return;
                }
            }
            else
                selectTest(Convert.ToInt32(dtTests.Rows[nIndex]["ts_id"]));
            fg_Request.Redraw = true;
        }

        /// <summary>
        /// Deselects a test. The test must exist in dtTests and have an order in thisSample.orders,
        /// since both lookups are used without checks. An already unselected test counts as
        /// success.
        /// </summary>
        private bool deselectTest(int testid)
        {
            DataRow[] dataRow = dtTests.Select(String.Format("ts_id={0}", testid));
            int nIndex = dtTests.Rows.IndexOf(dataRow[0]);
            int nCol = (nIndex / (fg_Request.Rows.Count - 1)) + 1;
            int nRow = nIndex - (nCol - 1) * (fg_Request.Rows.Count - 1) + 1;
                        
            if (dtTests.Rows[nIndex]["Selected"].Equals(false))
            {
                return true;
            }
            Order order = thisSample.orders.Find(o => o.o_testid.Get() == testid);
            // Verified ("V") and started ("S") orders need the user's OK before they are removed;
            // cancelling leaves everything unchanged.
            if(order.o_status.Get() == "V")
            {
                DialogResult result = MessageBox.Show(string.Format("{0} has been Verified. Removing this test will perminatly remove it from this sample and cannot be recovered", DataRowExtensions.ToDbString(dataRow[0], "ts_code")), "Warning", MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                    return false;
            }else if (order.o_status.Get() == "S")
            {
                DialogResult result = MessageBox.Show(string.Format("{0} has been Started. Removing this test will perminatly remove it and any Cups from this sample and cannot be recovered", DataRowExtensions.ToDbString(dataRow[0], "ts_code")), "Warning", MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                    return false;
            }
            ph.removeSampleOrder(thisSample, testid);
            fg_Request.SetCellStyle(nRow, nCol, csNotSelected);
            dtTests.Rows[nIndex]["Selected"] = false;
            removeICD(nIndex);
            // The Selected flag is cleared before checkPanelTests runs, so a panel whose last
            // selected test was this one is dropped in the same step.
            checkPanelTests();
            return true;
        }

        /// <summary>
        /// Selects a test. The test must exist in dtTests. An already selected test is left alone,
        /// so the method can be called repeatedly. A new selection adds the order, styles the cell,
        /// adds its ICD entry and sets fPrintLabels.
        /// </summary>
        private void selectTest(int testid)
        {
            DataRow[] dataRow = dtTests.Select(String.Format("ts_id={0}", testid));
            int nIndex = dtTests.Rows.IndexOf(dataRow[0]); 
            int nCol = (nIndex / (fg_Request.Rows.Count - 1)) + 1;
            int nRow = nIndex  - (nCol - 1) * (fg_Request.Rows.Count - 1) + 1;

            if (dtTests.Rows[nIndex]["Selected"].Equals(true))
            {
                return;
            }
            ph.addSampleOrder(thisSample, testid);
            fg_Request.SetCellStyle(nRow, nCol, csSelected);
            dtTests.Rows[nIndex]["Selected"] = true;
            fPrintLabels = true;
            addICD(nIndex);
        }

        private void selectReflex()
        {
            bool hasClotted = false;
            Functions funCtrl = new Functions();
            // Applies the reflex actions returned for the current patient, visit and sample. Tests
            // not in dtTests have no grid cell, so they are tracked only through m_ReflexActions
            // and the sample's orders.
            List<Functions.Actions> actionList = funCtrl.selectReflex(thisPatient, thisVisit, thisSample, null, out hasClotted, true);

            foreach (var action in actionList)
            {
                DataRow[] foundRow = dtTests.Select(String.Format("ts_id={0}", action.testid));
                if (action.action == Functions.eActions.Add)
                {
                    if (foundRow.Length == 0)
                    {
                        // An off-grid test is recorded and ordered only once per ts_id.
                        if (m_ReflexActions.Find(r => r.ts_id == action.testid) == null)
                        {
                            // Add test and indicate that it was added
                            m_ReflexActions.Add(new ReflexActions{ts_id = action.testid, ts_code = string.Empty, added = true});
                            ph.addSampleOrder(thisSample, action.testid);
                        }
                    }
                    else
                    {
                        int nIndex = dtTests.Rows.IndexOf(foundRow[0]); 
                        int nCol = (nIndex / (fg_Request.Rows.Count - 1)) + 1;
                        int nRow = nIndex - (nCol - 1) * (fg_Request.Rows.Count - 1) + 1;

                        // A grid test already selected by the user is not recorded as a reflex
                        // addition.
                        if (!dtTests.Rows[nIndex]["Selected"].Equals(true))
                        {
                            // Add test and indicate that it was added
                            m_ReflexActions.Add(new ReflexActions { ts_id = action.testid, ts_code = DataRowExtensions.ToDbString(foundRow[0], "ts_code"), added = true });
                            ph.addSampleOrder(thisSample, action.testid);
                            fg_Request.SetCellStyle(nRow, nCol, csSelected);
                            dtTests.Rows[nIndex]["Selected"] = true;
                            addICD(nIndex);
                        }
                    }
                }
                else if (action.action == Functions.eActions.Remove)
                {
                    // An off-grid test is removed only if it was recorded as a reflex addition,
                    // and its added flag is cleared only when the removal succeeds.
                    if (foundRow.Length == 0)
                    {
                        ReflexActions actions = m_ReflexActions.Find(r => r.ts_id == action.testid);
                        if (actions != null)
                        {
                            if (ph.removeSampleOrder(thisSample, action.testid))
                            {
                                actions.added = false;
                            }
                        }
                    }
                    else
                    {
                        int nIndex = dtTests.Rows.IndexOf(foundRow[0]);
                        int nCol = (nIndex / (fg_Request.Rows.Count - 1)) + 1;
                        int nRow = nIndex - (nCol - 1) * (fg_Request.Rows.Count - 1) + 1;

                        // A grid test is cleared from the grid only after removeSampleOrder
                        // succeeds; if the removal fails, its cell and flag stay selected.
                        if (!dtTests.Rows[nIndex]["Selected"].Equals(false))
                        {
                            if (ph.removeSampleOrder(thisSample, action.testid))
                            {
                                ReflexActions actions = m_ReflexActions.Find(r => r.ts_id == action.testid);
                                if (actions != null)
                                    actions.added = false;
                                fg_Request.SetCellStyle(nRow, nCol, csNotSelected);
                                dtTests.Rows[nIndex]["Selected"] = false;
                                removeICD(nIndex);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks the sample's existing orders in the test grid without creating orders, since they
        /// already belong to localSample. Orders with status "D" and tests absent from dtTests are
        /// skipped.
        /// </summary>
        private void populateRequests(Sample localSample)
        {
            repeatOff();
            foreach (Order order in localSample.orders)
            {
                if (order.o_status.Get() == "D")
                    continue;
                DataRow[] drFound = dtTests.Select(String.Format("ts_id = {0}", order.o_testid.Get()));
                if (drFound.Length == 0)
                    continue;
                drFound[0]["Selected"] = true;
                // New is set to false here so loaded orders are distinguished from those picked
                // during this session.
                drFound[0]["New"] = false;
                int idx = dtTests.Rows.IndexOf(drFound[0]);
                int visual_col = idx / (fg_Request.Rows.Count - 1); // 53  / 16 = 3
                int visual_row;
                // The zero-column branch gives the same result as the general formula, idx + 1.
                if (visual_col == 0)
                {
                    visual_row = idx + 1;
                }
                else
                {   
                    visual_row = idx - visual_col * (fg_Request.Rows.Count - 1) + 1;
                }
                fg_Request.SetCellStyle(visual_row, visual_col + 1, csSelected);
                addICD(idx);
                // The order's ICD codes are passed with their position 0, 1, 2… as the second
                // argument of addICDCode.
                int icodeCtr = 0;
                foreach (ICD icode in order.ICDlist)
                {
                    this.addICDCode(icode.icd_code.Get(), icodeCtr);
                    icodeCtr++;
                }
            }
            fg_Request.Refresh();
        }
    }
}
