/*
 * Drives the client, physician, login and test-request parts of the web portal set-up screen.
 * Choosing a location in lcb_Loc fills the client site fields, and clicking a row in the client
 * grid loads that stored client into the tabs through populate_tctrl_Client. The initialize flag
 * is shared state: while it is true, the location handler does nothing, so code can set lcb_Loc
 * without refilling the fields. m_currentPortalClient and currentClientRow track the client being
 * edited across the grid, tab and save handlers, and the physician picker ar_Physicians holds the
 * authorized physicians. Login credentials are listed, loaded and validated against one group box,
 * and the test list and request grid are sized at six tests per row.
 */
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WebPortal.Types;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using xLab.Enums;
using xLabShared;
using RegistrationCore.xLab;
using static System.Windows.Forms.CheckedListBox;
namespace xLab.ScreenControls
{
	public partial class cWebPortalSetUp : System.Windows.Forms.UserControl, CommonLib.IControlInit 
	{
        private void Lcb_Loc_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The error is cleared before the initialize check, so an earlier "already exists"
			// marker also goes away when code, not the user, changes the selection.
			err.SetError(lcb_Loc, "");
			if (initialize)
				return;
            // When no row is selected, for example after SelectedIndex is set to -1, FromDataRow
            // gives null and the handler falls back to LocationDto.Select instead of dereferencing
            // null.
            LocationDto currentLocation = LocationModel.FromDataRow(lcb_Loc.SelectedRow) ?? LocationDto.Select;

            // The list's Select row (id -2), which the location cache does not hold, leaves every
            // site field and the location id empty and the fields editable, so the client details
            // are typed by hand.
            if (currentLocation.loc_id == -2)
			{
				tb_ClientId.Text = string.Empty;
                tb_ClientName.Text = string.Empty;
                tb_ClientAddr1.Text = string.Empty;
                tb_ClientAddr2.Text = string.Empty;
                tb_ClientCity.Text = string.Empty;
                tb_ClientState.Text = string.Empty;
                mtb_ClientZip.Text = string.Empty;
                ntb_LocationId.Text = string.Empty;
                tb_ClientId.Enabled = true;
				tb_ClientName.Enabled = true;
				tb_ClientAddr1.Enabled = true;
				tb_ClientAddr2.Enabled = true;
                tb_ClientCity.Enabled = true;
				tb_ClientState.Enabled = true;
				mtb_ClientZip.Enabled = true;
            }
			else
			{
				// A location can have only one portal client, so the handler stops here with an
				// error marker; the fields keep whatever they held before and no physicians are
				// loaded.
				if (PortalClientModel.ClientExistsFromLocation(currentLocation.loc_id))
				{
					err.SetError(lcb_Loc, "A Web Portal CLient Already Exists for this location");
					return;
				}
				// The full location record is read by id, and its name and address are copied into
				// the client fields and locked; only the client id stays editable.
				var location = LocationModel.FromId(currentLocation.LocationId);

                tb_ClientId.Text = location.loc_code;
                tb_ClientName.Text = location.LocationName;
                tb_ClientAddr1.Text = location.loc_addr1;
                tb_ClientAddr2.Text = location.loc_addr2;
                tb_ClientCity.Text = location.loc_city;
                tb_ClientState.Text = location.loc_state;
                mtb_ClientZip.Text = location.loc_zip;
                tb_ClientId.Enabled = true;
                tb_ClientName.Enabled = false;
                tb_ClientAddr1.Enabled = false;
                tb_ClientAddr2.Enabled = false;
                tb_ClientCity.Enabled = false;
                tb_ClientState.Enabled = false;
                mtb_ClientZip.Enabled = false;

                // A new client starts with automatic and final host reporting on and today's host
                // date, the same defaults that initializeNewClient sets.
                ckb_HostAuto.Checked = true;
                ckb_HostFinal.Checked = true;
                dtp_Host.Value = DateTime.Now;
                ntb_LocationId.Text = location.loc_id.ToString();
                // The location's physicians become both the current and the destination entries of
                // the picker, and the selected client object is replaced by an empty one.
                var physicians = PhysicianModel.FromLocation(currentLocation.LocationId);
				SetPhysicianItemsFromxLab(physicians);
				m_currentPortalClient = new xLab.Common.PortalClientDto();
            }
        }
        /// <summary>
        /// Returns true only when the user cancels, which tells the caller to stay on this screen.
        /// It returns false when nothing changed (without a dialog), when the user declines, or
        /// after Yes has run the save handler.
        /// </summary>
        public bool isDirty()
        {
            if (!xPortalChanged)
                return false;
            MsgBoxExit exitDlg = new MsgBoxExit();
            exitDlg.ShowDialog();
            switch (exitDlg.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    btn_ClientSave_Click(this, EventArgs.Empty);
                    break;
            }
            return false;
        }
        private void initClientFG()
        {
			// The mouse handler is detached while the grid is rebuilt and attached again at the
			// end, so a click cannot read a half-filled row.
			fg_xPortalClient.MouseDown -= Fg_xPortalClient_MouseDown;
            xPortalClients = PortalClientModel.Persistent;
            fg_xPortalClient.Rows.Count = 1;
            fg_xPortalClient.Cols.Count = 4;
			// Column "object" holds the client DTO itself, which Fg_xPortalClient_MouseDown casts
			// back when a row is clicked; row 0 is the caption row.
			fg_xPortalClient.Cols[0].Name = "object";
			fg_xPortalClient.Cols[1].Name = "Name";
            fg_xPortalClient.Cols[2].Name = "Addr1";
            fg_xPortalClient.Cols[3].Name = "City";
            fg_xPortalClient.Rows[0]["Name"] = "Client Name";
            fg_xPortalClient.Rows[0]["City"] = "City";
            fg_xPortalClient.Rows[0]["Addr1"] = "Address";
            foreach (var client in xPortalClients)
			{
				fg_xPortalClient.Rows.Add();
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count-1]["Name"] = client.Name;
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count-1]["Addr1"] = client.Addr1;
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count-1]["City"] = client.City;
                fg_xPortalClient.Rows[fg_xPortalClient.Rows.Count-1]["object"] = client;
				// Each listed client adds one to m_UsedLicenses.
				++m_UsedLicenses;

            }
            fg_xPortalClient.AutoSizeCols();
            fg_xPortalClient.MouseDown += Fg_xPortalClient_MouseDown;
        }
        private void initializeNewClient()
        {
			// With initialize set, clearing lcb_Loc below does not run the location handler, which
			// would otherwise empty the fields again or look up a location.
			initialize = true;
            lcb_Loc.SelectedIndex = -1;
            lcb_Loc.Enabled = true;
            tb_ClientId.Text = string.Empty;
            tb_ClientName.Text = string.Empty;
            tb_ClientAddr1.Text = string.Empty;
            tb_ClientAddr2.Text = string.Empty;
            tb_ClientCity.Text = string.Empty;
            tb_ClientState.Text = string.Empty;
            mtb_ClientZip.Text = string.Empty;
            ntb_LocationId.Text = string.Empty;
            tb_ClientId.Enabled = true;
            tb_ClientName.Enabled = true;
            tb_ClientAddr1.Enabled = true;
            tb_ClientAddr2.Enabled = true;
            tb_ClientCity.Enabled = true;
            tb_ClientState.Enabled = true;
            mtb_ClientZip.Enabled = true;
            ckb_HostAuto.Checked = true;
            ckb_HostFinal.Checked = true;
            dtp_Host.Value = DateTime.Now;
            lcb_Loc.Enabled = true;
            setupFgTo();
            gb_Default.Visible = false;
            setPhysicianItems(new List<PortalPhysiciansDto>());
            lcb_Loc.SelectedIndex = -1;
            tctrl_Client.SelectedTab = tab_ClientInfo;
            initialize = false;
        }
        private void Fg_xPortalClient_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseRow is below 1 for the caption row and for clicks outside any row, so those are
            // ignored.
            var currentRow = fg_xPortalClient.MouseRow;

			if (currentRow < 1)
				return;

            lbl_SaveComplete.Visible = false;
            // The previously selected row goes back to the normal style before the new row gets
            // the selected style; -1 means no row was selected.
            if (currentClientRow != -1)
				fg_xPortalClient.Rows[currentClientRow].Style = csNotSelected;
			currentClientRow = currentRow;
            fg_xPortalClient.Rows[currentClientRow].Style = csSelected;
			m_currentPortalClient = (xLab.Common.PortalClientDto)fg_xPortalClient.Rows[currentClientRow]["object"];
			// The device is found by the client's uid, and the host is the persisted host whose
			// device guid matches that device.
			currentxPortalDevice = DeviceModel.ReadByGuid(m_currentPortalClient.ClientUid);
            currentxPortalHost = xLab.Common.HostModel.Persistent.Find(p => p.device?.dev_guid == currentxPortalDevice.dev_guid);
            m_HostDateChanged = false;
			// Portal clients are looked up by the client id in upper case.
			m_CurrentPortal = PortalClientsModel.FromClientId(m_currentPortalClient.ClientId.ToUpper());
            // Host settings are applied before populate_tctrl_Client, which loads the rest of the
            // client into the tabs.
            setUpHostAttributes(currentxPortalHost);
            btnCollapseAll_Click(null, EventArgs.Empty);
            expandCollapsePanel1.IsExpanded = true;
            populate_tctrl_Client();
            setupExistingDefaults();
            btn_DeleteClient.Visible = true;
            tctrl_Client.Visible = true;
            xcp_SiteProperties.IsExpanded = true;
			expandCollapsePanel1.Text = m_currentPortalClient.Name + ". Click for collapse..";
		}
        private void setUpHostAttributes(HostDto currentHost)
        {
            ckb_HostAuto.Checked = false;
            ckb_HostFinal.Checked = false;
            ckb_HostInterim.Checked = false;
            // host_auto sets the auto box directly; the other boxes come from bits of
            // host_attributes.
            if (currentHost.host_auto)
                ckb_HostAuto.Checked = true;
            else
                ckb_HostAuto.Checked = false;
            int? i;
            // host_attributes is a nullable int, so the AND gives null when it is null, and null
            // != 0 is true; a null value therefore checks All, Interim and Final. With 18 (16 +
            // 2), All and Final are checked and Interim is not.
            i = currentHost.host_attributes & 16;
            if (i != 0)
                ckb_HostAll.Checked = true;
            else
                ckb_HostAll.Checked = false;
            i = currentHost.host_attributes & 1;
            if (i != 0)
                ckb_HostInterim.Checked = true;
            else
                ckb_HostInterim.Checked = false;
            i = currentHost.host_attributes & 2;
            if (i != 0)
                ckb_HostFinal.Checked = true;
            else
                ckb_HostFinal.Checked = false;
            // DateTime.MinValue means no host date is stored, and the picker then shows the
            // current time.
            if (currentHost.host_dt == DateTime.MinValue)
                dtp_Host.Value = DateTime.Now;
            else
                dtp_Host.Value = currentHost.host_dt;
        }
        private void populate_tctrl_Client()
		{
            // initialize is held true while lcb_Loc is set to the client's own location. Without
            // it, the location handler would see that a client already exists for that location
            // and flag an error.
            initialize = true;
			m_HostDateChanged = false;
			clearErrors(xcp_SiteProperties);
			lcb_Loc.Set(m_currentPortalClient.location_id);
            tb_ClientId.Text = m_currentPortalClient.ClientId;            
            tb_ClientName.Text = m_currentPortalClient.Name;            
            tb_ClientAddr1.Text = m_currentPortalClient.Addr1;
            tb_ClientAddr2.Text = m_currentPortalClient.Addr2;
            tb_ClientCity.Text = m_currentPortalClient.City;
            tb_ClientState.Text = m_currentPortalClient.State;
            mtb_ClientZip.Text = m_currentPortalClient.Zip;


            // An existing client's identity and address come from the stored record and cannot be
            // edited here, and neither can its location.
            tb_ClientId.Enabled = false;
            tb_ClientName.Enabled = false;
            tb_ClientAddr1.Enabled = false;
            tb_ClientAddr2.Enabled = false;
            tb_ClientCity.Enabled = false;
            tb_ClientState.Enabled = false;
            mtb_ClientZip.Enabled = false;
            lcb_Loc.Enabled = false;


            tb_LicenseKey.Text = m_currentPortalClient.License;
			tb_ClientUID.Text = m_currentPortalClient.ClientUid;
			// The license object is rebuilt from the stored client uid rather than a new guid, so
			// the existing key is kept.
			licenseData = new xPortalLicense(m_currentPortalClient.ClientUid);
			tb_ClientId.Enabled = false;
			tb_LicenseKey.Enabled = false;
			btn_PurchaseLicense.Visible = false;
			setPhysicianItems(m_currentPortalClient.Physicians);
			setupExistingDefaults();
			setUpFgTests();
			setUpxPortalAttributes();
			tctrl_Client.SelectedTab = tab_ClientInfo;
			tctrl_Client.Visible = true;
			btn_CLientSave.Text = "Update";
            btn_CLientSave.Visible = true;
			// initialize is cleared before the ICD grid is rebuilt, so setupFgTo and the ICD loop
			// run as normal code.
			initialize = false;
			setupFgTo();
			// Each saved ICD code is added to the selected grid, and its row in the full ICD grid
			// is hidden so the same code cannot be picked twice. The search starts at row 1 in the
			// Code column.
			foreach (var ficd in m_currentPortalClient.Icds)
			{
				fg_ICDTo.Rows.Add();
				fg_ICDTo.Rows[fg_ICDTo.Rows.Count - 1]["Code"] = ficd.code;
				fg_ICDTo.Rows[fg_ICDTo.Rows.Count - 1]["Description"] =ficd.description;
				var r = fg_icd.FindRow(ficd.code, 1, fg_icd.Cols.IndexOf("Code"), false, true, true);
				fg_icd.Rows[r].Visible = false;
            }

        }           
        private void expandCollapsePanel1_ExpandCollapse(object sender, MakarovDev.ExpandCollapsePanel.ExpandCollapseEventArgs e)
        {
            if (e.IsExpanded)
                expandCollapsePanel1.Text = m_currentPortalClient.Name + ". Click for collapse..";
            else
                expandCollapsePanel1.Text = m_currentPortalClient.Name + ". Click for expand the panel content and see more..";
        }
        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            xcp_SiteProperties.IsExpanded = true;
            xcp_License.IsExpanded = true;
            xcp_AuthorizedPhysicians.IsExpanded = true;
        }
        private void btnCollapseAll_Click(object sender, EventArgs e)
        {
            xcp_SiteProperties.IsExpanded = false;
            xcp_License.IsExpanded = false;
            xcp_AuthorizedPhysicians.IsExpanded = false;
        }
        private void tctrl_Client_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Leaving the client info tab and leaving the test selection tab each have their own
            // check; any other tab is checked with isAttributesValid. Cancelling keeps the user on
            // the invalid tab.
            if (e.TabPage.Name == tab_ClientInfo.Name)
            {
                if (!isClientInfoValid())
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.TabPage.Name == tab_TestSelection.Name)
            {
                if (!isTestSelectionValid())
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (!isAttributesValid())
            {
                e.Cancel = true;
                return;
            }
        }
        private void btn_NewClient_Click(object sender, EventArgs e)
        {
            // A new client needs a free web portal license; a count of zero stops here before any
            // field is reset.
            if (m_WebLicenseCount == 0)
            {
                MessageBox.Show("You have no remaining Web Portal licenses.  Contact your AP-Taltalia sales representative", "NOTICE", MessageBoxButtons.OK);
                return;
            }
            lbl_SaveComplete.Visible = false;
            if (currentClientRow != -1)
            {
                // The old selection is restyled only if its index is below the last row index.
                if (currentClientRow < fg_xPortalClient.Rows.Count - 1)
                    fg_xPortalClient.Rows[currentClientRow].Style = csNotSelected;
            }
            currentClientRow = -1;
            licenseData = new xPortalLicense(Guid.NewGuid());
            initializeNewClient();
            setUpFgTests();
            InitializeAttributes();
            setupFgTo();
            setupNewDefaults();
            // The client grid is rebuilt from the persisted clients, so the new client has no row
            // until it is saved.
            initClientFG();
            initialize = true;
            tctrl_Client.SelectedTab = tab_ClientInfo;
            tb_LicenseKey.Enabled = true;
            tb_ClientId.Enabled = true;
            btn_PurchaseLicense.Visible = false;
            setupNewDefaults();
            tb_ClientId.Focus();
            btn_CLientSave.Text = "Save";
            btn_CLientSave.Visible = true;

            xcp_SiteProperties.IsExpanded = true;
            expandCollapsePanel1.Text = "New Web Portal Client. Click for collapse..";
            tctrl_Client.Visible = true;
            initialize = false;
            // A second license is created here, and the key and uid shown in the text boxes come
            // from this one.
            licenseData = new xPortalLicense(System.Guid.NewGuid());
            tb_LicenseKey.Text = licenseData.licenseKey;
            tb_ClientUID.Text = licenseData.ClientGuid.ToString();
        }
        private void btn_PurchaseLicense_Click(object sender, EventArgs e)
        {
			// Each purchase creates a license for a new guid and stores its uid and expiration
			// date in fields for the save to use.
			licenseData = new xPortalLicense(System.Guid.NewGuid());
			tb_LicenseKey.Text = licenseData.licenseKey;
			currentClientUid = licenseData.ClientGuid;
			tb_ClientUID.Text = licenseData.ClientGuid.ToString();
			licenseExp = licenseData.dtExpiration;
		}
        private void initPhysicianItems()
		{
            var phys = new List<PortalPhysiciansDto>();

			// Every persisted physician is converted to the portal form and offered in the source
			// list; the destination list starts empty.
			foreach (xLab.Common.PhysicianDto p in xLab.Common.PhysicianModel.Persistent)
				phys.Add(PortalClientModel.FromXlab(p));
			ar_Physicians.initializeControl("Physicians", "For this xPortal", "");
            ar_Physicians.Clear();
            ar_Physicians.EnableAll(true);
            ar_Physicians.ClearDestination();
            foreach (var p in phys)
            {
                ar_Physicians.AddToSource($"{p.PhysicianLastName}, {p.PhysicianFirstName}", p);
            }
        }

        private void SetPhysicianItemsFromxLab(List<PhysicianDto> phys)
        {
            var targetPhysicians = new List<PortalPhysiciansDto>();

            foreach (xLab.Common.PhysicianDto p in phys)
                targetPhysicians.Add(PortalClientModel.FromXlab(p));
            setPhysicianItems(targetPhysicians);
        }

        private void setPhysicianItems(List<PortalPhysiciansDto> list)
        {
            // The destination is cleared first, so an empty list leaves no physicians selected.
            ar_Physicians.ClearDestination();
            if (list.Count == 0)
                return;
            foreach (var p in list)
            {
                // Each physician goes into both the current and the destination list, under a
                // "Last, First" label.
                ar_Physicians.AddToCurrent($"{p.PhysicianLastName}, {p.PhysicianFirstName}", p);
                ar_Physicians.AddToDestination($"{p.PhysicianLastName}, {p.PhysicianFirstName}", p);
            }
        }      
        private void updatexPortalPhysicians()
        {
            // The chosen physicians are read back from the picker's destination list.
            var destinationList = ar_Physicians.GetDestination().Cast<PortalPhysiciansDto>().ToList();

            listOfPhysicians.Clear();
            foreach (var l in destinationList)
            {
                // Each chosen physician gets idx -1 before it is added to listOfPhysicians, which
                // is cleared first so it holds only the current choice.
                l.idx = -1;
				listOfPhysicians.Add(l);
            }
		}
		#region loginCreds
		private void InitializeLoginCreds()
		{
		 
			// The landing page choices are bound with Key shown and Value stored. Index 0 is
			// selected, and CredsHasErrors treats that entry as no landing page chosen.
			cb_LandingPage.DataSource = new BindingSource(m_LandingPage, null);
            cb_LandingPage.DisplayMember = "Key";
            cb_LandingPage.ValueMember = "Value";
			cb_LandingPage.SelectedIndex = 0;			
            lba_Access.SelectedItems.Clear();
		}
		private void InitFgLoginCreds()
        {
			// The mouse handler is detached during the rebuild, and the caption row is hidden
			// since only names are listed.
			fg_LogInCreds.MouseUp -= Fg_LogInCreds_MouseUp;
			fg_LogInCreds.Rows.Count = 1;
			fg_LogInCreds.Cols.Count = 3;
			fg_LogInCreds.Cols[0].Name = "object";
			fg_LogInCreds.Cols[1].Name = "fname";
			fg_LogInCreds.Cols[2].Name = "lname";
			fg_LogInCreds.Rows[0]["fname"] = "First Name";
			fg_LogInCreds.Rows[0]["lname"] = "Last Name";
            fg_LogInCreds.Rows[0].Visible = false;
			foreach (WebPortalUserExt user in m_CurrentPortal.users)
            {

                fg_LogInCreds.Rows.Add();
                // Each user object is kept in the hidden "object" column so Fg_LogInCreds_MouseUp
                // can recover it from the clicked row.
                fg_LogInCreds.Rows[fg_LogInCreds.Rows.Count - 1]["object"] = user;
                fg_LogInCreds.Rows[fg_LogInCreds.Rows.Count - 1]["fname"] =user.user_fname;
                fg_LogInCreds.Rows[fg_LogInCreds.Rows.Count - 1]["lname"] = user.user_lname;

            }
            fg_LogInCreds.AutoSizeCols();
            fg_LogInCreds.MouseUp += Fg_LogInCreds_MouseUp;

        }
        private void Fg_LogInCreds_MouseUp(object sender, MouseEventArgs e)
        {
            var r = fg_LogInCreds.MouseRow;
            // Row 0 is the hidden caption row and -1 is outside the grid, so both are ignored.
            if (r < 1)
                return;
			m_CurrentUser = (WebPortalUser)fg_LogInCreds.Rows[r]["object"];

        }
        private void InitializeExistingLoginCreds()
        {
			tb_UserCode.Text = m_CurrentUser.user_code;
            tb_UserFname.Text = m_CurrentUser.user_fname;
            tb_UserLname.Text = m_CurrentUser.user_lname;
            tb_User_Login.Text = m_CurrentUser.username;
			// The landing page combo is selected by value, matching the user's action_name against
			// the bound values.
			cb_LandingPage.SelectedValue = m_CurrentUser.action_name;
            tb_User_Pw.Text = m_CurrentUser.password;

        }
		private void ClearLogInCreds()
        {
            clearErrors(gb_UserCred);
            foreach (Control c in gb_UserCred.Controls)
            {
				// GetType() is compared for the exact type, so controls of derived types are
				// skipped. Combo boxes go back to index 0, their no-choice entry.
				if(c.GetType() == typeof(CheckBox))
					((CheckBox)c).Checked = false;
                if (c.GetType() == typeof(TextBox))
					((TextBox)c).Text = string.Empty;
				if(c.GetType() == typeof(MaskedTextBox))
					((MaskedTextBox)c).Text = string.Empty;
				if (c.GetType() == typeof(ComboBox))
					((ComboBox)c).SelectedIndex = 0;
				if(c.GetType() == typeof(xWidgets.ListBoxAdvEx))
					((xWidgets.ListBoxAdvEx)c).SelectedItems.Clear();

            }
        }
        private void btn_CredsSave_Click(object sender, EventArgs e)
        {

            clearErrors(gb_UserCred);
			// Runs the checks only, which mark each failing field.
			CredsHasErrors();
        }
        private bool CredsHasErrors()
        {
            // Every check runs even after one fails, so every invalid field gets its own marker;
            // the result is true if any check failed.
            bool res = false;
            clearErrors(gb_UserCred);

            if (string.IsNullOrWhiteSpace(tb_UserCode.Text))
            {
                err.SetError(tb_UserCode, "User code cannot be blank.");
                res = true;
            }

            if (string.IsNullOrWhiteSpace(tb_UserFname.Text))
            {
                err.SetError(tb_UserFname, "User First Name cannot be blank.");
                res = true;
            }
			if (string.IsNullOrWhiteSpace(tb_UserLname.Text))
			{
				err.SetError(tb_UserLname, "User Last Name cannot be blank.");
				res = true;
			}
			if (string.IsNullOrWhiteSpace(tb_User_Login.Text))
			{
				err.SetError(tb_User_Login, "User Log In cannot be blank.");
				res = true;
			}
			if (string.IsNullOrWhiteSpace(tb_User_Pw.Text))
			{
				err.SetError(tb_User_Pw, "User Password In cannot be blank.");
				res = true;
			}
            else if (string.IsNullOrWhiteSpace(tb_User_PwConfirm.Text) || tb_User_Pw.Text != tb_User_PwConfirm.Text)
            {
				err.SetError(tb_User_PwConfirm, "Passwords do not match.");
				res = true;
			}
			if(lba_Access.SelectedItems.Count == 0)
            {
				err.SetError(lba_Access, "You must select at least one Permissions for this User");
				res = true;
			}
			// Index 0 is the first bound landing page entry, and it counts as no choice.
			if (cb_LandingPage.SelectedIndex == 0)
			{
				err.SetError(cb_LandingPage, "You must select a Landing Page for this user");
				res = true;

            }
			return res;
        }
        private void btn_NewUser_Click(object sender, EventArgs e)
        {
			ClearLogInCreds();
            // The credential group box is cleared before it is shown, so nothing from a previous
            // user stays in it.
            gb_UserCred.Visible = true;
            tb_UserCode.Focus();
        }
        private void tb_UserCode_TextChanged(object sender, EventArgs e)
        {
            // The sender is cast to TextBox, so this handler works only for text box controls.
            err.SetError((TextBox)sender, "");
        }

		#endregion

		#region requestor default
		/// <summary>
		/// Initializes listbox options for test selection
		/// </summary>
		private void setupTestLB()
        {
            // FullName joins code and name with a dash for display, while ts_code is the stored
            // value; rows are in code order.
            string sql = "SELECT ts_code, ts_name, CONCAT(ts_code,'-',ts_name) AS 'FullName' FROM teststatic ORDER BY ts_code";
            dtAllTests = xLabShared.GenericQuery.DtQuery(sql);
            // DataSource is cleared before Items.Clear because WinForms does not allow Items to
            // change while a data source is bound.
            lb_Tests.DataSource = null;
            lb_Tests.Items.Clear();
            lb_Tests.DataSource = dtAllTests;
            lb_Tests.DisplayMember = "FullName";
            lb_Tests.ValueMember = "ts_code";
            
            
        }
        private void initFgRequest()
        {
            // The request grid holds six tests per row. With 70 tests, 70 / 6 + 1 = 12 rows and 72
            // placeholder slots; an exact multiple such as 72 gives 13 rows, so there is always
            // one partly filled or empty row.
            int tests = lb_Tests.Items.Count;
            int rows = (tests / 6) + 1;
            m_FgRequestRowCount = rows;
			int dummies = rows * 6;

			m_CurrentCompendium = new List<PortalCompendiumDto>();
			for (int i = 0; i < dummies; i++)
			{
				// Each placeholder has no client, idx and testid of -1, and an order equal to its
				// slot number.
				var c = new PortalCompendiumDto();
				c.clientUid = string.Empty;
				c.idx = -1;
				c.order = i;
				c.testid = -1;
				m_CurrentCompendium.Add(c);
			}


		}
		private void CompendiumOrderToRowCol(int order_, out int row, out int col)
        {
			// The order maps to a row and column six wide; order 14 gives row 2, column 2.
			row = order_ / 6;
			col = order_ - (row * 6);
        }

        private void ClearFgRequest()
        {
			fg_Request.Rows.Count = 1;
			fg_Request.Cols.Count = 2;
			int numberTests = lb_Tests.Items.Count;
			// From 72 tests up, the grid gets a caption row plus one row per six tests plus one
			// more; 80 tests give 1 + 13 + 1 = 15 rows. Below 72 it is fixed at 14, the same as 72
			// gives.
			if (numberTests >= 72)
				fg_Request.Rows.Count = (numberTests / 6) + 1 + 1;
			else
				fg_Request.Rows.Count = 14;
			// Seven columns are one more than the six tests per row.
			fg_Request.Cols.Count = 7;
		}
        #endregion
    }
}
