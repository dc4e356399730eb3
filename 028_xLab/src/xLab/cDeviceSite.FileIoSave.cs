/*
 * Handles the file-output device editor of cDeviceSite. Saving first validates the form, marking
 * each bad field through err. It then packs the checkbox and radio choices into one flags integer
 * and writes them, with path, credentials and date, onto m_CurrentFileIoPrinter. That device is
 * stored through xDeviceHelper, the output list is refreshed, and clearFilIo resets the editor.
 * The small CheckedChanged handlers remove error marks as the user corrects choices.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Windows.Forms;
using CommonLib;
using xLabShared;
using xLab.Enums;
namespace xLab
{
    public partial class cDeviceSite : UserControl, IControlInit
    {
        #region Button Click Event Handlers
        /// <summary>
        /// Every check runs before the single return, so all faulty fields are marked at once
        /// rather than one per click.
        /// </summary>
        private void btn_FileIoSaveAll_Click(object sender, EventArgs e)
        {
            xDeviceHelper h = new xDeviceHelper();
            bool hasErros = false;



            if (tb_FileIoPath.Text == string.Empty)
            {
                err.SetError((Control)tb_FileIoPath, "Please select a File Path where PDF Files will be written");
                hasErros = true;
            }

            if (ckb_FileIoRequireCreds.Checked)
            {
                if (tb_FileIoUser.Text == string.Empty)
                {
                    err.SetError((Control)tb_FileIoUser, "You must specify a User Name");
                    hasErros = true;
                }
                if (string.IsNullOrEmpty(tb_FileIoPassword.Text))
                {
                    err.SetError((Control)tb_FileIoPassword, "You must specify a Password");
                    hasErros = true;
                }
            }

            // The missing-type error sits on rb_FileIoCum, which is why
            // rb_FileIoSample_CheckedChanged clears the mark on rb_FileIoCum rather than on
            // itself.
            if (rb_FileIoCum.Checked == false && rb_FileIoSample.Checked == false)
            {
                err.SetError((Control)rb_FileIoCum, "You must select the type of report to output");
                hasErros = true;
            }

            if (ckb_FileIoFinal.Checked == false && ckb_FileIoInterim.Checked == false)
            {
                err.SetError((Control)ckb_FileIoFinal, "You must select as least on report status");
                err.SetError((Control)ckb_FileIoInterim, "You must select as least on report status");
                hasErros = true;
            }
            // This dereferences m_CurrentFileIoPrinter and its docList and loclist, so a device
            // must already be loaded before Save is clicked.
            if (ckb_FileIoAll.Checked == false && m_CurrentFileIoPrinter.docList.Count == 0 && m_CurrentFileIoPrinter.loclist.Count == 0)
            {
                err.SetError((Control)ckb_FileIoAll, "If not outputting All samples, you must " +
                    "select\r\nat leaset one Physician or one Location");
                hasErros = true;
            }

            if (hasErros)
                return;


            // Ok setup flags and save printer

            int flags = 0;

            // Each checked option ORs in its bit; for example, with only LocationFolder and Final
            // checked, flags ends as LocationFolder | Final and every other bit stays zero.
            if (ckb_LocationFolder.Checked)
                flags |= (int)xDeviceHelper.ftFlags.LocationFolder;

            if (ckb_PhysicianFolders.Checked)
                flags |= (int)xDeviceHelper.ftFlags.PhysicianFolders;

            if (ckb_IncludePatientName.Checked)
                flags |= (int)xDeviceHelper.ftFlags.PatientName;

            if (ckb_IncludeAccession.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Accession;

            // This bit comes from xLabShared.eFileIo rather than xDeviceHelper.ftFlags, yet it is
            // ORed into the same integer.
            if (ckb_IncludeMRN.Checked)
                flags |= (int)xLabShared.eFileIo.IncludeMRN;

            if (ckb_FileIOAuto.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Auto;

            if (ckb_FileIoAll.Checked)
                flags |= (int)xDeviceHelper.ftFlags.All;

            if (ckb_FileIoFinal.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Final;

            if (ckb_FileIoInterim.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Interim;

            if (rb_FileIoSample.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Sample;

            if (rb_FileIoCum.Checked)
                flags |= (int)xDeviceHelper.ftFlags.Cumulative;


            // The whole value is replaced, so any option unchecked since the last save loses its
            // bit.
            m_CurrentFileIoPrinter.rpd_flags.Set(flags);

            m_CurrentFileIoPrinter.rpd_dt.Set(dtp_FileIo.Value);
            m_CurrentFileIoPrinter.filepath.Set(tb_FileIoPath.Text);
            m_CurrentFileIoPrinter.username.Set(tb_FileIoUser.Text);
            m_CurrentFileIoPrinter.password.Set(tb_FileIoPassword.Text);
            m_CurrentFileIoPrinter.domain.Set(tb_FileIoDomain.Text);

            // An ACTIVE device is marked EDITED; any other status is kept.
            if (m_CurrentFileIoPrinter.status == eStatus.ACTIVE)
                m_CurrentFileIoPrinter.status = eStatus.EDITED;

            // A positive return is used as the key to read the device back, so
            // m_CurrentFileIoPrinter then holds the stored record. Otherwise the in-memory object
            // is kept.
            int rval = h.writeFileIo(m_CurrentFileIoPrinter);

            if (rval > 0)
                m_CurrentFileIoPrinter = h.readFileIo(rval);

            // The format writes literal zeros for the time, so the filter starts at midnight of
            // the chosen day whatever time the picker holds.
            string dt_forwhere = dtp_FileIo.Value.ToString("yyyy-MM-dd 00:00:00");
            updateOutListForDevice(m_CurrentFileIoPrinter, dt_forwhere, pb_FileIo, ckb_FileIoAll.Checked);
            
            // This must come last, because clearFilIo sets m_CurrentFileIoPrinter to null.
            clearFilIo();
        }

        /// <summary>
        /// Unlike clearFilIo, this only swaps visibility back to the grid. It leaves
        /// m_CurrentFileIoPrinter, the selected row and the group contents untouched.
        /// </summary>
        private void btn_FileIoCancel_Click(object sender, EventArgs e)
        {
            gb_FileIoDevice.Visible = false;
            gb_FileIoSchedule.Visible = false;
            gb_FileIoDetails.Visible = false;
            gb_FileIoCreds.Visible = false;
            gb_PhysiciansAndLocations.Visible = false;

            fg_FileIoOutput.Visible = true;
            btn_CreateFileDevice.Visible = true;
        }

        private void ckb_FileIoRequireCreds_CheckedChanged(object sender, EventArgs e)
        {
            if (ckb_FileIoRequireCreds.Checked)
                gb_FileIoCreds.Visible = true;
            else
                gb_FileIoCreds.Visible = false;
        }


        #endregion

        #region Report Output Devices - File IO Controls

        private void rb_FileIoSample_CheckedChanged(object sender, EventArgs e)
        {
            err.SetError(rb_FileIoCum, "");
        }

        /// <summary>
        /// Shared handler that casts sender to CheckBox, so it only works when wired to checkboxes.
        /// </summary>
        private void ckb_FileIo_CheckedChanged(object sender, EventArgs e)
        {
            err.SetError((CheckBox)sender, "");
        }

        /// <summary>
        /// The missing-status error is set on both checkboxes, so both marks are cleared together.
        /// </summary>
        private void ckb_FileIoFinal_CheckedChanged(object sender, EventArgs e)
        {
            err.SetError(ckb_FileIoFinal, "");
            err.SetError(ckb_FileIoInterim, "");
        }

        private void btn_FileIoScheduleCancel_Click(object sender, EventArgs e)
        {
            clearFilIo();
        }
        private void clearFilIo()
        {
            // Hides and reinitialises the editor, calls setupFGFileIoReports, then drops the row
            // selection and the current device.
            m_ReportPrinterChanged = false;

            gb_FileIoDevice.Visible = false;
            gb_FileIoSchedule.Visible = false;
            gb_FileIoDetails.Visible = false;
            gb_FileIoCreds.Visible = false;
            gb_PhysiciansAndLocations.Visible = false;

            initGb(gb_FileIoSchedule);
            initGb(gb_FileIoDetails);
            initGb(gb_FileIoDevice);

            setupFGFileIoReports();

            btn_CreateFileDevice.Visible = true;
            fg_FileIoOutput.Visible = true;

            // A value of -1 means no grid row is selected.
            if (m_FileIoPrinterSelected != -1)
            {
                // When warningMessage returns true, the method exits here. The editor is already
                // hidden, but the selection index and m_CurrentFileIoPrinter stay set.
                if (warningMessage())
                {
                    return;
                }

                // m_FileIoPrinterSelected is used directly as a row index into fg_FileIoOutput to
                // restore the unselected style.
                Row r = fg_FileIoOutput.Rows[m_FileIoPrinterSelected];
                r.Style = csNotSelected;
            }

            m_FileIoPrinterSelected = -1;
            m_CurrentFileIoPrinter = null;

        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
