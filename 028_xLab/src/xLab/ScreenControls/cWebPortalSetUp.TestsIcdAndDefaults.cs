/*
 * Fills the client tabs of the portal setup control and reacts to them: the grid of tests a client
 * may request, the ICD codes moved from an offered list into the client's list, the table of
 * required fields and their defaults, and the host attribute controls. It shares class state with
 * the save path: m_CurrentCompendium, m_currentPortalClient, currentxPortalHost, dtDefault and
 * filterICD9, with currentClientRow -1 marking a new client. SaveClient later reads fg_ICDTo from
 * row 1 by its Code and Description columns, and reads dtDefault rows by the column names and
 * types made here, so the setup methods must run before a save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using xLab.Common;
using static xLab.Common.HostParametersDto;

namespace xLab.ScreenControls
{
    /// <summary>
    /// The client tabs' grids: the tests a client may request (fg_Request), its ICD codes
    /// (fg_icd to fg_ICDTo), its required fields and their defaults (fg_Required), and the
    /// attributes of its host.
    /// </summary>
    public partial class cWebPortalSetUp
    {
        #region requestor default
        /// <summary>A new client starts with an empty slot per cell; a stored one shows its compendium.</summary>
        private void setUpFgTests()
        {
            // A new client gets a fresh request grid. A stored client's compendium list is used
            // directly, so m_CurrentCompendium and the client's Compendium are then one object,
            // and edits through either show in both.
            if (currentClientRow == -1)
                initFgRequest();
            else
                m_CurrentCompendium = m_currentPortalClient.Compendium;
            PopulateTestRequests(m_CurrentCompendium);
        }

        /// <summary>Each placed test shows at the cell its order names (order -1 or no test: not shown).</summary>
        private void PopulateTestRequests(List<PortalCompendiumDto> compendium_)
        {
            // The grid is cleared first, so a test removed from the list does not stay on screen.
            ClearFgRequest();
            foreach (PortalCompendiumDto comp in compendium_)
            {
                // An order below zero or a testid of -1 is an empty slot, and it is skipped before
                // CompendiumOrderToRowCol ever sees it.
                if (comp.order < 0 || comp.testid == -1)
                    continue;
                CompendiumOrderToRowCol(comp.order, out int row, out int col);
                // The first grid row and column are skipped by the +1 offsets, and the grid grows
                // just enough for row + 1 to exist. For example, row 4 with 3 grid rows sets the
                // count to 6 and writes cell [5, col + 1].
                if (row + 1 >= fg_Request.Rows.Count)
                    fg_Request.Rows.Count = row + 2;
                fg_Request[row + 1, col + 1] = getTestCode(comp.testid);
            }
        }

        /// <summary>-1 (an empty slot) gives an empty code.</summary>
        private string getTestCode(int tsId_)
        {
            // When no test matches, including the id -1, the null-conditional and ?? give an empty
            // code instead of throwing.
            return TestModel.Persistent.Find(t => t.ts_id == tsId_)?.ts_code ?? string.Empty;
        }

        private void lb_Tests_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing changes while initialize is set or when nothing is selected.
            if (initialize || lb_Tests.SelectedValue == null)
                return;
            string code = lb_Tests.SelectedValue.ToString();
            // A test may stand only once in the compendium.
            bool chosen = m_CurrentCompendium.Exists(c => c.testid != -1 && getTestCode(c.testid) == code);
            // The warning text is set on every change but shown only for a test already chosen. In
            // that case both boxes are emptied, so no code or name is offered for placing.
            lbl_Warning.Text = code + " already selected";
            lbl_Warning.Visible = chosen;
            tb_currentTest.Text = chosen ? string.Empty : code;
            tb_TestName.Text = chosen ? string.Empty : ((DataRowView)lb_Tests.SelectedItem).Row["ts_name"].ToString();
        }
        #endregion

        #region attributes
        private void InitializeAttributes()
        {
            // All six group boxes go through initGb.
            foreach (GroupBox gb in new[] { groupBox2, groupBox3, groupBox4, groupBox6, gb_defaultParam, gb_InBound })
                initGb(gb);
        }

        /// <summary>The attribute controls mirror the bits and defaults of the client's host (none: left as they are).</summary>
        private void setUpxPortalAttributes()
        {
            // Without a host or its parameters, every control keeps its current value.
            if (currentxPortalHost?.parms == null)
                return;
            // A null attribute value counts as 0, so every box and radio button is cleared.
            int attrib = currentxPortalHost.parms.hostparmAttrib ?? 0;
            ckb_MissMatchName.Checked = (attrib & (int)eHostAttributes.IgnoreName) != 0;
            ckb_MismatchDOB.Checked = (attrib & (int)eHostAttributes.IgnoreDOB) != 0;
            ckb_MismatchLog.Checked = (attrib & (int)eHostAttributes.LogMismatch) != 0;
            ckb_LogTestCodes.Checked = (attrib & (int)eHostAttributes.HonorTestCodes) != 0;
            ckb_eAddICD.Checked = (attrib & (int)eHostAttributes.CreateICD) != 0;
            rb_CollDT.Checked = (attrib & (int)eHostAttributes.AlwaysCollect) != 0;
            rb_CollAll.Checked = (attrib & (int)eHostAttributes.CollectAll) != 0;
            rb_CollNever.Checked = (attrib & (int)eHostAttributes.CollectNever) != 0;
            ckb_Accession.Checked = (attrib & (int)eHostAttributes.GenerateAccession) != 0;
            rb_eLabelAlways.Checked = (attrib & (int)eHostAttributes.ELabelAlways) != 0;
            rb_eLabelCollected.Checked = (attrib & (int)eHostAttributes.ELabelWhenCollected) != 0;
            // This mirrors SaveClient, which sets RequireDOBVer only for index 0. A clear bit
            // selects index 1.
            cb_VerifDOB.SelectedIndex = (attrib & (int)eHostAttributes.RequireDOBVer) != 0 ? 0 : 1;
            tb_VerifLastName.Text = currentxPortalHost.parms.hostparmLastName.ToString();
            tb_VerifFirstName.Text = currentxPortalHost.parms.hostparmFirstName.ToString();
            // A missing key reads as "None" here, although SaveClient falls back to "Use Host" for
            // the date keys.
            cb_OrderDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_OrderDT", "None");
            cb_OrderBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_OrderBy", "None");
            cb_ReceivedDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_ReceivedDT", "None");
            cb_ReceivedBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_ReceivedBy", "None");
            cb_CollectedDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_CollectedDT", "None");
            cb_CollectedBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_CollectedBy", "None");
        }
        #endregion

        #region ICD
        /// <summary>The client's codes start empty and every code is offered again.</summary>
        private void setupFgTo()
        {
            // A single row empties the client's codes. The two columns are named because
            // SaveClient reads them by name.
            fg_ICDTo.Rows.Count = 1;
            fg_ICDTo.Cols.Count = 3;
            fg_ICDTo.Cols[1].Name = "Code";
            fg_ICDTo.Cols[2].Name = "Description";
            fg_ICDTo[0, 1] = "Code";
            fg_ICDTo[0, 2] = "Description";
            for (int r = 1; r < fg_icd.Rows.Count; r++)
                fg_icd.Rows[r].Visible = true;
        }

        /// <summary>The ICD codes on offer (commonxlab icd), shown through filterICD9.</summary>
        private void setupfgICD9()
        {
            // The table is rebuilt from IcdModel.Read on each call. The filter is then applied
            // through dvmICD's settings for this table.
            dtICD9 = new DataTable("ICD9");
            dtICD9.Columns.Add("Code");
            dtICD9.Columns.Add("Description");
            foreach (IcdDto icd in IcdModel.Read())
                dtICD9.Rows.Add(icd.icd_code, icd.icd_desc);
            dsICD9 = new DataSet();
            dsICD9.Tables.Add(dtICD9);
            dvmICD = new DataViewManager(dsICD9);
            showICD9();
        }

        private void showICD9()
        {
            // An empty filter shows every code.
            dvmICD.DataViewSettings[dtICD9].RowFilter = filterICD9;
            fg_icd.DataSource = dvmICD.CreateDataView(dtICD9);
            fg_icd.AutoSizeCols();
        }

        /// <summary>Codes starting with the typed text.</summary>
        private void tb_SelectICD_KeyUp(object sender, KeyEventArgs e)
        {
            // Single quotes are doubled so the typed text stays inside the LIKE literal: O'B
            // becomes Code LIKE 'O''B%'. Both filter boxes write filterICD9, so the latest key
            // press replaces the other filter instead of combining with it.
            filterICD9 = tb_SelectICD.Text == string.Empty ? string.Empty : string.Format("Code LIKE '{0}%'", tb_SelectICD.Text.Replace("'", "''"));
            showICD9();
        }

        /// <summary>Codes whose description holds the typed text.</summary>
        private void tb_IcdNameFilter_KeyUp(object sender, KeyEventArgs e)
        {
            filterICD9 = tb_IcdNameFilter.Text == string.Empty ? string.Empty : string.Format("Description LIKE '%{0}%'", tb_IcdNameFilter.Text.Replace("'", "''"));
            showICD9();
        }

        /// <summary>Every listed code goes to the client's codes and leaves the offer.</summary>
        private void btn_SelectIcdAll_Click(object sender, EventArgs e)
        {
            // Rows that are already hidden were moved earlier and are passed over. Hiding each
            // copied row stops a second click from adding duplicates, until setupFgTo shows them
            // again.
            for (int r = fg_icd.Rows.Fixed; r < fg_icd.Rows.Count; r++)
            {
                if (!fg_icd.Rows[r].Visible)
                    continue;
                fg_ICDTo.Rows.Add();
                fg_ICDTo[fg_ICDTo.Rows.Count - 1, "Code"] = fg_icd[r, "Code"];
                fg_ICDTo[fg_ICDTo.Rows.Count - 1, "Description"] = fg_icd[r, "Description"];
                fg_icd.Rows[r].Visible = false;
            }
        }
        #endregion

        #region required fields
        /// <summary>A new client takes the system's required fields and defaults (xportalrequireddefault).</summary>
        private void setupNewDefaults()
        {
            // A new client starts from the system-wide defaults.
            fillDefaults(PortalClientModel.ReadDefaults());
        }

        private void setupExistingDefaults()
        {
            fillDefaults(m_currentPortalClient.Defaults);
        }

        private void fillDefaults(List<PortalDefaultsDto> defaults_)
        {
            // The table is rebuilt on each fill. The int idx and the bool Required and Visible
            // columns match the casts SaveClient uses when it reads these rows.
            dtDefault = new DataTable();
            dtDefault.Columns.Add("idx", typeof(int));
            dtDefault.Columns.Add("screen");
            dtDefault.Columns.Add("Field_Name");
            dtDefault.Columns.Add("ftag");
            dtDefault.Columns.Add("Default");
            dtDefault.Columns.Add("Required", typeof(bool));
            dtDefault.Columns.Add("Visible", typeof(bool));
            dtDefault.Columns.Add("fid");
            foreach (PortalDefaultsDto d in defaults_)
                dtDefault.Rows.Add(d.idx, d.fdto, d.field_description, d.ftag, d.fdefault, d.frequired, d.fvisible, d.fid);
            refreshDefaults();
        }

        /// <summary>The fields of the screen the radio buttons pick.</summary>
        private void refreshDefaults()
        {
            // Only rows passing filterxPortalRequired are shown. The bookkeeping columns are
            // hidden, and the check skips any of them that is missing from the grid.
            dtDefault.DefaultView.RowFilter = filterxPortalRequired;
            fg_Required.DataSource = dtDefault.DefaultView;
            foreach (string hidden in new[] { "idx", "screen", "ftag", "fid" })
                if (fg_Required.Cols.IndexOf(hidden) >= 0)
                    fg_Required.Cols[hidden].Visible = false;
            gb_Default.Visible = false;
        }

        /// <summary>The chosen default goes into the selected field's row.</summary>
        private void lb_defaults_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selected row inside the fixed rows, or no list selection, means there is no data
            // row to write to.
            if (requiredSelectedRow < fg_Required.Rows.Fixed || lb_defaults.SelectedItem == null)
                return;
            fg_Required[requiredSelectedRow, "Default"] = lb_defaults.SelectedItem.ToString();
        }
        #endregion
    }
}
