/*
 * Checks and clears the web portal client form, removes a client to free its license, and adds new
 * locations. isValidxPortal first wipes old error marks on the site properties panel and the test
 * selection tab, then runs the client, test selection and location checks in turn. Each failing
 * control gets a message through the err provider, and the control's Tag supplies the field name.
 * Deleting a client asks for two confirmations and deletes through two models. It then adds one to
 * the license count, saves that count under the "web_portal" parameters, refreshes the label and
 * the new-client button, and resets the screen.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using xWidgets;
using prineTia.Framework;
using xLab;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using xLab.Dialogs;
using xLab.Enums;

namespace xLab.ScreenControls
{
    public partial class cWebPortalSetUp : UserControl, IControlInit
    {
        #region utility functions
        /// <summary>
        /// Matches exact runtime types, so subclasses of these controls are passed over; only
        /// GroupBox children are searched again, to any depth.
        /// </summary>
        private void clearErrors(Control page)
        {
            foreach (Control c in page.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                    this.err.SetError((CheckBox)c, "");
                if (c.GetType() == typeof(TextBox))
                    this.err.SetError((TextBox)c, "");
                if (c.GetType() == typeof(MaskedTextBox))
                    this.err.SetError((MaskedTextBox)c, "");
                if (c.GetType() == typeof(ComboBox))
                    this.err.SetError((ComboBox)c, "");
                if (c.GetType() == typeof(MultiColumnComboBox))
                    this.err.SetError((MultiColumnComboBox)c, "");
                if (c.GetType() == typeof(GroupBox))
                    clearErrors((GroupBox)c);
            }
        }

        /// <summary>
        /// Resets only the controls directly inside the group box, with no recursion, and matches
        /// exact types as clearErrors does.
        /// </summary>
        private void initGb(GroupBox gb_)
        {
            foreach (Control c in gb_.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                    ((CheckBox)c).Checked = false;
                if (c.GetType() == typeof(TextBox))
                    ((TextBox)c).Text = string.Empty;
                if (c.GetType() == typeof(MaskedTextBox))
                    ((MaskedTextBox)c).Text = string.Empty;
                if (c.GetType() == typeof(ComboBox))
                    ((ComboBox)c).SelectedIndex = -1;
                if (c.GetType() == typeof(MultiColumnComboBox))
                    ((MultiColumnComboBox)c).SelectedIndex = -1;
            }
        }
        

        /// <summary>
        /// When retreiving the mask from a mask field, this retreives the literal value i.e. turns off the blanking chracters
        /// </summary>
        /// <param name="mtb_"></param>
        /// <returns></returns>
        private string getMTBliteral(MaskedTextBox mtb_)
        {
            // Toggling the format reads only the typed characters, so a mask holding nothing but
            // literals and prompts comes back empty. The format is put back as it was, so a later
            // read of Text gets what it got before.
            MaskFormat format = mtb_.TextMaskFormat;
            mtb_.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            string retVal = mtb_.Text;
            mtb_.TextMaskFormat = format;
            return retVal;
        }
        #endregion


        #region Validation

        private void helpF1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        
        private bool isValidxPortal()
        {
            // Clearing first stops marks left by an earlier failed attempt from staying on fields
            // that are now correct.
            clearErrors(xcp_SiteProperties);
            clearErrors(tctrl_Client.TabPages[tab_TestSelection.Name]);

            // The && stops at the first false, so a failed client check leaves the location check
            // unrun and its error unshown.
            if (isClientInfoValid() && isTestSelectionValid() && isLocationValid())
                return true;
            else
                return false;
        }

        private bool isLocationValid()
        {
            // The check runs only when no location is picked and a new client is being made
            // (currentClientRow is -1). For example, a new client ID "ABC" fails if a location
            // "ABC" already exists, and the error is placed on the client ID box rather than the
            // location box.
            if (lcb_Loc.SelectedIndex == -1)
            {
                //No selection has been made so the selection must exists or 
                //the new value must not already exist in the location table.
                if(currentClientRow == -1 && LocationModel.Exists(tb_ClientId.Text))
                {
                    this.err.SetError(tb_ClientId, String.Format("{0} Already Exists as a Location, please try a different Client ID", tb_ClientId.Text));

                    return false;
                }
            }

            return true;
        }


        private bool isClientInfoValid()
        {
            // A flag is kept instead of returning early, so every bad field in the panel is marked
            // in one pass.
            bool retVal = true;

            //loop through all of the maskedTexBox controls with tag values and turn up the Empty Required Field Error Message.
            foreach (Control c in xcp_SiteProperties.Controls)
            {
                if (c.GetType() == typeof(TextBox))
                {
                    // The second address line may be left blank.
                    if(((TextBox)c).Name == tb_ClientAddr2.Name)
                    {
                        continue;
                    }

                    // The duplicate check applies only to a new client. If the box is also blank,
                    // the blank message below replaces this one on the same control.
                    if(((TextBox)c).Name == tb_ClientId.Name && currentClientRow == -1 && PortalClientModel.ClientExists(tb_ClientId.Text) )
                    {
                        // Each checked control needs a non-null Tag, or ToString throws here and
                        // at the other messages.
                        this.err.SetError((TextBox)c, String.Format("{0} Already Exists, please try a different one", c.Tag.ToString()));

                        retVal = false;
                    }
                    if (((TextBox)c).Text == string.Empty)
                    {
                        this.err.SetError((TextBox)c, String.Format("{0} Cannot be blank", c.Tag.ToString()));
                        retVal = false;
                    }           
                }
                 
                if (c.GetType() == typeof(ComboBox))
                    if (((ComboBox)c).SelectedIndex == -1)
                    {
                        this.err.SetError((ComboBox)c, "You must select a " + c.Tag.ToString());
                        retVal = false;
                    }
                // getMTBliteral drops prompts and literals, so a mask showing only its fixed
                // characters counts as empty.
                if (c.GetType() == typeof(MaskedTextBox))
                    if (string.IsNullOrEmpty(getMTBliteral((MaskedTextBox)c)))
                    {
                        this.err.SetError((MaskedTextBox)c, "You must enter a " + c.Tag.ToString());
                        retVal = false;
                    }
                if (c.GetType() == typeof(MultiColumnComboBox))
                    if (((MultiColumnComboBox)c).SelectedIndex == -1)
                    {
                        this.err.SetError((ComboBox)c, "You must select a " + c.Tag.ToString());
                        retVal = false;
                    }
            }
            return retVal;
        }

        private bool isTestSelectionValid()
        {
            // Accepts every test selection.
            return true;
        }

        private bool isAttributesValid()
        {
            // Always returns true.
            return true;
        }


        private void tb_LicenseKey_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void tb_LicenseKey_Validated(object sender, EventArgs e)
        {
            // A new client GUID is made each time the key passes validation, and the expiry is set
            // 365 days after the current local time.
            currentClientUid = Guid.NewGuid();
            licenseExp = DateTime.Now;
            licenseExp = licenseExp.AddDays(365);    //hard coding a year as a paramater for now.
        }

        #endregion

        private void btn_DeleteClient_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user presses OK here and then Yes on the second
            // prompt; any other answer returns.
            DialogResult result1 = MessageBox.Show("You have selected to Remove " + m_currentPortalClient.Name + " Web Portal Client from the System!\r\n" +
                "Perform this operation ONLY if you want to reuse a Web Portal Client License for a different Client.\r\n" +
                $"If you choose to proceed, all data for {m_currentPortalClient.Name} will be removed.".ToUpper() + "\r\n" +
                "Once this is done YOU CANNOT RECOVER ANY OF THIS CLIENT'S DATA.", "WARNING - WARNING", MessageBoxButtons.OKCancel);

            if (result1 == DialogResult.OK)
            {
                result1 = MessageBox.Show("Are you Absolutely Sure You Want to Remove " + m_currentPortalClient.Name + " Web Portal Client?", "WARNING - WARNING", MessageBoxButtons.YesNo);

                if (result1 != DialogResult.Yes)
                    return;
            }
            else
                return;

            // The count, saved parameters and screen below are updated after this call whatever it
            // returns.
            RemoveWebPortalClient();

            tctrl_Client.Visible = false;

            //one license freed
            m_WebLicenseCount++;

            // The count is stored as text under "licenses"; for example, 2 remaining becomes "3"
            // after a removal.
            m_WebParams["licenses"] = m_WebLicenseCount.ToString();
            ParamSysModel.updateOrInsertParamSys(m_WebParams, "web_portal");

            lbl_NoxPortal.Text = $"You have {m_WebLicenseCount} Web Portal Client Licenses remaining";
            // New clients can be created only while at least one license is left.
            if (m_WebLicenseCount > 0)
                btn_NewClient.Enabled = true;
            else
                btn_NewClient.Enabled = false;

            resetScreen();

        }

        private bool RemoveWebPortalClient()
        {
            // The portal client record is deleted before the client-list entry keyed by ClientId.
            // A failure in the first stops the second from running.
            if (!PortalClientModel.DeleteClient(m_currentPortalClient))
                return false;
            if (!PortalClientsModel.DeleteClient(m_currentPortalClient.ClientId))
                return false;
            return true;
        }




        private void btn_NewLocation_Click(object sender, EventArgs e)
        {
            dAddLocation dNewLoc = new dAddLocation();

            dNewLoc.ShowDialog();

            if (dNewLoc.Success)
            {
                // The wait cursor is put back only on the normal path through this block.
                this.Cursor = Cursors.WaitCursor;

                xParamDictionary pSys = ParamSysModel.FromType("lookup_params");
                string codeName = string.Empty, code = string.Empty, name = string.Empty;

                // The "locationby" parameter defaults to "code", so any value other than "name"
                // labels locations by code.
                if (pSys.ParamString("locationby", "code") == "name")
                    codeName = "LocationName";
                else
                    codeName = "LocationCode";

                //This event causes the host date to be changed.
                this.lcb_Loc.SelectedIndexChanged -= this.Lcb_Loc_SelectedIndexChanged;

                // The handler is taken off while the options are rebuilt, so refilling the list
                // cannot change the host date. It is put back before Set selects the new location.
                lcb_Loc.SetOptions(LocationModel.MakeCbOptions((int?)m_facility, codeName));

                this.lcb_Loc.SelectedIndexChanged += this.Lcb_Loc_SelectedIndexChanged;

                // Selects the location that the dialog just added, by its loc_id.
                lcb_Loc.Set(dNewLoc.AddedLocation.loc_id, eBsAdditions.None);
                this.Cursor = Cursors.Default;
            }
        }

        private void dtp_Host_CloseUp(object sender, EventArgs e)
        {
            // Marks the host date as changed only when the date picker's drop-down closes.
            m_HostDateChanged = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
