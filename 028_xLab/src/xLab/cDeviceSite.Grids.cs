/*
 * Builds and handles the selection grids of the device configuration control. Location and
 * physician grids flip a clicked row between selected and not-selected styles and mirror each flip
 * into the doc or location list of the current printer, file I/O printer or host, tagging entries
 * NEW, MODIFIED or REMOVED and raising that device's changed flag. The row style's name is the
 * only record of a row's state, so setup code and click handlers must assign the same styles. The
 * client grid keeps each client object in its rows, and a click on a row loads that client's
 * device, then its host, then fills the client tab. Each grid's mouse handler is detached before
 * the grid is refilled and attached again after, so a refill never stacks duplicate handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Enums;
using xPortalClient = xLab.Common.xPortalClient;
using xPortalCompendium = xLab.Common.xPortalCompendium;

namespace xLab
{
    public partial class cDeviceSite : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Lists every location from lh.readLocationsAll() in the grid and marks a row selected
        /// when locList holds a matching entry that is not REMOVED. The hidden loc_id column is
        /// what fg_Locs_MouseDown later reads to find or create the device's entry for a clicked
        /// row.
        /// </summary>
        private void setupFGLocs(C1FlexGrid _fg, List<xLocation> locList)
        {            
            // Removing a delegate that is not attached does nothing, so this is harmless on first
            // setup; with the re-add at the end, repeated setups keep exactly one subscription.
            _fg.MouseDown -= new MouseEventHandler(fg_Locs_MouseDown);

            ABList<LOCATIONS> locations = new ABList<LOCATIONS>();
            locations = lh.readLocationsAll();

            // Column 0 and row 0 are the fixed header column and header row, so data rows start at
            // index 1, which is why the click handlers reject rows below 1.
            _fg.Cols.Count = 3;
            _fg.Rows.Count = 1;
            // The names let later code reach cells by "loc_id" and "Location" instead of by column
            // index.
            _fg.Cols[1].Name = "loc_id";
            _fg.Cols[2].Name = "Location";
            _fg.Rows[0]["Location"] = "Location Name";
            _fg.Cols[1].Visible = false;
            // Editing is turned off because clicks toggle the selection instead of editing cells.
            _fg.ExtendLastCol = true;
            _fg.AllowEditing = false;
            foreach (LOCATIONS thisLoc in locations)
            {
                _fg.Rows.Add();
                // The grid keeps the raw id; the location's name is display text only.
                _fg.Rows[_fg.Rows.Count - 1]["loc_id"] = thisLoc.loc_id.Get();
                _fg.Rows[_fg.Rows.Count - 1]["Location"] = thisLoc.loc_name.Get();

                // The match skips entries whose status is REMOVED, so those show as not
                // selected here.
                xLocation check = locList.Find(xl => xl.xdl_dlid.Get() == thisLoc.loc_id.Get() && xl.status != eStatus.REMOVED);
                if (check != null)
                {
                    // The style assigned here is read back by name in fg_Locs_MouseDown to decide
                    // which way the next click toggles, so it must match what the handler expects.
                    _fg.Rows[_fg.Rows.Count - 1].Style = csLocSelected;
                }
                else
                {
                    _fg.Rows[_fg.Rows.Count - 1].Style = csLocNotSelected;
                }
            }

            // Auto-sizing runs once after all rows are added, so the widths fit the longest
            // location name.
            _fg.AutoSizeCols();

            _fg.MouseDown += new MouseEventHandler(fg_Locs_MouseDown);
        }

        /// <summary>
        /// Shared by the fg_Docs, fg_FileIoDocs and fg_HostPhysicians grids and dispatched on the
        /// grid's Name. Example for doc 17: when absent from the list, selecting it adds a NEW
        /// entry, and deselecting it again drops that entry outright. An entry in MODIFIED state
        /// becomes REMOVED on deselect and returns to MODIFIED on reselect. A grid whose name
        /// matches no case still has its style flipped, but no list changes.
        /// </summary>
        private void fg_Docs_MouseDown(object sender, MouseEventArgs e)
        {
            C1FlexGrid _fg = (C1FlexGrid)sender;
            int currentRow = _fg.MouseRow;
            // Rejects the header row and any row index past the last row, so the cell reads below
            // always hit a data row.
            if (currentRow < 1 || currentRow > _fg.Rows.Count - 1) { return; }
            Row r = _fg.Rows[currentRow];
            // Any style name other than "NotSelected" counts as selected, so this click deselects.
            if (r.Style.Name.ToString() == "NotSelected") //switching from NotSelected to Selected
            {
                // In this branch the style changes before the list update; in the deselect branch
                // it changes after the switch. Either way, each click flips the style.
                r.Style = csDocSelected;

                switch (_fg.Name)
                {
                    case "fg_Docs":
                        {
                            // The match on xdl_type keeps a location entry with the same id from
                            // being taken for this physician.
                            xPhysician docCheck = m_currentPrinter.docList.Find(xp => xp.xdl_dlid.Get() == Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]) && xp.xdl_type == DocLocType.PHYSICIAN);

                            if (docCheck == null) //physician not yet in the list for this device, so it is being added
                            {
                                xPhysician addDoc = new xPhysician();
                                addDoc.xdl_dlid.Set(Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]));
                                addDoc.xdl_rpid.Set(m_currentPrinter.rpd_devid.Get());
                                addDoc.xdl_type = DocLocType.PHYSICIAN;
                                addDoc.status = eStatus.NEW;
                                m_currentPrinter.docList.Add(addDoc);
                            }
                            else
                            {
                                // Reselecting a REMOVED entry brings it back as MODIFIED instead
                                // of adding a second entry, so the list keeps one entry per id.
                                // NEW and MODIFIED entries are left unchanged.
                                if (docCheck.status == eStatus.REMOVED)
                                {
                                    docCheck.status = eStatus.MODIFIED;
                                }
                            }
                            // The flag is set even when the list did not change, for example when
                            // the entry was already NEW.
                            m_ReportPrinterChanged = true;
                        }
                        break;
                    case "fg_FileIoDocs":
                        {
                            xPhysician docCheck = m_CurrentFileIoPrinter.docList.Find(xp => xp.xdl_dlid.Get() == Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]) && xp.xdl_type == DocLocType.PHYSICIAN);

                            if (docCheck == null) //physician not yet in the list for this device, so it is being added
                            {
                                xPhysician addDoc = new xPhysician();
                                addDoc.xdl_dlid.Set(Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]));
                                addDoc.xdl_rpid.Set(m_CurrentFileIoPrinter.rpd_devid.Get());
                                addDoc.xdl_type = DocLocType.PHYSICIAN;
                                addDoc.status = eStatus.NEW;
                                m_CurrentFileIoPrinter.docList.Add(addDoc);
                            }
                            else
                            {
                                if (docCheck.status == eStatus.REMOVED)
                                {
                                    docCheck.status = eStatus.MODIFIED;
                                }
                            }
                            m_FileIoPrinterChanges = true;
                        }
                        break;
                    case "fg_HostPhysicians":
                        {
                            // Unlike the printer cases, the host match does not check xdl_type. It
                            // reads the id from fg_HostPhysicians, which in this case is the
                            // sender grid.
                            xPhysician docCheck = m_currentHost.docList.Find(hd => hd.xdl_dlid.Get() == Convert.ToInt32(fg_HostPhysicians.Rows[currentRow]["doc_id"]));

                            if (docCheck == null) //physician not yet in the list for this device, so it is being added
                            {
                                xPhysician addDoc = new xPhysician();
                                // The host id comes straight from host_Devid, while the printer
                                // cases read rpd_devid through Get().
                                addDoc.xdl_rpid.Set(m_currentHost.host_Devid);
                                addDoc.xdl_dlid.Set(Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]));
                                addDoc.xdl_type = DocLocType.PHYSICIAN;
                                addDoc.status = eStatus.NEW;
                                m_currentHost.docList.Add(addDoc);
                            }
                            else
                            {
                                if (docCheck.status == eStatus.REMOVED)
                                {
                                    docCheck.status = eStatus.MODIFIED;
                                }
                            }
                            m_HostChanged = true;
                        }
                        break;
                }
            }
            else //switching from Selected to NotSelected
            {
                switch (_fg.Name)
                {
                    case "fg_Docs":
                        {
                            // The id is read once so the Find predicate does not convert the cell
                            // again for every entry it tests.
                            int docid = Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]);
                            xPhysician docCheck = m_currentPrinter.docList.Find(xp => xp.xdl_dlid.Get() == docid && xp.xdl_type == DocLocType.PHYSICIAN);

                            if (docCheck != null) //physician already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                // A NEW entry leaves the list entirely, while a MODIFIED one stays
                                // in the list marked REMOVED; an entry with any other status is
                                // not changed.
                                if (docCheck.status == eStatus.NEW)
                                {
                                    m_currentPrinter.docList.Remove(docCheck);
                                }
                                else
                                {
                                    if (docCheck.status == eStatus.MODIFIED)
                                    {
                                        docCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_ReportPrinterChanged = true;
                        }
                        break;
                    case "fg_FileIoDocs":
                        {
                            int docid = Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]);
                            xPhysician docCheck = m_CurrentFileIoPrinter.docList.Find(xp => xp.xdl_dlid.Get() == docid && xp.xdl_type == DocLocType.PHYSICIAN);

                            if (docCheck != null) //physician already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                if (docCheck.status == eStatus.NEW)
                                {
                                    m_CurrentFileIoPrinter.docList.Remove(docCheck);
                                }
                                else
                                {
                                    if (docCheck.status == eStatus.MODIFIED)
                                    {
                                        docCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_FileIoPrinterChanges = true;
                        }
                        break;
                    case "fg_HostPhysicians":
                        {
                            int docid = Convert.ToInt32(_fg.Rows[currentRow]["doc_id"]);
                            // As in the select branch, the host lookup matches on id only.
                            xPhysician docCheck = m_currentHost.docList.Find(hd => hd.xdl_dlid.Get() == docid);

                            if (docCheck != null) //physician already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                if (docCheck.status == eStatus.NEW)
                                {
                                    m_currentHost.docList.Remove(docCheck);
                                }
                                else
                                {
                                    if (docCheck.status == eStatus.MODIFIED)
                                    {
                                        docCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_HostChanged = true;
                        }
                        break;
                }
                // The style is set after the list update, so a later click always sees this row as
                // not selected.
                r.Style = csDocNotSelected;
            }
        }

        /// <summary>
        /// The location counterpart of fg_Docs_MouseDown, covering the fg_Locs, fg_FileIoLocs and
        /// fg_HostLocations grids. It applies the same NEW/MODIFIED/REMOVED rules, but its three
        /// cases all match on xdl_type LOCATION, and both branches set the row style after the
        /// switch.
        /// </summary>
        private void fg_Locs_MouseDown(object sender, MouseEventArgs e)
        {
            C1FlexGrid _fg = (C1FlexGrid)sender;
            int currentRow = _fg.MouseRow;
            // Same bounds check as the physician handler, so loc_id below is read only from data
            // rows.
            if (currentRow < 1 || currentRow > _fg.Rows.Count - 1) { return; }
            Row r = _fg.Rows[currentRow];
            // The id is read once before the branches and used by every lookup. Convert.ToInt32
            // turns a null cell into 0, but rows built by setupFGLocs always fill this column.
            int locId = Convert.ToInt32(_fg.Rows[currentRow]["loc_id"]);
            if (r.Style.Name.ToString() == "NotSelected") //switching from NotSelected to Selected
            {               
                switch (_fg.Name)
                {
                    case "fg_Locs":
                        {
                            xLocation locCheck = m_currentPrinter.loclist.Find(xp => xp.xdl_dlid.Get() == locId && xp.xdl_type == DocLocType.LOCATION);

                            if (locCheck == null) //location not yet in the list for this device, so it is being added
                            {
                                xLocation addLoc = new xLocation();
                                addLoc.xdl_dlid.Set(locId);
                                addLoc.xdl_rpid.Set(m_currentPrinter.rpd_devid.Get());
                                addLoc.xdl_type = DocLocType.LOCATION;
                                addLoc.status = eStatus.NEW;
                                m_currentPrinter.loclist.Add(addLoc);
                            }
                            else
                            {
                                // A REMOVED entry is revived as MODIFIED instead of being
                                // duplicated.
                                if (locCheck.status == eStatus.REMOVED)
                                {
                                    locCheck.status = eStatus.MODIFIED;
                                }
                            }
                            m_ReportPrinterChanged = true;
                        }
                        break;
                    case "fg_FileIoLocs":
                        {
                            xLocation locCheck = m_CurrentFileIoPrinter.loclist.Find(l => l.xdl_dlid.Get() == locId && l.xdl_type == DocLocType.LOCATION);

                            if (locCheck == null) //location not yet in the list for this device, so it is being added
                            {
                                xLocation addLoc = new xLocation();
                                addLoc.xdl_dlid.Set(locId);
                                addLoc.xdl_rpid.Set(m_CurrentFileIoPrinter.rpd_devid.Get());
                                addLoc.xdl_type = DocLocType.LOCATION;
                                addLoc.status = eStatus.NEW;
                                m_CurrentFileIoPrinter.loclist.Add(addLoc);
                            }
                            else
                            {
                                if (locCheck.status == eStatus.REMOVED)
                                {
                                    locCheck.status = eStatus.MODIFIED;
                                }
                            }
                            m_FileIoPrinterChanges = true;
                        }
                        break;
                    case "fg_HostLocations":
                        {
                            xLocation locCheck = m_currentHost.locList.Find(xp => xp.xdl_dlid.Get() == locId && xp.xdl_type == DocLocType.LOCATION);

                            if (locCheck == null) //location not yet in the list for this device, so it is being added
                            {
                                xLocation addLoc = new xLocation();
                                addLoc.xdl_dlid.Set(locId);
                                addLoc.xdl_rpid.Set(m_currentHost.host_Devid);
                                addLoc.xdl_type = DocLocType.LOCATION;
                                addLoc.status = eStatus.NEW;
                                m_currentHost.locList.Add(addLoc);
                            }
                            else
                            {
                                if (locCheck.status == eStatus.REMOVED)
                                {
                                    locCheck.status = eStatus.MODIFIED;
                                }
                            }
                            m_HostChanged = true;
                        }
                        break;
                }
                r.Style = csLocSelected;
            }
            else //switching from Selected to NotSelected
            {
                switch (_fg.Name)
                {
                    case "fg_Locs":
                        {
                            xLocation locCheck = m_currentPrinter.loclist.Find(xp => xp.xdl_dlid.Get() == locId && xp.xdl_type == DocLocType.LOCATION);

                            if (locCheck != null) //location already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                // Deselecting a location added since the last load just discards
                                // it; a MODIFIED one is kept and flagged REMOVED.
                                if (locCheck.status == eStatus.NEW)
                                {
                                    m_currentPrinter.loclist.Remove(locCheck);
                                }
                                else
                                {
                                    if (locCheck.status == eStatus.MODIFIED)
                                    {
                                        locCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_ReportPrinterChanged = true;
                        }
                        break;
                    case "fg_FileIoLocs":
                        {
                            xLocation locCheck = m_CurrentFileIoPrinter.loclist.Find(l => l.xdl_dlid.Get() == locId && l.xdl_type == DocLocType.LOCATION);

                            if (locCheck != null) //location already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                if (locCheck.status == eStatus.NEW)
                                {
                                    m_CurrentFileIoPrinter.loclist.Remove(locCheck);
                                }
                                else
                                {
                                    if (locCheck.status == eStatus.MODIFIED)
                                    {
                                        locCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_FileIoPrinterChanges = true;
                        }
                        break;
                    case "fg_HostLocations":
                        {
                            xLocation locCheck = m_currentHost.locList.Find(xp => xp.xdl_dlid.Get() == locId && xp.xdl_type == DocLocType.LOCATION);

                            if (locCheck != null) //location already in the list for this device, and should be flagged as REMOVED (or just deleted if it's new)
                            {
                                if (locCheck.status == eStatus.NEW)
                                {
                                    m_currentHost.locList.Remove(locCheck);
                                }
                                else
                                {
                                    if (locCheck.status == eStatus.MODIFIED)
                                    {
                                        locCheck.status = eStatus.REMOVED;
                                    }
                                }
                            }
                            m_HostChanged = true;
                        }
                        break;
                }
                r.Style = csLocNotSelected;
            }
        }

        /// <summary>
        /// Reloads all clients into fg_xPortalClient with a name, physician and expiry column. Each
        /// row also stores the client object itself in the "object" column, which
        /// Fg_xPortalClient_MouseDown casts back.
        /// </summary>
        private void initClientFG()
        {
            fg_xPortalClient.MouseDown -= new MouseEventHandler(Fg_xPortalClient_MouseDown);
            xPortalClients = xph.ReadxPortalClients();
            // Cutting back to the header row drops rows left over from an earlier fill.
            fg_xPortalClient.Rows.Count = 1;
            fg_xPortalClient.Cols.Count = 4;

            fg_xPortalClient.Cols[0].Name = "object";
            fg_xPortalClient.Cols[1].Name = "Name";
            fg_xPortalClient.Cols[2].Name = "Physician";
            fg_xPortalClient.Cols[3].Name = "LicenseExp";

            fg_xPortalClient.Rows[0]["Name"] = "Client Name";
            fg_xPortalClient.Rows[0]["Physician"] = "Physician";
            fg_xPortalClient.Rows[0]["LicenseExp"] = "Expires";

            foreach (xPortalClient client in xPortalClients)
            {
                fg_xPortalClient.Rows.Add();
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count - 1]["Name"] = client.Name;
                // Each row triggers its own ph.readPhysician lookup, one per client, using the
                // client's Physician id.
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count - 1]["Physician"] = ph.readPhysician(client.Physician).fullName.Get();
                // getExpDate shows "Expired" for a date already passed and otherwise shows the
                // formatted date.
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count - 1]["LicenseExp"] = getExpDate(client.LicenseExp);
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count - 1]["object"] = client;
            }

            fg_xPortalClient.AutoSizeCols();

            fg_xPortalClient.MouseDown += new MouseEventHandler(Fg_xPortalClient_MouseDown);
        }

        /// <summary>
        /// Keeps a single selected client row. The row index stored in currentClientRow, with -1
        /// meaning none, lets the previous row get back the not-selected style before the clicked
        /// row is styled selected.
        /// </summary>
        private void Fg_xPortalClient_MouseDown(object sender, MouseEventArgs e)
        {
            int currentRow = fg_xPortalClient.MouseRow;
            if (currentRow < 1) { return; }

            // Skipped on the first click, when no row has been selected yet.
            if (currentClientRow != -1)
            {
                fg_xPortalClient.Rows[currentClientRow].Style = csNotSelected;
            }
            currentClientRow = currentRow;
            fg_xPortalClient.Rows[currentClientRow].Style = csSelected;

            // The order matters: the device is found by the client's ClientUid, and the host is
            // then found through that device's dev_Guid.
            currentxPortal = (xPortalClient)fg_xPortalClient.Rows[currentClientRow]["object"];
            currentxPortalDevice = dh.readDeviceByGuid(currentxPortal.ClientUid);
            currentxPortalHost = hh.readHostByGUID(currentxPortalDevice.dev_Guid);
            // The tab is filled only after all three current-* fields are set.
            populate_tctrl_Client();
        }

        /// <summary>
        /// Copies the current client into the client tab, then locks the ID and license key fields,
        /// hides the purchase and save buttons, and shows the tab control on the info tab.
        /// initialize stays true for the whole fill, so code that checks it can tell these
        /// assignments from user edits.
        /// </summary>
        private void populate_tctrl_Client()
        {
            initialize = true;

            //Client Tab
            tb_ClientId.Text = currentxPortal.ClientId;
            tb_ClientName.Text = currentxPortal.Name;
            tb_ClientAddr1.Text = currentxPortal.Addr1;
            tb_ClientAddr2.Text = currentxPortal.Addr2;
            tb_ClientCity.Text = currentxPortal.City;
            tb_ClientState.Text = currentxPortal.State;
            mtb_ClientZip.Text = currentxPortal.Zip;
            // This selects by doc_id, the ValueMember set in updateMCBDoc, so the combo box must
            // already be bound for the physician to appear.
            mcb_ClientPhysician.SelectedValue = currentxPortal.Physician;
            tb_LicenseKey.Text = currentxPortal.License;
            tb_ClientUID.Text = currentxPortal.ClientUid;

            //Client Tab
            tb_ClientId.Enabled = false;
            // An existing client's ID and license key are shown read-only.
            tb_LicenseKey.Enabled = false;
            btn_PurchaseLicense.Visible = false;
            btn_ClientSave.Visible = false;

            // Both setups run while initialize is still true.
            setUpFgTests();
            setUpxPortalAttributes();

            tctrl_Client.SelectedTab = tab_ClientInfo;
            tctrl_Client.Visible = true;
            // Cleared last, after the tab is visible, so every assignment above happens under the
            // flag.
            initialize = false;
        }

        /// <summary>
        /// Uses the result of DateTime.Compare against DateTime.Now, which includes the time of
        /// day. An expiry at midnight today is already earlier than the current moment, so it shows
        /// "Expired", while any later moment is formatted by dth.DateToString.
        /// </summary>
        string getExpDate(DateTime dt_)
        {
            string dtExp = string.Empty;
            int compare = DateTime.Compare(dt_, DateTime.Now);
            switch (compare)
            {
                case -1:
                    dtExp = "Expired";
                    break;
                // Equal and later dates share the formatting path with default.
                case 0:
                case 1:
                default:
                    dtExp = dth.DateToString(dt_);
                    break;
            }
            return dtExp;
        }

        /// <summary>
        /// Loads every test from teststatic, ordered by code, and binds the list box to the result.
        /// Each row's FullName joins code and name with a dash, for example code A1 and name
        /// Glucose give "A1-Glucose"; the selected value is the ts_code.
        /// </summary>
        void setupTestLB()
        {
            string qry = "SELECT ts_code, ts_name, CONCAT(ts_code,'-',ts_name) AS 'FullName' FROM teststatic ORDER BY ts_code";

            dtAllTests = hp.genericDtQuery(qry);

            // The DataSource is cleared before Items.Clear because a ListBox rejects changes to
            // Items while it is data-bound.
            lb_Tests.DataSource = null;
            lb_Tests.Items.Clear();
            lb_Tests.DataSource = dtAllTests;
            lb_Tests.DisplayMember = "FullName";
            lb_Tests.ValueMember = "ts_code";
        }

        /// <summary>
        /// Refills the caller's table from physicianList and binds it to the client physician combo
        /// box. The table must already have the doc_id, doc_code, fullName and doc_location
        /// columns. Rows follow the list order, and earlier rows are cleared first.
        /// </summary>
        private void updateMCBDoc(DataTable dtPhy, List<PHYSICIANS> physicianList)
        {
            dtPhy.Rows.Clear();
            foreach (PHYSICIANS f in physicianList)
            {
                DataRow newrow = dtPhy.NewRow();
                newrow["doc_id"] = f.doc_id.Get();
                newrow["doc_code"] = f.doc_code.Get();
                newrow["fullName"] = f.fullName.Get();
                if (f.doc_location.Get() != null)
                {
                    newrow["doc_location"] = f.doc_location.Get();
                }
                else
                {
                    // A physician with no location gets -1 instead of a null cell.
                    newrow["doc_location"] = -1;
                }                
                dtPhy.Rows.Add(newrow);
            }

            // Binding with ValueMember doc_id is what lets populate_tctrl_Client select a
            // physician by id.
            mcb_ClientPhysician.DataSource = dtPhy;
            mcb_ClientPhysician.DisplayMember = "fullName";
            mcb_ClientPhysician.ValueMember = "doc_id";
            mcb_ClientPhysician.AutoComplete = true;
            mcb_ClientPhysician.AutoDropdown = true;
            mcb_ClientPhysician.Text = "";

            // setup the column widths for the multi-column combobox
            mcb_ClientPhysician.ColumnWidths = "0;40;150,0";
            // Ends with nothing selected, so binding does not preselect the first physician.
            mcb_ClientPhysician.SelectedIndex = -1;
        }

        private void initFgRequest()
        {
            //initializes the compendium to be 72 slots of empty data items
            compendium = new List<xPortalCompendium>();
            for(int i = 0; i<72; i++)
            {
                // Each slot's order equals its index, 0 through 71, while idx and testid of -1 and
                // an empty clientUid mark the slot as holding no test.
                compendium.Add(new xPortalCompendium() { clientUid = string.Empty, idx = -1, order = i, testid = -1 });
            }
        }
    }
}
