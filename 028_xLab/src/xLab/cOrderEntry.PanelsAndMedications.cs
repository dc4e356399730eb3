/*
 * Fills the order-entry control's grids and fields from the current sample in m_Sample, and keeps
 * panel selection in step with m_Sample.panels and the test selection. Which panel rows are
 * selected is held only in each row's style and read back through StyleDisplay.Name == "Selected".
 * Clicking a panel row toggles it. On select it adds a SamplePanelDto and its tests. On deselect
 * it removes an unsaved entry or flags a saved one Deleted, then drops tests no other live panel
 * needs. A panel can be selected only when each of its tests is found in the lab, micro or
 * send-out order lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xWidgets;
using xWidgets.Types;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;

namespace xLab
{
  public partial class cOrderEntry : UserControl, IControlInit
  {
    /// <summary>
    /// Rebuilds the containers grid with one row per entry in m_Sample.containerList, under 11
    /// named columns.
    /// </summary>
    private void PopulateFgContainers()
    {
      // Setting the count to 1 drops every data row but keeps header row 0, so repeated calls
      // don't append duplicates.
      fg_Containers.Rows.Count = 1;
      fg_Containers.Cols.Count = 11;
      fg_Containers.Cols[0].Name = "object";
      fg_Containers.Cols[1].Name = "contid";
      fg_Containers.Cols[2].Name = "name";
      fg_Containers.Cols[3].Name = "dtordered";
      fg_Containers.Cols[4].Name = "dtcollected";
      fg_Containers.Cols[5].Name = "dtreceived";
      fg_Containers.Cols[6].Name = "dtverified";
      fg_Containers.Cols[7].Name = "dtstored";
      fg_Containers.Cols[8].Name = "freezer";
      fg_Containers.Cols[9].Name = "rack";
      fg_Containers.Cols[10].Name = "position";
      fg_Containers.Rows[0][1] = "Container ID";
      fg_Containers.Rows[0][2] = "Container";
      fg_Containers.Rows[0][3] = "Ordered On";
      fg_Containers.Rows[0][4] = "Collected On";
      fg_Containers.Rows[0][5] = "Received On";
      fg_Containers.Rows[0][6] = "Verified On";
      fg_Containers.Rows[0][7] = "Stored On";
      fg_Containers.Rows[0][8] = "Freezer";
      fg_Containers.Rows[0][9] = "Rack";
      fg_Containers.Rows[0][10] = "Position";

      foreach (SampleContainerDto container in m_Sample.containerList)
      {
        fg_Containers.Rows.Add();
        // The DTO itself goes in column 0, hidden below, so a row can be mapped back to its
        // container object.
        fg_Containers.Rows[fg_Containers.Rows.Count - 1][0] = container;
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["contid"] = container.cont_id;
        // When no container definition is found the name cell stays empty rather than failing.
        ContainerDto lContainer = ContainerModel.FromId(container.cont_contid);
        if (lContainer != null)
        {
          fg_Containers.Rows[fg_Containers.Rows.Count - 1]["name"] = lContainer.Name;
        }

        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["dtordered"] = container.cont_dtordered.ToDateTime(QSCommonEnv.DateTimeFormat);
        // DateTime.MinValue marks a step not yet done and shows as an empty cell instead of a
        // formatted minimum date; the ordered date above is always formatted.
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["dtcollected"] = container.cont_dtcollected == DateTime.MinValue ? "" : container.cont_dtcollected.ToDateTime(QSCommonEnv.DateTimeFormat);
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["dtreceived"] = container.cont_dtreceived == DateTime.MinValue ? "" : container.cont_dtreceived.ToDateTime(QSCommonEnv.DateTimeFormat);
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["dtverified"] = container.cont_dtverified == DateTime.MinValue ? "" : container.cont_dtverified.ToDateTime(QSCommonEnv.DateTimeFormat);
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["dtstored"] = container.cont_dtstored == DateTime.MinValue ? "" : container.cont_dtstored.ToDateTime(QSCommonEnv.DateTimeFormat);
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["freezer"] = container.cont_freezer;
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["rack"] = container.cont_rack;
        fg_Containers.Rows[fg_Containers.Rows.Count - 1]["position"] = container.cont_rackposition;
      }

      // Column 0 is hidden only after filling, and AutoSizeCols then fits the visible columns to
      // their content.
      fg_Containers.Cols[0].Visible = false;
      fg_Containers.AutoSizeCols();
      fg_Containers.Visible = true;
    }

    /// <summary>
    /// Writes sample fields into the header controls while sampleInitialize is true, clearing it at
    /// the end. Ordered-by, collected flag, collected-by, received-by, location, physician and
    /// comments are read from m_Sample, the rest from localSample.
    /// </summary>
    private void populateSample(SampleDto localSample)
    {
      sampleInitialize = true;

      tb_LabNo.Text = localSample.s_accno;
      tb_dtcreate.Text = dth.convertdbDate2str(localSample.s_dtcreate);
      ckb_Fasting.Checked = localSample.s_fasting;
      tb_FastingHrs.Text = localSample.s_fastinghrs.ToString();
      tb_Volume.Text = localSample.s_vol.ToString();
      // A null unit clears the selection with index -1 instead of assigning null to SelectedValue.
      if (localSample.s_volunit == null)
      {
        mcb_VolumeUnits.SelectedIndex = -1;
      }
      else
      {
        mcb_VolumeUnits.SelectedValue = localSample.s_volunit;
      }

      // One stored timestamp is split into a date box and a time box using the same format.
      dtb_Ordered.Text = localSample.s_dtordered.ToDate(QSCommonEnv.DateTimeFormat);
      ttb_Ordered.Text = localSample.s_dtordered.ToTime(QSCommonEnv.DateTimeFormat);
      cbexg_OrderedBy.Set(m_Sample.s_byordered, eBsAdditions.Undefined);

      // For a new sample the collected checkbox is left as it already is.
      if (m_Sample.Status != eStatus.New)
      {
        ckb_Collected.Checked = m_Sample.s_collected;
      }
      dtb_Collected.Text = localSample.s_dtcollected.ToDate(QSCommonEnv.DateTimeFormat);
      ttb_Collected.Text = localSample.s_dtcollected.ToTime(QSCommonEnv.DateTimeFormat);
      cbexg_CollectedBy.Set(m_Sample.s_bycollected, eBsAdditions.Undefined);

      dtb_Received.Text = localSample.s_dtreceived.ToDate(QSCommonEnv.DateTimeFormat);
      ttb_Received.Text = localSample.s_dtreceived.ToTime(QSCommonEnv.DateTimeFormat);
      cbexg_ReceivedBy.Set(m_Sample.s_byreceived, eBsAdditions.Undefined);

      lcb_Oloc.Set(m_Sample.s_orderlocation, eBsAdditions.Undefined);
      pcb_Odoc.Set(m_Sample.s_orderphysician, eBsAdditions.Undefined);
      rtb_SampleComments.Text = m_Sample.s_comments;
      updateLbMedications();
      // Without a reference lab, m_ReferenceLab and gcb_ReferenceLab keep whatever they held
      // before.
      if (localSample.s_referencelab != null)
      {
        m_ReferenceLab = ReferenceLabModel.FromId(localSample.s_referencelab);
        gcb_ReferenceLab.Set(m_ReferenceLab.ref_idx, eBsAdditions.Undefined);
      }
      sampleInitialize = false;
    }

    /// <summary>
    /// Resets the medications grid to its header row with three columns. Column 0 carries the
    /// medication id and has no caption, and the last-taken column is edited through an ageTextBox.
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
      fg_Meds.Cols[2].Editor = new ageTextBox.ageTextBox();
      fg_Meds.AutoSizeCols();
    }

    /// <summary>
    /// Rebuilds the medications grid from m_Sample.SampleMedications. Deleted entries stay listed
    /// but their medication cell gets csMedDeleted instead of csMedNotSelected.
    /// </summary>
    private void updateLbMedications()
    {
      initFGMedications();
      foreach (SampleMedicationsDto smd in m_Sample.SampleMedications)
      {
        string LastTaken = string.Empty;
        // Missing hours show as "Not Defined"; otherwise the hour count is turned into age text by
        // ToAge(false).
        if (!smd.sd_hrs.HasValue)
        {
          LastTaken = "Not Defined";
        }
        else
        {
          LastTaken = smd.sd_hrs.ToAge(false);
        }
        fg_Meds.Rows.Add();
        fg_Meds.Rows[fg_Meds.Rows.Count - 1]["pmed_idx"] = smd.sd_mid;
        fg_Meds.Rows[fg_Meds.Rows.Count - 1]["Medication"] = smd.pmed_name;
        fg_Meds.Rows[fg_Meds.Rows.Count - 1]["LastTaken"] = LastTaken;
        if (smd.Status == eStatus.Deleted)
        {
          fg_Meds.SetCellStyle(fg_Meds.Rows.Count - 1, fg_Meds.Cols.IndexOf("Medication"), csMedDeleted);
        }
        else
        {
          fg_Meds.SetCellStyle(fg_Meds.Rows.Count - 1, fg_Meds.Cols.IndexOf("Medication"), csMedNotSelected);
        }
      }
    }

    /// <summary>
    /// Marks every panel row, header included, as not selected by giving it the cspNotSelected
    /// style.
    /// </summary>
    private void initializePanelSelection()
    {
      foreach (Row lrow in fg_Panels.Rows)
      {
        lrow.Style = cspNotSelected;
      }
    }

    /// <summary>
    /// Toggles a panel on mouse-up. Clicks on header row 0, column 0 or outside the cells are
    /// ignored, since MouseRow and MouseCol then fall outside 1..Count-1.
    /// </summary>
    private void fg_Panels_MouseUp(object sender, MouseEventArgs e)
    {
      int nRow = this.fg_Panels.MouseRow;
      int nCol = this.fg_Panels.MouseCol;
      if (nRow < 1 || nCol < 1 || nRow > this.fg_Panels.Rows.Count - 1 || nCol > this.fg_Panels.Cols.Count - 1)
      {
        return;
      }

      PanelDto thisPanel = PanelModel.FromId(Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]), QSCommonEnv.Facility);
      Row thisRow = fg_Panels.Rows[nRow];
      if (thisRow.StyleDisplay.Name == "Selected")
      {
        // Deselect path: the sample's entry for this panel id is looked up by xpan_id.
        SamplePanelDto thisSPan = m_Sample.panels.Find(p => p.xpan_id == Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]));
        if (thisSPan.Status == eStatus.New)
        {
          //not saved types can be deleted
          m_Sample.panels.Remove(thisSPan);
        }
        else
        {
          thisSPan.Status = eStatus.Deleted;
        }
        // Runs after this panel's entry was removed or flagged Deleted, so isTestUsed no longer
        // counts it. A test is deselected only when no other live panel still includes it.
        foreach (PanelTestDto thisTest in thisPanel.testlist)
        {
          //remove the individual tests as well
          if (!isTestUsed(Convert.ToInt32(thisTest.ts_id)))
          {
            deselectTest(Convert.ToInt32(thisTest.ts_id));
          }
        }
        thisRow.Style = cspNotSelected;
      }
      else
      {
        SamplePanelDto thisSPan = m_Sample.panels.Find(p => p.xpan_id == Convert.ToInt32(fg_Panels.Rows[nRow]["pan_id"]));
        //check to to see if all panel test are assigned to an assay in the worklist if not remove panel from selected panels
        if (!allTestsOnWorklist(thisPanel))
        {
          MessageBox.Show(string.Format("One or more Tests in {0} are not assigned to a Worklist, you cannot select {0}", thisPanel.pan_name), "Warning", MessageBoxButtons.OK);
          return;
        }

        foreach (PanelTestDto thisTest in thisPanel.testlist)
        {
          // On the first test that selectTest rejects, the method returns. Tests selected before
          // it stay selected, but no panel entry is added and the row style is unchanged.
          if (!selectTest(Convert.ToInt32(thisTest.ts_id)))
          {
            return; // somthing wrong with this test not assigned some how to worklist not all else engine will crash
          }
        }

        // With no entry yet, a new one is linked to the panel and to the sample's s_id and
        // appended to m_Sample.panels.
        if (thisSPan == null)
        {
          thisSPan = new SamplePanelDto
          {
            xpan_id = thisPanel.pan_id,
            xpan_sid = m_Sample.s_id,
            panel = thisPanel
          };
          m_Sample.panels.Add(thisSPan);
        }
        // A saved entry flagged Deleted earlier is revived by setting ForceUpdate instead of
        // creating a second entry.
        if (thisSPan != null && thisSPan.Status == eStatus.Deleted)//you can force it to be updated
        {
          thisSPan.Status = eStatus.ForceUpdate;
        }

        thisRow.Style = cspSelected;
      }
    }

    /// <summary>
    /// Clears all panel styles, then selects each row whose column 1 matches an entry's xpan_id,
    /// searching from row 1. Entries are marked whatever their Status, and ids not found (FindRow
    /// below 1) are skipped.
    /// </summary>
    private void populatePanels(SampleDto thisSample)
    {
      initializePanelSelection();
      foreach (SamplePanelDto thisPanel in thisSample.panels)
      {
        int thisRowId = fg_Panels.FindRow(thisPanel.xpan_id, 1, 1, true);
        if (thisRowId > 0)
        {
          Row thisRow = fg_Panels.Rows[thisRowId];
          thisRow.Style = cspSelected;
        }
      }
    }

    /// <summary>
    /// Joins the copy-to physicians' full names with semicolons, so two physicians named X and Y
    /// give "X;Y". An empty list leaves the box empty.
    /// </summary>
    private void populateCopyTo(SampleDto thisSample)
    {
      tb_CopyTo.Text = string.Empty;
      foreach (PhysicianDto thisPhysician in thisSample.copyTo)
      {
        if (tb_CopyTo.Text == string.Empty)
        {
          tb_CopyTo.Text = thisPhysician.fullName;
        }
        else
        {
          tb_CopyTo.Text = string.Format("{0};{1}", tb_CopyTo.Text, thisPhysician.fullName);
        }
      }
    }

    /// <summary>
    /// Walks every selected panel row and deselects each panel whose test list does not contain
    /// testId; panels that contain it stay selected. Entries are dropped the same way a click does
    /// it. The row style is reset only when a matching entry exists in m_Sample.panels.
    /// </summary>
    private void checkPanelTests(int testId)
    {
      bool deselect;
      foreach (Row thisRow in fg_Panels.Rows)
      {
        deselect = true;
        if (thisRow.StyleDisplay.Name == "Selected")
        {
          PanelDto thisPanel = PanelModel.FromId(Convert.ToInt32(thisRow["pan_id"]), QSCommonEnv.Facility);
          foreach (PanelTestDto thisTest in thisPanel.testlist)
          {
            if (thisTest.ts_id == testId)
            {
              deselect = false;
              break;
            }
          }
          if (deselect)
          {
            SamplePanelDto thisSPan = m_Sample.panels.Find(p => p.xpan_id == Convert.ToInt32(thisRow["pan_id"]));
            if (thisSPan != null)
            {
              if (thisSPan.Status == eStatus.New)
              {
                //not saved types can be deleted
                m_Sample.panels.Remove(thisSPan);
              }
              else
              {
                thisSPan.Status = eStatus.Deleted;
              }
              thisRow.Style = cspNotSelected;
            }
          }
        }
      }
    }

    /// <summary>
    /// True when any panel entry not flagged Deleted includes the test. Each entry's definition is
    /// fetched again through PanelModel.FromId.
    /// </summary>
    private bool isTestUsed(int testid)
    {
      foreach (SamplePanelDto thisSPan in m_Sample.panels)
      {
        if (thisSPan.Status != eStatus.Deleted)
        {
          PanelDto thisPanel = PanelModel.FromId(Convert.ToInt32(thisSPan.xpan_id), QSCommonEnv.Facility);
          foreach (PanelTestDto thisTest in thisPanel.testlist)
          {
            if (thisTest.ts_id == testid)
            {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Each test in the panel must match an order by TestId in m_LabOrders, then m_MicroOrders,
    /// then m_SendOutOrders. The first test found in none of them returns false, and a panel with
    /// no tests returns true.
    /// </summary>
    private bool allTestsOnWorklist(PanelDto thisPanel)
    {
      foreach (PanelTestDto thistest in thisPanel.testlist)
      {
        LabOrder order = m_LabOrders.Find(t => t.TestId==thistest.ts_id);
        if (order == null)
        {
          order = m_MicroOrders.Find(t => t.TestId == thistest.ts_id);
          if (order == null)
          {
            order = m_SendOutOrders.Find(t => t.TestId == thistest.ts_id);
          }
        }
        if (order == null)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Picks the order list by the grid's control name and clears Selected on every order in it. An
    /// unknown name leaves the empty new list, so nothing changes.
    /// </summary>
    private void ResetSelected(C1FlexGrid fg_)
    {
      List<LabOrder> orders = new List<LabOrder>();
      switch (fg_.Name)
      {
        case "fg_LabRequest":
          orders = m_LabOrders;
          break;
        case "fg_MicroRequest":
          orders = m_MicroOrders;
          break;
        case "fg_SendOutRequest":
          orders = m_SendOutOrders;
          break;
        default:
          break;
      }

      foreach (LabOrder lo in orders)
      {
        lo.Selected = false;
      }
    }

    private void ClearTestSelections(C1FlexGrid fg_)
    {
      ResetSelected(fg_);
      // Data rows only, starting after header row 0; the first seven columns get csNotSelected, so
      // the grid needs at least seven columns.
      for (int i=1; i<fg_.Rows.Count; i++)
      {
        for (int j=0; j<7; j++)
        {
          fg_.SetCellStyle(i, j, csNotSelected);
        }
      }
    }
  }
}
