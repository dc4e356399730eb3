/*
 * Loads and saves an e-mail server and its report settings on the device site control, and keeps
 * the per-device sample and order output lists in step with them. setupEmailAttributes unpacks the
 * stored attribute bit mask into check boxes and radio buttons. saveEmailServer packs them back
 * after isValidateEmailServer has passed and setEmailClass has copied the server fields. Each
 * successful save queues every non-deleted sample and order collected after the chosen date for
 * the e-mail device through updateOutLists, while updateOutListForDevice does the same for a
 * printer, fax, host or file device, filtered by that device's physician and location lists.
 * setUpFGDocs fills a grid with all physicians and marks those assigned to a device.
 */
namespace xLab {
    using C1.Win.C1FlexGrid;
    using CommonLib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Net;
    using System.Net.Mail;
    using System.Windows.Forms;
    using prineTia.Framework;
    using xLabShared;
    using xLab.Enums;

    public partial class cDeviceSite : UserControl, CommonLib.IControlInit {
        /// <summary>
        /// Pushes the stored email record into the controls; m_currentEmail is read without a null
        /// check, so it must be set first. Bit layout: 1 ckb_emailIntrim, 2 ckb_emailFinal, 4
        /// rb_emailSample, 8 rb_emailCum, 0x20 ordering physician, 0x40 primary physician, 0x80
        /// copy-to, 0x100 draw location, 0x200 patient location. Bit 0x10, which a save always
        /// sets, is not read here.
        /// </summary>
        private void setupEmailAttributes() {
            if (this.m_currentEmail.email_auto.Get()) {
                this.ckb_emailAuto.Checked = true;
            } else {
                this.ckb_emailAuto.Checked = false;
            }
            // Each test below checks a box when its bit is set; an unset value reads as 0.
            if ((this.m_currentEmail.email_attributes.Get() & 1) != 0) {
                this.ckb_emailIntrim.Checked = true;
            } else {
                this.ckb_emailIntrim.Checked = false;
            }
            if ((this.m_currentEmail.email_attributes.Get() & 2) != 0) {
                this.ckb_emailFinal.Checked = true;
            } else {
                this.ckb_emailFinal.Checked = false;
            }
            // The sample bit wins over the rb_emailCum bit: attributes 12 (4|8) check
            // rb_emailSample and clear rb_emailCum, and a value with neither bit leaves both radio
            // buttons cleared.
            if ((this.m_currentEmail.email_attributes.Get() & 4) != 0) {
                this.rb_emailSample.Checked = true;
                this.rb_emailCum.Checked = false;
            } else {
                if ((this.m_currentEmail.email_attributes.Get() & 8) != 0) {
                    this.rb_emailCum.Checked = true;
                    this.rb_emailSample.Checked = false;
                } else {
                    this.rb_emailCum.Checked = false;
                    this.rb_emailSample.Checked = false;
                }
            }
            if ((this.m_currentEmail.email_attributes.Get() & 32) != 0) {
                this.ckb_emailOrderingPhysician.Checked = true;
            } else {
                this.ckb_emailOrderingPhysician.Checked = false;
            }
            if ((this.m_currentEmail.email_attributes.Get() & 64) != 0) {
                this.ckb_emailPrimaryPhysician.Checked = true;
            } else {
                this.ckb_emailPrimaryPhysician.Checked = false;
            }
            if ((this.m_currentEmail.email_attributes.Get() & 0x80) != 0) {
                this.ckb_emailCopyTo.Checked = true;
            } else {
                this.ckb_emailCopyTo.Checked = false;
            }
            if ((this.m_currentEmail.email_attributes.Get() & 0x100) != 0) {
                this.ckb_emailDrawLocation.Checked = true;
            } else {
                this.ckb_emailDrawLocation.Checked = false;
            }
            if ((this.m_currentEmail.email_attributes.Get() & 0x200) != 0) {
                this.ckb_emailPatientLocation.Checked = true;
            } else {
                this.ckb_emailPatientLocation.Checked = false;
            }
            // Cleared after every control has been set, so loading a record leaves it counted as
            // unchanged.
            this.m_emailChanged = false;
        }

        /// <summary>
        /// When validation fails nothing is written, but m_emailChanged is still cleared at the
        /// end.
        /// </summary>
        private void saveEmailServer() {
            if (this.isValidateEmailServer()) {
                this.setEmailClass();
                // A server record in KillMe status is brought back to Active when it is saved
                // again; the email record gets the same treatment below.
                if (this.m_eMailServer.status == eStatus.KillMe) {
                    this.m_eMailServer.status = eStatus.Active;
                }
                new eMailHelper().saveEmailServer(this.m_eMailServer);
                // A device with no email record yet gets a new one here, filled entirely from the
                // controls.
                if (this.m_currentEmail == null) {
                    this.m_currentEmail = new eMail();
                }
                this.m_currentEmail.email_auto.Set(this.ckb_emailAuto.Checked);
                // The mask starts at 0x10, so that bit is set on every save. Example:
                // ckb_emailFinal, rb_emailSample and ordering physician checked gives 16|2|4|32 =
                // 54.
                int num = 16;
                if (this.ckb_emailFinal.Checked) {
                    num |= 2;
                }
                if (this.ckb_emailIntrim.Checked) {
                    num |= 1;
                }
                if (this.rb_emailSample.Checked) {
                    num |= 4;
                }
                if (this.rb_emailCum.Checked) {
                    num |= 8;
                }
                if (this.ckb_emailOrderingPhysician.Checked) {
                    num |= 0x20;
                }
                if (this.ckb_emailPrimaryPhysician.Checked) {
                    num |= 0x40;
                }
                if (this.ckb_emailCopyTo.Checked) {
                    num |= 0x80;
                }
                if (this.ckb_emailDrawLocation.Checked) {
                    num |= 0x100;
                }
                if (this.ckb_emailPatientLocation.Checked) {
                    num |= 0x200;
                }
                this.m_currentEmail.email_attributes.Set(num);
                this.m_currentEmail.email_dt.Set(this.dtp_email.Value);
                if (this.m_currentEmail.status == eStatus.KillMe) {
                    this.m_currentEmail.status = eStatus.Active;
                }
                // The email record is tied to the server's device_id, read only after the server
                // has been saved.
                this.m_currentEmail.email_devid.Set(this.m_eMailServer.device_id.Get());
                new eMailHelper().saveEmail(this.m_currentEmail);
                this.lbl_feedback.Text = "Email saved";
                this.lbl_feedback.Visible = true;
                StatusLineHelper helper2 = new StatusLineHelper();
                // A status line named "Email" is created with status New only when none exists
                // yet, and only then is dRefreshStatus called; an existing line is left as it is.
                xLabShared.StatusLine line = helper2.ReadStatusLine("Email");
                if (line == null) {
                    line = new xLabShared.StatusLine();
                    line.sl_name.Set("Email");
                    line.sl_text.Set("Email");
                    line.status = eStatus.New;
                    helper2.WriteStatusLine(line);
                    this.globalData.dRefreshStatus();
                }
                // The time part is fixed at midnight, so the queries take samples and orders
                // collected after the start of the picked day, compared against this text.
                string valueString = this.dtp_email.Value.ToString("yyyy-MM-dd 00:00:00");
                // Queues output entries for every eligible sample and order on the e-mail device,
                // using pb_Email as the progress bar.
                this.updateOutLists(this.m_currentEmail.email_devid.Get(), valueString, this.pb_Email);
            }
            this.m_emailChanged = false;
        }

        /// <summary>
        /// Copies the server text boxes into m_eMailServer as they stand; the port goes in as text
        /// and is read back as a number in btn_TestEmail_Click.
        /// </summary>
        private void setEmailClass() {
            this.m_eMailServer.name.Set(this.tb_eMailName.Text);
            this.m_eMailServer.emailaddress.Set(this.tb_eMailAddress.Text);
            this.m_eMailServer.server.Set(this.tb_SMTPServer.Text);
            this.m_eMailServer.port.Set(this.tb_ServerPort.Text);
            this.m_eMailServer.ssl.Set(this.ckb_SSL.Checked);
            this.m_eMailServer.username.Set(this.tb_username.Text);
            this.m_eMailServer.password.Set(this.tb_password.Text);
        }

        /// <summary>
        /// Each failing rule sets flag to false and puts its own message on the control, so all
        /// errors show at once rather than only the first.
        /// </summary>
        private bool isValidateEmailServer() {
            bool flag = true;
            // Old error marks on the tab are cleared first, so a field that is now correct shows
            // no stale error.
            // A copy of the list: under Mono, SetError adds an error window to the parent's controls.
            foreach (Control control in new System.Collections.ArrayList(this.tab_email.Controls)) {
                this.err.SetError(control, "");
            }
            if (this.tb_eMailName.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_eMailName, "Please specify a name for this eMail Server");
            }
            if (this.tb_SMTPServer.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_SMTPServer, "Server cannot be blank");
            }
            int result = 0;
            // Only checks that the text parses as an int; the parsed value is not kept.
            if (!int.TryParse(this.tb_ServerPort.Text, out result)) {
                flag = false;
                this.err.SetError(this.tb_ServerPort, "Server port must be numeric and cannot be empty");
            }
            if (this.tb_username.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_username, "User Name cannot be blank");
            }
            if (this.tb_password.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_password, "Password cannot be blank");
            }
            if (this.tb_eMailName.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_eMailName, "You must specify an Email name");
            }
            if (this.tb_eMailAddress.Text == string.Empty) {
                flag = false;
                this.err.SetError(this.tb_eMailAddress, "You must specify a return eMail address");
            }
            return flag;
        }

        /// <summary>
        /// Sends a test message from the return address to that same address, using what is in the
        /// boxes; m_eMailServer is updated in memory, but nothing is saved.
        /// </summary>
        private void btn_TestEmail_Click(object sender, EventArgs e) {
            if (!this.isValidateEmailServer()) {
                return;
            }
            this.setEmailClass();
            Cursor.Current = Cursors.WaitCursor;
            try {
                MailMessage message = new MailMessage();
                message.From = new MailAddress(this.m_eMailServer.emailaddress.Get());
                message.To.Add(this.m_eMailServer.emailaddress.Get());
                message.Subject = "xLab Test eMail ";
                message.Body = "Test eMail Body";
                SmtpClient client = new SmtpClient();
                client.UseDefaultCredentials = false;
                NetworkCredential credential = new NetworkCredential();
                // The user name is lower-cased before it is sent to the server.
                credential.UserName = this.m_eMailServer.username.Get().ToLower();
                credential.Password = this.m_eMailServer.password.Get();
                client.Credentials = credential;
                client.Host = this.m_eMailServer.server.Get();
                client.Port = (int)this.m_eMailServer.port.Get();
                // SmtpClient.Timeout is in milliseconds, so 500000 waits up to 500 seconds for the
                // send.
                client.Timeout = 500000;
                if (this.m_eMailServer.ssl.Get()) {
                    client.EnableSsl = true;
                }
                client.Send(message);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("E-Mail was successfully sent to " + this.tb_eMailAddress.Text + Environment.NewLine + "Check your email to verify");
            } catch (Exception exception) {
                MessageBox.Show("Email failed: " + exception.Message);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Brings one device's soutlist and ooutlist entries into line with its physician and
        /// location lists for samples and orders collected after dateTime_. With fAll_ set it only
        /// adds missing entries and never filters or removes any.
        /// </summary>
        private void updateOutListForDevice(object device_, string dateTime_, System.Windows.Forms.ProgressBar pb, bool fAll_) {
            PatientHelper helper = new PatientHelper();
            Cursor.Current = Cursors.WaitCursor;
            int value = -1;
            xReportPrinter printer = null;
            Host host = null;
            xFaxPrinter printer2 = null;
            xFileIO xio = null;
            kvDeviceType type = kvDeviceType.Undefined;
            // Types are compared exactly, so an xFileIO goes only to its own branch, even though
            // its lists are read through an xReportPrinter cast. A device of any other type leaves
            // value at -1 and type Undefined, so in filtered mode the lookups find nothing for any
            // row.
            if (device_.GetType() == typeof(xReportPrinter)) {
                printer = (xReportPrinter)device_;
                value = printer.device.dev_ID.Value;
                type = kvDeviceType.Printer;
            }
            if (device_.GetType() == typeof(Host)) {
                host = (Host)device_;
                value = host.device.dev_ID.Value;
                type = kvDeviceType.AutoData;
            }
            if (device_.GetType() == typeof(xFaxPrinter)) {
                printer2 = (xFaxPrinter)device_;
                value = printer2.device.dev_ID.Value;
                type = kvDeviceType.xFax;
            }
            if (device_.GetType() == typeof(xFileIO)) {
                xio = (xFileIO)device_;
                value = ((xReportPrinter)xio).device.dev_ID.Value;
                type = kvDeviceType.xFileIO;
            }
            int num2 = helper.genericCountQuery("SELECT Count(*) FROM samples WHERE s_status != 'D' AND s_dtcollected > '" + dateTime_ + "' ");
            int num3 = helper.genericCountQuery("SELECT Count(*) FROM orders WHERE o_status != 'D' AND o_dtcollected > '" + dateTime_ + "'");
            pb.Minimum = 0;
            pb.Visible = true;
            // Only the id, ordering physician and ordering location are fetched; deleted samples
            // (status 'D') are skipped.
            DataTable table = helper.genericDtQuery("\r\nSELECT \r\n    s_id, s_orderphysician, s_orderlocation \r\nFROM \r\n    samples WHERE s_status != 'D' AND s_dtcollected > '" + dateTime_ + "' ");
            // The maximum is rows + 1, and each row advances the bar at most once (a row with both
            // a match and an existing entry does not advance it), so the bar stops at least one
            // short of full.
            pb.Maximum = table.Rows.Count + 1;
            pb.Value = 0;
            foreach (DataRow row in table.Rows) {
                int row_ = row.ToInt("s_id", true).Value;
                // Looks up this device's existing entry for the sample; the number of rows
                // returned decides the branch below.
                DataTable table2 = helper.genericDtQuery(string.Format("\r\nSELECT \r\n    so_sid, so_devid, so_dt \r\nFROM \r\n    soutlist \r\n    WHERE so_devid = {0} AND so_sid = {1}", value, row_));
                object physician = null;
                object location = null;
                // Filtered mode: the sample counts as wanted when its ordering physician or its
                // ordering location appears in the device's lists; for printers, faxes and file
                // devices, entries in Trash status are ignored.
                if (!fAll_) {
                    if (type == kvDeviceType.Printer) {
                        physician = printer.docList.Find(p => ((p.xdl_dlid.Get() == row.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        location = printer.loclist.Find(l => ((l.xdl_dlid.Get() == row.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    if (type == kvDeviceType.xFax) {
                        physician = printer2.docList.Find(p => ((p.xdl_dlid.Get() == row.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        location = printer2.locList.Find(l => ((l.xdl_dlid.Get() == row.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    if (type == kvDeviceType.AutoData) {
                        physician = host.x_doctor.Find(d => (d.hxd_docid.Get() == row.ToInt("s_orderphysician", true)));
                        location = host.x_location.Find(l => (l.locid.Get() == row.ToInt("s_orderlocation", true)));
                    }
                    if (type == kvDeviceType.xFileIO) {
                        physician = ((xReportPrinter)xio).docList.Find(p => ((p.xdl_dlid.Get() == row.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        location = ((xReportPrinter)xio).loclist.Find(l => ((l.xdl_dlid.Get() == row.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    // No entry and no match: nothing to change.
                    if ((table2.Rows.Count == 0) && ((physician == null) && (location == null))) {
                        pb.Value++;
                    } else if ((physician == null) && (location == null)) {
                        if (table2.Rows[0]["so_dt"].ToString() == "0001-01-01 00:00:00") {
                            pb.Value++;
                        } else {
                            helper.removeSoutlist(value, row_);
                            pb.Value++;
                        }
                    } else if (table2.Rows.Count == 0) {
                        solist solist = new solist();
                        solist.so_devid.Set(value);
                        solist.so_dt.Set(DateTime.MinValue);
                        solist.so_outtype = OutType.Manual;
                        solist.so_rpttype = OutRptType.Undefined;
                        solist.so_sid.Set(row_);
                        helper.insertSoutlist(solist);
                        pb.Value++;
                    }
                }
                // With fAll_ every sample that lacks an entry gets one, whatever its physician or
                // location.
                if (fAll_ && (table2.Rows.Count == 0)) {
                    solist list2 = new solist();
                    list2.so_devid.Set(value);
                    list2.so_dt.Set(DateTime.MinValue);
                    list2.so_outtype = OutType.Manual;
                    list2.so_rpttype = OutRptType.Undefined;
                    list2.so_sid.Set(row_);
                    helper.insertSoutlist(list2);
                    pb.Value++;
                }
            }
            // Orders take their physician and location from their sample through the join. Orders
            // whose sample has neither value are left out, so their ooutlist entries are never
            // added or removed in this pass.
            DataTable table3 = helper.genericDtQuery("\r\nSELECT \r\n    o_id, s_orderphysician, s_orderlocation \r\nFROM \r\n    orders \r\nLEFT JOIN \r\n    samples ON s_id = o_sid \r\nWHERE \r\n    o_status != 'D' AND o_dtcollected > '" + dateTime_ + "' \r\nAND \r\n    (s_orderphysician IS NOT NULL OR s_orderlocation IS NOT NULL)");
            // The bar restarts from zero for the order pass, with its own maximum.
            pb.Value = 0;
            pb.Maximum = table3.Rows.Count + 1;
            foreach (DataRow row2 in table3.Rows) {
                int num6 = row2.ToInt("o_id", true).Value;
                DataTable table4 = helper.genericDtQuery(string.Format("\r\nSELECT \r\n    oo_oid, oo_devid,oo_dt \r\nFROM \r\n    ooutlist \r\nWHERE \r\n    oo_devid = {0} AND oo_oid = {1}", value, num6));
                object obj2 = null;
                object obj3 = null;
                if (!fAll_) {
                    if (type == kvDeviceType.Printer) {
                        obj2 = printer.docList.Find(p => ((p.xdl_dlid.Get() == row2.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        obj3 = printer.loclist.Find(l => ((l.xdl_dlid.Get() == row2.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    if (type == kvDeviceType.xFax) {
                        obj2 = printer2.docList.Find(p => ((p.xdl_dlid.Get() == row2.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        obj3 = printer2.locList.Find(l => ((l.xdl_dlid.Get() == row2.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    if (type == kvDeviceType.AutoData) {
                        obj2 = host.x_doctor.Find(d => (d.hxd_docid.Get() == row2.ToInt("s_orderphysician", true)));
                        obj3 = host.x_location.Find(l => (l.locid.Get() == row2.ToInt("s_orderlocation", true)));
                    }
                    if (type == kvDeviceType.xFileIO) {
                        obj2 = ((xReportPrinter)xio).docList.Find(p => ((p.xdl_dlid.Get() == row2.ToInt("s_orderphysician", true)) && (p.status != eStatus.Trash)));
                        obj3 = ((xReportPrinter)xio).loclist.Find(l => ((l.xdl_dlid.Get() == row2.ToInt("s_orderlocation", true)) && (l.status != eStatus.Trash)));
                    }
                    // Same rules as the sample pass, applied to ooutlist and oo_dt; removeOoutlist
                    // deletes and insetOoutlist inserts.
                    if ((table4.Rows.Count == 0) && ((obj2 == null) && (obj3 == null))) {
                        pb.Value++;
                    } else if ((obj2 == null) && (obj3 == null)) {
                        if (table4.Rows[0]["oo_dt"].ToString() == "0001-01-01 00:00:00") {
                            pb.Value++;
                        } else {
                            helper.removeOoutlist(value, num6);
                            pb.Value++;
                        }
                    } else if (table4.Rows.Count == 0) {
                        oolist oo = new oolist();
                        oo.oo_devid.Set(value);
                        oo.oo_dt.Set(DateTime.MinValue);
                        oo.oo_outtype = OutType.Manual;
                        oo.oo_rpttype = OutRptType.Undefined;
                        oo.oo_oid.Set(num6);
                        helper.insetOoutlist(oo);
                        pb.Value++;
                    }
                } else if (table4.Rows.Count == 0) {
                    oolist list4 = new oolist();
                    list4.oo_devid.Set(value);
                    list4.oo_dt.Set(DateTime.MinValue);
                    list4.oo_outtype = OutType.Manual;
                    list4.oo_rpttype = OutRptType.Undefined;
                    list4.oo_oid.Set(num6);
                    helper.insetOoutlist(list4);
                    pb.Value++;
                }
            }
            pb.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Queues every non-deleted sample and order collected after dateTime_ for devid, with no
        /// physician or location filter. Rows that already have an entry are skipped, and no entry
        /// is removed. The maximum is the sum of the two counts and each row advances the bar once,
        /// so the bar reaches full when the counts agree with the row queries that follow.
        /// </summary>
        private void updateOutLists(int? devid, string dateTime_, System.Windows.Forms.ProgressBar pb) {
            PatientHelper helper = new PatientHelper();
            Cursor.Current = Cursors.WaitCursor;
            int num = helper.genericCountQuery("\r\nSELECT Count(*) \r\nFROM samples \r\nWHERE s_status != 'D' AND s_dtcollected > '" + dateTime_ + "' ");
            int num2 = helper.genericCountQuery("\r\nSELECT Count(*) \r\nFROM orders \r\nWHERE o_status != 'D' AND o_dtcollected > '" + dateTime_ + "'");
            pb.Minimum = 0;
            pb.Maximum = num + num2;
            pb.Value = 0;
            pb.Visible = true;
            DataTable table = helper.genericDtQuery("SELECT s_id FROM samples WHERE s_status != 'D' AND s_dtcollected > '" + dateTime_ + "' ");
            foreach (DataRow row in table.Rows) {
                DataTable table2 = helper.genericDtQuery(string.Format("SELECT so_sid, so_devid FROM soutlist WHERE so_devid = {0} AND so_sid = {1}", devid, row["s_id"]));
                if (table2.Rows.Count > 0) {
                    pb.Value++;
                } else {
                    // A new entry gets so_dt at DateTime.MinValue, Manual output and Undefined
                    // report type, the same values updateOutListForDevice uses.
                    solist ol = new solist();
                    ol.so_devid.Set(devid);
                    ol.so_dt.Set(DateTime.MinValue);
                    ol.so_outtype = OutType.Manual;
                    ol.so_rpttype = OutRptType.Undefined;
                    ol.so_sid.Set(row["s_id"]);
                    helper.insertSoutlist(ol);
                    pb.Value++;
                }
            }
            DataTable table3 = helper.genericDtQuery("SELECT o_id FROM orders WHERE o_status != 'D' AND o_dtcollected > '" + dateTime_ + "'");
            foreach (DataRow row2 in table3.Rows) {
                DataTable table4 = helper.genericDtQuery(string.Format("SELECT oo_oid, oo_devid FROM ooutlist WHERE oo_devid = {0} AND oo_oid = {1}", devid, row2["o_id"]));
                if (table4.Rows.Count > 0) {
                    pb.Value++;
                } else {
                    oolist oo = new oolist();
                    oo.oo_devid.Set(devid);
                    oo.oo_dt.Set(DateTime.MinValue);
                    oo.oo_outtype = OutType.Manual;
                    oo.oo_rpttype = OutRptType.Undefined;
                    oo.oo_oid.Set(row2["o_id"]);
                    helper.insetOoutlist(oo);
                    pb.Value++;
                }
            }
            pb.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds _fg with one row per physician from readPhysiciansAll and styles each row by
        /// whether docList assigns it. fg_Docs_MouseDown is detached while the rows are rebuilt and
        /// attached again at the end, so repeated calls do not stack the handler.
        /// </summary>
        private void setUpFGDocs(C1FlexGrid _fg, List<xPhysician> docList) {
            _fg.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.fg_Docs_MouseDown);
            ABList<PHYSICIANS> peds = new ABList<PHYSICIANS>();
            peds = this.ph.readPhysiciansAll();
            // Column 0 gets no name; column 1 holds the hidden doc_id and column 2 the display
            // name. Setting Rows.Count to 1 drops the old data rows and keeps header row 0.
            _fg.Cols.Count = 3;
            _fg.Rows.Count = 1;
            _fg.Cols[1].Name = "doc_id";
            _fg.Cols[2].Name = "Physician";
            _fg.Rows[0]["Physician"] = "Physician Name";
            _fg.Cols[1].Visible = false;
            _fg.AllowEditing = false;
            _fg.ExtendLastCol = true;
            foreach (PHYSICIANS physicians in peds) {
                _fg.Rows.Add();
                _fg.Rows[_fg.Rows.Count - 1]["doc_id"] = physicians.doc_id.Get();
                // The name is shown as first, last and middle name, separated by spaces.
                _fg.Rows[_fg.Rows.Count - 1]["Physician"] = string.Format("{0} {1} {2}", physicians.doc_fname.Get(), physicians.doc_lname.Get(), physicians.doc_middlename.Get());
                Row row = _fg.Rows[_fg.Rows.Count - 1];
                // Assignment is matched on xdl_dlid against doc_id, skipping entries marked REMOVED.
                xPhysician item = docList.Find(xp => xp.xdl_dlid.Get() == physicians.doc_id.Get() && xp.status != eStatus.REMOVED);
                if (item != null) {
                    // csDocSelected marks an assigned physician, and csDocNotSelected marks every
                    // other one.
                    row.Style = this.csDocSelected;
                } else {
                    row.Style = this.csDocNotSelected;
                }
            }
            this.fg_Docs.AutoSizeCols();
            // Reattached only after all rows and styles are in place.
            _fg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fg_Docs_MouseDown);
        }
    }
}
