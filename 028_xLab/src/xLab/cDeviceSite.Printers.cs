/*
 * Handles report printers and label printers on the device-site form. Report printers: a stored
 * flag bitmask is unpacked into checkboxes and radio buttons, new local report printers are
 * checked and created, and edited settings are packed back into a bitmask and written. Label
 * printers: the grid is filled from the stored label printers, and a row click loads one for
 * editing. Save creates or updates its device and label-printer records, and a location-grid click
 * toggles the locations it serves. Selection state (m_LabelPrinterSelected, m_currentLabelPrinter,
 * m_allowSave) is shared between the grid handlers and the save buttons, and setupFGLabelPrinters
 * creates the row styles the other methods apply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Enums;
using prineTia.Framework;

namespace xLab
{
    public partial class cDeviceSite
    {
        /// <summary>
        /// Unpacks m_currentPrinter's stored settings into the controls, the reverse of the packing
        /// in saveReportPrinter. The rpd_flags bits are 1 interim, 2 final, 4 sample, 8 cumulative
        /// and 16 all samples. For example, flags 7 checks Interim and Final and selects Sample.
        /// </summary>
        private void setUpAttributes()
        {
            if (m_currentPrinter.rpd_auto.Get())
                ckb_Auto.Checked = true;
            else
                ckb_Auto.Checked = false;
            if ((m_currentPrinter.rpd_flags.Get() & 16) != 0) 
                ckb_AllSamples.Checked = true;
            else
                ckb_AllSamples.Checked = false;
            if((m_currentPrinter.rpd_flags.Get() & 1) != 0) 
                ckb_Interim.Checked = true;
            else
                ckb_Interim.Checked = false; 
            if((m_currentPrinter.rpd_flags.Get() & 2) != 0) 
                ckb_Final.Checked = true;
            else
                ckb_Final.Checked = false;
            // Bit 4 is tested before bit 8, so if both are set, Sample wins. If neither is set,
            // both radio buttons are left unchecked, which saveReportPrinter then rejects.
            if ((m_currentPrinter.rpd_flags.Get() & 4) != 0)
            {
                rb_Sample.Checked = true;
                rb_Cum.Checked = false;
            }
            else if((m_currentPrinter.rpd_flags.Get() & 8) != 0)
            {
                rb_Cum.Checked = true;
                rb_Sample.Checked = false;
            }
            else
            {
                rb_Cum.Checked = false;
                rb_Sample.Checked = false;
            }

            // A stored date earlier than the picker's MinDate falls back to now, because
            // DateTimePicker throws when Value is set below MinDate.
            if (m_currentPrinter.rpd_dt.Get() >= dtp_ReportPrinter.MinDate)
                dtp_ReportPrinter.Value = m_currentPrinter.rpd_dt.Get();
            else
                dtp_ReportPrinter.Value = DateTime.Now;

        }
        /// <summary>
        /// When true, only the local-printer entry box is shown and the name box gets focus. When
        /// false, the locations, physicians and schedule boxes return and the entry box is hidden.
        /// </summary>
        private void printerGroupBoxSet(bool new_)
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
                gb_Locs.Visible = true;
                gb_Docs.Visible = true;
                gb_Schedule.Visible = true;
                gb_LocalPrinter.Visible = false;
            }
        }
        /// <summary>
        /// Starts a new report-printer entry with empty name and alias boxes and clears the
        /// pending-change flag.
        /// </summary>
        private void btn_CreateLocalPrinter_Click(object sender,EventArgs e)
        {
            tb_Alias.Text = string.Empty;
            tb_PrinterName.Text = string.Empty;
            printerGroupBoxSet(true);
            m_ReportPrinterChanged = false;
        }
        /// <summary>
        /// Validates the entered report printer and, if it passes, writes a new device plus its
        /// report-printer row. Every check runs before the single hasError return, so both the name
        /// box and the alias box can show errors at once.
        /// </summary>
        private void btn_SavePrinter_Click(object sender, EventArgs e)
        {
            xDeviceHelper devH = new xDeviceHelper( );
            bool hasError = false;
            // Refreshes m_PrinterNames so isValidPrinter compares against the printers installed
            // right now.
            GetPrinters( );
            if (tb_PrinterName.Text == string.Empty)
            {
                err.SetError(tb_PrinterName, "Please select a Printer");
                hasError = true;
            }
            else if (!isValidPrinter(tb_PrinterName.Text ))
            {
                err.SetError(tb_PrinterName, "The entered Local Printer cannot be found");
                hasError = true;
            }
            else if (devH.deviceExists("dev_name ='" + tb_PrinterName.Text.Replace("'", "''") + "'"))
            {
                err.SetError(tb_PrinterName, "Printer already exists as a Local Printer for xLab");
                hasError = true;
            }
            if (tb_Alias.Text == string.Empty)
            {
                err.SetError(tb_Alias, "You must specify an alias");
                hasError = true;
            }
            else if (devH.deviceExists("dev_alias='" + tb_Alias.Text.Replace("'", "''") + "'"))
            {
                err.SetError(tb_Alias, "Alias already exists, please choose another");
                hasError = true;
            }

            if (hasError) return;
            lbl_PrinterFeedback.Visible = false; 
            xDevice thisDevice = new xDevice( );
            thisDevice.dev_name.Set(tb_PrinterName.Text);
            thisDevice.dev_alias.Set(tb_Alias.Text);
            thisDevice.dev_guid.Set(Guid.NewGuid( ));
            thisDevice.status = eStatus.insert;
            thisDevice.dev_status = DeviceStatus.Active;
            thisDevice.dev_type = kvDeviceType.kvReportPrinter;
            thisDevice.dev_location = DeviceLocation.Local;
            thisDevice.dev_parent.Set(globalData.xLabGUID);
            thisDevice.dev_dir = DeviceDirection.Send;

            xReportPrinter rp = new xReportPrinter( );
            rp.device = thisDevice;
            // writeDevice's result becomes rpd_devid. A value of -1 means the device write failed,
            // in which case no report-printer row is written.
            rp.rpd_devid.Set(devH.writeDevice(thisDevice));
            if (rp.rpd_devid.Get() == -1)
            {
                lbl_PrinterFeedback.Text = "There was an error writing the new device";
                lbl_PrinterFeedback.ForeColor = Color.Red;
                lbl_PrinterFeedback.Visible = true;
                return;
            }
            // A new report printer starts with auto printing off and flags 0 (no report kinds
            // selected) until it is edited and saved.
            rp.rpd_auto.Set(false);
            rp.rpd_flags.Set(0);

            object regData = null;
            // Looks up the printer's entry under the per-user Windows Devices registry key. The
            // value and name are stored only when a value comes back.
            ServiceInstaller.ReadRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Windows NT\CurrentVersion\Devices", rp.device.dev_Name, out regData);
            if (regData != null)
            {
                rp.rpd_regvalue.Set(regData);
                rp.rpd_regname.Set(rp.device.dev_Name);
            }
            
            devH.writeReportPrinter(rp);
            setupFGPatientReports( );

            gb_LocalPrinter.Visible = false;


            // Only the calendar day is kept: any picked time becomes midnight in yyyy-MM-dd
            // 00:00:00 form before being handed to updateOutListForDevice.
            string pDate = dtp_NewPrinter.Value.ToString("yyyy-MM-dd 00:00:00");

            updateOutListForDevice(rp, pDate, pb_Printer , ckb_AllSamples.Checked );
            m_ReportPrinterChanged = false;
        }
        /// <summary>
        /// Copies the dialog's printer name into the name box whenever the name is non-null; the
        /// dialog's result is not checked.
        /// </summary>
        private void btn_BrowsePrinter_Click(object sender, EventArgs e)
        {
            PrintDialog pDialog = new PrintDialog( );
            pDialog.ShowDialog( );
            if(pDialog.PrinterSettings.PrinterName != null )
            tb_PrinterName.Text = pDialog.PrinterSettings.PrinterName;
        }
        /// <summary>
        /// Exact, case-sensitive match against m_PrinterNames, so GetPrinters must have run first;
        /// both save handlers call it just before.
        /// </summary>
        private bool isValidPrinter(string PrinterName)
        {
            string printer = (m_PrinterNames.Find(nam => nam == PrinterName));
            return (printer != null);
        }
        /// <summary>
        /// Rebuilds m_PrinterNames on each call from the installed printers, local and connected
        /// network ones (CUPS under Mono).
        /// </summary>
        private void GetPrinters()
        {
            m_PrinterNames = new List<string>();

            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                m_PrinterNames.Add(printer);
            }
        }
        /// <summary>
        /// Checks, packs and writes the edited settings of m_currentPrinter, then refreshes the
        /// outgoing list and the report grid. Both validation messages are collected so one message
        /// box can show them together.
        /// </summary>
        private void saveReportPrinter()
        {
            string errMsg = string.Empty;
            if(!rb_Sample.Checked && !rb_Cum.Checked ) errMsg = "You must select either Sample or Cumulative Reports";
           
            // A physician or location is required only when All Samples is off. Entries count only
            // if their status is saved or insert, so ones marked for deletion do not satisfy the
            // rule.
            if (!ckb_AllSamples.Checked )
            {
                xPhysician testP = m_currentPrinter.docList.Find(xp => xp.status == eStatus.saved || xp.status == eStatus.insert);
                xLocation testL = m_currentPrinter.loclist.Find(xp => xp.status == eStatus.saved || xp.status == eStatus.insert);
                if (testP == null && testL == null)
                {
                    if (errMsg != string.Empty)
                        errMsg = errMsg + Environment.NewLine + "You must select at least one Physician or Location";
                    else
                        errMsg = "You must select at least one Physician or Location";
                }
            }
            if (errMsg != string.Empty)
            {
                MessageBox.Show(errMsg);
                return;

            }
            if (ckb_Auto.Checked)
            {
                m_currentPrinter.rpd_auto.Set(true);
                // When auto printing is on and the picker still holds this date, the user must
                // confirm. Answering No abandons the save before anything is written.
                if (dtp_ReportPrinter.Value == (Convert.ToDateTime ("01/01/2012")))
                {
                    DialogResult res = MessageBox.Show("You have selected Auto Printing and have not limited how far back xLab will search for samples.  This may cause 100's of reports to print! \nDo you wish to allow this?", "WARNING!!!", MessageBoxButtons.YesNo);
                    if (res == System.Windows.Forms.DialogResult.No) return;
                }
            }
            else
                m_currentPrinter.rpd_auto.Set(false);
            m_currentPrinter.rpd_dt.Set(dtp_ReportPrinter.Value);
                // Packs the controls into the bitmask read by setUpAttributes. For example, Final
                // plus All Samples with Cumulative selected gives 2|16|8 = 26.
                int flags =0;
            if (ckb_Interim.Checked)
            {
                flags = flags | 1;
            }
            if (ckb_Final.Checked)
            {
                flags =  flags | 2;
            }
            if (ckb_AllSamples.Checked)
            {
                flags =  flags | 16;
            }
            // Validation has already ensured one radio button is checked, so the else branch means
            // Cumulative.
            if (rb_Sample.Checked)
                flags =  flags | 4;
            else
                flags = flags | 8;
            m_currentPrinter.rpd_flags.Set(flags);
            m_currentPrinter.status = eStatus.update;
            dh.writeReportPrinter(m_currentPrinter);

            string pDate = dtp_ReportPrinter.Value.ToString("yyyy-MM-dd 00:00:00");
            updateOutListForDevice(m_currentPrinter, pDate, pb_Printer, ckb_AllSamples.Checked);

            // Relies on m_ReportPrinterSelected holding a valid row index of fg_ReportOutput; it
            // is reset to -1 only after the highlight is cleared.
            C1.Win.C1FlexGrid.Row rw = fg_ReportOutput.Rows[m_ReportPrinterSelected];
            rw.Style = csNotSelected;
            setupFGPatientReports( );


            gb_Docs.Visible = false;
            gb_Locs.Visible = false;
            gb_Schedule.Visible = false;
            m_ReportPrinterSelected = -1;
            m_ReportPrinterChanged = false;
        }


      #region LabelPrinters
        /// <summary>
        /// Rebuilds the label-printer grid from readLabelPrinterAll and clears the current
        /// selection. Row 0 holds the headers, and hidden column 1 keeps each lpd_id for lookups.
        /// </summary>
        private void setupFGLabelPrinters()
        {
            // The click handler is detached during the rebuild and re-attached at the end, so
            // repeated calls leave exactly one subscription.
            fg_LabelPrinters.MouseDown -= new System.Windows.Forms.MouseEventHandler(fg_LabelPrinters_MouseDown);
            m_LabelPrinters = dh.readLabelPrinterAll();
            fg_LabelPrinters.Cols.Count = 4;
            fg_LabelPrinters.Rows.Count = 1;
            fg_LabelPrinters.Cols[1].Name = "lpd_id";
            fg_LabelPrinters.Cols[2].Name = "dev_name";
            fg_LabelPrinters.Cols[3].Name = "dev_Location";
            fg_LabelPrinters.Rows[0][2] = "Label Printer";
            fg_LabelPrinters.Rows[0][3] = "Location";
            fg_LabelPrinters.Cols[1].Visible = false;
            string sLoc;
            foreach (xLabelPrinter lp in m_LabelPrinters)
            {
                fg_LabelPrinters.Rows.Add();
                fg_LabelPrinters.Rows[fg_LabelPrinters.Rows.Count - 1]["lpd_id"] = lp.lpd_id.Get();
                fg_LabelPrinters.Rows[fg_LabelPrinters.Rows.Count - 1]["dev_name"] = lp.device.dev_name.Get();
                // Any location other than Local is shown as prineTia.
                if (lp.device.dev_location == DeviceLocation.Local)
                    sLoc = "Local";
                else
                    sLoc = "prineTia";
                fg_LabelPrinters.Rows[fg_LabelPrinters.Rows.Count - 1]["dev_Location"] = sLoc;
            }
            fg_LabelPrinters.AutoSizeCols();
            // The selected and not-selected styles are created here and copied into the physician
            // and location grids under the same names. Fg_LabelLocations_MouseDown relies on the
            // name NotSelected to detect state.
            csSelected = fg_LabelPrinters.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csDocSelected = fg_Docs.Styles.Add("Selected", csSelected);
            csLocSelected = fg_Locs.Styles.Add("Selected", csSelected);
            csNotSelected = fg_LabelPrinters.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;
            csLocNotSelected = fg_Locs.Styles.Add("NotSelected", csNotSelected);
            csDocNotSelected = fg_Docs.Styles.Add("NotSelected", csNotSelected);
            m_LabelPrinterSelected = -1;
            m_currentLabelPrinter = null;
            fg_LabelPrinters.MouseDown += new System.Windows.Forms.MouseEventHandler(fg_LabelPrinters_MouseDown);
            m_labelPrinterChanged = false;
        }

        /// <summary>
        /// Header or out-of-range clicks (MouseRow below 1 or past the last row) are ignored.
        /// Otherwise the previous row's highlight moves to the clicked row and the matching printer
        /// is loaded for editing.
        /// </summary>
        private void fg_LabelPrinters_MouseDown(object sender, MouseEventArgs e)
        {
            int nRow = fg_LabelPrinters.MouseRow;
            if (nRow < 1 || nRow > fg_LabelPrinters.Rows.Count - 1) return;
            if (m_LabelPrinterSelected != -1)
                fg_LabelPrinters.Rows[m_LabelPrinterSelected].Style = csNotSelected;
            m_LabelPrinterSelected = nRow;
            fg_LabelPrinters.Rows[nRow].Style = csSelected;
            // The printer is found by the hidden lpd_id cell; if it has no match in
            // m_LabelPrinters, the highlight and selection are undone.
            m_currentLabelPrinter = m_LabelPrinters.Find(l => l.lpd_id.Get() == Convert.ToInt32(fg_LabelPrinters.Rows[nRow]["lpd_id"]));
            if (m_currentLabelPrinter == null)
            {
                fg_LabelPrinters.Rows[m_LabelPrinterSelected].Style = csNotSelected;
                m_LabelPrinterSelected = -1;
                return;
            }
            btn_LabelBrowse.Visible = false;
            initialize = true;
            setupLabelPrinter(m_currentLabelPrinter);
            // An existing printer's name cannot be edited here, only its alias, model and
            // locations, so save takes the update path.
            tb_LabelPrinter.Enabled = false;
            tb_LabelAlias.Focus();
            btn_LabelSave.Text = "Update";
            setupLabelFGLocs();
            gb_LabelLocations.Visible = true;
            gb_LocalLabel.Visible = true;
            initialize = false;
            ClearLabelErrors();
            m_allowSave = true;
        }

        /// <summary>
        /// Prepares an empty entry for a new label printer with lpd_id -1. Location clicks made
        /// before saving attach to this object.
        /// </summary>
        private void btn_CreateLabelPrinter_Click(object sender, EventArgs e)
        {
            if (m_LabelPrinterSelected != -1)
                fg_LabelPrinters.Rows[m_LabelPrinterSelected].Style = csNotSelected;
            tb_LabelAlias.Text = string.Empty;
            tb_LabelPrinter.Enabled = true;
            btn_LabelSave.Text = "Save";
            btn_LabelBrowse.Visible = true;
            tb_LabelPrinter.Text = string.Empty;
            tb_LabelModel.Text = string.Empty;
            gb_LocalLabel.Visible = true;
            m_currentLabelPrinter = new xLabelPrinter();
            m_currentLabelPrinter.lpd_id.Set(-1);
            ClearLabelToLoc();
            setupLabelFGLocs();
            gb_LabelLocations.Visible = true;
        }
        /// <summary>
        /// The duplicate-name check here sets m_allowSave, which gates btn_LabelSave_Click. A later
        /// successful browse sets it back to true.
        /// </summary>
        private void btn_LabelBrowse_Click(object sender, EventArgs e)
        {
            xDeviceHelper devH = new xDeviceHelper();
            PrintDialog pDialog = new PrintDialog();
            pDialog.ShowDialog();
            if (pDialog.PrinterSettings.PrinterName != null)
            {
                tb_LabelPrinter.Text = pDialog.PrinterSettings.PrinterName;
                if (devH.deviceExists("dev_name ='" + tb_LabelPrinter.Text.Replace("'", "''") + "'"))
                {
                    err.SetError(tb_LabelPrinter, "Selected Label Printer already exists as a Label Printer for xLab");
                    tb_LabelPrinter.Focus();
                    m_allowSave = false;
                    return;
                }
                m_allowSave = true;
            }
        }
        private void ClearLabelErrors()
        {
            err.SetError(tb_LabelPrinter, "");
            err.SetError(tb_LabelAlias, "");
            err.SetError(tb_LabelModel, "");
        }
        /// <summary>
        /// Saves the label printer in the entry boxes, inserting a new device and label-printer row
        /// or updating the existing ones, depending on m_currentLabelPrinter.status.
        /// </summary>
        private void btn_LabelSave_Click(object sender, EventArgs e)
        {
            if (!m_allowSave)
            {
                MessageBox.Show("You have errors preventing saving or updating.  Please correct errors ");
                return;
            }

            xDeviceHelper devH = new xDeviceHelper();
            bool hasError = false;
            GetPrinters();
            if (tb_LabelPrinter.Text == string.Empty)
            {
                err.SetError(tb_LabelPrinter, "Please select a Printer");
                hasError = true;
            }
            else if (!isValidPrinter(tb_LabelPrinter.Text))
            {
                err.SetError(tb_LabelPrinter, "The entered Local Printer cannot be found");
                hasError = true;
            }
            else if (m_currentLabelPrinter.status == eStatus.insert && devH.deviceExists("dev_name ='" + tb_LabelPrinter.Text.Replace("'", "''") + "'"))
            {
                err.SetError(tb_LabelPrinter, "Selected Label Printer already exists as a Label Printer for xLab");
                hasError = true;
            }
            if (tb_LabelAlias.Text == string.Empty)
            {
                err.SetError(tb_LabelAlias, "You must specify an alias");
                hasError = true;
            }
            // Alias uniqueness is checked against the loaded m_LabelPrinters list, excluding the
            // current printer by lpd_id. A new printer has id -1, so any match counts as a clash.
            xLabelPrinter l = m_LabelPrinters.Find(l1 => l1.device.dev_Alias == tb_LabelAlias.Text);
            if (l != null && (m_currentLabelPrinter.lpd_id.Get() != l.lpd_id.Get()))
            {
                err.SetError(tb_LabelAlias, "Alias already exists, please choose another");
                hasError = true;
            }
            if (tb_LabelModel.Text == string.Empty)
            {
                err.SetError(tb_LabelModel, "Please specify the Label Printer Model");
                hasError = true;
            }
            if (hasError) return;
            lbl_LabelFeedback.Visible = false;
            // The new device is built the same way as a report printer except for its
            // label-printer type. If writeDevice returns -1, the method returns and leaves the
            // panels open with an error shown.
            if (m_currentLabelPrinter.status == eStatus.insert)
            {
                xDevice thisDevice = new xDevice();
                thisDevice.dev_name.Set(tb_LabelPrinter.Text);
                thisDevice.dev_alias.Set(tb_LabelAlias.Text);
                thisDevice.dev_guid.Set(Guid.NewGuid());
                thisDevice.status = eStatus.insert;
                thisDevice.dev_status = DeviceStatus.Active;
                thisDevice.dev_type = kvDeviceType.kvLabelPrinter;
                thisDevice.dev_location = DeviceLocation.Local;
                thisDevice.dev_parent.Set(globalData.xLabGUID);
                thisDevice.dev_dir = DeviceDirection.Send;

                m_currentLabelPrinter.device = thisDevice;

                m_currentLabelPrinter.lpd_devid.Set(devH.writeDevice(thisDevice));
                if (m_currentLabelPrinter.lpd_devid.Get() == -1)
                {
                    lbl_LabelFeedback.Text = "There was an error writing the new device";
                    lbl_LabelFeedback.ForeColor = Color.Red;
                    lbl_LabelFeedback.Visible = true;
                    return;
                }
                m_currentLabelPrinter.lpd_model.Set(tb_LabelModel.Text);
                devH.writeLabelPrinter( m_currentLabelPrinter);

                // Rebuilding the grid also resets m_LabelPrinterSelected to -1 and
                // m_currentLabelPrinter to null.
                setupFGLabelPrinters();
                gb_LocalLabel.Visible = false;
                m_labelPrinterChanged = false;
            }
            else
            {
                m_currentLabelPrinter.device.dev_alias.Set(tb_LabelAlias.Text);
                m_currentLabelPrinter.device.status = eStatus.update ;
                m_currentLabelPrinter.lpd_model.Set(tb_LabelModel.Text);
                // On update, only the alias and model change. A negative result from writeDevice
                // stops the method before the label-printer row is written.
                if (devH.writeDevice( m_currentLabelPrinter.device) < 0)
                {
                    lbl_LabelFeedback.Text = "There was an error updating the Label Printer";
                    lbl_LabelFeedback.ForeColor = Color.Red;
                    lbl_LabelFeedback.Visible = true;
                    return;
                }
                devH.writeLabelPrinter(m_currentLabelPrinter );
                setupFGLabelPrinters();
            }
            gb_LabelLocations.Visible = false;
            gb_LocalLabel.Visible = false;
            m_labelPrinterChanged = false;
        }
        private void setupLabelPrinter(xLabelPrinter thisLabelPrinter)
        {
            tb_LabelPrinter.Text = thisLabelPrinter.device.dev_name.Get();
            tb_LabelAlias.Text = thisLabelPrinter.device.dev_alias.Get();
            tb_LabelModel.Text = thisLabelPrinter.lpd_model.Get();
        }
        /// <summary>
        /// Un-highlights every location row below the header. csDocNotSelected is also named
        /// NotSelected, so the click handler still reads these rows as unselected.
        /// </summary>
        private void ClearLabelToLoc()
        {
            for (int i = 1; i < fg_LabelLocations.Rows.Count; i++)
            {
                fg_LabelLocations.Rows[i].Style = csDocNotSelected;
            }
        }
        /// <summary>
        /// Refills the location grid from readLocationsAll. A row is highlighted when
        /// m_currentLabelPrinter's locationList has an entry with that loc_id, whatever that
        /// entry's Status is.
        /// </summary>
        private void setupLabelFGLocs()
        {
            fg_LabelLocations.MouseDown -= new System.Windows.Forms.MouseEventHandler(Fg_LabelLocations_MouseDown);
            ABList<LOCATIONS> locList = new ABList<LOCATIONS>();
            locList = lh.readLocationsAll();
            fg_LabelLocations.Cols.Count = 3;
            fg_LabelLocations.Rows.Count = 1;
            fg_LabelLocations.Cols[1].Name = "loc_id";
            fg_LabelLocations.Cols[2].Name = "Location";
            fg_LabelLocations.Rows[0]["Location"] = "Location Name";
            fg_LabelLocations.Cols[1].Visible = false;
            fg_LabelLocations.ExtendLastCol = true;
            fg_LabelLocations.AllowEditing = false;
            foreach (LOCATIONS thisLoc in locList)
            {
                fg_LabelLocations.Rows.Add();
                fg_LabelLocations.Rows[fg_LabelLocations.Rows.Count - 1]["loc_id"] = thisLoc.loc_id.Get();
                fg_LabelLocations.Rows[fg_LabelLocations.Rows.Count - 1]["Location"] = thisLoc.loc_name.Get();
                if (m_currentLabelPrinter != null)
                {
                    xLabelPrinterLocations lpLoc = m_currentLabelPrinter.locationList.Find(l => l.xlp_dlid == thisLoc.loc_id.Get());
                    if (lpLoc != null)
                        fg_LabelLocations.Rows[fg_LabelLocations.Rows.Count - 1].Style = csLocSelected;
                    else
                        fg_LabelLocations.Rows[fg_LabelLocations.Rows.Count - 1].Style = csLocNotSelected;
                }
                else
                    fg_LabelLocations.Rows[fg_LabelLocations.Rows.Count - 1].Style = csLocNotSelected;
            }
                    fg_LabelLocations.AutoSizeCols();
                    fg_LabelLocations.MouseDown += new System.Windows.Forms.MouseEventHandler(Fg_LabelLocations_MouseDown);
        }
        /// <summary>
        /// Toggles whether the clicked location belongs to m_currentLabelPrinter, so a printer must
        /// be loaded or being created before clicking. The row's style name is the only record of
        /// its current state.
        /// </summary>
        private void Fg_LabelLocations_MouseDown(object sender, MouseEventArgs e)
        {
            C1FlexGrid fg = (C1FlexGrid)sender;
            int nRow = fg.MouseRow;
            if (nRow < 1 || nRow > fg.Rows.Count - 1) return;
            Row rw = fg.Rows[nRow];
            int locid = Convert.ToInt32(fg.Rows[nRow]["loc_id"]);

            if ( rw.Style.Name.ToString( ) == "NotSelected")
            {
                // If no entry exists, one is added with type Both and the printer's current lpd_id
                // (-1 for a new printer). An entry previously marked delete is revived to saved
                // instead of duplicated.
                xLabelPrinterLocations lploc = m_currentLabelPrinter.locationList.Find(l => l.xlp_dlid == locid);
                if (lploc == null)
                {
                     lploc = new xLabelPrinterLocations ();
                     lploc.xlp_dlid = locid;
                     lploc.xlp_lpid = m_currentLabelPrinter.lpd_id.Get().Value;
                     lploc.xlp_type = DocLocType.Both;
                     m_currentLabelPrinter.locationList.Add(lploc);
                     // A saved printer becomes update so the changed location list is written on
                     // the next save.
                     if (m_currentLabelPrinter.status == eStatus.saved)
                         m_currentLabelPrinter.status = eStatus.update;
                }
                else
                {
                    if(lploc.Status == eStatus.delete )
                          lploc.Status = eStatus.saved;
                }
                rw.Style = csLocSelected;
            }
            else
            {
                // Deselecting only marks the entry delete rather than removing it, so it can be
                // revived. This assumes the entry exists, which holds for rows highlighted from
                // locationList.
                xLabelPrinterLocations lploc = m_currentLabelPrinter.locationList.Find(l => l.xlp_dlid == locid);
                lploc.Status = eStatus.delete;
                rw.Style = csLocNotSelected;
                if (m_currentLabelPrinter.status == eStatus.saved)
                    m_currentLabelPrinter.status = eStatus.update;
            }
        }
 #endregion 
    } //end class
} // end namespace
