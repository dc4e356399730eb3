/*
 * Lists workstation clients from xClientList in a grid, lets the user click a row to load its
 * label printer and report printer into two combo boxes, and writes the chosen printers back
 * through xch before rebuilding the grid. A flags table read through th is bound to a second grid,
 * marked dirty on any edit and saved together with the color and reference-range settings kept in
 * sysparms. lastSelectedxClient carries the clicked row from the mouse handler to the update
 * button, so a row must be clicked before updating.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using xLabShared;
using xLab.Enums;
using CommonLib;


namespace xLab
{
    public partial class cSysMaint : UserControl, IControlInit
    {
        #region Client Mainenance

        void setupFGxClient()
        {
            // The handler is removed first so that repeated rebuilds attach it only once, and no
            // clicks are handled while rows are being refilled.
            fg_Clients.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.fg_Clients_MouseUp);
            fg_Clients.Cols.Count = 8;
            // Keeping one row leaves only the header, so earlier client rows are discarded and
            // grid row n holds the nth client in xClientList.
            fg_Clients.Rows.Count = 1;
            fg_Clients.Cols[0].Name = "xclient_id";
            fg_Clients.Cols[1].Name = "xclient_guid";
            fg_Clients.Cols[2].Name = "xclient_dtcreated";
            fg_Clients.Cols[3].Name = "xclient_name";
            fg_Clients.Cols[4].Name = "xclient_code";
            fg_Clients.Cols[5].Name = "xclient_labelprinter";
            fg_Clients.Cols[6].Name = "xclient_flags";
            fg_Clients.Cols[7].Name = "xclient_printer";
            // Hidden columns still hold their values; the update button finds the client by the
            // hidden guid.
            fg_Clients.Cols[1].Visible = false;
            fg_Clients.Cols[2].Visible = false;
            fg_Clients.Cols[6].Visible = false;

            foreach (xClient xc in xClientList)
            {
                fg_Clients.Rows.Add();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_id"] = xc.xclient_id.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_guid"] = xc.xclient_guid.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_dtcreated"] = xc.xclient_dtcreated.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_name"] = xc.xclient_name.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_code"] = xc.xclient_code.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_labelprinter"] = xc.xclient_labelprinter.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_flags"] = xc.xclient_flags.Get();
                fg_Clients.Rows[fg_Clients.Rows.Count - 1]["xclient_printer"] = xc.xclient_printer.Get();
            }
            fg_Clients.AutoSizeCols();
            fg_Clients.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Clients_MouseUp);
        }

        private void fg_Clients_MouseUp(object sender, MouseEventArgs e)
        {
            int selected = fg_Clients.MouseRow;
            // Clicks on the header row or the first column are ignored and leave the selection
            // unchanged.
            if (fg_Clients.MouseRow < 1 || fg_Clients.MouseCol < 1)
                return;
            Lbl_updateWarning.Visible = false;
            if (lastSelectedxClient != -1)
            {
                // Restores the previously highlighted row so that only one row shows the selected
                // style.
                fg_Clients.Rows[lastSelectedxClient].Style = csNotSelected;
            }
            lastSelectedxClient = selected;
            fg_Clients.Rows[lastSelectedxClient].Style = csSelected;
            
            
            int i = -1;
            // An empty or unmatched alias leaves i at -1, because IndexOf on a null result returns
            // -1.
            if (fg_Clients.Rows[lastSelectedxClient]["xclient_labelprinter"].ToString() != String.Empty)
            {
                xLabelPrinter xli = xLabelPrinterList.Find(xlp => xlp.device.dev_alias.Get() == fg_Clients.Rows[lastSelectedxClient]["xclient_labelprinter"].ToString());
                i = xLabelPrinterList.IndexOf(xli);
            }
            // The +1 offset means combo item 0 stands for no printer, so a printer at list index 2
            // selects item 3.
            cb_LabelPrinters.SelectedIndex = i + 1;

            i = -1;

            if (fg_Clients.Rows[lastSelectedxClient]["xclient_printer"].ToString() != String.Empty)
            {
                var xlj = PrinterList.Find(xlp => xlp.device.dev_alias.Get()
                    == fg_Clients.Rows[lastSelectedxClient]["xclient_printer"].ToString());
                i = PrinterList.IndexOf(xlj);


            }
            cb_ReportPrinters.SelectedIndex = i + 1;

            gb_Workstation.Visible = true;

        }

        private void btn_WSUpdate_Click(object sender, EventArgs e)
        {
            // The client is matched by the guid in the row last clicked in the grid.
            xClient xcx = xClientList.Find(xc => xc.xclient_guid.Get() == fg_Clients.Rows[lastSelectedxClient]["xclient_guid"].ToString());
            string ds = string.Empty;
            // The combo value is compared with the device guid, but the client stores the device
            // alias.
            xLabelPrinter xlp = xLabelPrinterList.Find(xl => xl.device.dev_guid.Get() == cb_LabelPrinters.SelectedValue.ToString());
            if (xlp != null) { ds = xlp.device.dev_alias.Get(); }

            xcx.xclient_labelprinter.Set(ds);
            // The flag is 1 when a label printer is assigned and 0 when it is blank.
            if (ds == string.Empty)
            {
                xcx.xclient_flags.Set(0);
            }
            else
            {
                xcx.xclient_flags.Set(1);
            }
            ds = string.Empty;
            // Report printers are matched by rpd_id, so the combo value must convert to an
            // integer.
            xReportPrinter xrp = PrinterList.Find(xl => xl.rpd_id.Get() == Convert.ToInt32(cb_ReportPrinters.SelectedValue));
            if (xrp != null) ds = xrp.device.dev_alias.Get();
            xcx.xclient_printer.Set(ds);
            Lbl_updateWarning.Visible = true;

            xcx.status = eStatus.UpdateStatus;
            xch.writexClient(xcx);
            // Rebuilding reloads every row from xClientList, which now holds the updated client.
            setupFGxClient();
        }


        #endregion

        void setupFlags()
        {
            // A fresh table is created on each call, so saved or discarded edits are not carried
            // over.
            dtFlags = new DataTable();


            if (th.readFlags(ref dtFlags))
            {
                fg_Flags.AutoResize = true;
                fg_Flags.DataSource = dtFlags;

                // These columns are hidden only when the read succeeds; otherwise the grid keeps
                // its previous source.
                fg_Flags.Cols["rfs_id"].Visible = false;
                fg_Flags.Cols["rfs_code"].Visible = false;
                fg_Flags.Cols["rfs_composit"].Visible = false;
                fg_Flags.Cols["Discription"].AllowEditing = false;

            }
            fg_Flags.AfterEdit += new RowColEventHandler(fg_Flags_AfterEdit);
        }
        void fg_Flags_AfterEdit(object sender, RowColEventArgs e)
        {
            // The dirty flag records that the flags grid holds edits not yet saved.
            mFlagsDirty = true;
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            currentTab = e.TabPage;
            this.lbl_Feedback.Visible = false;
        }
        private void saveFlags()
        {
            fg_Flags.Select(1, 1);
            th.saveFlags(dtFlags);
            setupFlags();
            //setup the colors.
            thisParms = sysparms.getParms(sysparms.SYSRequired);
            // Each color pair is stored as one comma-joined string, background first and then
            // foreground.
            string[] s = new string[] { requiredFieldBackColor, requiredFieldForeColor };
            thisParms.sys_string.Set(String.Join(",", s));
            sysparms.updateParms(thisParms);

            thisParms = sysparms.getParms(sysparms.SYSSelected);
            s = new string[] { selectedFieldBackColor, selectedFieldForeColor };
            thisParms.sys_string.Set(String.Join(",", s));
            sysparms.updateParms(thisParms);
            lbl_Feedback.Text = "Flags Updated and Colors Successfully";
            lbl_Feedback.Visible = true;

            // Whether reference ranges are used for critical values is saved from the check box.
            thisParms = sysparms.getParms(sysparms.SYSUseRefRng);
            thisParms.sys_bool.Set(ckb_UseRefForCritical.Checked);
            sysparms.updateParms(thisParms);

            this.Cursor = Cursors.Default;
            // Clearing the flag marks the reloaded grid as matching the saved data.
            mFlagsDirty = false;
        }
    }
}
