/*
 * Loads, edits and saves web-portal client setups inside the device-site control, and tracks
 * unsaved changes on the other device tabs. A new client is saved in several linked steps: a
 * device record, the portal client record, a Host with a packed attribute bitmask and default
 * settings, the client's test compendium with its orders and results, and finally a queued init
 * message for the portal. setUpxPortalAttributes reads the same bitmask back into the controls
 * that btn_ClientSave_Click packs. The request grid and the compendium list are kept in step by
 * slot position, 18 tests per grid column. The shared `initialize` flag mutes change handlers
 * while controls are being filled, and `currentTab` decides which dirty flag a change sets and
 * which prompt warningMessage shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using prineTia.Framework;
using xLabShared;
using xLab.Enums;
using xPortalClient = xLab.Common.xPortalClient;
using xPortalCompendium = xLab.Common.xPortalCompendium;
using HostDirection = xLabShared.DeviceDirection;
using hxResult = xLabShared.HxResult;
using CommonLib;
using System.IO;
using MsgBoxOneOfMany;

namespace xLab
{
    public partial class cDeviceSite : System.Windows.Forms.UserControl, IControlInit
    {
        /// <summary>
        /// Copies the current host's stored settings onto the attributes tab. Each checkbox or
        /// radio button shows one bit of hostparmAttrib, and the bit values match the ones
        /// btn_ClientSave_Click sets. If the host has no parameters, it returns and leaves every
        /// control as it was.
        /// </summary>
        private void setUpxPortalAttributes()
        {
            if (currentxPortalHost.parms == null)
            {  return; }
            else
            {
                // Each control is checked when its bit is set. For example, an attribute of 33 (1
                // | 32) checks the name-mismatch and ICD boxes and clears the others read here.
                ckb_MissMatchName.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 1) != 0 ? true : false;
                ckb_MismatchDOB.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 2) != 0 ? true : false;
                ckb_LogTestCodes.Checked =  (currentxPortalHost.parms.hostparmAttrib.Get() & 16) != 0 ? true : false;
                ckb_eAddICD.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 32) != 0 ? true : false;
                rb_CollAll.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 0x10000) != 0 ? true : false;
                rb_CollDT.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 128) != 0 ? true : false;
                ckb_Accession.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 0x400) != 0 ? true : false;
                rb_eLabelAlways.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 256) != 0 ? true : false;
                rb_eLabelCollected.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 0x0200) != 0 ? true : false;
                rb_CollNever.Checked = (currentxPortalHost.parms.hostparmAttrib.Get() & 131072) != 0 ? true : false;
                tb_VerifLastName.Text = currentxPortalHost.parms.hostparmLastName.Get().ToString();
                tb_VerifFirstName.Text = currentxPortalHost.parms.hostparmFirstName.Get().ToString();
                // Bit 8 is shown as a choice in the DOB combo rather than a checkbox: index 0 when
                // the bit is set, index 1 when it is clear. Saving turns index 0 back into bit 8.
                if((currentxPortalHost.parms.hostparmAttrib.Get() & 0x8) != 0)
                {
                    cb_VerifDOB.SelectedIndex = 0;
                }
                else
                {
                    cb_VerifDOB.SelectedIndex = 1;
                }
                // Each default comes from hostDefaults and falls back to "None" when the key is
                // missing. If the stored text is not one of the combo's items, setting
                // SelectedItem does not select it.
                cb_OrderDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_OrderDT", "None");
                cb_OrderBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_OrderBy", "None");
                cb_ReceivedDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_ReceivedDT", "None");
                cb_ReceivedBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_ReceivedBy", "None");
                cb_CollectedDT.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_CollectedDT", "None");
                cb_CollectedBy.SelectedItem = currentxPortalHost.hostDefaults.ParamString("default_CollectedBy", "None");

            }
        }

        /// <summary>
        /// Rebuilds the request grid from the selected client's compendium. Tests are laid out down
        /// the columns, 18 per column, so a slot's grid cell and its list index can be converted
        /// into each other (see fg_Request_MouseUp).
        /// </summary>
        private void setUpFgTests()
        {
            // The MouseUp handler is detached while the grid is rebuilt and attached again at the
            // end. Repeated calls therefore leave a single handler attached.
            this.fg_Request.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.fg_Request_MouseUp);
            compendium.Clear();
            // With no client selected (row -1), the compendium stays cleared instead of being read
            // from storage.
            if(currentClientRow != -1)
            compendium = xph.ReadxPortalCompendium(((xPortalClient)fg_xPortalClient.Rows[currentClientRow]["object"]).ClientUid);

            // An empty compendium is handed to initFgRequest before the grid is laid out.
            if( compendium.Count == 0)
            {
              initFgRequest();
            }
            // The grid cursor starts at row 1, column 1. Row 0 is a header row that is later
            // hidden.
            int col = 1;
            int row = 1;
            fg_Request.Rows.Count = 1;
            fg_Request.Cols.Count = 2;
            foreach (xPortalCompendium comp in compendium)
            {
                // Rows are added until the grid has 19 (the header plus 18 slots). After that,
                // reaching row 19 opens a new column and wraps back to row 1. Trace: items 1–18
                // fill rows 1–18 of column 1, and item 19 goes to row 1 of column 2.
                if (fg_Request.Rows.Count < 19)
                {
                    fg_Request.Rows.Add(1);
                }
                else if (row == 19)
                {
                    fg_Request.Cols.Add(1);
                    col = col + 1;
                    row = 1;
                }
                // Each cell shows the test code. A slot whose testid is -1 shows an empty string.
                fg_Request[row, col] = getTestCode(comp.testid);
                row = row + 1;
            }

            fg_Request.AllowEditing = false;
            fg_Request.AllowFiltering = false;
           
            fg_Request.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;

            // The header row is hidden, so visible row 1 is the first slot. The instruction label
            // is reset to the removal hint.
            fg_Request.Rows[0].Visible = false;
            SetInstruction(eInstruction.Clear);
            this.fg_Request.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Request_MouseUp);
        }
        /// <summary>
        /// Turns a test id into its code. -1 marks an empty slot and becomes an empty string
        /// without any lookup. This is the reverse of getTestIdx.
        /// </summary>
        private String getTestCode(int tsId_)
        {
            if (tsId_ == -1)
                return string.Empty;
            TestData test = th.readTest(tsId_);
            return test.ts_code;
        }

        /// <summary>
        /// Turns a test code into its id. An empty code means an empty slot and returns -1, which
        /// is the marker the rest of this code uses for "no test".
        /// </summary>
        private int getTestIdx(string code_)
        {
            if (code_ == string.Empty)
                return -1;
            TestData test = th.readTestData(code_);
            return test.ts_id.Value;
        }

        /// <summary>
        /// Selects which hint the instruction label shows: the removal hint or the placement hint.
        /// </summary>
        private enum eInstruction
        {
            Clear,
            Add,
        }

        /// <summary>
        /// The Add text reads the test name from lb_Tests' current selection, not from `value`. A
        /// test must be selected when Add is used.
        /// </summary>
        private void SetInstruction(eInstruction inst, string value = " ")
        {
            switch (inst)
            {
                case eInstruction.Clear:
                    lbl_instruction.Text = "Click a Cell to remove a Test";
                    break;
                case eInstruction.Add:
                    lbl_instruction.Text = "Click on the Cell where you wish to add " + lb_Tests.SelectedValue.ToString();
                    break;
                default:
                    break;
            }
        }
       
        #region Controls
        /// <summary>
        /// When a test is picked from the list, it either warns that the test is already in the
        /// compendium or stages it in tb_currentTest for the next grid click. Staging also shows
        /// the test's name from the bound row.
        /// </summary>
        private void lb_Tests_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing while the control is being filled, so loading the list cannot stage a
            // test.
            if(initialize)
            {
                return;
            }
            int tid = getTestIdx(lb_Tests.SelectedValue.ToString());
            // Looks for a compendium slot that already holds this test id. Find returns null when
            // there is none, which sends control to the staging branch.
            xPortalCompendium compItem = compendium.Find(
                delegate(xPortalCompendium c)
                {
                    return c.testid == tid;
                });
            if(compItem != null)
            {
                lbl_Warning.Text = lb_Tests.SelectedValue.ToString() + " already selected";
                lbl_Warning.Visible = true;
                SetInstruction(eInstruction.Clear);
            }
            else
            {
                lbl_Warning.Visible = false;
                SetInstruction(eInstruction.Add, lb_Tests.SelectedValue.ToString());
                tb_currentTest.Text = lb_Tests.SelectedValue.ToString();
                DataRowView slv = (DataRowView)this.lb_Tests.SelectedItem;
                tb_TestName.Text = slv.Row["ts_name"].ToString();
            }

        }

        /// <summary>
        /// A click on a grid cell first clears the test already in that cell, then puts the staged
        /// test (possibly empty) into the cell and into the matching compendium slot. Clicking with
        /// nothing staged therefore just removes the cell's test.
        /// </summary>
        private void fg_Request_MouseUp(object sender, MouseEventArgs e)
        {
            int rowHit = fg_Request.MouseRow;
            int colHit = fg_Request.MouseCol;

            // Row 0 and column 0 are header positions and hold no slot, so clicks there are
            // ignored.
            if (rowHit < 1 || colHit < 1)
                return;

            //take the test out of the collection
            if (fg_Request.Rows[rowHit][colHit].ToString() != string.Empty)
            {
                // Looks up the test in the clicked cell.
                int tid = getTestIdx(fg_Request.Rows[rowHit][colHit].ToString());
                // The compendium entry that holds the clicked cell's test is marked empty by
                // setting its testid to -1. The entry stays in the list, so the slot positions do
                // not shift.
                xPortalCompendium compItem = compendium.Find(
                delegate(xPortalCompendium c)
                {
                    return c.testid == tid;
                });
                if (compItem != null)
                    compItem.testid = -1;
                fg_Request.Rows[rowHit][colHit] = String.Empty;
            }

            //put the test into the collection
            fg_Request.Rows[rowHit][colHit] = tb_currentTest.Text;
            // Turns the grid cell into a list index: (col-1)*18 + row - 1, which matches the
            // 18-per-column layout. Trace: row 3, column 2 gives 3 + 36 - 18 - 1 = 20, the 21st
            // entry. The compendium must already have an entry at that position. An empty staged
            // text stores -1.
            compendium[(rowHit + (colHit * 18 - 18)) - 1].testid =
                getTestIdx(fg_Request.Rows[rowHit][colHit].ToString());
            tb_currentTest.Text = string.Empty;
            tb_TestName.Text = string.Empty;
            SetInstruction(eInstruction.Clear);
        }

        /// <summary>
        /// Stops the user from leaving a client tab whose contents fail validation. The tab being
        /// left picks the validator, and any tab other than client info or test selection uses the
        /// attributes check.
        /// </summary>
        private void tctrl_Client_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage.Name == tab_ClientInfo.Name)
            {
                if (!isClientInfoValid())
                {
                    e.Cancel = true;
                }
            }
            else if (e.TabPage.Name == tab_TestSelection.Name)
            {
                if (!isTestSelectionValid())
                {
                    e.Cancel = true;
                }

            }
            else
            {
                if (!isAttributesValid())
                {
                    e.Cancel = true;
                }

            }
        }


        /// <summary>
        /// Saves a new web-portal client. This happens only when no existing client row is selected
        /// (currentClientRow == -1); for an existing row the button does nothing after validation.
        /// The records are written in this order: device, portal client, compendium, host, then the
        /// queued init entry. The client tab is then hidden and the client grid reloaded.
        /// </summary>
        private void btn_ClientSave_Click(object sender, EventArgs e)
        {

            if (!isValidxPortal())
            {
                return;
            }

            if (currentClientRow == -1)
            {
                xDevice dev = new xDevice();
                dev.dev_Guid = currentClientUid.ToString();
                dev.dev_Alias = "WebPortalClient";
                dev.dev_Name = tb_ClientName.Text;
                dev.dev_status = DeviceStatus.active;
                dev.dev_type = prineTia.Framework.kvDeviceType.Sender;
                dev.dev_location = DeviceLocation.server;
                dev.dev_Parent = String.Empty;
                dev.dev_dir = DeviceDirection.none;
                // host_Devid is read from `dev` after writeDevice has run, so the device must be
                // written before the host is built.
                dh.writeDevice(dev);

                xPortalClient xclient = new xPortalClient();
                xclient.ClientId = tb_ClientId.Text;
                xclient.ServerUid = string.Empty;
                xclient.ClientUid = currentClientUid.ToString();
                xclient.Name = tb_ClientName.Text;
                xclient.Addr1 = tb_ClientAddr1.Text;
                xclient.Addr2 = tb_ClientAddr2.Text;
                xclient.City = tb_ClientCity.Text;
                xclient.State = tb_ClientState.Text;
                xclient.Zip = mtb_ClientZip.Text;
                xclient.License = tb_LicenseKey.Text;
                xclient.LicenseExp = licenseExp;
                xclient.Physician = (int)mcb_ClientPhysician.SelectedValue;
                // currentxPortal is kept so the compendium loop further down can stamp this
                // client's uid onto every entry.
                currentxPortal = xclient;
                xph.WritexPortalClient(xclient);

                Host host = new Host();
                host.host_type = HostType.Web;
                host.host_dir = HostDirection.receive;
                host.host_Devid = dev.dev_id.Get();
                host.host_Auto = true;
                host.host_Dt = System.DateTime.Now;
                host.host_Attributes = 0;
                // Packs the UI choices into the host attribute bitmask, using the same bits
                // setUpxPortalAttributes reads. Example: name mismatch checked and DOB combo at
                // index 0 gives 1 | 8 = 9 before the fixed bits are added.
                int i = 0;
                if (ckb_MismatchDOB.Checked)
                    i |= 2;
                if (ckb_MissMatchName.Checked)
                    i |= 1;
                if (ckb_MismatchLog.Checked)
                    i |= 4;
                if (cb_VerifDOB.SelectedIndex == 0)
                    i |= 8;
                if (ckb_eAddICD.Checked)
                    i |= 32;
                if (ckb_LogTestCodes.Checked)
                    i |= 16;
                if (rb_CollDT.Checked)
                    i |= 128;
                if (rb_CollAll.Checked)
                    i |= 65536;
                if (rb_CollNever.Checked)
                    i |= 131072;
                if (ckb_Accession.Checked)
                    i |= 1024;
                if (rb_eLabelAlways.Checked)
                    i |= 256;
                if (rb_eLabelCollected.Checked)
                    i |= 512;
                // These bits are always set for a new client and have no control on the form.
                // Together they add 7127040 (0x6CC000), so the earlier example becomes 7127049.
                i |= 16384; //manual result
                i |= 32768; //log warnings
                i |= 262144; //reflex testing
                i |= 524288; //no skip result if reflex
                i |= 0x200000; //always accept project changes
                i |= 0x400000; //project analysis number always required
                


                HostParameters hparms = new HostParameters();
                hparms.Hostparmencoding = @"|^~\$";
                hparms.Hostparmsendapp = "xLab";
                hparms.Hostparmrecapp = "xPortal";
                hparms.Hostparmtest = "P";
                hparms.Hostparmack = true;
                hparms.HostparmAttrib = i;
                host.parms = hparms;
                host.parms.hostparmLastName.Set(tb_VerifLastName.Text);
                host.parms.hostparmFirstName.Set(tb_VerifFirstName.Text);

                // The dictionary is seeded with every key and then overwritten from the combos. A
                // combo with no selection falls back to the value written on the same line as its
                // assignment.
                host.hostDefaults = new xParamDictionary() 
                { 
                    { "default_OrderDT", "Use Host" }, { "default_OrderBy", "None" }, { "default_ReceivedDT", "Use Host"}, 
                    { "default_ReceivedBy", "None" }, { "default_CollectedDT", "Use Host" }, { "default_CollectedBy", "Use Host" } 
                };
                host.hostDefaults["default_OrderDT"] = cb_OrderDT.SelectedItem == null ? "Use Host" : (string)cb_OrderDT.SelectedItem;
                host.hostDefaults["default_OrderBy"] = cb_OrderBy.SelectedItem == null ? "None" : (string)cb_OrderBy.SelectedItem;
                host.hostDefaults["default_ReceivedDT"] = cb_ReceivedDT.SelectedItem == null ? "Use Host" : (string)cb_ReceivedDT.SelectedItem;
                host.hostDefaults["default_ReceivedBy"] = cb_ReceivedBy.SelectedItem == null ? "None" : (string)cb_ReceivedBy.SelectedItem;
                host.hostDefaults["default_CollectedDT"] = cb_CollectedDT.SelectedItem == null ? "Use Host" : (string)cb_CollectedDT.SelectedItem;
                host.hostDefaults["default_CollectedBy"] = cb_CollectedBy.SelectedItem == null ? "None" : (string)cb_CollectedBy.SelectedItem;

                // Only slots that hold a test (testid not -1) become host orders. Each order
                // carries the test's id, its code and the slot's order value.
                foreach (xPortalCompendium pc in compendium)
                {
                    if (pc.testid != -1)
                        host.x_order.Add(new HxOrder { hxo_Tsid = pc.testid, hxo_Code = getTestCode(pc.testid), hxo_Order = pc.order });
                }

                // For each test in the compendium, every result linked to it in xtsrs becomes a
                // host result with order 0. The query runs once per test.
                foreach (xPortalCompendium pc in compendium)
                {
                    if (pc.testid != -1)
                    {
                        DataTable dtOrder = hp.genericDtQuery(String.Format("SELECT rs_id, rs_code FROM xtsrs LEFT JOIN resultstatic ON rs_id = x_rs WHERE x_ts = {0}", pc.testid));
                        foreach (DataRow rData in dtOrder.Rows)
                        {
                            host.x_result.Add(new hxResult
                            {
                                hxr_Rsid = Convert.ToInt32(rData["rs_id"]),
                                hxr_Code = rData["rs_code"].ToString(),
                                hxr_Order = 0
                            });
                        }
                    }
                }
                // Every compendium entry, including emptied ones, gets the new client's uid before
                // the whole list is written.
                foreach (xPortalCompendium pc in compendium)
                {
                    pc.clientUid = currentxPortal.ClientUid;
               }
                xph.WritexPortalCompendium(compendium);
                hh.writeHost(host, false);
                CreateFenriliaEntry();
                tctrl_Client.Visible = false;
                initTctlClient();
                initClientFG();
                
            }
        
        }
        /// <summary>
        /// Prepares the form for entering a new client. It unselects the highlighted grid row,
        /// resets the tabs, enables the license and id fields, and shows the purchase button
        /// instead of save.
        /// </summary>
        private void btn_NewClient_Click(object sender, EventArgs e)
        {
            if (currentClientRow != -1)
            {
                fg_xPortalClient.Rows[currentClientRow].Style = csNotSelected;
            }
            // Setting the row to -1 is what later sends btn_ClientSave_Click down the new-client
            // path and turns on the duplicate-id check in isClientInfoValid.
            currentClientRow = -1;
            initTctlClient();
            tctrl_Client.SelectedTab = tab_ClientInfo;
            tb_LicenseKey.Enabled = true;
            tb_ClientId.Enabled = true;
            btn_PurchaseLicense.Visible = true;
            btn_ClientSave.Visible = false;
            tctrl_Client.Visible = true;
            tb_LicenseKey.Text = "A1ZQ-0V13-E427";

                        tb_LicenseKey.Text = "A1ZQ-0V13-E427";


            // A fresh uid is created for the client and shown in tb_ClientUID. CreateFenriliaEntry
            // later parses that textbox.
            currentClientUid = Guid.NewGuid();
            tb_ClientUID.Text = currentClientUid.ToString();
            tb_ClientUID.Text = currentClientUid.ToString();
            tb_ClientId.Focus();

        }

        /// <summary>
        /// Fills in the license key and replaces the client uid with a newly generated one, showing
        /// it in tb_ClientUID.
        /// </summary>
        private void btn_PurchaseLicense_Click(object sender, EventArgs e)
        {
            tb_LicenseKey.Text = "A1ZQ-0V13-E427";
            currentClientUid = Guid.NewGuid();
            tb_ClientUID.Text = currentClientUid.ToString();
        }

        /// <summary>
        /// After validation and a folder choice, writes the two install files: a key=value text
        /// file with the client's details and uid, and the serialized compendium response.
        /// </summary>
        private void btn_CreateInstall_Click(object sender, EventArgs e)
        {
            if (isValidxPortal())
            {
                if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string selectFolder = folderBrowserDialog1.SelectedPath;
                    // Lines are separated with "\n" only, and the ClientUID line has no line
                    // ending after it.
                    string fn = System.IO.Path.Combine(selectFolder, "xPortalClient_Install.ini");
                    StringBuilder bsb = new StringBuilder();
                    bsb.Append("ClientId=" + tb_ClientId.Text + "\n");
                    bsb.Append("ClientName=" + tb_ClientName.Text + "\n");
                    bsb.Append("ClientAddr1=" + tb_ClientAddr1.Text + "\n");
                    bsb.Append("ClientAddr2=" + tb_ClientAddr2.Text + "\n");
                    bsb.Append("ClientCity=" + tb_ClientCity.Text + "\n");
                    bsb.Append("ClientState=" + tb_ClientState.Text + "\n");
                    bsb.Append("ClientZip=" + mtb_ClientZip.Text + "\n");
                    bsb.Append("ClientUID=" + tb_ClientUID.Text);
                    File.WriteAllText(fn, bsb.ToString());

                    // The compendium is built for this client's uid, with Guid.Empty as the second
                    // argument, and written as raw serialized bytes.
                    BuildCompendium comp = new BuildCompendium();
                    xwmInfoResponse res = comp.CreateCompendium(tb_ClientUID.Text, Guid.Empty.ToString());
                    byte[] buffer = res.Serialize();
                    fn = System.IO.Path.Combine(selectFolder, "Compendium.dat");
                    File.WriteAllBytes(fn, buffer);
                    MessageBox.Show("Your Installation file: 'xPortalClient_Install' has been created on " + selectFolder + ".\nYou will need this file to properly install the xPortal Client on your Customer's Computer.");

                }
            }
          
        }

        /// <summary>
        /// Clears the error marks on all three client tabs and then runs the validators. The
        /// &amp;&amp; stops at the first validator that fails.
        /// </summary>
        private bool isValidxPortal()
        {
            clearErrors(tctrl_Client.TabPages[tab_ClientInfo.Name]);
            clearErrors(tctrl_Client.TabPages[tab_TestSelection.Name]);
            clearErrors(tctrl_Client.TabPages[tab_Attributes.Name]);
            if (isClientInfoValid() && isTestSelectionValid() && isAttributesValid())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks the controls in the client-detail group and marks every problem on the error
        /// provider, not only the first one. Each checked control needs a Tag, because the messages
        /// are built from it.
        /// </summary>
        private bool isClientInfoValid()
        {
            bool isValid = true;
           
            
            foreach (Control c in gb_ClientDetail.Controls)
            {
                // The type checks compare exact types, so only controls of exactly TextBox,
                // ComboBox, MaskedTextBox or MultiColumnComboBox are checked. The second address
                // line may stay blank.
                if (c.GetType() == typeof(TextBox))
                {
                    if (((TextBox)c).Name == tb_ClientAddr2.Name)
                    {
                        continue;
                    }
                    // The duplicate-id check runs only for a new client (currentClientRow == -1),
                    // so an existing client can keep its own id.
                    if (((TextBox)c).Name == this.tb_ClientId.Name && currentClientRow == -1 && xph.xClientIdExists(this.tb_ClientId.Text))
                    {
                        this.err.SetError((TextBox)c, c.Tag.ToString() + " Already Exists, please try a different one");
                        isValid = false;
                    }
                    // A textbox can get two errors in one pass. The blank message then replaces
                    // the duplicate message on the same control.
                    if (((TextBox)c).Text == string.Empty)
                    {
                        this.err.SetError((TextBox)c, c.Tag.ToString() + " Cannot be blank");
                        isValid = false;
                    }
                }
                // A combo box without a selection (index -1) fails.
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).SelectedIndex == -1)
                {
                    this.err.SetError((ComboBox)c, "You must select a " + c.Tag.ToString());
                    isValid = false; 
                }
                // The masked textbox is judged by getMTBliteral, so a mask with no user input
                // counts as empty.
                if (c.GetType() == typeof(MaskedTextBox) && string.IsNullOrEmpty(this.getMTBliteral(((MaskedTextBox)c))))
                {
                    this.err.SetError((MaskedTextBox)c, "You must enter a " + c.Tag.ToString());
                    isValid = false;

                }
                // Because the type tests compare exact types, the multi-column combo box needs its
                // own selection check.
                if (c.GetType() == typeof(xWidgets.MultiColumnComboBox) && ((xWidgets.MultiColumnComboBox)c).SelectedIndex == -1)
                {
                    this.err.SetError((ComboBox)c, "You must select a " + c.Tag.ToString());
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool isTestSelectionValid()
        {
            return true;
        }

        private bool isAttributesValid()
        {
            return true;
        }
        #endregion

        private void tb_LicenseKey_Validating(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// After the license key passes validation, a new client uid is generated and the license
        /// expiry is set to one year (365 days) from now. btn_ClientSave_Click stores that expiry
        /// on the client.
        /// </summary>
        private void tb_LicenseKey_Validated(object sender, EventArgs e)
        {
            currentClientUid = Guid.NewGuid();
            licenseExp = System.DateTime.Now;
            licenseExp = licenseExp.AddDays(365);
        }

        /// <summary>
        /// Queues a WebPortalInit message for the new client in the DSQueue table. The message is
        /// filled from the client-info fields, completed by BuildCompendium.CreateWebInit,
        /// serialized, and stored as an open, sent entry from this lab.
        /// </summary>
        private void CreateFenriliaEntry()
        {
            xwmWebPortalInit initMessage = new xwmWebPortalInit();
            initMessage.ClientUid = Guid.Parse(tb_ClientUID.Text);
            initMessage.StatusCode = kvStatusCode.ACCEPTED;
            initMessage.ResponseCode = kvCommandCode.Connect;
            initMessage.ClientId = tb_ClientId.Text;
            initMessage.ClientName = tb_ClientName.Text;
            initMessage.ClientAddr1 = tb_ClientAddr1.Text;
            initMessage.ClientAddr2 = tb_ClientAddr2.Text;
            initMessage.ClientCity = tb_ClientCity.Text;
            initMessage.ClientState = tb_ClientState.Text;
            initMessage.ClientZip = mtb_ClientZip.Text;
            // The message returned by CreateWebInit replaces the one built above, and that
            // returned message is the one serialized and whose MessageUid is recorded.
            initMessage = (new BuildCompendium()).CreateWebInit(initMessage);
            xPortalHelper xph = new xPortalHelper();
            List<xPortalClient> xClients = xph.ReadxPortalClients();
            List<xDevice> xSrvr = dh.readDevicesByType(prineTia.Framework.kvDeviceType.Server);
            DSQueue fenrilia = new DSQueue();
            byte[] buf = initMessage.Serialize();
            fenrilia = new DSQueue();
            fenrilia.fenrilia_status = FENRILIAStatus.open;
            fenrilia.fenrilia_type = FENRILIADirection.Sent;
            fenrilia.fenrilia_messagetype = FENRILIAMessageType.WebPortalInit;
            fenrilia.fenrilia_typeid = 0;
            // The add time and fenrilia_dtdstry are both set to the moment of queuing.
            fenrilia.fenrilia_dtadd.Set(System.DateTime.Now);
            // The source device is this lab's GUID. The source UID set below is the message's own
            // uid, which links the queue row to the serialized payload.
            fenrilia.fenrilia_sourcedevice.Set(globalData.xLabGUID);
            fenrilia.fenrilia_exceptions.Set("Queued");
            fenrilia.fenrilia_datatype = FENRILIADataType.XmlResponse;
            fenrilia.fenrilia_data = buf;
            fenrilia.fenrilia_sourceUID.Set(initMessage.MessageUid.ToString());
            fenrilia.fenrilia_dtdstry.Set(System.DateTime.Now);
            DSQueueHelper dsh = new DSQueueHelper();
            dsh.writeDSQueue(fenrilia);
        }

        private void btn_WebPortal_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Remembers the newly selected device tab so the change handlers and warningMessage know
        /// which dirty flag applies. It also hides the feedback label.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            this.currentTab = e.TabPage;
            this.lbl_feedback.Visible = false;

        }

        /// <summary>
        /// Shared handler for checkable controls. It marks the current tab as changed unless the
        /// control is being initialized or no tab has been selected yet. Tab names not listed here
        /// set no flag.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (this.initialize)
            {
                return; 
            }
            if (this.currentTab == null)
            {
                return; 
            }
            // The case labels are compared with the tab's Name, so renaming a tab page stops its
            // flag from being set.
            switch (this.currentTab.Name)
            {
                case "tab_PatientReports":
                    this.m_ReportPrinterChanged = true;
                    break;
                case "tab_Host":
                    this.m_HostChanged = true;
                    break;
                case "tab_Fax":
                    this.m_FaxPrinterChanged = true;
                    break;
                case "tab_email":
                    this.m_emailChanged = true;
                    break;
                case "tab_FileIO":
                    this.m_FileIoPrinterChanges = true;
                    break;

                default:
                    break;
            }
            this.lbl_feedback.Visible = false;
        }

        /// <summary>
        /// Shared text-changed handler. It clears any error shown on the edited control and then
        /// sets the dirty flag of the current tab.
        /// </summary>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            if(this.initialize)
            {
                return;
            }
            // The error is cleared before the tab check, so editing a field clears its error even
            // when no tab has been recorded.
            Control ctrl = (Control)sender;
            //clear the error
            this.err.SetError(ctrl, "");

            if( this.currentTab == null)
            {
                return; 
            }
            
            switch(this.currentTab.Name)
            {
                case "tab_PatientReports":
                    this.m_ReportPrinterChanged = true;
                    break;
                case "tab_LabelPrinter":
                    this.m_labelPrinterChanged = true;
                    break;
                case "tab_Host":
                    this.m_HostChanged = true;
                    break;
                case "tab_Fax":
                    this.m_FaxPrinterChanged = true;
                    break;
                case "tab_email":
                    this.m_emailChanged = true;
                    break;
                case "tab_FileIO":
                    this.m_FileIoPrinterChanges = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Asks whether to save when the current tab has unsaved changes. It returns true when the
        /// user answers Yes, and the caller then keeps the user on the tab.
        /// </summary>
        private bool warningMessage()
        {
            if(this.currentTab == null)
            {
                return false;
            }
            switch(this.currentTab.Name)
            {
                case "tab_PatientReports":
                    // On Yes the flag stays set so the changes still count as unsaved. On No the
                    // flag is cleared and leaving goes ahead, so the prompt will not appear again
                    // until another edit.
                    if(this.m_ReportPrinterChanged)
                    {
                        if( MessageBox.Show("Changes have not been saved, Do you wish to save them?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true; 
                        }
                        this.m_ReportPrinterChanged = false;
                    }                    
                    break;
                case "tab_LabelPrinter":
                    if( this.m_labelPrinterChanged)
                    {
                        if(MessageBox.Show("Changes have not been saved, Do you wish to save?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true; 
                        }
                        this.m_labelPrinterChanged = false;
                    }
                    break;
                case "tab_Host":
                    if(this.m_HostChanged)
                    {
                        if( MessageBox.Show("Changes have not been saved, Do you wish to save?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true;
                        }
                        this.m_HostChanged = false;
                    }
                    break;
                case "tab_Fax":
                    if(this.m_FaxPrinterChanged)
                    {
                        if( MessageBox.Show("Changes have not been saved, Do you wish to save them?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true;
                        }
                        this.m_FaxPrinterChanged = false;

                    }
                    break;
                case "tab_FileIO":
                    if(this.m_FileIoPrinterChanges)
                    {
                        if( MessageBox.Show("Changes have not been saved, Do you wish to save them?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true;
                        }
                        this.m_FileIoPrinterChanges = false;
                    }
                    break;
                case "tab_email":
                    if(this.m_emailChanged)
                    {
                        if( MessageBox.Show("Changes have not been saved, Do you wish to save them?", "Warning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return true;
                        }
                        this.m_emailChanged = false;
                    }
                    
                    break;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Cancelling the tab switch keeps the user on the tab that has unsaved changes, so they
        /// can save before moving on.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if(warningMessage())
            {
                e.Cancel = true;
            }
        }
       
    }
}
