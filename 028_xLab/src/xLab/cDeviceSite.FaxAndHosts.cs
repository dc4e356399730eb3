/*
 * Runs the fax-printer and host tabs of the device site control, and loads the e-mail server
 * settings. setupFGFax and setupFGHosts read records through dh and hh into the fg_Fax and fg_Host
 * grids, keeping each record's id in a hidden column. A click on a row finds the matching object
 * by that id, marks the row with the selected style and copies the record's bit flags into check
 * boxes and radio buttons. saveFax and saveHost pack those controls back into a flag integer,
 * write the record, refresh its out list and rebuild the grid, which drops the selection.
 * m_FaxPrinterChanged and m_HostChanged track edits made since the last load or save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using CommonControls;
using CommonControls.xControls;
using C1.Win.C1FlexGrid;
using xLabShared;
using xLab.Enums;
using prineTia.Framework;

namespace xLab
{
    public partial class cDeviceSite : UserControl, IControlInit
    {
        private void setupFGFax()
        {
            // The handler is detached before the grid is rebuilt and attached again at the end, so
            // a repeated call from saveFax does not leave two handlers firing for each click.
            fg_Fax.MouseDown -= fg_Fax_MouseDown;
            m_FaxPrinters = dh.readFaxPrinterAll();
            fg_Fax.Cols.Count = 4;
            // One row remains, the header row 0, so every data row from an earlier fill is dropped
            // before the list is added again.
            fg_Fax.Rows.Count = 1;
            this.fg_Fax.Cols[1].Name = "rpd_id";
            this.fg_Fax.Cols[2].Name = "dev_name";
            this.fg_Fax.Cols[3].Name = "dev_Location";
            this.fg_Fax.Rows[0][2] = "Fax";
            this.fg_Fax.Rows[0][3] = "Location";

            // The hidden column holds fax_id, and fg_Fax_MouseDown uses it to find the matching
            // xFaxPrinter in m_FaxPrinters.
            this.fg_Fax.Cols[1].Visible = false;

            foreach (xFaxPrinter deviceloc in m_FaxPrinters)
            {
                this.fg_Fax.Rows.Add();
                this.fg_Fax.Rows[fg_Fax.Rows.Count - 1]["rpd_id"] = deviceloc.fax_id.Get();
                this.fg_Fax.Rows[fg_Fax.Rows.Count - 1]["dev_name"] = deviceloc.device.dev_name.Get();
                string sLoc;
                // Any dev_location other than DeviceLocation.local is shown as the fixed text in
                // the else branch.
                if (deviceloc.device.dev_location == DeviceLocation.local)
	            {
                    sLoc = "Local";
	            }
                else
	            {
                    sLoc = "prineTia";
	            }
                this.fg_Fax.Rows[fg_Fax.Rows.Count - 1]["dev_Location"] = sLoc;
            }
            fg_Fax.AutoSizeCols();
            // The selected and not-selected styles are created on fg_Fax, and copies of them are
            // added to fg_Docs and fg_Locs, so all three grids show a selection the same way;
            // setupFGHosts later assigns the same fields again from fg_Host.
            csSelected = this.fg_Fax.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;

            csDocSelected = this.fg_Docs.Styles.Add("Selected", csSelected);

            csLocSelected = this.fg_Locs.Styles.Add("Selected", csSelected);
            
            csNotSelected = this.fg_Fax.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;

            csLocNotSelected = this.fg_Locs.Styles.Add("NotSelected", csNotSelected);
            csDocNotSelected = this.fg_Docs.Styles.Add("NotSelected",csNotSelected);
           
            m_ReportPrinterSelected  = -1;
            m_currentPrinter = null;
            fg_Fax.MouseDown += new MouseEventHandler(fg_Fax_MouseDown);
        }

        private void fg_Fax_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseRow is the row under the pointer; row 0 is the header, and clicks outside the
            // data rows are ignored.
            int r = fg_Fax.MouseRow;
            if (r < 1 || r > fg_Fax.Rows.Count - 1)
                return;

            if (m_FaxPrinterSelected != -1)
            {
                // When warningMessage returns true the click is dropped, the earlier row keeps its
                // highlight and no new record is loaded.
                if (warningMessage()) return;
                Row crt = fg_Fax.Rows[m_FaxPrinterSelected];
                crt.Style = csNotSelected;
            }
            m_FaxPrinterSelected = r;
            Row crt1 = fg_Fax.Rows[m_FaxPrinterSelected];
            crt1.Style = csSelected;
            // Looks up the record by comparing the hidden rpd_id cell, converted to int, with each
            // printer's fax_id.
            this.m_currentFaxPrinter = m_FaxPrinters.Find(xr => xr.fax_id.Get() == Convert.ToInt32(fg_Fax.Rows[m_FaxPrinterSelected]["rpd_id"]));

            // initialize stays true while the attribute controls are filled and goes back to false
            // once the panels are shown.
            initialize = true;
            setupFaxAttributes();
            gb_FaxAttributes.Text = string.Format("Attributes for: '{0}'", this.fg_Fax.Rows[m_FaxPrinterSelected]["dev_name"].ToString());
            gb_FaxPhysicians.Text = string.Format("Physicians for: '{0}'", this.fg_Fax.Rows[m_FaxPrinterSelected]["dev_name"].ToString());
            gb_FaxLocations.Text = string.Format("Locations for: '{0}'", this.fg_Fax.Rows[m_FaxPrinterSelected]["dev_name"].ToString());
            gb_FaxAttributes.Visible = true;
            gb_FaxPhysicians.Visible = true;
            gb_FaxLocations.Visible = true;
            gb_CoverSheet.Visible = true;
            // Cleared after loading, so the values just placed in the controls are not counted as
            // unsaved edits.
            m_FaxPrinterChanged = false;
            initialize = false;
        }

        /// <summary>
        /// Turns the bits of fax_flags into control states, the reverse of the packing in saveFax:
        /// 1 interim, 2 final, 4 sample, 8 cumulative, 32 ordering, 64 primary, 128 copy-to, 256
        /// draw location, 512 patient location, 2048 cover sheet.
        /// </summary>
        private void setupFaxAttributes()
        {
            if (m_currentFaxPrinter.fax_auto.Get())
                ckb_FaxAuto.Checked = true;
            else
                ckb_FaxAuto.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 1) != 0)
                ckb_FaxInterim.Checked = true;
            else
                ckb_FaxInterim.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 2) != 0 )
                ckb_FaxFinal.Checked = true;
            else
                ckb_FaxFinal.Checked = false;

            // Sample (4) takes priority over cumulative (8); when neither bit is set both radio
            // buttons end up unchecked.
            if ((m_currentFaxPrinter.fax_flags.Get() & 4 ) != 0)
            {
                rb_FaxSample.Checked = true;
                rb_FaxCum.Checked = false;
            }
            else
            {
                if ((m_currentFaxPrinter.fax_flags.Get() & 8) != 0 )
                {
                    rb_FaxCum.Checked = true;
                    rb_FaxSample.Checked = false;
                }
                else
                {
                    rb_FaxCum.Checked = false;
                    rb_FaxSample.Checked = false;
                }
            }

            if ((m_currentFaxPrinter.fax_flags.Get() & 32 ) != 0)
                ckb_OrderingPhysician.Checked = true;
            else
                ckb_OrderingPhysician.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 64 ) != 0)
                ckb_PrimaryPhysician.Checked = true;
            else
                ckb_PrimaryPhysician.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 128 ) != 0)
                ckb_CopyToPhysicians.Checked = true;
            else
                ckb_CopyToPhysicians.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 256 ) != 0)
                ckb_DrawLocation.Checked = true;
            else
                ckb_DrawLocation.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 512 ) != 0)
                ckb_PatientLocation.Checked = true;
            else
                ckb_PatientLocation.Checked = false;

            if ((m_currentFaxPrinter.fax_flags.Get() & 2048 ) != 0)
                ckb_UseCoverSheet.Checked = true;
            else
                ckb_UseCoverSheet.Checked = false;

            // A stored date below the picker's MinDate, such as DateTime.MinValue, would make the
            // Value assignment throw ArgumentOutOfRangeException, so the current time is used in
            // its place.
            if (m_currentFaxPrinter.fax_dt.Get() >= dtp_Fax.MinDate)
                this.dtp_Fax.Value = m_currentFaxPrinter.fax_dt.Get();
            else
                this.dtp_Fax.Value = DateTime.Now;

            // The cover-sheet subject, comment, validation text and logo setting come from the
            // system parameter group "fax_cover", not from the fax record, so they are the same
            // for every fax printer.
            xParamDictionary dict = psh.readParamSys("fax_cover");
            tb_Subject.Text = dict.ParamString("subject", "");
            rtb_Comments.Text = dict.ParamString("comment", "");
            rtb_Validation.Text = dict.ParamString("fax_validation", "");
            if (dict.ParamBool("use_logo","false") == true)
            {
                ckb_UseLogo.Checked = true;
            }
            else
            {
                ckb_UseLogo.Checked = false;
            }
            m_FaxPrinterChanged = false;
        }

        private void saveFax()
        {
            // With no row chosen there is no record to write, and the method returns at once.
            if (m_currentFaxPrinter == null)
                return;

            m_currentFaxPrinter.fax_auto.Set(ckb_FaxAuto.Checked);

            // Bit 16 is always set. For example, with final and cover sheet checked the result is
            // 16 | 2 | 2048 = 2066; with nothing checked it stays 16.
            int flags = 16;
            if (ckb_FaxFinal.Checked)
                flags |= (int)(1 << 1);
           
            if (ckb_FaxInterim.Checked)
                flags |= (int)(1);

            if (rb_FaxSample.Checked)
                flags |= (int)(1 << 2);

            if (rb_FaxCum.Checked)
                flags |= (int)(1 << 3);

            if (ckb_OrderingPhysician.Checked)
                flags |= (int)(1 << 5);
            
            if (ckb_PrimaryPhysician.Checked)
                flags |= (int)(1 << 6);
            
            if (ckb_CopyToPhysicians.Checked)
                flags |= (int)(1 << 7);
            
            if (ckb_DrawLocation.Checked)
                flags |= (int)(1 << 8);
            
            if (ckb_PatientLocation.Checked)
                flags |= (int)(1 << 9);
            
            if (ckb_UseCoverSheet.Checked)
                flags |= (int)(1 << 11);

            m_currentFaxPrinter.fax_flags.Set(flags);

            m_currentFaxPrinter.fax_dt.Set(dtp_Host.Value);
            m_currentFaxPrinter.fax_dt.Set(dtp_Fax.Value);
            // The existing "fax_cover" group is read first and its keys updated, so the four keys
            // are written back as one group by updateOrInsertParamSys.
            xParamDictionary dict = psh.readParamSys("fax_cover");
            psh.addOrUpdateParamSys(dict, "subject", tb_Subject.Text);
            psh.addOrUpdateParamSys(dict, "comment", rtb_Comments.Text);
            psh.addOrUpdateParamSys(dict, "fax_validation", rtb_Validation.Text);
            
            if (ckb_UseLogo.Checked == true)
            {
                psh.addOrUpdateParamSys(dict, "use_logo", "true");
            }
            else
            {
                psh.addOrUpdateParamSys(dict, "use_logo", "false");
            }
            psh.updateOrInsertParamSys(dict, "fax_cover");
            // Marking the record Modified before writeFaxPrinter lets the write treat it as an
            // update of an existing row.
            m_currentFaxPrinter.status = eStatus.Modified;
            dh.writeFaxPrinter(m_currentFaxPrinter);

            // The chosen day is formatted with a literal 00:00:00 time, so the out list is
            // refreshed from midnight of that day whatever time the picker holds.
            string outDate = (this.dtp_Fax.Value).ToString("yyyy-MM-dd 00:00:00");
            updateOutListForDevice(m_currentFaxPrinter, outDate, pb_Fax, true);

            gb_FaxLocations.Visible = false;
            gb_FaxPhysicians.Visible = false;
            gb_FaxAttributes.Visible = false;

            StatusLineHelper slh = new StatusLineHelper();

            // A status line is keyed by the device alias; one is created only when none exists
            // yet, and it is inserted with the device name as its text and "dFax" as its dialog
            // before the status display is refreshed.
            xLabShared.StatusLine sl = slh.ReadStatusLine(m_currentFaxPrinter.device.dev_alias.Get());
            if (sl == null)
            {
                sl = new xLabShared.StatusLine();
                sl.sl_name.Set(m_currentFaxPrinter.device.dev_alias.Get());
                sl.sl_text.Set(m_currentFaxPrinter.device.dev_name.Get());
                sl.sl_dialog.Set("dFax");
                sl.status = eStatus.Inserted;
                slh.WriteStatusLine(sl);
                globalData.dRefreshStatus();
            }
            // Rebuilding the grid reloads every fax printer and puts the MouseDown handler back.
            setupFGFax();
            m_FaxPrinterChanged = false;
        }

        private void btn_FaxSave_Click(object sender, EventArgs e)
        {
            saveFax();
        }

        private void fax_Changed(object sender, EventArgs e)
        {
            this.m_FaxPrinterChanged = true;
        }

        /// <summary>
        /// Works like setupFGFax for hosts, with the extra Type and Direction columns showing
        /// host_type and host_dir through ToString.
        /// </summary>
        private void setupFGHosts()
        {
            fg_Host.MouseDown -= fg_Host_MouseDown;
            m_Hosts = hh.readAllHosts(false);
            fg_Host.Cols.Count = 5;
            fg_Host.Rows.Count = 1;
            this.fg_Host.Cols[1].Name = "host_id";
            this.fg_Host.Cols[2].Name = "dev_name";
            this.fg_Host.Cols[3].Name = "host_type";
            this.fg_Host.Cols[4].Name = "host_dir";
            this.fg_Host.Rows[0][2] = "Host";
            this.fg_Host.Rows[0][3] = "Type";
            this.fg_Host.Rows[0][4] = "Direction";
            this.fg_Host.Cols[1].Visible = false;

            foreach (Host deviceloc in m_Hosts)
            {
                this.fg_Host.Rows.Add();
                this.fg_Host.Rows[fg_Host.Rows.Count - 1]["host_id"] = deviceloc.host_id.Get();
                this.fg_Host.Rows[fg_Host.Rows.Count - 1]["dev_name"] = deviceloc.dev_name.Get();
                this.fg_Host.Rows[fg_Host.Rows.Count - 1]["host_type"] = deviceloc.host_type.ToString();
                this.fg_Host.Rows[fg_Host.Rows.Count - 1]["host_dir"] = deviceloc.host_dir.ToString();
            }
            fg_Host.AutoSizeCols();
            csSelected = this.fg_Host.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;

            csDocSelected = this.fg_Docs.Styles.Add("Selected", csSelected);

            csLocSelected = this.fg_Locs.Styles.Add("Selected", csSelected);

            csNotSelected = this.fg_Host.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;

            csLocNotSelected = this.fg_Locs.Styles.Add("NotSelected", csNotSelected);
            csDocNotSelected = this.fg_Docs.Styles.Add("NotSelected", csNotSelected);
            
            // Resets the selection, so after this call no row is highlighted and m_currentHost is
            // null until the next click.
            m_HostSelected = -1;
            m_currentHost = null;
            fg_Host.MouseDown += new MouseEventHandler(fg_Host_MouseDown);
            
            m_HostChanged = false;
        }

        /// <summary>
        /// The combo box lists host names as plain strings, and host_group stores one of those
        /// strings, so setUpHostAttributes and saveHost match a host by its dev_name text.
        /// </summary>
        private void fillHostListBox()
        {
            cb_hosts.Items.Clear();
            cb_hosts.Text = string.Empty;

            hostList = hh.readAllHosts(true);
            foreach (Host h in hostList)
	        {
                cb_hosts.Items.Add(h.dev_name.Get());
            }
            // Index -1 leaves no host chosen, which saveHost checks when the to-order-only option
            // is set.
            cb_hosts.SelectedIndex = -1;
        }


        private void fg_Host_MouseDown(object sender, MouseEventArgs e)
        {
            int r = fg_Host.MouseRow;
            if (r < 1 || r > fg_Host.Rows.Count - 1)
                return;

            if (m_HostSelected != -1)
            {
                if (warningMessage()) return;
                Row crt = fg_Host.Rows[m_HostSelected];
                crt.Style = csNotSelected;
            }
            m_HostSelected = r;
            Row crt1 = fg_Host.Rows[m_HostSelected];
            crt1.Style = csSelected;
            // Matches the hidden host_id cell against each loaded Host, in the same way as the fax
            // lookup.
            this.m_currentHost = m_Hosts.Find(xr => xr.host_id.Get() == Convert.ToInt32(fg_Host.Rows[m_HostSelected]["host_id"]));

         
            initialize = true;
            
            // Message-type hosts have no attributes, physicians or locations to edit, so their
            // panels are hidden; saveHost also returns at once for this type.
            if (m_currentHost.host_type == HostType.Message)
            {
                gb_HostLocations.Visible = false;
                gb_HostPhysicians.Visible = false;
                gb_HostArrtibutes.Visible = false;
            }
            else
            {
                setUpHostAttributes();
                // Shows the host's own physician and location lists in the host grids, and
                // saveHost checks their statuses later.
                setUpFGDocs(fg_HostPhysicians, m_currentHost.docList);
                setupFGLocs(fg_HostLocations, m_currentHost.locList);

                gb_HostArrtibutes.Text = string.Format("Attributes for: '{0}'",
                            this.fg_Host.Rows[m_HostSelected]["dev_name"].ToString());
                gb_HostPhysicians.Text = string.Format("Physicians for: '{0}'",
                            this.fg_Host.Rows[m_HostSelected]["dev_name"].ToString());
                gb_HostLocations.Text = string.Format("Locations for: '{0}'",
                            this.fg_Host.Rows[m_HostSelected]["dev_name"].ToString());

                gb_HostArrtibutes.Visible = true;
                gb_HostPhysicians.Visible = true;
                gb_HostLocations.Visible = true;
            }
            m_HostChanged = false;
            initialize = false;
        }

        private void setUpHostAttributes()
        {
            // Attributes
            if (m_currentHost.host_auto.Get())
                ckb_HostAuto.Checked = true;
            else
                ckb_HostAuto.Checked = false;

            // Host bits are 1 interim, 2 final, 16 all, and 1024 to the ordering host only; they
            // are the same values saveHost packs.
            if ((m_currentHost.host_attributes.Get() & 16) != 0)
                ckb_HostAll.Checked = true;
            else
                ckb_HostAll.Checked = false;

            if ((m_currentHost.host_attributes.Get() & 1) != 0)
                ckb_HostInterim.Checked = true;
            else
                ckb_HostInterim.Checked = false;

            if ((m_currentHost.host_attributes.Get() & 1024) != 0)
            {
                ckb_ToOrderOnly.Checked = true;
                // Selects the combo box entry equal to host_group; when bit 1024 is clear the
                // combo box selection is left unchanged.
                cb_hosts.SelectedItem = m_currentHost.host_group.Get();
            }
            else
                ckb_ToOrderOnly.Checked = false;

            if ((m_currentHost.host_attributes.Get() & 2) != 0)
                ckb_HostFinal.Checked = true;
            else
                ckb_HostFinal.Checked = false;
            // Only an exact DateTime.MinValue is replaced by the current time, unlike the MinDate
            // range check used for fax dates.
            if (m_currentHost.host_dt.Get() == DateTime.MinValue)
                this.dtp_Host.Value = DateTime.Now;
            else
                this.dtp_Host.Value = m_currentHost.host_dt.Get();
        }

        private void saveHost()
        {
            if (m_currentHost.host_type == HostType.Message)
                return;

            int mask;
            // When "all" is unchecked, at least one physician or location must have status
            // Selected or Inserted, or the host is not saved.
            if (ckb_HostAll.Checked == false)
            {
                xPhysician xp = m_currentHost.docList.Find(xdoc => xdoc.status == eStatus.Selected || xdoc.status == eStatus.Inserted);
                xLocation xl = m_currentHost.locList.Find(xle => xle.status == eStatus.Selected || xle.status == eStatus.Inserted);
                // The message is shown when no physician or location is selected, and the save
                // stops there.
                if (xp == null && xl == null)
                {
                    MessageBox.Show("You must select at least one Physician or Location");
                    return;
                }
                m_HostChanged = false;
            }
            m_currentHost.host_auto.Set(ckb_HostAuto.Checked);
            m_currentHost.host_dt.Set(dtp_Host.Value);

            // For example, interim plus all with to-order-only gives 1 | 16 | 1024 = 1041.
            mask = 0;
            if (ckb_HostInterim.Checked)
                mask |= 1;

            if (ckb_HostFinal.Checked)
                mask |= (int)(1 << 1);

            if (ckb_HostAll.Checked)
                mask |= 16;

            if (ckb_ToOrderOnly.Checked == true )
            {
                mask |= 1024;
                // Returning here leaves host_auto and host_dt already set on the in-memory host,
                // but nothing is written.
                if (cb_hosts.SelectedIndex == -1)
                {
                    MessageBox.Show("You have selected to send only samples order by a host but have not specified the Host");
                    return; 
                }
                string groupName = cb_hosts.SelectedText;
                // SelectedItem is the host name string added by fillHostListBox, and it is stored
                // as host_group.
                m_currentHost.host_group.Set(cb_hosts.SelectedItem);
            }

            m_currentHost.host_attributes.Set(mask); 
            m_currentHost.status = eStatus.Modified;
            hh.writeHost(m_currentHost, false);

            string outDate = (this.dtp_Host.Value).ToString("yyyy-MM-dd 00:00:00");
            // ckb_HostAll is passed as the last argument, whereas saveFax always passes true.
            updateOutListForDevice(m_currentHost, outDate, pb_Host, ckb_HostAll.Checked);

            // The highlight is taken off the old row before the grid is rebuilt, and setupFGHosts
            // then clears the selection index and the current host.
            Row crt = fg_Host.Rows[m_HostSelected];
            crt.Style = csNotSelected;

            setupFGHosts();
            m_HostSelected = -1;
            m_HostChanged = false;
            gb_HostArrtibutes.Visible = false;
            gb_HostLocations.Visible = false;
            gb_HostPhysicians.Visible = false;
        }

        private void setupEmailServer()
        {
            eMailHelper emailHelper = new eMailHelper();
            m_eMailServer = emailHelper.readEmailServer();
            
            // When no server entry exists, an empty eMailServer is kept, and the text boxes and
            // the e-mail attributes are not loaded.
            if (m_eMailServer == null)
            {
                m_eMailServer = new eMailServer();  // if there is no valid EmailServer entry
                return;
            }

            tb_eMailName.Text = m_eMailServer.name.Get();
            tb_eMailAddress.Text =  m_eMailServer.emailaddress.Get();
            tb_SMTPServer.Text =    m_eMailServer.server.Get();
            tb_ServerPort.Text =    m_eMailServer.port.Get().ToString();
            ckb_SSL.Checked =       m_eMailServer.ssl.Get();
            tb_username.Text =      m_eMailServer.username.Get();
            tb_password.Text =      m_eMailServer.password.Get();

            // The e-mail record is read on its own, and its attributes are set only when one
            // exists.
            eMailHelper emailHelper1 = new eMailHelper();
            m_currentEmail = emailHelper1.readEmail();
            if (m_currentEmail != null)
            {
                setupEmailAttributes();
            }
        }
    }
}
