/*
 * Lets a user set up a host's code mappings, connection parameters and attribute flags, and save
 * or remove that host. Grid tabs are backed by DataTables such as dtTests, dtPanels and
 * dtTechCodes. On save, only their modified rows are merged into the matching Host's child lists,
 * either updating an existing entry or adding a new one. The form controls are then copied into
 * the host's parameters and defaults before the host goes to hh.writeHost. validateHost must pass
 * first, and the currentTab, initialize, currentHost and hostList fields are shared across the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using xLabShared;
using CommonLib;
using C1.Win.C1FlexGrid;
using CommonControls;
using xLab.Enums;



namespace xLab
{
    public partial class cHostSetup : UserControl, IControlInit
    {
        /// <summary>
        /// Fills the Host Code column of the tech-code grid, either from each row's own Code or
        /// from another host's saved tech codes.
        /// </summary>
        private void cb_CopyTechCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing when the combo is cleared or while initialize is true, so selection
            // changes made under that flag leave the grid untouched.
            if (cb_CopyTechCodes.SelectedIndex == -1 || initialize) return;
            // The value "0" copies each row's own Code into Host Code; any other value is parsed
            // as a host ID whose tech codes are copied instead.
            if (cb_CopyTechCodes.SelectedValue.ToString() == "0")
            {
                foreach (DataRow r in dtTechCodes.Rows)
                {
                    r["Host Code"] = r["Code"];
                }
            }
            else
            {
                int hostID = Convert.ToInt32(cb_CopyTechCodes.SelectedValue.ToString());
                Host selectedHost = hh.readHostByID(hostID);

                // For each tech code of that host, the grid row with the same UID gets the host's
                // code; the first row returned by Select is the one written.
                foreach (HxTechCode hxt in selectedHost.x_techcode)
                {
                    DataRow[] retRows = dtTechCodes.Select(string.Format("UID={0}", hxt.hxt_UID.Get()));
                    retRows[0]["Host Code"] = hxt.hxt_code.Get();
                }
            }
            // Repaints the grid so the rewritten Host Code cells show at once.
            fg_TechCodes.Refresh();
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // currentTab still holds the tab being left, because it is only reassigned at the end,
            // so updateParms runs when the user leaves the translation tab.
            if (currentTab == Tab_Translation) updateParms();
            switch (e.TabPage.Name)
            {
                case "tab_tests":
                    break;
                case "tab_results":
                    break;
                case "tab_doctors":
                    break;
                case "tab_locations":
                    break;
                case "tab_Rules":
                    // Only the rules tab does work on entry; it rebuilds its list boxes.
                    setupListBoxs();
                    break;
                case "Tab_Translation":
                    break;
                case "tab_TechCodes":
                    break;
            }
            // Must stay last so the next Selecting event can tell which tab is being left.
            currentTab = e.TabPage;
        }

        private void fg_afteredit(object sender, RowColEventArgs e)
        {
            // The handler is shared by several grids, so it resizes whichever grid raised the
            // event.
            C1FlexGrid g = (C1FlexGrid)sender;
            g.AutoSizeCols();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saving needs a selected host; the host object is found by matching its dev_name to
            // the combo's text.
            if (cb_hosts.SelectedIndex == -1) return;
            Host thisHost = hostList.Find(h => h.dev_name.Get() == cb_hosts.SelectedItem.ToString());
            string warning;
            // validateHost returns an empty string when all checks pass; otherwise the
            // newline-joined messages are shown and nothing is written.
            if ((warning = validateHost(thisHost)) != string.Empty)
            {
                MessageBox.Show(warning);
                return;
            }
            // Converted once and stamped on every child record created below.
            int hostID = Convert.ToInt32(thisHost.host_id.Get());

            Cursor.Current = Cursors.WaitCursor;

            // GetChanges(Modified) returns null when no row was edited, hence the null check;
            // added or deleted rows are not picked up here.
            DataTable dtChanges = dtTests.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    // Rows are matched to existing orders by ts_id: a match is updated and marked
                    // MODIFIED, a miss becomes a new HxOrder marked NEW. For example, editing the
                    // Host Code of ts_id 12 with no stored order adds one with that code.
                    HxOrder order = thisHost.x_order.Find(o => o.hxo_tsid.Get() == Convert.ToInt32(row["ts_id"]));
                    if (order == null)
                    {
                        order = new HxOrder();
                        order.hxo_host.Set(hostID);
                        order.hxo_code.Set(row["Host Code"]);
                        order.hxo_tsid.Set(row["ts_id"]);
                        if (row["Order"] != null)
                            order.hxo_order.Set(row["Order"]);
                        else
                            order.hxo_order.Set(" ");

                        order.status = eStatus.NEW;
                        thisHost.x_order.Add(order);
                    }
                    else
                    {
                        order.hxo_code.Set(row["Host Code"]);
                        if (row["Order"] != null)
                            order.hxo_order.Set(row["Order"]);
                        else
                            order.hxo_order.Set(" ");

                        order.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for panels, keyed by pan_id.
            dtChanges = dtPanels.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    HxPanel hxPan = thisHost.x_panel.Find(p => p.hxp_pid.Get() == Convert.ToInt32(row["pan_id"]));
                    if (hxPan == null)
                    {
                        hxPan = new HxPanel();
                        hxPan.hxp_host.Set(hostID);
                        hxPan.hxp_code.Set(row["Host Code"]);
                        hxPan.hxp_pid.Set(row["pan_id"]);
                        if (row["Order"] != null)
                            hxPan.hxp_order.Set(row["Order"]);
                        else
                            hxPan.hxp_order.Set(" ");
                        
                        hxPan.hxp_order.Set(row["Order"]);
                        thisHost.x_panel.Add(hxPan);
                    }
                    else
                    {
                        hxPan.hxp_code.Set(row["Host Code"]);
                        hxPan.hxp_order.Set(row["Order"]);

                        hxPan.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for results, keyed by rs_id.
            dtChanges = dtResults.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    HxResult result = thisHost.x_result.Find(r => r.hxr_rsid.Get() == Convert.ToInt32(row["rs_id"]));
                    if (result == null)
                    {
                        result = new HxResult();
                        result.hxr_host.Set(hostID);
                        result.hxr_code.Set(row["Host Code"]);
                        if (row["Order"] != null) 
                            result.hxr_order.Set(row["Order"]);
                        else
                            result.hxr_order.Set(" ");

                        result.hxr_order.Set(row["Order"]);
                        result.hxr_rsid.Set(row["rs_id"]);
                        result.status = eStatus.NEW;
                        thisHost.x_result.Add(result);
                    }
                    else
                    {
                        result.hxr_code.Set(row["Host Code"]);
                        result.hxr_order.Set(row["Order"]);
                        result.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for doctors, keyed by doc_id.
            dtChanges = dtDoctors.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    hxDoctor doc = thisHost.x_doctor.Find(d => d.hxd_docid.Get() == Convert.ToInt32(row["doc_id"]));
                    if (doc == null)
                    {
                        doc = new hxDoctor();
                        doc.hxd_host.Set(hostID);
                        doc.hxd_code.Set(row["Host Code"]);
                        doc.hxd_docid.Set(row["doc_id"]);
                        doc.status = eStatus.NEW;
                        thisHost.x_doctor.Add(doc);
                    }
                    else
                    {
                        doc.hxd_code.Set(row["Host Code"]);
                        doc.hxd_docid.Set(row["doc_id"]);
                        doc.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for locations, keyed by loc_id.
            dtChanges = dtLocations.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    hxLocation loc = thisHost.x_location.Find(l => l.locid.Get() == Convert.ToInt32(row["loc_id"]));
                    if (loc == null)
                    {
                        loc = new hxLocation();
                        loc.host.Set(hostID);
                        loc.code.Set(row["Host Code"]);
                        loc.locid.Set(row["loc_id"]);
                        loc.status = eStatus.NEW;
                        thisHost.x_location.Add(loc);
                    }
                    else
                    {
                        loc.code.Set(row["Host Code"]);
                        loc.locid.Set(row["loc_id"]);
                        loc.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for races, keyed by the sr_idx column.
            dtChanges = dtRaces.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    hxRace race = thisHost.x_race.Find(r => r.raceid.Get() == Convert.ToInt32(row["sr_idx"]));
                    if (race == null)
                    {
                        race = new hxRace();
                        race.host.Set(hostID);
                        race.code.Set(row["Host Code"]);
                        race.raceid.Set(row["sr_idx"]);
                        race.status = eStatus.NEW;
                        thisHost.x_race.Add(race);
                    }
                    else
                    {
                        race.code.Set(row["Host Code"]);
                        race.raceid.Set(row["sr_idx"]);
                        race.status = eStatus.MODIFIED;
                    }
                }
            }
            // Same merge for relationships, keyed by rel_id, which is converted to int before it
            // is stored.
            dtChanges = dtRelationships.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    HxRelationship hxr = thisHost.x_relationship.Find(hx => hx.hxrel_relid.Get() == Convert.ToInt32(row["rel_id"]));
                    if (hxr == null)
                    {
                        hxr = new HxRelationship();
                        hxr.hxrel_host.Set(hostID);
                        hxr.hxrel_relid.Set(Convert.ToInt32(row["rel_id"]));
                        hxr.hxrel_code.Set(row["Host Code"]);                        
                        hxr.status = eStatus.NEW;
                        thisHost.x_relationship.Add(hxr);
                    }
                    else
                    {
                        hxr.hxrel_relid.Set(Convert.ToInt32(row["rel_id"]));
                        hxr.hxrel_code.Set(row["Host Code"]);
                        hxr.status = eStatus.MODIFIED;
                    }
                }
            }

            // Same merge for tech codes, keyed by UID.
            dtChanges = dtTechCodes.GetChanges(DataRowState.Modified);
            if (dtChanges != null)
            {
                foreach (DataRow row in dtChanges.Rows)
                {
                    HxTechCode hxt = thisHost.x_techcode.Find(h => h.hxt_UID.Get() == Convert.ToInt32(row["UID"]));
                    if (hxt == null)
                    {
                        hxt = new HxTechCode();
                        hxt.hxt_UID.Set(row["UID"]);
                        hxt.hxt_host.Set(hostID);
                        hxt.hxt_code.Set(row["Host Code"]);
                        thisHost.x_techcode.Add(hxt);
                    }
                    else
                    {
                        hxt.hxt_code.Set(row["Host Code"]);
                        hxt.status = eStatus.MODIFIED;
                    }
                }
            }

            // A host without parameters gets a new HostParameters marked NEW; otherwise the host
            // itself is marked MODIFIED.
            if (thisHost.parms == null)
            {
                HostParameters parms = new HostParameters();
                thisHost.parms = parms;
                thisHost.parms.status = eStatus.NEW;
            }
            else
            {
                thisHost.status = eStatus.MODIFIED;
            }

            thisHost.parms.hostparmencoding.Set(tb_Encoding.Text);
            thisHost.parms.hostparmsendapp.Set(tb_SendingApp.Text);
            thisHost.parms.hostparmsendfacility.Set(tb_SendingFacility.Text);
            thisHost.parms.hostparmrecapp.Set(tb_ReceivingApp.Text);
            thisHost.parms.hostparmrecfacility.Set(tb_ReceivingFacility.Text);
            // Production stores "P" and Test stores "T"; if neither button is checked, the stored
            // value is left as it was.
            if (rb_Production.Checked) thisHost.parms.hostparmtest.Set("P");
            if (rb_Test.Checked) thisHost.parms.hostparmtest.Set("T");
            thisHost.parms.hostparmack.Set(ckb_RequireAck.Checked);

            // Every option is a distinct power of two ORed into one integer. For example, checking
            // the name and DOB mismatch boxes gives 1|2 = 3, and adding the mismatch log gives 7.
            int hostAttributes = 0;
            
            if (ckb_Qualitative.Checked) hostAttributes |= 67108864;          //transmit qualitative results, or only quantitative
            if (ckb_Quantative.Checked) hostAttributes |= 134217728;          //transmit quantative results, or only qualitative
            if (ckb_MismatchDOB.Checked) hostAttributes |= 2;                 //if DOB mismatches do not process it
            if (ckb_MissMatchName.Checked) hostAttributes |= 1;               //if Name Mismatches do not process
            if (ckb_MismatchLog.Checked) hostAttributes |= 4;                 //if any mismatch, send to error log
            // Unlike the other flags, this one depends on the verification combo's first item
            // rather than a check box.
            if (cb_VerifDOB.SelectedIndex == 0) hostAttributes |= 8;          //send to result if only one of the patient info fields match
            if (ckb_eAddICD.Checked) hostAttributes |= 32;                    //Some users want to add ICD codes to BCR files
            if (ckb_LogTestCodes.Checked) hostAttributes |= 16;               //Log mismatched test codes
            // Collection date, eLabel, ORC and facility options are radio groups, so each group
            // normally adds one of its bits.
            if (rb_CollDT.Checked) hostAttributes |= 128;                     //send Collection date info
            if (rb_CollAll.Checked) hostAttributes |= 65536;                  //send Collection date info for all aoe's
            if (rb_CollNever.Checked) hostAttributes |= 131072;               //don't send collection date
            if (ckb_Accession.Checked) hostAttributes |= 1024;                //send accession as speciomen number because the sec milisecond isn't used
            if (rb_eLabelAlways.Checked) hostAttributes |= 256;               //send eLabels for xLAB always
            if (rb_eLabelCollected.Checked) hostAttributes |= 512;            //send eLabels only for xLAB if appears collected
            if (rb_AllORC.Checked) hostAttributes |= 8192;                    //send all ORC statements as requested.  
            if (rb_NoORC.Checked) hostAttributes |= 2048;                     //send no ORC statements as requested.  
            if (rb_OneOrc.Checked) hostAttributes |= 4096;                    //send one ORC with results as requested.  
            if (ckb_SendPanels.Checked) hostAttributes |= 16384;              //send Panel information.  
            if (ckb_IncludePanelTest.Checked) hostAttributes |= 32768;        //send the tests in the Panel as well.  
            if (rb_FacilityInZPS.Checked) hostAttributes |= 262144;           //put Facility information from LOC table into ZEF segment
            if (rb_FacilityInOBX.Checked) hostAttributes |= 524288;           //put Facility information from LOC table into OBX segment
            if (rb_FacilityNone.Checked) hostAttributes |= 1048576;           //dont' put Facility information from LOC table anywhere
            if (rb_Guid.Checked) hostAttributes |= 2097152;                   //use guids for control_id when necessary.  
            if (ckb_PDF.Checked) hostAttributes |= 4194304;                   //Use Z-segments to point to a file containing additional information
            if (ckb_NoLimitZEF.Checked) hostAttributes |= 8388608;            //Some users don't want units truncated to 20 chars.  
            if (ckb_SendInsInfo.Checked) hostAttributes |= 16777216;          //Some users don't want insurance information sent.  
            if (ckb_CollateOnFiller.Checked) hostAttributes |= 33554432;      //Some users don't want to use the collate option with fillernumber to combine orders in BCR file
            if (ckb_DG1FollowsPV1.Checked) hostAttributes |= 268435456;       //alternate DG1 segment placement

            // The bitmask and the two verification names are written through currentHost.parms,
            // not thisHost.parms.
            currentHost.parms.hostparmAttrib.Set(hostAttributes);
            currentHost.parms.hostparmLastName.Set(tb_VerifLastName.Text);      //only send result if this last name matches
            currentHost.parms.hostparmFirstName.Set(tb_VerifFirstName.Text);    //only send result if this first name matches

            // The combo's SelectedIndex is cast straight to HostConnection, so the item order must
            // match the enum order.
            thisHost.parms.hostparmconnection = (HostConnection)cb_ConnectionType.SelectedIndex;
            thisHost.parms.hostparmpath.Set(tb_Path.Text);
            // Defaults to NOT_APPLICABLE and is replaced by the cast combo index only when
            // something is selected; the extension type below works the same way.
            thisHost.parms.hostparmnametype = HostFileType.NOT_APPLICABLE;
            if (cb_NameType.SelectedIndex != -1) thisHost.parms.hostparmnametype = (HostFileType)cb_NameType.SelectedIndex;
            thisHost.parms.hostparmfilename.Set(tb_Name.Text);
            thisHost.parms.hostparmexttype = HostFileType.NOT_APPLICABLE;
            if (cb_ExtensionType.SelectedIndex != -1) thisHost.parms.hostparmexttype = (HostFileType)cb_ExtensionType.SelectedIndex;
            thisHost.parms.hostparmextname.Set(tb_Extension.Text);
            thisHost.parms.hostparmip.Set(tb_IP.Text);
            thisHost.parms.hostparmport.Set(tb_Port.Text);

            // The first item means no label printer and stores DBNull. Any other item is matched
            // by device name, and if nothing matches, the stored printer is left unchanged.
            if (cb_LabelPrinter.SelectedIndex == 0)
            {
                thisHost.parms.hostparmlabel.Set(System.DBNull.Value);
            }
            else
            {
                xLabelPrinter p = labelprinters.Find(xp => xp.device.dev_name.Get() == cb_LabelPrinter.SelectedItem.ToString());
                if (p != null)
                    thisHost.parms.hostparmlabel.Set(p.lpd_id.Get());
            }

            // Each default stores the selected item's text; with no selection, the cast yields
            // null.
            currentHost.hostDefaults["default_OrderDT"] = (string)cb_OrderDT.SelectedItem;
            currentHost.hostDefaults["default_OrderBy"] = (string)cb_OrderBy.SelectedItem;
            currentHost.hostDefaults["default_ReceivedDT"] = (string)cb_ReceivedDT.SelectedItem;
            currentHost.hostDefaults["default_ReceivedBy"] = (string)cb_ReceivedBy.SelectedItem;
            currentHost.hostDefaults["default_CollectedDT"] = (string)cb_CollectedDT.SelectedItem;
            currentHost.hostDefaults["default_CollectedBy"] = (string)cb_CollectedBy.SelectedItem;
            currentHost.hostDefaults["default_PatientClass"] = (string)cb_PatientClass.SelectedItem;
            currentHost.hostDefaults["default_PatientLocation"] = (string)cb_PatientLocation.SelectedItem;
            currentHost.hostDefaults["default_SampleLocation"] = (string)cb_SampleLocation.SelectedItem;
            currentHost.hostDefaults["account_num"] = tb_AccountNo.Text;


            // The cursor is reset and the tabs are shown only after hh.writeHost returns.
            hh.writeHost(thisHost, false);
            Cursor.Current = Cursors.Default;
            tabControl1.Visible = true;
        }

        /// <summary>
        /// Returns the validation messages joined by newlines, or an empty string when nothing is
        /// wrong. A host without parameters skips every check.
        /// </summary>
        private string validateHost(Host thisHost)
        {
            string warn = string.Empty;
            if (thisHost.parms == null) return warn;
            // The encoding text must be exactly five characters long.
            if (tb_Encoding.Text.Length != 5) 
                warn = appendToWarning(warn, "Wrong Number of characters for Encoding");
            // Connection settings are checked only for LOCAL hosts.
            if (thisHost.dev_location == DeviceLocation.LOCAL)
            {
                // Index 0 and no selection both fail here, and validation stops with only the
                // messages gathered so far.
                if (cb_ConnectionType.SelectedIndex < 1)
                {
                    warn = appendToWarning(warn, "You must select a connection type");
                    return warn;
                }

                switch ((HostConnection)cb_ConnectionType.SelectedIndex)
                {
                    case HostConnection.FILE:
                        // The path must already exist on the machine running the form.
                        if (!Directory.Exists(tb_Path.Text))
                            warn = appendToWarning(warn, "Entered File Path does not exist");
                        // Name type index 1 is the option that shows tb_Name, so only that choice
                        // requires a file name; the extension check works the same way.
                        if ((cb_NameType.SelectedIndex == 1) && tb_Name.Text == string.Empty)
                            warn = appendToWarning(warn, "You must enter a file name");
                        if ((cb_ExtensionType.SelectedIndex == 1) && tb_Extension.Text == string.Empty)
                            warn = appendToWarning(warn, "You must enter an extension for the File");
                        break;
                    case HostConnection.SOCKET:
                        // The address is checked in the box the save stores.
                        if (tb_IP.Text == string.Empty)
                            warn = appendToWarning(warn, "You must enter an IP Address");
                        // An empty port produces both this message and the numeric one, because
                        // int.TryParse fails on "".
                        if (tb_Port.Text == string.Empty)
                            warn = appendToWarning(warn, "You Must enter a Port Number");
                        int p;
                        if (!int.TryParse(tb_Port.Text, out p))
                            warn = appendToWarning(warn, "Port number must be numeric only");
                        break;
                }
            }
            return warn;
        }

        private string appendToWarning(string warning, string mes)
        {
            // The first message is taken as is; later ones follow a newline, so "A" then "B" gives
            // "A", a newline, "B".
            if (warning == string.Empty)
                warning = mes;
            else
                warning = string.Format("{0}{1}{2}", warning, Environment.NewLine, mes);

            return warning;
        }

        /// <summary>
        /// Keeps a text box to digits: letters, symbols, spaces and punctuation are suppressed
        /// unless a modifier is held, and Ctrl+V pastes only the clipboard's digits.
        /// </summary>
        private void numericTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // all of this is so we can block cutting and pasting letters, while allowing everything else

            //allowed keys
            if ((e.KeyCode == Keys.PageUp)
            || (e.KeyCode == Keys.PageDown)
            || (e.KeyCode == Keys.Down)
            || (e.KeyCode == Keys.Up)
            || (e.KeyCode == Keys.Left)
            || (e.KeyCode == Keys.Right)
            || (e.KeyCode == Keys.Delete))
            {
                e.SuppressKeyPress = false;
                return;
            }

            // The key code is cast to a char, so letter keys test as letters, for example Keys.A
            // is 'A'. The top-row digit keys map to '0' to '9' and pass through.
            char ch = (char)e.KeyCode;
            bool modifyKeys = e.Control || e.Alt || e.Shift;
            bool otherKeys = (char.IsLetter(ch) || char.IsSymbol(ch) || char.IsWhiteSpace(ch) || char.IsPunctuation(ch));

            // Any Ctrl, Alt or Shift combination skips this block, which is why pasting is handled
            // separately below.
            if (!modifyKeys && otherKeys)
                e.SuppressKeyPress = true;

            if (e.Control && e.KeyCode == Keys.V)
            {
                string txt = Clipboard.GetText();
                string str = "";

                // Keeps only the digit characters of the clipboard text, so "12-34" becomes
                // "1234".
                for (int i = 0; i < txt.Length; i++)
                {
                    if (Char.IsDigit(txt[i]))

                        str += txt[i].ToString();

                }

                // When characters were removed, the normal paste is suppressed and the digits
                // replace the selection by hand, with the caret placed after them. For example,
                // pasting "a5" into "12|" gives "125".
                if (str != txt)
                {
                    e.SuppressKeyPress = true;

                    TextBox tb = (TextBox)sender;
                    int start = tb.SelectionStart;
                    string tbtext = tb.Text;

                    tbtext = tbtext.Remove(tb.SelectionStart, tb.SelectionLength);
                    tbtext = tbtext.Insert(tb.SelectionStart, str);

                    tb.Text = tbtext;
                    tb.SelectionStart = start + str.Length;
                    return;
                }
                else
                {
                    // A clipboard holding only digits is pasted normally.
                    e.SuppressKeyPress = false;
                }
            }

        }


        private void Cbo_KeyPress(object sender, KeyPressEventArgs e)
        {
            //- a combobox will 'auto - complete'.  It will show the closest
            // hit in the drop down while you are typing.  This seemed like
            // undesired behavior here so we've turned that off and placed this
            // routine to make the combobox jump to the typed in selection
            // instead.  This particular handler is set in the KeyPress event 
            // of the combobox

            //- cast the sender so we can mess with it
            ComboBox cbo = (ComboBox)sender;
            //- always pop the thing open
            cbo.DroppedDown = true;
            // Built as the text the combo would hold after this key, then used to look up an item.
            string fullString = "";

            if (e.KeyChar == '\b') //- backspace
            {
                // Backspace with the caret at position 0 or 1 empties the text instead of
                // searching.
                if (cbo.SelectionStart <= 1)
                {
                    cbo.Text = "";
                    return;
                }
                else
                {
                    // With no selection the last character is dropped; with a selection, which is
                    // the auto-filled tail, the text up to one before SelectionStart is kept. For
                    // example, "Smith" with "ith" selected (start 2) becomes "S".
                    if (cbo.SelectionLength == 0)
                        fullString = cbo.Text.Substring(0, cbo.Text.Length - 1);
                    else
                        fullString = cbo.Text.Substring(0, cbo.SelectionStart - 1);
                }
            }
            else
            {
                // A typed key is appended to the whole text, or to the part before the selection
                // when the tail is highlighted.
                if (cbo.SelectionLength == 0)
                    fullString = cbo.Text + e.KeyChar.ToString();
                else
                    fullString = cbo.Text.Substring(0, cbo.SelectionStart) + e.KeyChar.ToString();
            }

            //- Check against the string we have.  Rather than the closest match
            // we are looking for the full string.
            // If we find it, then we'll do the jump, otherwise don't
            int index = -1;
            // FindString returns the first item that begins with the text, ignoring case, or -1
            // when none does.
            index = cbo.FindString(fullString);
            if (index != -1)
            {
                cbo.SelectedText = "";
                // Selects the found item and highlights everything after the typed prefix, so the
                // next key replaces that tail. For example, typing "Apr" against "Apricot"
                // highlights from position 3.
                cbo.SelectedIndex = index;

                cbo.SelectionStart = fullString.Length;
                cbo.SelectionLength = cbo.Text.Length;
                // The key is marked handled in both branches, so a key that matches no item is
                // simply dropped.
                e.Handled = true;
            }
            else
                e.Handled = true;

        }

        private void cb_ConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only one connection group is visible at a time: index 1 shows the file settings,
            // index 2 the socket settings, and anything else hides both.
            switch (cb_ConnectionType.SelectedIndex)
            {
                case -1:
                case 0: //connection detail
                    gb_FileIO.Visible = false;
                    gb_Socket.Visible = false;
                    break;
                case 1: //FILE_IO
                    gb_FileIO.Visible = true;
                    gb_Socket.Visible = false;
                    break;
                case 2: //SOCKET_IO
                    gb_FileIO.Visible = false;
                    gb_Socket.Visible = true;
                    break;
            }
        }

        private void btn_OutBrowse_Click(object sender, EventArgs e)
        {
            fb.Description = "Path to where results should be saved";
            fb.ShowNewFolderButton = false;

            // tb_Path changes only when the dialog returns OK; Cancel leaves the current path.
            if (fb.ShowDialog() == DialogResult.OK)
            {
                tb_Path.Text = fb.SelectedPath;
            }
        }

        private void cb_NameType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // tb_Name is shown only for index 1, the same case in which validateHost requires a
            // name.
            switch (cb_NameType.SelectedIndex)
            {
                case -1: //select Not Applicable
                case 0: //Not Applicable
                case 2: //Add Date
                case 3://AddDateTime
                    tb_Name.Visible = false;
                    break;

                case 1: //append
                    tb_Name.Visible = true;
                    break;
            }
        }

        private void cb_ExtensionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // tb_Extension is shown only for index 1, the same case in which validateHost requires
            // an extension.
            switch (cb_ExtensionType.SelectedIndex)
            {
                case -1: //select Not Applicable
                case 0: //Not Applicable
                case 2: //Add Date
                case 3://AddDateTime
                    tb_Extension.Visible = false;
                    break;

                case 1: //append
                    tb_Extension.Visible = true;
                    break;
            }
        }

        private void ckb_IncludePanelTest_CheckedChanged(object sender, EventArgs e)
        {
            // Including panel tests forces panel sending on. The resulting event on ckb_SendPanels
            // finds it checked and changes nothing, so the two handlers do not loop.
            if (ckb_IncludePanelTest.Checked && !ckb_SendPanels.Checked)
            {
                ckb_SendPanels.Checked = true;
                return;
            }
        }

        private void ckb_SendPanels_CheckedChanged(object sender, EventArgs e)
        {
            // Turning panel sending off also clears the dependent include-tests box.
            if (!ckb_SendPanels.Checked & ckb_IncludePanelTest.Checked)
                ckb_IncludePanelTest.Checked = false;
        }

        private void btn_removeHost_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first, with an extra paragraph when the current host is
            // REMOTE. Only OK proceeds.
            if (cb_hosts.SelectedIndex == -1) return;
            string mess = "Removing a Host will permanently remove it from the xLab system.";

            if (currentHost.device.dev_location == DeviceLocation.REMOTE)
                mess += Environment.NewLine + "In addition, the Host you selected is a 'Remote' Host (meaning that it is supported through an prineTia).  You should remove it from the prineTia before removing it from here.";

            DialogResult r = MessageBox.Show(mess, "Warning", MessageBoxButtons.OKCancel);
            if (r == DialogResult.OK)
            {
                xDeviceHelper device = new xDeviceHelper();
                // host_auto is set to false and written as a MODIFIED host before deleteHost is
                // called.
                currentHost.host_auto.Set(false);
                currentHost.status = eStatus.MODIFIED;
                hh.writeHost(currentHost, false);
                hh.deleteHost(currentHost);

                // After removal, the host panels are hidden and the host combo and rule list boxes
                // are refilled.
                tabControl1.Visible = false;
                gb_InBound.Visible = false;
                gb_LocalParameters.Visible = false;
                fillHostListBox();
                setupListBoxs();

            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, meaning Dispose was called
            // directly rather than from a finalizer; the base class is always disposed afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
