/*
 * Handles the save menu and the remove buttons of the device site, resets and clears error marks
 * on tab pages and group boxes, and runs the FileIO output device list, detail view and create
 * flow. The save menu picks a save routine by the current tab's Name, and most cases save only
 * when a selection exists and a changed flag is set. Each remove handler checks for an
 * administrator, may look for workstations that reference the device alias, asks for confirmation,
 * then persists and deletes and rebuilds its grid. The FileIO grid keeps a hidden rpd_id column
 * that MouseDown uses to find the matching xFileIO and load its attributes, documents and
 * locations. The shared `initialize` flag is set while code fills controls, so change handlers can
 * tell programmatic fills from user edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using xLab.Enums;
using xWidgets;

namespace xLab
{
    public partial class cDeviceSite : UserControl, IControlInit
    {
        #region event handlers

        /// <summary>
        /// Dispatches on the tab's Name string, so a tab whose Name matches no case gets no save
        /// and no feedback. Report printer, host and fax save only when a row index is held (not
        /// -1) and their changed flag is true. The label printer case tests the object for null
        /// instead of an index. Email and xPortal have no changed flag and save whenever their
        /// validation method returns true.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset after the switch ends.
            Cursor.Current = Cursors.WaitCursor;

            switch (currentTab.Name)
            {
                case "tab_PatientReports":
                    // see if a printer has been selected
                    if (m_ReportPrinterSelected == -1 || !m_ReportPrinterChanged) break;
                    // Reached only after a report printer row is picked and m_ReportPrinterChanged
                    // is true, a flag that user edits such as dtp_ReportPrinter_ValueChanged set.
                    saveReportPrinter();
                    lbl_feedback.Text = "Report Format Saved!";
                    lbl_feedback.Visible = true;
                    break;

                case "tab_Host":
                    // An unselected or unchanged host falls out of the switch with no save and no
                    // feedback shown.
                    if (m_HostSelected == -1 || !m_HostChanged) break;
                    saveHost();
                    lbl_feedback.Text = "Host Saved!";
                    lbl_feedback.Visible = true;
                    break;

                case "tab_LabelPrinter":
                    if (m_currentLabelPrinter == null || !m_labelPrinterChanged) return;
                    // Reuses the label tab's own Save button handler, so the menu and the button
                    // run the same save logic.
                    btn_LabelSave_Click(sender, System.EventArgs.Empty);
                    lbl_feedback.Text = "Label Printer Saved";
                    lbl_feedback.Visible = true;
                    break;

                case "tab_Fax":
                    // see if a printer has been selected
                    if (m_FaxPrinterSelected == -1 || !m_FaxPrinterChanged) break;
                    saveFax();
                    lbl_feedback.Text = "Fax saved!";
                    lbl_feedback.Visible = true;
                    break;

                case "tab_email":
                    // Validation runs on every save from this tab and alone decides whether
                    // saveEmailServer is called.
                    if (!isValidateEmailServer()) break;
                    saveEmailServer();
                    lbl_feedback.Text = "eMail saved!";
                    lbl_feedback.Visible = true;
                    break;

                case "tab_xPortal":
                    if (!isValidxPortal()) break;
                    // Delegates to the client Save button handler after isValidxPortal passes,
                    // sharing the button's save path.
                    btn_ClientSave_Click(sender, System.EventArgs.Empty);
                    lbl_feedback.Text = "sPortal Saved!";
                    lbl_feedback.Visible = true;
                    break;
            }
            Cursor.Current = Cursors.Default;
        }

        private void helpF1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region event handlers

        /// <summary>
        /// The steps run in a fixed order: administrator check, workstation reference check,
        /// confirmation, then persist and delete. Any failed check returns before anything is
        /// written.
        /// </summary>
        private void btn_printerRemove_Click(object sender, EventArgs e)
        {
            UserHelper helper = new UserHelper();
            // The check uses globalData.mUID, the current user's id, so the test applies to
            // whoever is logged in.
            if (!helper.isAdministrator(globalData.mUID))
            {
                MessageBox.Show("You need administration privileges to perform this action,", "ERROR");
                return;
            }

            // verify printer not needed by any xClient
            xClientHelper cHelper = new xClientHelper();
            // Workstations refer to a report printer by its alias. For example, if any client's
            // xclient_printer is "LAB1" and the selected printer's dev_alias is "LAB1", the loop
            // warns on the first match and stops the removal.
            List<xClient> clientList = cHelper.readxClient();
            foreach (xClient cr in clientList)
            {
                if (cr.xclient_printer.Get() == m_currentPrinter.device.dev_alias.Get())
                {
                    MessageBox.Show("The printer you are trying to remove is used by one or more workstations.  Please change these first.", "WARNING");
                    return;
                }
            }
            string message = "Removing a printer will permanently remove it from the xLab system.  The Report Log will have any reports sent to this printer also permanently removed";
            // A Remote printer only gets an extra paragraph in the warning, and the removal below
            // goes ahead the same way once OK is pressed.
            if (m_currentPrinter.device.dev_location == DeviceLocation.Remote)
                message += Environment.NewLine + "In addition, the printer you selected is a 'Remote' printer (meaning that it is supported through an prineTia).  You should remove it from the prineTia before removing it from here.";
            DialogResult dr = MessageBox.Show(message, "Warning", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.OK)
            {
                xDeviceHelper dh = new xDeviceHelper();
                // Auto is switched off and the status is set to Deleted, then the record is
                // written before deleteReportPrinter runs, so the stored row carries the disabled
                // state when the delete is issued.
                m_currentPrinter.rpd_auto.Set((bool)false);
                m_currentPrinter.status = eStatus.Deleted;
                dh.writeReportPrinter(m_currentPrinter);
                dh.deleteReportPrinter(m_currentPrinter);
                // The schedule, document and location groups showed the removed printer, so they
                // are hidden, and the grid is rebuilt from storage.
                gb_Schedule.Visible = false;
                gb_Docs.Visible = false;
                gb_Locs.Visible = false;
                setupFGPatientReports();
            }
        }

        /// <summary>
        /// Follows the same checks as report printer removal but compares each client's
        /// xclient_labelprinter with the alias. It then deletes directly, without first writing a
        /// Deleted status.
        /// </summary>
        private void btn_removeLabelPrinter_Click(object sender, EventArgs e)
        {
            UserHelper helper = new UserHelper();
            if (!helper.isAdministrator(globalData.mUID))
            {
                MessageBox.Show("You need administration privelages to perform this action,", "ERROR");
                return;
            }

            // verify printer not needed by any xClient
            xClientHelper cHelper = new xClientHelper();
            List<xClient> clientList = cHelper.readxClient();
            foreach (xClient cr in clientList)
            {
                if (cr.xclient_labelprinter.Get() == m_currentLabelPrinter.device.dev_alias.Get())
                {
                    MessageBox.Show("The printer you are trying to remove is used by one or more workstations.  Please change these first.", "WARNING");
                    return;
                }
            }
            string message = "Removing a label printer will permanently remove it from the xLab system.";
            if (m_currentLabelPrinter.device.dev_location == DeviceLocation.Remote)
                message += Environment.NewLine + "In addition, the printer you selected is a 'Remote' printer (meaning that it is supported through an prineTia).  You should remove it from the prineTia before removing it from here.";
            DialogResult dr = MessageBox.Show(message, "Warning", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.OK)
            {
                xDeviceHelper dh = new xDeviceHelper();
                dh.deleteLabelPrinter(m_currentLabelPrinter);
                gb_LocalLabel.Visible = false;
                setupFGLabelPrinters();
            }
        }

        /// <summary>
        /// Host removal has no workstation reference check and goes straight from the administrator
        /// test to confirmation.
        /// </summary>
        private void btn_RemoveHost_Click(object sender, EventArgs e)
        {
            UserHelper helper = new UserHelper();
            if (!helper.isAdministrator(globalData.mUID))
            {
                MessageBox.Show("You need administration privelages to perform this action,", "ERROR");
                return;
            }

            string message = "Removing a Host will permanently remove it from the xLab system.  The Report Log will have any reports sent to this Host also permanently removed";
            if (m_currentHost.device.dev_location == DeviceLocation.Remote)
                message += Environment.NewLine + "In addition, the Host you selected is a 'Remote' Host (meaning that it is supported through an prineTia).  You should remove it from the prineTia before removing it from here.";
            DialogResult dr = MessageBox.Show(message, "Warning", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.OK)
            {
                xDeviceHelper dh = new xDeviceHelper();
                // As with report printers, auto is cleared and the status set to Deleted and
                // written through the hh helper, and only then is deleteHost called.
                m_currentHost.host_auto.Set((bool)false);
                m_currentHost.status = eStatus.Deleted;
                hh.writeHost(m_currentHost, false);
                hh.deleteHost(m_currentHost);
                gb_HostArrtibutes.Visible = false;
                gb_HostLocations.Visible = false;
                gb_HostPhysicians.Visible = false;
                setupFGHosts();
            }
        }

        /// <summary>
        /// ValueChanged also fires when code assigns the picker's value, so the initialize guard
        /// lets only user edits mark the report printer as changed, which the save menu requires.
        /// </summary>
        private void dtp_ReportPrinter_ValueChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            m_ReportPrinterChanged = true;
        }

        #endregion

        #region methods

        /// <summary>
        /// Setting an empty string on the ErrorProvider removes that control's error icon. Types
        /// are matched by exact GetType() equality, so subclasses of these controls are skipped.
        /// Only direct children are visited, and nested containers are not entered.
        /// </summary>
        private void clearErrors(GroupBox gb_)
        {
            foreach (Control c_ in gb_.Controls)
            {
                if (c_.GetType() == typeof(System.Windows.Forms.CheckBox))
                {
                    err.SetError((Control)((System.Windows.Forms.CheckBox)c_), "");
                }
                if (c_.GetType() == typeof(TextBox))
                {
                    err.SetError((Control)((TextBox)c_), "");
                }
                if (c_.GetType() == typeof(MaskedTextBox))
                {
                    err.SetError((Control)((MaskedTextBox)c_), "");
                }
                if (c_.GetType() == typeof(ComboBox))
                {
                    err.SetError((Control)((ComboBox)c_), "");
                }
                if (c_.GetType() == typeof(MultiColumnComboBox))
                {
                    err.SetError((Control)((MultiColumnComboBox)c_), "");
                }
            }
        }

        /// <summary>
        /// Clears error marks on the page's direct children and passes each GroupBox to the
        /// overload above, so it reaches one level of nesting. A ComboBox placed directly on the
        /// page has its selection reset to -1 instead of its error cleared.
        /// </summary>
        private void clearErrors(TabPage page)
        {
            foreach (Control c_ in page.Controls)
            {
                if (c_.GetType() == typeof(System.Windows.Forms.CheckBox))
                {
                    err.SetError((Control)((System.Windows.Forms.CheckBox)c_), "");
                }
                if (c_.GetType() == typeof(TextBox))
                {
                    err.SetError((Control)((TextBox)c_), "");
                }
                if (c_.GetType() == typeof(MaskedTextBox))
                {
                    err.SetError((Control)((MaskedTextBox)c_), "");
                }
                if (c_.GetType() == typeof(ComboBox))
                {
                    ((ComboBox)c_).SelectedIndex = -1;
                }
                if (c_.GetType() == typeof(MultiColumnComboBox))
                {
                    err.SetError((Control)((MultiColumnComboBox)c_), "");
                }
                if (c_.GetType() == typeof(GroupBox))
                {
                    clearErrors((GroupBox)c_);
                }
            }
        }

        /// <summary>
        /// Sets initialize for the whole reset so that the TextChanged and SelectedIndexChanged
        /// handlers fired by blanking controls do not mark the client as changed. Every tab page is
        /// blanked and then has its error marks cleared. The name and first address boxes are
        /// cleared explicitly after the loop.
        /// </summary>
        private void initTctlClient()
        {
            initialize = true;
            foreach (TabPage tp_ in tctrl_Client.TabPages)
            {
                initClient(tp_);
                clearErrors(tp_);
            }
            tb_ClientName.Text = string.Empty;
            tb_ClientAddr1.Text = string.Empty;
            initialize = false;
        }

        /// <summary>
        /// A C1FlexGrid or ListBox found on the page triggers its rebuild routine, once for each
        /// such control present. Group boxes are handed to initGb, and deeper nesting is not
        /// reached.
        /// </summary>
        private void initClient(TabPage page)
        {
            foreach (Control co_ in page.Controls)
            {
                if (co_.GetType() == typeof(TextBox))
                {
                    ((TextBox)co_).Text = string.Empty;
                }
                if (co_.GetType() == typeof(MaskedTextBox))
                {
                    ((MaskedTextBox)co_).Text = string.Empty;
                }
                if (co_.GetType() == typeof(ComboBox))
                {
                    ((ComboBox)co_).SelectedIndex = -1;
                }
                if (co_.GetType() == typeof(MultiColumnComboBox))
                {
                    ((MultiColumnComboBox)co_).SelectedIndex = -1;
                }
                if (co_.GetType() == typeof(C1FlexGrid))
                {
                    setUpFgTests();
                }
                if (co_.GetType() == typeof(ListBox))
                {
                    setupTestLB();
                }
                if (co_.GetType() == typeof(GroupBox))
                {
                    initGb((GroupBox)co_);
                }
            }
        }

        /// <summary>
        /// Unlike initClient, this also unchecks CheckBoxes. Controls of other types, such as date
        /// pickers, keep their values.
        /// </summary>
        private void initGb(GroupBox gb_)
        {
            foreach (Control co_ in gb_.Controls)
            {
                if (co_.GetType() == typeof(System.Windows.Forms.CheckBox))
                {
                    ((System.Windows.Forms.CheckBox)co_).Checked = false;
                }
                if (co_.GetType() == typeof(TextBox))
                {
                    ((TextBox)co_).Text = string.Empty;
                }
                if (co_.GetType() == typeof(MaskedTextBox))
                {
                    ((MaskedTextBox)co_).Text = string.Empty;
                }
                if (co_.GetType() == typeof(ComboBox))
                {
                    ((ComboBox)co_).SelectedIndex = -1;
                }
                if (co_.GetType() == typeof(MultiColumnComboBox))
                {
                    ((MultiColumnComboBox)co_).SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Switches TextMaskFormat for one read so Text yields only the typed characters. With mask
        /// "(000) 000-0000" and input shown as "(555) 123-4567", the result is "5551234567". The
        /// format is left as IncludePromptAndLiterals afterward, whatever it was before.
        /// </summary>
        private string getMTBliteral(MaskedTextBox mtb_)
        {
            mtb_.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            string result = mtb_.Text;
            mtb_.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            return result;
        }

        /// <summary>
        /// Clears the FileIO tab's error marks first, then marks both Final and Interim when
        /// neither is checked.
        /// </summary>
        private bool validateFileIO()
        {
            clearErrors(tab_FileIO);
            if (!ckb_FileIoFinal.Checked && !ckb_FileIoInterim.Checked)
            {
                err.SetError(ckb_FileIoFinal, "You must select Final, Interim or both");
                err.SetError(ckb_FileIoInterim, "You must select Final, Interim or both");
            }
            return true;
        }

        /// <summary>
        /// Removing the MouseDown handler before adding it back at the end keeps a single
        /// subscription when this method runs more than once.
        /// </summary>
        private void setupFGFileIoReports()
        {
            fg_FileIoOutput.MouseDown -= new MouseEventHandler(fg_FileIoOutput_MouseDown);
            m_FileIoPrinters = dh.readFileIoAll();
            // Column 0 is the grid's fixed column, column 1 holds the hidden rpd_id used for
            // lookup, and column 2 holds the name. Setting Rows.Count to 1 keeps only the header
            // row and drops previously listed devices.
            fg_FileIoOutput.Cols.Count = 3;
            fg_FileIoOutput.Rows.Count = 1;
            fg_FileIoOutput.Cols[1].Name = "rpd_id";
            fg_FileIoOutput.Cols[2].Name = "dev_name";
            fg_FileIoOutput.Rows[0][2] = "Report Printer";
            fg_FileIoOutput.Cols[1].Visible = false;
            foreach (xFileIO x in m_FileIoPrinters)
            {
                fg_FileIoOutput.Rows.Add();
                fg_FileIoOutput.Rows[fg_FileIoOutput.Rows.Count - 1]["rpd_id"] = x.rpd_id.Get();
                fg_FileIoOutput.Rows[fg_FileIoOutput.Rows.Count - 1]["dev_name"] = x.dev_name.Get();
            }
            fg_FileIoOutput.AutoSizeCols();
            // The Selected and NotSelected styles are built on the output grid and copied by name
            // into the document and location grids, so the same style names exist in all three.
            csSelected = fg_FileIoOutput.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csDocSelected = fg_FileIoDocs.Styles.Add("Selected", csSelected);
            csLocSelected = fg_FileIoLocs.Styles.Add("Selected", csSelected);
            csNotSelected = fg_FileIoOutput.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;
            csLocNotSelected = fg_FileIoDocs.Styles.Add("NotSelected", csNotSelected);
            csDocNotSelected = fg_FileIoLocs.Styles.Add("NotSelected", csNotSelected);
            // A value of -1 tells MouseDown that no row is highlighted yet, so it has no previous
            // row to restyle.
            m_FileIoPrinterSelected = -1;
            m_CurrentFileIoPrinter = null;
            fg_FileIoOutput.MouseDown += new MouseEventHandler(fg_FileIoOutput_MouseDown);
            fg_FileIoOutput.Visible = true;
            btn_CreateFileDevice.Visible = true;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// MouseRow is 0 on the header and -1 outside any row, and the range check ignores both.
        /// For example, clicking row 3 whose hidden rpd_id is 12 selects the xFileIO with rpd_id
        /// 12. If a row was already selected, warningMessage is consulted first, and a true result
        /// keeps the old selection.
        /// </summary>
        private void fg_FileIoOutput_MouseDown(object sender, MouseEventArgs e)
        {
            Row r;
            int r_ = fg_FileIoOutput.MouseRow;
            if (r_ < 1 || r_ > fg_FileIoOutput.Rows.Count - 1) return;
            if (m_FileIoPrinterSelected != -1)
            {
                /// if any changes made - verify and then save
                if (warningMessage()) return;
                // Returns the previously highlighted row to the unselected style before the new
                // row is highlighted.
                r = fg_FileIoOutput.Rows[m_FileIoPrinterSelected];
                r.Style = csNotSelected;
            }
            m_FileIoPrinterSelected = r_;
            r = fg_FileIoOutput.Rows[m_FileIoPrinterSelected];
            r.Style = csSelected;
            // The id is read back from the hidden rpd_id column and converted with OtoInt to match
            // against the loaded list.
            m_CurrentFileIoPrinter = m_FileIoPrinters.Find(xr => xr.rpd_id.Get() == r["rpd_id"].OtoInt());

            // Stays set while attributes, documents and locations are filled in, so their change
            // handlers do not mark the device as changed. The changed flag is then reset and
            // initialize cleared at the end.
            initialize = true;

            setUpFileIoAttributes();
            setUpFGDocs(fg_FileIoDocs, m_CurrentFileIoPrinter.docList);
            setupFGLocs(fg_FileIoLocs, m_CurrentFileIoPrinter.loclist);

            string devName_ = fg_FileIoOutput.Rows[m_FileIoPrinterSelected]["dev_name"].ToString();
            gb_FileIoSchedule.Text = "Attributes for: '" + devName_ + "'";
            gb_FileIoPhysicians.Text = "Physicians for: '" + devName_ + "'";
            gb_FileIoLocations.Text = "Locations for: '" + devName_ + "'";

            gb_FileIoSchedule.Visible = true;
            gb_FileIoDetails.Visible = true;
            gb_PhysiciansAndLocations.Visible = true;
            m_FileIoPrinterChanges = false;
            // The list and the create button are hidden while details show, and
            // setupFGFileIoReports shows them again.
            fg_FileIoOutput.Visible = false;
            btn_CreateFileDevice.Visible = false;
            initialize = false;
        }
        /// <summary>
        /// Both group boxes are cleared first because the flag tests below only ever set checks to
        /// true, so marks from a previously viewed device would otherwise remain. Each eFileIo
        /// member is tested as a bit of rpd_flags. For example, flags with the Final and Sample
        /// bits set check only ckb_FileIoFinal and rb_FileIoSample. When both the Sample and
        /// Cumalative bits are set, Sample wins through the else-if.
        /// </summary>
        private void setUpFileIoAttributes()
        {
            initGb(gb_FileIoSchedule);
            initGb(gb_FileIoDetails);
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.Auto) != 0) ckb_FileIOAuto.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.AllTests) != 0) ckb_FileIoAll.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.Interim) != 0) ckb_FileIoInterim.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.Final) != 0) ckb_FileIoFinal.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.Sample) != 0) rb_FileIoSample.Checked = true;
            else if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.Cumalative) != 0) rb_FileIoCum.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.LocationFolder) != 0) ckb_LocationFolder.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.PhysicianFolder) != 0) ckb_PhysicianFolders.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.IncludePatName) != 0) ckb_IncludePatientName.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.IncludeMRN) != 0) ckb_IncludeMRN.Checked = true;
            if ((m_CurrentFileIoPrinter.rpd_flags.Get() & (int)xLabShared.eFileIo.IncludeAccn) != 0) ckb_IncludeAccession.Checked = true;
            // DateTimePicker throws when given a value below its MinDate, so older stored dates
            // fall back to the current time.
            if (m_CurrentFileIoPrinter.rpd_dt.Get() >= dtp_FileIo.MinDate) dtp_FileIo.Value = m_CurrentFileIoPrinter.rpd_dt.Get();
            else dtp_FileIo.Value = DateTime.Now;
            tb_FileIoPath.Text = m_CurrentFileIoPrinter.filepath.Get();
            tb_FileIoUser.Text = m_CurrentFileIoPrinter.username.Get();
            tb_FileIoPassword.Text = m_CurrentFileIoPrinter.password.Get();
            tb_FileIoDomain.Text = m_CurrentFileIoPrinter.domain.Get();
            // Require-credentials is not stored as a flag. It is checked whenever a non-blank
            // username is stored.
            if (!String.IsNullOrWhiteSpace(m_CurrentFileIoPrinter.username.Get())) ckb_FileIoRequireCreds.Checked = true;
        }

        /// <summary>
        /// When new_ is true, shows the local printer entry panel, hides the schedule, document and
        /// location groups, and puts focus in the printer name box. When false, it does the
        /// reverse. It works on the report printer tab's group boxes.
        /// </summary>
        private void fileIoGroupBoxSet(bool new_)
        {
            if (new_)
            {
                gb_Locs.Visible = false;
                gb_Docs.Visible = false;
                gb_Schedule.Visible = false;
                gb_LocalPrinter.Visible = true;
                tb_PrinterName.Focus();
            }
            else
            {
                ///report printer
                gb_Locs.Visible = true;
                gb_Docs.Visible = true;
                gb_Schedule.Visible = true;
                gb_LocalPrinter.Visible = false;
            }
        }
        /// <summary>
        /// Starts the create flow with an empty xFileIO and shows the device panel for name and
        /// alias entry, hiding the list and the create button.
        /// </summary>
        private void btn_CreateFileDevice_Click(object sender, EventArgs e)
        {
            clearFilIo();
            btn_CreateFileDevice.Visible = false;
            fg_FileIoOutput.Visible = false;
            m_CurrentFileIoPrinter = new xFileIO();
            gb_FileIoDevice.Visible = true;
            dtp_FileIo.Value = DateTime.Now;
        }

        /// <summary>
        /// Collects every validation error before returning, so the user sees all problems at once.
        /// The alias uniqueness query runs only when the device name is filled in and not already
        /// taken. For example, a blank name with alias "A" shows the name error and never checks
        /// "A".
        /// </summary>
        private void btn_FileIoCreate_Click(object sender, EventArgs e)
        {
            xDeviceHelper dh = new xDeviceHelper();
            bool is_ = false;
            /// device name must be unique from all other printers - headache for remote location
            if (tb_FileIoAlias.Text == string.Empty)
            {
                err.SetError(tb_FileIoAlias, "You must specify an alias");
                is_ = true;
            }
            if (tb_FileIoDeviceName.Text == string.Empty)
            {
                err.SetError(tb_FileIoDeviceName, "You must specify a Device Name");
                is_ = true;
            }
            else
            {
                // deviceExists takes a filter expression, so single quotes are doubled to keep the
                // text inside one string literal. For example, O'Neil becomes 'O''Neil'.
                if (dh.deviceExists(@"dev_name ='" + tb_FileIoDeviceName.Text.Replace("'", "''") + "'"))
                {
                    err.SetError(tb_FileIoDeviceName, "This FileIO Device already exists ");
                    is_ = true;
                }
                else
                {
                    if (dh.deviceExists(@"dev_alias='" + tb_FileIoAlias.Text.Replace("'", "''") + "'"))
                    {
                        err.SetError(tb_FileIoAlias, "Alias already exists, please choose another");
                        is_ = true;
                    }
                }
            }
            if (is_) return;

            // The device is built as a local, online, outbound FileIo device, given a fresh GUID
            // and parented to this xLab instance's GUID.
            xDevice newDev = new xDevice();
            newDev.dev_name.Set(tb_FileIoDeviceName.Text);
            newDev.dev_alias.Set(tb_FileIoAlias.Text);
            newDev.dev_guid.Set(Guid.NewGuid());
            newDev.status = eStatus.Active;
            newDev.dev_status = DeviceStatus.Online;
            newDev.dev_type = kvDeviceType.FileIo;
            newDev.dev_location = DeviceLocation.Local;
            newDev.dev_parent.Set(globalData.xLabGUID);
            newDev.dev_dir = DeviceDirection.OutBound;
            m_CurrentFileIoPrinter = new xFileIO();
            m_CurrentFileIoPrinter.device = newDev;
            // writeDevice returns the new device id, which is stored as rpd_devid. The value -1 is
            // treated as a failed create and stops before any panel changes.
            m_CurrentFileIoPrinter.rpd_devid.Set(dh.writeDevice(newDev));
            const int kBAD_PRINT_DEVICE = -1;
            if (m_CurrentFileIoPrinter.rpd_devid.Get() == kBAD_PRINT_DEVICE)
            {
                err.SetError(tb_FileIoDeviceName, "There was an error creating the new device");
                return;
            }
            // The document and location grids are filled from the new xFileIO's lists.
            setUpFGDocs(fg_FileIoDocs, m_CurrentFileIoPrinter.docList);
            setupFGLocs(fg_FileIoLocs, m_CurrentFileIoPrinter.loclist);

            // Swaps the device entry panel for the attribute, detail and physician/location
            // panels, each titled with the new device name.
            gb_FileIoDevice.Visible = false;
            gb_FileIoSchedule.Text = "Attributes for " + tb_FileIoDeviceName.Text;
            gb_FileIoSchedule.Visible = true;
            gb_FileIoDetails.Text = "File Creation Details for " + tb_FileIoDeviceName.Text;
            gb_FileIoDetails.Visible = true;
            gb_PhysiciansAndLocations.Text = "Specific Physicians and Locations for " + tb_FileIoDeviceName.Text;
            gb_PhysiciansAndLocations.Visible = true;
            m_ReportPrinterChanged = false;

        }

        /// <summary>
        /// Only a non-empty SelectedPath replaces the text box, so a cancel with no path chosen
        /// leaves the current path. The using block disposes the dialog.
        /// </summary>
        private void btn_PathBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.ShowDialog();
                if (fbd.SelectedPath != string.Empty)
                {
                    tb_FileIoPath.Text = fbd.SelectedPath;
                }
            }
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Any edit to the path removes its error mark, so a path error shows only until the user
        /// changes the text.
        /// </summary>
        private void tb_FileIoPath_TextChanged(object sender, EventArgs e)
        {
            err.SetError(tb_FileIoPath, "");
        }
        #endregion
    }
}
