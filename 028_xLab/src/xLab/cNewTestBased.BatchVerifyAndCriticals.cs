/*
 * Runs batch verification over the sample list grid fg_SampleList, records critical results for
 * calling, and finds containers in the grid. Batch verify reads the allowed composite statuses
 * from a facility parameter. For each grid row it locks the cup with SelectCup and checks it
 * against m_CupList for outside changes or reruns. It then marks the unverified results "V",
 * copies that into m_SampleDto, saves it with SampleModel.UpdateSample, and calls UnLockSample.
 * Progress goes to rtb_BatchProgress while the grid is hidden, until btn_BatchOk_Click restores
 * and reloads it. The container box highlights the row it finds and keeps its index in
 * m_fgLocation, where -1 means no highlight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    public partial class cTestBased
    {
        private void btn_BatchVerify_Click(object sender, EventArgs e)
        {
            // The allowed statuses are a '|' separated string, so "Results In|Abnormals" gives two
            // entries. Empty segments are dropped, so an empty or missing value gives an empty
            // list.
            var batchValdidateParams = ParamSysModel.FromType("batchValidate_params", QSCommonEnv.Facility);
            var validateableStatuses = batchValdidateParams.ParamString("batchValidate_params", "");
            var validSatusesList = validateableStatuses.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Currently, nothing can be batch verified.
            if (validSatusesList.Count == 0)
            {
                MessageBox.Show("No items have permission to be batch accepted");
                return;
            }

            var deviceType = new List<string>();
            var deviceString = string.Empty;
            // First pass only builds the warning text; it changes nothing. Row 0 is the header row
            // and is skipped here and in every later grid loop.
            foreach (C1.Win.C1FlexGrid.Row row in fg_SampleList.Rows)
            {
                if (row.Index == 0)
                    continue;
                //check for rstatus
                var rstatus = fg_SampleList.Rows[row.Index]["ResComposit"].OtoString();
                // The second check keeps each disallowed status in the warning only once.
                if (!validSatusesList.Contains(rstatus) && !deviceType.Contains(rstatus))
                {
                    // "No Result" rows are left out of the warning but, unless listed as allowed,
                    // are still skipped and logged in the second pass.
                    if (rstatus != "No Result")
                        deviceType.Add(rstatus);
                }
            }

            if (deviceType.Count > 0)
            {
                deviceString = string.Join(",", deviceType.ToArray());

                var dr = MessageBox.Show("Your Cup List contains a Statuses of '" + deviceString + "' that does do have permission to be Batch Validated.\r\n" +
                                "if you continue (Click OK), cups will be skipped whose Composite Status do not have permission to Batch Validated.","Warning", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.Cancel)
                    return;
            }

            // The grid is hidden until btn_BatchOk_Click shows it again and reloads it through
            // getCups.
            fg_SampleList.Visible = false;
            rtb_BatchProgress.Clear();
            AddRtb("Beginning batch Verify", false);

            gb_BatchProgress.Visible = true;

            foreach (C1.Win.C1FlexGrid.Row row in fg_SampleList.Rows)
            {
                if (row.Index == 0)
                    continue;

                //check for rstatus
                var rstatus = fg_SampleList.Rows[row.Index]["ResComposit"].OtoString();
                // Disallowed rows are skipped before any lock is taken, so no unlock is needed on
                // this path.
                if (!validSatusesList.Contains(rstatus))
                {
                    var skipped = "Skipped: " + fg_SampleList.Rows[row.Index]["Container ID"].OtoString() + ". " + rstatus + " not allowed for Batch Verify";
                    AddRtb(skipped, true);
                    continue;
                }

                // From here on, every path that leaves the row calls UnLockSample, so a cup locked
                // by SelectCup is never left locked.
                if (!SelectCup(row.Index))
                {
                    var skippedCup = "Skipped: " + fg_SampleList.Rows[row.Index]["Container ID"].OtoString() + ". Unable to lock sample";
                    AddRtb(skippedCup, true);
                    continue;
                }
                // OldCupDto keeps the cup object as it is before the lookup below. m_CurrentCupDto
                // is then replaced by the entry in m_CupList with the same cup_idx.
                var OldCupDto = m_CurrentCupDto;
                m_CurrentCupDto = m_CupList.Find(c => c.cup_idx == m_CurrentCupDto.cup_idx);
                var oldResultCompositStatus = CupModel.CupResultCompositStatus(m_CurrentCupDto);
                var newResultCompositStatus = CupModel.CupResultCompositStatus(OldCupDto);
                var fine = true;
                // Each per-result composite status of OldCupDto must have a matching cr_rsid in
                // the m_CupList entry with the same status, and neither may be "R". A missing
                // match stops the row without a log line. A status mismatch is reported as a
                // change by another user before the rerun check is reached.
                foreach (var itm in newResultCompositStatus)
                {
                    var otherItm = oldResultCompositStatus.Find(cr => cr.cr_rsid == itm.cr_rsid);
                    if (otherItm == null)
                    {
                        fine = false;
                        break;
                        //not found;
                    }
                    if (itm.CompositStatus != otherItm.CompositStatus)
                    {
                        fine = false;
                        AddRtb("Skipped: " + m_CurrentCupDto.cup_id + " was changed by another user.", true);
                        break;
                    }
                    if (itm.CompositStatus == "R" || otherItm.CompositStatus == "R")
                    {
                        fine = false;
                        AddRtb("Skipped: " + m_CurrentCupDto.cup_id + " has reruns, cannot batch validate.  Skipped", true);
                        break;
                    }
                }

                if (!fine)
                {
                    UnLockSample();
                    continue;
                }

                // dsResultsSetup fills dsResults.Tables["results"] for the given cup. It runs once
                // per cup, and the table is copied each time because the next call refills the
                // same table.
                if (!dsResultsSetup(m_CurrentCupDto))
                {
                    UnLockSample();
                    continue;
                }

                var dtPreLocked = dsResults.Tables["results"].Copy();

                if (!dsResultsSetup(OldCupDto))
                {
                    UnLockSample();
                    continue;
                }

                var dt = dsResults.Tables["results"].Copy();

                // Results already "D" or "V" are left alone. Every other row gets its Validate,
                // VChanged and RChanged flags set and is moved to "V". The grid row is flagged
                // batch_verified as soon as one result changes.
                foreach (DataRow row1 in dt.Rows)
                {
                    if (row1["r_status"].ToString() == "D")
                        continue;
                    if (row1["r_status"].ToString() == "V")
                        continue;
                    row1["Validate"] = true;
                    row1["VChanged"] = true;
                    row1["RChanged"] = true;
                    row1["cr_rstatus"] = "V";
                    row1["r_status"] = "V";
                    cupResultsChanged = true;
                    fg_SampleList.Rows[row.Index]["batch_verified"] = true;
                }


                var query = from row1 in dt.AsEnumerable()
                            where row1.Field<bool>("RChanged")
                            select row1;
                // A cup whose results were all "D" or "V" has nothing to save and is only
                // unlocked.
                if (!query.Any())
                {
                    UnLockSample();
                    continue;
                }
                var vdt = query.CopyToDataTable();
                AddRtb("Validating cup " + m_CurrentCupDto.cup_id, false);
                //now set the individual results
                var clist = m_SampleDto.cuplist.FindAll(c => c.cup_idx != m_CurrentCupDto.cup_idx);
                if (clist.Count > 0)
                {
                    foreach (var srcup in clist)
                    {
                        foreach (DataRow dr in vdt.Rows)
                        {
                            var cr = srcup.crlist.Find(crr => crr.cr_rsid == dr.ToInt("cr_rsid", true));
                            if (cr != null)
                                cr.Status = eStatus.Unknown;
                        }
                        if (srcup.crlist.Find(crr => crr.Status != eStatus.Unknown) == null)
                            srcup.Status = eStatus.Unknown;
                    }
                }
                // A sample result is set to "V" and eStatus.Validate only when the row's cr_idx is
                // found in the current cup. It is then matched by r_id against the row's cr_rid.
                foreach (DataRow dr in vdt.Rows)
                {
                    var cr = m_CurrentCupDto.crlist.Find(crr => crr.cr_idx == dr.ToInt("cr_idx", true));
                    if (cr == null)
                        continue;
                    var sr = m_SampleDto.resultList.Find(srr => srr.r_id == dr.ToInt("cr_rid", true));
                    if (sr != null)
                    {
                        sr.r_status = "V";
                        sr.Status = eStatus.Validate;
                    }
                }
                //set the cup back to a changed status
                m_CurrentCupDto.Status = eStatus.Unknown;
                // The cup with the same cup_idx is taken out of the sample's cup list and the
                // current cup object is added at the end. If none is found, Remove does nothing
                // and the cup is still added.
                var ndt = m_SampleDto.cuplist.Find(c => c.cup_idx == m_CurrentCupDto.cup_idx);
                m_SampleDto.cuplist.Remove(ndt);
                m_SampleDto.cuplist.Add(m_CurrentCupDto);
                SampleModel.UpdateSample(m_SampleDto, QSCommonEnv.Facility, true, false);

                UnLockSample();
            }
        }

        /// <summary>
        /// Closes the progress panel and reloads the grid so the rows show the saved statuses.
        /// </summary>
        private void btn_BatchOk_Click(object sender, EventArgs e)
        {
            gb_BatchProgress.Visible = false;
            rtb_BatchProgress.Clear();
            fg_SampleList.Visible = true;
            getCups();
        }

        /// <summary>
        /// After a sort, each data row's composite-status cell gets its style from that row's
        /// current value. A value not listed in the switch keeps whatever style the cell already
        /// had.
        /// </summary>
        private void fg_SampleList_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
            // get column index for composite result
            var col_index = fg_SampleList.Cols.IndexOf("resComposit");

            // go through all rows and set style for the column based on result status
            foreach (C1.Win.C1FlexGrid.Row row in fg_SampleList.Rows)
            {
                if (row.Index == 0)
                    continue;
                //skip header

                switch (fg_SampleList.Rows[row.Index]["ResComposit"].OtoString())
                {
                    case "No Result":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csNormal);
                        break;
                    case "Results In":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csResultsIn);
                        break;
                    case "Abnormals":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csAbnormal);
                        break;
                    case "Criticals":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csCritical);
                        break;
                    case "Instrument Error":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csInstError);
                        break;
                    case "Verified":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csVerified);
                        break;
                    case "Unmatched":
                        fg_SampleList.SetCellStyle(row.Index, col_index, csUnmatched);
                        break;
                }
            }
        }

        private void GoToContainer()
        {
            if (string.IsNullOrWhiteSpace(tb_Container.Text))
                return;
            // Searches the "Container ID" column from row 1 down. A result below 1 means no data
            // row matched, so focus returns to the box for another entry.
            var location = fg_SampleList.FindRow(tb_Container.Text, 1, fg_SampleList.Cols.IndexOf("Container ID"), true);
            if (location < 1)
            {
                tb_Container.Focus();
                return;
            }
            // Only one row is highlighted at a time: the earlier row goes back to csNormal before
            // the new one gets csLocation.
            if (m_fgLocation > 0)
                fg_SampleList.Rows[m_fgLocation].Style = csNormal;
            m_fgLocation = location;
            fg_SampleList.Select(location, fg_SampleList.Cols.IndexOf("Container ID"));
            fg_SampleList.Rows[location].Style = csLocation;
        }

        private void tb_Container_Enter(object sender, EventArgs e)
        {
            // Entering the box clears the old text and highlight. Setting m_fgLocation to -1 marks
            // that no row is highlighted.
            tb_Container.Text = string.Empty;
            if (m_fgLocation > 0)
                fg_SampleList.Rows[m_fgLocation].Style = csNormal;
            m_fgLocation = -1;
        }

        private void tb_Container_Leave(object sender, EventArgs e)
        {
            GoToContainer();
        }

        private void tb_Container_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab are swallowed and replaced by a sent Tab. That moves focus away and
            // fires tb_Container_Leave, which runs the search.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                e.SuppressKeyPress = true;
                SendKeys.Send("{TAB}");
            }
        }

        private void btn_CallCriticals_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every click from the sample's results. A result counts as
            // critical only when it is validated in memory with r_status "V" and flagged "CH" or
            // "CL".
            m_Criticals.Clear();
            //look for criticals
            foreach (var drDto in m_SampleDto.resultList)
            {
                if (drDto.Status == eStatus.Validate && drDto.r_status == "V")
                {
                    if (drDto.r_refflag == "CH" || drDto.r_refflag == "CL")
                    {
                        m_Criticals.Add(drDto);
                    }
                }
            }
            CriticalCallDto cridto = null;
            if (m_Criticals.Count > 0)
            {
                //check for this container in the db already
                cridto = CriticalCallModel.ReadBySidContainer(m_SampleDto.s_id, m_CurrentCupDto.cup_containerid, m_PatientDto.pt_facility);
                if (cridto == null)
                {
                    cridto = new CriticalCallDto
                    {
                        containerid = m_CurrentCupDto.cup_containerid,
                        sid = m_SampleDto.s_id,
                        mrn = m_PatientDto.pt_mrn,
                        facility = m_PatientDto.pt_facility,
                        reflocation = m_SampleDto.s_orderlocation
                    };
                }

                foreach (var itm in m_Criticals)
                {
                    var info = ResultInfo.returnDisplayableResult(itm.r_rsid, itm.r_raw, itm.r_refflag, QSCommonEnv.Facility, m_deviceid);
                    // Results are matched by name. A name already on the call keeps its stored
                    // value and flag, so only new critical results are added.
                    var cres = cridto.results.Find(r => r.r_name == itm.rs_name);
                    if (cres == null)
                    {
                        var res = new CriticalResultsDto
                        {
                            r_name = itm.rs_name,
                            r_value = info.sResult,
                            r_flag = itm.r_refflag
                        };
                        cridto.results.Add(res);
                    }
                }
                // The call is saved whether or not a notification location exists. The dialog
                // opens only when CriticalNotificationModel finds an entry for the sample's order
                // location and the patient's facility.
                CriticalCallModel.InsertOrUpdate(cridto);
                var myLocation = CriticalNotificationModel.ReadByLocation(cridto.reflocation, m_PatientDto.pt_facility);
                if (myLocation != null)
                {
                    dCallCriticals dc = new dCallCriticals(cridto);
                    dc.ShowDialog();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer component container is disposed only on an explicit dispose, not when
            // finalizing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
